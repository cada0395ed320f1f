/*
 * Dialog that queries records of the type set by Initialize, which must run before the form is
 * shown because Search reads typeName. Search runs when the form is shown and when the search
 * button is clicked. It asks the account's query object for at most MaxResults matches, sorts
 * them, and fills the list with name/EntityId pairs. The select button stays disabled until
 * something is selected. A double-click on a selection closes the dialog with OK, and the caller
 * then reads SelectedObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;

namespace Excel4Cytetia
{
    /// <summary>
    /// Searches records of one entity type by name. Each list item is a KeyValuePair of display
    /// name and EntityId; the action button returns OK.
    /// </summary>
    public partial class EntitySearchForm : Form
    {
        /// <summary>
        /// Cap passed to the query; when the query reports a partial answer, lblMore is shown.
        /// </summary>
        private const int MaxResults = 200;

        private LoginComponent account;
        private string typeName;

        public EntitySearchForm(LoginComponent account)
        {
            this.account = account;
            InitializeComponent();
        }

        public void Initialize(string title, string buttonText, string typeName, SelectionMode mode)
        {
            Text = title;
            btnSelect.Text = buttonText;
            this.typeName = typeName;
            lbResults.SelectionMode = mode;
        }

        public IEnumerable SelectedObject
        {
            // Copied into a new list of the KeyValuePair items each time it is read.
            get { return lbResults.SelectedItems.Cast<object>().ToList(); }
        }

        private void Search()
        {
            Cursor = Cursors.WaitCursor;
            // Empty search text is sent as null.
            string search = String.IsNullOrEmpty(tbSearch.Text) ? null : tbSearch.Text;
            bool partial;
            List<Entity> list = account.QueryObject.GetListByTypeName(typeName, search, MaxResults, out partial);
            lbResults.BeginUpdate();
            lbResults.Items.Clear();
            if (list != null)
            {
                // Names that start with the search text come first.
                list.Sort(new SearchStringComparer { SearchText = search ?? "" });
                foreach (Entity ent in list)
                {
                    // Values[0] is the name (or title) field that was asked; the service answers
                    // Id on every record.
                    FieldValue id = ent.Values.FirstOrDefault(v => v.FieldName == "Id");
                    // A record without an Id field still gets an EntityId, with a null Value.
                    EntityId entityId = new EntityId { TypeName = typeName, Value = id == null ? null : (string)id.Value };
                    lbResults.Items.Add(new KeyValuePair<string, object>(Convert.ToString(ent.Values[0].Value), entityId));
                }
            }
            lbResults.EndUpdate();
            lblMore.Visible = partial;
            // The list was just refilled, so the button stays disabled until the user makes a new
            // selection.
            btnSelect.Enabled = false;
            Cursor = Cursors.Default;
        }

        private void EntitySearchForm_Shown(object sender, EventArgs e)
        {
            Search();
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            Search();
        }

        private void lbResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnSelect.Enabled = lbResults.SelectedItems.Count > 0;
        }

        private void lbResults_DoubleClick(object sender, EventArgs e)
        {
            if (lbResults.SelectedItems.Count > 0)
                DialogResult = DialogResult.OK;
        }
    }
}
