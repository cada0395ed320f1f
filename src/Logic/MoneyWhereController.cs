using System;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;

namespace Excel4Cytetia.Logic
{
    // Wire shape: a Compare with a decimal constant, the amount without its currency.
    /// <summary>
    /// A single amount box with two decimal places; the base class builds the condition from it.
    /// </summary>
    public class MoneyWhereController : BaseWhereController, IWhereController
    {
        public Control[] GetWhereControls(params object[] args)
        {
            return new Control[] { new NumericUpDown { Maximum = long.MaxValue, Minimum = long.MinValue, DecimalPlaces = 2 } };
        }

        public override object ParseValue(params Control[] controls)
        {
            return ((NumericUpDown)controls[0]).Value;
        }

        public void SetWhereControls(ICondition cond, Panel pnlWhere)
        {
            if (cond is NullCondition) return;
            ((NumericUpDown)pnlWhere.Controls[0]).Value = Convert.ToDecimal(((ConstantExpression)((Compare)cond).RightExpression).Value);
        }
    }
}
