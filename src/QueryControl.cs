/*
 * Edits one entity query as a WinForms user control. The user picks a type category and an entity
 * type, builds a nested And/Or condition tree, moves result fields from an available-fields tree
 * into a selected-fields tree, and sets sorting, a row limit and result-handling options.
 * CreateQuery reads all of that back into an EntityQueryWrapper, and
 * InitControl(EntityQueryWrapper) does the reverse, filling the controls from a saved query.
 * Available fields live in a master list (AllNodes) that RebuildFieldsTree filters into the
 * visible tvFields copy, and NodeTagData.Node links each master node and its displayed copy both
 * ways. In the conditions tree, a node with a null Tag is an And/Or group and a node whose Tag is
 * an ICondition is a condition; one InitControl overload must run first because nearly every path
 * reads Account.QueryObject.
 */
namespace Excel4Cytetia {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using CytetiaSvc;
    using Logic;
    using System.Linq;
    using ExcelCytetia.Logic;
    using System.Diagnostics;
	public partial class QueryControl : UserControl {
        /// <summary>
        /// Root entity for a recursive query, chosen in the search dialog. Both fields stay null
        /// until a root is picked, and they are reset whenever the entity type changes or the
        /// root's type no longer matches.
        /// </summary>
        private string _rootEntityName;
        private EntityId _rootEntityId;

        /// <summary>
        /// Text of the selected entity type, or null when no entity is selected; callers test it
        /// with IsNullOrEmpty before loading entity data.
        /// </summary>
        private string EntityType
        {
            get
            {
                return cbEntityTypes.SelectedIndex <= -1 ? null : cbEntityTypes.Items[cbEntityTypes.SelectedIndex].ToString(); 
            }
        }

        /// <summary>
        /// Supplies, through QueryObject, the type lists, entity and field descriptions and query
        /// execution; InitControl sets it.
        /// </summary>
        public LoginComponent Account { get; set; }

        public CytetiaSvc.EntityQueryWrapper Query { get; set; }

        /// <summary>
        /// True until InitEdit loads an existing query. While it is true, turning Append on adds
        /// the Object ID column without asking and leaves the field buttons enabled.
        /// </summary>
        bool NewQuery = true;

        public QueryControl() {
            InitializeComponent();
            // The designer text is replaced with the real limit, so the label follows
            // QueryComponent.MAX_NUMBER_OF_FIELDS.
            lblMaxNoOfFields.Text = "Max number of fields = " + QueryComponent.MAX_NUMBER_OF_FIELDS.ToString();
        }

        /// <summary>
        /// True once an entity type is selected; conditions and fields are not checked here.
        /// </summary>
        public bool HasQuery() {
            return (cbEntityTypes.SelectedIndex >= 0);              
        }

        /// <summary>
        /// Deselects both combo boxes and disables the whole control. The field and condition trees
        /// keep their contents until the next load.
        /// </summary>
        public void ClearQuery() {
            lbTypeTypes.SelectedIndex = -1;
            cbEntityTypes.SelectedIndex = -1;
            this.Enabled = false;

        }

        /// <summary>
        /// Sets up a blank query for an account, and the order of calls matters. LoadTypeTypes
        /// selects Regular before ShowEntityTypes fills the entity list from it. The root And/Or
        /// node is created while nothing is selected, so btnAddConditionNode_Click places it at the
        /// root, and it is then selected so new conditions have a group to go into.
        /// </summary>
        public void InitControl(LoginComponent account) {
            Account = account;
            prevTypeType = null;
            prevType = null;
            ucCE1.SendToBack();
            LoadTypeTypes();
            ShowEntityTypes();
            btnAddConditionNode_Click(null, null);
            tvConditions.SelectedNode = tvConditions.Nodes[0];  // the "And/Or Node"
            label4.Text = string.Format("(Max = {0:0,0})", QueryComponent.MAX_NUMBER_OF_ITEMS);
            nudMaxItems.Maximum = QueryComponent.MAX_NUMBER_OF_ITEMS;
            cbConvertDuration.Checked = true;
            cbIgnoreTimePart.Checked = true;
            ucCE1.useOrgTimezone = cbUseOrgTimezone.Checked = true;
            // Every DurationUnit value is offered, with Hours as the default target unit.
            foreach (DurationUnit en in Enum.GetValues(typeof(DurationUnit)))
            {
                cbTargetDurationUnit.Items.Add(en);
            }
            cbTargetDurationUnit.SelectedIndex = cbTargetDurationUnit.Items.IndexOf(DurationUnit.Hours);
        }

        /// <summary>
        /// Loads a saved query for editing. Account and SheetProperty are taken from the wrapper
        /// first because InitEdit needs the account's QueryObject. Any failure, including an entity
        /// type the account does not support, is reported and returns false.
        /// </summary>
        public bool InitControl(EntityQueryWrapper queryWrapper) {
            Account = queryWrapper.Account;
            SheetProperty = queryWrapper.SheetProperty;
            try
            {
                InitEdit(queryWrapper);
                return true;
            }
            catch (Exception ex)
            {
                Utils.ReportError(ex);
                return false;
            }
        }
        /// <summary>
        /// Copied unchanged into every wrapper that CreateQuery builds.
        /// </summary>
        public string SheetProperty { get; set; }

