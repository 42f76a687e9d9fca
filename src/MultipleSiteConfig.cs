using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

namespace pseutil
{
    /// <summary>
	/// Config parameters file interface
	/// </summary>
    public class MultipleSiteConfig: ParametersBase
    {

        /// <summary>
        /// Stays No unless the settings file has an "installed" element whose text is exactly
        /// "yes".
        /// </summary>
        private Installed installed;

		#region Construction
		/// <summary>
		/// Constructor that is currently used 
		/// </summary>
		public MultipleSiteConfig(Logger log): base(log) 
		{
            installed = Installed.No;
		}

		public MultipleSiteConfig() 
		{
		}
		#endregion

		
		public Installed Installed 
		{
			get 
			{
				return installed;
			}
			set 
			{
				installed = value;
			}
		}

		#region Virtual Overrides

		/// <summary>
		/// Чтения параметров из файла
		/// </summary>
		public override bool ReadParameters()
		{
			bool res = true;
			string command = null, value = null;

			try
			{
				doc = new XmlDocument();
				// No resolver, so DTDs and external entities in the config file are never fetched.
				doc.XmlResolver = null;
				doc.Load(this.configFileName);      
				// Only the first settings element is read; a file without one throws and the read
				// is logged as error 5001.
				XmlNodeList lst = doc.GetElementsByTagName("settings").Item(0).ChildNodes;
				foreach(XmlNode nd in lst)
				{
					// Comments are skipped, but text and whitespace nodes are not, so they would
					// be added under names such as "#text".
					if (! nd.Name.Equals("#comment")) 
					{
						// Lower-cased so the case-sensitive name look-ups in ParametersBase match
						// regardless of how the file spells them.
						command = nd.Name.ToLower();
						value = nd.InnerText;
						// Adds to the list directly rather than through Add, so duplicate names
						// are kept and num is not increased.
						this.parameters.Add(new Parameter(false, command, value));
					}

					// command keeps the last element name, so a comment after the "installed"
					// element tests the same pair again; the result is unchanged.
					if (command != null && command.Equals("installed") && value.Equals("yes")) 
					{
						installed = Installed.Yes;
					}
				}
			}
            
			catch (Exception ex)
			{
				log.LogError(5001, ex);
				res = false;
			}

			return res;
		}


		/// <summary>
		/// Записывает параметры в файл
		/// </summary>
		public override void Save()
		{
			Parameter p;

			/// document builder
			XPathNavigator navigator = doc.CreateNavigator(); 

			/// write parameters
			if (bUpdated) 
			{
				IEnumerator en = this.parameters.GetEnumerator();
                
				//По именам элементов будем добавлять информацию в XML
				if (en.MoveNext())
				{
					do 
					{
						p = (Parameter)en.Current;
						
						/// Written only if  parameter was updated
						/// so other parameters won't be overwriten 
						/// in tags
						if (p.Updated) 
						{
                            // The element path is built from the lower-cased name, so it only
                            // matches elements spelled in lower case in the file; other spellings
                            // fail in WriteDATA and are only logged.
                            string path = String.Format("/configuration/settings/{0}", p.Name);
							
							XPathNodeIterator it = navigator.Select(path);
							it.MoveNext();
							WriteDATA(it, p.Name, p.Value); 
						}
					}
					while (en.MoveNext());
				}
			}

            // The file is written even when nothing changed; ReadParameters must have run first or
            // doc is null.
            doc.Save(configFileName);
			bUpdated = false;
            this.ResetParams();
		} 

	    #endregion
    }
}
