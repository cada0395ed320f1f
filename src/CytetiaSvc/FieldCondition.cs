/*
 * Turns field filters into query condition trees for the service. Each class overrides
 * GetCytetiaCondition to build Compare nodes from its LeftExpression, an operator and a constant
 * right side. Where one comparison cannot express the test, it joins two of them under And or Or.
 * The date classes compare "yyyy-MM-dd" strings when DateOnly is set; otherwise they pass times
 * through ToQueryTime with the useOrgTimezone flag and the account. ToString gives a readable form
 * of each filter.
 */
using System;
using Excel4Cytetia.Logic;

namespace Excel4Cytetia.CytetiaSvc
{
    /// <summary>
    /// Compares a field against the signed-in user rather than against a value stored with the
    /// filter.
    /// </summary>
    public class CurrentUserCondition : FieldCondition
    {
        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            // The right side is an entity reference of type "User" built from the account's
            // UserID, so the same filter resolves to whoever is logged in when the query is built.
            EntityId person = new EntityId() { TypeName = "User", Value = account.UserID };
            // Enum.Parse maps OperatorName to an Operator member by name. A name matching no
            // member throws ArgumentException, and a null name throws ArgumentNullException.
            Compare compareItem = new Compare()
            {
                LeftExpression = this.LeftExpression,
                Operator = (Operator)Enum.Parse(typeof(Operator), this.OperatorName),
                RightExpression = new ConstantExpression() { Value = person }
            };
            return compareItem;
        }
        public override string ToString()
        {
            // The user appears as the word Me instead of an ID.
            return String.Format("{0} {1} Me", LeftExpression.ToString(), this.OperatorName.Spacify());
        }

    }

    /// <summary>
    /// An inclusive range test with OperatorName fixed to "Between".
    /// </summary>
    public class DateBetweenCondition : FieldCondition
    {
        public DateTime UpperBound { get; set; }
        public DateTime LowerBound { get; set; }
        public bool DateOnly { get; set; }
        public override string OperatorName
        {
            get
            {
                return "Between";
            }
        }
        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            Compare compareBegin;
            Compare compareEnd;
            // Both bounds are inclusive, so a value exactly equal to LowerBound or UpperBound
            // matches.
            if (!DateOnly)
            {
                compareBegin = new Compare
                {
                    LeftExpression = LeftExpression,
                    Operator = Operator.GreaterThanOrEqual,
                    RightExpression = new ConstantExpression() { Value = LowerBound.ToQueryTime(useOrgTimezone, account) }
                };
                compareEnd = new Compare
                {
                    LeftExpression = LeftExpression,
                    Operator = Operator.LessThanOrEqual,
                    RightExpression = new ConstantExpression() { Value = UpperBound.ToQueryTime(useOrgTimezone, account) }
                };
            }
            else
            {
                // Date-only bounds are sent as "yyyy-MM-dd" strings, so any time of day on a
                // bound's date formats to the same text.
                compareBegin = new Compare
                {
                    LeftExpression = LeftExpression,
                    Operator = Operator.GreaterThanOrEqual,
                    RightExpression = new ConstantExpression { Value = LowerBound.ToString("yyyy-MM-dd") }
                };
                compareEnd = new Compare
                {
                    LeftExpression = LeftExpression,
                    Operator = Operator.LessThanOrEqual,
                    RightExpression = new ConstantExpression() { Value = UpperBound.ToString("yyyy-MM-dd") }
                };
            }

            // Both comparisons must hold. Nothing checks that LowerBound is not after UpperBound,
            // so reversed bounds give an And that no single value can satisfy.
            And andItem = new And()
            {
                Conditions = new Condition[] { compareBegin, compareEnd }
            };
            return andItem;
        }
        public override string ToString()
        {
            // Full date-times are shown when DateOnly is false, and the short date pattern "d" is
            // used when it is true.
            return !DateOnly ?
                String.Format("{0} between {1} and {2}", LeftExpression.ToString(), this.LowerBound, this.UpperBound) :
                String.Format("{0} between {1:d} and {2:d}", LeftExpression.ToString(), this.LowerBound, this.UpperBound);
        }
    }

    /// <summary>
    /// Adds no members, so it behaves exactly like DateBetweenCondition.
    /// </summary>
    public class BetweenCondition : DateBetweenCondition
    {
    }

    /// <summary>
    /// Holds the single date and the DateOnly flag shared by the equal and not-equal date filters.
    /// </summary>
    public abstract class DateConditionBase : FieldCondition
    {
        public DateTime TheDate { get; set; }
        public bool DateOnly { get; set; }
    }
    public class DateNotEqualCondition : DateConditionBase
    {
        public override string OperatorName
        {
            get
            {
                return "NotEqual";
            }
        }
        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            // In date-only mode a single NotEqual on the formatted day string is enough.
            if (DateOnly)
            {
                Compare compareItem = new Compare()
                {
                    LeftExpression = this.LeftExpression,
                    Operator = Operator.NotEqual,
                    RightExpression = new ConstantExpression { Value = this.TheDate.ToString("yyyy-MM-dd") }
                };
                return compareItem;
            }
            else
            {
                // Otherwise, "not on that day" becomes "at or after StartOfDay of TheDate plus one
                // day, or before StartOfDay of TheDate". This is the complement of the span
                // DateEqualCondition uses.
                Compare greaterThanCompare = new Compare()
                {
                    LeftExpression = this.LeftExpression,
                    Operator = Operator.GreaterThanOrEqual,
                    RightExpression = new ConstantExpression { Value = this.TheDate.AddDays(1).StartOfDay().ToQueryTime(useOrgTimezone, account) }
                };
                Compare lessThanCompare = new Compare()
                {
                    LeftExpression = this.LeftExpression,
                    Operator = Operator.LessThan,
                    RightExpression = new ConstantExpression { Value = this.TheDate.StartOfDay().ToQueryTime(useOrgTimezone, account) }
                };

                // Or is needed because a matching value lies on only one side of the excluded
                // span.
                Or orComb = new Or()
                {
                    Conditions = new Condition[] { greaterThanCompare, lessThanCompare }
                };
                return orComb;
            }
        }
        public override string ToString()
        {
            // Always uses the short date pattern, even when DateOnly is false, because the filter
            // covers a whole day span.
            return String.Format("{0} Not Equals {1:d}", LeftExpression.ToString(), this.TheDate);
        }
    }

    public class DateEqualCondition : DateConditionBase
    {
        public override string OperatorName
        {
            get
            {
                return "Equal";
            }
        }
        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            // In date-only mode a single Equal on the "yyyy-MM-dd" string matches the day.
            if (DateOnly)
            {
                Compare compareItem = new Compare()
                {
                    LeftExpression = this.LeftExpression,
                    Operator = Operator.Equal,
                    RightExpression = new ConstantExpression { Value = this.TheDate.ToString("yyyy-MM-dd") }
                };
                return compareItem;
            }
            else
            {
                // Otherwise the day is a half-open span: values at or after StartOfDay of TheDate
                // and strictly before StartOfDay of TheDate plus one day. The next day's start
                // point therefore does not match.
                Compare greaterThanCompare = new Compare()
                {
                    LeftExpression = this.LeftExpression,
                    Operator = Operator.GreaterThanOrEqual,
                    RightExpression = new ConstantExpression { Value = this.TheDate.StartOfDay().ToQueryTime(useOrgTimezone, account) }
                };
                Compare lessThanCompare = new Compare()
                {
                    LeftExpression = this.LeftExpression,
                    Operator = Operator.LessThan,
                    RightExpression = new ConstantExpression { Value = this.TheDate.AddDays(1).StartOfDay().ToQueryTime(useOrgTimezone, account) }
                };

                // Both bounds must hold, so And is used here, where the not-equal form uses Or.
                And andComb = new And()
                {
                    Conditions = new Condition[] { greaterThanCompare, lessThanCompare }
                };
                return andComb;
            }
        }
        public override string ToString()
        {
            return String.Format("{0} Equals {1:d}", LeftExpression.ToString(), this.TheDate);
        }
    }
}
