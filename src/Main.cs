/*
 * Serves as the settings window for sites: the user picks a site, its config is loaded into the
 * form, and the user edits site options and SQL Server records, registers a customer, gets a
 * license and installs updates. Main_Load creates the Manager, reads the multi-site config when
 * that mode is on, and fills the site list. Choosing a site runs UnbindFields and then
 * FillFormsData, which reads that site's parameters, sets the license view, localizes, binds the
 * record fields and starts AWTimer. Network work runs on background threads that only write
 * appkit.State.ProcessState (and use Invoke for UI calls). The timer polls that state on the UI
 * thread to update the status bar and finish each step. GetParameter, SetParameter and Save go to
 * msc in multi-site mode and to xpk otherwise, while most field handlers write to xpk directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;
using System.Resources;
using System.Reflection;
using System.Windows.Forms;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Threading;
using System.Net;
namespace pseutil
{
    public partial class Main : Form
    {
        #region Объявление полей
        /// <summary>
        /// Shared helper: holds the owning window, the UI language, the process state polled by the
        /// timer, message texts and the user agent for downloads.
        /// </summary>
        private AppKit appkit;
        /// <summary>
        /// Config of the selected site; a new instance is made on every site selection in
        /// FillFormsData, so it stays null until the first one succeeds.
        /// </summary>
        private XMLParameterKeeper xpk;
        /// <summary>
        /// Created only in Main_Load and only when manager.MultipleSites is true; in that mode
        /// GetParameter, SetParameter and Save use it instead of xpk.
        /// </summary>
        private MultipleSiteConfig msc;
        /// <summary>
        /// Gates the SelectedIndexChanged handlers; it is false while a combo box data source is
        /// being replaced, so the automatic selection that follows is not taken as a user choice.
        /// </summary>
        private bool bLoaded;
        private Logger log;
        /// <summary>
        /// Code-to-display-name maps used as combo box data sources; SortedDictionary keeps them
        /// ordered by the code string.
        /// </summary>
        private SortedDictionary<string, string> dictionarySupport;
        private SortedDictionary<string, string> dictionaryLang;
        private SortedDictionary<string, string> dictionarySiteNames;
        /// <summary>
        /// True while SetLang rebuilds the language lists, so the language combo box handlers
        /// ignore the selection changes this causes.
        /// </summary>
        private bool langChanging;
        /// <summary>
        /// True while the code moves between or resets database records, so the TextChanged
        /// handlers of the bound boxes do not write the displayed values back into a record.
        /// </summary>
        private bool posChanging;
        private DataTable dt;
        private DBConnector conn;
        /// <summary>
        /// Recreated for each selected site in FillFormsData and shared with the background
        /// registration thread, which reads PCId from it.
        /// </summary>
        private License License;
        private int minutesPassed;
        private Int16 LisType;
        private Action<Message> showMsg;
        /// <summary>
        /// 1 for bank transfer, 2 for card; set by BuyBtn_Click before the AcquireLicense thread
        /// starts and reads it.
        /// </summary>
        private int PaymentMethod;
        private string pathToUpdateDescription;
        /// <summary>
        /// True once a site's record fields have been bound; UnbindFields clears the form only when
        /// it is set, which also means xpk exists at that point.
        /// </summary>
        private bool bDataBinding;
        private DirectoryInfo currentDir;
        /// <summary>
        /// Created in Main_Load rather than in the constructor, so it is not available before the
        /// form loads.
        /// </summary>
        private Manager manager;
        #endregion
        #region Конструкторы
        /// <summary>
        /// Only the components are built here; manager, msc and the site data are created later in
        /// Main_Load and on site selection.
        /// </summary>
        public Main()
        {
            // If any step throws, the finally block disposes the half-built form before the
            // exception propagates.
            bool b_ok = false;
             
            try
            {
                InitializeComponent();
                appkit = new AppKit();
                appkit.MainWin = this;
                log = new Logger();
                bLoaded = false;
                langChanging = false;
                posChanging = false;
                conn = new DBConnector(log);
                minutesPassed = 0;
                PaymentMethod = 0;

                b_ok = true;
            }
            finally
            {
                if (!b_ok)
                    Dispose();
            }
        }
        #endregion
        #region Функции показа, локализации, передачи данных
        /// <summary>
        /// Wrapper with an Action&lt;Message&gt; shape so background threads and BeginInvoke can
        /// route a message to appkit on the UI thread.
        /// </summary>
        private void ShowMsg(Message msg)
        {
            appkit.NotifyMsg(msg);
        }
        /// <summary>
        /// Called through Invoke once RegCustomer has stored user_id and passwd. It persists them
        /// to the active config and then switches the form to the registered state.
        /// </summary>
        private void RegCompleted()
        {
            if (manager.MultipleSites)
            {
                msc.Save();
            }
            else
            {
                xpk.Save();
            }
            LicenseBtn.Enabled = true;
            UserRegistratedLbl.Visible = true;
            RegBtn.Enabled = false;
        }

        /// <summary>
        /// Loads the stored "license" parameter into License and reflects its type in the
        /// checkboxes. Both checkboxes have AutoCheck off, so only this kind of code changes them.
        /// When no license is stored, the owner label and the days label are reset instead.
        /// </summary>
        private void SetLicenseData()
        {
            License.DK = GetParameter("license");
            if (License.ThereIs)
            {
                License.SetData();
                if (License.LicType == LicenseType.Limitted)
                    TrialLicenseChk.Checked = true;
                else if (License.LicType == LicenseType.Unlimitted)
                {
                    LicenseChk.Checked = true;
                    lblDays.Visible = false;
                }
                SetLicenseOwner();
            }
            else
                SetLicenseNo();
        }
        /// <summary>
        /// Runs on the UI thread through Invoke after GettingLicense stored the new license. It
        /// re-reads the license, saves the config, and makes sure the two type checkboxes never
        /// stay checked together. An unlimited license also turns off buying and fetching a
        /// license.
        /// </summary>
        private void GittingLicenseCompleted()
        {
            SetLicenseData();
            if (manager.MultipleSites)
            {
                msc.Save();
            }
            else
            {
                xpk.Save();
            }
            if (License.LicType == LicenseType.Limitted)
            {
                // The days label is shown later: the timer calls SetRemainDays and makes it
                // visible when the state reaches GettingExactDateCompleted.
                License.DefineRemainDays();
                if (LicenseChk.Checked)
                    LicenseChk.Checked = false;
            }
            else if (License.LicType == LicenseType.Unlimitted)
            {
                if (TrialLicenseChk.Checked)
                    TrialLicenseChk.Checked = false;
                CanAcquire(false);
                LicenseBtn.Enabled = false;
            }
            SetLicenseOwner();
        }
        private void DownLoadPse()
        {
            // The state is set before the thread starts, so the next timer tick already shows the
            // download message.
            appkit.State.ProcessState = eState.DownLoad;
            Thread th = new Thread(DownLoad);
            th.IsBackground = true;
            th.Start();
        }
        private void DownLoad()
        {
            WebClient wcl = new WebClient();
            wcl.Headers.Add("user-agent", appkit.UserAgent);
            string fileurl = String.Format("{0}/download/pse/{1}/pse.dll", manager.DownLoadSite, manager.DownLoadDir);
            try
            {
                wcl.DownloadFile(fileurl, manager.ToDownLoad);
                appkit.State.ProcessState = eState.DownLoadCompleted;
            }
            catch (Exception ex)
            {
                // A 404 reply becomes FileNoFound, so the timer shows the "file not found on
                // server" message; any other failure is logged and reported as a connection error.
                System.Net.HttpWebResponse resp = (ex as WebException).Response as HttpWebResponse;
                if (resp != null && resp.StatusCode == HttpStatusCode.NotFound)
                    // Файл не существует на сервере

                    appkit.State.ProcessState = eState.FileNoFound;
                else
                {
                    conn.Logger.LogError(1011, ex);
                    appkit.State.ProcessState = eState.ConnectionError;

                }
            }
        }
        /// <summary>
        /// Called from the timer after a download, or from UpdateBtn_Click for a local file. After
        /// the manager swaps the assembly, the new version, assembly version, culture and token are
        /// stored in the active config and saved. Only IOException is caught; it is logged and
        /// shown to the user.
        /// </summary>
        private void ReplaceDll()
        {
            try
            {
                manager.ReplaceDll();
                SetParameter("version", manager.ProgVersion);
                SetParameter("assemblyversion", manager.AssemblyVersion);
                SetParameter("culture", manager.Culture);
                SetParameter("publickeytoken", manager.PublicKeyToken);
                VerLbl.Text = GetParameter("version");
                Save();
            }
            catch (IOException ex)
            {
                log.LogError(3002, ex.Message);
                appkit.NotifyMsg(ex.Message);
            }
        }
        /// <summary>
        /// Checks every required field of the current database record, including a selected
        /// language, without stopping at the first gap. In this way the user gets a single message
        /// even when several fields are empty.
        /// </summary>
        private bool CheckDBFields()
        {
            bool ret = true;
            if (ServerTb.Text.Equals(String.Empty))
                ret = false;
            if (DbTb.Text.Equals(String.Empty))
                ret = false;
            if (SqlScDb.Text.Equals(String.Empty))
                ret = false;
            if (LoginTb.Text.Equals(String.Empty))
                ret = false;
            if (PasswdTb.Text.Equals(String.Empty))
                ret = false;
            if (DbLangCb.SelectedIndex == -1)
                ret = false;
            if (!ret)
                appkit.NotifyMsg(Message.AllFieldsNotFilled);
            return ret;
        }

        /**************************************
         *          Заполнение сайтов
         * ***********************************/
        private void PopulateSiteNames()
        {
            // Keys are site ids turned into strings, so the list is sorted as text: ids 2 and 10
            // appear as "10", "2". Add throws if two sites share an id.
            dictionarySiteNames = new SortedDictionary<string, string>();
            // Если сайты введены в DataSource, то заполняем комбобокс
            if (manager.PSites.Count > 0)
            {
                foreach (PseSite site in manager.PSites.Sites)
                {
                    dictionarySiteNames.Add(Convert.ToString(site.Id), site.Name);
                }
                // The data source is cleared and bLoaded dropped before rebinding, so the
                // automatic selection made by the new BindingSource does not load a site.
                SiteNameBox.DataSource = null;
                bLoaded = false;

                SiteNameBox.DataSource = new BindingSource(dictionarySiteNames, null);
                SiteNameBox.DisplayMember = "Value";
                SiteNameBox.ValueMember = "Key";
                // Nothing is selected until the user picks a site, because only a real selection
                // triggers FillFormsData.
                SiteNameBox.SelectedIndex = -1;
                bLoaded = true;
            }
            else
            {
                // В Mono окно, заблокированное до первого показа, не принимает ввод, поэтому сообщение ждёт показа окна
                BeginInvoke(new Action<Message>(ShowMsg), new object[] { Message.SitesNotFound });
            }
        }

        /// <summary>
        /// Order matters here. xpk must exist before SetLicenseData and the other GetParameter
        /// calls (in single-site mode they read it), and Localization must rebuild dictionaryLang
        /// before BindFields uses it for record numbering and language selection. If ReadParameters
        /// returns false, nothing else happens and the fields stay disabled.
        /// </summary>
        private void FillFormsData(int SiteId)
        {
            manager.SetCurrentSite(SiteId);
            if (manager.SiteSelected)
            {
                xpk = new XMLParameterKeeper(log);
                xpk.Path = manager.Site.PseConfigPath;
                if (xpk.ReadParameters())
                {

                    License = new License(log, appkit.State);

                    SetLicenseData();
                    RegBtn.Enabled = false;
                    UpdateBtn.Enabled = false;
                    // A stored user_id means registration is already done, so the license and buy
                    // controls become usable and the agree checkbox is locked.
                    if (!GetParameter("user_id").Equals(""))
                    {
                        SetUserRegistered(true);
                    }
                    else
                    {
                        SetUserRegistered(false);
                    }

                    Localization();
                    SetParameters();
                    BindFields();
                    AWTimer.Enabled = true;
                    AWTimer.Start();
                    // The loading steps above write the same values back through the TextChanged
                    // handlers; the flag is cleared after them, so Save only reacts to later user
                    // edits.
                    xpk.Updated = false;
                    bDataBinding = true;
                    EnabledFields(true);
                }
            }
        }

        /// <summary>
        /// tabUpdating is left out on purpose: its state comes from EnabledInsBtns and the install
        /// status.
        /// </summary>
        void EnabledFields(bool b)
        {
            grpSettings.Enabled = b;
            tabData.Enabled = b;
            tabRegistaration.Enabled = b;
            tabLicense.Enabled = b;
            tabSupport.Enabled = b;
            SaveBtn.Enabled = b;
        }

        /// <summary>
        /// Bindings are removed before each Text is cleared, so the empty values are not pushed
        /// into the bound record of the previous site.
        /// </summary>
        void UnbindFields()
        {
            if (bDataBinding)
            {
                DbTb.DataBindings.Clear();
                DbTb.Text = "";
                LoginTb.DataBindings.Clear();
                LoginTb.Text = "";
                PasswdTb.DataBindings.Clear();
                PasswdTb.Text = "";
                ServerTb.DataBindings.Clear();
                ServerTb.Text = "";
                SqlScDb.DataBindings.Clear();
                SqlScDb.Text = "";
                SqlScDirTb.Text = "";
                UrlSiteTb.Text = "";
                CharsetTB.Text = "";
                PeriodSessionTb.Text = "";
                RefNumTb.Text = "";
                PeriodWatingTb.Text = "";
                CashChk.Checked = false;
                DebugChk.Checked = false;
                DemoChk.Checked = false;
                TrialLicenseChk.Checked = false;
                LicenseChk.Checked = false;
                SetLicenseNo();
                VerLbl.Text = "-";
                EnabledFields(false);

            }
            // Reset even when nothing was bound, so the next BindFields call does not try to clear
            // bindings again.
            bDataBinding = false;
        }
        /// <summary>
        /// Routes a named parameter to the multi-site config or to the per-site config, depending
        /// on the manager mode.
        /// </summary>
        private void SetParameter(string Name, string Value)
        {
            if (manager.MultipleSites)
            {
                msc.SetParameter(Name, Value);
            }
            else
            {
                xpk.SetParameter(Name, Value);
            }
        }
        private string GetParameter(string Name)
        {
            if (manager.MultipleSites)
            {
                return msc.GetParameter(Name);
            }
            else
            {
                return xpk.GetParameter(Name);
            }
        }

        /// <summary>
        /// Persists whichever config is active, matching the routing of SetParameter and
        /// GetParameter.
        /// </summary>
        private void Save()
        {
            if (manager.MultipleSites)
            {
                msc.Save();
            }
            else
            {
                xpk.Save();
            }

        }
        #endregion
        #region Функции DB
        /// <summary>
        /// At position 0 nothing moves, but RecordChanged still refreshes the counter and the
        /// language selection.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // Moving the binding rewrites the bound text boxes; posChanging keeps their
            // TextChanged handlers from writing into the record.
            posChanging = true;
            if (xpk.DBinding.Position != 0)
                xpk.DBinding.MovePrevious();
            RecordChanged();
            posChanging = false;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Moves only when a later record exists: with Count 3 and Position 2 the test is 2 >
            // 2, which is false, so the last record stays current.
            if ((xpk.DBinding.Count - 1) > xpk.DBinding.Position)
            {
                posChanging = true;
                xpk.DBinding.MoveNext();
                RecordChanged();
                posChanging = false;
            }
        }

        private void btnNewRecord_Click(object sender, EventArgs e)
        {
            // A new record is added only when every field of the current one is filled, so no
            // half-filled record is left behind.
            if (CheckDBFields())
            {
                posChanging = true;
                NewRecord();
                posChanging = false;
            }
        }

        /// <summary>
        /// The name comes from the current record, not the text box. The variable named created
        /// holds the result of the field check. The config is saved after the attempt whether or
        /// not it succeeded.
        /// </summary>
        private void btncreateDB_Click(object sender, EventArgs e)
        {
            string db;
            bool created;
            created = CheckDBFields();
            db = xpk.GetDBParameter("dbname");
            if (created)
            {
                if (CreateDB(db))
                {
                    // Marks the record so SetChecks later disables Create and enables Delete for
                    // it.
                    xpk.SetDBParameter("dbcreated","yes");
                    CreateDBBtn.Enabled = false;
                    DeleteDBBtn.Enabled = true;
                }
                xpk.Save();
            }
        }
        private void btndeleteDB_Click(object sender, EventArgs e)
        {
            // The record is removed only if the DROP succeeded. When the list becomes empty, a
            // blank record is started so the bound fields always have a current row.
            if (DeleteCDB(xpk.GetDBParameter("dbname")))
            {
                xpk.DeleteCurrentRecord();
                xpk.DbListUpdated = true;
                xpk.Save();
                if (xpk.DBinding.Count == 0)
                {

                    NewRecord();
                }
                else
                {
                    RecordChanged();
                }

            }
        }

        /// <summary>
        /// Wraps an identifier in brackets and doubles any closing bracket, so the name cannot end
        /// the identifier early: "a]b" becomes "[a]]b]", and null becomes "[]".
        /// </summary>
        private static string QuoteName(string name)
        {
            return "[" + (name ?? String.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// The script path is manager.SqlDir joined with the file name in SqlScDb. The steps are:
        /// connect to master, run CREATE DATABASE, switch to the new database, and run the script
        /// batch by batch. A failing batch is logged and makes the result false, while the database
        /// created before it is left in place. The connection is closed on every path.
        /// </summary>
        private bool CreateDB(string db)
        {
            bool b;
            StringBuilder log_msg;
            string sql_sc;
            sql_sc = Path.Combine(manager.SqlDir, SqlScDb.Text);
            if (File.Exists(sql_sc))
            {
                // Connect uses the host, login and password of the current record and leaves the
                // connection on master here.
                b = Connect("master");
                if (!b)
                {
                    log_msg = new StringBuilder(appkit.GetMessage(Message.AttemptToConDBFailed));
                    appkit.NotifyMsg(log_msg.ToString());
                    conn.CloseConnection();
                    return false;
                }
                string commandString;
                string sql = String.Format("CREATE DATABASE {0}", QuoteName(db));
                b = conn.ExecuteSQL(sql);
                if (!b)
                {
                    log_msg = new StringBuilder(appkit.GetMessage(Message.DBNotCreated));
                    appkit.NotifyMsg(log_msg.ToString());
                    conn.CloseConnection();
                    return false;
                }
                // Later batches run in the new database, because the command uses this same
                // connection.
                conn.ChangeDatabase(db);
                commandString = File.ReadAllText(sql_sc);
                Server server = new Server(new ServerConnection(conn.GetConnection()));

                SqlCommand sqlcommand = conn.GetConnection().CreateCommand();
                sqlcommand.CommandText = commandString;
                try
                {
                    // Скрипт выполняется по пакетам: строка GO разделяет пакеты и серверу не передаётся
                    foreach (string batch in Regex.Split(commandString, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                    {
                        // Splitting leaves empty pieces, for example after a final GO line or
                        // between two GO lines; these are skipped rather than sent to the server.
                        if (batch.Trim().Length == 0)
                            continue;
                        sqlcommand.CommandText = batch;
                        sqlcommand.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    log.LogError(4001, ex);
                    b = false;
                }

            }
            else
            {
                log_msg = new StringBuilder(appkit.GetMessage(Message.FileNotFound));
                log_msg.Append(" ");
                log_msg.Append(sql_sc);
                appkit.NotifyMsg(log_msg.ToString());
                b = false;
            }
            conn.CloseConnection();
            return b;
        }

        private bool AddDemoDF(string dbname)
        {
            return false;

        }

        /// <summary>
        /// Credentials come from the current database record. The connection always opens on master
        /// and then switches to the requested database unless that is master. A failure sets
        /// ConnectionError, so the timer shows the connection message.
        /// </summary>
        private bool Connect(string DataBase)
        {
            conn.Server = xpk.GetDBParameter("hostname");
            conn.DBName = "master";
            conn.Login = xpk.GetDBParameter("login");
            conn.Password = xpk.GetDBParameter("password");
            bool b = conn.EstablishConnection();

            if (!conn.DBName.Equals(DataBase))
                b = conn.ChangeDatabase(DataBase);


            if (!b)
            {
                appkit.State.ProcessState = eState.ConnectionError;
            }



            return b;
        }

        /// <summary>
        /// Drops the database while connected to master, so it is not the current database of this
        /// connection. The connection is closed afterwards and the ExecuteSQL result is returned.
        /// </summary>
        private bool DeleteCDB(string db)
        {
            bool b;
            Connect("master");

            string sql = String.Format("DROP DATABASE {0};", QuoteName(db));
            b = conn.ExecuteSQL(sql);
            conn.CloseConnection();
            return b;

        }

        #endregion






        #region SetData

        /// <summary>
        /// Reads the site's support language and main site language. SetLang rebuilds the lists in
        /// that language, and then the main-language combo box is selected by display name: code
        /// "fr" under English becomes "FR", then "France", which FindStringExact locates.
        /// </summary>
        private void Localization()
        {
            string support_lang, lang;
            string support_str = null;
            support_lang = xpk.GetParameter("support_lang");
            lang = xpk.GetParameter("sl");
            VerLbl.Text = GetParameter("version");
            SetLang(support_lang);
            dictionaryLang.TryGetValue(lang.ToUpper(), out support_str);
            SLCb.SelectedIndex = SLCb.FindStringExact(support_str);
        }

        /// <summary>
        /// Title becomes "&lt;site name&gt; - &lt;utility title&gt;" once a site is selected,
        /// otherwise just the title.
        /// </summary>
        private void SetRULocalization()
        {
            string t = "PSE утилита";
            if (!manager.SiteSelected)
                Text = t;
            else
                Text = manager.Site.Name + " - " + t;
            tabMain.TabPages[0].Text = "Сайт";
            SiteNameLbl.Text = "Имя сайта";
            UrlSiteLbl.Text = "URL сайта";
            CharsetLbl.Text = "Кодировка";
            SLLbl.Text = "Основной язык сайта";
            RefNumLbl.Text = "Количество ссылок на страницы";
            PeriodSessionLbl.Text = "Длительность сессии";
            PeriodWatingLbl.Text = "Длительность регистрации";
            DemoChk.Text = "Демо ДБ";
            DebugChk.Text = "Режим отладки";






            tabMain.TabPages[1].Text = "SQL Сервер";
            ServerGrp.Text = "Данные";
            ServerLbl.Text = "Сервер";
            DbLbl.Text = "База данных";
            LoginLbl.Text = "Логин";
            PasswdLbl.Text = "Пароль";

            LanguageLbl.Text = "Язык";
            SaveBtn.Text = "Сохранить";
            StateLbl.Text = "Готово";


            tabMain.TabPages[2].Text = "Регистрация";
            chkPerson.Text = "Физ. лицо";
            CustomerLbl.Text = "Покупатель";
            EmailLbl.Text = "E-mail";
            AddressLbl.Text = "Адрес";
            AgreeChk.Text = "Согласен на передачу данных о конфигурации компьютера";
            RegBtn.Text = "Регистрация";
            UserRegistratedLbl.Text = "Пользователь зарегистрирован";

            tabMain.TabPages[3].Text = "Лицензия";
            grpLic.Text = "Лицензия";
            BuyBtn.Text = "Запрос на покупку";
            LicenseChk.Text = "Неограниченная";
            TrialLicenseChk.Text = "Ограниченная по сроку использования";
            CashChk.Text = "Кеширование";
            grpPayment.Text = "Способ оплаты";
            chkPay.Text = "Оплата по реквизитам";
            chkPayCard.Text = "VISA, MC";
            LicenseBtn.Text = "Получить лицензию";

            tabMain.TabPages[4].Text = "Обновление";
            InstalledVerLbl.Text = "Установленная версия";
            NewVerLbl.Text = "Установить версию";
            CheckUpdateBtn.Text = "Проверить";
            UpdateBtn.Text = "Установить";
            grpUpdateLocation.Text = "Местоположение обновления";
            InternetChk.Text = "Поиск обновления в Интернете";
            FileChk.Text = "Обновить из файла";

            tabMain.TabPages[5].Text = "Поддержка";
            LangLbl.Text = "Язык";
            SqlDirLbl.Text = "Директория sql-скриптов";
            SqlScLbl.Text = "Sql-скрипт базы данных";
            CloseBtn.Text = "Закрыть";

            // The data source is cleared before the dictionary is replaced, so the combo box never
            // shows the old list bound to a new object.
            SupportLangCb.DataSource = null;
            dictionarySupport = new SortedDictionary<string, string>();
            dictionarySupport.Add("RU", "Русский");
            dictionarySupport.Add("EN", "Английский");
            SupportLangCb.DataSource = new BindingSource(dictionarySupport, null);
            SupportLangCb.DisplayMember = "Value";
            SupportLangCb.ValueMember = "Key";

            DbLangCb.DataSource = null;
            // These codes also set how many database records can exist, because each record needs
            // its own language (see SetRecNum and DbLangCb_SelectedIndexChanged).
            dictionaryLang = new SortedDictionary<string, string>();
            dictionaryLang.Add("RU", "Русский");
            dictionaryLang.Add("EN", "Английский");
            dictionaryLang.Add("FR", "Французкий");
            dictionaryLang.Add("DE", "Немецкий");
            dictionaryLang.Add("IT", "Итальянский");
            dictionaryLang.Add("ES", "Испанский");
           
            DbLangCb.DataSource = new BindingSource(dictionaryLang, null);
            DbLangCb.DisplayMember = "Value";
            DbLangCb.ValueMember = "Key";


            // SLCb gets its own BindingSource over the same dictionary, so its selection is
            // independent of DbLangCb.
            SLCb.DataSource = new BindingSource(dictionaryLang, null);
            SLCb.DisplayMember = "Value";
            SLCb.ValueMember = "Key";



        }

        /// <summary>
        /// Same layout as the Russian variant, with English texts and English display names in the
        /// language lists.
        /// </summary>
        private void SetENLocalization()
        {
            string t = "PSE Utility";
            if (!manager.SiteSelected)
                Text = t;
            else
                Text = manager.Site.Name + " - " + t;

            SiteNameLbl.Text = "Site name";
            tabMain.TabPages[0].Text = "Site";
            UrlSiteLbl.Text = "URL Site";
            CharsetLbl.Text = "Charset";
            SLLbl.Text = "Main site language";
            RefNumLbl.Text = "Reference number to pages";
            PeriodSessionLbl.Text = "License session period";
            PeriodWatingLbl.Text = "Awaiting License registation period";
            DemoChk.Text = "Demo DB";
            DebugChk.Text = "Debug";




            tabMain.TabPages[1].Text = "SQL Server";
            ServerGrp.Text = "Data";
            ServerLbl.Text = "Server";
            DbLbl.Text = "Database";
            LoginLbl.Text = "Login";
            PasswdLbl.Text = "Password";
            LanguageLbl.Text = "Language";
            StateLbl.Text = "Ready";

            tabMain.TabPages[2].Text = "Registration";
            chkPerson.Text = "Person";
            CustomerLbl.Text = "Customer";
            EmailLbl.Text = "E-mail";
            AddressLbl.Text = "Address";
            AgreeChk.Text = "Agree to send my computer configuration";
            RegBtn.Text = "Registration";
            UserRegistratedLbl.Text = "User has registrated";

            tabMain.TabPages[3].Text = "License";
            grpLic.Text = "License";
            TrialLicenseChk.Text = "Trial";
            LicenseChk.Text = "Unlimitted";
            CashChk.Text = "Cashing";
            grpPayment.Text = "Payment";
            chkPay.Text = "Bank transfer";
            chkPayCard.Text = "VISA, MC";
            BuyBtn.Text = "Request to buy";
            LicenseBtn.Text = "Get License";
            SaveBtn.Text = "Save";

            tabMain.TabPages[4].Text = "Updating";
            InstalledVerLbl.Text = "Installed version";
            NewVerLbl.Text = "Version to install";
            CheckUpdateBtn.Text = "Check";
            UpdateBtn.Text = "Update";
            grpUpdateLocation.Text = "The update location";
            InternetChk.Text = "Download from Internet";
            FileChk.Text = "Update from file";

            tabMain.TabPages[5].Text = "Support";
            LangLbl.Text = "Language";
            SqlDirLbl.Text = "Sql-scripts directory";
            SqlScLbl.Text = "DB sql-script";
            CloseBtn.Text = "Close";

            SupportLangCb.DataSource = null;
            dictionarySupport = new SortedDictionary<string, string>();
            dictionarySupport.Add("RU", "Russian");
            dictionarySupport.Add("EN", "English");
            SupportLangCb.DataSource = new BindingSource(dictionarySupport, null);
            SupportLangCb.DisplayMember = "Value";
            SupportLangCb.ValueMember = "Key";

            dictionaryLang = new SortedDictionary<string, string>();
            dictionaryLang.Add("RU", "Russian");
            dictionaryLang.Add("EN", "English");
            dictionaryLang.Add("FR", "France");
            dictionaryLang.Add("DE", "Geman");
            dictionaryLang.Add("IT", "Italian");
            dictionaryLang.Add("ES", "Spanish");
            
            DbLangCb.DataSource = new BindingSource(dictionaryLang, null);
            DbLangCb.DisplayMember = "Value";
            DbLangCb.ValueMember = "Key";


            SLCb.DataSource = new BindingSource(dictionaryLang, null);
            SLCb.DisplayMember = "Value";
            SLCb.ValueMember = "Key";
        }

        /// <summary>
        /// Only Russian and English are handled; with any other language the label keeps its
        /// previous text.
        /// </summary>
        private void SetRemainDays()
        {
            if (appkit.Lang == Lang.RU)
            {
                lblDays.Text = string.Format("Осталось {0} дней", License.RemainDays);
            }
            else if (appkit.Lang == Lang.EN)
            {
                lblDays.Text = string.Format("Remain {0} days", License.RemainDays);
            }
        }
        #endregion
        #region Localization
       
        /// <summary>
        /// Runs once when the form loads. The language is English until a site's support_lang says
        /// otherwise. In multi-site mode the install state drives the Install/Remove buttons, and
        /// the stored version fields are copied into manager so update checks compare against them.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            manager = new Manager(log);
            appkit.Lang = Lang.EN;
            if (manager.MultipleSites)
            {
                msc = new MultipleSiteConfig(log);
                // The multi-site config is the file mpse.config in manager.MultipleSitesDllDir.
                msc.Path = Path.Combine(manager.MultipleSitesDllDir, "mpse.config");
                msc.ReadParameters();
                if (msc.Installed == Installed.No)
                    EnabledInsBtns(false);
                else
                    EnabledInsBtns(true);
                manager.ProgVersion = msc.GetParameter("version");
                manager.AssemblyVersion = msc.GetParameter("assemblyversion");
                manager.Culture = msc.GetParameter("culture");
                manager.PublicKeyToken = msc.GetParameter("publickeytoken");
                InstallBtn.Visible = true;
                RemoveBtn.Visible = true;
            }
            SetENLocalization();
            EnabledFields(false);
            PopulateSiteNames();
            // Replaces the title set by SetENLocalization with the PSETitle message text.
            this.Text = appkit.GetMessage(Message.PSETitle);
            // Set last, so the selection changes made during loading are ignored by the handlers.
            bLoaded = true;
            bDataBinding = false;
        }

        private void CloseBtn_Click(object sender, EventArgs e)
        {
            Close();
        }



        /// <summary>
        /// Only "ru" and "en" (any case) switch the language; other values keep the current one but
        /// are still stored. The value is written to xpk only when a site is selected, because xpk
        /// does not exist before that.
        /// </summary>
        private void SetLang(string Lang)
        {
            langChanging = true;
            if (Lang.ToUpper().Equals("RU"))
            {
                appkit.Lang = pseutil.Lang.RU;
                SetRULocalization();
                SupportLangCb.SelectedIndex = SupportLangCb.FindStringExact("Русский");
            }
            else if (Lang.ToUpper().Equals("EN"))
            {
                appkit.Lang = pseutil.Lang.EN;
                SetENLocalization();
                SupportLangCb.SelectedIndex = SupportLangCb.FindStringExact("English");
            }
            if (manager.SiteSelected)
            {
                SetLicenseOwner();
                xpk.SetParameter("support_lang", Lang.ToLower());

            }
            langChanging = false;

        }

        private void SupportLangCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the change that SetLang itself makes and the -1 index seen while the data
            // source is rebuilt.
            if (bLoaded && !langChanging && SupportLangCb.SelectedIndex != -1)
            {
                SetLang(Convert.ToString(SupportLangCb.SelectedValue));
                // Списки языков заполнены заново: показываем в них значения сайта
                string support_str = null;
                dictionaryLang.TryGetValue(GetParameter("sl").ToUpper(), out support_str);
                SLCb.SelectedIndex = SLCb.FindStringExact(support_str);
                SetDbLangCbState();
            }
        }

        private void SLCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the code in lower case: selecting the entry with key "DE" writes "de" under
            // "sl".
            if (bLoaded && !langChanging && SLCb.SelectedIndex != -1)
                SetParameter("sl", Convert.ToString(SLCb.SelectedValue).ToLower());
        }
        #endregion




        #region XMLParameterKeeper
        /// <summary>
        /// Copies site options from xpk into the controls. Each assignment fires the matching
        /// TextChanged or CheckedChanged handler, which writes the same value back to xpk. Only an
        /// exact "yes" turns on the two checkboxes.
        /// </summary>
        private void SetParameters()
        {
            UrlSiteTb.Text = xpk.GetParameter("url_base");
            CharsetTB.Text = xpk.GetParameter("encoding");
            RefNumTb.Text = xpk.GetParameter("refnum");
            PeriodSessionTb.Text = xpk.GetParameter("access_time");
            PeriodWatingTb.Text = xpk.GetParameter("confirmreg_time");
            string sqlscdir = xpk.GetParameter("sqlscdir");
            // The stored directory is relative to manager.WD unless it is a full path;
            // Path.Combine returns a rooted second argument unchanged.
            SetSqlDir(Path.Combine(manager.WD,sqlscdir), sqlscdir);
            if ("yes".Equals(xpk.GetParameter("cashing")))
                CashChk.Checked = true;
            else
                CashChk.Checked = false;
            if (xpk.GetParameter("debug").Equals("yes"))
                DebugChk.Checked = true;
            else
                DebugChk.Checked = false;
        }
        #endregion





        #region BindingSource
        private void BindFields()
        {
            // В Mono снятая привязка ещё пишет в свой элемент, когда создаётся его окно,
            // поэтому окна элементов создаются до привязки полей
            foreach (Control control in ServerGrp.Controls)
            {
                IntPtr handle = control.Handle;
            }


            // When this is a rebind, the old bindings are removed first; adding a second binding
            // for the same Text property would throw.
            if (bDataBinding)
            {
                DbTb.DataBindings.Clear();
                LoginTb.DataBindings.Clear();
                PasswdTb.DataBindings.Clear();
                ServerTb.DataBindings.Clear();
                SqlScDb.DataBindings.Clear();
            }
            // Columns dbname, login, password, hostname and sqlscdbfile of the record list feed
            // the five text boxes, with formatting enabled.
            DbTb.DataBindings.Add(new Binding("Text", xpk.DBinding, "dbname", true));
            LoginTb.DataBindings.Add(new Binding("Text", xpk.DBinding, "login", true));
            PasswdTb.DataBindings.Add(new Binding("Text", xpk.DBinding, "password", true));
            ServerTb.DataBindings.Add(new Binding("Text", xpk.DBinding, "hostname", true));
            SqlScDb.DataBindings.Add(new Binding("Text", xpk.DBinding, "sqlscdbfile", true));
            // A site without records gets a blank one at once, so the bound fields always have a
            // current row.
            if (xpk.DBinding.Count == 0)
                NewRecord();
            else
                RecordChanged();
        }

        /// <summary>
        /// Shows "position of count": with three records and the second one current it shows 2 and
        /// 3. New records are allowed only while there are fewer records than languages, since each
        /// record needs a distinct language; with all six used the button is disabled.
        /// </summary>
        private void SetRecNum()
        {
            int count = xpk.DBinding.Count;
            int pos = xpk.DBinding.Position + 1;
            DbNumTb.Text = string.Format("{0} из {1}", pos, count);
            if (dictionaryLang.Count > count)
                NewRecordBtn.Enabled = true;
            else
                NewRecordBtn.Enabled = false;

        }
        /// <summary>
        /// A created database can be deleted but not created again, and its demo flag is then
        /// locked.
        /// </summary>
        private void SetChecks(bool dbcreated, bool demodb)
        {
            if (dbcreated)
            {
                CreateDBBtn.Enabled = false;
                DeleteDBBtn.Enabled = true;
                DemoChk.Enabled = false;
            }
            else
            {
                CreateDBBtn.Enabled = true;
                DeleteDBBtn.Enabled = false;
                DemoChk.Enabled = true;


            }
            if (demodb)
            {
                DemoChk.Checked = true;
            }
            else
            {

                DemoChk.Checked = false;
            }

        }

        /// <summary>
        /// Appends a row and clears the boxes and the language selection. SetChecks then treats it
        /// as a database that is not created and not demo.
        /// </summary>
        private void NewRecord()
        {
            xpk.AddNew();
            ServerTb.Text = "";
            DbTb.Text = "";
            LoginTb.Text = "";
            SqlScDb.Text = "";
            PasswdTb.Text = "";
            // Привязанный список после первого -1 возвращается к первому элементу: сбрасываем дважды
            DbLangCb.SelectedIndex = -1;
            DbLangCb.SelectedIndex = -1;
            CreateDBBtn.Enabled = true;
            // The counter is refreshed after AddNew, so it already counts the new row.
            SetRecNum();
            SetChecks(false, false);


        }

        /// <summary>
        /// With no rows only Delete is turned off; otherwise the language and button states are
        /// loaded from the current row.
        /// </summary>
        private void RecordChanged()
        {
            SetRecNum();
            if (xpk.DBinding.Count == 0)
            DeleteDBBtn.Enabled = false;
            else
            SetDbLangCbState();

        }


        /// <summary>
        /// Shows the current row's language in DbLangCb without it counting as a user change. The
        /// earlier posChanging value is restored afterwards, because callers may already have set
        /// it. A code missing from dictionaryLang leaves the list unselected.
        /// </summary>
        private void SetDbLangCbState()
        {
            // Выбор языка записи не должен срабатывать как изменение пользователем
            bool posChanging_ = posChanging;
            posChanging = true;
            string lang = xpk.GetDBParameter("lang").ToUpper();
            if (dictionaryLang.ContainsKey(lang))
                DbLangCb.SelectedValue = lang;
            else
            {
                DbLangCb.SelectedIndex = -1;
                DbLangCb.SelectedIndex = -1;
            }
            posChanging = posChanging_;
            SetChecks(Convert.ToBoolean(xpk.GetDBParameter("dbcreated")),
                      Convert.ToBoolean(xpk.GetDBParameter("demodb")));
        }

        /// <summary>
        /// Wired to both SelectedIndexChanged and TextChanged. It ignores changes made by code and
        /// empty selections. A language already used by another row is rejected, and the previous
        /// value is restored through SetDbLangCbState.
        /// </summary>
        private void DbLangCb_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bLoaded || langChanging || posChanging || DbLangCb.SelectedIndex == -1)
                return;
            // Codes are compared in lower case, the form in which they are stored.
            string lang = Convert.ToString(DbLangCb.SelectedValue).ToLower();
            for (int i = 0; i < xpk.DBinding.Count; i++)
            {
                if (i != xpk.DBinding.Position && ((DataRowView)xpk.DBinding[i])["lang"].ToString().Equals(lang))
                {
                    appkit.NotifyMsg(Message.ThereIsDbForThisLang);
                    SetDbLangCbState();
                    return;
                }
            }
            xpk.SetDBParameter("lang", lang);
        }

        /// <summary>
        /// An empty full path leaves manager.SqlDir and the text box unchanged, but the short form
        /// is always stored under "sqlscdir".
        /// </summary>
        private void SetSqlDir(string dir, string dirPart)
        {
            if (!dir.Equals(String.Empty))
            {
                manager.SqlDir = dir;
                SqlScDirTb.Text = dirPart;
            }
            xpk.SetParameter("sqlscdir", dirPart);

        }
        #endregion

        #region Эвенты элементов формы
        /// <summary>
        /// The selected value is the id string used as the key in PopulateSiteNames. The previous
        /// site's fields are unbound before the new site is loaded.
        /// </summary>
        private void SiteNameBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bLoaded && SiteNameBox.SelectedIndex != -1)
            {
                UnbindFields();
                FillFormsData(Convert.ToInt32(SiteNameBox.SelectedValue));
            }
        }

        /// <summary>
        /// Runs every 1000 ms on the UI thread. States still in progress only update the status
        /// text and return, so they stay pending. Completion and error states do their UI work and
        /// then fall through to "Ready" and Idle. Any other state, such as Idle, returns without
        /// change.
        /// </summary>
        private void AWTimer_Tick(object sender, EventArgs e)
        {
            switch ((eState)appkit.State.ProcessState)
            {
                case eState.RegCustomer:
                    StateLbl.Text = appkit.GetMessage(Message.RegCustomer);
                    return;
                case eState.GettingLicense:
                    StateLbl.Text = appkit.GetMessage(Message.GettingLicense);
                    return;
                case eState.GettingUpdate:
                    StateLbl.Text = appkit.GetMessage(Message.GettingUpdate);
                    return;
                case eState.InquiryLicense:
                    StateLbl.Text = appkit.GetMessage(Message.AcquiringLicense);
                    return;
                case eState.DownLoad:
                    StateLbl.Text = appkit.GetMessage(Message.DownLoad);
                    return;
                case eState.GettingUpdateCompleted:
                    ChangeVersionLbl();
                    CheckVersion();
                    break;
                case eState.DownLoadCompleted:
                    // The download path has to be set before ReplaceDll, which works on that file.
                    manager.SetDownloadPath();
                    ReplaceDll();
                    break;
                case eState.GettingExactDateCompleted:
                    SetRemainDays();
                    lblDays.Visible = true;
                    break;
                case eState.FileNoFound:
                    appkit.NotifyMsg(Message.FileNotFoundOnServer);
                    break;
                case eState.ConnectionError:
                    appkit.NotifyMsg(Message.ConnectionError);
                    break;
                case eState.RegCustomerCompleted:
                case eState.GettingLicenseCompleted:
                case eState.InquiryLicenseCompleted:
                    break;
                default:
                    return;
            }
            // Фоновая задача завершена
            StateLbl.Text = appkit.GetMessage(Message.Ready);
            appkit.State.ProcessState = eState.Idle;
        }

        /// <summary>
        /// These site option handlers always write to xpk, even in multi-site mode.
        /// </summary>
        private void UrlSiteTb_TextChanged(object sender, EventArgs e)
        {
            xpk.SetParameter("url_base", UrlSiteTb.Text);
        }
        private void CharsetTB_TextChanged(object sender, System.EventArgs e)
        {
            xpk.SetParameter("encoding", CharsetTB.Text);
        }

        private void RefNumTb_TextChanged(object sender, System.EventArgs e)
        {
            xpk.SetParameter("refnum", RefNumTb.Text);
        }

        private void PeriodSessionTb_TextChanged(object sender, System.EventArgs e)
        {
            xpk.SetParameter("access_time", PeriodSessionTb.Text);
        }

        private void PeriodWatingTb_TextChanged(object sender, System.EventArgs e)
        {
            xpk.SetParameter("confirmreg_time", PeriodWatingTb.Text);
        }

        /// <summary>
        /// Stored as "yes" or "no", matching the exact "yes" test in SetParameters.
        /// </summary>
        private void DebugChk_CheckedChanged(object sender, System.EventArgs e)
        {
            if (DebugChk.Checked)
                xpk.SetParameter("debug", "yes");
            else
                xpk.SetParameter("debug", "no");

        }

        private void CashChk_CheckedChanged(object sender, System.EventArgs e)
        {
            if (CashChk.Checked)
                xpk.SetParameter("cashing", "yes");
            else
                xpk.SetParameter("cashing", "no");

        }

    
         
      /// <summary>
      /// Writes to the current database record, not to the site options.
      /// </summary>
      private void DemoChk_CheckedChanged(object sender, System.EventArgs e)
      {
          if (DemoChk.Checked)
              xpk.SetDBParameter("demodb", "yes");
          else
              xpk.SetDBParameter("demodb", "no");
      } 
      #endregion

      #region SetDataToServer
      /// <summary>
      /// Only the per-site config is saved here, and only when a change has been recorded since
      /// loading.
      /// </summary>
      private void SaveBtn_Click(object sender, System.EventArgs e)
      {
          if (xpk.Updated)
              xpk.Save();
      }
      #endregion

      #region ServerInfo
      /// <summary>
      /// Skipped while posChanging is set, so a record move or reset does not copy the displayed
      /// text into the new current row.
      /// </summary>
      private void ServerTb_TextChanged(object sender, System.EventArgs e)
      {
          if (!posChanging)
          {
              xpk.SetDBParameter("hostname", ServerTb.Text);
          }
      }

      private void DbTb_TextChanged(object sender, System.EventArgs e)
      {
          if (!posChanging)
          {
              xpk.SetDBParameter("dbname", DbTb.Text);
          }
      }


      private void LoginTb_TextChanged(object sender, System.EventArgs e)
      {
          if (!posChanging)
          {
              xpk.SetDBParameter("login", LoginTb.Text);
          }
      }

      private void PasswdTb_TextChanged(object sender, System.EventArgs e)
      {
          if (!posChanging)
          {
              xpk.SetDBParameter("password", PasswdTb.Text);
          }
      }

      #endregion

      #region License
      private void chkNewLic_CheckedChanged(object sender, System.EventArgs e)
      {

      }

      private void chkDemoLic_CheckedChanged(object sender, System.EventArgs e)
      {

      }


      /// <summary>
      /// Selecting one payment method clears the other; both can still be cleared, which
      /// BuyBtn_Click rejects.
      /// </summary>
      private void chkPay_CheckedChanged(object sender, System.EventArgs e)
      {
          if (chkPay.Checked)
          {
              chkPayCard.Checked = false;
          }
      }

      private void chkPayCard_CheckedChanged(object sender, System.EventArgs e)
      {
          if (chkPayCard.Checked)
          {
              chkPay.Checked = false;
          }
      }

      #endregion

      #region Registaration









      /// <summary>
      /// Checks the name, then the email, then the address; the address is not required for a
      /// private person. The first failure shows its message and stops. The state is set before the
      /// thread starts, so the timer shows progress.
      /// </summary>
      private void RegBtn_Click(object sender, System.EventArgs e)
      {
          if (!CheckOrgName(tbOrg.Text))
          {
              appkit.NotifyMsg(Message.WrongCustomerName);
              return;
          }
          if (!CheckEmail(tbEmail.Text))
          {
              appkit.NotifyMsg(Message.WrongEmail);
              return;
          }
          if (!CheckAddress(tbAddress.Text) && !chkPerson.Checked)
          {
              appkit.NotifyMsg(Message.WrongAddress);
              return;
          }

          appkit.State.ProcessState = eState.RegCustomer;

          Thread thrd = new Thread(RegCustomer);
          thrd.IsBackground = true;
          thrd.Start();

      }

      /// <summary>
      /// Nothing on the UI is changed here; GettingLicense reports back through Invoke and the
      /// process state.
      /// </summary>
      private void LicenseBtn_Click(object sender, EventArgs e)
      {
          appkit.State.ProcessState = eState.GettingLicense;
          Thread thrd = new Thread(GettingLicense);
          thrd.IsBackground = true;
          thrd.Start();
      }

      /// <summary>
      /// Runs on a background thread, so anything that touches the form goes through Invoke. An
      /// empty or non-numeric user_id makes Convert.ToInt32 throw, which ends in the general catch
      /// as a connection error. Error codes 1 to 3 get their own messages and other codes none, but
      /// the state still ends as GettingLicenseCompleted.
      /// </summary>
      private void GettingLicense()
       {
          string user_id, passwd;
          user_id = GetParameter("user_id");
          passwd = GetParameter("passwd");
           try
           {
               LicenseOnServer requestlicense = new LicenseOnServer();
               LicenseRes res = requestlicense.GetLicense(Convert.ToInt32(user_id), passwd);
               if (res.Result)
               {
                   // The license is stored first, because GittingLicenseCompleted reads it back
                   // through GetParameter.
                   Invoke(new Action<String, String>(SetParameter), new object[] { "license", res.License });
                   Invoke(new Action(GittingLicenseCompleted));
               }
               else
               {
                   switch (res.ErrorCode)
                   {
                       case 1:
                           Invoke(new Action<Message>(ShowMsg), new object[] { Message.AuthFailed });
                           break;
                       case 2:
                           Invoke(new Action<Message>(ShowMsg), new object[] { Message.LicenseDeliveried });
                           break;
                       case 3:
                           Invoke(new Action<Message>(ShowMsg), new object[] { Message.AccessDynied });
                           break;
                   }
               }
           }
           catch (System.Web.Services.Protocols.SoapException ex)
           {
               log.LogError(1004, ex);
               appkit.State.ProcessState = eState.ConnectionError;
               return;
           }
           catch (Exception ex)
           {

               log.LogError(1005, ex);
               appkit.State.ProcessState = eState.ConnectionError;
               return;
           }
           appkit.State.ProcessState = eState.GettingLicenseCompleted;
       }

      /// <summary>
      /// Registration can only be started after the consent box is checked.
      /// </summary>
      private void AgreeChk_CheckedChanged(object sender, EventArgs e)
      {
          if (AgreeChk.Checked)
              RegBtn.Enabled = true;
          else
              RegBtn.Enabled = false;
      }

      private void BuyBtn_Click(object sender, EventArgs e)
      {
          // Exactly one method is set here, since the two checkboxes clear each other.
          if (!chkPay.Checked && !chkPayCard.Checked)
          {
              appkit.NotifyMsg(Message.PayMethodIsNotChosen);
              return;
          }
          if (chkPay.Checked)
              PaymentMethod = 1;
          else if (chkPayCard.Checked)
              PaymentMethod = 2;
          appkit.State.ProcessState = eState.InquiryLicense;
          Thread thrd = new Thread(AcquireLicense);
          thrd.IsBackground = true;
          thrd.Start();
      }

      /// <summary>
      /// Turns the purchase controls and the update check on or off together.
      /// </summary>
      private void CanAcquire(bool b)
      {
           chkPay.Enabled = b;
           chkPayCard.Enabled = b;
           BuyBtn.Enabled = b;
           CheckUpdateBtn.Enabled = b;
      }
      /// <summary>
      /// After registration the consent box is locked and the license, purchase and update-check
      /// controls are opened; before it, the reverse.
      /// </summary>
      private void SetUserRegistered(bool b)
      {
          CanAcquire(b);
          LicenseBtn.Enabled = b;
          AgreeChk.Enabled = !b;
          CheckUpdateBtn.Enabled = b;
          UserRegistratedLbl.Visible = b;

      }
      /// <summary>
      /// Also refreshes the remaining-days text, so a language switch updates both labels.
      /// </summary>
      private void SetLicenseOwner()
      {
          if (appkit.Lang == Lang.RU)
          {
              LicenseToLbl.Text = "Владелец лицензии: " + License.Owner;
          }
          else if (appkit.Lang == Lang.EN)
          {
              LicenseToLbl.Text = "License to: " + License.Owner;
          }
          SetRemainDays();
      }
      /// <summary>
      /// Clears both license type boxes and hides the days label, used when no license is stored or
      /// a site is unloaded.
      /// </summary>
      private void SetLicenseNo()
      {
          TrialLicenseChk.Checked = false;
          LicenseChk.Checked = false;
          if (appkit.Lang == Lang.RU)
          {
              LicenseToLbl.Text = "Владелец лицензии: -";
          }
          else if (appkit.Lang == Lang.EN)
          {
              LicenseToLbl.Text = "License to: -";
          }
          lblDays.Visible = false;
          lblDays.Text = "";
      }
      /// <summary>
      /// Runs on a background thread with the payment method chosen before it started. Only the
      /// outcome is reported, through the process state; the server reply is not read here.
      /// </summary>
      private void AcquireLicense()
      {
          string user_id;
          user_id = GetParameter("user_id");
          string passwd;
          passwd = GetParameter("passwd");
          try
          {
              LicenseInquiry inq = new LicenseInquiry();
              inq.AcquireLicense(Convert.ToInt32(user_id), passwd, PaymentMethod);
          }
          catch (System.Web.Services.Protocols.SoapException ex)
          {
              log.LogError(1006, ex);
              appkit.State.ProcessState = eState.ConnectionError;
              return;
          }
          catch (Exception ex)
          {
              log.LogError(1007, ex);
              appkit.State.ProcessState = eState.ConnectionError;
              return;
          }
          appkit.State.ProcessState = eState.InquiryLicenseCompleted;

      }

      #region Support
      /// <summary>
      /// A private person does not give an address, so the box is disabled and RegBtn_Click skips
      /// its check.
      /// </summary>
      private void chkPerson_CheckedChanged(object sender, EventArgs e)
      {
          if (chkPerson.Checked)
          {
              tbAddress.Enabled = false;
          }
          else
          {
              tbAddress.Enabled = true;
          }

      }

      private bool CheckOrgName(string Name)
      {
          // A - Z, a - z, А - Я, а - я, 1-9, кавычки ",',.
          // длина строки не менее 3, не более 250
          bool b = true;
          // The class allows word characters (so Cyrillic letters and all digits), space, dot,
          // double quote, apostrophe, hyphen and a literal '?'. "Ab" fails for being under 3
          // characters; over 250 characters fails by the length test.
          Regex regex = new Regex(@"^[\w\x20\.\x22?\x27?\-]{3,}$", RegexOptions.IgnoreCase);
          b = regex.IsMatch(Name);
          if (Name.Length > 250)
              b = false;
          return b;
      }

      private bool CheckEmail(string Email)
      {
          bool b = true;
          // Local part of word characters, hyphens and dots. The host is either dotted labels or a
          // bracketed numeric form. The last part must be 2 to 4 letters or 1 to 3 digits, so a
          // five-letter ending fails.
          Regex regex = new Regex(@"^([\w\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([\w\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$", RegexOptions.IgnoreCase);
          b = regex.IsMatch(Email);
          return b;
      }
      
      private bool CheckAddress(string Address)
      {
          bool b = true;
          // At least 6 characters from word characters, whitespace, dot, comma, slash and hyphen,
          // and at most 250 in total; "12, 5" has 5 characters and fails.
          Regex regex = 
                new Regex(@"^[\w\s\.\,\/\-]{6,}$", RegexOptions.IgnoreCase);
          b = regex.IsMatch(Address);
          if (Address.Length > 250)
              b = false;
          return b;

      }

      #endregion

      /// <summary>
      /// Runs on a background thread and reads the registration text boxes directly. The product
      /// code is the MD5 hash of the first 8 characters of PCId in ASCII, written as 32 lowercase
      /// hex digits. A PCId shorter than 8 characters throws there and ends as a connection error.
      /// On success the returned id and password are stored before RegCompleted saves them.
      /// </summary>
      private void RegCustomer()
      {
          try
          {
              NewCustomer nc = new NewCustomer();
              Customer customer = new Customer();
              nc.Name = tbOrg.Text;
              if (chkPerson.Checked)
              {
                  nc.Person = true;
              }
              else
              {
                  nc.Person = false;
              }
              nc.Email = tbEmail.Text;
              nc.Address = tbAddress.Text;
              nc.ProdId = 8;
              nc.PCId = License.PCId;
              System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();
              System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
              byte[] hashByte = md5.ComputeHash(encoding.GetBytes(License.PCId.Substring(0, 8)));

              StringBuilder sb = new StringBuilder();
              for (int i = 0; i < hashByte.Length; i++)
              {
                  sb.Append(hashByte[i].ToString("x2"));

              }
              nc.PrCode = sb.ToString();
              RegResponse answer = customer.RegCustomer(nc);
              if (answer.Result)
              {
                  Invoke(new Action<string, string>(SetParameter), new object[] {"user_id", Convert.ToString(answer.UserId) });
                  Invoke(new Action<string, string>(SetParameter), new object[] { "passwd", answer.Passwd });
                  Invoke(new Action(RegCompleted));
                  Invoke(new Action<Message>(ShowMsg), new object[] { Message.RegSuccess });
              }
              else
              {
                  // Only error code 1 (email already registered) gets a message; other failures
                  // just end as RegCustomerCompleted.
                  if (answer.ErrorCode == 1)
                      Invoke(new Action<Message>(ShowMsg), new object[] { Message.RegFailEmailexists });
              }

          }
          catch (System.Web.Services.Protocols.SoapException ex)
          {
              log.LogError(1002, ex);
              appkit.State.ProcessState = eState.ConnectionError;
              return;

          }
          catch (Exception ex)
          {

              log.LogError(1003, ex);
              appkit.State.ProcessState = eState.ConnectionError;
              return;
          }
          appkit.State.ProcessState = eState.RegCustomerCompleted;
      }

      #endregion
      #region Update
      /// <summary>
      /// The two sources exclude each other. Any change also disables Update until a new check
      /// finds a different version.
      /// </summary>
      private void InternetChk_CheckedChanged(object sender, EventArgs e)
      {
          if (InternetChk.Checked)
              FileChk.Checked = false;
          UpdateBtn.Enabled = false;
      }

      private void FileChk_CheckedChanged(object sender, EventArgs e)
      {
          if (FileChk.Checked)
              InternetChk.Checked = false;
          UpdateBtn.Enabled = false;
      }

      private void ChechBtn_Click(object sender, System.EventArgs e)
      {
          // The internet check runs in the background and the file check goes through the dialog,
          // whose FileOk handler compares versions.
          if (InternetChk.Checked)
              SearchUpdate();

          if (FileChk.Checked)
          {
              ofd1.Filter = "Файлы обновления | *.xml";
              ofd1.ShowDialog();
          }

      }

      /// <summary>
      /// Installing from the internet downloads first and replaces the assembly later on a timer
      /// tick. Installing from a file needs the file at manager.PathToNVA and replaces it at once.
      /// </summary>
      private void UpdateBtn_Click(object sender, System.EventArgs e)
      {
          if (InternetChk.Checked)
          {
              DownLoadPse();
          }
          else
          {
              if (!File.Exists(manager.PathToNVA))
              {
                  appkit.NotifyMsg(Message.DllNotFound);
              }
              else
              {
                  ReplaceDll();
              }
          }
      }



      /// <summary>
      /// The chosen description file is loaded into manager, and the new version is shown and
      /// compared only if that load succeeds.
      /// </summary>
      private void ofd1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
      {
          string pathToDes = ofd1.FileName;
          pathToUpdateDescription = pathToDes;
          if (manager.Read(pathToDes))
          {
              ChangeVersionLbl();

              CheckVersion();
          }
      }


    private void SearchUpdate()
      {
          appkit.State.ProcessState = eState.GettingUpdate;
          Thread thrd = new Thread(GetUpdateInfo);
          thrd.IsBackground = true;
          thrd.Start();
      }
       
       /// <summary>
       /// Runs on a background thread. On success it stores the offered version, assembly data and
       /// download folder in manager, and the timer then shows and compares them on the UI thread.
       /// A reply without an update is only logged and returns the state to Idle.
       /// </summary>
       private void GetUpdateInfo()
       {
           string user_id = GetParameter("user_id");
           string passwd;
           passwd = GetParameter("passwd");
           UpdateRes upd;
           try
           {
               UpdateInfo updateinfo = new UpdateInfo();

               upd = updateinfo.GetUpdateInfo(Convert.ToInt32(user_id), passwd);
               if (upd.Result)
               {
                   manager.ProgVersion = upd.Info.Version;
                   manager.AssemblyVersion = upd.Info.AssemblyVersion;
                   manager.Culture = upd.Info.Culture;
                   manager.PublicKeyToken = upd.Info.PublicKeyToken;
                   manager.DownLoadDir = upd.Info.Dir;
                   appkit.State.ProcessState = eState.GettingUpdateCompleted;
               }
               else
               {
                   log.LogError(1008, "Update is not found in Internet");
                   appkit.State.ProcessState = eState.Idle;
               }
           }
           catch (System.Web.Services.Protocols.SoapException ex)
           {
               log.LogError(1009, ex);
               appkit.State.ProcessState = eState.ConnectionError;
               return;
           }
           catch (Exception ex)
           {
               log.LogError(1010, ex);
               appkit.State.ProcessState = eState.ConnectionError;
               return;
           }
       }

       private void ChangeVersionLbl()
       {

           NewVersionLbl.Text = manager.ProgVersion;
       }
       private void CheckVersion()
       {
           // "0" means no version was offered. The comparison is exact text, so "2.1" and "2.10"
           // count as different versions.
           if (!manager.ProgVersion.Equals("0"))
           {
               string my_version;
               my_version = GetParameter("version");
               if (!manager.ProgVersion.Equals(my_version))
               {
                   UpdateBtn.Enabled = true;
               }
               else
               {
                   appkit.NotifyMsg(Message.VersionInstalledYet);
               }
           }


       }
      #endregion

      #region СпецФункцииПереключения
       /// <summary>
       /// Available only in multi-site mode. The new install status is saved to mpse.config, and
       /// the Updating tab is turned on.
       /// </summary>
       private void InstallBtn_Click(object sender, EventArgs e)
       {
           manager.InstallPse();
           msc.SetParameter("installed", "yes");
           msc.Save();
           EnabledInsBtns(true);
       }

       private void RemoveBtn_Click(object sender, EventArgs e)
       {
           manager.RemovePse();
           msc.SetParameter("installed", "no");
           msc.Save();
           EnabledInsBtns(false);
       }

       /// <summary>
       /// Install and Remove are never enabled together, and updating is allowed only while
       /// installed.
       /// </summary>
       private void EnabledInsBtns(bool b)
       {
           InstallBtn.Enabled = !b;
           RemoveBtn.Enabled = b;
           tabUpdating.Enabled = b;
       }
       #endregion

       /// <summary>
       /// Unbinds the current site first, so no fields stay attached to a config that may no longer
       /// be listed, then reloads the sites from the manager.
       /// </summary>
       private void RefreshBtn_Click(object sender, EventArgs e)
       {
           UnbindFields();
           manager.Populate();
           PopulateSiteNames();


       }

       private void SqlScDb_TextChanged(object sender, EventArgs e)
       {
           if (!posChanging)
           {
               xpk.SetDBParameter("sqlscdbfile", SqlScDb.Text);
           }
       }

       /// <summary>
       /// Typed text is taken relative to manager.WD unless it is a full path, and the text is
       /// stored as entered.
       /// </summary>
       private void SqlScDirTb_TextChanged(object sender, System.EventArgs e)
       {
           SetSqlDir(Path.Combine(manager.WD, SqlScDirTb.Text), SqlScDirTb.Text);
       }
     
       private void SqlDirBtn_Click(object sender, System.EventArgs e)
       {
           string dir;
           // Length of the working directory plus its separator. With WD "D:\w" it is 5, so
           // choosing "D:\w\sql" gives "sql" and then "sql\".
           int parLen = manager.WD.Length + 1;
           string dirPart;


           folderDlg.SelectedPath = manager.WD;
           if (folderDlg.ShowDialog() == DialogResult.OK)
           {
               dir = folderDlg.SelectedPath;
               int dirLen = dir.Length;
               // Папка вне рабочей директории сайта (и сама она) хранится полным путём
               if (dir.StartsWith(manager.WD + Path.DirectorySeparatorChar))
                   dirPart =  dir.Substring(parLen, dirLen - parLen) + "\\";
               else
                   dirPart = dir + "\\";
               // The full path also gets a trailing backslash before it becomes manager.SqlDir.
               dir = folderDlg.SelectedPath + "\\";
               SetSqlDir(dir, dirPart);
           }


       }

       private void SqlScriptFileBtn_Click(object sender, System.EventArgs e)
       {
           // SafeFileName holds only the file name, so the script has to sit in manager.SqlDir,
           // where CreateDB looks for it.
           fileDlg.InitialDirectory = manager.SqlDir;
           if (fileDlg.ShowDialog() == DialogResult.OK)
           {
               SqlScDb.Text = fileDlg.SafeFileName;
           }
       }

       private void tabData_Click(object sender, EventArgs e)
       {

       }


    }
}
