using System;
using System.Xml.Serialization;

namespace pseutil
{

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.1432")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://support.telvivio.example/api/getupdateinfo/")]
	public partial class Info {
		
		/// <remarks/>
		public string Version;
		
		/// <remarks/>
		public string Culture;
		
		/// <remarks/>
		public string AssemblyVersion;
		
		/// <remarks/>
		public string PublicKeyToken;
		
		/// <remarks/>
		public string Dir;
	}
}
