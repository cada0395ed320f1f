/*
 * Builds or edits one query condition on an entity's fields. ShowNew and ShowEdit store the
 * account, entity and edit or run-time state, then Display resets the controls. Display either
 * shows the field as a fixed label (run-time edit) or fills cbFieldName with a tree of fields,
 * with related entities loaded one level deep and deeper levels loaded on Expand. Choosing a field
 * loads its operators, and choosing an operator builds value controls in pnlWhere through
 * WhereController; LastWhereControlsSelection stops rebuilds when nothing relevant changed. Add
 * and Update get a condition from the controller, translate hop conditions through
 * account.QueryObject, then raise ConditionAdded or ConditionUpdated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using ExcelCytetia.Logic;

namespace Excel4Cytetia.Logic
{
    public partial class ConditionEditor : UserControl
    {
        public delegate void DataDelegate<T>(T data);
        /// <summary>
        /// Raised by btnAdd_Click only after a condition was built and, for a hop condition,
        /// translated; a failed step shows a message and raises nothing.
        /// </summary>
        public event DataDelegate<ICondition> ConditionAdded;
        /// <summary>
        /// Raised by btnUpdate_Click under the same rules as ConditionAdded.
        /// </summary>
        public event DataDelegate<ICondition> ConditionUpdated;

        /// <summary>
        /// Source of entity and field descriptions (QueryObject), the org id compared in ShowNew
        /// and the org name used in warnings; set before every Display.
        /// </summary>
        LoginComponent account;

        /// <summary>
        /// Set only by ShowEdit, so after ShowNew it still holds the last edited condition;
        /// Display, GetFieldDescriptor and SetOperator read it.
        /// </summary>
        private ICondition Condition { get; set; }
        private String EntityName { get; set; }
        /// <summary>
        /// True after ShowEdit: enables Update, and Display then selects and fills the field from
        /// Condition.
        /// </summary>
        private bool IsEdit { get; set; }
        /// <summary>
        /// When true, the field comes from Condition rather than the picker, and only Update is
        /// offered.
        /// </summary>
        private Boolean IsRunTime { get; set; }
        /// <summary>
        /// Passed to TranslateHopCondition when a hop condition is added or updated.
        /// </summary>
        public Boolean useOrgTimezone { get; set; }

        /// <summary>
        /// Key of the value controls now in pnlWhere: [0] is the entity name for entity fields or
        /// the field type otherwise, [1] the operator name or operator kind; compared and replaced
        /// by PreventReloadingControls.
        /// </summary>
        object[] LastWhereControlsSelection = new object[2] { "", "" };

        /// <summary>
        /// Stays hidden until the first Display sets Visible.
        /// </summary>
        public ConditionEditor()
        {
            InitializeComponent();
            Visible = false;
        }

        /// <summary>
        /// Always runs Display, so edit state is rebuilt even for the same entity.
        /// </summary>
        public void ShowEdit(ICondition Condition, String EntityName, Boolean runTime, LoginComponent account)
        {
            this.account = account;
            this.Condition = Condition;
            this.EntityName = EntityName;
            this.IsEdit = true;
            this.IsRunTime = runTime;
            Display();
        }

        /// <summary>
        /// A new condition has nothing to update, so Update is disabled before either path below.
        /// </summary>
        public void ShowNew(String entityName, LoginComponent account)
        {
            IsEdit = false;
            btnUpdate.Enabled = IsEdit;

            // With the same entity and org, the loaded list and current selection are reused and
            // only the Update button state changes; after a run-time edit the layout is rebuilt.
            if (!IsRunTime && this.EntityName == entityName && this.account.OrgId == account.OrgId)
            {
                Show();
                return;
            }

            // Clearing run-time mode makes Display take the field-picker path.
            this.IsRunTime = false;
            this.account = account;
            this.EntityName = entityName;
            Display();
        }


        /// <summary>
        /// Builds the picker tree for one entity. Plain fields become one item each; each entity
        /// field becomes one item per referenced entity, narrowed to that entity. Under a parent
        /// item, names are prefixed: parent Name "Account" and child "Name" give "Account.Name",
        /// FullName is the parent's FullName plus "." plus the child's Label, BaseEntity is the
        /// parent's first referenced entity and RootBaseEntity the parent's BaseEntity. Returns
        /// null, not an empty list, when no field passes the filter.
        /// </summary>
        List<ListObject> getFieldDescriptions(EntityDescription ed, int level = 0, int maxLevel = 1, ListObject previousLevel = null)
        {
            List<ListObject> ret = null;
            // Entity fields for which GetEntityNameFromFieldDescriptor returns null are left out.
            foreach (FieldDescription fld in 
                     ed.Fields.Where(fd => !(fd is EntityFieldDescription) || QueryComponent.GetEntityNameFromFieldDescriptor(fd, ed.TypeName, null) != null).ToArray())
            {
                if (!(fld is EntityFieldDescription))
                {
                    // The prefixes below are written to the object read back from fld's JSON, not
                    // to fld.
                    FieldDescription descriptor = fld.ToJson().FromJson<FieldDescription>();
                    if (previousLevel != null)
                    {
                        EntityFieldDescription desc = previousLevel.Value as EntityFieldDescription;
                        descriptor.Name = desc.Name + "." + descriptor.Name;
                        descriptor.FullName = desc.FullName + "." + descriptor.Label;
                        descriptor.BaseEntity = desc.ReferencedEntities.Length > 0 ? desc.ReferencedEntities[0] : "";
                        descriptor.RootBaseEntity = desc.BaseEntity;
                    }
                    ListObject fdl = new ListObject { Text = descriptor.FullName, Value = descriptor, level = level };
                    if (ret == null)
                    {
                        ret = new List<ListObject> { fdl };
                    }
                    else
                    {
                        ret.Add(fdl);
                    }
                }
                else
                {
                    EntityFieldDescription field = fld as EntityFieldDescription;
                    foreach (string entityName in field.ReferencedEntities)
                    {
                        // Each referenced entity gets its own item whose ReferencedEntities holds
                        // only that entity.
                        EntityFieldDescription descriptor = field.Duplicate() as EntityFieldDescription;
                        descriptor.ReferencedEntities = new[] { entityName };
                        // The entity is named only when there is a choice: a field labelled
                        // "Owner" referencing "User" and "Team" yields "Owner (User)" and "Owner
                        // (Team)"; with one entity it stays "Owner".
                        string clarifier = field.ReferencedEntities.Length > 1 ? String.Format(" ({0})", entityName) : "";
                        descriptor.FullName = descriptor.Label + clarifier;
                        if (previousLevel != null)
                        {
                            EntityFieldDescription desc = previousLevel.Value as EntityFieldDescription;
                            descriptor.Name = desc.Name + "." + descriptor.Name;
                            descriptor.FullName = desc.FullName + "." + descriptor.Label + clarifier;
                            descriptor.BaseEntity = desc.ReferencedEntities.Length > 0 ? desc.ReferencedEntities[0] : "";
                            descriptor.RootBaseEntity = desc.BaseEntity;
                        }

                        // Expanded is true only when children are loaded now (level below
                        // maxLevel).
                        ListObject item = new ListObject { Text = descriptor.FullName, Value = descriptor, level = level, Expanded = level < maxLevel };
                        // Children: none for presentation type "Other"; a full recursive load one
                        // level down while level < maxLevel; a single placeholder item "dum" at
                        // level == maxLevel, which cbFieldName_Expand replaces; none beyond. From
                        // Display (0, 1): top entity fields get loaded children, and their entity
                        // children get the placeholder.
                        List<ListObject> list = (field.PresentationTypeSpecified && field.PresentationType == "Other") ? null :
                            (level >= maxLevel ? 
                                level != maxLevel ? null : new List<ListObject> { new ListObject { Text = "dum" } }: 
                                getFieldDescriptions(account.QueryObject.GetEntityDescription(entityName), level + 1, 1, item));
                        if (list != null)
                        {
                            // The key puts a bool before the text, so "False…" (plain fields)
                            // sorts before "True…" (entity fields), then alphabetically within
                            // each.
                            item.SubList.AddRange(list.OrderBy(sf => (sf.Value is EntityFieldDescription) + sf.Text));
                        }
                        if (ret == null)
                        {
                            ret = new List<ListObject> { item };
                        }
                        else
                        {
                            ret.Add(item);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// With a field: load its operators preselecting the condition's one, then let the field's
        /// controller fill pnlWhere from the condition. Without one: only a warning naming the
        /// field and org.
        /// </summary>
        private void ShowField(FieldDescription fd, ICondition Condition, Panel pnlWhere)
        {
            if (fd != null)
            {
                LoadByFieldDescription(fd, true);
                WhereController.GetControler(fd, account).SetWhereControls(Condition, pnlWhere);
            }
            else
                MessageBox.Show("Field '" + Condition.FieldName + "' is not available on account '" + account.OrgName + "'", "Edit Condition", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// Resets all controls, then rebuilds them for the current mode; the only place that makes
        /// the control visible.
        /// </summary>
        private void Display ()
        {
            // Clears the controls key so the first load after Display is never skipped as
            // unchanged.
            this.LastWhereControlsSelection = new object[2] { "", "" };
            cbFieldName.SelectedItem = null;
            cbOperator.Items.Clear();
            cbOperator.Text = "";
            pnlWhere.Controls.Clear();
            cbOperator.Hide();

            // Run-time edit: the field is fixed, so it is shown as a label and only Update is
            // offered.
            if (IsRunTime)
            {
                cbFieldName.Hide();
                lblField.Show();
                btnAdd.Hide();
                btnUpdate.Show();

                lblField.Text = Condition.FieldDisplayName;

                FieldDescription fieldDescription = GetFieldDescriptor();
                ShowField(fieldDescription, Condition, pnlWhere);
                // Without a field description no condition can be rebuilt, so Update is removed.
                if (fieldDescription == null) btnUpdate.Hide();
            }
            else
            {
                cbFieldName.Show();
                lblField.Hide();
                btnAdd.Show();
                btnUpdate.Show();

                btnUpdate.Enabled = IsEdit;
                // Picker path: the tree is built fresh from the entity description each time
                // Display runs.
                EntityDescription ed = account.QueryObject.GetEntityDescription(EntityName);

                List<ListObject> fieldDescriptions = new List<ListObject>();
                fieldDescriptions.AddRange(getFieldDescriptions(ed, 0, 1));
                if (IsEdit)
                {
                    // Only names with three or more parts, such as "Account.Owner.Name", need
                    // this: top items already carry the second level. The top item "Account" and
                    // its child "Account.Owner" are found, and the child's real fields are loaded
                    // so SetByValue can match the full name.
                    String[] parts = Condition.FieldName.Split('.');
                    if (parts.Length > 2)
                    {
                        IEnumerable<ListObject> fldsEntity = fieldDescriptions.Where(fd => (fd.Value as FieldDescription).Name == parts[0]);
                        if (fldsEntity.Count() > 0)
                        {
                            foreach (ListObject fld in fldsEntity)
                            {
                                IEnumerable<ListObject> fldsRef = fld.SubList.Where(sf => (sf.Value as FieldDescription).Name == parts[0] + "." + parts[1]); 
                                if (fldsRef.Count() > 0)
                                {
                                    foreach (ListObject k in fldsRef)
                                    {
                                        if (!k.Expanded)
                                        {
                                            // Called with level 2 and maxLevel 1, so the loaded
                                            // entity fields get no children.
                                            k.SubList = getFieldDescriptions(account.QueryObject.GetEntityDescription((k.Value as EntityFieldDescription).ReferencedEntities[0]), k.level + 1, k.level, k);
                                            k.Expanded = true;
                                        }
                                    }
                                    
                                }
                            }
                        }
                    }
                }
                // Same ordering as within sublists: plain fields first, then entity fields, each
                // by text.
                cbFieldName.LoadValues(fieldDescriptions.OrderBy(f => 
                    (f.Value is EntityFieldDescription) + f.Text).ToList());

                if (IsEdit)
                {
                    // Picks the tree item for Condition; the first check that applies decides. A
                    // non-hop condition on an entity field narrowed to one entity must also match
                    // the condition's referenced entity, separating "Owner (User)" from "Owner
                    // (Team)". A hop condition must match the translated query's type as
                    // BaseEntity, and for two hops the inner In query's type as BaseEntity and the
                    // outer type as RootBaseEntity. Otherwise the name alone decides.
                    cbFieldName.SetByValue<FieldDescription>(fd =>
                    {

                        if (!Condition.IsSub() && fd.Name == Condition.FieldName && fd is EntityFieldDescription && (fd as EntityFieldDescription).ReferencedEntities.Length == 1)
                        {
                            Excel4Cytetia.CytetiaSvc.FieldExpression leftExpression = null;
                            try
                            {
                                // Only these four condition types supply a left expression here;
                                // any exception leaves it null and the later checks decide.
                                leftExpression =
                                Condition is Excel4Cytetia.CytetiaSvc.OneOfCondition ? (Condition as Excel4Cytetia.CytetiaSvc.OneOfCondition).LeftExpression :
                                Condition is Excel4Cytetia.CytetiaSvc.MultiPickListOneOfCondition ? (Condition as Excel4Cytetia.CytetiaSvc.MultiPickListOneOfCondition).LeftExpression :
                                Condition is Excel4Cytetia.CytetiaSvc.BlankCondition ? (Condition as Excel4Cytetia.CytetiaSvc.BlankCondition).LeftExpression :
                                Condition is CurrentUserCondition ? (Condition as CurrentUserCondition).LeftExpression :
                                                                     null;
                            }
                            catch
                            {
                            }

                            if (leftExpression != null && !string.IsNullOrEmpty(leftExpression.referencedEntity))
                            {
                                return
                                    fd.Name == Condition.FieldName && (fd as EntityFieldDescription).ReferencedEntities[0] == leftExpression.referencedEntity;
                            }
                        }

                        if (!string.IsNullOrEmpty(fd.BaseEntity) && Condition.IsSub())
                        {
                            Condition trCondition = ((Excel4Cytetia.CytetiaSvc.Condition)Condition).TranslatedHopCondition;
                            if (trCondition != null && trCondition is Excel4Cytetia.CytetiaSvc.Compare)
                            {
                                // The translated hop is a comparison whose right side is a query
                                // over the hopped entity.
                                EntityQuery query = (EntityQuery)((QueryExpression)((Excel4Cytetia.CytetiaSvc.Compare)trCondition).RightExpression).Query;
                                // One hop: no RootBaseEntity. An entity field whose entity differs
                                // from the condition's referenced entity is rejected before the
                                // name and base entity are compared.
                                if (string.IsNullOrEmpty(fd.RootBaseEntity))
                                {
                                    EntityFieldDescription fld = fd as EntityFieldDescription;
                                    if (fld != null)
                                    {
                                        FieldCondition cond = Condition as FieldCondition;
                                        if (cond != null)
                                        {
                                            string bEntity = cond.LeftExpression.referencedEntity;
                                            if (fld != null && !String.IsNullOrEmpty(bEntity) && bEntity != fld.ReferencedEntities[0])
                                            {
                                                return false;
                                            }
                                        }
                                    }

                                    return fd.Name == Condition.FieldName && fd.BaseEntity == query.TypeName;
                                }
                                else
                                {
                                    // Two hops: the outer query filters with an In whose right
                                    // side is the inner query.
                                    Compare comp = query.Where as Compare;
                                    if (comp != null && comp.Operator == Excel4Cytetia.CytetiaSvc.Operator.In)
                                    {
                                        EntityQuery inQuery = (EntityQuery)((QueryExpression)comp.RightExpression).Query;
                                        return fd.Name == Condition.FieldName && fd.BaseEntity == inQuery.TypeName && fd.RootBaseEntity == query.TypeName; 
                                    }
                                }
                            }
                        }
                        
                        return fd.Name == Condition.FieldName; 
                    });


                    // In edit mode IsRunTime is false, so this returns the item SetByValue
                    // selected, or null, which ShowField reports as unavailable.
                    FieldDescription selectedField = GetFieldDescriptor();
                    ShowField(selectedField, Condition, pnlWhere);
                }
                else
                {
                    cbFieldName.SelectedItem = null;
                }
            }

            Visible = true;
        }

        /// <summary>
        /// Returns the field the condition is about. Outside run-time mode that is simply the
        /// picker's selection; at run time it is rebuilt from Condition and the entity
        /// descriptions, with Name, BaseEntity and a readable FullName set to match the picker's
        /// items.
        /// </summary>
        private FieldDescription GetFieldDescriptor()
        {
            if (IsRunTime)
            {
                EntityDescription ed = account.QueryObject.GetEntityDescription(EntityName);
                if (Condition.IsSub())
                {
                    // For "Account.Owner.Name" the parts are "Account", "Owner", "Name"; part 0 is
                    // looked up on the root entity only for its label and entity count.
                    string[] fieldNameParts = Condition.FieldName.Split('.');
                    EntityFieldDescription fd = ed.AllFields.FirstOrDefault(fld => fld.Name == fieldNameParts[0]) as EntityFieldDescription;

                    Condition trCondition = ((Excel4Cytetia.CytetiaSvc.Condition)Condition).TranslatedHopCondition;
                    if (trCondition != null && trCondition is Excel4Cytetia.CytetiaSvc.Compare)
                    {
                        EntityQuery query = (EntityQuery)((QueryExpression)((Excel4Cytetia.CytetiaSvc.Compare)trCondition).RightExpression).Query;
                        var ruleCMP = query.Where as Excel4Cytetia.CytetiaSvc.Compare;
                        // From here ed is the hopped entity, which the FullName clarifiers below
                        // also print.
                        ed = account.QueryObject.GetEntityDescription(query.TypeName);
                        // Two hops: part 1 is read on the hopped entity and part 2 on the In
                        // query's entity. With single-entity "Account", "Owner" referencing
                        // several entities, inner type "User" and label "Name", FullName is
                        // "Account.Owner (User).Name".
                        if (ruleCMP != null && ruleCMP.Operator == Excel4Cytetia.CytetiaSvc.Operator.In)
                        {
                            EntityQuery inQuery = (EntityQuery)((QueryExpression)ruleCMP.RightExpression).Query;
                            EntityDescription inEd = account.QueryObject.GetEntityDescription(inQuery.TypeName);
                            FieldDescription inFd = account.QueryObject.GetFieldDescription(fieldNameParts[1], ed, false).Duplicate();
                            FieldDescription finalFd = account.QueryObject.GetFieldDescription(fieldNameParts[2], inEd, false).Duplicate();
                            finalFd.RootBaseEntity = query.TypeName;
                            finalFd.BaseEntity = inQuery.TypeName;
                            finalFd.Name = Condition.FieldName;
                            finalFd.FullName = fd.Label+(fd.ReferencedEntities.Length>1? " (" +  ed.TypeName + ")." : ".")+ 
                                inFd.Label + ((inFd as EntityFieldDescription).ReferencedEntities.Length > 1 ? " (" + inQuery.TypeName + ")." : ".") + finalFd.Label;
                            return finalFd;

                        }

                        // One hop: everything after part 0 is looked up on the hopped entity, so
                        // "Account.Name" looks up "Name".
                        FieldDescription subFd = account.QueryObject.GetFieldDescription(string.Join(".", fieldNameParts, 1, fieldNameParts.Length - 1), ed, false).Duplicate();
                        EntityFieldDescription subEntityFd = subFd as EntityFieldDescription;
                        bool multipleReferences = false;
                        if (subEntityFd != null)
                        {
                            FieldCondition subCondition = Condition as FieldCondition;
                            // Recorded before narrowing below, since narrowing leaves one entity
                            // and would hide that the name needs one.
                            if (subEntityFd.ReferencedEntities.Length > 1)
                                multipleReferences = true;
                            if (subCondition != null && !string.IsNullOrEmpty(subCondition.LeftExpression.referencedEntity))
                                subEntityFd.ReferencedEntities = new[] { subCondition.LeftExpression.referencedEntity };
                        }
                        // The description gets the full dotted name and hopped base entity, so its
                        // Name matches Condition.FieldName.
                        subFd.BaseEntity = query.TypeName;
                        subFd.Name = Condition.FieldName;
                        subFd.FullName = fd.Label + (fd.ReferencedEntities.Length > 1 ? " (" + ed.TypeName + ")." : ".") + subFd.Label;
                        if (multipleReferences)
                            subFd.FullName = subFd.FullName + " (" + subEntityFd.ReferencedEntities[0] + ")";
                        return subFd;
                    }
                }
                // Non-hop conditions, and hop conditions whose translation is not a comparison,
                // look up the whole name on the root entity.
                FieldCondition fieldCondition = Condition as FieldCondition;
                FieldDescription field = account.QueryObject.GetFieldDescription(Condition.FieldName, ed, false);
                if (fieldCondition != null)
                {
                    String entity = fieldCondition.LeftExpression.referencedEntity;
                    EntityFieldDescription entityField = field as EntityFieldDescription;
                    // A condition stored without its entity keeps the field's own entities.
                    if (entityField != null && !String.IsNullOrEmpty(entity))
                    {
                        // Narrowed as in getFieldDescriptions: "Owner" with entity "Team" among
                        // several becomes "Owner (Team)".
                        EntityFieldDescription narrowedField = entityField.Duplicate() as EntityFieldDescription;
                        narrowedField.ReferencedEntities = new[] { entity };
                        string clarifier = entityField.ReferencedEntities.Length > 1 ? String.Format(" ({0})", entity) : "";
                        narrowedField.FullName = narrowedField.Label + clarifier;
                        return narrowedField;
                    }
                }
                return field;
                 
            }
            
            return cbFieldName.SelectedItem as FieldDescription;
        }

        /// <summary>
        /// Checks run in order: a field, then an operator, then a condition from pnlWhere; each
        /// failure shows its own message and stops.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (GetFieldDescriptor() == null)
            {
                MessageBox.Show("First select a field", "Unable to create condition");
                return;
            }

            if (String.IsNullOrEmpty(cbOperator.Text))
            {
                MessageBox.Show("First select an operator", "Unable to create condition");
                return;
            }

            // The controller for the field turns the value controls and operator text into a
            // condition, or null when input is missing.
            ICondition newCondition = WhereController.GetControler(GetFieldDescriptor(), account).GetCondition(pnlWhere, cbOperator.Text);

            if (newCondition == null)
            {
                MessageBox.Show("Unable to create condition (have you selected all fields)", "Unable to create condition");
                return;
            }
            // Hop conditions must be translated before they are raised. If translation throws,
            // its error is shown and nothing is raised.
            if (newCondition.IsSub())
            {
                try
                {
                    FieldDescription fd = GetFieldDescriptor();
                    // BaseEntity and RootBaseEntity tell the translator which entities the hop
                    // passes through.
                    var hopres = account.QueryObject.TranslateHopCondition((Excel4Cytetia.CytetiaSvc.Condition)newCondition, account.QueryObject.GetEntityDescription(EntityName),
                                                                            QueryScenario.Check_Hop_Condition, useOrgTimezone, fd.BaseEntity, fd.RootBaseEntity);
                    ((Excel4Cytetia.CytetiaSvc.Condition)newCondition).SetTranslation(hopres);
                }
                catch (Exception ex)
                {
                    Utils.ReportError(ex);
                    return;
                }
            }
            if (ConditionAdded != null)
                ConditionAdded(newCondition);
        }


        /// <summary>
        /// Same build-and-translate path as btnAdd_Click, without the field and operator checks,
        /// and raising ConditionUpdated; reached from Update or a controller's ConditionUpdate.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            ICondition newCondition = WhereController.GetControler(GetFieldDescriptor(), account).GetCondition(pnlWhere, cbOperator.Text);

            if (newCondition == null)
            {
                MessageBox.Show("Unable to create condition (have you selected all fields)", "Unable to create condition");
                return;
            }
            if (newCondition.IsSub())
            {
                try
                {
                    FieldDescription fd = GetFieldDescriptor();
                    var hopres = account.QueryObject.TranslateHopCondition((Excel4Cytetia.CytetiaSvc.Condition)newCondition, account.QueryObject.GetEntityDescription(EntityName), 
                                                                            QueryScenario.Check_Hop_Condition, useOrgTimezone, fd.BaseEntity, fd.RootBaseEntity);
                    ((Excel4Cytetia.CytetiaSvc.Condition)newCondition).SetTranslation(hopres);
                }
                catch (Exception ex)
                {
                    Utils.ReportError(ex);
                    return;
                }
            }

            if (ConditionUpdated != null)
                ConditionUpdated(newCondition);
        }

        /// <summary>
        /// A new field gets its operators with the first one selected, unless the controls key is
        /// unchanged.
        /// </summary>
        private void cbFieldName_SelectedValueChanged(object sender, EventArgs e)
        {
            FieldDescription fd = GetFieldDescriptor();
            if (PreventReloadingControls(fd))
                return;

            LoadByFieldDescription(cbFieldName.SelectedItem as FieldDescription, false);
        }

        /// <summary>
        /// Returns true when pnlWhere already holds controls for this field and operator, so they
        /// are kept. Every false return stores the new key; with no field the key becomes nulls and
        /// false is returned.
        /// </summary>
        private bool PreventReloadingControls(FieldDescription fd)
        {
            if (fd == null)
            {
                LastWhereControlsSelection = new object[2];
                return false;
            }
            string entityName = QueryComponent.GetEntityNameFromFieldDescriptor(fd, EntityName, null);
            // The operator's item text, or "" when none is selected.
            string opName = cbOperator.SelectedIndex >= 0 ? cbOperator.Items[cbOperator.SelectedIndex].ToString() : "";
            // Entity fields rebuild whenever the referenced entity or the operator text changes.
            if (fd.Type == "Entity")
            {
                if (entityName == (string)LastWhereControlsSelection[0] && opName == (string)LastWhereControlsSelection[1])
                    return true;
                LastWhereControlsSelection = new object[2] { entityName, opName };
                return false;
            }

            string ctrlType = "";
            // The first operator (index 0) and no operator both give "". Otherwise "Cytetia_op"
            // when the underscored name is an Operator member, "Between" for Between, and
            // "DateOps" for the rest.
            if (cbOperator.SelectedIndex > 0)
                ctrlType = Enum.GetNames(typeof(Operator)).Contains(opName.ToUnderScore()) ? "Cytetia_op" : (opName == "Between" ? "Between" : "DateOps");

            // Keeps controls when type and kind match, so two Operator members on one string field
            // share controls; "DateOps" always rebuilds.
            if (fd.Type.ToString() == (string)LastWhereControlsSelection[0] && ctrlType == (string)LastWhereControlsSelection[1] && ctrlType != "DateOps")
                return true;
            LastWhereControlsSelection = new object[2] { fd.Type.ToString(), ctrlType };
            return false;
        }

        /// <summary>
        /// Clears pnlWhere, loads the field's operators, selects one (the condition's when
        /// fromCondition, else the first), records the key, then builds controls for the selected
        /// operator.
        /// </summary>
        public void LoadByFieldDescription(FieldDescription field, Boolean fromCondition)
        {
            pnlWhere.Controls.Clear();
            LoadOperators(field);
            SetOperator(fromCondition);
            // Records the field and operator the controls below are built for, so that picking
            // another operator of this field builds its own controls.
            PreventReloadingControls(field);

            if (field != null)
            {
                IWhereController whereController;
                // Controls are built for GetFieldDescriptor's result, which at run time is the
                // rebuilt description rather than field. Spaces in the operator text become
                // underscores, so "Not Me" becomes "Not_Me".
                pnlWhere.Controls.AddRange(WhereController.GetWhereControls(cbOperator.Text.Replace(" ", "_"), GetFieldDescriptor(), pnlWhere, EntityName, out whereController, account));
                pnlWhere.BringToFront();

                // Lets the value controls trigger Add or Update themselves, and ask whether each
                // is currently allowed.
                whereController.ConditionNew += new EventHandler(whereController_ConditionNew);
                whereController.ConditionUpdate += new EventHandler(whereController_ConditionUpdate);
                whereController._AllowToAdd = () => btnAdd.Visible && btnAdd.Enabled;
                whereController._AllowToUpdate = () => btnUpdate.Enabled;
            }
        }

        /// <summary>
        /// This is wired to SelectionChangeCommitted, so it runs only on user picks. Index changes
        /// made in SetOperator do not reach it.
        /// </summary>
        private void cbOperator_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds controls only when the key changed; same wiring as LoadByFieldDescription
            // but using the picked item.
            FieldDescription fd = GetFieldDescriptor();
            if (!PreventReloadingControls(fd))
            {
                pnlWhere.Controls.Clear();
                if (fd != null)
                {
                    IWhereController whereController;
                    pnlWhere.Controls.AddRange(WhereController.GetWhereControls(cbOperator.SelectedItem.ToString().Replace(" ", "_"), fd, pnlWhere, EntityName, out whereController, account).ToArray());
                    pnlWhere.BringToFront();

                    whereController.ConditionNew += new EventHandler(whereController_ConditionNew);
                    whereController.ConditionUpdate += new EventHandler(whereController_ConditionUpdate);
                    whereController._AllowToAdd = () => btnAdd.Visible && btnAdd.Enabled;
                    whereController._AllowToUpdate = () => btnUpdate.Enabled;
                }
            }
            // For entity fields whose second control is a button, the button is clicked right
            // away, even when the controls were not rebuilt.
            if (fd is EntityFieldDescription && pnlWhere.Controls.Count > 1 && pnlWhere.Controls[1] is Button)
            {
                cbOperator.Text = cbOperator.Items[cbOperator.SelectedIndex].ToString();
                cbOperator.Refresh();
                // Pending messages are processed so the operator text is repainted before the
                // button's click runs.
                Application.DoEvents();
                ((Button)pnlWhere.Controls[1]).PerformClick();
            }
        }

        /// <summary>
        /// sender and e are not read by btnUpdate_Click, so nulls are passed.
        /// </summary>
        void whereController_ConditionUpdate(object sender, EventArgs e)
        {
            this.btnUpdate_Click(null, null);   
        }

        /// <summary>
        /// Like the update handler, forwards to btnAdd_Click with nulls.
        /// </summary>
        void whereController_ConditionNew(object sender, EventArgs e)
        {
            this.btnAdd_Click(null, null);            
        }

        /// <summary>
        /// With no field the operator box is emptied and hidden.
        /// </summary>
        private void LoadOperators(FieldDescription fd)
        {
            cbOperator.Items.Clear();
            cbOperator.Clear();
            if (fd != null)
            {
                cbOperator.Items.AddRange(WhereController.GetOperators(fd, EntityName));

                cbOperator.Show();
            }
            else
                cbOperator.Hide();
        }

        /// <summary>
        /// With fromCondition, a CurrentUserCondition maps "Equal" to "Me" and anything else to
        /// "Not Me"; other conditions look up their spacified operator name. A name not in the list
        /// gives index -1, so nothing is selected.
        /// </summary>
        private void SetOperator(Boolean fromCondition)
        {
            if (fromCondition)
            {
                if (Condition is Excel4Cytetia.CytetiaSvc.CurrentUserCondition)
                    cbOperator.SelectedIndex = cbOperator.Items.IndexOf(Condition.OperatorName == "Equal" ? "Me" : "Not Me");
                else
                    cbOperator.SelectedIndex = cbOperator.Items.IndexOf(Condition.OperatorName.Spacify());
                return;
            }
            else if (cbOperator.Items.Count > 0)
                cbOperator.SelectedIndex = 0;
            else
            {
                // No operators: the selection and typed text are both cleared.
                cbOperator.SelectedIndex = -1;
                cbOperator.Text = String.Empty;
            }
        }

        /// <summary>
        /// sender is the tree item being expanded. Only entity items at levels 0 and 1 load
        /// children, and since maxLevel equals the item's level, the loaded children get no
        /// sublists of their own. A null result leaves the existing SubList as it was.
        /// </summary>
        private void cbFieldName_Expand(object sender, EventArgs e)
        {
            ListObject lo = sender as ListObject; 
            if (lo.Value is EntityFieldDescription && lo.level < 2)
            {
                List<ListObject> foundFDs = getFieldDescriptions(account.QueryObject.GetEntityDescription((lo.Value as EntityFieldDescription).ReferencedEntities[0]), lo.level + 1, lo.level, lo);
                if (foundFDs != null)
                {
                    lo.SubList.Clear();
                    lo.SubList.AddRange(foundFDs);
                    lo.Expanded = true;
                }
            }
        }
    }
}
