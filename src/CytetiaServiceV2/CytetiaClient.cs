#pragma warning disable 1591

namespace Excel4Cytetia.CytetiaServiceV2 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CytetiaClient : System.ServiceModel.ClientBase<ICytetia>, ICytetia {
        
        public CytetiaClient() {
        }

        public CytetiaClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }

        public CytetiaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public CytetiaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }

        public CytetiaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CytetiaServiceV2.LoginResponse CytetiaServiceV2.ICytetia.Login(CytetiaServiceV2.LoginRequest request) {
            return base.Channel.Login(request);
        }

        public CytetiaServiceV2.SessionHeader Login(string userName, string password, CytetiaServiceV2.LoginOptions options, out CytetiaServiceV2.LoginResult LoginResult) {
            CytetiaServiceV2.LoginRequest inValue = new CytetiaServiceV2.LoginRequest();
            inValue.userName = userName;
            inValue.password = password;
            inValue.options = options;
            CytetiaServiceV2.LoginResponse retVal = ((CytetiaServiceV2.ICytetia)(this)).Login(inValue);
            LoginResult = retVal.LoginResult;
            return retVal.Session;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void CytetiaServiceV2.ICytetia.Logout(CytetiaServiceV2.Logout request) {
            base.Channel.Logout(request);
        }

        public void Logout(CytetiaServiceV2.SessionHeader Session) {
            CytetiaServiceV2.Logout inValue = new CytetiaServiceV2.Logout();
            inValue.Session = Session;
            ((CytetiaServiceV2.ICytetia)(this)).Logout(inValue);
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CytetiaServiceV2.MetadataResponse CytetiaServiceV2.ICytetia.Metadata(CytetiaServiceV2.MetadataRequest request) {
            return base.Channel.Metadata(request);
        }

        public CytetiaServiceV2.Result Metadata(CytetiaServiceV2.SessionHeader Session, CytetiaServiceV2.MetadataMessage request) {
            CytetiaServiceV2.MetadataRequest inValue = new CytetiaServiceV2.MetadataRequest();
            inValue.Session = Session;
            inValue.request = request;
            CytetiaServiceV2.MetadataResponse retVal = ((CytetiaServiceV2.ICytetia)(this)).Metadata(inValue);
            return retVal.MetadataResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CytetiaServiceV2.ExecuteResponse CytetiaServiceV2.ICytetia.Execute(CytetiaServiceV2.ExecuteRequest request) {
            return base.Channel.Execute(request);
        }

        public CytetiaServiceV2.Result[] Execute(CytetiaServiceV2.CallInfo Info, CytetiaServiceV2.CallOptions Options, CytetiaServiceV2.SessionHeader Session, CytetiaServiceV2.BaseMessage[] request) {
            CytetiaServiceV2.ExecuteRequest inValue = new CytetiaServiceV2.ExecuteRequest();
            inValue.Info = Info;
            inValue.Options = Options;
            inValue.Session = Session;
            inValue.request = request;
            CytetiaServiceV2.ExecuteResponse retVal = ((CytetiaServiceV2.ICytetia)(this)).Execute(inValue);
            return retVal.ExecuteResult;
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CytetiaServiceV2.GetServerDefinitionResponse CytetiaServiceV2.ICytetia.GetServerDefinition(CytetiaServiceV2.GetServerDefinitionRequest request) {
            return base.Channel.GetServerDefinition(request);
        }

        public CytetiaServiceV2.GetServerDefinitionResult GetServerDefinition(CytetiaServiceV2.SessionHeader Session, string userName, string password, CytetiaServiceV2.LoginOptions options) {
            CytetiaServiceV2.GetServerDefinitionRequest inValue = new CytetiaServiceV2.GetServerDefinitionRequest();
            inValue.Session = Session;
            inValue.userName = userName;
            inValue.password = password;
            inValue.options = options;
            CytetiaServiceV2.GetServerDefinitionResponse retVal = ((CytetiaServiceV2.ICytetia)(this)).GetServerDefinition(inValue);
            return retVal.GetServerDefinitionResult;
        }
    }
}

#pragma warning restore 1591
