namespace Excel4Cytetia.CytetiaServiceV2
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="LicenseType", Namespace="http://cytetia.com/api")]
    public enum LicenseType : long
    {
        [EnumMember]
        Full = 2L,
        [EnumMember]
        TeamMember = 6L,
        [EnumMember]
        Limited = 3L,
        [EnumMember]
        Social = 7L,
        [EnumMember]
        Email = 4L,
        [EnumMember]
        None = 5L
    }
}
