namespace Excel4Cytetia.CytetiaServiceV2
{
    using System;
    using System.ServiceModel;
    using System.CodeDom.Compiler;

    [ServiceContract(Namespace="http://cytetia.com/api", ConfigurationName="CytetiaServiceV2.ICytetia")]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface ICytetia
    {
        [OperationContract(Action="http://cytetia.com/api/ICytetia/Login", ReplyAction="http://cytetia.com/api/ICytetia/LoginResponse"), FaultContract(typeof(LoginFailure), Action="http://cytetia.com/api/ICytetia/LoginLoginFailureFault", Name="LoginFailure")]
        LoginResponse Login(LoginRequest request);
        
        [OperationContract(IsOneWay=true, Action="http://cytetia.com/api/ICytetia/Logout")]
        void Logout(Logout request);

        [OperationContract(Action="http://cytetia.com/api/ICytetia/Metadata", ReplyAction="http://cytetia.com/api/ICytetia/MetadataResponse"), FaultContract(typeof(SessionTimeoutFailure), Action="http://cytetia.com/api/ICytetia/MetadataSessionTimeoutFailureFault", Name="SessionTimeoutFailure")]
        MetadataResponse Metadata(MetadataRequest request);
        
        [OperationContract(Action="http://cytetia.com/api/ICytetia/Execute", ReplyAction="http://cytetia.com/api/ICytetia/ExecuteResponse"), FaultContract(typeof(SessionTimeoutFailure), Action="http://cytetia.com/api/ICytetia/ExecuteSessionTimeoutFailureFault", Name="SessionTimeoutFailure")]
        ExecuteResponse Execute(ExecuteRequest request);
        
        [OperationContract(Action="http://cytetia.com/api/ICytetia/GetServerDefinition", ReplyAction="http://cytetia.com/api/ICytetia/GetServerDefinitionResponse")]
        GetServerDefinitionResponse GetServerDefinition(GetServerDefinitionRequest request);
    }
}
