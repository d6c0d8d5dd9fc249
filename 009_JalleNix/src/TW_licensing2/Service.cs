// The client proxy of the licensing web service (Login, Register, ForgotPIN), in the shape wsdl.exe
// writes; TWLicense.cs beside it holds its delegates and TW_Result. Its address is the setting
// JalleNix_TW_licensing2_Service.
namespace JalleNix.TW_licensing2 {
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServiceSoap", Namespace="http://licensing2.alpha.example/")]
    public partial class Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        public Service() {
            this.Url = global::JalleNix.Properties.Settings.Default.JalleNix_TW_licensing2_Service;
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing2.alpha.example/Login", RequestNamespace="http://licensing2.alpha.example/", ResponseNamespace="http://licensing2.alpha.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LoginResp Login(LoginReq req) {
            object[] results = this.Invoke("Login", new object[] {
                        req});
            return ((LoginResp)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing2.alpha.example/Register", RequestNamespace="http://licensing2.alpha.example/", ResponseNamespace="http://licensing2.alpha.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public RegisterResp Register(RegisterReq req) {
            object[] results = this.Invoke("Register", new object[] {
                        req});
            return ((RegisterResp)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://licensing2.alpha.example/ForgotPIN", RequestNamespace="http://licensing2.alpha.example/", ResponseNamespace="http://licensing2.alpha.example/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public ForgotPINResp ForgotPIN(ForgotPINReq req) {
            object[] results = this.Invoke("ForgotPIN", new object[] {
                        req});
            return ((ForgotPINResp)(results[0]));
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://licensing2.alpha.example/")]
    public partial class LoginReq {
        
        public string Email;
        
        public string PIN;
        
        public string MAC1;
        
        public string MAC2;
        
        public string Magic;
        
        public string SKU;
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://licensing2.alpha.example/")]
    public partial class LoginResp {
        
        public TW_Result result;
        
        public string Key;
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://licensing2.alpha.example/")]
    public partial class RegisterReq {
        
        public string Email;
        
        public string Magic;
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://licensing2.alpha.example/")]
    public partial class RegisterResp {
        
        public TW_Result result;
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://licensing2.alpha.example/")]
    public partial class ForgotPINReq {
        
        public string Email;
        
        public string Magic;
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.4927")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://licensing2.alpha.example/")]
    public partial class ForgotPINResp {
        
        public TW_Result result;
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public partial class ForgotPINCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal ForgotPINCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ForgotPINResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ForgotPINResp)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public partial class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public LoginResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((LoginResp)(this.results[0]));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.4927")]
    public partial class RegisterCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal RegisterCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public RegisterResp Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((RegisterResp)(this.results[0]));
            }
        }
    }
}
