/*
 * Edits numeric filter values in a NumericUpDown that spans the long range. Its decimal Value
 * becomes the comparison value, and the editor is restored from a saved Compare condition.
 */
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using System;

namespace Excel4Cytetia.Logic
{
    public class NumberWhereController : BaseWhereController, IWhereController
    {
        public Control[] GetWhereControls(params object[] args)
        {
            // The Minimum and Maximum let the editor take any long value.
            return new Control[] { new NumericUpDown { Maximum = long.MaxValue, Minimum = long.MinValue } };
        }

        public override object ParseValue(params Control[] controls)
        {
            return ((NumericUpDown)controls[0]).Value;
        }

        public void SetWhereControls(ICondition cond, Panel pnlWhere)
        {
            // Any other condition must be a Compare with a constant right side, and that constant
            // is converted to decimal for the editor.
            if (cond is NullCondition) return;
            ((NumericUpDown)pnlWhere.Controls[0]).Value = Convert.ToDecimal(((ConstantExpression)((Compare)cond).RightExpression).Value);
        }
    }
}
