using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pseutil.Tests
{
    // A fresh copy of the sample site from stubs/, listed in the IIS stand-in's
    // applicationHost.config where Manager reads it, and the window's own helpers.
    public class Site : IDisposable
    {
        public static readonly string Stubs = FindStubs();
        public readonly string Run = Path.Combine(Path.GetTempPath(), "pseutil-test-" + Guid.NewGuid().ToString("N"));
        public string Dir => Path.Combine(Run, "site");
        public string Config => Path.Combine(Dir, "common", "pse.config");
        public Main Main;
        public SqlServerStandIn.TdsServer Sql;
        public VendorServerStandIn.VendorServer Vendor;

        public Site()
        {
            CopyDir(Path.Combine(Stubs, "site"), Dir);
            Directory.CreateDirectory(Path.Combine(Dir, "bin"));
            Directory.CreateDirectory(Path.Combine(Run, "wwwroot"));
            Directory.CreateDirectory("/inetsrv/config");
            File.WriteAllText("/inetsrv/config/applicationHost.config",
                File.ReadAllText(Path.Combine(Stubs, "applicationHost.config")).Replace("@RUN@", Run));
            Environment.CurrentDirectory = Run;
        }

        static string FindStubs()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return Path.Combine(dir, "stubs");
        }

        static void CopyDir(string from, string to)
        {
            foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string dest = Path.Combine(to, file.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(dest));
                File.Copy(file, dest);
            }
        }

        // Starts the SQL Server stand-in on a free port and points the site's database record at it.
        public void StartSql()
        {
            Sql = new SqlServerStandIn.TdsServer(0, Path.Combine(Run, "sqldata"));
            Sql.Start();
            Edit("127.0.0.1,14330", "127.0.0.1," + Sql.Port);
        }

        // Starts the vendor services stand-in with the sample update 1.1, reached through the proxy setting.
        public void StartVendor()
        {
            string update = Path.Combine(Run, "updates", "1.1");
            Directory.CreateDirectory(update);
            File.Copy(Path.Combine(Stubs, "update", "update.xml"), Path.Combine(update, "update.xml"));
            File.WriteAllText(Path.Combine(update, "pse.dll"), "pse 1.1");
            Vendor = new VendorServerStandIn.VendorServer(0, Path.Combine(Run, "updates"));
            Vendor.Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + Vendor.Port);
        }

        // Changes the site's pse.config.
        public void Edit(string from, string to)
        {
            File.WriteAllText(Config, File.ReadAllText(Config).Replace(from, to));
        }

        // Refreshes the site list and picks the sample site again, as a user does after a change.
        public void Repick()
        {
            Click("RefreshBtn");
            Ctl<ComboBox>("SiteNameBox").SelectedIndex = 0;
        }

        // Registers a customer at the stand-in and stores its ids in the site's pse.config.
        public void Register()
        {
            RegResponse answer = new Customer().RegCustomer(new NewCustomer { Name = "Acme", Email = "acme@acme.org" });
            Edit("<user_id></user_id>", "<user_id>" + answer.UserId + "</user_id>");
            Edit("<passwd></passwd>", "<passwd>" + answer.Passwd + "</passwd>");
        }

        // Waits until the window's timer has finished the background job.
        public void WaitIdle()
        {
            WaitFor(() => Ctl<AppKit>("appkit").State.ProcessState.ToString() == "Idle");
        }

        // Starts the window as Program does and picks the sample site in the site box.
        public Main Open()
        {
            Main = new Main();
            Main.Show();
            Ctl<ComboBox>("SiteNameBox").SelectedIndex = 0;
            return Main;
        }

        public T Ctl<T>(string name)
        {
            return (T)typeof(Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Main);
        }

        // Shows the tab with the button, as a user does, and clicks it.
        public void Click(string button)
        {
            Button b = Ctl<Button>(button);
            for (Control c = b; c != null; c = c.Parent)
                if (c is TabPage)
                    Ctl<TabControl>("tabMain").SelectedTab = (TabPage)c;
            Application.DoEvents();
            b.PerformClick();
        }

        // Pumps the window's messages until the condition holds.
        public static void WaitFor(Func<bool> condition, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // The texts of the open message windows, which are closed.
        public static string[] Messages()
        {
            Application.DoEvents();
            MessageWin[] wins = Application.OpenForms.OfType<MessageWin>().ToArray();
            string[] texts = wins.Select(w => w.Controls.OfType<Label>().Single().Text).ToArray();
            foreach (MessageWin w in wins)
                w.Close();
            return texts;
        }

        public void Dispose()
        {
            Messages();
            if (Main != null)
                Main.Dispose();
            if (Sql != null)
                Sql.Stop();
            if (Vendor != null)
                Vendor.Stop();
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Run, true);
        }
    }
}
