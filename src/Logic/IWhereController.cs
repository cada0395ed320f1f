using System;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;

namespace Excel4Cytetia.Logic
{
    public delegate bool AllowToAdd();

    public delegate bool AllowToUpdate();

    public enum PositionType
    {
        Horizontal,
        Vertical
    }

    /// <summary>
    /// The input controls of one field type: builds them for an operator, fills them from a
    /// condition and reads a condition back from them.
    /// </summary>
    public interface IWhereController
    {
        Control[] GetWhereControls(params object[] args);
        void SetWhereControls(ICondition cond, Panel pnlWhere);
        ICondition GetCondition(Panel pnlWhere, string op);

        event EventHandler ConditionNew;
        event EventHandler ConditionUpdate;

        AllowToAdd _AllowToAdd { get; set; }
        AllowToUpdate _AllowToUpdate { get; set; }
    }
}
