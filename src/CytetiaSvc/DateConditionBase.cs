/*
 * Turns filter choices on a field into Cytetia query conditions and readable labels. Each class
 * derives from FieldCondition or DateConditionBase, and its GetCytetiaCondition builds a tree of
 * Compare nodes joined by And or Or, with the field's LeftExpression on the left and a
 * ConstantExpression on the right. Date values go out either as yyyy-MM-dd strings when DateOnly
 * is set, or as the result of ToQueryTime, which receives useOrgTimezone and the account.
 * DateRangeCondition.GetBounds maps a named relative range to first and last included days from
 * the local clock and the account's week start. The range conditions then pass the upper day
 * through Utils.EndOfDay in time mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Excel4Cytetia.Controls.Ribbons;
using Excel4Cytetia.Logic;

namespace Excel4Cytetia.CytetiaSvc
{
    /// <summary>
    /// Compares the field with a single date using the chosen Operator; LeftExpression, DateOnly
    /// and TheDate come from the base class.
    /// </summary>
    public class DateCondition : DateConditionBase
    {
        public Operator Operator { get; set; }
        /// <summary>
        /// The enum member name serves as the operator label.
        /// </summary>
        public override string OperatorName { get { return Operator.ToString(); } }

        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            // With DateOnly the date is sent as a yyyy-MM-dd string, so its time of day is
            // dropped; otherwise ToQueryTime supplies the value. The cast to object gives both
            // branches of the conditional a common type.
            return new Compare()
            {
                LeftExpression = LeftExpression,
                Operator = this.Operator,
                RightExpression = new ConstantExpression()
                {
                    Value = DateOnly ? TheDate.ToString("yyyy-MM-dd") : ((object)TheDate.ToQueryTime(useOrgTimezone, account))
                }
            };
        }

        public override string ToString()
        {
            // The {2:d} format prints the date in the current culture's short date pattern, with
            // no time part.
            return string.Format("{0} {1} {2:d}", LeftExpression.ToString(), Operator.ToString(), TheDate);
        }
    }

    /// <summary>
    /// Matches a multi-select pick-list field against several ids in one In comparison instead of
    /// one comparison per id.
    /// </summary>
    public class MultiPickListOneOfCondition : FieldCondition
    {
        /// <summary>
        /// The ids to match; all of them are sent under the type name of the first one.
        /// </summary>
        public List<EntityId> Idies;

        public override string OperatorName
        {
            get { return "One Of"; }
        }

        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            // Packs the ids into one EntityId, so values a and b become the single value a;b. An
            // empty list makes Idies[0] throw ArgumentOutOfRangeException, so at least one id is
            // required.
            EntityId joinedIds = new EntityId()
            {
                TypeName = Idies[0].TypeName,
                Value = string.Join(";", Idies.Select(id => id.Value).ToArray())
            };
            return new Compare()
            {
                LeftExpression = LeftExpression,
                Operator = Operator.In,
                RightExpression = new ConstantExpression()
                {
                    Value = joinedIds
                }
            };
        }

        public override string ToString()
        {
            // Shows display names rather than ids, comma separated and passed through
            // TrimToLength(60) to keep the label short.
            return string.Format("{0} {1} {2}", LeftExpression.ToString(), OperatorName, string.Join(", ", Idies.Select(i => i.DisplayName).ToArray()).TrimToLength(60));
        }
    }

    /// <summary>
    /// Matches a single-value field against a set of ids, or, with Inverse set, against none of
    /// them.
    /// </summary>
    public class OneOfCondition : FieldCondition
    {
        public List<EntityId> Idies;
        public bool Inverse { get; set; }
        public override string OperatorName
        {
            get { return (Inverse ? "Not " : "") + "One Of"; }
        }
        /// <summary>
        /// Builds one Compare per id. Plain mode joins Equal tests with Or, so any match passes;
        /// inverse mode joins NotEqual tests with And, so the value must differ from every id, e.g.
        /// ids x and y give field != x And field != y. An empty list yields an And or Or with no
        /// conditions.
        /// </summary>
        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            List<Condition> conditions = new List<Condition>();
            foreach (var id in Idies)
            {
                conditions.Add(new Compare()
                {
                    LeftExpression = LeftExpression,
                    Operator = Inverse ? Operator.NotEqual : Operator.Equal,
                    RightExpression = new ConstantExpression()
                    {
                        Value = id
                    }
                });
            }
            if (Inverse)
            {
                return new And()
                {
                    Conditions = conditions.ToArray()
                };
            }
            else
            {
                return new Or()
                {
                    Conditions = conditions.ToArray()
                };
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1} {2}", LeftExpression.ToString(), OperatorName, string.Join(", ", Idies.Select(i => i.DisplayName).ToArray()).TrimToLength(60));
        }
    }

    /// <summary>
    /// Filters a date field between two optional user-chosen dates, each resolved by calling
    /// Value(account) when the condition is built.
    /// </summary>
    public class CustomDateRangeCondition : FieldCondition
    {
        public CustomDate From { get; set; }
        public CustomDate To { get; set;}
        public bool DateOnly { get; set; }

        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            Compare c1 = null;
            // A set From becomes a >= test; in time mode its resolved value goes to ToQueryTime
            // without adjustment.
            if (From != null)
            {
                var date = DateOnly ? From.Value(account).ToString("yyyy-MM-dd") : ((object)From.Value(account).ToQueryTime(useOrgTimezone, account));

                c1 = new Compare()
                {
                    LeftExpression = LeftExpression,
                    Operator = Operator.GreaterThanOrEqual,
                    RightExpression = new ConstantExpression()
                    {
                        Value = date
                    }
                };
            }

            Compare c2 = null;
            if (To != null)
            {
                // In time mode the To value is passed through Utils.EndOfDay before conversion,
                // unlike the From value; in DateOnly mode the plain day string is used.
                var date = DateOnly ? To.Value(account).ToString("yyyy-MM-dd") : ((object)Utils.EndOfDay(To.Value(account)).ToQueryTime(useOrgTimezone, account));

                c2 = new Compare()
                {
                    LeftExpression = LeftExpression,
                    Operator = Operator.LessThanOrEqual,
                    RightExpression = new ConstantExpression()
                    {
                        Value = date
                    }
                };
            }

            // Both bounds are joined with And; with only one set, that Compare is returned alone,
            // and with neither set the method returns null.
            if (c1 != null && c2 != null)
            {
                return new And()
                {
                    Conditions = new Condition[] { c1, c2 }
                };
            }
            else if (c1 != null)
            {
                return c1;
            }
            else
            {
                return c2;
            }
        }

        /// <summary>
        /// The wording follows which bounds are set; the final branch calls To.ToString(), so it
        /// relies on To being set whenever From is null.
        /// </summary>
        public override string ToString()
        {
            if (From != null)
            {
                if (To != null)
                {
                    return LeftExpression.ToString() + " between " + From.ToString() + " and " + To.ToString();
                }
                else
                {
                    return LeftExpression.ToString() + " on or later than " + From.ToString();
                }
            }
            else
            {
                return LeftExpression.ToString() + " on or earlier than " + To.ToString();
            }
        }
    }

    /// <summary>
    /// Filters a date field to a named relative range such as This_Month, resolved against the
    /// current local date each time the condition is built.
    /// </summary>
    public class DateRangeCondition : FieldCondition
    {
        /// <summary>
        /// Each case sets a half-open interval from lowerBound up to but excluding upperBound,
        /// built from the anchors below; the final step then turns upperBound into the last
        /// included day. The anchors come from DateTime.Today, the local clock, whatever the
        /// organization's time zone.
        /// </summary>
        public static void GetBounds(DateRanges Range, out DateTime lowerBound, out DateTime upperBound, LoginComponent account)
        {                    
            // Subtracting Day-1 days lands on day 1 of the month: on day 17 this is AddDays(-16).
            DateTime firstDayOfThisMonth = DateTime.Today.AddDays(-DateTime.Today.Day + 1);
            DateTime firstDayOfThisYear = DateTime.Today.AddDays(-DateTime.Today.DayOfYear + 1);
            // Steps back (Month-1) % 3 months to the first month of the quarter: month 5 gives 4 %
            // 3 = 1, so month 4, while months 1, 4, 7 and 10 stay put.
            DateTime firstDayOfThisQuarter = firstDayOfThisMonth.AddMonths(-((firstDayOfThisMonth.Month - 1) % 3));
            // DayOfWeek numbers Sunday as 0, so this anchor is the Sunday on or before today.
            DateTime firstDayOfThisWeek = DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
            DateTime today = DateTime.Today;
            switch (Range)
            {
                case DateRanges.Last_Month:
                    lowerBound = firstDayOfThisMonth.AddMonths(-1);
                    upperBound = firstDayOfThisMonth;
                    break;
                case DateRanges.This_Month:
                    lowerBound = firstDayOfThisMonth;
                    upperBound = firstDayOfThisMonth.AddMonths(1);
                    break;
                case DateRanges.Next_Month:
                    lowerBound = firstDayOfThisMonth.AddMonths(1);
                    upperBound = firstDayOfThisMonth.AddMonths(2);
                    break;
                case DateRanges.Next_6_Months:
                    lowerBound = firstDayOfThisMonth.AddMonths(1);
                    upperBound = firstDayOfThisMonth.AddMonths(7);
                    break;
                case DateRanges.Previous_6_Months:
                    lowerBound = firstDayOfThisMonth.AddMonths(-6);
                    upperBound = firstDayOfThisMonth;
                    break;
                case DateRanges.Current_And_Previous_Month:
                    lowerBound = firstDayOfThisMonth.AddMonths(-1);
                    upperBound = firstDayOfThisMonth.AddMonths(1);
                    break;
                case DateRanges.Current_And_Next_Month:
                    lowerBound = firstDayOfThisMonth;
                    upperBound = firstDayOfThisMonth.AddMonths(2);
                    break;
                case DateRanges.Current_CY:
                    lowerBound = firstDayOfThisYear;
                    upperBound = firstDayOfThisYear.AddYears(1);
                    break;
                case DateRanges.Previous_CY:
                    lowerBound = firstDayOfThisYear.AddYears(-1);
                    upperBound = firstDayOfThisYear;
                    break;
                case DateRanges.Previous_2_CY:
                    lowerBound = firstDayOfThisYear.AddYears(-2);
                    upperBound = firstDayOfThisYear;
                    break;
                case DateRanges.Two_CY_Ago:
                    lowerBound = firstDayOfThisYear.AddYears(-2);
                    upperBound = firstDayOfThisYear.AddYears(-1);
                    break;
                case DateRanges.Next_CY:
                    lowerBound = firstDayOfThisYear.AddYears(1);
                    upperBound = firstDayOfThisYear.AddYears(2);
                    break;
                case DateRanges.Current_And_Previous_CY:
                    lowerBound = firstDayOfThisYear.AddYears(-1);
                    upperBound = firstDayOfThisYear.AddYears(1);
                    break;
                case DateRanges.Current_And_Previous_2_CY:
                    lowerBound = firstDayOfThisYear.AddYears(-2);
                    upperBound = firstDayOfThisYear.AddYears(1);
                    break;
                case DateRanges.Current_And_Next_CY:
                    lowerBound = firstDayOfThisYear;
                    upperBound = firstDayOfThisYear.AddYears(2);
                    break;
                case DateRanges.Current_CQ:
                    lowerBound = firstDayOfThisQuarter;
                    upperBound = firstDayOfThisQuarter.AddMonths(3);
                    break;
                case DateRanges.Previous_CQ:
                    lowerBound = firstDayOfThisQuarter.AddMonths(-3);
                    upperBound = firstDayOfThisQuarter;
                    break;
                case DateRanges.Next_CQ:
                    lowerBound = firstDayOfThisQuarter.AddMonths(3);
                    upperBound = firstDayOfThisQuarter.AddMonths(6);
                    break;
                case DateRanges.Current_And_Previous_CQ:
                    lowerBound = firstDayOfThisQuarter.AddMonths(-3);
                    upperBound = firstDayOfThisQuarter.AddMonths(3);
                    break;
                case DateRanges.Current_And_Next_3_CQ:
                    lowerBound = firstDayOfThisQuarter;
                    upperBound = firstDayOfThisQuarter.AddMonths(12);
                    break;
                case DateRanges.Current_And_Next_CQ:
                    lowerBound = firstDayOfThisQuarter;
                    upperBound = firstDayOfThisQuarter.AddMonths(6);
                    break;
                case DateRanges.Last_Week:
                case DateRanges.This_Week:
                case DateRanges.Next_Week:
                    // Starts -7, 0 or 7 days from the Sunday anchor, then adds the week start day,
                    // whose integer value the code treats as days after Sunday as in DayOfWeek.
                    // Example with weeks starting Monday (1) on a Wednesday: This_Week gives
                    // offset 1, so Monday up to the next Monday, which the final step turns into
                    // Sunday.
                    int relAdjust = (Range == DateRanges.Last_Week ? -7 : Range == DateRanges.This_Week ? 0 : 7);
                    relAdjust += (int)account.CalendarInfo.WeekStartsOn;
                    // Before the start day in the Sunday-based week (a Sunday when weeks start on
                    // Monday), today belongs to the week that started the week before.
                    if ((int)DateTime.Today.DayOfWeek < (int)account.CalendarInfo.WeekStartsOn)
                        relAdjust -= 7;
                    lowerBound = firstDayOfThisWeek.AddDays(relAdjust);
                    upperBound = firstDayOfThisWeek.AddDays(7 + relAdjust);
                    break;
                case DateRanges.Today:
                    lowerBound = today;
                    upperBound = today.AddDays(1);
                    break;
                case DateRanges.Yesterday:
                    lowerBound = today.AddDays(-1);
                    upperBound = today;
                    break;
                case DateRanges.Tomorrow:
                    lowerBound = today.AddDays(1);
                    upperBound = today.AddDays(2);
                    break;
                // The Last_N cases end before today: after the final step Last_7_Days runs from
                // seven days ago to yesterday, while the Next_N cases below start today and end
                // N-1 days ahead.
                case DateRanges.Last_7_Days:
                    lowerBound = today.AddDays(-7);
                    upperBound = today;
                    break;
                case DateRanges.Last_30_days:
                    lowerBound = today.AddDays(-30);
                    upperBound = today;
                    break;
                case DateRanges.Last_60_Days:
                    lowerBound = today.AddDays(-60);
                    upperBound = today;
                    break;
                case DateRanges.Last_90_Days:
                    lowerBound = today.AddDays(-90);
                    upperBound = today;
                    break;
                case DateRanges.Last_120_Days:
                    lowerBound = today.AddDays(-120);
                    upperBound = today;
                    break;
                case DateRanges.Next_7_Days:
                    lowerBound = today;
                    upperBound = today.AddDays(7);
                    break;
                case DateRanges.Next_30_days:
                    lowerBound = today;
                    upperBound = today.AddDays(30);
                    break;
                case DateRanges.Next_60_Days:
                    lowerBound = today;
                    upperBound = today.AddDays(60);
                    break;
                case DateRanges.Next_90_Days:
                    lowerBound = today;
                    upperBound = today.AddDays(90);
                    break;
                case DateRanges.Next_120_Days:
                    lowerBound = today;
                    upperBound = today.AddDays(120);
                    break;

                // Any range not listed sets both bounds to the current time, so after the final
                // step upperBound lies one day before lowerBound.
                default:
                    lowerBound = DateTime.Now;
                    upperBound = DateTime.Now;
                    break;
            }
            // Turns the exclusive end into the last included day: for This_Month the first day of
            // next month becomes the last day of this month. Callers treat upperBound as
            // inclusive.
            upperBound = upperBound.AddDays(-1);
        }

        /// <summary>
        /// Parses the name with Enum.Parse, which is case-sensitive and throws ArgumentException
        /// for an unknown name; unlike the string constructor it does not turn spaces into
        /// underscores.
        /// </summary>
        public static void GetBounds(string range, out DateTime lowerBound, out DateTime upperBound, LoginComponent account)
        {
            GetBounds((DateRanges)Enum.Parse(typeof(DateRanges), range), out lowerBound, out upperBound, account);
        }

        /// <summary>
        /// The named range that GetBounds resolves each time the condition is built.
        /// </summary>
        public DateRanges DateRange { get; set; }
        /// <summary>
        /// When set, both bounds are sent as yyyy-MM-dd strings instead of converted times.
        /// </summary>
        public bool DateOnly { get; set; }

        /// <summary>
        /// Always emits both bounds joined by And. In time mode lowerBound, a midnight from
        /// GetBounds, is converted as is, while upperBound goes through Utils.EndOfDay first.
        /// </summary>
        public override Condition GetCytetiaCondition(bool useOrgTimezone, LoginComponent account)
        {
            DateTime lowerBound, upperBound;
            GetBounds(DateRange, out lowerBound, out upperBound, account);
            Compare c1 = new Compare()
            {
                LeftExpression = LeftExpression,
                Operator = Operator.GreaterThanOrEqual,
                RightExpression = new ConstantExpression()
                {
                    Value = DateOnly ? lowerBound.ToString("yyyy-MM-dd") : ((object)lowerBound.ToQueryTime(useOrgTimezone, account))
                }
            };

            Compare c2 = new Compare()
            {
                LeftExpression = LeftExpression,
                Operator = Operator.LessThanOrEqual,
                RightExpression = new ConstantExpression()
                {
                    Value = DateOnly ? upperBound.ToString("yyyy-MM-dd") : ((object)(Utils.EndOfDay(upperBound).ToQueryTime(useOrgTimezone, account)))
                }
            };
            return new And()
            {
                Conditions = new Condition[] { c1, c2 }
            };
        }


        /// <summary>
        /// Accepts labels with spaces, such as Last Month, by mapping them to the enum's underscore
        /// form before parsing; an unknown name makes Enum.Parse throw.
        /// </summary>
        public DateRangeCondition(string range) : this()
        {
            range = range.Replace(" ", "_");
            DateRange = (DateRanges)Enum.Parse(typeof(DateRanges), range);
        }

        public DateRangeCondition(DateRanges range)
            : this()
        {
            DateRange = range;
        }

        public DateRangeCondition()
        {
        }

        /// <summary>
        /// Returns the raw enum name with underscores, while ToString swaps them for spaces in the
        /// display label.
        /// </summary>
        public override string OperatorName
        {
            get { return DateRange.ToString(); }
        }

        public override string ToString()
        {
            return string.Format("{0} in {1}", LeftExpression.ToString(), DateRange.ToString().Replace("_", " "));
        }
    }
}
