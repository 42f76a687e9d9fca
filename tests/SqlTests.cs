/*
 * Drives the database page of the main form through a Site fixture: creating and moving between
 * localization records, allowing one record per language, creating a database from a script and
 * dropping it, and DBConnector's failure handling. Clicks go through site.Click and values through
 * site.Ctl, so the form's own handlers run, and each message box shown is collected as text with
 * Site.Messages. The tests that reach a server call site.StartSql first and then check both the
 * server's data folder and pse.config to see what was written.
 */
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace pseutil.Tests
{
    public class SqlTests
    {
        /// <summary>
        /// Puts box name plus language into every text box, for example "DbTb-ru", so each record's
        /// values can be told apart later; the combo is set by the language code in upper case.
        /// </summary>
        static void Fill(Site site, string lang)
        {
            foreach (string box in new[] { "ServerTb", "DbTb", "LoginTb", "PasswdTb", "SqlScDb" })
                site.Ctl<TextBox>(box).Text = box + "-" + lang;
            site.Ctl<ComboBox>("DbLangCb").SelectedValue = lang.ToUpper();
        }

        [Fact]
        public void NewRecordNeedsAllFieldsAndNavigationShowsEachRecord()
        {
            using (Site site = new Site())
            {
                site.Open();
                site.Click("NewRecordBtn");
                // The counter shows position and count; the new record is the second of two.
                Assert.Equal("2 из 2", site.Ctl<TextBox>("DbNumTb").Text);
                // A new record starts with no language chosen and every field empty.
                Assert.Equal(-1, site.Ctl<ComboBox>("DbLangCb").SelectedIndex);
                Assert.Equal("", site.Ctl<TextBox>("ServerTb").Text);
                site.Ctl<TextBox>("ServerTb").Text = "host";
                // Moving the form first lets the test see that the message window is centred on
                // the main form and not on the screen.
                site.Main.Location = new System.Drawing.Point(10, 20);
                // Only the server box is filled, so a further new record is refused.
                site.Click("NewRecordBtn");
                MessageWin win = Application.OpenForms.OfType<MessageWin>().Single();
                Assert.Equal("PSE Utility", win.Text);
                Assert.Equal(site.Main.Left + site.Main.Width / 2, win.Left + win.Width / 2);
                // The main form stays disabled while the message is open, and the next asserts
                // expect it enabled again once Site.Messages has been read.
                Assert.False(site.Main.Enabled);
                Assert.Equal(new[] { "All fields should be filled" }, Site.Messages());
                Assert.True(site.Main.Enabled);
                // The refused attempt leaves the number of records unchanged.
                Assert.Equal("2 из 2", site.Ctl<TextBox>("DbNumTb").Text);

                Fill(site, "ru");
                site.Ctl<CheckBox>("DemoChk").Checked = true;
                // Moving to the first record keeps the edits made to the second; coming back with
                // NextBtn shows them again, demo flag included.
                site.Click("PrevBtn");
                Assert.Equal("1 из 2", site.Ctl<TextBox>("DbNumTb").Text);
                Assert.Equal("pse_en", site.Ctl<TextBox>("DbTb").Text);
                Assert.Equal("English", site.Ctl<ComboBox>("DbLangCb").Text);
                // The demo check box follows each record, and the en record has no demo flag.
                Assert.False(site.Ctl<CheckBox>("DemoChk").Checked);
                site.Click("NextBtn");
                Assert.Equal("2 из 2", site.Ctl<TextBox>("DbNumTb").Text);
                Assert.Equal("DbTb-ru", site.Ctl<TextBox>("DbTb").Text);
                Assert.Equal("Russian", site.Ctl<ComboBox>("DbLangCb").Text);
                Assert.True(site.Ctl<CheckBox>("DemoChk").Checked);

                // Save writes both records, and demodb appears as an attribute on the ru element.
                site.Click("SaveBtn");
                string config = File.ReadAllText(site.Config);
                Assert.Contains("<ru demodb=\"yes\">", config);
                Assert.Contains("<dbname>DbTb-ru</dbname>", config);
                Assert.Contains("<dbname>pse_en</dbname>", config);
            }
        }

        [Fact]
        public void ALanguageTakesOneRecordOnly()
        {
            using (Site site = new Site())
            {
                site.Open();
                site.Click("NewRecordBtn");
                Fill(site, "ru");
                // EN already belongs to the first record, so the choice is refused and the combo
                // returns to the language the record had.
                site.Ctl<ComboBox>("DbLangCb").SelectedValue = "EN";
                Assert.Equal(new[] { "Data base parameters for chosen language have already prepared" }, Site.Messages());
                Assert.Equal("Russian", site.Ctl<ComboBox>("DbLangCb").Text);
                // DE is unused, so the change is accepted and the saved file holds a de element
                // and no ru one.
                site.Ctl<ComboBox>("DbLangCb").SelectedValue = "DE";
                site.Click("SaveBtn");
                Assert.Contains("<de>", File.ReadAllText(site.Config));
                Assert.DoesNotContain("<ru>", File.ReadAllText(site.Config));
            }
        }

        [Fact]
        public void CreateRunsTheScriptFromTheScriptsFolderAndDeleteDropsTheDatabase()
        {
            using (Site site = new Site())
            {
                site.StartSql();
                // The script folder is renamed and a second batch is appended after GO separators
                // in both cases, so the created database must hold statements from before and
                // after them.
                Directory.Move(Path.Combine(site.Dir, "sql"), Path.Combine(site.Dir, "scripts"));
                File.AppendAllText(Path.Combine(site.Dir, "scripts", "pse_en.sql"), "GO\nCREATE TABLE news (id int)\ngo\n");
                site.Open();
                // The folder button, answered with the site's own folder, keeps its full path.
                Timer ok = new Timer { Interval = 100 };
                ok.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.OfType<Form>().FirstOrDefault(f => f != site.Main);
                    if (dialog != null)
                    {
                        // The timer stops before clicking so that a later tick cannot press OK on
                        // another form.
                        ok.Stop();
                        dialog.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                    }
                };
                ok.Start();
                site.Click("SqlDirBtn");
                // The chosen path is the site folder itself, shown with a trailing backslash.
                Assert.Equal(site.Dir + "\\", site.Ctl<TextBox>("SqlScDirTb").Text);
                // A bare folder name is then taken relative to the site directory, which the
                // successful create below depends on.
                site.Ctl<TextBox>("SqlScDirTb").Text = "scripts";
                site.Click("CreateDBBtn");
                Assert.Empty(Site.Messages());
                // The database named pse_en is read back as text under sqldata, and both tables'
                // statements must appear in it.
                string entry = Path.Combine(site.Run, "sqldata", "pse_en.sql");
                Assert.Contains("CREATE TABLE pages", File.ReadAllText(entry));
                Assert.Contains("CREATE TABLE news", File.ReadAllText(entry));
                // After a successful create only Delete is enabled, and the config marks the en
                // record as created and stores the script folder as it was typed.
                Assert.False(site.Ctl<Button>("CreateDBBtn").Enabled);
                Assert.True(site.Ctl<Button>("DeleteDBBtn").Enabled);
                string config = File.ReadAllText(site.Config);
                Assert.Contains("<en dbcreated=\"yes\">", config);
                Assert.Contains("<sqlscdir>scripts</sqlscdir>", config);

                // Deleting drops the database and its record; with no record left the page shows a
                // single empty one, counted as one of one.
                site.Click("DeleteDBBtn");
                Assert.False(File.Exists(entry));
                Assert.DoesNotContain("<hostname>", File.ReadAllText(site.Config));
                Assert.Equal("1 из 1", site.Ctl<TextBox>("DbNumTb").Text);
                Assert.Equal("", site.Ctl<TextBox>("DbTb").Text);
            }
        }

        [Fact]
        public void CreateReportsAMissingScriptAnExistingDatabaseAndNoServer()
        {
            using (Site site = new Site())
            {
                site.StartSql();
                site.Open();
                site.Ctl<TextBox>("SqlScDb").Text = "missing.sql";
                site.Click("CreateDBBtn");
                // With only a file name given, the script is looked up in the site's sql folder,
                // and the message names that full path.
                Assert.Equal(new[] { "File not found " + Path.Combine(site.Dir, "sql", "missing.sql") }, Site.Messages());

                site.Ctl<TextBox>("SqlScDb").Text = "pse_en.sql";
                // A file already present under the database's name makes create fail with a
                // general message, and Create stays enabled so it can be tried again.
                File.WriteAllText(Path.Combine(site.Run, "sqldata", "pse_en.sql"), "");
                site.Click("CreateDBBtn");
                Assert.Equal(new[] { "Database is not created." }, Site.Messages());
                Assert.True(site.Ctl<Button>("CreateDBBtn").Enabled);

                site.Sql.Stop();
                // Clearing the connection pools keeps the next attempt from reusing an open pooled
                // connection to the stopped server.
                SqlConnection.ClearAllPools();
                site.Click("CreateDBBtn");
                Assert.Contains("Attempt to connect to sql server failed.", Site.Messages());
                // A failed create writes no dbcreated attribute.
                Assert.DoesNotContain("dbcreated", File.ReadAllText(site.Config));
            }
        }

        [Fact]
        public void DbConnectorErrorPathsLogAndCloseTheConnection()
        {
            using (Site site = new Site())
            {
                site.StartSql();
                DBConnector conn = new DBConnector(new Logger());
                // Server takes host and port joined by a comma.
                conn.Server = "127.0.0.1," + site.Sql.Port;
                conn.DBName = "master";
                Assert.True(conn.EstablishConnection());
                // A failing command returns false and leaves the connection closed, which is why
                // EstablishConnection is called again before the next step.
                Assert.False(conn.ExecuteSQL("DROP DATABASE [nosuch]"));
                Assert.Equal(ConnectionState.Closed, conn.GetConnection().State);
                Assert.True(conn.EstablishConnection());
                Assert.False(conn.ChangeDatabase("nosuch"));
                Assert.Equal(ConnectionState.Closed, conn.GetConnection().State);
                site.Sql.Stop();
                // A connector against the stopped server cannot connect and returns false.
                Assert.False(new DBConnector(new Logger()) { Server = "127.0.0.1," + site.Sql.Port }.EstablishConnection());
                string log = File.ReadAllText(Path.Combine(site.Run, "error.log"));
                // Each failure is logged under its own code, and the failed command is logged
                // together with its SQL text.
                foreach (string code in new[] { " 4004 ", " 4003 Attempt to execute sql command failed: DROP DATABASE [nosuch]", " 4002 ", " 4001 " })
                    Assert.Contains(code, log);
            }
        }
    }
}
