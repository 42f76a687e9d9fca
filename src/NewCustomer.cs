using System;
using System.Xml.Serialization;

namespace pseutil
{

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1432")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://support.telvivio.example/api/regcustomer/")]
	public partial class NewCustomer {
		
		/// <remarks/>
		public string Name;
		
		/// <remarks/>
		public bool Person;
		
		/// <remarks/>
		public string Email;
		
		/// <remarks/>
		public string Address;
		
		/// <remarks/>
		public int ProdId;
		
		/// <remarks/>
		public string PCId;
		
		/// <remarks/>
		public string PrCode;
	}
}
