using System;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;

namespace Excel4Cytetia.Logic
{
    // Wire shape: a Compare with a double constant in hours (working time, as ExtensionMethods.HoursPer counts it).
    /// <summary>
    /// A number and a duration unit; the value is turned into hours, so an edited condition comes
    /// back in hours.
    /// </summary>
    public class DurationWhereController : BaseWhereController, IWhereController
    {
        public Control[] GetWhereControls(params object[] args)
        {
            var nud = new NumericUpDown { Maximum = long.MaxValue, Minimum = long.MinValue, DecimalPlaces = 2 };
            var cb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (DurationUnit unit in Enum.GetValues(typeof(DurationUnit)))
                cb.Items.Add(unit);
            cb.SelectedItem = DurationUnit.Hours;
            return new Control[] { nud, cb };
        }

        public override object ParseValue(params Control[] controls)
        {
            double value = (double)((NumericUpDown)controls[0]).Value;
            return value * ExtensionMethods.HoursPer((DurationUnit)((ComboBox)controls[1]).SelectedItem);
        }

        public override ICondition GetCondition(Panel pnlWhere, string op)
        {
            // The base class builds the null conditions; the value needs both controls.
            if (ExtraOperators.Is_Not_Null.Equal(op) || ExtraOperators.Is_Null.Equal(op))
                return base.GetCondition(pnlWhere, op);

            return new Compare
            {
                LeftExpression = new FieldExpression { FieldName = fd.Name, fieldDisplayName = fd.FullName },
                Operator = op.ToEnum<Operator>(),
                RightExpression = new ConstantExpression { Value = ParseValue(pnlWhere.Controls[0], pnlWhere.Controls[1]) }
            };
        }

        public void SetWhereControls(ICondition cond, Panel pnlWhere)
        {
            if (cond is NullCondition) return;
            ((NumericUpDown)pnlWhere.Controls[0]).Value = Convert.ToDecimal(((ConstantExpression)((Compare)cond).RightExpression).Value);
            ((ComboBox)pnlWhere.Controls[1]).SelectedItem = DurationUnit.Hours;
        }
    }
}
