namespace Excel4Cytetia.CytetiaServiceV2
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Login", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class LoginRequest
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=0)]
        public string userName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=2)]
        public LoginOptions options;

        public LoginRequest()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="LoginResponse", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class LoginResponse
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://cytetia.com/api")]
        public SessionHeader Session;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=0)]
        public LoginResult LoginResult;

        public LoginResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Logout", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class Logout
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://cytetia.com/api")]
        public SessionHeader Session;

        public Logout()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Metadata", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class MetadataRequest
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://cytetia.com/api")]
        public SessionHeader Session;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=0)]
        public MetadataMessage request;

        public MetadataRequest()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="MetadataResponse", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class MetadataResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=0)]
        public Result MetadataResult;

        public MetadataResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="Execute", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class ExecuteRequest
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://cytetia.com/api")]
        public CallInfo Info;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://cytetia.com/api")]
        public CallOptions Options;

        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://cytetia.com/api")]
        public SessionHeader Session;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=0)]
        public BaseMessage[] request;

        public ExecuteRequest()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ExecuteResponse", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class ExecuteResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=0)]
        public Result[] ExecuteResult;

        public ExecuteResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetServerDefinition", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class GetServerDefinitionRequest
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://cytetia.com/api")]
        public SessionHeader Session;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=0)]
        public string userName;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=1)]
        public string password;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=2)]
        public LoginOptions options;

        public GetServerDefinitionRequest()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetServerDefinitionResponse", WrapperNamespace="http://cytetia.com/api", IsWrapped=true)]
    public partial class GetServerDefinitionResponse
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://cytetia.com/api", Order=0)]
        public GetServerDefinitionResult GetServerDefinitionResult;

        public GetServerDefinitionResponse()
        {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionHeader", Namespace="http://cytetia.com/api")]
    public partial class SessionHeader
    {
        private string iDField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ID
        {
            get
            {
                return this.iDField;
            }
            set
            {
                this.iDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallInfo", Namespace="http://cytetia.com/api")]
    public partial class CallInfo
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CallOptions", Namespace="http://cytetia.com/api")]
    public partial class CallOptions
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginOptions", Namespace="http://cytetia.com/api")]
    public partial class LoginOptions
    {
        private string applicationIdField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ApplicationId
        {
            get
            {
                return this.applicationIdField;
            }
            set
            {
                this.applicationIdField = value;
            }
        }

        private string clientVersionField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientVersion
        {
            get
            {
                return this.clientVersionField;
            }
            set
            {
                this.clientVersionField = value;
            }
        }

        private string partnerIdField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PartnerId
        {
            get
            {
                return this.partnerIdField;
            }
            set
            {
                this.partnerIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Error", Namespace="http://cytetia.com/api")]
    public partial class Error
    {
        private string messageField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Result", Namespace="http://cytetia.com/api")]
    public partial class Result
    {
        private Error errorField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public Error Error
        {
            get
            {
                return this.errorField;
            }
            set
            {
                this.errorField = value;
            }
        }

        private bool successField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Success
        {
            get
            {
                return this.successField;
            }
            set
            {
                this.successField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginResult", Namespace="http://cytetia.com/api")]
    public partial class LoginResult : Result
    {
        private string organizationIdField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OrganizationId
        {
            get
            {
                return this.organizationIdField;
            }
            set
            {
                this.organizationIdField = value;
            }
        }

        private string userIdField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetServerDefinitionResult", Namespace="http://cytetia.com/api")]
    public partial class GetServerDefinitionResult : Result
    {
        private string serverLocationField;

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ServerLocation
        {
            get
            {
                return this.serverLocationField;
            }
            set
            {
                this.serverLocationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BaseMessage", Namespace="http://cytetia.com/api")]
    public partial class BaseMessage
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MetadataMessage", Namespace="http://cytetia.com/api")]
    public partial class MetadataMessage : BaseMessage
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginFailure", Namespace="http://cytetia.com/api")]
    public partial class LoginFailure
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SessionTimeoutFailure", Namespace="http://cytetia.com/api")]
    public partial class SessionTimeoutFailure
    {
    }
}
