/*
 * Builds date filter editors and turns them back into date conditions. A plain comparison gets one
 * picker. Between and every DateRanges member get two pickers split by an "And" label, and named
 * ranges have their pickers prefilled and locked. The custom range uses two CustomDateCondition
 * editors. Because the label sits at index 1, both GetCondition and SetWhereControls read the two
 * bounds from panel controls 0 and 2.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Resources;
using Excel4Cytetia.Dialogs;

namespace Excel4Cytetia.Logic
{
    public class DateWhereController : BaseWhereController, IWhereController
    {
        public Control[] GetWhereControls(params object[] args)
        {
            // args[0] must be the operator string, and the other arguments are ignored here.
            string op = (string)args[0];
            List<Control> controls = new List<Control>();
            
            // Custom Date
            if (op == "Custom_Between")
            {
                // Each custom editor gets the login account, as the pickers in the other branches
                // do when bounds are computed.
                var cdc = new CustomDateCondition { Account = this.account };

                controls.Add(cdc);
                Label lb = new Label { Text = "And" };
                // The fixed height feeds the bottom-up stacking in
                // WhereController.GetWhereControls.
                lb.Height = 13;
                controls.Add(lb);
                CustomDateCondition up = new CustomDateCondition { Account = this.account };
                controls.Add(up);
            }
            // Date/DateTime
            else
            {
                var lower = new DateTimePicker();
                // The pickers show only the date part, in yyyy-MM-dd.
                lower.Format = DateTimePickerFormat.Custom;
                lower.CustomFormat = "yyyy-MM-dd";
                controls.Add(lower);
                // Any operator that is not Between and not a DateRanges name keeps the single
                // picker.
                if (Enum.GetNames(typeof(DateRanges)).Contains(op) || op == "Between")    // a Between 
                {
                    Label and = new Label { Text = "And" };
                    and.Height = 13;
                    controls.Add(and);
                    var upper = new DateTimePicker();
                    upper.Format = DateTimePickerFormat.Custom;
                    upper.CustomFormat = "yyyy-MM-dd";
                    controls.Add(upper);
                    // For a named range the bounds come from DateRangeCondition.GetBounds at build
                    // time and are shown read-only, because the range decides them.
                    if (Enum.GetNames(typeof(DateRanges)).Contains(op))
                    {
                        DateTime lowerBound, upperBound;
                        DateRangeCondition.GetBounds(op, out lowerBound, out upperBound, this.account);
                        lower.Value = lowerBound;
                        upper.Value = upperBound;
                        lower.Enabled = upper.Enabled = false;
                    }
                    
                }
            }
            return controls.ToArray();
        }

        public override object ParseValue(params Control[] controls)
        {
            // Reads only the first control passed, so GetCondition calls it once for each bound.
            return ((DateTimePicker)controls[0]).Value;
        }

        public void SetWhereControls(ICondition cond, Panel pnlWhere)
        {
            if (cond is NullCondition) return;
            
            // For a plain Operator name, the single picker shows TheDate. The cast assumes the
            // condition derives from DateConditionBase.
            if (Enum.GetNames(typeof(Operator)).Contains(cond.OperatorName))
            {
                var dp = pnlWhere.Controls[0] as DateTimePicker;
                dp.Value = ((DateConditionBase)cond).TheDate;
            }

            if (cond.OperatorName == "Between")
            {
                var lower = pnlWhere.Controls[0] as DateTimePicker;
                var upper = pnlWhere.Controls[2] as DateTimePicker;
                lower.Value = ((DateBetweenCondition)cond).LowerBound;
                upper.Value = ((DateBetweenCondition)cond).UpperBound;
            }

            else if (cond is DateRangeCondition)
            {

                DateTime lowerBound, upperBound;
                // A named range is shown with bounds worked out again from its DateRange at load
                // time, not with stored dates.
                DateRangeCondition.GetBounds(((DateRangeCondition)cond).DateRange, out lowerBound, out upperBound, this.account);
                var lower = pnlWhere.Controls[0] as DateTimePicker;
                var upper = pnlWhere.Controls[2] as DateTimePicker;
                lower.Value = lowerBound;
                upper.Value = upperBound;
                
            }

            // Custom
            else if (cond is CustomDateRangeCondition)
            {
                // The custom range restores From and To into the two CustomDateCondition editors
                // at indices 0 and 2.
                var lower = pnlWhere.Controls[0] as CustomDateCondition;
                var upper = pnlWhere.Controls[2] as CustomDateCondition;
                lower.Value = ((CustomDateRangeCondition)cond).From;
                upper.Value = ((CustomDateRangeCondition)cond).To;
            }
        }

        public override ICondition GetCondition(Panel pnlWhere, string op)
        {
            // Only the "Date" type is date-only, so "DateTime" fields take the StartOfDay and
            // EndOfDay branches below.
            bool dateOnly = fd.Type == "Date";
            var fe = new FieldExpression { FieldName = fd.Name , fieldDisplayName = fd.FullName};

            if (ExtraOperators.Is_Not_Null.Equal(op) || ExtraOperators.Is_Null.Equal(op))
            {
                return new NullCondition() { LeftExpression = fe, OperatorName = op };
            }

            if (op == "Custom Between")
            {
                var lower = pnlWhere.Controls[0] as CustomDateCondition;
                var upper = pnlWhere.Controls[2] as CustomDateCondition;

                CustomDate fromValue = lower.Value;
                CustomDate toValue = upper.Value;

                // The condition is dropped only if both ends are empty, so one open end is
                // allowed.
                if (fromValue == null && toValue == null)
                    return null;

                return new CustomDateRangeCondition()
                {
                    DateOnly = dateOnly,
                    LeftExpression = fe,
                    OperatorName = op,
                    From = fromValue,
                    To = toValue
                };
            }

            object cmpValue = ParseValue(pnlWhere.Controls[0]);
            object secondValue = null;
            if (op.ToLower() == "between")
            {
                // For Between, the second picker is at index 2, after the label.
                secondValue = ParseValue(pnlWhere.Controls[2]);
            }



            if (cmpValue == null)  // user didnt show us the right way
                return null;

            // Spaces in op become underscores to match DateRanges member names. The range
            // condition is built from op alone, and the picker values are not used.
            if (Enum.GetNames(typeof(DateRanges)).Contains(op.Replace(" ", "_")))
            {
                return new DateRangeCondition(op) { DateOnly = dateOnly, LeftExpression = fe };
            }
            else
            {
                if (op.ToLower() == "between")  // between
                {
                    // Date fields pass both ends through JustDate. Otherwise the lower end goes
                    // through StartOfDay and the upper end through EndOfDay.
                    if (dateOnly)
                    {
                        cmpValue = Utils.JustDate((DateTime)cmpValue);
                        secondValue = Utils.JustDate((DateTime)secondValue);
                    }
                    else
                    {
                        cmpValue = Utils.StartOfDay((DateTime)cmpValue);
                        secondValue = Utils.EndOfDay((DateTime)secondValue);
                    }
                    return new DateBetweenCondition
                    {
                        LeftExpression = fe,
                        LowerBound = (DateTime)cmpValue,
                        UpperBound = (DateTime)secondValue,
                        DateOnly = dateOnly
                    };
                }
                else
                {
                    switch (op.ToLower())
                    {
                        // These two operators are complements of each other, as are the next two.
                        // Each pair gets the same boundary, so a given date falls on exactly one
                        // side of the pair.
                        case "less than":
                        case "greater than or equal":
                            cmpValue = Utils.StartOfDay((DateTime)cmpValue);
                            break;
                        case "greater than":
                        case "less than or equal":
                            cmpValue = Utils.EndOfDay((DateTime)cmpValue);
                            break;
                        // Equal and not equal return their own condition types with the StartOfDay
                        // value, and skip the DateCondition below.
                        case "equal":
                            cmpValue = Utils.StartOfDay((DateTime)cmpValue);
                            return new DateEqualCondition
                            {
                                LeftExpression = fe,
                                TheDate = (DateTime)cmpValue,
                                DateOnly = dateOnly
                            };
                        case "not equal":
                            cmpValue = Utils.StartOfDay((DateTime)cmpValue);
                            return new DateNotEqualCondition
                            {
                                LeftExpression = fe,
                                TheDate = (DateTime)cmpValue,
                                DateOnly = dateOnly
                            };
                    }
                    // The four ordering comparisons end here with their adjusted value. For Date
                    // fields the value also passes through JustDate.
                    return new DateCondition
                    {
                        LeftExpression = fe,
                        Operator = op.ToEnum<Operator>(),
                        TheDate = dateOnly ? Utils.JustDate((DateTime)cmpValue) : (DateTime)cmpValue,
                        DateOnly = dateOnly
                    };
                }
            }
        }
    }
}
