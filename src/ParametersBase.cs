using System;
using System.Xml;
using System.Xml.XPath;
using System.Collections.Generic;

namespace pseutil
{
    /// <summary>
    /// Summary description for Parameter.
    /// </summary>
    public class Parameter: IDisposable 
    {
        #region Members
        /// <summary>
        /// id member 
        /// </summary>
        private int id;

        /// <summary>
        /// was it updated in class parameters
        /// </summary>
        private bool updated;

        /// <summary>
        /// parameter name 
        /// </summary>
        private string name;

        /// <summary>
        /// parameter value
        /// </summary>
        private string value;

        #endregion

        #region Construction

        /// <summary>
		/// Class constructor: Creates a new Parameter
		/// </summary>
        /// <param name="Id">Parameter ID </param> 
        /// <param name="updated"> Was it updated?</param>
        /// <param name="Name">Parameter name </param> 
        /// <param name="Value">Parameter value</param> 
        public Parameter(int Id, bool updated, string Name, string Value)
        {
            id = Id;
            this.updated = updated;
            name = Name;
            value = Value;
        }

		/// <summary>
		/// Class constructor: Creates a new Parameter
		/// </summary>
        /// <param name="updated"> Was it updated?</param>
        /// <param name="Name">Parameter name </param> 
        /// <param name="Value">Parameter value</param> 
		public Parameter(bool updated, string Name, string Value) 
		{
			this.updated = updated;
			name = Name;
			value = Value;
		}

		/// <summary>
		/// Leaves every field at its default: id 0, not updated, null name and value.
		/// </summary>
		public Parameter() 
		{
		}
        #endregion

        #region Properties

		/// <summary>
		/// Parameter id
		/// </summary>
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
        /// <summary>
		/// Was parameter updated in class?
		/// </summary>
        public bool Updated
        {
            get 
            {
                return updated;
            }
            set 
            {
                updated = value;
            }
        }

        /// <summary>
		/// Parameter name
		/// </summary>
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        /// <summary>
		/// Parameter value
		/// </summary>
        public string Value
        {
            get 
            {
                return value;
            }
          
            set 
            {
                this.value = value;
            }
        }

        /// <summary>
        /// Returns a reference to the backing field, so a caller can change the value in place
        /// without Updated being set.
        /// </summary>
        public ref string RefValue
        {
            get 
            {
                return ref value;
            }
        }
        #endregion 

		/// <summary>
		/// Ordinal, case-sensitive comparison; MultipleSiteConfig stores names in lower case, so
		/// look-ups there must use lower case.
		/// </summary>
		public bool IsMatchName(Parameter pr)
		{
			bool res = false;
            if (pr.name == name)
			{
				res = true;
			}

			return res;
		}

		/// <summary>
		/// Compares ID with incoming one 
		/// </summary>
		/// <param name="pr">Parameter object to compare ID with</param>
		/// <returns>True if IDs are same</returns>
		public bool IsMatchId(Parameter pr) 
		{
			bool res = false;
			if (pr.id == id)
			{
				res = true;
			}
			return res;
		}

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


    /// <summary>
    /// Parameters class
    /// </summary>
    public class ParametersBase: IDisposable
    {

        #region Members

        /// <summary>
        /// Number of values in paramers list
        /// </summary>
        private int num;

        /// <summary>
        /// List of parameters
        /// </summary>
        protected List<Parameter> parameters;

        /// <summary>
        /// If something was updated or not 
        /// </summary>
        protected bool bUpdated;

		/// <summary>
		/// Logging mechanizm
		/// </summary>
		protected Logger log;

        /// <summary>
        /// document in memory
        /// </summary>
        protected XmlDocument doc;

        /// <summary>
        /// absolute physical path to the configfile
        /// </summary>
        protected string configFileName;


        /// <summary>
        /// Finds parameter by ID
        /// </summary>
        /// <param name="Id">идентификатор параметра</param>
        /// <returns>Возвращает параметр по идентификатору</returns> 
        private Parameter GetById(int Id)
        {
            // Throwaway key object used only by IsMatchId inside Find.
            Parameter pr;
            pr = new Parameter(Id, false, "", "");
            return this.parameters.Find(pr.IsMatchId);
        }

        private Parameter GetByName(string Name)
        {
            Parameter pr = new Parameter(0, false, Name, "");
            return this.parameters.Find(pr.IsMatchName);
        }
        #endregion

        #region Construcion 
        /// <summary>
        /// инициализации списка
        /// </summary>
        private void Init()
        {
            this.parameters = new List<Parameter>();
            this.num = 0;
            this.bUpdated = false;
        }
        #endregion

		#region Protected methods
		/// <summary>
		/// Метод чтения параметров
		/// </summary>
		public virtual bool ReadParameters() 
		{
			return false;
		}

		/// <summary>
		/// Метод записи, который нужно переопределить
		/// </summary>
		public virtual void Save() 
		{         
		}

