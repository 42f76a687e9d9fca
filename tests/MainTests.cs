/*
 * xUnit checks of the pseutil main window, each run inside a disposable Site that either opens the
 * window or has a fresh Main shown on it. A test reaches controls by name through Ctl and uses
 * Click on buttons such as SaveBtn and RefreshBtn. It then checks control text and state, the
 * window title, the strings from Site.Messages, or the text of the file at Site.Config.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace pseutil.Tests
{
    public class MainTests
    {
        [Fact]
        public void StartListsPseSitesAndPickFillsSiteTab()
        {
            using (Site site = new Site())
            {
                site.Open();
                ComboBox box = site.Ctl<ComboBox>("SiteNameBox");
                Assert.Single(box.Items);
                Assert.Equal("PSE Sample", box.Text);
                Assert.Equal("PSE Sample - PSE Utility", site.Main.Text);
                Assert.Equal("http://localhost/", site.Ctl<TextBox>("UrlSiteTb").Text);
                Assert.Equal("utf-8", site.Ctl<TextBox>("CharsetTB").Text);
                Assert.Equal("English", site.Ctl<ComboBox>("SLCb").Text);
                Assert.True(site.Ctl<CheckBox>("CashChk").Checked);
                Assert.True(site.Ctl<Button>("SaveBtn").Enabled);
                Assert.Equal("1 из 1", site.Ctl<TextBox>("DbNumTb").Text);
            }
        }

        [Fact]
        public void StartWithoutPseSitesSaysSo()
        {
            using (Site site = new Site())
            {
                // The config file is deleted before a fresh Main is made and shown, so the window
                // starts with no PSE site to list.
                File.Delete(site.Config);
                site.Main = new Main();
                site.Main.Show();
                Assert.Equal(new[] { "PSE-based sites not found." }, Site.Messages());
                Assert.Empty(site.Ctl<ComboBox>("SiteNameBox").Items);
            }
        }

        [Fact]
        public void SaveWritesChangedSettingsIntoPseConfig()
        {
            using (Site site = new Site())
            {
                site.Open();
                site.Ctl<TextBox>("UrlSiteTb").Text = "http://pse.example/";
                site.Ctl<CheckBox>("DebugChk").Checked = true;
                site.Click("SaveBtn");
                string config = File.ReadAllText(site.Config);
                Assert.Contains("<url_base>http://pse.example/</url_base>", config);
                // A checked box is written into the config as yes.
                Assert.Contains("<debug>yes</debug>", config);
            }
        }

        [Fact]
        public void LanguageSwitchRelabelsTheWindowAndKeepsSiteValues()
        {
            using (Site site = new Site())
            {
                site.Open();
                ComboBox lang = site.Ctl<ComboBox>("SupportLangCb");
                lang.SelectedValue = "RU";
                // Choosing RU relabels the tabs and the title at once, while the language combos
                // keep the same choice, now named in Russian.
                Assert.Equal("Сайт", site.Ctl<TabControl>("tabMain").TabPages[0].Text);
                Assert.Equal("PSE Sample - PSE утилита", site.Main.Text);
                Assert.Equal("Английский", site.Ctl<ComboBox>("SLCb").Text);
                Assert.Equal("Английский", site.Ctl<ComboBox>("DbLangCb").Text);
                // Switching back to EN and then saving shows that the site's language is still en
                // after the round trip.
                lang.SelectedValue = "EN";
                Assert.Equal("Site", site.Ctl<TabControl>("tabMain").TabPages[0].Text);
                Assert.Equal("English", site.Ctl<ComboBox>("SLCb").Text);
                site.Click("SaveBtn");
                Assert.Contains("<localization sl=\"en\">", File.ReadAllText(site.Config));
            }
        }

        [Fact]
        public void RefreshListsTheSitesAgainAndARepickKeepsTheDatabaseRecord()
        {
            using (Site site = new Site())
            {
                site.Open();
                site.Click("RefreshBtn");
                // Refresh leaves no site chosen and Save disabled until a site is picked again.
                Assert.Equal(-1, site.Ctl<ComboBox>("SiteNameBox").SelectedIndex);
                Assert.False(site.Ctl<Button>("SaveBtn").Enabled);
                site.Ctl<ComboBox>("SiteNameBox").SelectedIndex = 0;
                site.Ctl<TabControl>("tabMain").SelectedIndex = 1;
                // DoEvents lets queued window messages be handled before the boxes on the database
                // tab are read.
                Application.DoEvents();
                Assert.Equal("pse_en", site.Ctl<TextBox>("DbTb").Text);
                // After the refresh and the repick, the database tab still holds the same database
                // name and server, the server in SQL Server's host,port form.
                Assert.Equal("127.0.0.1,14330", site.Ctl<TextBox>("ServerTb").Text);
            }
        }
    }
}
