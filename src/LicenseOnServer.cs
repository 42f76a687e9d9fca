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
	[System.Web.Services.WebServiceBindingAttribute(Name="LicenseSoap", Namespace="http://support.telvivio.example/api/getlicense/")]
	public partial class LicenseOnServer : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		public LicenseOnServer() {
			this.Url = "http://support.telvivio.example/api/getlicense/";
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://support.telvivio.example/api/getlicense/GetLicense", RequestNamespace="http://support.telvivio.example/api/getlicense/", ResponseNamespace="http://support.telvivio.example/api/getlicense/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public LicenseRes GetLicense(int UserId, string Passwd) {
			object[] results = this.Invoke("GetLicense", new object[] {
						UserId,
						Passwd});
			return ((LicenseRes)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginRegCustomer(int UserId, string Passwd, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetLicense", new object[] {
						UserId,
						Passwd}, callback, asyncState);
		}
		
		/// <remarks/>
		public LicenseRes EndRegCustomer(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((LicenseRes)(results[0]));
		}
	}
}
