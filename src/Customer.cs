using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pseutil
{

	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.1432")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="CustomerSoap", Namespace="http://support.telvivio.example/api/regcustomer/")]
	public partial class Customer : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		public Customer() {
			this.Url = "http://support.telvivio.example/api/regcustomer/";
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://support.telvivio.example/api/regcustomer/RegCustomer", RequestNamespace="http://support.telvivio.example/api/regcustomer/", ResponseNamespace="http://support.telvivio.example/api/regcustomer/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public RegResponse RegCustomer(NewCustomer customer) {
			object[] results = this.Invoke("RegCustomer", new object[] {
						customer});
			return ((RegResponse)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginRegCustomer(NewCustomer customer, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("RegCustomer", new object[] {
						customer}, callback, asyncState);
		}
		
		/// <remarks/>
		public RegResponse EndRegCustomer(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((RegResponse)(results[0]));
		}
	}
}
