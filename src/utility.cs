/*
 * Keeps the program's XML configuration in memory: it loads the flat settings into a parameter
 * list and each per-language database entry into a DataTable, exposes that table through a
 * BindingSource for editing one current row at a time, and writes both parts back into the same
 * document on Save. Beside it are a small centred message window, a process-state holder that
 * raises an event when its state changes, Russian and English message tables, and AppKit, which
 * picks a table by language and shows the text in that window. DBConnector wraps one SqlConnection
 * that its query and command methods share. ReadParameters must run before Save, and
 * EstablishConnection before any query.
 */
using System;
using System.Net;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Collections;
using System.Web;
using System.Xml;
using System.Xml.XPath;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;
using System.Data.SqlClient;
using System.Drawing;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;


namespace pseutil
{
    /// <summary>
    /// Holds the configuration as a parameter list plus a table with one row per language element,
    /// and tracks whether either part needs writing back.
    /// </summary>
    public class XMLParameterKeeper : ParametersBase
    {
        /// <summary>
        /// Six string columns (lang, hostname, dbname, sqlscdbfile, login, password) and three
        /// boolean ones (dbcreated, demodb, new); built only by the Logger constructor.
        /// </summary>
        private DataTable dt;
        /// <summary>
        /// Set when rows are added, edited or deleted; tells Save to rebuild the whole localization
        /// element instead of leaving it as read.
        /// </summary>
        private bool bDbListUpdated;
        /// <summary>
        /// Wraps dt so the Current row is the one edited by SetDBParameter, GetDBParameter,
        /// DeleteCurrentRecord and AddNew.
        /// </summary>
        private BindingSource dbinding;

        public XMLParameterKeeper(Logger log): base(log)
        {
            this.log = log;
            this.dt = new DataTable("DBs");
            DataColumn columnLang = new DataColumn();
            columnLang.DataType = System.Type.GetType("System.String");
            columnLang.ColumnName = "lang";
            dt.Columns.Add(columnLang);
            DataColumn columnHost = new DataColumn();
            columnHost.DataType = System.Type.GetType("System.String");
            columnHost.ColumnName = "hostname";
            dt.Columns.Add(columnHost);
            DataColumn columnDB = new DataColumn();
            columnDB.DataType = System.Type.GetType("System.String");
            columnDB.ColumnName = "dbname";
            dt.Columns.Add(columnDB);
            DataColumn columnFile = new DataColumn();
            columnFile.DataType = System.Type.GetType("System.String");
            columnFile.ColumnName = "sqlscdbfile";
            dt.Columns.Add(columnFile);
            DataColumn columnLogin = new DataColumn();
            columnLogin.DataType = System.Type.GetType("System.String");
            columnLogin.ColumnName = "login";
            dt.Columns.Add(columnLogin);
            DataColumn columnPass = new DataColumn();
            columnPass.DataType = System.Type.GetType("System.String");
            columnPass.ColumnName = "password";
            dt.Columns.Add(columnPass);
            DataColumn columnDBCreated = new DataColumn();
            columnDBCreated.DataType = System.Type.GetType("System.Boolean");
            columnDBCreated.ColumnName = "dbcreated";
            dt.Columns.Add(columnDBCreated);
            DataColumn columnIsDemo = new DataColumn();
            columnIsDemo.DataType = System.Type.GetType("System.Boolean");
            columnIsDemo.ColumnName = "demodb";
            dt.Columns.Add(columnIsDemo);
            DataColumn columnIsNewDB = new DataColumn();
            columnIsNewDB.DataType = System.Type.GetType("System.Boolean");
            columnIsNewDB.ColumnName = "new";
            dt.Columns.Add(columnIsNewDB);
            dbinding = new BindingSource();
            dbinding.DataSource =  dt; 
            bDbListUpdated = false;
        }
        
        /// <summary>
        /// Leaves dt and dbinding unassigned, so only members that do not touch the table or the
        /// binding can be used on such an instance.
        /// </summary>
        public XMLParameterKeeper()
        {
            bDbListUpdated = false;                 
        }

