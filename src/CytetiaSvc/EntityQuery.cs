using System.Collections.Generic;
using Excel4Cytetia.Logic;
using System.Xml.Serialization;
using Excel4Cytetia.Controls.Ribbons;
using Newtonsoft.Json;

namespace Excel4Cytetia.CytetiaSvc {
	public class EntityQueryWrapper
	{
        LoginComponent account;

        public Dictionary<string, string> FieldNames { get; set; }
		public EntityQuery Query { get; set; }
		public string SheetProperty { get; set; }
        public string AccountId { get; set; }
        public string AccountName { get; set; }

        public bool NotIncluded { get; set; }

        [JsonIgnore]
        public LoginComponent Account
        {
			get
			{
                if (account == null || account.OrgId != AccountId || account.OrgName != AccountName)
                {
                    // AccountId and AccountName might be wrong - attempt to update them from the actual session
                    var accountService =  Logic.CytetiaAccounts.GetAccountOrDefault(AccountId);
                    if (accountService != null)
                    {
                        account = accountService.account;
                        if (!string.IsNullOrEmpty(account.OrgId))
                        {
                            AccountId = account.OrgId;
                        }
                        if (!string.IsNullOrEmpty(account.OrgName))
                        {
                            AccountName = account.OrgName;
                        }
                    }
                }
			    return account;
			}
		}

		string _Version;
        public string Version
        {
			set
			{
				_Version = value;
			} 
			get
			{
				if (string.IsNullOrEmpty(_Version))
					return LoginComponent.Version;
				else
					return _Version;
			}
		}

        [JsonIgnore]
        public Query CytetiaQuery
        {
            get
            {
                if (Recursive != null)
                {
                    if (Recursive.Value == true)
                    {
                        return new RecursiveQuery()
                        {
                            Fields = Query.Fields,
                            Paging = Query.Paging,
                            Permissions = Query.Permissions,
                            PermissionsSpecified = Query.PermissionsSpecified,
                            RootItemId = RootEntity,
                            TypeName = Query.TypeName,
                            Where = Query.Where,
                        };
                    }
                }
                return Query;
            }
        }

		public int? MaximumResults { get; set; }
		public bool? RefreshOnLoad { get; set; }
		public bool AppendResults {get;set;}
		public bool? IgnoreTimePart { get; set; }
		public bool? useOrgTimezone { get; set; }
		public bool? ConvertDuration { get; set; }
		public DurationUnit? TargetDurationUnit { get; set; }
		public bool? Recursive { get; set; }
		public EntityId RootEntity { get; set; }
		public string RootEntityName { get; set; }
        public Dictionary<string, int> FieldToColMapping = new Dictionary<string, int>();
    }

    [
    System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0"),
    System.SerializableAttribute(),
    System.Diagnostics.DebuggerStepThroughAttribute(),
    System.ComponentModel.DesignerCategoryAttribute("code"),
    System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api"),
    System.Xml.Serialization.XmlRootAttribute("Info", Namespace="http://cytetia.com/api", IsNullable=true)]
    public class CallInfo : System.Web.Services.Protocols.SoapHeader {
        
        private string activityField;
        
        private string moduleField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Activity {
            get {
                return this.activityField;
            }
            set {
                this.activityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Module {
            get {
                return this.moduleField;
            }
            set {
                this.moduleField = value;
            }
        }
    }

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BCS.API.BusinessLogic.Messages.Repor" +
        "ts")]
    public class ReportParameterBooleanValue {
        
        private string typeField;
        
        private System.Nullable<bool> valueField;

        private bool valueFieldSpecified;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified {
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BCS.API.BusinessLogic.Messages.Repor" +
        "ts")]
    public class ReportParameterPickListValue {
        
        private string displayNameField;
        
        private string idField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DisplayName {
            get {
                return this.displayNameField;
            }
            set {
                this.displayNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BCS.API.BusinessLogic.Messages.Repor" +
        "ts")]
    public class ReportParameterPickListValues {
        
        private string typeField;
        
        private ReportParameterPickListValue[] valuesField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public ReportParameterPickListValue[] Values {
            get {
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BCS.API.BusinessLogic.Messages.Repor" +
        "ts")]
    public class ReportChart {
        
        private CountType countTypeField;
        
        private bool countTypeFieldSpecified;
        
        private string idField;
        
        private HighChartType subTypeField;
        
        private bool subTypeFieldSpecified;

        private ChartType typeField;
        
        private bool typeFieldSpecified;

        public CountType CountType {
            get {
                return this.countTypeField;
            }
            set {
                this.countTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CountTypeSpecified {
            get {
                return this.countTypeFieldSpecified;
            }
            set {
                this.countTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public HighChartType SubType {
            get {
                return this.subTypeField;
            }
            set {
                this.subTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SubTypeSpecified {
            get {
                return this.subTypeFieldSpecified;
            }
            set {
                this.subTypeFieldSpecified = value;
            }
        }
        
        public ChartType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BCS.API.BusinessLogic.Messages.Repor" +
        "ts")]
    public class ReportTab {
        
        private ReportChart[] chartsField;
        
        private string idField;
        
        private int indexField;
        
        private bool indexFieldSpecified;
        
        private string nameField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public ReportChart[] Charts {
            get {
                return this.chartsField;
            }
            set {
                this.chartsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public int Index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IndexSpecified {
            get {
                return this.indexFieldSpecified;
            }
            set {
                this.indexFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
    }

}
