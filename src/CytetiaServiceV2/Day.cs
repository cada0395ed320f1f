namespace Excel4Cytetia.CytetiaServiceV2
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="Day", Namespace="http://cytetia.com/api")]
    public enum Day
    {
        [EnumMember]
        Sunday,
        [EnumMember]
        Monday,
        [EnumMember]
        Tuesday,
        [EnumMember]
        Wednesday,
        [EnumMember]
        Thursday,
        [EnumMember]
        Friday,
        [EnumMember]
        Saturday
    }
}