        public BindingSource DBinding
        {
            get { return dbinding; }
        }

        public DataTable Table
        {
            get { return dt; }
            // Replacing the table does not rebind dbinding, which keeps pointing at the old table.
            set {dt = value;}
        }

        public bool Updated
        {
            get { return this.bUpdated; }
            set { this.bUpdated = value; }
        }
        
        public bool DbListUpdated
        {
            get { return this.bDbListUpdated; }
            // Setting this, even to false, also sets the general updated flag.
            set { this.bDbListUpdated = value; this.bUpdated = true; }
        }

        public DataRowState DataRowState
        {
         // Requires a current row. Rows read by ReadParameters stay Unchanged until edited, since
         // that method accepts its changes.
         get { return ((System.Data.DataRowView)dbinding.Current).Row.RowState; }
        }
        
        /// <summary>
        /// Returns false after logging error 1001 if the file is missing, malformed, or lacks a
        /// settings or localization element, since Item(0) is then null. Rows added before a
        /// failure stay in dt, and rows are appended to whatever dt already holds.
        /// </summary>
        public override bool ReadParameters()
        {
            bool markOK = false;
            string dbHost = null;
            string dbName = null;
            string dbLogin = null;
            string dbPass = null;
            string dbFile = null;
            
            markOK = true;
            try
            {
                doc = new XmlDocument();
                doc.Load(configFileName);
                // Only the first settings element is read; each non-comment child becomes a
                // parameter whose name is lower-cased and whose value is the element's whole inner
                // text.
                foreach (XmlNode node in doc.GetElementsByTagName("settings").Item(0).ChildNodes)
                    if (!node.Name.Equals("#comment")) 
                        this.parameters.Add(new Parameter(false, node.Name.ToLower(), node.InnerText));
                XmlNodeList nodelist = doc.GetElementsByTagName("localization");
                XmlAttributeCollection collection0 = nodelist.Item(0).Attributes;
                // The sl attribute of the first localization element is kept as an ordinary
                // parameter named "sl"; Save writes it back through its own branch.
                if(collection0["sl"] != null)
                    parameters.Add(new Parameter(false,collection0["sl"].Name, collection0["sl"].Value ));

                foreach(XmlNode node0 in nodelist.Item(0).ChildNodes)
                    if (!node0.Name.Equals("#comment")) 
                    {
                        XmlAttributeCollection collection = node0.Attributes;
                        bool bDBCreated = false;
                        bool bDemo = false;
                        // Only the exact text "yes" counts; "Yes", "true" or a missing attribute
                        // all give false, matching how Save writes only "yes" and omits false
                        // values.
                        if(collection["dbcreated"] != null)
                        if (collection["dbcreated"].Value.Equals("yes"))
                            bDBCreated = true;
                        if (collection["demodb"] != null)
                            if (collection["demodb"].Value.Equals("yes"))
                                bDemo = true;
                        dbHost = dbName = dbLogin = dbPass = dbFile = null;
                        foreach(XmlNode node in node0.ChildNodes)
                            if (!node.Name.Equals("#comment")) 
                            {
                                if(node.Name.Equals("hostname"))
                                    dbHost = node.InnerText;
                                else if(node.Name.Equals("dbname"))
                                    dbName = node.InnerText;
                                else if(node.Name.Equals("login"))
                                    dbLogin = node.InnerText;
                                else if(node.Name.Equals("password"))
                                    dbPass = node.InnerText;
                                else if(node.Name.Equals("sqlscdbfile"))
                                    dbFile = node.InnerText;
                            }
                        // dbHost, dbName, dbLogin, dbPass and dbFile are reset for each language
                        // element, so one that lacks a child element gets null for it.
                        DataRow myNewRow = dt.NewRow();
                        // The element name itself is the language key, so an element written as a
                        // child of localization named, say, ru yields lang "ru".
                        myNewRow["lang"] = node0.Name;
                        myNewRow["hostname"] = dbHost;
                        myNewRow["dbname"] = dbName;
                        myNewRow["login"] = dbLogin;
                        myNewRow["password"] = dbPass;
                        myNewRow["sqlscdbfile"] = dbFile;
                        myNewRow["dbcreated"] = bDBCreated;
                        myNewRow["demodb"] = bDemo;
                        myNewRow["new"] = false;
                        dt.Rows.Add(myNewRow);
                    }
                // Marks every loaded row Unchanged so later row states reflect only user edits.
                dt.AcceptChanges(); 
            }
            catch (Exception e)
            {
                this.log.LogError(1001, e);
                markOK = false;
            }      
            return markOK;
        }

