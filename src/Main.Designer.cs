namespace pseutil
{
    partial class Main
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.CloseBtn = new System.Windows.Forms.Button();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tabSite = new System.Windows.Forms.TabPage();
            this.grpSettings = new System.Windows.Forms.GroupBox();
            this.PeriodSessionLbl = new System.Windows.Forms.Label();
            this.CharsetTB = new System.Windows.Forms.TextBox();
            this.CharsetLbl = new System.Windows.Forms.Label();
            this.DebugChk = new System.Windows.Forms.CheckBox();
            this.UrlSiteTb = new System.Windows.Forms.TextBox();
            this.UrlSiteLbl = new System.Windows.Forms.Label();
            this.SLLbl = new System.Windows.Forms.Label();
            this.PeriodSessionTb = new System.Windows.Forms.TextBox();
            this.SLCb = new System.Windows.Forms.ComboBox();
            this.PeriodWatingLbl = new System.Windows.Forms.Label();
            this.RefNumTb = new System.Windows.Forms.TextBox();
            this.PeriodWatingTb = new System.Windows.Forms.TextBox();
            this.RefNumLbl = new System.Windows.Forms.Label();
            this.CashChk = new System.Windows.Forms.CheckBox();
            this.SiteNameLbl = new System.Windows.Forms.Label();
            this.RefreshBtn = new System.Windows.Forms.Button();
            this.SiteNameBox = new System.Windows.Forms.ComboBox();
            this.tabData = new System.Windows.Forms.TabPage();
            this.SqlDirBtn = new System.Windows.Forms.Button();
            this.ServerGrp = new System.Windows.Forms.GroupBox();
            this.SqlScriptFileBtn = new System.Windows.Forms.Button();
            this.PasswdTb = new System.Windows.Forms.TextBox();
            this.SqlScLbl = new System.Windows.Forms.Label();
            this.SqlScDb = new System.Windows.Forms.TextBox();
            this.DbLangCb = new System.Windows.Forms.ComboBox();
            this.LanguageLbl = new System.Windows.Forms.Label();
            this.DbLbl = new System.Windows.Forms.Label();
            this.DemoChk = new System.Windows.Forms.CheckBox();
            this.LoginLbl = new System.Windows.Forms.Label();
            this.ServerLbl = new System.Windows.Forms.Label();
            this.PasswdLbl = new System.Windows.Forms.Label();
            this.NewRecordBtn = new System.Windows.Forms.Button();
            this.LoginTb = new System.Windows.Forms.TextBox();
            this.PrevBtn = new System.Windows.Forms.Button();
            this.DbTb = new System.Windows.Forms.TextBox();
            this.CreateDBBtn = new System.Windows.Forms.Button();
            this.DeleteDBBtn = new System.Windows.Forms.Button();
            this.ServerTb = new System.Windows.Forms.TextBox();
            this.DbNumTb = new System.Windows.Forms.TextBox();
            this.NextBtn = new System.Windows.Forms.Button();
            this.SqlDirLbl = new System.Windows.Forms.Label();
            this.SqlScDirTb = new System.Windows.Forms.TextBox();
            this.tabRegistaration = new System.Windows.Forms.TabPage();
            this.UserRegistratedLbl = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.AgreeChk = new System.Windows.Forms.CheckBox();
            this.AddressLbl = new System.Windows.Forms.Label();
            this.tbAddress = new System.Windows.Forms.TextBox();
            this.chkPerson = new System.Windows.Forms.CheckBox();
            this.EmailLbl = new System.Windows.Forms.Label();
            this.RegBtn = new System.Windows.Forms.Button();
            this.CustomerLbl = new System.Windows.Forms.Label();
            this.tbOrg = new System.Windows.Forms.TextBox();
            this.tabLicense = new System.Windows.Forms.TabPage();
            this.BuyBtn = new System.Windows.Forms.Button();
            this.grpPayment = new System.Windows.Forms.GroupBox();
            this.chkPayCard = new System.Windows.Forms.CheckBox();
            this.chkPay = new System.Windows.Forms.CheckBox();
            this.grpLic = new System.Windows.Forms.GroupBox();
            this.LicenseToLbl = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.TrialLicenseChk = new System.Windows.Forms.CheckBox();
            this.LicenseChk = new System.Windows.Forms.CheckBox();
            this.LicenseBtn = new System.Windows.Forms.Button();
            this.tabUpdating = new System.Windows.Forms.TabPage();
            this.grpUpdateLocation = new System.Windows.Forms.GroupBox();
            this.FileChk = new System.Windows.Forms.CheckBox();
            this.InternetChk = new System.Windows.Forms.CheckBox();
            this.UpdateBtn = new System.Windows.Forms.Button();
            this.NewVerLbl = new System.Windows.Forms.Label();
            this.CheckUpdateBtn = new System.Windows.Forms.Button();
            this.InstalledVerLbl = new System.Windows.Forms.Label();
            this.VerLbl = new System.Windows.Forms.Label();
            this.NewVersionLbl = new System.Windows.Forms.Label();
            this.tabSupport = new System.Windows.Forms.TabPage();
            this.LangLbl = new System.Windows.Forms.Label();
            this.SupportLangCb = new System.Windows.Forms.ComboBox();
            this.SaveBtn = new System.Windows.Forms.Button();
            this.StatePnl = new System.Windows.Forms.StatusStrip();
            this.StateLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.AWTimer = new System.Windows.Forms.Timer(this.components);
            this.ofd1 = new System.Windows.Forms.OpenFileDialog();
            this.RemoveBtn = new System.Windows.Forms.Button();
            this.InstallBtn = new System.Windows.Forms.Button();
            this.folderDlg = new System.Windows.Forms.FolderBrowserDialog();
            this.fileDlg = new System.Windows.Forms.OpenFileDialog();
            this.tabMain.SuspendLayout();
            this.tabSite.SuspendLayout();
            this.grpSettings.SuspendLayout();
            this.tabData.SuspendLayout();
            this.ServerGrp.SuspendLayout();
            this.tabRegistaration.SuspendLayout();
            this.tabLicense.SuspendLayout();
            this.grpPayment.SuspendLayout();
            this.grpLic.SuspendLayout();
            this.tabUpdating.SuspendLayout();
            this.grpUpdateLocation.SuspendLayout();
            this.tabSupport.SuspendLayout();
            this.StatePnl.SuspendLayout();
            this.SuspendLayout();
            // 
            // CloseBtn
            // 
            this.CloseBtn.Location = new System.Drawing.Point(299, 381);
            this.CloseBtn.Name = "CloseBtn";
            this.CloseBtn.Size = new System.Drawing.Size(75, 23);
            this.CloseBtn.TabIndex = 2;
            this.CloseBtn.Text = "Закрыть";
            this.CloseBtn.UseVisualStyleBackColor = true;
            this.CloseBtn.Click += new System.EventHandler(this.CloseBtn_Click);
            // 
            // tabMain
            // 
            this.tabMain.Controls.Add(this.tabSite);
            this.tabMain.Controls.Add(this.tabData);
            this.tabMain.Controls.Add(this.tabRegistaration);
            this.tabMain.Controls.Add(this.tabLicense);
            this.tabMain.Controls.Add(this.tabUpdating);
            this.tabMain.Controls.Add(this.tabSupport);
            this.tabMain.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabMain.Location = new System.Drawing.Point(0, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(406, 375);
            this.tabMain.TabIndex = 32;
            // 
            // tabSite
            // 
            this.tabSite.Controls.Add(this.grpSettings);
            this.tabSite.Controls.Add(this.SiteNameLbl);
            this.tabSite.Controls.Add(this.RefreshBtn);
            this.tabSite.Controls.Add(this.SiteNameBox);
            this.tabSite.Location = new System.Drawing.Point(4, 22);
            this.tabSite.Name = "tabSite";
            this.tabSite.Padding = new System.Windows.Forms.Padding(3);
            this.tabSite.Size = new System.Drawing.Size(398, 349);
            this.tabSite.TabIndex = 0;
            this.tabSite.Text = "Сайт";
            this.tabSite.UseVisualStyleBackColor = true;
            // 
            // grpSettings
            // 
            this.grpSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.grpSettings.Controls.Add(this.PeriodSessionLbl);
            this.grpSettings.Controls.Add(this.CharsetTB);
            this.grpSettings.Controls.Add(this.CharsetLbl);
            this.grpSettings.Controls.Add(this.DebugChk);
            this.grpSettings.Controls.Add(this.UrlSiteTb);
            this.grpSettings.Controls.Add(this.UrlSiteLbl);
            this.grpSettings.Controls.Add(this.SLLbl);
            this.grpSettings.Controls.Add(this.PeriodSessionTb);
            this.grpSettings.Controls.Add(this.SLCb);
            this.grpSettings.Controls.Add(this.PeriodWatingLbl);
            this.grpSettings.Controls.Add(this.RefNumTb);
            this.grpSettings.Controls.Add(this.PeriodWatingTb);
            this.grpSettings.Controls.Add(this.RefNumLbl);
            this.grpSettings.Controls.Add(this.CashChk);
            this.grpSettings.Enabled = false;
            this.grpSettings.Location = new System.Drawing.Point(37, 77);
            this.grpSettings.Name = "grpSettings";
            this.grpSettings.Size = new System.Drawing.Size(324, 255);
            this.grpSettings.TabIndex = 55;
            this.grpSettings.TabStop = false;
            this.grpSettings.Text = "Настройки";
            // 
            // PeriodSessionLbl
            // 
            this.PeriodSessionLbl.Location = new System.Drawing.Point(87, 155);
            this.PeriodSessionLbl.Name = "PeriodSessionLbl";
            this.PeriodSessionLbl.Size = new System.Drawing.Size(165, 13);
            this.PeriodSessionLbl.TabIndex = 6;
            this.PeriodSessionLbl.Text = "Длительность сессии";
            this.PeriodSessionLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CharsetTB
            // 
            this.CharsetTB.Location = new System.Drawing.Point(151, 63);
            this.CharsetTB.Name = "CharsetTB";
            this.CharsetTB.Size = new System.Drawing.Size(143, 20);
            this.CharsetTB.TabIndex = 2;
            this.CharsetTB.TextChanged += new System.EventHandler(this.CharsetTB_TextChanged);
            // 
            // CharsetLbl
            // 
            this.CharsetLbl.AutoSize = true;
            this.CharsetLbl.Location = new System.Drawing.Point(82, 66);
            this.CharsetLbl.Name = "CharsetLbl";
            this.CharsetLbl.Size = new System.Drawing.Size(62, 13);
            this.CharsetLbl.TabIndex = 3;
            this.CharsetLbl.Text = "Кодировка";
            // 
            // DebugChk
            // 
            this.DebugChk.AutoSize = true;
            this.DebugChk.Location = new System.Drawing.Point(198, 224);
            this.DebugChk.Name = "DebugChk";
            this.DebugChk.Size = new System.Drawing.Size(105, 17);
            this.DebugChk.TabIndex = 4;
            this.DebugChk.Text = "Режим отладки";
            this.DebugChk.UseVisualStyleBackColor = true;
            this.DebugChk.CheckedChanged += new System.EventHandler(this.DebugChk_CheckedChanged);
            // 
            // UrlSiteTb
            // 
            this.UrlSiteTb.Location = new System.Drawing.Point(151, 31);
            this.UrlSiteTb.Name = "UrlSiteTb";
            this.UrlSiteTb.Size = new System.Drawing.Size(143, 20);
            this.UrlSiteTb.TabIndex = 0;
            this.UrlSiteTb.TextChanged += new System.EventHandler(this.UrlSiteTb_TextChanged);
            // 
            // UrlSiteLbl
            // 
            this.UrlSiteLbl.AutoSize = true;
            this.UrlSiteLbl.Location = new System.Drawing.Point(84, 34);
            this.UrlSiteLbl.Name = "UrlSiteLbl";
            this.UrlSiteLbl.Size = new System.Drawing.Size(61, 13);
            this.UrlSiteLbl.TabIndex = 1;
            this.UrlSiteLbl.Text = "URL сайта";
            // 
            // SLLbl
            // 
            this.SLLbl.Location = new System.Drawing.Point(21, 96);
            this.SLLbl.Name = "SLLbl";
            this.SLLbl.Size = new System.Drawing.Size(123, 13);
            this.SLLbl.TabIndex = 51;
            this.SLLbl.Text = "Основной язык сайта";
            this.SLLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // PeriodSessionTb
            // 
            this.PeriodSessionTb.Location = new System.Drawing.Point(258, 152);
            this.PeriodSessionTb.Name = "PeriodSessionTb";
            this.PeriodSessionTb.Size = new System.Drawing.Size(36, 20);
            this.PeriodSessionTb.TabIndex = 5;
            this.PeriodSessionTb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PeriodSessionTb.TextChanged += new System.EventHandler(this.PeriodSessionTb_TextChanged);
            // 
            // SLCb
            // 
            this.SLCb.FormattingEnabled = true;
            this.SLCb.Location = new System.Drawing.Point(151, 95);
            this.SLCb.Name = "SLCb";
            this.SLCb.Size = new System.Drawing.Size(143, 21);
            this.SLCb.TabIndex = 50;
            this.SLCb.SelectedIndexChanged += new System.EventHandler(this.SLCb_SelectedIndexChanged);
            // 
            // PeriodWatingLbl
            // 
            this.PeriodWatingLbl.Location = new System.Drawing.Point(87, 185);
            this.PeriodWatingLbl.Name = "PeriodWatingLbl";
            this.PeriodWatingLbl.Size = new System.Drawing.Size(165, 13);
            this.PeriodWatingLbl.TabIndex = 7;
            this.PeriodWatingLbl.Text = "Длительность регистрации";
            this.PeriodWatingLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // RefNumTb
            // 
            this.RefNumTb.Location = new System.Drawing.Point(258, 122);
            this.RefNumTb.Name = "RefNumTb";
            this.RefNumTb.Size = new System.Drawing.Size(36, 20);
            this.RefNumTb.TabIndex = 13;
            this.RefNumTb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.RefNumTb.TextChanged += new System.EventHandler(this.RefNumTb_TextChanged);
            // 
            // PeriodWatingTb
            // 
            this.PeriodWatingTb.Location = new System.Drawing.Point(258, 182);
            this.PeriodWatingTb.Name = "PeriodWatingTb";
            this.PeriodWatingTb.Size = new System.Drawing.Size(36, 20);
            this.PeriodWatingTb.TabIndex = 8;
            this.PeriodWatingTb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.PeriodWatingTb.TextChanged += new System.EventHandler(this.PeriodWatingTb_TextChanged);
            // 
            // RefNumLbl
            // 
            this.RefNumLbl.Location = new System.Drawing.Point(32, 125);
            this.RefNumLbl.Name = "RefNumLbl";
            this.RefNumLbl.Size = new System.Drawing.Size(220, 13);
            this.RefNumLbl.TabIndex = 12;
            this.RefNumLbl.Text = "Количество ссылок на страницы";
            this.RefNumLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CashChk
            // 
            this.CashChk.AutoSize = true;
            this.CashChk.Location = new System.Drawing.Point(87, 224);
            this.CashChk.Name = "CashChk";
            this.CashChk.Size = new System.Drawing.Size(95, 17);
            this.CashChk.TabIndex = 11;
            this.CashChk.Text = "Кеширование";
            this.CashChk.UseVisualStyleBackColor = true;
            this.CashChk.CheckedChanged += new System.EventHandler(this.CashChk_CheckedChanged);
            // 
            // SiteNameLbl
            // 
            this.SiteNameLbl.AutoSize = true;
            this.SiteNameLbl.Location = new System.Drawing.Point(34, 22);
            this.SiteNameLbl.Name = "SiteNameLbl";
            this.SiteNameLbl.Size = new System.Drawing.Size(64, 13);
            this.SiteNameLbl.TabIndex = 54;
            this.SiteNameLbl.Text = "Имя сайта ";
            // 
            // RefreshBtn
            // 
            this.RefreshBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("RefreshBtn.BackgroundImage")));
            this.RefreshBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.RefreshBtn.Location = new System.Drawing.Point(185, 38);
            this.RefreshBtn.Name = "RefreshBtn";
            this.RefreshBtn.Size = new System.Drawing.Size(22, 22);
            this.RefreshBtn.TabIndex = 53;
            this.RefreshBtn.UseVisualStyleBackColor = true;
            this.RefreshBtn.Click += new System.EventHandler(this.RefreshBtn_Click);
            // 
            // SiteNameBox
            // 
            this.SiteNameBox.FormattingEnabled = true;
            this.SiteNameBox.Location = new System.Drawing.Point(37, 38);
            this.SiteNameBox.Name = "SiteNameBox";
            this.SiteNameBox.Size = new System.Drawing.Size(142, 21);
            this.SiteNameBox.TabIndex = 52;
            this.SiteNameBox.SelectedIndexChanged += new System.EventHandler(this.SiteNameBox_SelectedIndexChanged);
            // 
            // tabData
            // 
            this.tabData.Controls.Add(this.SqlDirBtn);
            this.tabData.Controls.Add(this.ServerGrp);
            this.tabData.Controls.Add(this.SqlDirLbl);
            this.tabData.Controls.Add(this.SqlScDirTb);
            this.tabData.Location = new System.Drawing.Point(4, 22);
            this.tabData.Name = "tabData";
            this.tabData.Size = new System.Drawing.Size(398, 349);
            this.tabData.TabIndex = 5;
            this.tabData.Text = "SQL Сервер";
            this.tabData.UseVisualStyleBackColor = true;
            this.tabData.Click += new System.EventHandler(this.tabData_Click);
            // 
            // SqlDirBtn
            // 
            this.SqlDirBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.SqlDirBtn.Image = ((System.Drawing.Image)(resources.GetObject("SqlDirBtn.Image")));
            this.SqlDirBtn.Location = new System.Drawing.Point(221, 37);
            this.SqlDirBtn.Name = "SqlDirBtn";
            this.SqlDirBtn.Size = new System.Drawing.Size(22, 22);
            this.SqlDirBtn.TabIndex = 51;
            this.SqlDirBtn.UseVisualStyleBackColor = true;
            this.SqlDirBtn.Click += new System.EventHandler(this.SqlDirBtn_Click);
            // 
            // ServerGrp
            // 
            this.ServerGrp.Controls.Add(this.SqlScriptFileBtn);
            this.ServerGrp.Controls.Add(this.PasswdTb);
            this.ServerGrp.Controls.Add(this.SqlScLbl);
            this.ServerGrp.Controls.Add(this.SqlScDb);
            this.ServerGrp.Controls.Add(this.DbLangCb);
            this.ServerGrp.Controls.Add(this.LanguageLbl);
            this.ServerGrp.Controls.Add(this.DbLbl);
            this.ServerGrp.Controls.Add(this.DemoChk);
            this.ServerGrp.Controls.Add(this.LoginLbl);
            this.ServerGrp.Controls.Add(this.ServerLbl);
            this.ServerGrp.Controls.Add(this.PasswdLbl);
            this.ServerGrp.Controls.Add(this.NewRecordBtn);
            this.ServerGrp.Controls.Add(this.LoginTb);
            this.ServerGrp.Controls.Add(this.PrevBtn);
            this.ServerGrp.Controls.Add(this.DbTb);
            this.ServerGrp.Controls.Add(this.CreateDBBtn);
            this.ServerGrp.Controls.Add(this.DeleteDBBtn);
            this.ServerGrp.Controls.Add(this.ServerTb);
            this.ServerGrp.Controls.Add(this.DbNumTb);
            this.ServerGrp.Controls.Add(this.NextBtn);
            this.ServerGrp.Location = new System.Drawing.Point(37, 78);
            this.ServerGrp.Name = "ServerGrp";
            this.ServerGrp.Size = new System.Drawing.Size(324, 241);
            this.ServerGrp.TabIndex = 50;
            this.ServerGrp.TabStop = false;
            this.ServerGrp.Text = "Данные";
            // 
            // SqlScriptFileBtn
            // 
            this.SqlScriptFileBtn.Image = ((System.Drawing.Image)(resources.GetObject("SqlScriptFileBtn.Image")));
            this.SqlScriptFileBtn.Location = new System.Drawing.Point(163, 126);
            this.SqlScriptFileBtn.Name = "SqlScriptFileBtn";
            this.SqlScriptFileBtn.Size = new System.Drawing.Size(22, 22);
            this.SqlScriptFileBtn.TabIndex = 52;
            this.SqlScriptFileBtn.UseVisualStyleBackColor = true;
            this.SqlScriptFileBtn.Click += new System.EventHandler(this.SqlScriptFileBtn_Click);
            // 
            // PasswdTb
            // 
            this.PasswdTb.Location = new System.Drawing.Point(178, 83);
            this.PasswdTb.Name = "PasswdTb";
            this.PasswdTb.PasswordChar = '*';
            this.PasswdTb.Size = new System.Drawing.Size(125, 20);
            this.PasswdTb.TabIndex = 13;
            this.PasswdTb.TextChanged += new System.EventHandler(this.PasswdTb_TextChanged);
            // 
            // SqlScLbl
            // 
            this.SqlScLbl.AutoSize = true;
            this.SqlScLbl.Location = new System.Drawing.Point(16, 111);
            this.SqlScLbl.Name = "SqlScLbl";
            this.SqlScLbl.Size = new System.Drawing.Size(129, 13);
            this.SqlScLbl.TabIndex = 15;
            this.SqlScLbl.Text = "Sql-скрипт базы данных";
            // 
            // SqlScDb
            // 
            this.SqlScDb.Location = new System.Drawing.Point(18, 127);
            this.SqlScDb.Name = "SqlScDb";
            this.SqlScDb.Size = new System.Drawing.Size(141, 20);
            this.SqlScDb.TabIndex = 14;
            this.SqlScDb.TextChanged += new System.EventHandler(this.SqlScDb_TextChanged);
            // 
            // DbLangCb
            // 
            this.DbLangCb.FormattingEnabled = true;
            this.DbLangCb.Location = new System.Drawing.Point(18, 166);
            this.DbLangCb.Name = "DbLangCb";
            this.DbLangCb.Size = new System.Drawing.Size(139, 21);
            this.DbLangCb.TabIndex = 49;
            this.DbLangCb.SelectedIndexChanged += new System.EventHandler(this.DbLangCb_SelectedIndexChanged);
            this.DbLangCb.TextChanged += new System.EventHandler(this.DbLangCb_SelectedIndexChanged);
            // 
            // LanguageLbl
            // 
            this.LanguageLbl.AutoSize = true;
            this.LanguageLbl.Location = new System.Drawing.Point(16, 151);
            this.LanguageLbl.Name = "LanguageLbl";
            this.LanguageLbl.Size = new System.Drawing.Size(38, 13);
            this.LanguageLbl.TabIndex = 48;
            this.LanguageLbl.Text = "Язык ";
            // 
            // DbLbl
            // 
            this.DbLbl.AutoSize = true;
            this.DbLbl.Location = new System.Drawing.Point(177, 25);
            this.DbLbl.Name = "DbLbl";
            this.DbLbl.Size = new System.Drawing.Size(72, 13);
            this.DbLbl.TabIndex = 14;
            this.DbLbl.Text = "База данных";
            // 
            // DemoChk
            // 
            this.DemoChk.AutoSize = true;
            this.DemoChk.Location = new System.Drawing.Point(229, 127);
            this.DemoChk.Name = "DemoChk";
            this.DemoChk.Size = new System.Drawing.Size(74, 17);
            this.DemoChk.TabIndex = 10;
            this.DemoChk.Text = "Демо ДБ";
            this.DemoChk.UseVisualStyleBackColor = true;
            this.DemoChk.Visible = false;
            this.DemoChk.CheckedChanged += new System.EventHandler(this.DemoChk_CheckedChanged);
            // 
            // LoginLbl
            // 
            this.LoginLbl.AutoSize = true;
            this.LoginLbl.Location = new System.Drawing.Point(17, 67);
            this.LoginLbl.Name = "LoginLbl";
            this.LoginLbl.Size = new System.Drawing.Size(38, 13);
            this.LoginLbl.TabIndex = 15;
            this.LoginLbl.Text = "Логин";
            // 
            // ServerLbl
            // 
            this.ServerLbl.AutoSize = true;
            this.ServerLbl.Location = new System.Drawing.Point(17, 25);
            this.ServerLbl.Name = "ServerLbl";
            this.ServerLbl.Size = new System.Drawing.Size(44, 13);
            this.ServerLbl.TabIndex = 10;
            this.ServerLbl.Text = "Сервер";
            // 
            // PasswdLbl
            // 
            this.PasswdLbl.AutoSize = true;
            this.PasswdLbl.Location = new System.Drawing.Point(177, 67);
            this.PasswdLbl.Name = "PasswdLbl";
            this.PasswdLbl.Size = new System.Drawing.Size(45, 13);
            this.PasswdLbl.TabIndex = 16;
            this.PasswdLbl.Text = "Пароль";
            // 
            // NewRecordBtn
            // 
            this.NewRecordBtn.Image = ((System.Drawing.Image)(resources.GetObject("NewRecordBtn.Image")));
            this.NewRecordBtn.Location = new System.Drawing.Point(226, 204);
            this.NewRecordBtn.Name = "NewRecordBtn";
            this.NewRecordBtn.Size = new System.Drawing.Size(22, 22);
            this.NewRecordBtn.TabIndex = 47;
            this.NewRecordBtn.UseVisualStyleBackColor = true;
            this.NewRecordBtn.Click += new System.EventHandler(this.btnNewRecord_Click);
            // 
            // LoginTb
            // 
            this.LoginTb.Location = new System.Drawing.Point(18, 83);
            this.LoginTb.Name = "LoginTb";
            this.LoginTb.Size = new System.Drawing.Size(141, 20);
            this.LoginTb.TabIndex = 12;
            this.LoginTb.TextChanged += new System.EventHandler(this.LoginTb_TextChanged);
            // 
            // PrevBtn
            // 
            this.PrevBtn.Location = new System.Drawing.Point(111, 204);
            this.PrevBtn.Name = "PrevBtn";
            this.PrevBtn.Size = new System.Drawing.Size(22, 22);
            this.PrevBtn.TabIndex = 42;
            this.PrevBtn.Text = "<";
            this.PrevBtn.UseVisualStyleBackColor = true;
            this.PrevBtn.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // DbTb
            // 
            this.DbTb.Location = new System.Drawing.Point(178, 41);
            this.DbTb.Name = "DbTb";
            this.DbTb.Size = new System.Drawing.Size(125, 20);
            this.DbTb.TabIndex = 11;
            this.DbTb.TextChanged += new System.EventHandler(this.DbTb_TextChanged);
            // 
            // CreateDBBtn
            // 
            this.CreateDBBtn.Image = ((System.Drawing.Image)(resources.GetObject("CreateDBBtn.Image")));
            this.CreateDBBtn.Location = new System.Drawing.Point(253, 204);
            this.CreateDBBtn.Name = "CreateDBBtn";
            this.CreateDBBtn.Size = new System.Drawing.Size(22, 22);
            this.CreateDBBtn.TabIndex = 41;
            this.CreateDBBtn.UseVisualStyleBackColor = true;
            this.CreateDBBtn.Click += new System.EventHandler(this.btncreateDB_Click);
            // 
            // DeleteDBBtn
            // 
            this.DeleteDBBtn.Image = ((System.Drawing.Image)(resources.GetObject("DeleteDBBtn.Image")));
            this.DeleteDBBtn.Location = new System.Drawing.Point(281, 204);
            this.DeleteDBBtn.Name = "DeleteDBBtn";
            this.DeleteDBBtn.Size = new System.Drawing.Size(22, 22);
            this.DeleteDBBtn.TabIndex = 46;
            this.DeleteDBBtn.UseVisualStyleBackColor = true;
            this.DeleteDBBtn.Click += new System.EventHandler(this.btndeleteDB_Click);
            // 
            // ServerTb
            // 
            this.ServerTb.Location = new System.Drawing.Point(18, 41);
            this.ServerTb.Name = "ServerTb";
            this.ServerTb.Size = new System.Drawing.Size(141, 20);
            this.ServerTb.TabIndex = 10;
            this.ServerTb.TextChanged += new System.EventHandler(this.ServerTb_TextChanged);
            // 
            // DbNumTb
            // 
            this.DbNumTb.Location = new System.Drawing.Point(139, 206);
            this.DbNumTb.Name = "DbNumTb";
            this.DbNumTb.Size = new System.Drawing.Size(53, 20);
            this.DbNumTb.TabIndex = 44;
            this.DbNumTb.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // NextBtn
            // 
            this.NextBtn.Location = new System.Drawing.Point(198, 204);
            this.NextBtn.Name = "NextBtn";
            this.NextBtn.Size = new System.Drawing.Size(22, 22);
            this.NextBtn.TabIndex = 43;
            this.NextBtn.Text = ">";
            this.NextBtn.UseVisualStyleBackColor = true;
            this.NextBtn.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // SqlDirLbl
            // 
            this.SqlDirLbl.AutoSize = true;
            this.SqlDirLbl.Location = new System.Drawing.Point(34, 22);
            this.SqlDirLbl.Name = "SqlDirLbl";
            this.SqlDirLbl.Size = new System.Drawing.Size(135, 13);
            this.SqlDirLbl.TabIndex = 13;
            this.SqlDirLbl.Text = "Директория sql-скриптов";
            // 
            // SqlScDirTb
            // 
            this.SqlScDirTb.Location = new System.Drawing.Point(36, 38);
            this.SqlScDirTb.Name = "SqlScDirTb";
            this.SqlScDirTb.Size = new System.Drawing.Size(181, 20);
            this.SqlScDirTb.TabIndex = 12;
            this.SqlScDirTb.TextChanged += new System.EventHandler(this.SqlScDirTb_TextChanged);
            // 
            // tabRegistaration
            // 
            this.tabRegistaration.Controls.Add(this.UserRegistratedLbl);
            this.tabRegistaration.Controls.Add(this.tbEmail);
            this.tabRegistaration.Controls.Add(this.AgreeChk);
            this.tabRegistaration.Controls.Add(this.AddressLbl);
            this.tabRegistaration.Controls.Add(this.tbAddress);
            this.tabRegistaration.Controls.Add(this.chkPerson);
            this.tabRegistaration.Controls.Add(this.EmailLbl);
            this.tabRegistaration.Controls.Add(this.RegBtn);
            this.tabRegistaration.Controls.Add(this.CustomerLbl);
            this.tabRegistaration.Controls.Add(this.tbOrg);
            this.tabRegistaration.Location = new System.Drawing.Point(4, 22);
            this.tabRegistaration.Name = "tabRegistaration";
            this.tabRegistaration.Padding = new System.Windows.Forms.Padding(3);
            this.tabRegistaration.Size = new System.Drawing.Size(398, 349);
            this.tabRegistaration.TabIndex = 1;
            this.tabRegistaration.Text = "Регистрация";
            this.tabRegistaration.UseVisualStyleBackColor = true;
            // 
            // UserRegistratedLbl
            // 
            this.UserRegistratedLbl.AutoSize = true;
            this.UserRegistratedLbl.Location = new System.Drawing.Point(38, 172);
            this.UserRegistratedLbl.Name = "UserRegistratedLbl";
            this.UserRegistratedLbl.Size = new System.Drawing.Size(171, 13);
            this.UserRegistratedLbl.TabIndex = 32;
            this.UserRegistratedLbl.Text = "Пользователь зарегистрирован";
            // 
            // tbEmail
            // 
            this.tbEmail.Location = new System.Drawing.Point(260, 46);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(106, 20);
            this.tbEmail.TabIndex = 28;
            // 
            // AgreeChk
            // 
            this.AgreeChk.AutoSize = true;
            this.AgreeChk.Location = new System.Drawing.Point(39, 128);
            this.AgreeChk.Name = "AgreeChk";
            this.AgreeChk.Size = new System.Drawing.Size(331, 17);
            this.AgreeChk.TabIndex = 31;
            this.AgreeChk.Text = "Согласен на передачу данных о конфигурации компьютера ";
            this.AgreeChk.UseVisualStyleBackColor = true;
            this.AgreeChk.CheckedChanged += new System.EventHandler(this.AgreeChk_CheckedChanged);
            // 
            // AddressLbl
            // 
            this.AddressLbl.AutoSize = true;
            this.AddressLbl.Location = new System.Drawing.Point(36, 72);
            this.AddressLbl.Name = "AddressLbl";
            this.AddressLbl.Size = new System.Drawing.Size(38, 13);
            this.AddressLbl.TabIndex = 26;
            this.AddressLbl.Text = "Адрес";
            // 
            // tbAddress
            // 
            this.tbAddress.Location = new System.Drawing.Point(39, 88);
            this.tbAddress.Name = "tbAddress";
            this.tbAddress.Size = new System.Drawing.Size(327, 20);
            this.tbAddress.TabIndex = 25;
            // 
            // chkPerson
            // 
            this.chkPerson.AutoSize = true;
            this.chkPerson.Location = new System.Drawing.Point(41, 48);
            this.chkPerson.Name = "chkPerson";
            this.chkPerson.Size = new System.Drawing.Size(79, 17);
            this.chkPerson.TabIndex = 22;
            this.chkPerson.Text = "Физ. лицо";
            this.chkPerson.UseVisualStyleBackColor = true;
            this.chkPerson.CheckedChanged += new System.EventHandler(this.chkPerson_CheckedChanged);
            // 
            // EmailLbl
            // 
            this.EmailLbl.AutoSize = true;
            this.EmailLbl.Location = new System.Drawing.Point(259, 30);
            this.EmailLbl.Name = "EmailLbl";
            this.EmailLbl.Size = new System.Drawing.Size(35, 13);
            this.EmailLbl.TabIndex = 27;
            this.EmailLbl.Text = "E-mail";
            // 
            // RegBtn
            // 
            this.RegBtn.Location = new System.Drawing.Point(249, 167);
            this.RegBtn.Name = "RegBtn";
            this.RegBtn.Size = new System.Drawing.Size(117, 23);
            this.RegBtn.TabIndex = 0;
            this.RegBtn.Text = "Регистрация";
            this.RegBtn.UseVisualStyleBackColor = true;
            this.RegBtn.Click += new System.EventHandler(this.RegBtn_Click);
            // 
            // CustomerLbl
            // 
            this.CustomerLbl.AutoSize = true;
            this.CustomerLbl.Location = new System.Drawing.Point(125, 30);
            this.CustomerLbl.Name = "CustomerLbl";
            this.CustomerLbl.Size = new System.Drawing.Size(67, 13);
            this.CustomerLbl.TabIndex = 23;
            this.CustomerLbl.Text = "Покупатель";
            // 
            // tbOrg
            // 
            this.tbOrg.Location = new System.Drawing.Point(126, 47);
            this.tbOrg.MaxLength = 35;
            this.tbOrg.Name = "tbOrg";
            this.tbOrg.Size = new System.Drawing.Size(126, 20);
            this.tbOrg.TabIndex = 24;
            // 
            // tabLicense
            // 
            this.tabLicense.Controls.Add(this.BuyBtn);
            this.tabLicense.Controls.Add(this.grpPayment);
            this.tabLicense.Controls.Add(this.grpLic);
            this.tabLicense.Controls.Add(this.LicenseBtn);
            this.tabLicense.Location = new System.Drawing.Point(4, 22);
            this.tabLicense.Name = "tabLicense";
            this.tabLicense.Size = new System.Drawing.Size(398, 349);
            this.tabLicense.TabIndex = 2;
            this.tabLicense.Text = "Лицензия";
            this.tabLicense.UseVisualStyleBackColor = true;
            // 
            // BuyBtn
            // 
            this.BuyBtn.Location = new System.Drawing.Point(114, 189);
            this.BuyBtn.Name = "BuyBtn";
            this.BuyBtn.Size = new System.Drawing.Size(123, 23);
            this.BuyBtn.TabIndex = 31;
            this.BuyBtn.Text = "Купить";
            this.BuyBtn.UseVisualStyleBackColor = true;
            this.BuyBtn.Click += new System.EventHandler(this.BuyBtn_Click);
            // 
            // grpPayment
            // 
            this.grpPayment.Controls.Add(this.chkPayCard);
            this.grpPayment.Controls.Add(this.chkPay);
            this.grpPayment.Location = new System.Drawing.Point(28, 117);
            this.grpPayment.Name = "grpPayment";
            this.grpPayment.Size = new System.Drawing.Size(341, 48);
            this.grpPayment.TabIndex = 30;
            this.grpPayment.TabStop = false;
            this.grpPayment.Text = "Способ оплаты";
            // 
            // chkPayCard
            // 
            this.chkPayCard.AutoSize = true;
            this.chkPayCard.Location = new System.Drawing.Point(160, 19);
            this.chkPayCard.Name = "chkPayCard";
            this.chkPayCard.Size = new System.Drawing.Size(72, 17);
            this.chkPayCard.TabIndex = 1;
            this.chkPayCard.Text = "VISA, MC";
            this.chkPayCard.UseVisualStyleBackColor = true;
            this.chkPayCard.CheckedChanged += new System.EventHandler(this.chkPayCard_CheckedChanged);
            // 
            // chkPay
            // 
            this.chkPay.AutoSize = true;
            this.chkPay.Location = new System.Drawing.Point(9, 19);
            this.chkPay.Name = "chkPay";
            this.chkPay.Size = new System.Drawing.Size(142, 17);
            this.chkPay.TabIndex = 0;
            this.chkPay.Text = "Оплата по реквизитам";
            this.chkPay.UseVisualStyleBackColor = true;
            this.chkPay.CheckedChanged += new System.EventHandler(this.chkPay_CheckedChanged);
            // 
            // grpLic
            // 
            this.grpLic.Controls.Add(this.LicenseToLbl);
            this.grpLic.Controls.Add(this.lblDays);
            this.grpLic.Controls.Add(this.TrialLicenseChk);
            this.grpLic.Controls.Add(this.LicenseChk);
            this.grpLic.Location = new System.Drawing.Point(28, 22);
            this.grpLic.Name = "grpLic";
            this.grpLic.Size = new System.Drawing.Size(341, 89);
            this.grpLic.TabIndex = 29;
            this.grpLic.TabStop = false;
            this.grpLic.Text = "Лицензия";
            // 
            // LicenseToLbl
            // 
            this.LicenseToLbl.AutoSize = true;
            this.LicenseToLbl.Location = new System.Drawing.Point(7, 65);
            this.LicenseToLbl.Name = "LicenseToLbl";
            this.LicenseToLbl.Size = new System.Drawing.Size(116, 13);
            this.LicenseToLbl.TabIndex = 24;
            this.LicenseToLbl.Text = "Владелец лицензии: -";
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(234, 21);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(101, 13);
            this.lblDays.TabIndex = 23;
            this.lblDays.Text = "Осталось: 90 дней";
            this.lblDays.Visible = false;
            // 
            // TrialLicenseChk
            // 
            this.TrialLicenseChk.AutoCheck = false;
            this.TrialLicenseChk.AutoSize = true;
            this.TrialLicenseChk.Location = new System.Drawing.Point(9, 20);
            this.TrialLicenseChk.Name = "TrialLicenseChk";
            this.TrialLicenseChk.Size = new System.Drawing.Size(226, 17);
            this.TrialLicenseChk.TabIndex = 5;
            this.TrialLicenseChk.Text = "Ограниченная по сроку использования";
            this.TrialLicenseChk.UseVisualStyleBackColor = true;
            this.TrialLicenseChk.CheckedChanged += new System.EventHandler(this.chkDemoLic_CheckedChanged);
            // 
            // LicenseChk
            // 
            this.LicenseChk.AutoCheck = false;
            this.LicenseChk.AutoSize = true;
            this.LicenseChk.Location = new System.Drawing.Point(9, 43);
            this.LicenseChk.Name = "LicenseChk";
            this.LicenseChk.Size = new System.Drawing.Size(112, 17);
            this.LicenseChk.TabIndex = 0;
            this.LicenseChk.Text = "Без ограничений";
            this.LicenseChk.UseVisualStyleBackColor = true;
            this.LicenseChk.CheckedChanged += new System.EventHandler(this.chkNewLic_CheckedChanged);
            // 
            // LicenseBtn
            // 
            this.LicenseBtn.Location = new System.Drawing.Point(252, 189);
            this.LicenseBtn.Name = "LicenseBtn";
            this.LicenseBtn.Size = new System.Drawing.Size(117, 23);
            this.LicenseBtn.TabIndex = 1;
            this.LicenseBtn.Text = "Получить лицензию";
            this.LicenseBtn.UseVisualStyleBackColor = true;
            this.LicenseBtn.Click += new System.EventHandler(this.LicenseBtn_Click);
            // 
            // tabUpdating
            // 
            this.tabUpdating.Controls.Add(this.grpUpdateLocation);
            this.tabUpdating.Controls.Add(this.UpdateBtn);
            this.tabUpdating.Controls.Add(this.NewVerLbl);
            this.tabUpdating.Controls.Add(this.CheckUpdateBtn);
            this.tabUpdating.Controls.Add(this.InstalledVerLbl);
            this.tabUpdating.Controls.Add(this.VerLbl);
            this.tabUpdating.Controls.Add(this.NewVersionLbl);
            this.tabUpdating.Location = new System.Drawing.Point(4, 22);
            this.tabUpdating.Name = "tabUpdating";
            this.tabUpdating.Size = new System.Drawing.Size(398, 349);
            this.tabUpdating.TabIndex = 3;
            this.tabUpdating.Text = "Обновление";
            this.tabUpdating.UseVisualStyleBackColor = true;
            // 
            // grpUpdateLocation
            // 
            this.grpUpdateLocation.Controls.Add(this.FileChk);
            this.grpUpdateLocation.Controls.Add(this.InternetChk);
            this.grpUpdateLocation.Location = new System.Drawing.Point(36, 60);
            this.grpUpdateLocation.Name = "grpUpdateLocation";
            this.grpUpdateLocation.Size = new System.Drawing.Size(330, 57);
            this.grpUpdateLocation.TabIndex = 13;
            this.grpUpdateLocation.TabStop = false;
            this.grpUpdateLocation.Text = "Местоположение обновления";
            // 
            // FileChk
            // 
            this.FileChk.AutoSize = true;
            this.FileChk.Location = new System.Drawing.Point(200, 25);
            this.FileChk.Name = "FileChk";
            this.FileChk.Size = new System.Drawing.Size(55, 17);
            this.FileChk.TabIndex = 13;
            this.FileChk.Text = "Файл";
            this.FileChk.UseVisualStyleBackColor = true;
            this.FileChk.CheckedChanged += new System.EventHandler(this.FileChk_CheckedChanged);
            // 
            // InternetChk
            // 
            this.InternetChk.AutoSize = true;
            this.InternetChk.Checked = true;
            this.InternetChk.CheckState = System.Windows.Forms.CheckState.Checked;
            this.InternetChk.Location = new System.Drawing.Point(10, 25);
            this.InternetChk.Name = "InternetChk";
            this.InternetChk.Size = new System.Drawing.Size(187, 17);
            this.InternetChk.TabIndex = 12;
            this.InternetChk.Text = "Поиск обновления в Интернете";
            this.InternetChk.UseVisualStyleBackColor = true;
            this.InternetChk.CheckedChanged += new System.EventHandler(this.InternetChk_CheckedChanged);
            // 
            // UpdateBtn
            // 
            this.UpdateBtn.Location = new System.Drawing.Point(291, 143);
            this.UpdateBtn.Name = "UpdateBtn";
            this.UpdateBtn.Size = new System.Drawing.Size(75, 23);
            this.UpdateBtn.TabIndex = 11;
            this.UpdateBtn.Text = "Установить";
            this.UpdateBtn.UseVisualStyleBackColor = true;
            this.UpdateBtn.Click += new System.EventHandler(this.UpdateBtn_Click);
            // 
            // NewVerLbl
            // 
            this.NewVerLbl.Location = new System.Drawing.Point(194, 28);
            this.NewVerLbl.Name = "NewVerLbl";
            this.NewVerLbl.Size = new System.Drawing.Size(110, 13);
            this.NewVerLbl.TabIndex = 7;
            this.NewVerLbl.Text = "Установить версию";
            this.NewVerLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // CheckUpdateBtn
            // 
            this.CheckUpdateBtn.Location = new System.Drawing.Point(197, 143);
            this.CheckUpdateBtn.Name = "CheckUpdateBtn";
            this.CheckUpdateBtn.Size = new System.Drawing.Size(75, 23);
            this.CheckUpdateBtn.TabIndex = 10;
            this.CheckUpdateBtn.Text = "Проверить";
            this.CheckUpdateBtn.UseVisualStyleBackColor = true;
            this.CheckUpdateBtn.Click += new System.EventHandler(this.ChechBtn_Click);
            // 
            // InstalledVerLbl
            // 
            this.InstalledVerLbl.Location = new System.Drawing.Point(33, 28);
            this.InstalledVerLbl.Name = "InstalledVerLbl";
            this.InstalledVerLbl.Size = new System.Drawing.Size(125, 13);
            this.InstalledVerLbl.TabIndex = 6;
            this.InstalledVerLbl.Text = "Установленная версия";
            this.InstalledVerLbl.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // VerLbl
            // 
            this.VerLbl.AutoSize = true;
            this.VerLbl.Location = new System.Drawing.Point(167, 28);
            this.VerLbl.Name = "VerLbl";
            this.VerLbl.Size = new System.Drawing.Size(22, 13);
            this.VerLbl.TabIndex = 8;
            this.VerLbl.Text = "1.0";
            // 
            // NewVersionLbl
            // 
            this.NewVersionLbl.AutoSize = true;
            this.NewVersionLbl.Location = new System.Drawing.Point(310, 28);
            this.NewVersionLbl.Name = "NewVersionLbl";
            this.NewVersionLbl.Size = new System.Drawing.Size(10, 13);
            this.NewVersionLbl.TabIndex = 9;
            this.NewVersionLbl.Text = "-";
            // 
            // tabSupport
            // 
            this.tabSupport.Controls.Add(this.LangLbl);
            this.tabSupport.Controls.Add(this.SupportLangCb);
            this.tabSupport.Location = new System.Drawing.Point(4, 22);
            this.tabSupport.Name = "tabSupport";
            this.tabSupport.Size = new System.Drawing.Size(398, 349);
            this.tabSupport.TabIndex = 4;
            this.tabSupport.Text = "Поддержка";
            this.tabSupport.UseVisualStyleBackColor = true;
            // 
            // LangLbl
            // 
            this.LangLbl.AutoSize = true;
            this.LangLbl.Location = new System.Drawing.Point(17, 28);
            this.LangLbl.Name = "LangLbl";
            this.LangLbl.Size = new System.Drawing.Size(35, 13);
            this.LangLbl.TabIndex = 7;
            this.LangLbl.Text = "Язык";
            // 
            // SupportLangCb
            // 
            this.SupportLangCb.FormattingEnabled = true;
            this.SupportLangCb.Location = new System.Drawing.Point(73, 25);
            this.SupportLangCb.Name = "SupportLangCb";
            this.SupportLangCb.Size = new System.Drawing.Size(127, 21);
            this.SupportLangCb.TabIndex = 6;
            this.SupportLangCb.SelectedIndexChanged += new System.EventHandler(this.SupportLangCb_SelectedIndexChanged);
            // 
            // SaveBtn
            // 
            this.SaveBtn.Location = new System.Drawing.Point(218, 381);
            this.SaveBtn.Name = "SaveBtn";
            this.SaveBtn.Size = new System.Drawing.Size(75, 23);
            this.SaveBtn.TabIndex = 14;
            this.SaveBtn.Text = "Сохранить";
            this.SaveBtn.UseVisualStyleBackColor = true;
            this.SaveBtn.Click += new System.EventHandler(this.SaveBtn_Click);
            // 
            // StatePnl
            // 
            this.StatePnl.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StateLbl});
            this.StatePnl.Location = new System.Drawing.Point(0, 412);
            this.StatePnl.Name = "StatePnl";
            this.StatePnl.Size = new System.Drawing.Size(406, 22);
            this.StatePnl.TabIndex = 33;
            this.StatePnl.Text = "Готово";
            // 
            // StateLbl
            // 
            this.StateLbl.AutoSize = false;
            this.StateLbl.Name = "StateLbl";
            this.StateLbl.Size = new System.Drawing.Size(270, 17);
            this.StateLbl.Text = "Готово";
            this.StateLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AWTimer
            // 
            this.AWTimer.Interval = 1000;
            this.AWTimer.Tick += new System.EventHandler(this.AWTimer_Tick);
            // 
            // ofd1
            // 
            this.ofd1.FileOk += new System.ComponentModel.CancelEventHandler(this.ofd1_FileOk);
            // 
            // RemoveBtn
            // 
            this.RemoveBtn.Location = new System.Drawing.Point(118, 381);
            this.RemoveBtn.Name = "RemoveBtn";
            this.RemoveBtn.Size = new System.Drawing.Size(75, 23);
            this.RemoveBtn.TabIndex = 37;
            this.RemoveBtn.Text = "Удалить";
            this.RemoveBtn.UseVisualStyleBackColor = true;
            this.RemoveBtn.Visible = false;
            this.RemoveBtn.Click += new System.EventHandler(this.RemoveBtn_Click);
            // 
            // InstallBtn
            // 
            this.InstallBtn.Location = new System.Drawing.Point(37, 381);
            this.InstallBtn.Name = "InstallBtn";
            this.InstallBtn.Size = new System.Drawing.Size(75, 23);
            this.InstallBtn.TabIndex = 36;
            this.InstallBtn.Text = "Установить";
            this.InstallBtn.UseVisualStyleBackColor = true;
            this.InstallBtn.Visible = false;
            this.InstallBtn.Click += new System.EventHandler(this.InstallBtn_Click);
            // 
            // fileDlg
            // 
            this.fileDlg.DefaultExt = "sql";
            this.fileDlg.Filter = "sql files (*.sql)|*.sql";
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 434);
            this.Controls.Add(this.RemoveBtn);
            this.Controls.Add(this.InstallBtn);
            this.Controls.Add(this.StatePnl);
            this.Controls.Add(this.SaveBtn);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.CloseBtn);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PSE Utility";
            this.Load += new System.EventHandler(this.Main_Load);
            this.tabMain.ResumeLayout(false);
            this.tabSite.ResumeLayout(false);
            this.tabSite.PerformLayout();
            this.grpSettings.ResumeLayout(false);
            this.grpSettings.PerformLayout();
            this.tabData.ResumeLayout(false);
            this.tabData.PerformLayout();
            this.ServerGrp.ResumeLayout(false);
            this.ServerGrp.PerformLayout();
            this.tabRegistaration.ResumeLayout(false);
            this.tabRegistaration.PerformLayout();
            this.tabLicense.ResumeLayout(false);
            this.grpPayment.ResumeLayout(false);
            this.grpPayment.PerformLayout();
            this.grpLic.ResumeLayout(false);
            this.grpLic.PerformLayout();
            this.tabUpdating.ResumeLayout(false);
            this.tabUpdating.PerformLayout();
            this.grpUpdateLocation.ResumeLayout(false);
            this.grpUpdateLocation.PerformLayout();
            this.tabSupport.ResumeLayout(false);
            this.tabSupport.PerformLayout();
            this.StatePnl.ResumeLayout(false);
            this.StatePnl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        protected System.Windows.Forms.TabControl tabMain;
        protected System.Windows.Forms.TabPage tabSite;
        protected System.Windows.Forms.TabPage tabRegistaration;
        private System.Windows.Forms.Button CloseBtn;
        private System.Windows.Forms.Label CustomerLbl;
        private System.Windows.Forms.CheckBox AgreeChk;
        private System.Windows.Forms.CheckBox chkPerson;
        private System.Windows.Forms.Label EmailLbl;
        private System.Windows.Forms.Button RegBtn;
        private System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.TextBox tbOrg;
        private System.Windows.Forms.GroupBox grpPayment;
        private System.Windows.Forms.CheckBox chkPayCard;
        private System.Windows.Forms.CheckBox chkPay;
        private System.Windows.Forms.GroupBox grpLic;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.CheckBox TrialLicenseChk;
        private System.Windows.Forms.CheckBox LicenseChk;
        private System.Windows.Forms.TextBox tbAddress;
        private System.Windows.Forms.Label AddressLbl;
        private System.Windows.Forms.Button LicenseBtn;
        private System.Windows.Forms.TextBox PeriodWatingTb;
        private System.Windows.Forms.Label PeriodWatingLbl;
        private System.Windows.Forms.Label PeriodSessionLbl;
        private System.Windows.Forms.TextBox PeriodSessionTb;
        private System.Windows.Forms.CheckBox DebugChk;
        private System.Windows.Forms.Label CharsetLbl;
        private System.Windows.Forms.TextBox CharsetTB;
        private System.Windows.Forms.Label UrlSiteLbl;
        private System.Windows.Forms.TextBox UrlSiteTb;
        private System.Windows.Forms.TabPage tabLicense;
        private System.Windows.Forms.TabPage tabUpdating;
        private System.Windows.Forms.CheckBox CashChk;
        private System.Windows.Forms.Label RefNumLbl;
        private System.Windows.Forms.TextBox RefNumTb;
        private System.Windows.Forms.Button UpdateBtn;
        private System.Windows.Forms.Button CheckUpdateBtn;
        private System.Windows.Forms.Label NewVersionLbl;
        private System.Windows.Forms.Label VerLbl;
        private System.Windows.Forms.Label NewVerLbl;
        private System.Windows.Forms.Label InstalledVerLbl;
        private System.Windows.Forms.Label LangLbl;
        private System.Windows.Forms.ComboBox SupportLangCb;
        private System.Windows.Forms.Button SaveBtn;
        private System.Windows.Forms.StatusStrip StatePnl;
        private System.Windows.Forms.Label LicenseToLbl;
        private System.Windows.Forms.TabPage tabSupport;
        private System.Windows.Forms.Button BuyBtn;
        private System.Windows.Forms.Label UserRegistratedLbl;
        private System.Windows.Forms.Label SLLbl;
        private System.Windows.Forms.ComboBox SLCb;
        private System.Windows.Forms.Timer AWTimer;
        private System.Windows.Forms.ToolStripStatusLabel StateLbl;
        private System.Windows.Forms.OpenFileDialog ofd1;
        private System.Windows.Forms.CheckBox InternetChk;
        private System.Windows.Forms.GroupBox grpUpdateLocation;
        private System.Windows.Forms.CheckBox FileChk;
        private System.Windows.Forms.TabPage tabData;
        private System.Windows.Forms.ComboBox DbLangCb;
        private System.Windows.Forms.Label LanguageLbl;
        private System.Windows.Forms.Button NewRecordBtn;
        private System.Windows.Forms.CheckBox DemoChk;
        private System.Windows.Forms.Button DeleteDBBtn;
        private System.Windows.Forms.TextBox DbNumTb;
        private System.Windows.Forms.Button NextBtn;
        private System.Windows.Forms.Button CreateDBBtn;
        private System.Windows.Forms.Button PrevBtn;
        private System.Windows.Forms.Label PasswdLbl;
        private System.Windows.Forms.Label LoginLbl;
        private System.Windows.Forms.Label DbLbl;
        private System.Windows.Forms.Label ServerLbl;
        private System.Windows.Forms.TextBox PasswdTb;
        private System.Windows.Forms.TextBox LoginTb;
        private System.Windows.Forms.TextBox DbTb;
        private System.Windows.Forms.TextBox ServerTb;
        private System.Windows.Forms.Label SqlScLbl;
        private System.Windows.Forms.TextBox SqlScDb;
        private System.Windows.Forms.Label SqlDirLbl;
        private System.Windows.Forms.TextBox SqlScDirTb;
        private System.Windows.Forms.GroupBox ServerGrp;
        private System.Windows.Forms.Label SiteNameLbl;
        private System.Windows.Forms.Button RefreshBtn;
        private System.Windows.Forms.ComboBox SiteNameBox;
        private System.Windows.Forms.GroupBox grpSettings;
        private System.Windows.Forms.Button RemoveBtn;
        private System.Windows.Forms.Button InstallBtn;
        private System.Windows.Forms.Button SqlDirBtn;
        private System.Windows.Forms.Button SqlScriptFileBtn;
        private System.Windows.Forms.FolderBrowserDialog folderDlg;
        private System.Windows.Forms.OpenFileDialog fileDlg;
    }
}
