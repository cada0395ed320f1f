/*
 * Shows a drop-down tree of ListObject items under a text box and filters it by the typed text.
 * LoadValues must supply the items before the box gets focus or a key press, because every rebuild
 * walks Values. LoadTreeView rebuilds the tree, and CopyFromAllNodes makes the filtered node
 * copies. Each copy is stored on its item's Node, which SetByValue and SelectTreeNode later use to
 * select it. The Expand event lets the owner fill an item's SubList on demand.
 * SelectedValueChanged fires on each tree selection and when focus leaves both the box and the
 * popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Excel4Cytetia.Logic
{
    class AutoCompletePopup : TextBox

    {
        [NonSerialized] private List<ListObject> Values;
        private ToolStripDropDown popup;
        private TreeView tv;
        private string LastText { get; set; }
        /// <summary>
        /// Gives "" when no node is selected, so losing focus with nothing selected clears the box.
        /// </summary>
        string TVSelectedText { get { return tv.SelectedNode == null ? "" : tv.SelectedNode.Text; } }
        public object SelectedItem { 
            get{ 
                // Returns the Value of the ListObject tagged on the selected node, or null when
                // nothing is selected.
                return tv.SelectedNode == null ? null : (tv.SelectedNode.Tag as ListObject).Value;
            } set
            {
                // The setter accepts null, which clears the selection and the text, or an int
                // index into the top-level nodes. An index that is out of range, or any other
                // value, changes nothing.
                if (value == null) { tv.SelectedNode = null; this.Text = ""; }
                if (value is int && tv.Nodes.Count > (int)value) tv.SelectedNode = tv.Nodes[(int)value];
            }
        }

        /// <summary>
        /// Searches depth-first to a depth of three levels: each item, its SubList, and their
        /// SubLists. It selects the first item whose Value, cast to T, satisfies the predicate. At
        /// the third level, items with a null Value are skipped.
        /// </summary>
        public void SetByValue<T>(Predicate<T> where) {
            foreach (var v in Values)
            {
                if (where((T)v.Value))
                {
                    SelectTreeNode(v);
                    return;
                }
                foreach (var sv in v.SubList)
                {
                    if (where((T)sv.Value))
                    {
                        SelectTreeNode(sv);
                        return;
                    }
                    foreach (var sv1 in sv.SubList)
                    {
                        if (sv1.Value != null && where((T)sv1.Value))
                        {
                            SelectTreeNode(sv1);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Text is set before any rebuild, so LoadTreeView filters by the chosen item's own text.
        /// The rebuilt tree then holds that item's node, which is selected.
        /// </summary>
        private void SelectTreeNode(ListObject value)
        {
            this.Text = value.Text;
            // A node left from an earlier rebuild is no longer in the tree.
            if(value.Node != null && value.Node.TreeView == tv)
            {
                tv.SelectedNode = value.Node;
            }
            else
            {
                LoadTreeView();
                tv.SelectedNode = value.Node;
            }
        }

        public event EventHandler SelectedValueChanged;

        public event EventHandler Expand;
        
        public AutoCompletePopup()
        {
            // AutoClose is off, so the popup stays open while focus moves between the box and the
            // tree. It is closed explicitly by Escape, Enter, a double-click, or focus leaving
            // both.
            popup = new ToolStripDropDown();
            popup.Margin = Padding.Empty;
            popup.Padding = Padding.Empty;
            popup.AutoClose = false;
            tv = new TreeView();
            tv.Size = new System.Drawing.Size(250, 150);
            ToolStripControlHost host = new ToolStripControlHost(tv);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            popup.Items.Add(host);
            this.Enter += textBox1_Enter;            
            this.KeyUp += tb_KeyUp;
            this.LostFocus += AutoCompletePopup_LostFocus;            
            this.KeyDown += tb_KeyDown;
            tv.AfterSelect += tv_AfterSelect;
            tv.DoubleClick += tv_DoubleClick;
            tv.KeyUp += tv_KeyUp;
            tv.BeforeExpand += tv_BeforeExpand;            
        }        
        /// <summary>
        /// An item not yet expanded gets its SubList from the Expand handler. Its children are then
        /// rebuilt with an empty search at level 2. "" splits to [""], which every text contains,
        /// so all descendants are copied.
        /// </summary>
        private void tv_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var listObj = e.Node.Tag as ListObject;
            // it means that it is an empty node, so
            // we need to load the subnodes
            if (!listObj.Expanded && Expand != null)
            {
                Expand(listObj, null);                

                // clearing empty node                
                var node = CopyFromAllNodes(listObj, "", 2);
                e.Node.Nodes.Clear();
                foreach (System.Windows.Forms.TreeNode item in node.Nodes)
                {
                    e.Node.Nodes.Add(item);
                }                
            }
        }

        /// <summary>
        /// If focus moved into the popup, the popup stays open. Otherwise it closes and listeners
        /// are told the value may have changed.
        /// </summary>
        private void AutoCompletePopup_LostFocus(object sender, EventArgs e)
        {            
            this.Text = TVSelectedText;
            if (!popup.ContainsFocus)
            {
                popup.Close();
                if (SelectedValueChanged != null)
                    SelectedValueChanged(sender, e);
            }
        }

        private void textBox1_Enter(object sender, EventArgs e)
        {
            ShowPopup();
        }

        private void tv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.Text = TVSelectedText;
            if (SelectedValueChanged != null)
                SelectedValueChanged(sender, e);
        }

        private void tv_DoubleClick(object sender, EventArgs e)
        {
            popup.Close();
        }

        private void tb_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
            {
                popup.Close();
            }
        }


        /// <summary>
        /// An unchanged text means a navigation key was pressed: Down moves focus into the tree and
        /// Escape closes the popup. Any edit refilters. LastText starts as null, so the first key
        /// rebuilds the tree.
        /// </summary>
        private void tb_KeyUp(object sender, KeyEventArgs e)
        {
            ShowPopup();
            if (LastText == this.Text)
            {
                // down arrow
                if (e.KeyValue == (int)Keys.Down)
                {
                    tv.Focus();
                }
                // esc
                else if (e.KeyValue == (int)Keys.Escape)
                {
                    popup.Close();
                }
                return;
            }
            LastText = this.Text;
            LoadTreeView();           
        }

        /// <summary>
        /// comparing with level + 1 always
        /// </summary>
        private TreeNode CopyFromAllNodes(ListObject copyFrom, string searchText, int level)
        {
            // Search segments are split on dots and matched one per depth. The first `level` dot
            // segments are cut from the item's text before matching. For example, with the search
            // "acc.na", top item "Account" contains "acc". Its child "Account.Name", at level 1,
            // is cut to "Name" and matched against "na".
            string[] search = searchText.Split('.');
            // I can only compare the string up to the current level
            string copyFromLevelText = copyFrom.Text;

            if(level>0)
            {
                for (int i = 0; i < level; i++)
                {
                    int indexOfDot = copyFromLevelText.IndexOf(".",0);
                    if(indexOfDot >=0)
                    {
                        copyFromLevelText = copyFromLevelText.Substring(indexOfDot+1);
                    }
                    // I have ran out of . so no need to search any further
                    else
                    {
                        copyFromLevelText = "";
                        break;
                    }
                }
            }
            bool contains = copyFromLevelText.ToLower().Contains(search[0]);
            // At level 0 with an undotted search, a top item is descended even without a match, so
            // it can be kept for a matching descendant.
            if (contains || (level == 0 && search.Length == 1))
            {
                List<TreeNode> nodes = null;
                // Lazy loading happens only at level 1 and only for dotted searches, where a
                // deeper segment needs the children.
                if(!copyFrom.Expanded && level < 2 && level > 0 && searchText.Contains(".") && Expand != null) {
                    Expand(copyFrom, new EventArgs());
                }
                foreach (var item in copyFrom.SubList)
                {
                    // After a single-segment match the children get "", which keeps them all. At
                    // level 0 with no dot they get the full text again. Otherwise they get the
                    // remaining segments.
                    string cutSearch = contains && search.Length == 1?"":level == 0 && search.Length == 1?searchText:string.Join(".", search, 1, search.Length - 1);
                    var tn = CopyFromAllNodes(item, cutSearch, level + 1) ;
                    if (tn != null)
                    {
                        if (nodes == null)
                        { 
                            nodes = new List<TreeNode>();
                        }
                        nodes.Add(tn);
                    }
                }

                // if search text is only 1 word then it has to contain text if not then node with children is needed
                if( ( search.Length == 1 & contains) || nodes != null)
                { 
                    var returnNode = new TreeNode()
                    {
                        Text = copyFrom.Text,
                        Tag = copyFrom
                    };

                    // The item's Node is stored so later selection can find this copy.
                    copyFrom.Node = returnNode;

                    if (nodes != null)
                        returnNode.Nodes.AddRange(nodes.ToArray());

                    return returnNode;
                }
            }
            return null;
        }

        private void LoadTreeView()
        {            
            // Every top-level Node is reset first, so an item filtered out is left with null
            // rather than a node from an earlier tree.
            tv.Nodes.Clear();
            string searchText = this.Text.ToLower();

            // The sorter is created once and reused, and its SearchText is refreshed on each
            // rebuild.
            if(tv.TreeViewNodeSorter == null)
                tv.TreeViewNodeSorter = new ListObjectNodeSorter();

            (tv.TreeViewNodeSorter as ListObjectNodeSorter).SearchText = searchText;

            Values.ForEach(v => {
                v.Node = null;
                var node = CopyFromAllNodes(v, searchText, 0);
                if (node != null)
                {
                    tv.Nodes.Add(node);
                    v.Node = node;
                }
            });
            
        }

        private void tv_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Enter || e.KeyValue == (int)Keys.Escape)
                popup.Close();
        }        

        /// <summary>
        /// Only the tree is cleared here. It is rebuilt on the next ShowPopup or edit.
        /// </summary>
        public void LoadValues(List<ListObject> values)
        {
            Values = values;
            // clear the control
            tv.Nodes.Clear();
        }

        protected override void Dispose(bool disposing)
        {
            // The drop-down is a window of its own; disposing it disposes its tree as well.
            if (disposing)
                popup.Dispose();
            base.Dispose(disposing);
        }

        private void ShowPopup()
        {
            // The tree is rebuilt only when the popup is hidden. The popup opens at the box's
            // lower-left corner, and focus goes back to the box so typing continues there.
            if (!popup.Visible)
            {
                LoadTreeView();                
                popup.Show(this, new System.Drawing.Point(0, this.Height), ToolStripDropDownDirection.BelowRight);
                this.Focus();
            }
        }
    }

}