        /// <summary>
        /// Uses the document loaded by ReadParameters and saves to the same file, so it must not be
        /// called first.
        /// </summary>
        public override void Save()
        {
            XPathNavigator nav = doc.CreateNavigator();
            IEnumerator ie = this.parameters.GetEnumerator();
            // Commits any pending edit, including a row started by AddNew that is not yet part of
            // dt.Rows.
            dbinding.EndEdit(); 
            // Drops rows removed by DeleteCurrentRecord; reading a column of a Deleted row throws,
            // so this has to happen before the rebuild loop below reads every row.
            AcceptChanges();
            if (this.bUpdated)
            {
                // The MoveNext guard skips an empty list; otherwise the do-while visits each
                // parameter once and writes only those flagged as updated.
                if (ie.MoveNext())
                    do
                    {
                        Parameter prm = (Parameter)ie.Current;
                        if (prm.Updated)
                        {
                            if (prm.Name.Equals("sl"))
                            {
                                // Selects the localization element under the configuration root
                                // that carries an sl attribute and overwrites that attribute.
                                string stringXPath0 = (string.Format("/configuration/localization[@sl]"));
                                doc.SelectSingleNode(stringXPath0).Attributes["sl"].Value = prm.Value;
                            }
                            else
                            {
                                string stringXPath = (string.Format("/configuration/settings/{0}", prm.Name));
                                // Positions the iterator on the first settings child whose name
                                // equals the parameter name before handing it to WriteDATA.
                                XPathNodeIterator xpni = nav.Select(stringXPath);
                                xpni.MoveNext();
                                this.WriteDATA(xpni, prm.Name, prm.Value);
                            }
                        }
                    }
                    while (ie.MoveNext());
            }
            if(this.bDbListUpdated)
            {
                XmlNode Root = doc.DocumentElement;
                // The old localization element is removed whole and a new one appended as the
                // root's last child, so its place among siblings can change and any comments,
                // extra attributes or unknown children it held are lost.
                XmlNode NodeAsRoot0 = Root.SelectSingleNode("descendant::localization");
                Root.RemoveChild(NodeAsRoot0);
                XmlNode NodeAsRoot = doc.CreateElement("localization");
                        XmlAttribute attribute1 = doc.CreateAttribute("sl");
                        attribute1.Value = this.GetParameter("sl");
                        NodeAsRoot.Attributes.SetNamedItem(attribute1);
                 foreach(DataRow row in dt.Rows)
                     if (!row["lang"].ToString().Equals(""))
                     { 
                       // CreateElement throws an XmlException when lang is not a valid XML name,
                       // for example when it contains a space.
                       XmlNode NodeAsParam = doc.CreateElement(row["lang"].ToString());
                       // The flag attributes are written only when true, which ReadParameters
                       // reads back as false when absent.
                       if (Convert.ToBoolean(row["dbcreated"]))
                       {
                           XmlAttribute attribute = doc.CreateAttribute("dbcreated");
                           attribute.Value = "yes";
                           NodeAsParam.Attributes.SetNamedItem(attribute);
                       }
                        if (Convert.ToBoolean(row["demodb"]))
                        {
                            XmlAttribute attribute2 = doc.CreateAttribute("demodb");
                            attribute2.Value = "yes";
                            NodeAsParam.Attributes.SetNamedItem(attribute2);
                        }
                     XmlNode nodeFile = doc.CreateElement("sqlscdbfile");
                     // A DBNull column becomes empty text, so every child element is always
                     // written.
                     XmlNode dataFile = doc.CreateTextNode(row["sqlscdbfile"].ToString());
                     nodeFile.AppendChild(dataFile);
                     XmlNode nodeHost = doc.CreateElement("hostname");
                     XmlNode dataHost = doc.CreateTextNode(row["hostname"].ToString());
                     nodeHost.AppendChild(dataHost);
                     XmlNode nodeName = doc.CreateElement("dbname");
                     XmlNode dataName = doc.CreateTextNode(row["dbname"].ToString());
                     nodeName.AppendChild(dataName);
                     XmlNode nodeLogin = doc.CreateElement("login");
                     XmlNode dataLogin = doc.CreateTextNode(row["login"].ToString());
                     nodeLogin.AppendChild(dataLogin);
                     XmlNode nodePassword = doc.CreateElement("password");
                     XmlNode dataPassword = doc.CreateTextNode(row["password"].ToString());
                     nodePassword.AppendChild(dataPassword);
                     // Children are always written in this order, whatever order the file had
                     // before.
                     NodeAsParam.AppendChild(nodeHost);
                     NodeAsParam.AppendChild(nodeName);
                     NodeAsParam.AppendChild(nodeLogin);
                     NodeAsParam.AppendChild(nodePassword);
                     NodeAsParam.AppendChild(nodeFile);
                     NodeAsRoot.AppendChild(NodeAsParam);
                     }
                
                Root.AppendChild(NodeAsRoot);
            }
            doc.Save(this.configFileName);
            this.bDbListUpdated = false;
            this.bUpdated = false;
            // Clearing "new" marks those rows Modified, which is why changes are accepted once
            // more right after.
            foreach(DataRow row in dt.Rows)
                    if (!row["lang"].ToString().Equals("")) 
               row["new"] = false;
           
            this.AcceptChanges();
            this.ResetParams();
        }

