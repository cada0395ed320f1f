/*
 * Uses one TextBox as the string filter editor. Its text is the comparison value, and the box is
 * restored from a saved Compare condition's constant.
 */
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;

namespace Excel4Cytetia.Logic
{
    public class StringWhereController : BaseWhereController, IWhereController
    {
        public Control[] GetWhereControls(params object[] args)
        {
            return new Control[] { new TextBox() };
        }

        public override object ParseValue(params Control[] controls)
        {
            TextBox txt = controls[0] as TextBox;
            // The text is returned unchanged, with no trimming.
            return txt.Text;
        }

        public void SetWhereControls(ICondition cond, Panel pnlWhere)
        {
            if (cond is NullCondition) return;
            TextBox txt = pnlWhere.Controls[0] as TextBox;
            // The constant must be a string, or the cast throws.
            txt.Text = (string)((ConstantExpression)((Compare)cond).RightExpression).Value;
        }
    }
}
