/*
 * Wraps one IIS site together with an integer id and the paths derived from the physical folder of
 * its root application: the folder itself, common\pse.config and web.config. Start and Stop pass
 * straight to the IIS site. The constructor that takes only an id leaves the site unset and
 * computes no paths; PseSites.GetById uses such an object as a probe for IsMatchId, so Name, Start
 * and Stop cannot be used on it.
 */
using System;
using System.IO;
using Microsoft.Web.Administration;

namespace pseutil
{
	/// <summary>
	/// Summary description for PseSite.
	/// </summary>
	public class PseSite: IDisposable
	{
		#region Members
		int id;
		Site site;
		string pseConfigPath;
        string webConfigPath;
        string wd;
		#endregion

		#region PrivateMethods
		/// <summary>
		/// For a root of C:\inetpub\shop this gives C:\inetpub\shop\common\pse.config and
		/// C:\inetpub\shop\web.config.
		/// </summary>
		private void Init() 
		{
            string root = "/";
			/* get working directory */
			wd = Environment.ExpandEnvironmentVariables(site.Applications[root].VirtualDirectories[root].PhysicalPath);
			pseConfigPath = Path.Combine(wd, "common", "pse.config");
			webConfigPath = Path.Combine(wd, "web.config");
		}
		#endregion

        #region Construction

        public PseSite(int Id, Site Site)
        {
            id = Id;
            site = Site;
            Init();
        }

        public PseSite(Site Site)
        {
            site = Site;
            Init();
        }

        public PseSite(int Id)
        {
            id = Id;
            site = null;
        }
        #endregion

        #region Properties

        public int Id 
        { 
            get 
            {
                return id;
            }

            set 
            {
                id = value;
            }
        }

        public Site Site
        {
            get 
            {
                return site;
            }
        }

        public string Name 
        {
            get 
            {
                return site.Name;
            }
        }

        public string WD 
        {
            get 
            {
                return wd;
            }
        }

		public string PseConfigPath 
		{
			get 
			{
				return pseConfigPath;
			}
		}

        public string WebConfigPath 
        {
            get 
            {
                return webConfigPath;
            }
        }
        #endregion

		#region Public Methods
		/// <summary>
		/// Serves as the predicate for List.Find; only the ids are compared.
		/// </summary>
		public bool IsMatchId(PseSite pr)
		{
			bool res = false;
            
			if (pr.id == id)
			{
				res = true;
			}

			return res;
		}

		public void Start() 
		{
			site.Start();
		}

		public void Stop() 
		{
			site.Stop();
		}
		#endregion

		#region IDisposable Members

		protected virtual void Dispose(bool b)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion
	}
}