        public void SetDBParameter(string Name, string Value)
        {  
            // Requires a current row; with an empty binding Current is null and the indexer call
            // fails.
            DataRowView dv = (DataRowView)dbinding.Current;
            // For the two boolean columns only "yes" sets true; any other value, including "no",
            // leaves the column as it was. Other names store the string, for example
            // SetDBParameter("hostname", "srv1").
            if (!Name.Equals("demodb") && !Name.Equals("dbcreated"))
                dv[Name] = Value;
            else
            if (Value.Equals("yes"))
                dv[Name] = true;

            this.bDbListUpdated = true;
            this.bUpdated = true;
        }

        public String GetDBParameter(string Name)
        {
            DataRowView dv = (DataRowView)dbinding.Current;
            // Boolean columns come back as "True" or "False", not "yes", and DBNull as an empty
            // string.
            return dv[Name].ToString();
        }
      
        public void AcceptChanges()
        {
            dt.AcceptChanges();
        }

        public void DeleteCurrentRecord()
        { 
            // Deletes the current row through the table's view; Save then drops it when it accepts
            // changes. Only the list flag is set here, which is enough because Save checks it
            // separately.
            dbinding.RemoveCurrent();
            this.bDbListUpdated = true;
        }

        public void AddNew()
        {
            // AddNew leaves the three boolean columns as DBNull; they are set to false here so
            // that Convert.ToBoolean in Save does not fail on DBNull.
            // Mono's BindingSource.AddNew leaves Position on the old row, so it is moved to the new one.
            dbinding.Position = dbinding.IndexOf(dbinding.AddNew());
            DataRowView rv = (DataRowView)dbinding.Current; 
            rv["dbcreated"] = false;
            rv["demodb"] = false;
            rv["new"] = true;
        }

    }

    /// <summary>
    /// Small fixed-size, always-on-top window that shows one message centred over a main window and
    /// keeps that window disabled until it closes.
    /// </summary>
    public class MessageWin : System.Windows.Forms.Form
    {
        public MessageWin(System.Windows.Forms.Form MainWin, string Message)
        {
            InitializeComponent();
            // Load centres the box on the main window; under Mono CenterScreen would move it afterwards.
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.mw = MainWin;
            // Stores the centre of the main window at construction time; Load later places this
            // window's centre on that point.
            this.mX = MainWin.Left + MainWin.Width / 2;
            this.mY = MainWin.Top + MainWin.Height / 2;
            this.label1.Text = Message;
        }

