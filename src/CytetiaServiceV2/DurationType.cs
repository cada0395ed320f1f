namespace Excel4Cytetia.CytetiaServiceV2
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="DurationType", Namespace="http://cytetia.com/api")]
    public enum DurationType
    {
        [EnumMember]
        Default = 1,
        [EnumMember]
        Consecutive = 2,
        [EnumMember]
        OverrideStart = 3,
        [EnumMember]
        OverrideEnd = 4,
        [EnumMember]
        OverrideBoth = 5
    }
}
