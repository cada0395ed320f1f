namespace Excel4Cytetia.CytetiaSvc {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Compare))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LogicalCondition))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(And))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Or))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Condition {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(And))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Or))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class LogicalCondition : Condition {
        
        private Condition[] conditionsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Condition[] Conditions {
            get {
                return this.conditionsField;
            }
            set {
                this.conditionsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class And : LogicalCondition {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Or : LogicalCondition {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Compare : Condition {
        
        private Expression leftExpressionField;
        
        private Operator operatorField;
        
        private Expression rightExpressionField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Expression LeftExpression {
            get {
                return this.leftExpressionField;
            }
            set {
                this.leftExpressionField = value;
            }
        }
        
        public Operator Operator {
            get {
                return this.operatorField;
            }
            set {
                this.operatorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Expression RightExpression {
            get {
                return this.rightExpressionField;
            }
            set {
                this.rightExpressionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ConstantExpression))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FieldExpression))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryExpression))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Expression {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityId))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ConstantExpression : Expression {
        
        private object valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public object Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class FieldExpression : Expression {
        
        private string fieldNameField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FieldName {
            get {
                return this.fieldNameField;
            }
            set {
                this.fieldNameField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class QueryExpression : Expression {
        
        private Query queryField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Query Query {
            get {
                return this.queryField;
            }
            set {
                this.queryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class EntityId {
        
        private string typeNameField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TypeName {
            get {
                return this.typeNameField;
            }
            set {
                this.typeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Entity {
        
        private FieldValue[] valuesField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public FieldValue[] Values {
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
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityId))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Entity))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Duration))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Money))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(string[]))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class FieldValue {
        
        private string fieldNameField;
        
        private object valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FieldName {
            get {
                return this.fieldNameField;
            }
            set {
                this.fieldNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public object Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Duration {
        
        private DurationUnit unitField;
        
        private double valueField;
        
        public DurationUnit Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        public double Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Money {
        
        private string currencyField;
        
        private decimal valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Currency {
            get {
                return this.currencyField;
            }
            set {
                this.currencyField = value;
            }
        }
        
        public decimal Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecursiveQuery))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Query : BaseMessage {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class EntityQuery : Query {
        
        private string[] fieldsField;
        
        private OrderBy[] ordersField;
        
        private Paging pagingField;
        
        private Permissions permissionsField;
        
        private bool permissionsFieldSpecified;
        
        private string typeNameField;
        
        private Condition whereField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] Fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public OrderBy[] Orders {
            get {
                return this.ordersField;
            }
            set {
                this.ordersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Paging Paging {
            get {
                return this.pagingField;
            }
            set {
                this.pagingField = value;
            }
        }
        
        public Permissions Permissions {
            get {
                return this.permissionsField;
            }
            set {
                this.permissionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PermissionsSpecified {
            get {
                return this.permissionsFieldSpecified;
            }
            set {
                this.permissionsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TypeName {
            get {
                return this.typeNameField;
            }
            set {
                this.typeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Condition Where {
            get {
                return this.whereField;
            }
            set {
                this.whereField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RecursiveQuery : Query {
        
        private string[] fieldsField;
        
        private OrderBy[] ordersField;
        
        private Paging pagingField;
        
        private Permissions permissionsField;
        
        private bool permissionsFieldSpecified;
        
        private EntityId rootItemIdField;
        
        private string typeNameField;
        
        private Condition whereField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] Fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public OrderBy[] Orders {
            get {
                return this.ordersField;
            }
            set {
                this.ordersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Paging Paging {
            get {
                return this.pagingField;
            }
            set {
                this.pagingField = value;
            }
        }
        
        public Permissions Permissions {
            get {
                return this.permissionsField;
            }
            set {
                this.permissionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PermissionsSpecified {
            get {
                return this.permissionsFieldSpecified;
            }
            set {
                this.permissionsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EntityId RootItemId {
            get {
                return this.rootItemIdField;
            }
            set {
                this.rootItemIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TypeName {
            get {
                return this.typeNameField;
            }
            set {
                this.typeNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Condition Where {
            get {
                return this.whereField;
            }
            set {
                this.whereField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CountQuery : BaseMessage {
        
        private Query queryField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Query Query {
            get {
                return this.queryField;
            }
            set {
                this.queryField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Paging {
        
        private int fromField;
        
        private bool fromFieldSpecified;
        
        private bool hasMoreField;
        
        private int limitField;
        
        private bool limitFieldSpecified;
        
        public int From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FromSpecified {
            get {
                return this.fromFieldSpecified;
            }
            set {
                this.fromFieldSpecified = value;
            }
        }
        
        public bool HasMore {
            get {
                return this.hasMoreField;
            }
            set {
                this.hasMoreField = value;
            }
        }
        
        public int Limit {
            get {
                return this.limitField;
            }
            set {
                this.limitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LimitSpecified {
            get {
                return this.limitFieldSpecified;
            }
            set {
                this.limitFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class OrderBy {
        
        private string fieldNameField;
        
        private Order orderField;
        
        private bool orderFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FieldName {
            get {
                return this.fieldNameField;
            }
            set {
                this.fieldNameField = value;
            }
        }
        
        public Order Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrderSpecified {
            get {
                return this.orderFieldSpecified;
            }
            set {
                this.orderFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    [System.Xml.Serialization.XmlRootAttribute("Session", Namespace="http://cytetia.com/api", IsNullable=true)]
    public partial class SessionHeader : System.Web.Services.Protocols.SoapHeader {
        
        private string iDField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ID {
            get {
                return this.iDField;
            }
            set {
                this.iDField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtendedLoginOptions))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class LoginOptions {
        
        private string applicationIdField;
        
        private string clientVersionField;
        
        private string partnerIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ApplicationId {
            get {
                return this.applicationIdField;
            }
            set {
                this.applicationIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ClientVersion {
            get {
                return this.clientVersionField;
            }
            set {
                this.clientVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PartnerId {
            get {
                return this.partnerIdField;
            }
            set {
                this.partnerIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ExtendedLoginOptions : LoginOptions {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class LoginResult : Result {
        
        private string organizationIdField;
        
        private string userIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string OrganizationId {
            get {
                return this.organizationIdField;
            }
            set {
                this.organizationIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ExtendedLoginResult : LoginResult {
        
        private ClientVersionInfo clientVersionInfoField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ClientVersionInfo ClientVersionInfo {
            get {
                return this.clientVersionInfoField;
            }
            set {
                this.clientVersionInfoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ClientVersionInfo {
        
        private string currentVersionField;
        
        private string informationField;
        
        private bool mustUpgradeField;
        
        private string urlField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CurrentVersion {
            get {
                return this.currentVersionField;
            }
            set {
                this.currentVersionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Information {
            get {
                return this.informationField;
            }
            set {
                this.informationField = value;
            }
        }
        
        public bool MustUpgrade {
            get {
                return this.mustUpgradeField;
            }
            set {
                this.mustUpgradeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetServerDefinitionResult : Result {
        
        private string serverLocationField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ServerLocation {
            get {
                return this.serverLocationField;
            }
            set {
                this.serverLocationField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Error {
        
        private string messageField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetSessionInfoMessage : BaseMessage {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetSessionInfoResult : LoginResult {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetCalendarInfoMessage : BaseMessage {
        
        private EntityId userIdField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EntityId UserId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetCalendarInfoResult : Result {
        
        private Day weekStartsOnField;
        
        public Day WeekStartsOn {
            get {
                return this.weekStartsOnField;
            }
            set {
                this.weekStartsOnField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RetrieveMessage : BaseMessage {
        
        private string[] fieldsField;
        
        private EntityId idField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] Fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public EntityId Id {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RetrieveResult : Result {
        
        private Entity entityField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Entity Entity {
            get {
                return this.entityField;
            }
            set {
                this.entityField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class AppLoginMessage : BaseMessage {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class AppLoginResult : Result {
        
        private string urlField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescribeEntitiesMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListEntitiesMessage))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class MetadataMessage : BaseMessage {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ListEntitiesMessage : MetadataMessage {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ListEntitiesResult : Result {
        
        private string[] typeNamesField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] TypeNames {
            get {
                return this.typeNamesField;
            }
            set {
                this.typeNamesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DescribeEntitiesMessage : MetadataMessage {
        
        private string[] typeNamesField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] TypeNames {
            get {
                return this.typeNamesField;
            }
            set {
                this.typeNamesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DescribeEntitiesResult : Result {
        
        private EntityDescription[] entityDescriptionsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public EntityDescription[] EntityDescriptions {
            get {
                return this.entityDescriptionsField;
            }
            set {
                this.entityDescriptionsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class QueryResult : Result {
        
        private Entity[] entitiesField;
        
        private Paging pagingField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Entity[] Entities {
            get {
                return this.entitiesField;
            }
            set {
                this.entitiesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Paging Paging {
            get {
                return this.pagingField;
            }
            set {
                this.pagingField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CountQueryResult : Result {
        
        private long countField;
        
        public long Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RelationDescription {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class PossibleLinkDescription {
        
        private string fromEntityField;
        
        private string fromFieldField;
        
        private string toEntityField;
        
        private string toFieldField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FromEntity {
            get {
                return this.fromEntityField;
            }
            set {
                this.fromEntityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FromField {
            get {
                return this.fromFieldField;
            }
            set {
                this.fromFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ToEntity {
            get {
                return this.toEntityField;
            }
            set {
                this.toEntityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ToField {
            get {
                return this.toFieldField;
            }
            set {
                this.toFieldField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public enum Operator {
        
        Equal,
        
        NotEqual,
        
        LessThan,
        
        GreaterThan,
        
        LessThanOrEqual,
        
        GreaterThanOrEqual,
        
        BeginsWith,
        
        EndsWith,
        
        Contains,
        
        DoesNotContain,
        
        In,
        
        Like
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public enum Order {
        
        Ascending,
        
        Descending
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public enum Permissions {
        
        None,
        
        Read,
        
        Write
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public enum Day {
        
        Sunday,
        
        Monday,
        
        Tuesday,
        
        Wednesday,
        
        Thursday,
        
        Friday,
        
        Saturday
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public enum SpecialFloatFormat {
        
        Default,
        
        String
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public enum DurationUnit {
        
        Minutes = 5,
        
        Hours = 1,
        
        Days = 2,
        
        Weeks = 3,
        
        Months = 4
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BCS.API.BusinessLogic.Messages.Repor" +
        "ts")]
    public enum ChartType {
        
        Pie,
        
        Bar,
        
        Line
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BCS.API.BusinessLogic.Messages.Repor" +
        "ts")]
    public enum CountType {
        
        Count,
        
        Sum
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.datacontract.org/2004/07/BCS.API.BusinessLogic.Messages.Repor" +
        "ts")]
    public enum HighChartType {
        
        Default,
        
        Stacked
    }
    
    // Types the service knows that the add-in never sends or reads.
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ReportDefinitionsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetReportDefinitionResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class BaseChartDataResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class PieChartDataResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class BarChartDataResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class LineChartDataResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class MissingTimesheetsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class AutomationResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DownloadResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetUploadUrlResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DescribeEntityRelationsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetSystemSettingsValuesResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DescribeMetadataResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetMultipleTodayInfoResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ResourceManagementQueryResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetWorkItemResourcesResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetTemplateDescriptionsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RepliesQueryResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class FeedQueryResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GroupsQueryResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CreateDiscussionMessageResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class TransactionResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class TrackingInfoResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RetrieveMultipleResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CreateResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetWidgetUrlResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetApplicationStatusResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GenerateUniqueIdsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ForgotPasswordResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ObjectDefaultsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetAutocompleteItemsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RelationResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class TimesheetsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetInternalIdResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetCasbDataResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetCalendarExceptionsResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ExecuteCustomActionResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetTodayInfoResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetSessionInfoExtendedResult : Result {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class BaseChartDataMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetPieChartDataMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetBarChartDataMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetLineChartDataMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class UploadMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DownloadMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetUploadUrlMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class UpdateImageMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DescribeMetadataMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetMultipleTodayInfoMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetTodayInfoMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class SearchQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ResourceManagementQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetWorkItemResourcesMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetTemplateDescriptionsMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class BuiltInQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class TodayQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class FindCustomerQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class FindUserQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DocumentsQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class WorkItemsByFileNameQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ProjectIssuesQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class MyWorkItemsQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class WorkItemsQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CommentsQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class WorkItemRecursiveQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class QueryByExample : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CZQLQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RelationQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class AggregateQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GroupsQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class BaseFeedQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RepliesQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class NewsFeedQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class EntityFeedQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetReportDefinitionMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CrossOrgEntityQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class IssuesQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class TimesheetViewQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class TimesheetQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ExpenseQuery : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class TransactionMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class SendEMailMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class RetrieveMultipleMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DeleteMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class LifecycleMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class InstallApplicationMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetWidgetUrlMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetApplicationStatusMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GenerateUniqueIdsMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetEntitiesWidgetUrlMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetCasbDataMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetCalendarExceptionsMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ExecuteCustomActionMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class SingleEntityBaseMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class UpdateMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CreateMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CreateDiscussionMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CreateFromTemplateMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class CreateAndRetrieveMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class ChangeStateMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class DescribeEntityRelationsMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class SetSystemSettingsValuesMessage : BaseMessage {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class GetSystemSettingsValuesMessage : BaseMessage {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3062.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="BasicHttpBinding_ICytetia", Namespace="http://cytetia.com/api")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Result))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseMessage))]
    public partial class Cytetia : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private SessionHeader sessionField;
        
        public Cytetia() {
            this.Url = global::Excel4Cytetia.Properties.Settings.Default.Excel4Cytetia_CytetiaSvc_Cytetia;
        }
        
        public SessionHeader Session {
            get {
                return this.sessionField;
            }
            set {
                this.sessionField = value;
            }
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("Session", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cytetia.com/api/ICytetia/Login", RequestNamespace="http://cytetia.com/api", ResponseNamespace="http://cytetia.com/api", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public LoginResult Login([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] LoginOptions options) {
            object[] results = this.Invoke("Login", new object[] {
                        userName,
                        password,
                        options});
            return ((LoginResult)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("Session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cytetia.com/api/ICytetia/Logout", RequestNamespace="http://cytetia.com/api", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped, OneWay=true)]
        public void Logout() {
            this.Invoke("Logout", new object[0]);
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("Session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cytetia.com/api/ICytetia/Metadata", RequestNamespace="http://cytetia.com/api", ResponseNamespace="http://cytetia.com/api", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Result Metadata([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] MetadataMessage request) {
            object[] results = this.Invoke("Metadata", new object[] {
                        request});
            return ((Result)(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("Session")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cytetia.com/api/ICytetia/Execute", RequestNamespace="http://cytetia.com/api", ResponseNamespace="http://cytetia.com/api", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public Result[] Execute([System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] BaseMessage[] request) {
            object[] results = this.Invoke("Execute", new object[] {
                        request});
            return ((Result[])(results[0]));
        }
        
        [System.Web.Services.Protocols.SoapHeaderAttribute("Session", Direction=System.Web.Services.Protocols.SoapHeaderDirection.InOut)]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://cytetia.com/api/ICytetia/GetServerDefinition", RequestNamespace="http://cytetia.com/api", ResponseNamespace="http://cytetia.com/api", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public GetServerDefinitionResult GetServerDefinition([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string userName, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string password, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] LoginOptions options) {
            object[] results = this.Invoke("GetServerDefinition", new object[] {
                        userName,
                        password,
                        options});
            return ((GetServerDefinitionResult)(results[0]));
        }
    }
}
