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
	[System.Web.Services.WebServiceBindingAttribute(Name="UpdateSoap", Namespace="http://support.telvivio.example/api/getupdateinfo/")]
	public partial class UpdateInfo : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		public UpdateInfo() {
			this.Url = "http://support.telvivio.example/api/getupdateinfo/";
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://support.telvivio.example/api/getupdateinfo/GetUpdateInfo", RequestNamespace="http://support.telvivio.example/api/getupdateinfo/", ResponseNamespace="http://support.telvivio.example/api/getupdateinfo/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public UpdateRes GetUpdateInfo(int UserId, string Passwd) {
			object[] results = this.Invoke("GetUpdateInfo", new object[] {
						UserId,
						Passwd});
			return ((UpdateRes)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGetUpdateInfo(int UserId, string Passwd, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GetUpdateInfo", new object[] {
						UserId,
						Passwd}, callback, asyncState);
		}
		
		/// <remarks/>
		public UpdateRes EndGetUpdateInfo(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((UpdateRes)(results[0]));
		}
	}
}
