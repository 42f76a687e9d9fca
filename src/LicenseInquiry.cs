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
	[System.Web.Services.WebServiceBindingAttribute(Name="LicenseSoap", Namespace="http://support.telvivio.example/api/acquirelicense/")]
	public partial class LicenseInquiry : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		public LicenseInquiry() {
			this.Url = "http://support.telvivio.example/api/acquirelicense/";
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://support.telvivio.example/api/acquirelicense/AcquireLicense", RequestNamespace="http://support.telvivio.example/api/acquirelicense/", ResponseNamespace="http://support.telvivio.example/api/acquirelicense/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public void AcquireLicense(int UserId, string Passwd, int PaymentMethod) {
			this.Invoke("AcquireLicense", new object[] {
						UserId,
						Passwd,
						PaymentMethod});
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginAcquireLicense(int UserId, string Passwd, int PaymentMethod, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("AcquireLicense", new object[] {
						UserId,
						Passwd,
						PaymentMethod}, callback, asyncState);
		}
		
		/// <remarks/>
		public void EndAcquireLicense(System.IAsyncResult asyncResult) {
			this.EndInvoke(asyncResult);
		}
	}
}
