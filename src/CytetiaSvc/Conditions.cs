using System;
using System.Xml.Serialization;
using Excel4Cytetia.Logic;
using Newtonsoft.Json;

namespace Excel4Cytetia.CytetiaSvc
{
    /// <summary>
    /// A condition as the query editor sees it: one field, one operator, and a way to turn it into
    /// the service's Compare/And/Or tree.
    /// </summary>
    public interface ICondition
    {
        string FieldName { get; }
        string FieldDisplayName { get; }
        string OperatorName { get; }
        bool IsSub();
        Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account);
        void SetLeftExpression(FieldExpression fe);
    }

    /// <summary>
    /// Base of the add-in's own conditions. They are kept in the saved query (JSON) and are
    /// translated to Compare trees before a query is sent, so they never go on the wire.
    /// </summary>
    public abstract class FieldCondition : Condition, ICondition
    {
        private string operatorName;

        public FieldExpression LeftExpression { get; set; }

        public virtual string OperatorName
        {
            get { return operatorName; }
            set { operatorName = value; }
        }

        [XmlIgnore]
        [JsonIgnore]
        public string FieldName
        {
            get { return LeftExpression.FieldName; }
        }

        [XmlIgnore]
        [JsonIgnore]
        public string FieldDisplayName
        {
            get { return LeftExpression.fieldDisplayName; }
        }

        /// <summary>
        /// Sub-conditions use dotted field names ("Project.Name").
        /// </summary>
        public bool IsSub()
        {
            return FieldName.Contains(".");
        }

        public abstract Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account);

        public void SetLeftExpression(FieldExpression fe)
        {
            LeftExpression = fe;
        }
    }

    /// <summary>
    /// Is Null / Is Not Null. OperatorName holds the spaced text ("Is Null", "Is Not Null").
    /// </summary>
    public class NullCondition : FieldCondition
    {
        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            return new Compare()
            {
                LeftExpression = LeftExpression,
                Operator = ExtraOperators.Is_Not_Null.Equal(OperatorName) ? Operator.NotEqual : Operator.Equal,
                RightExpression = new ConstantExpression() { Value = null }
            };
        }

        public override string ToString()
        {
            return String.Format("{0} {1}", LeftExpression.ToString(), OperatorName.Spacify());
        }
    }

    /// <summary>
    /// Blank / Non Blank of a lookup. OperatorName holds the operator text ("Blank", "Non Blank");
    /// the service sees an Equal or NotEqual against null.
    /// </summary>
    public class BlankCondition : FieldCondition
    {
        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            return new Compare()
            {
                LeftExpression = LeftExpression,
                Operator = ExtraOperators.Non_Blank.Equal(OperatorName) ? Operator.NotEqual : Operator.Equal,
                RightExpression = new ConstantExpression() { Value = null }
            };
        }

        public override string ToString()
        {
            return String.Format("{0} {1}", LeftExpression.ToString(), OperatorName.Spacify());
        }
    }

    public partial class Condition
    {
        [XmlIgnore]
        public bool ShowInRuntime { get; set; }

        /// <summary>
        /// The In-query a sub-field condition was translated to when it was added; it tells later
        /// translations which referenced entities the dotted path went through.
        /// </summary>
        [XmlIgnore]
        [JsonProperty]
        public Condition TranslatedHopCondition { get; private set; }

        public void SetTranslation(Condition translation)
        {
            TranslatedHopCondition = translation;
        }
    }

    public partial class Compare : ICondition
    {
        [XmlIgnore]
        [JsonIgnore]
        public string FieldName
        {
            get
            {
                FieldExpression fe = LeftExpression as FieldExpression;
                return fe != null ? fe.FieldName : null;
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        public string FieldDisplayName
        {
            get
            {
                FieldExpression fe = LeftExpression as FieldExpression;
                return fe != null ? fe.fieldDisplayName : null;
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        public string OperatorName
        {
            get { return Operator.ToString(); }
        }

        public bool IsSub()
        {
            return FieldName != null && FieldName.Contains(".");
        }

        /// <summary>
        /// A Compare is already what the service takes. A copy is returned, because translating a
        /// sub-field condition replaces the left expression of the result and nests the result
        /// in the condition's own translation.
        /// </summary>
        public Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            Compare copy = (Compare)MemberwiseClone();
            copy.SetTranslation(null);
            return copy;
        }

        public void SetLeftExpression(FieldExpression fe)
        {
            LeftExpression = fe;
        }

        public override string ToString()
        {
            ConstantExpression constant = RightExpression as ConstantExpression;
            return String.Format("{0} {1} {2}", LeftExpression, Operator.ToString().Spacify(), constant != null ? constant.Value : RightExpression);
        }
    }

    public partial class FieldExpression
    {
        [XmlIgnore]
        public string fieldDisplayName;

        /// <summary>
        /// For a lookup that can point to several entities: the one the condition was made for.
        /// </summary>
        [XmlIgnore]
        public string referencedEntity;

        public override string ToString()
        {
            return String.IsNullOrEmpty(fieldDisplayName) ? FieldName : fieldDisplayName;
        }
    }

    public partial class EntityId
    {
        [XmlIgnore]
        public string DisplayName { get; set; }
    }

    public interface IQueryWithFields
    {
        string TypeName { get; }
        string[] Fields { get; set; }
        Condition Where { get; }
    }

    public partial class EntityQuery : IQueryWithFields
    {
    }

    public partial class RecursiveQuery : IQueryWithFields
    {
    }

    public enum QueryScenario
    {
        Executing_Query,
        Check_Hop_Condition,
        Count,
        Condition_Changed
    }

    /// <summary>
    /// Operators the service does not have; the names are shown spaced.
    /// </summary>
    public enum ExtraOperators
    {
        Is_Null,
        Is_Not_Null,
        Me,
        Not_Me,
        Blank,
        Non_Blank,
        One_Of,
        Not_One_Of
    }

    /// <summary>
    /// Named date ranges, listed in value order. A range added later takes a value above 1000 so
    /// that it lists right after the range whose value is its value divided by 1000
    /// (Previous_6_Months = 8001 follows Last_Month = 8).
    /// </summary>
    public enum DateRanges
    {
        Today = 1,
        Yesterday = 2,
        Tomorrow = 3,
        This_Week = 4,
        Last_Week = 5,
        Next_Week = 6,
        This_Month = 7,
        Last_Month = 8,
        Next_Month = 9,
        Current_And_Previous_Month = 10,
        Current_And_Next_Month = 11,
        Current_CQ = 12,
        Previous_CQ = 13,
        Next_CQ = 14,
        Current_And_Previous_CQ = 15,
        Current_And_Next_CQ = 16,
        Current_CY = 17,
        Previous_CY = 18,
        Next_CY = 19,
        Current_And_Previous_CY = 20,
        Current_And_Next_CY = 21,
        Last_7_Days = 22,
        Last_30_days = 23,
        Next_7_Days = 24,
        Next_30_days = 25,

        Previous_6_Months = 8001,
        Next_6_Months = 9001,
        Current_And_Next_3_CQ = 16001,
        Previous_2_CY = 18001,
        Two_CY_Ago = 18002,
        Current_And_Previous_2_CY = 20001,
        Last_60_Days = 23001,
        Last_90_Days = 23002,
        Last_120_Days = 23003,
        Next_60_Days = 25001,
        Next_90_Days = 25002,
        Next_120_Days = 25003
    }

    public enum CustomDateUnits
    {
        Days,
        Weeks,
        Months,
        Years
    }

    /// <summary>
    /// What a custom date counts from; Fixed_Date uses the picked date as it is.
    /// </summary>
    public enum CustomDateReferences
    {
        Today,
        Start_Of_Week,
        Start_Of_Month,
        Start_Of_Quarter,
        Start_Of_Year,
        Fixed_Date
    }

    /// <summary>
    /// The field type names the service uses (FieldTypeConsts).
    /// </summary>
    public enum FieldType
    {
        Boolean,
        String,
        Integer,
        Long,
        Double,
        DateTime,
        Date,
        Entity,
        Duration,
        Money,
        MultiPickList,
        Binary
    }

    /// <summary>
    /// A date given as a count of units from a reference (Today, start of month...), or a fixed
    /// date.
    /// </summary>
    public class CustomDate
    {
        public CustomDateUnits Unit { get; set; }
        public CustomDateReferences From { get; set; }
        public int Count { get; set; }
        public DateTime FixedDate { get; set; }

        public DateTime Value(LoginComponent account)
        {
            return Utils.CalculateCustomDate(Count, Unit, From, FixedDate, account);
        }

        public override string ToString()
        {
            if (From == CustomDateReferences.Fixed_Date)
                return String.Format("{0:d}", FixedDate);
            if (Count == 0)
                return From.ToString().Spacify();
            return String.Format("{0} {1} {2} {3}", Math.Abs(Count), Unit, Count > 0 ? "after" : "before", From.ToString().Spacify());
        }
    }
}
