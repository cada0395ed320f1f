namespace Excel4Cytetia.CytetiaSvc {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityFieldDescription))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class FieldDescription {
        
        public string BaseEntity;
        
        public string RootBaseEntity;
        
        private string[] flagsField;
        
        private int maxLengthField;
        
        private bool maxLengthFieldSpecified;
        
        private string nameField;
        
        private string typeField;
        
        private bool calculatedField;
        
        private bool createOnlyField;
        
        private bool customField;
        
        private object defaultValueField;
        
        private bool internalField;
        
        private string labelField;
        
        private bool nullableField;
        
        private string presentationTypeField;
        
        private bool systemField;
        
        private bool updateableField;
        
        private bool visibleField;
        
        private int decimalPlacesField;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PresentationTypeSpecified {
            get {
                return !string.IsNullOrEmpty(this.PresentationType);
            }
        }
        
        public virtual string GetDataType() {
            return this.Type.ToString();
        }
        
        public override string ToString() {
            return string.Format("{0} ({1})", this.FullName, this.GetDataType());
        }
        
        public virtual FieldDescription Duplicate() {
            return ExtensionMethods.FromJson<FieldDescription>(ExtensionMethods.ToJson(this));
        }
        
        string _FullName;
        public string FullName {
            get { return this._FullName ?? this.Label; }
            set { this._FullName = value; }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] Flags {
            get {
                return this.flagsField;
            }
            set {
                this.flagsField = value;
            }
        }
        
        public int MaxLength {
            get {
                return this.maxLengthField;
            }
            set {
                this.maxLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxLengthSpecified {
            get {
                return this.maxLengthFieldSpecified;
            }
            set {
                this.maxLengthFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        public bool Calculated {
            get {
                return this.calculatedField;
            }
            set {
                this.calculatedField = value;
            }
        }
        
        public bool CreateOnly {
            get {
                return this.createOnlyField;
            }
            set {
                this.createOnlyField = value;
            }
        }
        
        public bool Custom {
            get {
                return this.customField;
            }
            set {
                this.customField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public object DefaultValue {
            get {
                return this.defaultValueField;
            }
            set {
                this.defaultValueField = value;
            }
        }
        
        public bool Internal {
            get {
                return this.internalField;
            }
            set {
                this.internalField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public bool Nullable {
            get {
                return this.nullableField;
            }
            set {
                this.nullableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PresentationType {
            get {
                return this.presentationTypeField;
            }
            set {
                this.presentationTypeField = value;
            }
        }
        
        public bool System {
            get {
                return this.systemField;
            }
            set {
                this.systemField = value;
            }
        }
        
        public bool Updateable {
            get {
                return this.updateableField;
            }
            set {
                this.updateableField = value;
            }
        }
        
        public bool Visible {
            get {
                return this.visibleField;
            }
            set {
                this.visibleField = value;
            }
        }
        
        public int DecimalPlaces {
            get {
                return this.decimalPlacesField;
            }
            set {
                this.decimalPlacesField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class EntityFieldDescription : FieldDescription {
        
        private string[] referencedEntitiesField;
        
        public override string GetDataType() {
            return String.Join(",", this.ReferencedEntities);
        }
        
        public override FieldDescription Duplicate() {
            return ExtensionMethods.FromJson<EntityFieldDescription>(ExtensionMethods.ToJson(this));
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] ReferencedEntities {
            get {
                return this.referencedEntitiesField;
            }
            set {
                this.referencedEntitiesField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PickupEntityDescription))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LinkEntityDescription))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class EntityDescription {
        
        public string accountId;
        
        private Dictionary<string, FieldDescription> _allFields;
        
        private FieldDescription[] _allFieldsArray;
        
        private FieldDescription[] fieldsField;
        
        private string typeNameField;
        
        private string[] validStatesField;
        
        private string labelField;
        
        private string labelPluralField;
        
        private string parentEntityField;
        
        private string displayFieldField;
        
        private RelationDescription[] relationsField;
        
        public Excel4Cytetia.Logic.LoginComponent Account {
            get {
                return Excel4Cytetia.Logic.CytetiaAccounts.GetAccountOrDefault(this.accountId).account;
            }
        }
        
        public override string ToString() {
            return this.TypeName;
        }
        
        public FieldDescription[] AllFields {
            get {
                if (_allFieldsArray == null) {
                    _allFields = new Dictionary<string, FieldDescription>();
                    
                    foreach (var field in this.Fields) {
                        _allFields.Add(field.Name, field);
                    }
                    
                    var subEntities = this.Account.QueryObject.GetSubEntities(this.TypeName);
                    if (subEntities != null) {
                        foreach (var subEntity in subEntities) {
                            var subEntityDescription = this.Account.QueryObject.GetEntityDescription(subEntity);
                            foreach (var field in subEntityDescription.AllFields) {
                                // Skip the "DisplayName" field of User
                                if (subEntity == "User" && field.Name == "DisplayName") continue;
                                
                                if (!_allFields.Keys.Contains(field.Name)) {
                                    var copiedField = field.Duplicate();
                                    
                                    // If the label has no parentheses yet, add the subentity's label in parentheses
                                    if (!field.Label.Contains('(')) {
                                        copiedField.Label = field.Label + " (" + subEntityDescription.Label + ")";
                                    }
                                    
                                    _allFields.Add(copiedField.Name, copiedField);
                                }
                            }
                        }
                    }
                    
                    _allFieldsArray = _allFields.Values.ToArray();
                }
                
                return _allFieldsArray;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public FieldDescription[] Fields {
            get {
                return this.fieldsField;
            }
            set {
                this.fieldsField = value;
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
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] ValidStates {
            get {
                return this.validStatesField;
            }
            set {
                this.validStatesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelPlural {
            get {
                return this.labelPluralField;
            }
            set {
                this.labelPluralField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ParentEntity {
            get {
                return this.parentEntityField;
            }
            set {
                this.parentEntityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DisplayField {
            get {
                return this.displayFieldField;
            }
            set {
                this.displayFieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public RelationDescription[] Relations {
            get {
                return this.relationsField;
            }
            set {
                this.relationsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class LinkEntityDescription : EntityDescription {
        
        private PossibleLinkDescription[] possibleLinksField;
        
        public override string ToString() {
            return this.TypeName + " (Link)";
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public PossibleLinkDescription[] PossibleLinks {
            get {
                return this.possibleLinksField;
            }
            set {
                this.possibleLinksField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class PickupEntityDescription : EntityDescription {
        
        private bool customizableField;
        
        private bool customizableFieldSpecified;
        
        private PickupDescription[] pickupsField;
        
        public override string ToString() {
            return this.TypeName + " (Pickup)";
        }
        
        public bool Customizable {
            get {
                return this.customizableField;
            }
            set {
                this.customizableField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CustomizableSpecified {
            get {
                return this.customizableFieldSpecified;
            }
            set {
                this.customizableFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public PickupDescription[] Pickups {
            get {
                return this.pickupsField;
            }
            set {
                this.pickupsField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class PickupDescription {
        
        private string colorField;
        
        private string descriptionField;
        
        private string displayValueField;
        
        private string imageUrlField;
        
        private string valueField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DisplayValue {
            get {
                return this.displayValueField;
            }
            set {
                this.displayValueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ImageUrl {
            get {
                return this.imageUrlField;
            }
            set {
                this.imageUrlField = value;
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
        
        public override string ToString() {
            return this.Value + " (" + this.Description + ")";
        }
    }
        
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReportDefinitionsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetReportDefinitionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseChartDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PieChartDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BarChartDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LineChartDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MissingTimesheetsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AutomationResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DownloadResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUploadUrlResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescribeEntityRelationsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSystemSettingsValuesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescribeEntitiesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListEntitiesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescribeMetadataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMultipleTodayInfoResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceManagementQueryResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWorkItemResourcesResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CountQueryResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTemplateDescriptionsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RepliesQueryResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedQueryResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupsQueryResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateDiscussionMessageResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TrackingInfoResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RetrieveMultipleResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWidgetUrlResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCalendarInfoResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetApplicationStatusResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GenerateUniqueIdsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ForgotPasswordResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ObjectDefaultsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetAutocompleteItemsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TimesheetsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetInternalIdResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCasbDataResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCalendarExceptionsResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExecuteCustomActionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AppLoginResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetServerDefinitionResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTodayInfoResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RetrieveResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LoginResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSessionInfoResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSessionInfoExtendedResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExtendedLoginResult))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class Result {
        
        private Error errorField;
        
        private bool successField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public Error Error {
            get {
                return this.errorField;
            }
            set {
                this.errorField = value;
            }
        }
        
        public bool Success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
            }
        }
        
        public override string ToString() {
            string name = this.GetType().Name;
            if (this.Success) {
                return name + ": OK";
            }
            else {
                if (this.Error != null) {
                    return name + ": Failed, " + this.Error.Message;
                }
                else {
                    return name + ": Failed";
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3062.0")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseChartDataMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetPieChartDataMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetBarChartDataMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetLineChartDataMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UploadMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DownloadMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetUploadUrlMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateImageMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescribeMetadataMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetMultipleTodayInfoMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTodayInfoMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SearchQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ResourceManagementQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWorkItemResourcesMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CountQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetTemplateDescriptionsMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Query))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BuiltInQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TodayQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindCustomerQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FindUserQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DocumentsQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkItemsByFileNameQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ProjectIssuesQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MyWorkItemsQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkItemsQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CommentsQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RecursiveQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WorkItemRecursiveQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(QueryByExample))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CZQLQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RelationQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AggregateQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GroupsQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseFeedQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RepliesQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NewsFeedQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityFeedQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EntityQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetReportDefinitionMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CrossOrgEntityQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IssuesQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TimesheetViewQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TimesheetQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExpenseQuery))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TransactionMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SendEMailMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RetrieveMultipleMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RetrieveMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeleteMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LifecycleMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InstallApplicationMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetWidgetUrlMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSessionInfoMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCalendarInfoMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetApplicationStatusMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GenerateUniqueIdsMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetEntitiesWidgetUrlMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCasbDataMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetCalendarExceptionsMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ExecuteCustomActionMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SingleEntityBaseMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(UpdateMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateDiscussionMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateFromTemplateMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CreateAndRetrieveMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangeStateMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AppLoginMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MetadataMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescribeEntityRelationsMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SetSystemSettingsValuesMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GetSystemSettingsValuesMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DescribeEntitiesMessage))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ListEntitiesMessage))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://cytetia.com/api")]
    public partial class BaseMessage {
        
        private SpecialFloatFormat specialFloatFormatField;
        
        private bool specialFloatFormatFieldSpecified;
        
        private EntityId[] targetOrganizationIdsField;
        
        public SpecialFloatFormat SpecialFloatFormat {
            get {
                return this.specialFloatFormatField;
            }
            set {
                this.specialFloatFormatField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpecialFloatFormatSpecified {
            get {
                return this.specialFloatFormatFieldSpecified;
            }
            set {
                this.specialFloatFormatFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public EntityId[] TargetOrganizationIds {
            get {
                return this.targetOrganizationIdsField;
            }
            set {
                this.targetOrganizationIdsField = value;
            }
        }
        
        public override string ToString() {
            return this.GetType().Name;
        }
    }
}