		/// <summary>
		/// Without a tag name the error message printed on failure has an empty name.
		/// </summary>
		protected void WriteDATA(XPathNodeIterator iterator, string s)
		{
			WriteDATA(iterator, "", s);		
		}

		/// <summary>
		/// Запись данных в текущий узел итератора
		/// </summary>
		/// <param name="iterator">
		///  Итератор, текущий узел которого нужно записать
		/// </param>
		/// <param name="tag">
		/// Имя тега
		/// </param>
		/// <param name="s">
		///  Строка с информацией
		/// </param>
		protected void WriteDATA(XPathNodeIterator iterator, string tag, string s)
		{
			try
			{
				// If the XPath matched nothing, Current is not on an element and SetValue throws;
				// the failure is only logged and the document keeps its old value.
				iterator.Current.SetValue(s);
			}
			catch (Exception ex)
			{
				log.LogError(1002, String.Format("There is no tag {0} in XML-file", tag));
				log.LogError(1003, ex);
			}
		}

		/// <summary>
		/// Сбрасывает признак изменения у всех параметров
		/// </summary>
        protected void ResetParams()
        {
            // Clears the change flags after a save so that the next Save writes only values
            // changed since then.
            IEnumerator<Parameter> en = this.parameters.GetEnumerator();
            if (en.MoveNext())
            {
               do 
               {
                   Parameter pr = en.Current;
                   if (pr.Updated) 
                   {
                       pr.Updated = false;
                   }
               }
               while (en.MoveNext());
            }
        }

		#endregion

        #region Construction 

		public ParametersBase(Logger Log) 
		{
			this.log = Log;
			this.parameters = new List<Parameter>();
			this.num = 0;
			this.bUpdated = false;
		}

        public ParametersBase()
        {          
            this.parameters = new List<Parameter>();
            this.num = 0;
            this.bUpdated = false;
        }

        #endregion

        #region Properties


        /// <summary>
        /// Класс, хранящий параметры
        /// </summary> 
        public List<Parameter> Parameters
        {
            get
            {
                return this.parameters;
            }
        }

        /// <summary>
        /// Были ли параметры изменены
        /// </summary>
        public bool Updated
        {
            get
            {
                return this.bUpdated;
            }
        }

        /// <summary>
        /// File path property 
        /// </summary>
        public string Path
        {
            get 
            {
                return configFileName;
            }
            set 
            {
                configFileName = value;
            }
        }

        #endregion 

        #region Overrides 

		/// <summary>
		/// Переопределяет [] оператор: получить параметр по имени параметра
		/// </summary>
		/// <param name="Name">
		/// имя параметра
		/// </param>
		/// <returns>
		/// Строковое значение параметра
		/// </returns> 
        public ref string this[string Name]
        {
            get
            {
                // An unknown name makes GetByName return null, so the indexer throws
                // NullReferenceException; check with IsPatameter first.
                return ref GetByName(Name).RefValue;
            }
        }


        /// <summary>
        /// Задает значение параметра
        /// </summary>
        /// <param name="Name">Имя параметра</param>
        /// <param name="Value">Новое значение параметра</param>
        public void SetParameter(string Name, string Value)
        {
            // An unknown name is ignored silently: no parameter is added and no flag is set.
            Parameter pr;
            Parameter pmm = new Parameter(0, false, Name, "");            
            pr = parameters.Find(pmm.IsMatchName);
            if (pr != null)
            {                           
                pr.Value = Value;
                pr.Updated = true;
                // The whole-set flag lets Save skip walking the list when nothing changed.
                this.bUpdated = true;					
            }
        }

        /// <summary>
        /// Возвращает значение параметра
        /// </summary>
        /// <param name="Name">Имя параметра</param>
        /// <returns>Значение параметра или null, если параметра нет</returns>
        public string GetParameter(string Name)
        {
            Parameter pr = GetByName(Name);
            if (pr == null)
                return null;
            return pr.Value;
        }

		/// <summary>
		/// Return TRUE if parameter is preseent within the list: search by name
		/// </summary>
		/// <param name="Name">
		/// Parameter name
		/// </param>
		/// <returns>
		/// TRue if Id is same as in then comparative id
		/// </returns>
		public bool IsPatameter(string Name) 
		{
			bool res = false;
            Parameter pr;
            Parameter pmm = new Parameter(0, false, Name, "");           
            pr = parameters.Find(pmm.IsMatchName);
			if (pr != null)
			{
				res = true;
			}
			return res;
		}

		/// <summary>
        /// Add Parameter object to the list 
        /// </summary>
        /// <param name="parameter"></param>
        public void Add(Parameter parameter)
        {
            // Duplicate names are dropped, and the first entry added wins. Only this path keeps
            // num in step with the list.
            Parameter pr, pm;
            pm = new Parameter(0, false, parameter.Name, "");            
            pr = parameters.Find(pm.IsMatchName);
            if (pr == null)
            {
                this.parameters.Add(parameter);
                this.num++;
            }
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
