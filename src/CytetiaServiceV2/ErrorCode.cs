namespace Excel4Cytetia.CytetiaServiceV2
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="ErrorCode", Namespace="http://cytetia.com/api")]
    public enum ErrorCode
    {
        [EnumMember]
        EntityNotFound = 1,
        [EnumMember]
        InvalidArgument = 2,
        [EnumMember]
        MissingArgument = 3,
        [EnumMember]
        InvalidOperation = 4,
        [EnumMember]
        DuplicateKey = 5,
        [EnumMember]
        InvalidField = 6,
        [EnumMember]
        InvalidType = 7,
        [EnumMember]
        FileNotFound = 8,
        [EnumMember]
        VirusCheckFailed = 9,
        [EnumMember]
        Unauthorized = 10,
        [EnumMember]
        UnsupportedClient = 11,
        [EnumMember]
        General = 12,
        [EnumMember]
        Internal = 13,
        [EnumMember]
        ValidationRuleError = 14,
        [EnumMember]
        LoginFailure = 15,
        [EnumMember]
        SessionTimeout = 16,
        [EnumMember]
        Redirect = 17,
        [EnumMember]
        InvalidQuery = 18
    }
}
