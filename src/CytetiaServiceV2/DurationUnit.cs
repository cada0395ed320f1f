namespace Excel4Cytetia.CytetiaServiceV2
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="DurationUnit", Namespace="http://cytetia.com/api")]
    public enum DurationUnit
    {
        [EnumMember]
        Minutes = 5,
        [EnumMember]
        Hours = 1,
        [EnumMember]
        Days = 2,
        [EnumMember]
        Weeks = 3,
        [EnumMember]
        Months = 4
    }
}
