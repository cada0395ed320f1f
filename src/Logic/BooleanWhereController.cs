/*
 * Offers a true/false combo box as the value editor for a boolean filter. The selected item is the
 * comparison value, and the combo box is restored from a saved Compare condition's constant.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Excel4Cytetia.Dialogs;
using Excel4Cytetia.CytetiaSvc;

namespace Excel4Cytetia.Logic
{
    public class BooleanWhereController : BaseWhereController, IWhereController
    {
        public Control[] GetWhereControls(params object[] args)
        {
            var cb = new ComboBox();
            cb.Items.AddRange(new object[] { true, false });
            return new Control[] { cb };
        }

        public void SetWhereControls(ICondition cond, Panel pnlWhere)
        {
            // A null check has no value to show, so the combo box is left as it is.
            if (cond is NullCondition) return;

            var cb = pnlWhere.Controls[0] as ComboBox;
            var rightExpression = (((Compare)cond).RightExpression);
            cb.SelectedItem = ((ConstantExpression)rightExpression).Value;
        }

        public override object ParseValue(params Control[] controls)
        {
            ComboBox cb = controls[0] as ComboBox;
            // SelectedItem is null when nothing is chosen, and base GetCondition then returns
            // null.
            return cb.SelectedItem;
        }
    }
}
