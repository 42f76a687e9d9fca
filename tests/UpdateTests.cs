/*
 * Covers installing a new pse.dll for a site: from an update description picked on disk, from the
 * vendor service, and as a shared library for several sites, plus refusing bad descriptions and
 * web.configs. Update builds an update folder from the stub description with its version replaced,
 * Pick hands that file to the form's file-dialog handler, and AssertInstalled checks every place a
 * finished install must change. Failing installs are expected to leave the old version in place
 * with the site started.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Web.Administration;
using Xunit;

namespace pseutil.Tests
{
    public class UpdateTests
    {
        // An update description with a pse.dll beside it, in a folder of the run.
        static string Update(Site site, string version, bool dll = true)
        {
            // The version is part of the folder name, so several updates can sit in one run, as
            // the first test does with 1.2 and 1.3.
            string dir = Path.Combine(site.Run, "update-" + version);
            Directory.CreateDirectory(dir);
            // Replacing "1.1" in the stub turns it into a description of the given version; with
            // "1.3", every 1.1 in it becomes 1.3.
            File.WriteAllText(Path.Combine(dir, "update.xml"), File.ReadAllText(Path.Combine(Site.Stubs, "update", "update.xml")).Replace("1.1", version));
            // dll set to false gives a description whose program file is missing.
            if (dll)
                File.WriteAllText(Path.Combine(dir, "pse.dll"), "pse " + version);
            return Path.Combine(dir, "update.xml");
        }

        // The user picks the description in the Check button's file dialog.
        static void Pick(Site site, string description)
        {
            // FileChk chooses the file source; the dialog's FileOk handler is then invoked through
            // reflection with the file name already set, so no modal dialog opens.
            site.Ctl<CheckBox>("FileChk").Checked = true;
            OpenFileDialog ofd = site.Ctl<OpenFileDialog>("ofd1");
            ofd.FileName = description;
            typeof(Main).GetMethod("ofd1_FileOk", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(site.Main, new object[] { ofd, new CancelEventArgs() });
        }

        /// <summary>
        /// The web.config reference and assemblyversion both append ".0.0" to the version, so 1.3
        /// must show up as 1.3.0.0.
        /// </summary>
        static void AssertInstalled(Site site, string version)
        {
            Assert.Equal("pse " + version, File.ReadAllText(Path.Combine(site.Dir, "bin", "pse.dll")));
            Assert.Contains("assembly=\"pse, Version=" + version + ".0.0, Culture=neutral, PublicKeyToken=5f2e2c4a3b1d0e9f\"", File.ReadAllText(Path.Combine(site.Dir, "web.config")));
            Assert.Contains("<version>" + version + "</version>", File.ReadAllText(site.Config));
            Assert.Contains("<assemblyversion>" + version + ".0.0</assemblyversion>", File.ReadAllText(site.Config));
            Assert.Equal(version, site.Ctl<Label>("VerLbl").Text);
            // The site is stopped while the file is replaced and must be running again afterwards.
            Assert.Equal(ObjectState.Started, site.Ctl<Manager>("manager").Site.Site.State);
        }

        [Fact]
        public void UpdateFromFileInstallsTheDllBesideTheDescription()
        {
            using (Site site = new Site())
            {
                site.Open();
                // The description alone is enough for the form to show 1.2 as the new version, but
                // the install is refused and nothing is copied into bin.
                Pick(site, Update(site, "1.2", dll: false));
                Assert.Equal("1.2", site.Ctl<Label>("NewVersionLbl").Text);
                site.Click("UpdateBtn");
                Assert.Equal(new[] { "Program file is not found" }, Site.Messages());
                Assert.False(File.Exists(Path.Combine(site.Dir, "bin", "pse.dll")));

                Pick(site, Update(site, "1.3"));
                Assert.True(site.Ctl<Button>("UpdateBtn").Enabled);
                // A copy that fails leaves the site running on its old version.
                Directory.Delete(Path.Combine(site.Dir, "bin"));
                site.Click("UpdateBtn");
                // The message is read without checking its text; only the site's state and config
                // matter here.
                Site.Messages();
                Assert.Equal(ObjectState.Started, site.Ctl<Manager>("manager").Site.Site.State);
                Assert.Contains("<version>1.0</version>", File.ReadAllText(site.Config));
                // With bin recreated, the same picked description installs on the next click.
                Directory.CreateDirectory(Path.Combine(site.Dir, "bin"));
                site.Click("UpdateBtn");
                AssertInstalled(site, "1.3");
            }
        }

        [Fact]
        public void UpdateFromTheInternetDownloadsAndInstalls()
        {
            using (Site site = new Site())
            {
                // The download is saved in the user's Downloads folder, which must exist first.
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads"));
                site.StartVendor();
                site.Register();
                site.Open();
                site.Click("CheckUpdateBtn");
                // The check runs in the background, so the test waits before clicking Update.
                site.WaitIdle();
                string dll = Path.Combine(site.Run, "updates", "1.1", "pse.dll");
                // Hiding the vendor's dll makes the download report a missing program file, and
                // the config stays at 1.0.
                File.Move(dll, dll + ".away");
                site.Click("UpdateBtn");
                site.WaitIdle();
                Assert.Equal(new[] { "Program file is not found on server" }, Site.Messages());
                Assert.Contains("<version>1.0</version>", File.ReadAllText(site.Config));

                File.Move(dll + ".away", dll);
                site.Click("UpdateBtn");
                site.WaitIdle();
                Assert.Empty(Site.Messages());
                AssertInstalled(site, "1.1");
            }
        }

        [Fact]
        public void SharedLibraryIsInstalledInTheGacForEverySiteAndRemoved()
        {
            using (Site site = new Site())
            {
                string host = "/inetsrv/config/applicationHost.config";
                // Copying the config and web.config into a second folder and pointing the default
                // site at it gives two PSE sites to update together.
                string second = Path.Combine(site.Run, "second");
                Directory.CreateDirectory(Path.Combine(second, "common"));
                File.Copy(site.Config, Path.Combine(second, "common", "pse.config"));
                File.Copy(Path.Combine(site.Dir, "web.config"), Path.Combine(second, "web.config"));
                File.WriteAllText(host, File.ReadAllText(host).Replace(site.Run + "/wwwroot", second));
                // mpse.config holds the shared library's version and whether it is installed.
                File.WriteAllText(Path.Combine(site.Run, "mpse.config"),
                    "<configuration><settings><version>1.0</version><installed>no</installed></settings></configuration>");

                MultipleSiteConfig msc = new MultipleSiteConfig(new Logger());
                msc.Path = Path.Combine(site.Run, "mpse.config");
                Assert.True(msc.ReadParameters());
                Assert.Equal(Installed.No, msc.Installed);
                Manager manager = new Manager(new Logger());
                manager.MultipleSites = true;
                manager.MDlldest = Path.Combine(site.Run, "pse.dll");
                // Read loads the description and sets ProgVersion, which ReplaceDll then installs
                // for every site; the test itself records the new version in mpse.config
                // afterwards.
                Assert.True(manager.Read(Update(site, "1.2")));
                manager.ReplaceDll();
                msc.SetParameter("version", manager.ProgVersion);
                msc.SetParameter("installed", "yes");
                msc.Save();

                // The shared copy is kept in a gac folder beside the test binaries.
                string gac = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gac", "pse.dll");
                Assert.Equal("pse 1.2", File.ReadAllText(gac));
                foreach (PseSite s in manager.PSites.Sites)
                {
                    Assert.Contains("pse, Version=1.2.0.0", File.ReadAllText(s.WebConfigPath));
                    Assert.Equal(ObjectState.Started, s.Site.State);
                }
                // A fresh reader confirms that Save wrote the version and the installed flag.
                msc = new MultipleSiteConfig(new Logger());
                msc.Path = Path.Combine(site.Run, "mpse.config");
                msc.ReadParameters();
                Assert.Equal(Installed.Yes, msc.Installed);
                Assert.Equal("1.2", msc.GetParameter("version"));

                // A copy that fails puts the old library back and starts the sites again.
                manager.PathToNVA = Path.Combine(site.Run, "missing", "pse.dll");
                // The copy from the missing path throws an IOException that reaches the caller,
                // yet the 1.2 library is still in place and every site runs.
                Assert.ThrowsAny<IOException>(() => manager.ReplaceDll());
                Assert.Equal("pse 1.2", File.ReadAllText(gac));
                foreach (PseSite s in manager.PSites.Sites)
                    Assert.Equal(ObjectState.Started, s.Site.State);

                // Removing deletes the shared library and leaves every site stopped.
                manager.RemovePse();
                Assert.False(File.Exists(gac));
                foreach (PseSite s in manager.PSites.Sites)
                    Assert.Equal(ObjectState.Stopped, s.Site.State);
            }
        }

        [Fact]
        public void BadDescriptionsAndWebConfigsAreLoggedAndChangeNothing()
        {
            using (Site site = new Site())
            {
                Manager manager = new Manager(new Logger());
                string description = Update(site, "1.2");
                // A description without an update entry is refused, and ProgVersion keeps "0".
                File.WriteAllText(description, "<updates />");
                Assert.False(manager.Read(description));
                Assert.Equal("0", manager.ProgVersion);

                string webConfig = Path.Combine(site.Dir, "web.config");
                // Renaming the pse assembly reference leaves UpdateWebConfig nothing to change, so
                // the file must stay exactly as written.
                string before = File.ReadAllText(webConfig).Replace("\"pse,", "\"other,");
                File.WriteAllText(webConfig, before);
                manager.UpdateWebConfig(webConfig);
                Assert.Equal(before, File.ReadAllText(webConfig));
                string log = File.ReadAllText(Path.Combine(site.Run, "error.log"));
                // Both refusals are logged, each under its own code.
                Assert.Contains(" 3001 ", log);
                Assert.Contains(" 3002 ", log);
            }
        }
    }
}
