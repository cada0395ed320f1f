using System;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Excel4Cytetia
{
    /// <summary>
    /// Lets the user change the conditions marked for run time, then runs the query on the sheet
    /// itself; Cancel closes without running.
    /// </summary>
    public partial class RuntimeWhereForm : Form
    {
        private EntityQueryWrapper query;
        private Worksheet ws;

        public RuntimeWhereForm(EntityQueryWrapper q, Worksheet ws)
        {
            InitializeComponent();
            this.query = q;
            this.ws = ws;
            Text = string.Format(Text, ws.Name, q.AccountName);
            ucCE1.useOrgTimezone = q.useOrgTimezone.GetValueOrDefault(true);
            // Condition nodes keep ShowInRuntime in Checked, and CreateWhereCondition copies it back,
            // so an updated condition stays a runtime condition.
            tvConditions.Nodes.Add(QueryComponent.GetNodeFromWhereCondition(q.Query.Where, true));
            tvConditions.ExpandAll();
        }

        private static TreeNode FirstRuntimeNode(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Tag is ICondition && node.Checked)
                    return node;
                TreeNode sub = FirstRuntimeNode(node.Nodes);
                if (sub != null)
                    return sub;
            }
            return null;
        }

        private void RuntimeWhereForm_Shown(object sender, EventArgs e)
        {
            tvConditions.SelectedNode = FirstRuntimeNode(tvConditions.Nodes);
        }

        private void tvConditions_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only conditions marked for run time can be edited; the others are shown greyed.
            if (e.Node.Tag is ICondition && e.Node.Checked)
            {
                ucCE1.ShowEdit((ICondition)e.Node.Tag, query.Query.TypeName, true, query.Account);
            }
            else
            {
                ucCE1.Hide();
            }
        }

        void ConditionUpdatedHandler(ICondition cond)
        {
            tvConditions.SelectedNode.Tag = cond;
            tvConditions.SelectedNode.Text = cond.ToString();
        }

        private void btnRun_Click(object sender, EventArgs e)
        {
            query.Query.Where = QueryComponent.CreateWhereCondition(tvConditions.Nodes[0]);
            Cursor = Cursors.WaitCursor;
            // The caller set StartRow before showing this form and reads it after it closes.
            query.Account.QueryObject.RunQuery(query, true, QueryScenario.Executing_Query, ws);
            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
        }
    }
}
