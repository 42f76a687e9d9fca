/*
 * Finds the IIS sites, read from applicationHost.config through ServerManager, whose root folder
 * holds common\pse.config, and replaces pse.dll for them. Read parses an update descriptor XML for
 * the product version and the assembly identity, and points the copy source at pse.dll in the
 * descriptor's folder. ReplaceDll then works in one of two modes. With PSE_DIR set, it removes the
 * shared library from the GAC, copies the new file over it, reinstalls it and updates and starts
 * every site. Otherwise it stops the site picked by SetCurrentSite, copies the file into its bin
 * folder, rewrites its web.config and restarts it. The constructor fills the site list, so the
 * usual order is construct, Read (then SetDownloadPath if the Downloads copy is wanted),
 * SetCurrentSite in single-site mode, and then ReplaceDll.
 */
using System;
using System.IO;
using System.Data.SqlClient;
using System.EnterpriseServices.Internal;
using System.Web;
using Microsoft.Web.Administration;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Security.Permissions;
using System.ComponentModel.Design;
using System.Collections;
using System.Collections.Generic;

namespace pseutil
{
    /// <summary>
    /// Pse software manager class
    /// </summary>
    public class Manager
    {

        #region Members
        /* Pse properties */
        private string prodName;
        private string progVersion;
        /// <summary>
        /// Filled by Read from the descriptor together with culture and publicKeyToken;
        /// UpdateWebConfig joins the three into the assembly string written to web.config.
        /// </summary>
        private string assemblyVersion;
        private string culture;
        private string publicKeyToken;
        private string wd;
        private string downloaddir;
        /// <summary>
        /// mgr is built from this path only once, in the constructor, so a later change through
        /// AppHostConfig does not alter which sites Populate enumerates.
        /// </summary>
        private string appHostConfig;
        private string dllName;
        /// <summary>
        /// Path of the shared library under PSE_DIR; it is set only when that variable exists and
        /// serves as both the copy target and the file given to GacInstall and GacRemove.
        /// </summary>
        private string mDllDest;
        private string toDownLoad;
        private string downLoadSite;
        private string dirToUpdate;
        private string pathToNewVerApp;
        private string webconfigFN;
        private string sqlDir;
        
        /// <summary>
        /// Becomes true after the first Populate, so that later calls clear the list before
        /// refilling it.
        /// </summary>
        private bool bPopulate;
        private bool bSiteSelected;

        private MultipleSiteConfig msc;

        /* If pse is installed in multiple sites */
        private bool multipleSites;
        private string multipleSitesDllDir;

        Logger log;

        string pseConfigPath;
        /// <summary>
        /// After Populate it holds the root of the last IIS site visited, whether or not that site
        /// has pse installed.
        /// </summary>
        string RootPath;

        PseSite site;
        PseSites sites;

        ServerManager mgr;
        #endregion

        #region Private
        /// <summary>
        /// Appends a name attribute fixed to "StartUpProvider" and a type attribute holding s to
        /// the given node.
        /// </summary>
        private void AddAttr(XmlDocument doc, XmlNode node, string s)
        {
            XmlAttribute at = doc.CreateAttribute("name");
            at.Value = "StartUpProvider";
            node.Attributes.Append(at);

            XmlAttribute type = doc.CreateAttribute("type");
            type.Value = s;
            node.Attributes.Append(type);
        }
        #endregion

        #region Construcion

        /// <summary>
        /// mgr must exist before Populate runs at the end, because Populate enumerates mgr.Sites;
        /// the site list is therefore already filled when the constructor returns.
        /// </summary>
        public Manager(Logger log)
        {
            this.log = log;

            sites = new PseSites();

            progVersion = "0";

            downLoadSite = "http://www.vendor.example";        
            appHostConfig = Environment.SystemDirectory +"\\inetsrv\\config\\applicationHost.config";
            
            mgr = new ServerManager (appHostConfig);
                     
            // Starts with a backslash because Populate joins it to the site root by plain string
            // concatenation, e.g. C:\inetpub\shop becomes C:\inetpub\shop\common\pse.config.
            pseConfigPath = @"\common\pse.config";          
            dllName = "pse.dll";           
            
            // Default download location, e.g. C:\Users\name\Downloads\pse.dll; it is only used
            // after SetDownloadPath.
            toDownLoad = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), 
                                      "Downloads", 
                                      dllName);
            bPopulate = false;
            bSiteSelected = false;
            multipleSites = false;

            /* checks wether there 
             * are multiple sites 
             */
            multipleSitesDllDir = Environment.GetEnvironmentVariable("PSE_DIR",
                                           EnvironmentVariableTarget.Machine);

