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
	public partial class RegResponse {
		
		/// <remarks/>
		public int UserId;
		
		/// <remarks/>
		public string Passwd;
		
		/// <remarks/>
		public bool Result;
		
		/// <remarks/>
		public int ErrorCode;
	}
}