        /// <summary>
        /// Replays a saved query into the controls in dependency order: category, then entity type,
        /// then LoadEntityTypeData, which builds the field tree and the order-by list and clears
        /// condition children. Only after that come the saved conditions, fields and sort order,
        /// which all rely on those lists. The conditions tree is emptied first so the saved Where
        /// becomes the only root; with no saved Where the tree stays empty.
        /// </summary>
        void InitEdit(EntityQueryWrapper queryWrapper) {
            tvConditions.Nodes.Clear();
            CytetiaSvc.EntityQuery query = queryWrapper.Query;
            var qryTypeName = queryWrapper.Query.TypeName;
            // The support check runs before any control changes. It shows the message and then
            // throws, so the InitControl overload reports the error and returns false.
            if (queryWrapper.Account.QueryObject.GetEntityDescription(qryTypeName) == null) {
                var msg = "Entity '" + qryTypeName + "' is not supported on account '" +queryWrapper.AccountName + "'";
                MessageBox.Show(msg, "Query", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new Exception(msg);
            }
            LoadTypeTypes();
            lbTypeTypes.SelectedIndex = lbTypeTypes.Items.IndexOf(queryWrapper.Account.QueryObject.GetTypeType(query.TypeName));
            // Storing the previous category and type lets ChangeType put them back when a later
            // change is cancelled.
            prevTypeType = lbTypeTypes.SelectedItem.ToString();
            ShowEntityTypes();
            cbEntityTypes.SelectedIndex = cbEntityTypes.FindStringExact(query.TypeName);
            prevType = cbEntityTypes.SelectedItem.ToString();
            // An empty filter makes RebuildFieldsTree show every field while the saved fields are
            // matched.
            tbFilter.Text = "";
            
            LoadEntityTypeData();

            //conditions tree
            if (query.Where != null) {
                tvConditions.Nodes.Add(QueryComponent.GetNodeFromWhereCondition(query.Where,false));
                tvConditions.SelectedNode = tvConditions.Nodes[0];  // the "And/Or Node"
                tvConditions.ExpandAll();
            }

            //fields
            ExtendFieldSelected(query.Fields);
            // ExtendFieldSelected must run before this, because paths of three or more parts can
            // only be found after their intermediate nodes are expanded.
            LoadFromSelectedFields(query.Fields);

            //orders
            LoadOrderField(query);

            NewQuery = false;

            label4.Text = string.Format("(Max = {0:0,0})", QueryComponent.MAX_NUMBER_OF_ITEMS);
            nudMaxItems.Maximum = QueryComponent.MAX_NUMBER_OF_ITEMS;

            // When the saved limit is null, the spinner keeps its current value, which is 1000
            // from the designer on a fresh control.
            if (queryWrapper.MaximumResults != null) {
                nudMaxItems.Value = queryWrapper.MaximumResults.Value;

            }

            // Missing options fall back to defaults: no refresh on load, ignore the time part and
            // use the organizational time zone.
            cbRefreshOnOpen.Checked = queryWrapper.RefreshOnLoad ?? false;
            cbIgnoreTimePart.Checked = queryWrapper.IgnoreTimePart ?? true;
            ucCE1.useOrgTimezone = cbUseOrgTimezone.Checked = queryWrapper.useOrgTimezone ?? true;
            foreach (DurationUnit en in Enum.GetValues(typeof(DurationUnit)))
            {
                cbTargetDurationUnit.Items.Add(en);
            }
            cbTargetDurationUnit.SelectedIndex = cbTargetDurationUnit.Items.IndexOf(queryWrapper.TargetDurationUnit ?? DurationUnit.Hours);
            // Duration conversion stays on unless the saved value is explicitly false; a missing
            // unit means Hours.
            cbConvertDuration.Checked = !queryWrapper.ConvertDuration.HasValue || queryWrapper.ConvertDuration.Value;
            cbAppend.Checked = queryWrapper.AppendResults;
            // Append can be enabled here because an entity type is now selected; ShowEntityTypes
            // disables it while the type list is refilled.
            cbAppend.Enabled = true;

            // adding recursive
            grpRecursive.Visible = QueryComponent.RecursiveQueryEntities.ContainsKey(EntityType.ToLower());
            // The handler is detached while the saved flag is restored. Otherwise setting Checked
            // could clear the saved root and, when the control is visible, open the root search
            // dialog.
            chkRecursive.CheckedChanged -= chkRecursive_CheckedChanged;
            chkRecursive.Checked = queryWrapper.Recursive ?? false;
            chkRecursive.CheckedChanged += chkRecursive_CheckedChanged;
            grpRecursiveRoot.Visible = chkRecursive.Checked;
            if (chkRecursive.Checked)
            {
                // The saved root is restored only when recursion is on, and the label shows it as
                // TypeName: name.
                _rootEntityId = queryWrapper.RootEntity;
                _rootEntityName = queryWrapper.RootEntityName;
                lblRootItem.Text = _rootEntityId.TypeName + ": " + _rootEntityName;
            }
            // A background count runs so the item-count label matches the loaded query.
            CountResults(QueryScenario.Count);
        }

        /// <summary>
        /// Restores only the first saved order. The field is matched by API name against the
        /// order-by items; if nothing matches, no item is selected, but the ascending flag is still
        /// applied.
        /// </summary>
        private void LoadOrderField(EntityQuery query) {
            if (query.Orders != null && query.Orders.Length > 0) {
                for (int i = 0; i < cbOrderBy.Items.Count; i++) {
                    if (query.Orders[0].FieldName == ((FieldDescription)cbOrderBy.Items[i]).Name) {
                        cbOrderBy.SelectedIndex = i;
                        break;
                    }
                }
                chkAscending.Checked = query.Orders[0].Order == Order.Ascending;
            }
        }

        /// <summary>
        /// Fills the categories in a fixed order (Regular, Link, Pickup) and selects Regular, at
        /// index 0, as the default.
        /// </summary>
        void LoadTypeTypes() {
            lbTypeTypes.Items.Clear();
            lbTypeTypes.Items.AddRange(new object[] { QueryComponent.TypeTypes.Regular, 
                                              QueryComponent.TypeTypes.Link, 
                                              QueryComponent.TypeTypes.Pickup });

            //set Regular Type as default
            lbTypeTypes.SelectedIndex = 0;
        }

        /// <summary>
        /// ChangeType raises this before the category or entity type changes; a handler can set
        /// Cancel to keep the previous selection.
        /// </summary>
        public event ChangeTypeEventHandler TypeChanging;

        

        /// <summary>
        /// Makes sure nodes for deep saved field paths exist in AllNodes. Each path with more than
        /// two dotted parts is walked by field name from the top. Every matched node after the
        /// first that is below level 4 and not yet loaded gets expanded, so the next part can be
        /// found among its new children. Example: Owner.Manager.Name finds Owner, loads the fields
        /// under Manager at i = 1, then finds Name among them.
        /// </summary>
        void ExtendFieldSelected(string[] queryFields = null) {
            var nodesExpanded = false;

            // Paths are sorted as whole strings, then split into field-name parts; two-part paths
            // are skipped below because LoadFieldSelector already adds one level of subfields.
            var fieldNamesArr = from qf in queryFields orderby qf select qf.Split('.');
            foreach (var fields in fieldNamesArr.Where(sf => sf.Length > 2)) {

                var nodesTreeIterator = AllNodes as IList;
                TreeNode lastNode = null;
                for (int i = 0; i < fields.Length; i++) {
                    var found = false;
                    foreach (TreeNode node in nodesTreeIterator) {
                        if (((NodeTagData)node.Tag).FieldName == fields[i]) {
                            found = true;
                            lastNode = node;
                            nodesTreeIterator = node.Nodes;
                            break;
                        }
                    }
                    if (found && i > 0 && lastNode.Level < 4 && ! ((NodeTagData)lastNode.Tag).Expanded) {
                        ExtendAllNodesOnNode(lastNode);
                        nodesExpanded = true;
                    }
                }

            }
            // The visible tree is rebuilt once at the end, and only if something was added.
            if (nodesExpanded) {
                RebuildFieldsTree(null,null);
            }
        }
        /// <summary>
        /// Builds the master field list for an entity description and clears both visible trees.
        /// Top-level fields are ordered by the key (Type == "Entity") + Label, and "False…" sorts
        /// before "True…", so plain fields come first and entity fields second, each group
        /// alphabetical. Every node records its API field name and its referenced entity types in
        /// NodeTagData.
        /// </summary>
        void LoadFieldSelector(EntityDescription ed) {

            AllNodes = new List<TreeNode>();
            tvFields.Nodes.Clear();
            tvSelectedFields.Nodes.Clear();


            foreach (FieldDescription field in ed.AllFields.OrderBy(f=>(f.Type == "Entity").ToString() + f.Label))
            {
                var entityFieldNode = new TreeNode {
                    Text = field.Label,
                    Name = field.Label,
                    Tag = new NodeTagData
                    { 
                        FieldName = field.Name,
                        ReferencedEntities = FieldReferencedEntites(field)
                    }
                };

                // Entity and multi-pick-list fields become containers. When a presentation type is
                // given and it is neither Other nor MultiPickList, one level of subfields is
                // loaded now. Otherwise the node gets only the Object ID and Type Name children.
                // Either way it is marked Expanded, so it is never loaded lazily.
                if (field.Type == "Entity" || field.Type == "MultiPickList") {

                    var supportedPresentationTypes = new string[] {"Other", "MultiPickList"};
                    
	                if (field.PresentationTypeSpecified && supportedPresentationTypes.Contains(field.PresentationType) == false) {
		                var subFields = Account.QueryObject.GetFieldSubFields(field, ed.TypeName);
		                // A field whose subfields can't be obtained is dropped entirely: continue
		                // skips adding it to AllNodes.
		                if (subFields == null) { continue; }
	                    ((NodeTagData)entityFieldNode.Tag).Expanded = true;
	                    foreach (var subField in subFields.OrderBy(f => (f.Type == "Entity").ToString() + f.Label)) {
		                    var subfieldNode = new TreeNode {
							                       Text = subField.Label, 
							                       Name = subField.Label,
							                       Tag = new NodeTagData {
								                       FieldName = subField.Name,
								                       ReferencedEntities = FieldReferencedEntites(subField)
							                       }
						                       };
		                    // An entity subfield that references at least one type gets its own
		                    // Object ID and Type Name leaves. It stays unloaded, so its fields are
		                    // fetched later on expand or check, unless its presentation type is
		                    // Other or it is a multi-pick list.
		                    if (subField.Type == "Entity" || subField.Type == "MultiPickList") {
		                        if (((EntityFieldDescription)subField).ReferencedEntities.Length > 0) {
		                            subfieldNode.Nodes.Add(new TreeNode {
		                                Text = "Object ID", 
		                                Name = "Object ID",
		                                Tag = new NodeTagData { FieldName = "Id" }
		                            });
		                            subfieldNode.Nodes.Add(new TreeNode {
		                                Text = "Type Name", 
		                                Name = "Type Name",
		                                Tag = new NodeTagData { FieldName = "TypeName" }
		                            });

									if (subField.PresentationTypeSpecified && (subField.PresentationType == "Other" || subField.Type == "MultiPickList"))
                                    {
										((NodeTagData)subfieldNode.Tag).Expanded = true;
									}
		                        }
		                    }

		                    entityFieldNode.Nodes.Add(subfieldNode);
	                    }
                    } else {
	                    ((NodeTagData)entityFieldNode.Tag).Expanded = true;
                    }


                    // Every container also gets its own Object ID and Type Name leaves, placed
                    // after any loaded subfields.
                    entityFieldNode.Nodes.Add(new TreeNode {
                        Text = "Object ID",
                        Name = "Object ID",
                        Tag = new NodeTagData { FieldName = "Id" }
                    });
                    entityFieldNode.Nodes.Add(new TreeNode {
                        Text = "Type Name",
                        Name = "Type Name",
                        Tag = new NodeTagData { FieldName = "TypeName" }
                    });
                }

                AllNodes.Add(entityFieldNode);

            }

            //navigation items
            AllNodes.Add(new TreeNode {
                Text = "Object ID",
                Name = "Object ID",
                Tag = new NodeTagData { FieldName = "Id" }
            });
            // The entity's own Object ID and Type Name come last, as top-level entries after all
            // fields.
            AllNodes.Add(new TreeNode {
                Text = "Type Name",
                Name = "Type Name",
                Tag = new NodeTagData { FieldName = "TypeName" }
            });

            // For entity types in the view-link set, an extra column is put straight into the
            // selected tree, so it is part of a new query's fields until it is moved away.
            if (QueryComponent.ViewInCytetiaEntities.Contains(ed.TypeName)) {
                tvSelectedFields.Nodes.Add(new TreeNode{
                    Text="DblClick to View in ObviVel",
                    Tag = new NodeTagData { FieldName = "ViewInCytetia" }
                });
            }

            // With multiple accounts enabled, an account-name column is pre-selected in the same
            // way.
            if (CytetiaAccounts.EnableMultipleAccounts) {
                tvSelectedFields.Nodes.Add(new TreeNode {
                    Text = "ObviVel Account Name",
                    Tag = new NodeTagData { FieldName = "acc$$" }
                });
            }

            // The visible tree is derived from AllNodes using the current filter text.
            RebuildFieldsTree(null, null);
        }


       /// <summary>
       /// Refills the entity list for the chosen category, sorted by name, with no entity selected.
       /// LoadEntityTypeData then sees a null EntityType, clears the field trees and hides the
       /// condition editor. Append stays disabled until an entity is picked.
       /// </summary>
       void ShowEntityTypes() {
            if (lbTypeTypes.SelectedItem != null) {
                cbAppend.Enabled = false;
                cbEntityTypes.Clear();
                cbEntityTypes.SelectedIndex = -1;
                cbEntityTypes.Text = null;
                cbEntityTypes.Items.AddRange(Account.QueryObject.GetEntityTypes((QueryComponent.TypeTypes)lbTypeTypes.SelectedItem)
                    .OrderBy(name => name).ToArray());
                LoadEntityTypeData();
            }
        }

        /// <summary>
        /// Resets everything that depends on the entity type. Only the root group's children are
        /// cleared, so the root And/Or node survives a type change. With an entity selected, the
        /// condition editor, the master field list and the order-by list are built from its
        /// description; the order-by list leaves out fields labelled Text, Comment and Description.
        /// </summary>
        void LoadEntityTypeData() {
            if (tvConditions.Nodes.Count> 0)
                tvConditions.Nodes[0].Nodes.Clear();
            cbOrderBy.SelectedIndex = -1;
            cbOrderBy.Clear();
            if (!String.IsNullOrEmpty(EntityType)) {
                var entityDescription = Account.QueryObject.GetEntityDescription(EntityType);
                ucCE1.ShowNew(EntityType, Account);
                
                LoadFieldSelector(entityDescription);

                cbOrderBy.Items.AddRange(entityDescription.AllFields.Where(f => f.Label != "Text" && f.Label != "Comment" && f.Label != "Description").ToArray());
            } else {
                ucCE1.Hide();
                tvFields.Nodes.Clear();
                tvSelectedFields.Nodes.Clear();
            }
        }

        private string prevTypeType;

        

        /// <summary>
        /// Lets TypeChanging listeners veto a change. On cancel, both combo boxes are set back to
        /// the stored previous values, and restoringTypes is raised meanwhile so the selection
        /// handlers return early instead of reloading. Returns true when there are no listeners or
        /// none of them cancelled.
        /// </summary>
        private bool ChangeType(string newType) {
            var args = new ChangeTypeEventArgs { NewType = newType };
            if (TypeChanging != null) {
                TypeChanging(this, args);
                if (args.Cancel) {
                    restoringTypes = true;
                    lbTypeTypes.SelectedItem = prevTypeType;
                    lbTypeTypes.Text = prevTypeType;
                    cbEntityTypes.SelectedItem = prevType;
                    cbEntityTypes.Text = prevType;
                    restoringTypes = false;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Wired to the category box's SelectionChangeCommitted. An empty string is passed as the
        /// new type because no entity is chosen yet, and the new category is remembered only once
        /// the change is accepted.
        /// </summary>
        void lbTypeTypes_SelectedIndexChanged(object sender, EventArgs e) {
            if (restoringTypes)
                return;
            if (ChangeType("")) {
                ShowEntityTypes();
                prevTypeType = lbTypeTypes.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Removes the selected node together with its children. If that empties the tree, which
        /// happens when the root itself is removed, a new root group is created from the current
        /// And/Or choice, so conditions always have a root to go into.
        /// </summary>
        private void btnRemoveCondition_Click(object sender, EventArgs e) {
            if (tvConditions.SelectedNode != null) {
                tvConditions.SelectedNode.Remove();

                CountResults(QueryScenario.Condition_Changed);
                if (tvConditions.Nodes.Count == 0) {
                    btnAddConditionNode_Click(null,null);
                }
                
            }
        }

        /// <summary>
        /// Checking Select All ticks only top-level leaves; containers are skipped because ticking
        /// them goes through the BeforeCheck auto-select. Unchecking clears every top-level node.
        /// </summary>
        private void cbAllFields_CheckedChanged(object sender, EventArgs e) {
            foreach (TreeNode node in tvFields.Nodes) {
                var isChecked = ((CheckBox)sender).Checked;

                if (node.Nodes == null || node.Nodes.Count == 0 || !isChecked) {
                    node.Checked = isChecked;
                }
            }
        }

        /// <summary>
        /// Enforces the tree shape: a single root group, with groups only under groups. A group has
        /// a null Tag, so a selected node with a Tag is a condition and gets no children. With
        /// nothing selected and an empty tree, the new group becomes the root.
        /// </summary>
        private void btnAddConditionNode_Click(object sender, EventArgs e) {
            if (tvConditions.SelectedNode == null && tvConditions.Nodes.Count > 0) {
                MessageBox.Show("You can only add one node at the root, select a node to add a and/or node to", "Unable to create node!");
                return;
            }

            if (tvConditions.SelectedNode != null && tvConditions.SelectedNode.Tag != null) {
                MessageBox.Show("You can only add a node under a and/or node", "Unable to create node!");
                return;
            }

            var node = new TreeNode { Text = rbAnd.Checked ? "And" : "Or" };
            if (tvConditions.SelectedNode != null) {
                tvConditions.SelectedNode.Nodes.Add(node);
            } else {
                tvConditions.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Receives a new condition from the editor. When a condition is selected, the new one
        /// joins that condition's parent group as a sibling; when a group is selected, it receives
        /// the condition directly. The condition object is kept in Tag, which is what
        /// CreateWhereCondition and the editor read later.
        /// </summary>
        void ConditionAddedHandler(CytetiaSvc.ICondition cond) {
            if (tvConditions.SelectedNode == null) {
                MessageBox.Show("First select a node", "Unable to create condition!");
                return;
            }
            if (tvConditions.SelectedNode.Tag != null) {
                if (tvConditions.SelectedNode.Parent != null && tvConditions.SelectedNode.Parent.Tag == null) {
                    tvConditions.SelectedNode = tvConditions.SelectedNode.Parent;
                } else {
                    MessageBox.Show("You can only add a condition node under a and/or node", "Unable to create condition!");
                    return;
                }
            }

            var node = new TreeNode { Text = cond.ToString(), Tag = cond };
            
            tvConditions.SelectedNode.Nodes.Add(node);
            tvConditions.SelectedNode.Expand();
            CountResults(QueryScenario.Condition_Changed);
        }

        /// <summary>
        /// Rewrites the selected node in place. This relies on the editor editing the currently
        /// selected condition, which tvConditions_AfterSelect sets up.
        /// </summary>
        void ConditionUpdatedHandler(CytetiaSvc.ICondition cond) {
            tvConditions.SelectedNode.Tag = cond;
            tvConditions.SelectedNode.Text = cond.ToString();
            CountResults(QueryScenario.Condition_Changed);
        }

        /// <summary>
        /// Raised while ChangeType puts back the previous selections, so the selection handlers
        /// don't reload data during the rollback.
        /// </summary>
        bool restoringTypes;
        /// <summary>
        /// Last accepted entity type, used by ChangeType to roll back a cancelled change.
        /// </summary>
        string prevType; 
        /// <summary>
        /// Wired to SelectionChangeCommitted. On an accepted change the entity data is reloaded,
        /// and the recursive group is shown only when the lower-cased type is a key of
        /// RecursiveQueryEntities. Any previous root and recursive flag are dropped, and a count
        /// runs. If Append was already on, setAppendState runs silently so the new field list gets
        /// its Object ID column back.
        /// </summary>
        void lbEntityTypes_SelectedIndexChanged(object sender, EventArgs e) {
            if (!restoringTypes && ChangeType(cbEntityTypes.SelectedItem.ToString())){
                if (cbEntityTypes.SelectedIndex > -1) {
                    prevType = cbEntityTypes.SelectedItem.ToString();
                    LoadEntityTypeData();

                    //deal with the recursive
                    this.grpRecursive.Visible = QueryComponent.RecursiveQueryEntities.ContainsKey(this.EntityType.ToLower());
                    this.grpRecursiveRoot.Visible = false;
                    this.chkRecursive.Checked = false;
                    _rootEntityId = null;
                    _rootEntityName = null;

                    CountResults(QueryScenario.Count);
                    cbAppend.Enabled = true;
                    if (cbAppend.Checked) {
                        setAppendState(true);
                    }
                    

                }
            }
        }

        /// <summary>
        /// The checks run in sequence and each failing one overwrites the message, so only the last
        /// failing check is shown. For example, a missing recursive root is reported even when
        /// fields are also missing. Returns false after showing the message.
        /// </summary>
        public bool ValidateInput() {
            string error = null;
            if (String.IsNullOrEmpty(EntityType)) {
                error = "Please choose an entity";
            }

            if (tvSelectedFields.Nodes.Count == 0) {
                error = "Please select at least one result field";
            }

            if (this.grpRecursive.Visible && this.chkRecursive.Checked && this._rootEntityId == null) {
                error = "Please choose a root entity for recursive query";
            }
            
            if (!string.IsNullOrEmpty(error)) {
                MessageBox.Show(error, "Query", MessageBoxButtons.OK);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Full query with result fields and ordering, as used for running it.
        /// </summary>
        public CytetiaSvc.EntityQueryWrapper CreateQuery() {
            return CreateQuery(false);
        }

        /// <summary>
        /// Builds a wrapper from the current control state. With isCount set, result fields and
        /// ordering are skipped and the missing-type message is suppressed. Returns null when no
        /// entity type is selected; the options and the recursive root are filled in before that
        /// check.
        /// </summary>
        private CytetiaSvc.EntityQueryWrapper CreateQuery(bool isCount) {
            var _qry = new CytetiaSvc.EntityQueryWrapper();
            var eq = new CytetiaSvc.EntityQuery();
            _qry.Query = eq;
            _qry.SheetProperty = SheetProperty;
            _qry.AccountId = Account.OrgId;
            _qry.AccountName = Account.OrgName;
            _qry.RefreshOnLoad = cbRefreshOnOpen.Checked;
            _qry.IgnoreTimePart = cbIgnoreTimePart.Checked;
            _qry.useOrgTimezone = cbUseOrgTimezone.Checked;
            _qry.ConvertDuration = cbConvertDuration.Checked;
            _qry.TargetDurationUnit = (cbTargetDurationUnit.SelectedIndex > -1) ?
                (DurationUnit?)cbTargetDurationUnit.Items[cbTargetDurationUnit.SelectedIndex] : null;
            _qry.AppendResults = cbAppend.Checked;
            _qry.MaximumResults = Convert.ToInt32(nudMaxItems.Value);
            // Recursion counts only when the recursive group is shown for this entity type; a
            // ticked box in a hidden group is ignored.
            bool recursive = this.grpRecursive.Visible && this.chkRecursive.Checked;
            _qry.Recursive = recursive;
            if (recursive)
            {
                _qry.RootEntity = this._rootEntityId;
                _qry.RootEntityName = this._rootEntityName;
            }
            eq.TypeName = EntityType;
            if (String.IsNullOrEmpty(eq.TypeName)) {
                if (!isCount)
                    MessageBox.Show("Choose a type", "Invalid search");
                return null;
            }

            if (tvConditions.Nodes != null && tvConditions.Nodes.Count > 0) {
                // The whole conditions tree is passed through its root node, and
                // CreateWhereCondition maps its groups and conditions to the Where.
                eq.Where =QueryComponent.CreateWhereCondition(tvConditions.Nodes[0]);
            }

            if (!isCount)
                LoadSelectedFields(_qry);

            // The page size shrinks for wide queries. Above 50 fields it is MAX_PAGE_SIZE scaled
            // by 50 / field count, so 100 fields give half of MAX_PAGE_SIZE. For counts Fields is
            // null, so the full page size applies.
            var maxRows = eq.Fields != null && eq.Fields.Length > 50 ?
                   (int)((50d / eq.Fields.Length) * QueryComponent.MAX_PAGE_SIZE)
                   : QueryComponent.MAX_PAGE_SIZE;
            // The limit is the smaller of that page size and MaximumResults; a 200-row maximum
            // under a larger page size gives 200.
            maxRows = (_qry.MaximumResults ?? maxRows) > maxRows ? maxRows : _qry.MaximumResults ?? maxRows;

            eq.Paging = new Paging { Limit = maxRows, LimitSpecified = true };
            // Ordering is added only for real runs with a sort field chosen, and it holds that
            // single field.
            if (cbOrderBy.SelectedIndex != -1 && !isCount) {
                var order = new CytetiaSvc.OrderBy() {
                    OrderSpecified = true,
                    Order = chkAscending.Checked ? CytetiaSvc.Order.Ascending : CytetiaSvc.Order.Descending,
                    FieldName = ((FieldDescription)cbOrderBy.SelectedItem).Name
                };
                eq.Orders = new CytetiaSvc.OrderBy[] { order };
            }

            return _qry;
        }

        /// <summary>
        /// Counts matching items in the background and writes the number into the count label. The
        /// query is built with isCount, so fields and ordering are left out; with no entity type
        /// nothing runs.
        /// </summary>
        public void CountResults(QueryScenario qs)
        {
            var q = CreateQuery(true);
            // No entity type, no query to count.
            if (q == null)
                return;
          
            //init this seperatlty cause we don't want to sort.
            Utils.DoInBackGround(delegate(object ob)
            {
                var countq = new CytetiaSvc.CountQuery { Query = q.CytetiaQuery };
                var count = q.Account.QueryObject.RunQuery(countq, qs, q.useOrgTimezone ?? true);

                try
                {
                    // The label is updated through Invoke because this code runs off the UI
                    // thread; exceptions, such as a control that has no window handle yet, are
                    // swallowed.
                    lblItemsCount.Invoke(new Utils.BackGroundWork<object>(_ => lblItemsCount.Text = "Number of items:" + count), new object[] { null });
                }
                catch
                {
                    // just in case they are not on the sheet yet
                }
            }, null);
        }

        /// <summary>
        /// Flattens the selected tree into the query's field list. A top-level leaf adds its own
        /// field name. A container adds one parent.child path per child instead of itself, so field
        /// B under field A gives key "A.B" with text "LabelA.LabelB". The dictionary drops repeated
        /// paths, and its keys become Query.Fields.
        /// </summary>
        void LoadSelectedFields(CytetiaSvc.EntityQueryWrapper qry) {
            var dict = new Dictionary<string, string>();
            foreach (TreeNode node in tvSelectedFields.Nodes) {
                if (node.Nodes != null && node.Nodes.Count > 0) {
                    foreach (TreeNode subNode in node.Nodes) {
                        var key = ((NodeTagData)node.Tag).FieldName + "." + ((NodeTagData)subNode.Tag).FieldName;
                        if (!dict.ContainsKey(key)) {
                            dict.Add(key, node.Text + "." + subNode.Text);
                        }
                    }
                } else {
                    var key = ((NodeTagData)node.Tag).FieldName;
                    if (!dict.ContainsKey(key)) {
                        dict.Add(key, node.Text);
                    }
                }
            }
            qry.FieldNames = dict;
            qry.Query.Fields = dict.Select(e => e.Key).ToArray();
        }

        
        /// <summary>
        /// Recreates a saved selection. Each selected node whose field is missing from the saved
        /// list is ticked and the rest are unticked, and MoveNodes(false) sends the ticked ones
        /// back to the available side. Each saved path is then looked up by field name in the
        /// visible tree and ticked, and MoveNodes(true) moves them across. SortSelectedFields
        /// restores the saved order.
        /// </summary>
        void LoadFromSelectedFields(string[] fields) {
            var fs = fields.ToList();
            
            foreach (TreeNode node in tvSelectedFields.Nodes) {
                node.Checked = !fs.Contains(((NodeTagData)node.Tag).FieldName);
            }
            MoveNodes(false, false);
            for (var i = 0; i < fields.Length; i++) {
                var field = fields[i];
                TreeNode node = GetNode(field.Split('.'), tvFields.Nodes, true);
                if (node != null) {
                    // A saved path that lands on a container takes its first child instead. The
                    // array entry gets ".Id" appended so the sort step can still match it, which
                    // rewrites the caller's array.
                    if (node.Nodes.Count > 0) {
                        node = node.Nodes[0];
                        fields[i] = field + ".Id"; // add the id in the end of the rest result set
                    }
                    node.Checked = true;
                }
            }
            MoveNodes(true, false);

            SortSelectedFields(fields);
        }
        /// <summary>
        /// Walks the saved paths from last to first and moves each match to the front, so the final
        /// order equals the saved order: for A, B, C, C moves first, then B goes in front of it,
        /// then A. A match on a child path also moves that child to the front of its parent, and
        /// the parent to the top.
        /// </summary>
        void SortSelectedFields(string[] fields) {
            for (var i = fields.Length - 1; i >= 0; i-- ) {
                foreach (TreeNode node in tvSelectedFields.Nodes) {
                    if (((NodeTagData)node.Tag).FieldName == fields[i]) {
                        node.Remove();
                        tvSelectedFields.Nodes.Insert(0, node);
                    } else if (node.Nodes != null) {
                        foreach (TreeNode subNode in node.Nodes) {
                            if (((NodeTagData)node.Tag).FieldName + "." + ((NodeTagData)subNode.Tag).FieldName == fields[i]) {
                                subNode.Remove();
                                node.Nodes.Insert(0, subNode);
                                if (tvSelectedFields.Nodes[0] != node) {
                                    node.Remove();
                                    tvSelectedFields.Nodes.Insert(0, node);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects nodes to move, depth first. A node qualifies when it is ticked, when its linked
        /// display copy is ticked, or when all is set; the second test makes master nodes in
        /// AllNodes follow ticks made in tvFields. Returns null rather than an empty list when
        /// nothing qualifies.
        /// </summary>
        List<TreeNode> findSelectedNodes(IList collection, bool all) {
            List<TreeNode> nodes = null;
            foreach (TreeNode childNode in collection) {
                var nodeTag = (NodeTagData) childNode.Tag;
                if ((childNode.Checked || (nodeTag != null && nodeTag.Node != null && nodeTag.Node.Checked) )|| all) {
                    if (nodes == null) {
                        nodes = new List<TreeNode> { childNode };
                    } else {
                        nodes.Add(childNode);
                    }
                }
                if (childNode.Nodes.Count > 0) {
                    var cnodes = findSelectedNodes(childNode.Nodes, all);
                    if (nodes == null) {
                        nodes = cnodes;
                    } else if (cnodes != null) {
                        nodes.AddRange(cnodes);
                    }
                }
            }
            return nodes;
        }

        /// <summary>
        /// Moves ticked fields between the available side (AllNodes, not the visible tree) and the
        /// selected tree. A move to the right is refused as a whole if it would exceed
        /// MAX_NUMBER_OF_FIELDS. Only nodes without referenced entity types move; containers stay
        /// put. Afterwards the visible tree is rebuilt from AllNodes.
        /// </summary>
        void MoveNodes(bool right, bool all) {
            IList treeNodesOnLeft = right ? (IList)AllNodes : tvSelectedFields.Nodes;
            IList treeNodesOnRight = right ? tvSelectedFields.Nodes : (IList)AllNodes;
            var selectedNodes = findSelectedNodes(treeNodesOnLeft, all);
            if (selectedNodes != null ) {
                // The count adds every collected node, containers included, to the nodes already
                // on the right.
                if (right && selectedNodes.Count + tvSelectedFields.Nodes.Count > QueryComponent.MAX_NUMBER_OF_FIELDS) {
                    MessageBox.Show("Number of fields in query should not exceed "
                       + QueryComponent.MAX_NUMBER_OF_FIELDS.ToString() + " fields."
                       , "Invalid selection!");
                    return;
                }
                tvFields.BeginUpdate();
                tvSelectedFields.BeginUpdate();
                
                try {
                foreach (var node in selectedNodes) {
                    if ((node.Tag as NodeTagData).ReferencedEntities == null || (node.Tag as NodeTagData).ReferencedEntities.Length == 0) { // truly a leaf, no further parsing
                        var textArray = node.Text.Split('.');
                        var fieldNameArray = ((NodeTagData)node.Tag).FieldName.Split('.');

                        string fieldName = null;
                        string text = null;
                        // Moving left keeps only the last path segment, and the node goes back
                        // under its parent, which is found by display text.
                        if (!right) {
                            fieldName = fieldNameArray[fieldNameArray.Length - 1];
                            text = textArray[textArray.Length - 1];
                        } else {
                            // Moving right walks up the master tree and joins the segments: leaf
                            // Name under field Owner gives the field path Owner.Name and the text
                            // Owner.Name.
                            var pathNode = node;
                            do {
                                fieldName = ((NodeTagData) pathNode.Tag).FieldName + (fieldName == null ? "" : "." + fieldName);
                                text = pathNode.Text + (text == null ? "" : "." + text);
                                pathNode = pathNode.Parent;
                            } while (pathNode != null);
                        }

                        var newNode = new TreeNode {
                            Text = text,
                            Name = text, 
                            Tag = new NodeTagData {
                                FieldName = fieldName,
                                ReferencedEntities = ((NodeTagData) node.Tag).ReferencedEntities
                        }};

                        if (right) {
                            tvSelectedFields.Nodes.Add(newNode);
                        } else {
                            if (textArray.Length == 1) {
                                treeNodesOnRight.Add(newNode);
                            } else {
                                GetNode(string.Join(".", textArray, 0, textArray.Length - 1).Split('.'), treeNodesOnRight, false).Nodes.Add(newNode);
                            }
                        }

                        // The original is removed from its parent or from the top-level list, so a
                        // field exists on one side only.
                        if (node.Parent != null) {
                            node.Parent.Nodes.Remove(node);
                        } else {
                            treeNodesOnLeft.Remove(node);
                        }

                    }
                }
                } finally {
                    tvSelectedFields.EndUpdate();
                    tvFields.EndUpdate();
                }
            }
            RebuildFieldsTree(null,null);
            // After a move to the right, Select All is reset and the last selected field is
            // highlighted.
            if (right) {
                cbAllFields.Checked = false;
                if (tvSelectedFields.Nodes.Count > 0)
                    tvSelectedFields.SelectedNode = tvSelectedFields.Nodes[tvSelectedFields.Nodes.Count - 1];
            } 
            tvSelectedFields.Refresh();
        }

        /// <summary>
        /// Follows a path down from a list of top-level nodes, matching each segment by display
        /// text, or by FieldName when useFieldName is set. Returns null when any segment is
        /// missing, and an empty path also gives null.
        /// </summary>
        TreeNode GetNode(string[] nodeText, IList treeNodes, bool useFieldName = false) {
            
            TreeNode node = null;
                foreach (var text in nodeText) {
                    var found = false;
                    foreach (TreeNode child in node == null ? treeNodes : node.Nodes) {
                        if ((!useFieldName && child.Text == text) || (useFieldName && ((NodeTagData)child.Tag).FieldName == text)) {
                            found = true;
                            node = child;
                            break;
                        }
                    }
                    if (!found) {
                        return null;
                    }
                }
            return node;
        }

        private void btnRight_Click(object sender, EventArgs e) {
            MoveNodes(true, false);
        }
        private void btnLeft_Click(object sender, EventArgs e) {
            MoveNodes(false, false);
        }
        /// <summary>
        /// The double-arrow buttons pass all = true, so every node on the source side is collected
        /// regardless of ticks.
        /// </summary>
        private void btnAllRight_Click(object sender, EventArgs e) {
            MoveNodes(true, true);
        }
        private void btnAllLeft_Click(object sender, EventArgs e) {
            MoveNodes(false, true);
        }

        private void btnUp_Click(object sender, EventArgs e) {
            SetFieldOrder(true);
        }

        private void btnDown_Click(object sender, EventArgs e) {
            SetFieldOrder(false);
        }
        
        /// <summary>
        /// Moves the highlighted field within its own sibling list. A single step changes the index
        /// by ±1, while all-the-way uses 0 or Count. The index is clamped to 0..Count-1 before the
        /// node is removed and reinserted, so with 5 siblings the last one moving down stays at 4.
        /// Focus returns to the tree so the node stays highlighted.
        /// </summary>
        void SetFieldOrder(bool up, bool allTheWay = false)
        {
            var node = tvSelectedFields.SelectedNode;
            if (node == null) {
                MessageBox.Show("First select a node", "Unable to order nodes");
                return;
            }
            var collection = node.Parent == null
                  ? tvSelectedFields.Nodes
                  : node.Parent.Nodes;

            int nodeIndex = allTheWay
                              ? (up ? 0 : collection.Count)
                              : node.Index + (up ? -1 : 1);
            nodeIndex = Math.Max(0, nodeIndex);
            nodeIndex = Math.Min(collection.Count - 1, nodeIndex);
            collection.Remove(node);
            collection.Insert(nodeIndex, node);
            tvSelectedFields.Select();
            tvSelectedFields.SelectedNode = node;
        }

        /// <summary>
        /// Master list of the available field nodes for the current entity; tvFields shows filtered
        /// copies of it. Null until LoadFieldSelector runs.
        /// </summary>
        public List<TreeNode> AllNodes { get; set; }

        /// <summary>
        /// Restarting the timer debounces typing: the rebuild runs 500 ms after the last keystroke,
        /// and RebuildFieldsTree stops the timer.
        /// </summary>
        private void tbFilter_TextChanged(object sender, EventArgs e) {
            tmrSearchField.Stop();
            tmrSearchField.Start();
        }

        void ShowBottmHack(TreeView tv) {
            tv.Refresh();
        }

        void btnConditionDown_Click(object sender, EventArgs e) {
            SortConditions(false);
        }

        void btnConditonUp_Click(object sender, EventArgs e) {
            SortConditions(true);
        }

        /// <summary>
        /// Moves the selected condition node one step up or down. Skipping past plain conditions,
        /// it looks for the nearest sibling group in that direction and moves into it: at the end
        /// of that group when going up, at the start when going down. With no such group, the node
        /// leaves its parent for the grandparent. A group directly under the root swaps places with
        /// the root instead.
        /// </summary>
        void SortConditions(bool isUp) {
            var node = tvConditions.SelectedNode;
            if (node == null) {
                MessageBox.Show("First select a node", "Unable to order nodes");
                return;
            }
            // The root itself never moves.
            if (node.Parent == null) {
                return;
            }
            var collection = node.Parent.Nodes;

            int nodeIndex = node.Index + (isUp ? -1 : 1);
            while (nodeIndex >= 0 && nodeIndex < collection.Count) {
                if (collection[nodeIndex].Tag == null) {
                    var dest = collection[nodeIndex];
                    collection.Remove(node);
                    dest.Nodes.Insert(isUp ? dest.Nodes.Count : 0, node);
                    dest.Expand();
                    tvConditions.Select();
                    tvConditions.SelectedNode = node;
                    return;
                }

                nodeIndex += (isUp ? -1 : 1);
            }

            // Leaving the parent puts the node just before it in the grandparent when going up,
            // and just after it when going down.
            if (node.Parent.Parent != null) {
                var parentIndex = node.Parent.Index + (isUp ? 0 : 1);

                var parentCollection = node.Parent.Parent;
                collection.Remove(node);
                parentCollection.Nodes.Insert(parentIndex, node);
            } else if (node.Tag == null) {
                var dest = node.Parent;
                tvConditions.Nodes.Remove(dest);
                collection.Remove(node);
                node.Nodes.Add(dest);
                tvConditions.Nodes.Add(node);
                node.Expand();
            }

            tvConditions.Select();
            tvConditions.SelectedNode = node;
        }

        /// <summary>
        /// Shows the SQL-like text of the current Where; when the text is empty, a note that no
        /// conditions exist is shown instead.
        /// </summary>
        private void btnSql_Click(object sender, EventArgs e) {
            CytetiaSvc.Condition cond = null;
            if (tvConditions.Nodes != null && tvConditions.Nodes.Count > 0) {
                cond = QueryComponent.CreateWhereCondition(tvConditions.Nodes[0]);
            }
            var sql = QueryComponent.GetSQLFromWhereCondition(cond);
            MessageBox.Show(string.IsNullOrEmpty(sql)? "There are no added conditions.":sql, "Equivalent Sql");
        }

        /// <summary>
        /// Counts fields for the limit check. A selected container counts as its number of
        /// children, at least 1. On the available side, a master leaf or master child counts when
        /// its display copy is ticked, and counts anyway when all is set.
        /// </summary>
        int CountSelectedNodes(bool all) {
            int sn = 0;
            foreach (TreeNode node in tvSelectedFields.Nodes) {
                sn += Math.Max(node.Nodes.Count, 1);
            }

            var an = AllNodes.Sum(n => {
                if (n.Nodes.Count == 0) {
                    return (((NodeTagData)n.Tag).Node != null && (((NodeTagData)n.Tag).Node.Checked || all)) ? 1 : 0;
                }
                int i = 0;
                foreach (TreeNode nn in n.Nodes) {
                    if (((NodeTagData)nn.Tag).Node != null && (((NodeTagData)nn.Tag).Node.Checked || all)) {
                        i++;
                    }
                }
                return i;
            });
            return sn + an;
        }

        /// <summary>
        /// If the spinner text is cleared, Value stays unchanged, and on leave the text is refilled
        /// from Value with thousands separators.
        /// </summary>
        private void nudMaxItems_Leave(object sender, EventArgs e) {
            if (string.IsNullOrEmpty(nudMaxItems.Text)) {
                nudMaxItems.Text = nudMaxItems.Value.ToString("#,##0");
            }
        }

        /// <summary>
        /// Switches the editor to match the selection: a condition opens in edit mode for
        /// ConditionUpdated, and a group or an empty selection opens a new condition for the
        /// current entity type.
        /// </summary>
        private void tvConditions_AfterSelect(object sender, TreeViewEventArgs e) {
            if (tvConditions.SelectedNode != null && tvConditions.SelectedNode.Tag is ICondition) {
                ucCE1.ShowEdit((ICondition)tvConditions.SelectedNode.Tag, EntityType, false,Account);
            } else {
                if (!string.IsNullOrEmpty(EntityType)) {
                    ucCE1.ShowNew(EntityType, Account);
                }
            }
        }

        private void QueryForm_FormClosing(object sender, FormClosingEventArgs e) {
            Trace.Write("Query Form Closing on " + DateTime.Now);
        }

        private void btnUpAllTheWay_Click(object sender, EventArgs e) {
            SetFieldOrder(true,true);
        }

        private void btnDownAllTheWay_Click(object sender, EventArgs e) {
            SetFieldOrder(false,true);
        }

        /// <summary>
        /// Append relies on an Object ID column. When Append is on and the selected tree has no
        /// top-level Object ID, one is added, and its master node is removed from AllNodes so it
        /// isn't offered twice. The user is asked first only for a loaded query that isn't silent.
        /// Cancelling unchecks Append, which re-enters through CheckedChanged and re-enables the
        /// buttons.
        /// </summary>
        void setAppendState(bool silent = false) {
            if (cbAppend.Checked) {
                if (tvSelectedFields.Nodes.Find("Object ID", false).Count() == 0) {
                    if (silent || NewQuery || MessageBox.Show("The 'Object ID' field was added. This will clear the results on the first run.", "Append results", MessageBoxButtons.OKCancel) == DialogResult.OK) {

                        tvSelectedFields.Nodes.Add(new TreeNode {
                            Text = "Object ID",
                            Name = "Object ID",
                            Tag = new NodeTagData { FieldName = "Id"  }
                        });
                        var objectIdNode = AllNodes.First(n => n.Text == "Object ID");
                        AllNodes.Remove(objectIdNode);
                    } else {
                        cbAppend.Checked = false;
                        return;
                    }
                }
                SetFieldButtonState(NewQuery);
            } else {
                SetFieldButtonState(true);
            }
        }

        /// <summary>Changes the state of most buttons on the query form</summary>
        private void cbAppend_CheckedChanged(object sender, EventArgs e) {
            setAppendState();
        }

        /// <summary>Enables/Disables buttons when clicking on the Append box.</summary>
        /// <param name="enable">Value to be assigned to enabled on the buttons.</param>
        private void SetFieldButtonState(bool enable) {
            var buttons = new[] { btnAllLeft, btnAllRight, btnLeft, btnRight, btnUp, btnUpAllTheWay, btnDown, btnDownAllTheWay };
            foreach (var b in buttons) {
                b.Enabled = enable;
            }
        }

        /// <summary>
        /// Wired to Click in the designer; the unit list can be used only while conversion is on.
        /// </summary>
        void cbConvertDuration_CheckedChanged(object sender, EventArgs e) {
            cbTargetDurationUnit.Enabled = cbConvertDuration.Checked;
        }

        /// <summary>
        /// Gives the referenced entity types of an entity field, and null for any other field;
        /// MoveNodes and CopyFromAllNodes treat null as a plain leaf.
        /// </summary>
        private string[] FieldReferencedEntites(FieldDescription fd) {
            var efd = fd as EntityFieldDescription;
            return efd != null ? efd.ReferencedEntities : null; 
        }

        /// <summary>
        /// Loads a container's children lazily: for each referenced entity type, all of its fields
        /// are appended as children. Entity-valued fields get Object ID and Type name leaves so
        /// they can be expanded later. A node that references several types gets their fields one
        /// after another, so labels can repeat. Does nothing when no types are referenced.
        /// </summary>
        private void ExtendAllNodesOnNode(TreeNode baseNode) {
            var extendedEntities = ((NodeTagData)baseNode.Tag).ReferencedEntities;
            if (extendedEntities == null || extendedEntities.Length == 0) return;
            foreach (string typeName in extendedEntities) {

                IEnumerable<TreeNode> extenedNodes = Account.QueryObject.GetEntityDescription(typeName).AllFields
                    .Select(field => {
                        var fieldNode = new TreeNode {
                            Name = field.Label,
                            Text = field.Label,
                            Tag = new NodeTagData { 
                                FieldName = field.Name,
                                ReferencedEntities = FieldReferencedEntites(field)
                            }};
                        var efd = field as EntityFieldDescription;
                        if (efd != null && efd.ReferencedEntities.Length > 0) {
                            fieldNode.Nodes.Add(new TreeNode {
                                Text = "Object ID",
                                Name = "Object ID",
                                Tag = new NodeTagData { FieldName = "Id" }
                            });
                            fieldNode.Nodes.Add(new TreeNode {
                                Text = "Type name",
                                Name = "Type Name",
                                Tag = new NodeTagData { FieldName = "TypeName" }
                            });
                        }
                        return fieldNode;
                    });

                if (extenedNodes != null) {
                    baseNode.Nodes.AddRange(extenedNodes.ToArray());
                    ((NodeTagData)baseNode.Tag).Expanded = true;
                }
            }
        }

        /// <summary>
        /// Copies a master node and its matching descendants into a display node for the filter
        /// text. The text is split on dots: the first part must occur in the lower-cased label, and
        /// the rest is matched one level down. A top-level node with a one-part search is searched
        /// through even without a match, so "name" keeps Owner when its child Name matches. The
        /// master's Tag.Node is set to the copy, or to null when nothing matches.
        /// </summary>
        private TreeNode CopyFromAllNodes(TreeNode copyFrom , string searchText, int level) {
            var searchParts = searchText.Split('.');
            
            var labelMatches = copyFrom.Text.ToLower().Contains(searchParts[0]);
            if ((labelMatches || ( level==0 && searchParts.Length == 1)) ) {
                List<TreeNode> children = null;

                // With a dotted search, unloaded nodes at levels 1 to 3 are expanded first so the
                // later parts can match their fields.
                if (!((NodeTagData)copyFrom.Tag).Expanded && level < 4 && level > 0 && searchText.Contains(".")) {
                    ExtendAllNodesOnNode(copyFrom);
                }
                foreach (TreeNode child in copyFrom.Nodes) {
                    var nodeSearch = labelMatches && searchParts.Length == 1 ? "" :(level == 0 && searchParts.Length == 1 ? searchText : string.Join(".", searchParts, 1, searchParts.Length - 1));
                    var childNode = CopyFromAllNodes(child, nodeSearch, level + 1);
                    if (childNode != null) {
                        if (children == null) {
                            children = new List<TreeNode>();
                        }
                       children.Add(childNode);
                    }

                }
                if ((searchParts.Length == 1 && labelMatches) || children != null ) {
                    var newNode = new TreeNode {Text = copyFrom.Text,
                                                Name = copyFrom.Name,
                                                Tag = new NodeTagData { 
                                                    FieldName = ((NodeTagData) copyFrom.Tag).FieldName, 
                                                    Node = copyFrom,
                                                    Level = level 
                                                }};
                    // A leaf that references entity types hasn't been loaded yet, so its copy is
                    // greyed out, and tvFields_BeforeCheck and autoSelectSubNodes refuse it.
                    if (copyFrom.Nodes == null || copyFrom.Nodes.Count == 0) {
                        if ((copyFrom.Tag as NodeTagData).ReferencedEntities != null && (copyFrom.Tag as NodeTagData).ReferencedEntities.Length > 0) {
                            newNode.ForeColor = Color.LightGray;
                        }
                    }

                    if (children != null) {
                        newNode.Nodes.AddRange(children.ToArray());
                    }
                    ((NodeTagData)copyFrom.Tag).Node = newNode;
                    return newNode;

                }
            }
            
            ((NodeTagData)copyFrom.Tag).Node = null;
            return null;
        }

        /// <summary>
        /// Replaces tvFields with filtered copies of AllNodes, sorts them with NodeSorter using the
        /// search text, expands a lone root and selects the first node. Exceptions are swallowed;
        /// for example, when nothing matches, Nodes[0] throws. The finally block stops the debounce
        /// timer, so one pause in typing triggers one rebuild.
        /// </summary>
        private void RebuildFieldsTree(object sender, EventArgs e) {
            try {
                tvFields.BeginUpdate();
                if (tvFields.TreeViewNodeSorter == null) {
                    tvFields.TreeViewNodeSorter = new NodeSorter();
                }
                var searchText = tbFilter.Text.ToLower();
                ((NodeSorter) tvFields.TreeViewNodeSorter).SearchText = searchText;
                tvFields.Nodes.Clear();
                if (AllNodes != null) {
                    AllNodes.ForEach(v => {
                        TreeNode node = CopyFromAllNodes(v, searchText, 0);
                        if (node != null) {
                            tvFields.Nodes.Add(node);
                        }
                    });
                }
                tvFields.Sort();
                if (tvFields.Nodes.Count == 1) {
                    tvFields.Nodes[0].Expand();
                }
                ShowBottmHack(tvFields);
                tvFields.SelectedNode = tvFields.Nodes[0];
            } catch {
            } finally {
                tvFields.EndUpdate();
                this.tmrSearchField.Stop();
            }
        }

        /// <summary>
        /// Chooses what to tick when a node is double-clicked or checked. A greyed node gives
        /// false, and a leaf is simply ticked. For a container, the master is loaded if needed, and
        /// its field description is looked up on the entity type or on the parent's referenced
        /// types. A pick list, or an Other field that references exactly one pickup entity type,
        /// ticks Object ID; a ReferenceToObject field ticks the first of Name, DisplayName or Title
        /// that exists.
        /// </summary>
        private bool autoSelectSubNodes(object sender, EventArgs e, TreeNode checkedContainerNode = null) {
            var rtn = false;
            var treeView = sender as TreeView;
            TreeNode node = checkedContainerNode != null ? checkedContainerNode : treeView.SelectedNode;
            
            if (node.ForeColor == Color.LightGray) {
                return false;
            }
            
            if (node.Nodes.Count > 0) {
                NodeTagData nodeTagData = (NodeTagData) node.Tag;
                
                if (!((NodeTagData)nodeTagData.Node.Tag).Expanded && nodeTagData.Level < 4) {
                    ExtendAllNodesOnNode(node);
                }

                if (nodeTagData != null) {
                    FieldDescription fd = null;
                    foreach (var className in nodeTagData.Node.Parent == null ? new string[] { EntityType } : ((NodeTagData) nodeTagData.Node.Parent.Tag).ReferencedEntities) {
                        fd = Account.QueryObject.GetFieldDescription(nodeTagData.FieldName, Account.QueryObject.GetEntityDescription(className), true);
                        if (fd != null) break;
                    }
                    if (fd != null && fd.PresentationTypeSpecified) {
                        var parentNode = ((NodeTagData)node.Tag).Node;
                        var picklist = fd.PresentationTypeSpecified && fd.PresentationType == "PickList";
                        if (!picklist) {
                            var rd = fd as EntityFieldDescription;
                            if (rd != null && rd.PresentationTypeSpecified && rd.PresentationType == "Other" && rd.ReferencedEntities.Length ==1 && Account.QueryObject.GetEntityDescription(rd.ReferencedEntities[0]) is PickupEntityDescription) {
                                picklist = true;
                            }
                        }
                        if (picklist) {
                            var objectIdNode = GetNode(new string[] { "Object ID" }, parentNode.Nodes);
                            if (objectIdNode != null) {
                                objectIdNode.Checked = true;
                                // When called from BeforeCheck, the display copy is also ticked
                                // and scrolled into view, because that copy is the node the user
                                // clicked.
                                if (checkedContainerNode != null) {
                                    var subNodeTag = objectIdNode.Tag as NodeTagData;
                                    if (subNodeTag != null && subNodeTag.Node != null) {
                                        subNodeTag.Node.Checked = true;
                                        subNodeTag.Node.EnsureVisible();
                                    }
                                }
                                rtn = true;
                            }
                        }
                        else if (fd.PresentationType == "ReferenceToObject") {
                            var nameNode = GetNode(new string[] { "Name" }, parentNode.Nodes, true);
                            if (nameNode == null) {
                                nameNode = GetNode(new string[] { "DisplayName" }, parentNode.Nodes, true);
                            }
                            if (nameNode == null) {
                                nameNode = GetNode(new string[] { "Title" }, parentNode.Nodes, true);
                            }
                            if (nameNode != null) {
                                nameNode.Checked = true;
                                if (checkedContainerNode != null) {
                                    var subNodeTag = nameNode.Tag as NodeTagData;
                                    if (subNodeTag != null && subNodeTag.Node != null) {
                                        subNodeTag.Node.Checked = true;
                                        subNodeTag.Node.EnsureVisible();
                                    }
                                }
                                rtn = true;
                            }
                        }
                    }
                }

            } else {
                node.Checked = true;
                rtn = true;
            }
            return rtn;
        }
        
        /// <summary>
        /// Shared by both trees: a double-click on the available tree moves right and one on the
        /// selected tree moves left, but only when autoSelectSubNodes ticked something.
        /// </summary>
        private void tvFields_DoubleClick(object sender, EventArgs e) {
            var treeView = sender as TreeView;
            if (autoSelectSubNodes(sender, e)) {
                MoveNodes(treeView == tvFields, false);
            }
        }

        private void cbUseOrgTimezone_CheckedChanged(object sender, EventArgs e) {
            ucCE1.useOrgTimezone = cbUseOrgTimezone.Checked;
        }

        /// <summary>
        /// Lets the user pick the recursive root, of the type that RecursiveQueryEntities maps the
        /// current entity to. OK, Retry and Yes all accept, and the first selected pair gives the
        /// name (Key) and the EntityId (Value). Any other result keeps the previous root. The label
        /// and the count are refreshed either way.
        /// </summary>
        private void btnSearchRootItem_Click(object sender, EventArgs e) {
            EntitySearchForm dlg = new EntitySearchForm(this.Account);
            dlg.Initialize("Select Entity", "Select",
                QueryComponent.RecursiveQueryEntities[this.EntityType.ToLower()], SelectionMode.One);
            var result = dlg.ShowDialog(this.btnSearchRootItem);
            if (result == DialogResult.OK || result == DialogResult.Retry || result == DialogResult.Yes)
            {
                var kvp = (KeyValuePair<string, object>)dlg.SelectedObject.Cast<object>().ToArray()[0];
                this._rootEntityId = (EntityId)kvp.Value;
                this._rootEntityName = kvp.Key;
            }
            dlg.Dispose();
            lblRootItem.Text = this._rootEntityId == null ? "" : this._rootEntityId.TypeName + ": " + this._rootEntityName;
            CountResults(QueryScenario.Condition_Changed);
        }

        /// <summary>
        /// Turning recursion on shows the root picker and hides sorting. A stored root whose type
        /// no longer matches the mapped type is dropped, and the search dialog opens at once when
        /// the control is visible. Turning recursion off only recounts.
        /// </summary>
        private void chkRecursive_CheckedChanged(object sender, EventArgs e)
        {
            grpRecursiveRoot.Visible = chkRecursive.Checked;
            grpOrders.Visible = !chkRecursive.Checked;
            if (chkRecursive.Checked)
            {
                //clean the root if it's of a different type.
                if (this._rootEntityId != null && this._rootEntityId.TypeName.ToLower() != QueryComponent.RecursiveQueryEntities[this.EntityType.ToLower()].ToLower())
                {
                    this._rootEntityId = null;
                    this._rootEntityName = null;
                }
                if (this.Visible)
                {
                    this.btnSearchRootItem_Click(null, null);
                }
            }
            else
            {
                CountResults(QueryScenario.Condition_Changed);
            }

        }

        /// <summary>
        /// Loads a display node on expand when its master isn't loaded yet and is below level 4.
        /// The master gets its fields and is copied again with an empty search at the same level.
        /// The display node's children are replaced by that copy's children, keeping the first of
        /// any repeated label.
        /// </summary>
        private void tvFields_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var nodeTagData = (NodeTagData) e.Node.Tag;
            if (! ((NodeTagData)nodeTagData.Node.Tag).Expanded && nodeTagData.Level < 4)
            {
                ExtendAllNodesOnNode(nodeTagData.Node);
                var copyresults = CopyFromAllNodes(nodeTagData.Node, "", nodeTagData.Level);
                e.Node.Nodes.Clear();
                foreach (var n in copyresults.Nodes.Cast<TreeNode>().GroupBy(n => n.Text).Select(x => x.FirstOrDefault()).Where(x => x != null))
                {
                    e.Node.Nodes.Add(n);
                }
            }
        }

        /// <summary>
        /// Per-node data shared by the master and display trees. FieldName is the API name: one
        /// segment, or a dotted path on selected nodes. Node links a master to its current display
        /// copy and a copy back to its master. Level is the display depth used for the level-4
        /// limit, and Expanded means the children are already loaded.
        /// </summary>
        public class NodeTagData {
            public string FieldName { get; set; }
            public TreeNode Node { get; set; }
            public string[] ReferencedEntities { get; set; }
            public int Level { get; set; }
            public bool Expanded { get; set; }
        }

        private void lnkWiki_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("http://help.vendor.example/index.php/Excel_Reporting");
        }

        /// <summary>
        /// Greyed nodes can't be ticked. Ticking a container is redirected: it expands,
        /// autoSelectSubNodes ticks a suitable child, and the container's own tick is cancelled, so
        /// only leaves end up ticked.
        /// </summary>
        private void tvFields_BeforeCheck(object sender, TreeViewCancelEventArgs e) {
            if (e.Node.ForeColor == Color.LightGray) {
                e.Cancel = true;
                return;
            }

            if (e.Node.Nodes.Count > 0 && !e.Node.Checked) {
                e.Node.Expand();
                autoSelectSubNodes(sender, e, e.Node);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// An inactive account's item can't be ticked, because the new state is forced back to
        /// unchecked.
        /// </summary>
        private void lvAccounts_ItemCheck(object sender, ItemCheckEventArgs e) {
            var lvi = (sender as ListView).Items[e.Index] as AccountListViewItem;
            if (!lvi.account.Active) {
                e.NewValue = CheckState.Unchecked;
            }
        }

        private void pctFields_MouseHover(object sender, EventArgs e) {
toolTip1.Show("1) To reorder fields -\n     select a field by highlighing it's name \n     and use the Up/Down buttons\n2) To remove a field from the list - \n     pick it's tick-box, \n     and use the return to originl list button", pctFields, 0, 20);
        }

        private void pctCondition_MouseLeave(object sender, EventArgs e) {
            toolTip1.Hide(pctCondition);
        }

        private void pctCondition_MouseHover(object sender, EventArgs e) {
            toolTip1.Show("Instructions:\n1. Add and/or nodes (they can be nested).\n2. Add conditions to these nodes.\n3. Highlight the node you want to add to/remove/re-order.\n4. Tick-on filters you want to select in run-time\n", pctCondition, 0, 20);
        }

        private void pctFields_MouseLeave(object sender, EventArgs e) {
            toolTip1.Hide(pctFields);
        }

        private class AccountListViewItem : ListViewItem {
            public AccountService account;
        }
	}
}
