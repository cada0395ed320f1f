using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;

namespace Excel4Cytetia.Logic
{
    /// <summary>
    /// Lookup fields: Me / Not Me and Blank / Non Blank need no input; One Of / Not One Of show the
    /// chosen records in a list (control 0) and a button (control 1) that opens the entity search
    /// and then adds or updates the condition itself.
    /// </summary>
    public class EntityWhereController : BaseWhereController, IWhereController
    {
        public override event EventHandler ConditionNew;
        public override event EventHandler ConditionUpdate;

        public Control[] GetWhereControls(params object[] args)
        {
            string op = (string)args[0];
            if (!ExtraOperators.One_Of.Equal(op) && !ExtraOperators.Not_One_Of.Equal(op))
                return new Control[0];

            // The items are EntityIds shown by their display name.
            var lb = new ListBox { Width = 200, Height = 56, DisplayMember = "DisplayName" };
            var btn = new Button { Text = "Select...", Width = 75, Height = 23 };
            string typeName = QueryComponent.GetEntityNameFromFieldDescriptor(fd, (string)args[3]);
            btn.Click += (s, e) => SelectEntities(lb, btn, typeName);
            return new Control[] { lb, btn };
        }

        private void SelectEntities(ListBox lb, Button btn, string typeName)
        {
            using (EntitySearchForm dlg = new EntitySearchForm(account))
            {
                dlg.Initialize("Select " + typeName, "Select", typeName, SelectionMode.MultiExtended);
                var result = dlg.ShowDialog(btn);
                if (result != DialogResult.OK && result != DialogResult.Retry && result != DialogResult.Yes)
                    return;

                lb.Items.Clear();
                foreach (KeyValuePair<string, object> kvp in dlg.SelectedObject)
                {
                    EntityId id = (EntityId)kvp.Value;
                    id.DisplayName = kvp.Key;
                    lb.Items.Add(id);
                }
            }

            // An edited condition is updated, a new one is added.
            if (_AllowToUpdate())
            {
                if (ConditionUpdate != null)
                    ConditionUpdate(this, EventArgs.Empty);
            }
            else if (_AllowToAdd())
            {
                if (ConditionNew != null)
                    ConditionNew(this, EventArgs.Empty);
            }
        }

        public void SetWhereControls(ICondition cond, Panel pnlWhere)
        {
            List<EntityId> ids = cond is OneOfCondition ? ((OneOfCondition)cond).Idies :
                                 cond is MultiPickListOneOfCondition ? ((MultiPickListOneOfCondition)cond).Idies : null;
            // Me, Not Me, Blank and Non Blank have nothing to put back.
            if (ids == null) return;

            ListBox lb = pnlWhere.Controls[0] as ListBox;
            lb.Items.Clear();
            lb.Items.AddRange(ids.ToArray());
        }

        public override ICondition GetCondition(Panel pnlWhere, string op)
        {
            var fe = new FieldExpression
            {
                FieldName = fd.Name,
                fieldDisplayName = fd.FullName,
                referencedEntity = QueryComponent.GetEntityNameFromFieldDescriptor(fd, null)
            };

            // A current-user condition is stored as Equal or NotEqual and shown as Me or Not Me.
            if (ExtraOperators.Me.Equal(op))
                return new CurrentUserCondition { LeftExpression = fe, OperatorName = "Equal" };
            if (ExtraOperators.Not_Me.Equal(op))
                return new CurrentUserCondition { LeftExpression = fe, OperatorName = "NotEqual" };

            if (ExtraOperators.Blank.Equal(op) || ExtraOperators.Non_Blank.Equal(op))
                return new BlankCondition { LeftExpression = fe, OperatorName = op };

            List<EntityId> ids = ((ListBox)pnlWhere.Controls[0]).Items.Cast<EntityId>().ToList();
            // Nothing chosen yields no condition.
            if (ids.Count == 0)
                return null;

            // A multi pick list is matched with one In on the joined ids.
            if (ExtraOperators.One_Of.Equal(op) && fd.PresentationTypeSpecified && fd.PresentationType == PresentationTypeConsts.MultiPickList)
                return new MultiPickListOneOfCondition { LeftExpression = fe, Idies = ids };

            return new OneOfCondition { LeftExpression = fe, Idies = ids, Inverse = ExtraOperators.Not_One_Of.Equal(op) };
        }
    }
}
