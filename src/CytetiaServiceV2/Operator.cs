namespace Excel4Cytetia.CytetiaServiceV2
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContract(Name="Operator", Namespace="http://cytetia.com/api")]
    public enum Operator
    {
        [EnumMember]
        Equal,
        [EnumMember]
        NotEqual,
        [EnumMember]
        LessThan,
        [EnumMember]
        GreaterThan,
        [EnumMember]
        LessThanOrEqual,
        [EnumMember]
        GreaterThanOrEqual,
        [EnumMember]
        BeginsWith,
        [EnumMember]
        EndsWith,
        [EnumMember]
        Contains,
        [EnumMember]
        DoesNotContain,
        [EnumMember]
        In,
        [EnumMember]
        Like
    }
}