            // PSE_DIR is read from the machine-level environment; when it is set, e.g. D:\pse,
            // multiple-site mode is on and mDllDest becomes D:\pse\pse.dll.
            if (multipleSitesDllDir != null) 
            {
                multipleSites = true;
                mDllDest = Path.Combine(multipleSitesDllDir, dllName);
            }

            /* read and populates sites */
            Populate();

        }
        #endregion

        #region Properties

        public string ProdName 
        {
            get 
            {
                return prodName;
            }

            set 
            {
                prodName = value;
            }
        }

        public string ProgVersion 
        {
            get 
            {
                return progVersion;
            }

            set 
            {
                progVersion = value;
            }
        }

        public string AssemblyVersion 
        {
            get 
            {
                return assemblyVersion;
            }

            set 
            {
                assemblyVersion = value;
            }
        }

        public string Culture
        {
            get 
            {
                return culture;
            }

            set 
            {
                culture = value;
            }
        }

        public string PublicKeyToken 
        {
            get 
            {
                return publicKeyToken;
            }
            set 
            {
                publicKeyToken = value;
            }
        }

        public string WD 
        {
            get 
            {
                return wd;
            }
            set 
            {
                wd = value;
            }
        }

        public string DownLoadDir
        {
            get 
            {
                return downloaddir;
            }
            set 
            {
                downloaddir = value;
            }
        }

        public string DownLoadSite 
        {
            get 
            {
                return downLoadSite;
            }        
            set 
            {
                downLoadSite = value;
            }        
        }

        public string AppHostConfig 
        {
            get 
            {
                return appHostConfig;
            }
          
            set 
            {
                appHostConfig = value;                
            }

        }


        public string ToDownLoad
        {
            get
            {
                return toDownLoad;
            }
            set
            {
                toDownLoad = value;
            }
        }

        public string DirToUpdate
        {
            get
            {
                return dirToUpdate;
            }
            set
            {
                dirToUpdate = value;
            }
        }

        public string PathToNVA
        {
            get
            {
                return pathToNewVerApp;
            }
            set
            {
                pathToNewVerApp = value;
            }
        }

        public string SqlDir
        {
            get 
            {
                return sqlDir;
            }
            set 
            {
                sqlDir = value;
            }
        }

        public string MDlldest 
        {
            get 
            {
                return mDllDest;
            }
            set 
            {
                mDllDest = value;
            }
        }

        public PseSites PSites
        {
            get 
            {
                return sites;
            }
        }

        public PseSite Site
        {
            get 
            {
                return site;
            }
        }

        public bool SiteSelected
        {
            get 
            {
                return bSiteSelected;
            }
        }

        public bool MultipleSites 
        {
            get 
            {
                return multipleSites;
            }
            set 
            {
                multipleSites = value;
            }
        }
        public string MultipleSitesDllDir 
        {
            get 
            {
                return multipleSitesDllDir;
            }
            set 
            {
                multipleSitesDllDir = value;
            }
        }
        #endregion


        #region Public Methods

        /// <summary>
        /// path is the descriptor file. dirToUpdate and pathToNewVerApp are set from its folder
        /// before parsing, so they change even when loading fails. Only the children of the first
        /// update element are read and unknown names are ignored. A missing update element or a bad
        /// file raises an exception that is logged as 3001, and false is returned; true means
        /// parsing finished.
        /// </summary>
        public bool Read(string path) 
		{
            bool res = false;

            string dir = new DirectoryInfo(path).Parent.FullName;
            dirToUpdate = dir;
            pathToNewVerApp = Path.Combine(dir, dllName);

            try
            {
                XmlDocument doc = new XmlDocument();              
                // With no resolver, external DTDs and entities in the descriptor are not fetched.
                doc.XmlResolver = null;

                doc.Load(path);
                XmlNodeList lst = doc.GetElementsByTagName("update").Item(0).ChildNodes;
                foreach(XmlNode nd in lst)
                {
                    if (!nd.Name.Equals("#comment")) 
                    {
                        if (nd.Name.Equals("prodname")) 
                        {
                            prodName = nd.InnerText;
                        }
                        else if (nd.Name.Equals("version")) 
                        {
                            progVersion = nd.InnerText;
                        }
                        else if (nd.Name.Equals("assemblyversion")) 
                        {
                            assemblyVersion = nd.InnerText;
                        }
                        else if (nd.Name.Equals("culture")) 
                        {
                            culture = nd.InnerText;
                        }
                        else if (nd.Name.Equals("publickeytoken")) 
                        {
                            publicKeyToken = nd.InnerText;
                        }
                    }
                }

                res = true;
            }
            catch (Exception ex)  
            {
				log.LogError(3001, ex);
            }

            return res;
        }

        /// <summary>
        /// Does nothing when Populate found no sites. The single-site branch uses site directly, so
        /// SetCurrentSite must have selected an existing id first.
        /// </summary>
        public void ReplaceDll()
        {
            if (sites.Count > 0) 
            {
                if (multipleSites) 
                {
                    // All sites are stopped and the old library removed from the GAC before the
                    // file is overwritten.
                    RemovePse();
                    try
                    {
                        File.Copy(pathToNewVerApp, mDllDest, true);
                    }
                    catch
                    {
                        // The old copy goes back into the cache and the sites run on with it.
                        Publish pub = new Publish();
                        pub.GacInstall(mDllDest);
                        foreach (PseSite smp in sites.Sites)
                        {
                            smp.Start();
                        }
                        throw;
                    }
                    System.Threading.Thread.Sleep(1000);
                    InstallPse();
                }
                else 
                {
                    site.Stop();
                    // The site's own copy, e.g. C:\inetpub\shop\bin\pse.dll.
                    string destDll = Path.Combine(site.WD, "bin", this.dllName);
                    try
                    {
                        File.Copy(pathToNewVerApp, destDll, true);
                    }
                    catch
                    {
                        // The site runs on with its old library.
                        site.Start();
                        throw;
                    }
                    System.Threading.Thread.Sleep(1000);
                    // web.config is rewritten while the site is still stopped, so it starts with
                    // the new assembly reference.
                    UpdateWebConfig(site.WebConfigPath); 
                    site.Start();
                }
            }
        }

        public void UpdateWebConfig(string path) 
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;

            string assemblyName = "pse" +
                                  ", Version=" + this.assemblyVersion +
                                  ", Culture=" + this.culture +
                                  ", PublicKeyToken=" + this.publicKeyToken;
            try 
            {
                doc.Load(path);
                String webConfigPath = String.Format(@"/configuration/system.web/compilation/assemblies/add[starts-with(@assembly, ""pse"")]");

                doc.SelectSingleNode(webConfigPath).Attributes["assembly"].Value = assemblyName;
                doc.Save(path);
            }
            catch (Exception ex) 
            {
				log.LogError(3002, ex);
            }
        }

        /// <summary>
        /// Installs mDllDest into the GAC first, then updates each site's web.config before
        /// starting it.
        /// </summary>
        public void InstallPse() 
        {
            Publish pub = new Publish();
            pub.GacInstall(mDllDest);

            foreach (PseSite smp in sites.Sites) 
            {
                UpdateWebConfig(smp.WebConfigPath);                 
                smp.Start();
            }  
        } 

        /// <summary>
        /// Stops every site before removing mDllDest from the GAC.
        /// </summary>
        public void RemovePse() 
        {
            foreach (PseSite smp in sites.Sites) 
            {
                smp.Stop();
            }
            Publish pub = new Publish();
            pub.GacRemove(mDllDest);
        } 

        /// <summary>
        /// Call after Read, since Read sets pathToNewVerApp again.
        /// </summary>
        public void SetDownloadPath()
        {
            pathToNewVerApp = toDownLoad;
        }

        /// <summary>
        /// Ids are the positions given by PseSites.Add, starting at 0; an unknown id leaves the
        /// previous selection and flag as they were.
        /// </summary>
        public void SetCurrentSite(int SiteId) 
        {
            site = sites.GetById(SiteId);

            if (site != null) 
            {
                bSiteSelected = true;
                wd = site.WD;
            }
        }

        /// <summary>
        /// Each site's root comes from its root application's root virtual directory, with
        /// environment variables expanded, e.g. %SystemDrive%\inetpub\wwwroot to
        /// C:\inetpub\wwwroot; only sites with the pse.config file are added.
        /// </summary>
        public void Populate() 
        {
            if (bPopulate) 
            {
                sites.Clear();
            }

            foreach (Site sm in mgr.Sites)
            {
                /* get working directory */
                string rootPath = Environment.ExpandEnvironmentVariables(sm.Applications["/"].VirtualDirectories["/"].PhysicalPath);
                RootPath = rootPath;

                /* there is pse.config inside so pse is installed */
                if (File.Exists(rootPath + pseConfigPath))
                {
                    sites.Add(new PseSite(sm));
                }
            }

            bPopulate = true;
        }
        #endregion
    }
}