        public string Title
		{
		  // Sets the window caption; there is no getter.
		  set{this.Text = value;}
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    if (components != null)
                    {
                        components.Dispose();
                    }
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Lays out a 248 by 87 client area with the message label above an OK button; the label
        /// text and caption set here are replaced by the constructor and by Title.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MessageWin));
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.button1.Location = new System.Drawing.Point(88, 56);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.label1.Location = new System.Drawing.Point(16, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(216, 44);
            this.label1.TabIndex = 3;
            this.label1.Text = "Сообщение";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(248, 87);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageWin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Менеджер лицензий";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MessageWin_FormClosing);
            this.Load += new System.EventHandler(this.MessageWin_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Closing raises FormClosing, which re-enables the main window.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void MessageWin_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.mw != null)
                this.mw.Enabled = true;
        }

        private int mX;
        private int mY;
      
        /// <summary>
        /// The window disabled in Load and re-enabled on close; MessageWin never disposes it.
        /// </summary>
        private System.Windows.Forms.Form mw;

        private void MessageWin_Load(object sender, EventArgs e)
        {
            this.Left = this.mX - this.Width / 2;
            this.Top = this.mY - this.Height / 2;
            int addforResize, messageHight;
            if (this.mw != null)
                this.mw.Enabled = false;
            // Integer division by 25 estimates extra lines: 80 characters give 3, so 21 pixels are
            // added to the label and form and the button moves down by 21; under 50 characters
            // nothing grows.
            messageHight = label1.Text.Length / 25;
            addforResize = messageHight * 7;
            if (messageHight > 1)
            {
                label1.Height = label1.Height + addforResize;
                this.Height = this.Height + addforResize;
                this.button1.Top = this.button1.Top + addforResize;
            }
        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
    }

    /// <summary>
    /// Holds a process state value and raises OnProcessStateChanged whenever ProcessState is
    /// assigned.
    /// </summary>
    public class PState : IDisposable
    {

        /// <summary>
        /// Raised with the assigned value after the new state is stored and outside the lock.
        /// </summary>
        public event ProcessStateChangedHandler OnProcessStateChanged;
        public PState()
        {
            // A new holder starts in eState.Idle.
            State st = new State();
            st.vl = eState.Idle;
            ps = st;
        }
        /// <summary>
        /// These getters read fields of the boxed State under a lock on ps.
        /// </summary>
        public bool StopSignal
        {
           get { lock(ps) return ((State)ps).StopSignal; }
        } 
        public int LineProcessed
        {
            get { lock (ps) return ((State)ps).LineProcessed; }
        }
        public int Total
        {
            get { lock (ps) return ((State)ps).Total; }
        }
       
        public object ProcessState
        {
            get { lock(ps) return ((State)ps).vl; }
            set
            {
                lock (ps)
                {
                    // Unboxing yields a copy, so the change is made on st and written back to ps;
                    // each write-back boxes a new object.
                    State st = (State)ps;
                    st.vl = (eState)value;
                    ps = st;
                }
                // Raised on every assignment, even when the value equals the current state.
                if (OnProcessStateChanged != null)
                    OnProcessStateChanged(value);
            }
        }
      
        /// <summary>
        /// Boxed State value, used both as the storage and as the lock object.
        /// </summary>
        private ValueType ps;
       
        /// <summary>
        /// Holds nothing to release; it exists so derived classes can override it.
        /// </summary>
        protected virtual void Dispose(bool Disposing)
        {
        }
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
    /// <summary>
    /// Russian texts keyed by Message; any value not listed returns an empty string.
    /// </summary>
    public static class RUMessages
    {

        public static string GetMessage(Message message)
        {

            string sMessage = "";

            switch (message)
            {
                case Message.ConfigFileNotFound: sMessage = "Не найден файл конфигурации"; break;
                case Message.Yes: sMessage = "Да"; break;
                case Message.No: sMessage = "Нет"; break;
                case Message.ThereIsDbForThisLang: sMessage = "Параметры базы данных для этого языка уже подготовлены"; break;
                case Message.PSETitle: sMessage = "PSE утилита"; break;
                case Message.LisTypeIsNotChosen: sMessage = "Не выбран тип лицензии"; break;
                case Message.PayMethodIsNotChosen: sMessage = "Не выбран способ оплаты"; break;
                case Message.Ready: sMessage = "Готово"; break;
                case Message.RegCustomer: sMessage = "Регистрация"; break;
                case Message.RegSuccess: sMessage = "Пользователь зарегистрирован"; break;
                case Message.RegFailEmailexists: sMessage = "Пользователь с таким электронным адресом уже зарегистрирован"; break;
                case Message.GettingLicense: sMessage = "Получение лицензии"; break;
                case Message.GettingUpdate: sMessage = "Поиск обнавления в Интернет"; break;
                case Message.AcquiringLicense: sMessage = "Запрос на приобретение лицензии"; break;
                case Message.AuthFailed: sMessage = "Не удалось авторизоваться"; break;
                case Message.LicenseDeliveried: sMessage = "Лицензия уже получена"; break;
                case Message.AccessDynied: sMessage = "Доступ закрыт"; break;
                case Message.WrongEmail: sMessage = "Неправильно введен e-mail"; break;
                case Message.WrongCustomerName: sMessage = "Неправильно введно название покупателя"; break;
                case Message.WrongAddress: sMessage = "Неправильно введен адрес"; break;
                case Message.ConnectionError: sMessage = "Не удалось соединится"; break;
                case Message.BeforeInstallStopIIs: sMessage = "Найдена новая версия программы. Пред установкой обновления необходимо остановить IIS."; break;
                case Message.VersionInstalledYet: sMessage = "Эта версия уже устновлена"; break;
                case Message.DllNotFound: sMessage = "Файл программы не найден"; break;
                case Message.AllFieldsNotFilled: sMessage = "Нужно заполнить все поля"; break;
                case Message.FileNotFoundOnServer: sMessage = "Файл программы на сервере не найден"; break;
                case Message.FileNotFound: sMessage = "Файл не найден"; break;
                case Message.DownLoad: sMessage = "Скачивается обновление"; break;
                case Message.SitesNotFound: sMessage = "Сайты на движке PSE не найдены."; break;
                case Message.DBNotCreated: sMessage = "База данных не создана."; break;
                case Message.AttemptToConDBFailed: sMessage = "Попытка установить соединение с sql-сервером не удалась."; break;

            }
            return sMessage;
        }
    }
    /// <summary>
    /// English texts for the same Message values in the same order as the Russian table; unlisted
    /// values return an empty string.
    /// </summary>
    public static class ENMessages
    {

        public static string GetMessage(Message message)
        {

            string sMessage = "";

            switch (message)
            {
                case Message.ConfigFileNotFound: sMessage = "Configuration file has not found"; break;
                case Message.Yes: sMessage = "Yes"; break;
                case Message.No: sMessage = "No"; break;
                case Message.ThereIsDbForThisLang: sMessage = "Data base parameters for chosen language have already prepared"; break;
                case Message.PSETitle: sMessage = "PSE Utility"; break;
                case Message.LisTypeIsNotChosen: sMessage = "License type is not chosen"; break;
                case Message.PayMethodIsNotChosen: sMessage = "Payment method is not chosen"; break;
                case Message.Ready: sMessage = "Ready"; break;
                case Message.RegCustomer: sMessage = "Registration"; break;
                case Message.RegSuccess: sMessage = "User registrated"; break;
                case Message.RegFailEmailexists: sMessage = "Registration failed due to there is an user with the same e-mail"; break;
                case Message.GettingLicense: sMessage = "Getting License"; break;
                case Message.GettingUpdate: sMessage = "Searching update in Internet"; break;
                case Message.AcquiringLicense: sMessage = "License inquiry"; break;
                case Message.AuthFailed: sMessage = "Authorization failed"; break;
                case Message.LicenseDeliveried: sMessage = "License has been deliveried yet"; break;
                case Message.AccessDynied: sMessage = "Access dynied"; break;
                case Message.WrongEmail: sMessage = "Incorrect e-mail"; break;
                case Message.WrongCustomerName: sMessage = "Incorrect customer name"; break;
                case Message.WrongAddress: sMessage = "Incorrect address"; break;
                case Message.ConnectionError: sMessage = "Connection error"; break;
                case Message.BeforeInstallStopIIs: sMessage = "New version found. Before installing new version stop IIS"; break;
                case Message.VersionInstalledYet: sMessage = "The version has been installed yet"; break;
                case Message.DllNotFound: sMessage = "Program file is not found"; break;
                case Message.AllFieldsNotFilled: sMessage = "All fields should be filled"; break;
                case Message.FileNotFoundOnServer: sMessage = "Program file is not found on server"; break;
                case Message.FileNotFound: sMessage = "File not found"; break;
                case Message.DownLoad: sMessage = "Downloading update"; break;
                case Message.SitesNotFound: sMessage = "PSE-based sites not found."; break;
                case Message.DBNotCreated: sMessage = "Database is not created."; break;
                case Message.AttemptToConDBFailed: sMessage = "Attempt to connect to sql server failed."; break;

            }
            return sMessage;
        }
    }
    public partial class AppKit
    {
        private System.Windows.Forms.Form mainWin;
        private MessageWin msgWindow;
        private PState ps;
        private string mRPC;
        private string mUserAgent;
        private Lang lang;
        public AppKit() 
        {
            // Russian is the default language until Lang is set.
            this.lang = Lang.RU;
            this.ps = new PState();
        }
        public PState State
        {
            get { return ps; }
            set { ps = value; }
        }
        public string UserAgent
        {
            get { return mUserAgent; }
            set { mUserAgent = value; }
        }

        public System.Windows.Forms.Form MainWin
        {
            get { return mainWin; }
            set { mainWin = value; }
        }

        public Lang Lang
        {
            set { lang = value; }
            get { return lang; }
        }

        /// <summary>
        /// For a Lang other than RU or EN the text stays null and an empty message is shown.
        /// </summary>
        public void NotifyMsg(Message message)
        {
            string sMessage = null;
            switch (lang)
            {
                case Lang.RU: sMessage = RUMessages.GetMessage(message); break;
                case Lang.EN: sMessage = ENMessages.GetMessage(message); break;
            }
            NotifyMsg(sMessage);
        }

        /// <summary>
        /// MainWin must be set first, since the MessageWin constructor reads its position. Show is
        /// not modal, so this returns at once and each call replaces msgWindow with a new window.
        /// </summary>
        public void NotifyMsg(string message)
        {
            msgWindow = new MessageWin(mainWin, message);
            msgWindow.Title = GetMessage(Message.PSETitle);
            msgWindow.Show();
        }

        public string GetMessage(Message message)
        {
            string sMessage = null;
            switch (lang)
            {
                case Lang.RU: sMessage = RUMessages.GetMessage(message); break;
                case Lang.EN: sMessage = ENMessages.GetMessage(message); break;
            }
            return sMessage;
        }

    }
    /// <summary>
    /// Wraps one SqlConnection that every query, adapter and command of this object shares.
    /// </summary>
    public class DBConnector: IDisposable
    {
        
        private string strServer;
        private string strDBName;
        private string strUser;
        private string strPassword;
        private string connectString;
        private SqlConnection conn;
        private SqlCommand cmd;
        private Logger log;
        private string errline;
        private bool sqllocal;
        
        /// <summary>
        /// Leaves Server null and creates an unopened connection; the other strings start empty,
        /// and SQL authentication is the default mode.
        /// </summary>
        private void InitParameters()
        {
            this.strUser = "";
            this.strPassword = "";
            this.strDBName = "";
            this.sqllocal = false;
            this.conn = new SqlConnection();
        }
        
        public DBConnector(Logger log) 
        {
            this.log = log;
            InitParameters();
        }     
        
        /// <summary>
        /// Leaves the logger null; the failure paths call it, so Logger should be set before use.
        /// </summary>
        public DBConnector() 
        {
            InitParameters();
        }

        public Logger Logger
        {
            get { return log; }
            set { log = value; }
        }
        public string Server
        {
            get { return strServer; }
            set { strServer = value; }
        }
        public string DBName
        {
            get { return strDBName; }
            set { strDBName = value; }
        }
        public string Login
        {
            get { return strUser; }
            set { strUser = value; }
        }
        public string Password
        {
            get { return strPassword; }
            set { strPassword = value; }
        }
        public bool SqlLocal
        {
            get { return sqllocal; }
            set { sqllocal = value; }
        }

        public void CloseConnection()
        {
            // Closes any state other than Closed, including Broken.
            if (this.conn.State != ConnectionState.Closed)
                this.conn.Close();
        }

        public SqlConnection GetConnection()
        {
            return this.conn;
        }

        /// <summary>
        /// Needs an open connection. On failure it logs 4003, closes the connection and returns
        /// null, so callers must check for null and reconnect. The builder does not enable multiple
        /// active result sets, so other commands on this connection fail while the reader stays
        /// open.
        /// </summary>
        public SqlDataReader GetDataReaderByQuery(string SqlQuery)
        {
            SqlDataReader result;

            try
            {
                cmd = new SqlCommand(SqlQuery, this.conn);
                result = cmd.ExecuteReader();
                return result;
            }
            catch (Exception e)
            {
                log.LogError(4003, e);
                this.conn.Close();
                return null;
            }
        }

        public SqlDataAdapter GetSqlDataAdapter(string SqlQuery)
        {    
               // The adapter shares the connection; Fill opens and closes it itself when it is
               // closed and leaves it open when it is already open.
               return new SqlDataAdapter(SqlQuery, this.conn);
        }
        
        public bool EstablishConnection()
        {
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            // Remote mode uses SQL authentication with the stored server, database, login and
            // password, each null replaced by an empty string.
            if (!this.sqllocal)
            {
                builder.DataSource = this.strServer ?? "";
                builder.InitialCatalog = this.strDBName ?? "";
                builder.UserID = this.strUser ?? "";
                builder.Password = this.strPassword ?? "";
            }
            else
            {
                // Local mode names an instance on this machine with Windows authentication: Server
                // "SQLEXPRESS" gives data source ".\SQLEXPRESS", and login and password are
                // ignored.
                builder.DataSource = ".\\" + this.strServer;
                builder.InitialCatalog = this.strDBName ?? "";
                builder.IntegratedSecurity = true;
            }
            this.connectString = builder.ConnectionString;
            bool result = true;
            try
            {
                // A connection that is already open refuses the new connection string, and that
                // case is logged as a failure.
                this.conn.ConnectionString = this.connectString;
                this.conn.Open();
            }
            catch (Exception e)
            {
                log.LogError(4001, e);
                result = false;
            }
            return result;
        }

        public bool ChangeDatabase(string Db)
        {
            bool result = true;
            try
            {
                // Needs an open connection; on failure error 4002 is logged and the connection
                // closed.
                this.conn.ChangeDatabase(Db);
            }
            catch (Exception e)
            {
                log.LogError(4002, e);
                this.conn.Close();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Logs the exception as 4004 and the failed command text as 4003, keeps that text in
        /// errline, and closes the connection, so later calls need EstablishConnection again.
        /// </summary>
        public bool ExecuteSQL(string SqlCmd)
        {
            bool result = true;
            try
            {
                this.cmd = new SqlCommand();
                this.cmd.Connection = this.conn;
                this.cmd.CommandText = SqlCmd;
                this.cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                log.LogError(4004, e);
                string str = "Attempt to execute sql command failed: " + SqlCmd;
                this.errline = str;
                log.LogError(4003, str);
                this.conn.Close();
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Disposing closes and disposes conn.
        /// </summary>
        protected virtual void Dispose(bool Disposing)
        {
            // Called with false, nothing is released.
            if (Disposing)
                this.conn.Dispose();
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
