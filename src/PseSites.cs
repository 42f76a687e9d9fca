/*
 * Keeps the list of pse-enabled sites and numbers them as they are added. Add overwrites each
 * site's Id with a running counter, Count returns that counter, and GetById finds a site by
 * building an id-only PseSite and passing its IsMatchId to List.Find.
 */
using Microsoft.Web.Administration;
using System;
using System.Collections.Generic;

namespace pseutil
{
    /// <summary>
    /// Collection of Pse sites
    /// </summary>
    public class PseSites: IDisposable
    {
        #region Members

        List<PseSite> siteList;

        int num;
        #endregion

        #region Construction

        public PseSites() 
        {
            siteList = new List<PseSite>();

            num = 0;
        }
        #endregion

        #region Properties
        public List<PseSite> Sites 
        {
            get 
            {
                return siteList;
            }
        }

        public int Count 
        {
            get 
            {
                return num;
            }
        }
        #endregion

        #region Public Methods

        public PseSite GetById(int Id) 
        {
            PseSite smp = new PseSite(Id);
            return siteList.Find(smp.IsMatchId);
        }

        /// <summary>
        /// Any Id the site already had is replaced: the first site added gets 0, the next 1, and so
        /// on.
        /// </summary>
        public void Add(PseSite site) 
        {
            site.Id = num;
            siteList.Add(site);
            num ++;
        }

        public void Clear() 
        {
            siteList.Clear();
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
