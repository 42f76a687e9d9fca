using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace pseutil
{

/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[WebServiceBindingAttribute(Name="ExactDateSoap", Namespace="http://support.telvivio.example/api/exactdate/")]
public partial class ExactDate : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    /// <remarks/>
    public ExactDate() {
        this.Url = "http://support.telvivio.example/api/exactdate/";
    }
    
    /// <remarks/>
    [SoapDocumentMethodAttribute("http://support.telvivio.example/api/exactdate/GetExactDate", RequestNamespace="http://support.telvivio.example/api/exactdate/", ResponseNamespace="http://support.telvivio.example/api/exactdate/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=SoapParameterStyle.Wrapped)]
    public System.DateTime GetExactDate() {
        object[] results = this.Invoke("GetExactDate", new object[0]);
        return ((System.DateTime)(results[0]));
    }
    
    /// <remarks/>
    public System.IAsyncResult BeginGetExactDate(System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetExactDate", new object[0], callback, asyncState);
    }
}
}
