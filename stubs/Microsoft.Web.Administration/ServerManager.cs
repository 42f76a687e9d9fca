// Stand-in for IIS's Microsoft.Web.Administration: ServerManager reads the sites of an
// applicationHost.config file; Start and Stop only change the site's state here and print a line.
using System;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.Web.Administration
{
    /// <summary>
    /// IIS's ObjectState also has Starting, Stopping and Unknown, which this stub lacks.
    /// </summary>
    public enum ObjectState
    {
        Started,
        Stopped
    }

    public class ServerManager
    {
        readonly List<Site> sites = new List<Site>();

        public ServerManager(string applicationHostConfigurationPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(applicationHostConfigurationPath);
            foreach (XmlElement site in doc.SelectNodes("/configuration/system.applicationHost/sites/site"))
            {
                Site s = new Site(site.GetAttribute("name"));
                foreach (XmlElement app in site.SelectNodes("application"))
                {
                    Application a = new Application();
                    foreach (XmlElement vdir in app.SelectNodes("virtualDirectory"))
                        a.VirtualDirectories[vdir.GetAttribute("path")] = new VirtualDirectory(vdir.GetAttribute("physicalPath"));
                    s.Applications[app.GetAttribute("path")] = a;
                }
                sites.Add(s);
            }
        }

        public IEnumerable<Site> Sites
        {
            get { return sites; }
        }
    }

    public class Site
    {
        public Site(string name)
        {
            Name = name;
            // Every site begins Started here, whatever IIS would report for it.
            State = ObjectState.Started;
        }

        public string Name { get; }

        public Dictionary<string, Application> Applications { get; } = new Dictionary<string, Application>();

        public ObjectState State { get; private set; }

        /// <summary>
        /// Returns nothing here, while IIS's Site.Start and Site.Stop return an ObjectState.
        /// </summary>
        public void Start()
        {
            State = ObjectState.Started;
            Console.WriteLine("IIS: site " + Name + " started");
        }

        public void Stop()
        {
            State = ObjectState.Stopped;
            Console.WriteLine("IIS: site " + Name + " stopped");
        }
    }

    public class Application
    {
        public Dictionary<string, VirtualDirectory> VirtualDirectories { get; } = new Dictionary<string, VirtualDirectory>();
    }

    public class VirtualDirectory
    {
        public VirtualDirectory(string physicalPath)
        {
            PhysicalPath = physicalPath;
        }

        public string PhysicalPath { get; }
    }
}
