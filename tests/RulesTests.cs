/*
 * Exercises the utility's rules that run without the form: saving and rereading pse.config through
 * XMLParameterKeeper, refusing a config with no settings and logging it, numbering web sites in
 * Manager and renumbering on Populate, and the layout of Logger's error file. Each test works
 * inside its own Site, edits files under it and then reads those files back, so every check is on
 * what reached disk rather than on objects in memory.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace pseutil.Tests
{
    public class RulesTests
    {
        [Fact]
        public void PseConfigRoundTripKeepsSettingsAndLocalizationRecords()
        {
            using (Site site = new Site())
            {
                XMLParameterKeeper xpk = new XMLParameterKeeper(new Logger());
                xpk.Path = site.Config;
                // ReadParameters must succeed before GetParameter is used; a key that is not
                // present gives null rather than an exception.
                Assert.True(xpk.ReadParameters());
                Assert.Equal("en", xpk.GetParameter("sl"));
                Assert.Null(xpk.GetParameter("nosuch"));
                xpk.SetParameter("refnum", "12");
                xpk.SetParameter("sl", "ru");
                // AddNew appends a localization record, and the SetDBParameter calls that follow
                // fill that new record, so the existing en record keeps its values.
                xpk.AddNew();
                foreach (string name in new[] { "hostname", "dbname", "login", "password", "sqlscdbfile" })
                    xpk.SetDBParameter(name, name + "-ru");
                xpk.SetDBParameter("lang", "ru");
                // demodb is written as "yes" but reads back as the boolean true, while dbcreated,
                // never set, reads back as false in both records.
                xpk.SetDBParameter("demodb", "yes");
                xpk.Save();

                // A second keeper reads the file, so the asserts check what Save wrote and not the
                // first keeper's memory.
                XMLParameterKeeper read = new XMLParameterKeeper(new Logger());
                read.Path = site.Config;
                Assert.True(read.ReadParameters());
                Assert.Equal("12", read.GetParameter("refnum"));
                Assert.Equal("ru", read.GetParameter("sl"));
                // url_base was never set here; its value comes from the fixture's config and shows
                // that Save keeps settings it was not asked to change.
                Assert.Equal("http://localhost/", read.GetParameter("url_base"));
                // Sorting on lang puts en at index 0 and ru at index 1, whatever order the records
                // have in the file.
                DataRow[] rows = read.Table.Select("", "lang");
                string[] columns = { "lang", "hostname", "dbname", "login", "password", "sqlscdbfile", "dbcreated", "demodb" };
                Assert.Equal(new object[] { "en", "127.0.0.1,14330", "pse_en", "sa", "pse", "pse_en.sql", false, false },
                             columns.Select(c => rows[0][c]));
                Assert.Equal(new object[] { "ru", "hostname-ru", "dbname-ru", "login-ru", "password-ru", "sqlscdbfile-ru", false, true },
                             columns.Select(c => rows[1][c]));
            }
        }

        [Fact]
        public void ReadOfAConfigWithoutSettingsFailsAndLogs1001()
        {
            using (Site site = new Site())
            {
                // An empty configuration element has no settings section, so reading must fail.
                File.WriteAllText(site.Config, "<configuration />");
                XMLParameterKeeper xpk = new XMLParameterKeeper(new Logger());
                xpk.Path = site.Config;
                Assert.False(xpk.ReadParameters());
                // Codes are written between spaces, so matching " 1001 " cannot hit the same
                // digits inside a date or another number.
                Assert.Contains(" 1001 ", File.ReadAllText(Path.Combine(site.Run, "error.log")));
            }
        }

        [Fact]
        public void PopulateNumbersPseSitesAndRefreshContinuesTheIds()
        {
            using (Site site = new Site())
            {
                // IIS keeps a path such as the default site's with environment variables.
                string host = "/inetsrv/config/applicationHost.config";
                // The variable is set in this process so that the %PSEUTIL_TEST_RUN% path written
                // below expands back to site.Run and still matches site.Config.
                Environment.SetEnvironmentVariable("PSEUTIL_TEST_RUN", site.Run);
                File.WriteAllText(host, File.ReadAllText(host).Replace(site.Run + "/wwwroot", "%PSEUTIL_TEST_RUN%/site").Replace("Default Web Site", "Second"));
                Manager manager = new Manager(new Logger());
                Assert.Equal(2, manager.PSites.Count);
                // Ids follow the order of the sites in the host config: the renamed site is 0 and
                // PSE Sample is 1.
                Assert.Equal("Second", manager.PSites.GetById(0).Name);
                Assert.Equal(site.Config, manager.PSites.GetById(0).PseConfigPath);
                Assert.Equal("PSE Sample", manager.PSites.GetById(1).Name);
                Assert.Null(manager.PSites.GetById(2));
                // Populate drops the old ids and continues from 2, so PSE Sample, the second site,
                // now has id 3 and id 0 no longer exists.
                manager.Populate();
                Assert.Null(manager.PSites.GetById(0));
                Assert.Equal("PSE Sample", manager.PSites.GetById(3).Name);
                manager.SetCurrentSite(3);
                Assert.Equal(Path.Combine(site.Dir, "web.config"), manager.Site.WebConfigPath);
            }
        }

        [Fact]
        public void LoggerWritesDatedEntriesInCp1251()
        {
            // The trailing slash matters, because the file name is joined to this folder by plain
            // concatenation when the log is read.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            Logger log = new Logger();
            log.LogDir = dir;
            log.LogError(2001, "Ошибка");
            log.LogError(3001, new InvalidOperationException("bad update"));
            // Reading with code page 1251 checks that the Cyrillic message is stored in that
            // encoding and comes back intact.
            string[] lines = File.ReadAllLines(dir + "error.log", Encoding.GetEncoding(1251));
            // The pattern expects a first token with no slash, backslash or space, then at least
            // one more field, then the code and the message ending the line.
            Assert.Matches(new Regex(@"^[^/\\ ]+ \S.* 2001 Ошибка$"), lines[0]);
            // An exception is logged by its Message text.
            Assert.EndsWith(" 3001 bad update", lines[1]);
            Directory.Delete(dir, true);
        }
    }
}
