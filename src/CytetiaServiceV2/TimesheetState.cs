namespace Excel4Cytetia.CytetiaServiceV2
{
    using System.CodeDom.Compiler;
    using System.Runtime.Serialization;
    using System;

    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [Flags]
    [DataContract(Name="TimesheetState", Namespace="http://cytetia.com/api")]
    public enum TimesheetState : ulong
    {
        [EnumMember]
        UnSubmitted = 1UL,
        [EnumMember]
        PendingApproval = 2UL,
        [EnumMember]
        Approved = 4UL,
        [EnumMember]
        All = 7UL
    }
}
