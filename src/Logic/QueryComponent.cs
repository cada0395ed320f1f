/*
 * Runs saved entity queries against a remote service for one or more accounts and writes the
 * results into Excel worksheets. Static entry points (RefreshQueries, RefreshQuery, EditQuery,
 * CopyQuery) read the queries stored on a sheet through GetWorkSheetQueries, check them with
 * ValidateQueries and lay out header columns with CreateListViewColumns. They then hand each query
 * to its account's own QueryComponent, whose RunQuery counts, translates conditions and calls
 * ShowQueryResults and AddResults to write pages of rows. Each instance lazily caches its
 * account's entity metadata and keeps StartRow, the next free row, so several queries stack on one
 * sheet. Static flags coordinate pivot refresh and screen updating across these calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Excel = Microsoft.Office.Tools.Excel;
using Excel4Cytetia.CytetiaSvc;
using Microsoft.Office.Interop.Excel;
using System.Drawing;

namespace Excel4Cytetia.Logic
{
    /// <summary>
    /// One instance per account, reached from other code as Account.QueryObject, holds that
    /// account's metadata cache and result cursor. Static members work on the active workbook and
    /// on flags shared by every instance.
    /// </summary>
    public class QueryComponent
    {
        /// <summary>
        /// Row used as the write origin when results are appended or when StartRow is still 0; in
        /// append mode AddResults places rows by Id instead.
        /// </summary>
        private const int TableStartRow = 1;
        /// <summary>
        /// Upper bound on result fields, enforced both by RunQuery before any request and by
        /// Validate when a query is checked.
        /// </summary>
        public const int MAX_NUMBER_OF_FIELDS = 150;
        /// <summary>
        /// Result cap used when a query sets no MaximumResults; RunQuery compares it with the
        /// server count to decide whether to ask the user.
        /// </summary>
        public const int MAX_NUMBER_OF_ITEMS = 30000;
        /// <summary>
        /// Largest page requested per call; GetWorkSheetQueries shrinks it for queries with many
        /// fields and GetListByTypeName caps its page with it.
        /// </summary>
        public const int MAX_PAGE_SIZE = 1000;

        /// <summary>
        /// Link means a LinkEntityDescription, Pickup a PickupEntityDescription, and Regular any
        /// description that is neither; GetEntityTypes applies these tests.
        /// </summary>
        public enum TypeTypes { Regular, Pickup, Link };
        /// <summary>
        /// IdColumns[0] is the field AddResults uses to match rows when appending, and Validate
        /// requires it for append queries; RemoveUnExistentFields accepts both names as leaf fields
        /// even when metadata lacks them.
        /// </summary>
        public static List<string> IdColumns = new List<string> { "Id", "TypeName" };
        /// <summary>
        /// Text written into every cell of the view column in place of the raw value, whose tail
        /// after ';' goes into the cell comment instead.
        /// </summary>
        public const string ViewInCytetia = "DblClick to View in AdaptiveWork";
        /// <summary>
        /// Pseudo-field name for the view column; RemoveUnExistentFields drops it from the server
        /// request only when it stands alone, not inside a dotted path.
        /// </summary>
        public static string ViewInCytetiaCol = "ViewInCytetia";
        public const string AccountName = "AdaptiveWork Account Name";
        /// <summary>
        /// Pseudo-field whose value AddResults takes from the wrapper's AccountName rather than
        /// from the entity data.
        /// </summary>
        public const string AccountNameField = "acc$$";
        /// <summary>
        /// Fore color given by GetNodeFromWhereCondition to tree nodes that are empty groups or
        /// that are not shown at runtime.
        /// </summary>
        public static System.Drawing.Color NonEditableColor = System.Drawing.Color.FromArgb(119, 0x77, 0x77, 0x77);

        /// <summary>
        /// Null until GetEntityDetails runs; the EntitiesDetails getter fills it on first use.
        /// </summary>
        private DescribeEntitiesResult _entitiesDetails;

        /// <summary>
        /// RefreshQueries sets this while it runs so that each RunQuery skips its own pivot
        /// refresh; the batch then refreshes pivots once at the end.
        /// </summary>
        public static bool SuspendPivotRecalc = false;

        /// <summary>
        /// Nesting count of running ShowQueryResults calls: the call that raises it from 0 turns
        /// ScreenUpdating off, and the call that lowers it back to 0 turns it on again.
        /// </summary>
        private static volatile int scrUpdCounter = 0;

        #region props

        /// <summary>
        /// Next free sheet row. Callers set it before running a query and read it back afterwards,
        /// and ShowQueryResults stores the row after the last page it wrote.
        /// </summary>
        public int StartRow { get; set; }

        #endregion

        #region ctor

        /// <summary>
        /// Every metadata request, count and query made by this instance goes through the given
        /// login.
        /// </summary>
        public QueryComponent(LoginComponent loginComponent)
        {
            this.loginComponent = loginComponent;
        }

        #endregion

        #region GetMetadata

        private LoginComponent loginComponent;

        /// <summary>
        /// Cache for SubEntitiesSupported; null means not yet computed.
        /// </summary>
        public bool? subEntitiesSupported;
        /// <summary>
        /// True when any described entity names a ParentEntity, in which case GetSubEntities reads
        /// the hierarchy from metadata instead of its fixed table. The first read loads metadata if
        /// needed.
        /// </summary>
        public bool SubEntitiesSupported
        {
            get
            {
                if (!subEntitiesSupported.HasValue)
                {
                    subEntitiesSupported = EntitiesDetails.EntityDescriptions.Any(ed => !String.IsNullOrEmpty(ed.ParentEntity));
                }
                return subEntitiesSupported.Value;
            }
        }

        /// <summary>
        /// Loading on first read means any exception from GetEntityDetails surfaces at whichever
        /// call first touches metadata.
        /// </summary>
        private DescribeEntitiesResult EntitiesDetails
        {
            get
            {
                if (_entitiesDetails == null)
                    GetEntityDetails();
                return _entitiesDetails;
            }
            set { _entitiesDetails = value; }
        }

        /// <summary>
        /// Tries Regular, Pickup and Link in enum order and returns the first group whose type list
        /// contains the name, rebuilding that list for each try. A name in no group makes First
        /// throw InvalidOperationException.
        /// </summary>
        public TypeTypes GetTypeType(string type)
        {
            string typeTypeStr = Enum.GetNames(typeof(TypeTypes)).First(e =>
            {
                TypeTypes t = (TypeTypes)Enum.Parse(typeof(TypeTypes), e);
                return GetEntityTypes(t).Contains(type);
            });
            return (TypeTypes)Enum.Parse(typeof(TypeTypes), typeTypeStr);
        }

        /// <summary>
        /// Looks up a description by exact TypeName; callers treat a null result as an entity
        /// missing from this account.
        /// </summary>
        public Excel4Cytetia.CytetiaSvc.EntityDescription GetEntityDescription(string typeName)
        {
            if (EntitiesDetails == null)
            {
                try
                {
                    GetEntityDetails();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to get Entity descriptions: " + ex.Message, "Get Entities", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // FirstOrDefault makes an unknown name return null rather than throw.
            return EntitiesDetails.EntityDescriptions.FirstOrDefault(ed => ed.TypeName == typeName);
        }

        /// <summary>
        /// Returns only the direct children of a type. With ParentEntity metadata these are the
        /// entities naming it as parent; otherwise a fixed table applies, where entries nest
        /// (WorkItem lists GenericTask, whose own entry lists RecurringTask and Task). Names
        /// outside the table give null.
        /// </summary>
        public string[] GetSubEntities(string typeName)
        {
            if (SubEntitiesSupported)
            {
                return EntitiesDetails.EntityDescriptions.Where(ed => ed.ParentEntity == typeName).Select(ed => ed.TypeName).ToArray();
            }
            switch (typeName)
            {
                case "AttachmentLink":
                    return new string[] { "ExpenseEntryAttachmentLink", "IssueAttachmentLink", "WorkItemAttachmentLink" };
                case "BaseWorkItemHierarchyLink":
                    return new string[] { "RealWorkItemHierarchyLink", "ShortcutLink" };
                case "Case":
                    return new string[] { "Bug", "EnhancementRequest", "Issue", "Risk" };
                case "Comment":
                    return new string[] { "Email", "Note", "Post" };
                case "GenericTask":
                    return new string[] { "RecurringTask", "Task" };
                case "MembershipLink":
                    return new string[] { "GroupHierarchyLink", "SkillLink" };
                case "ResourceEntity":
                    return new string[] { "User", "JobTitle", "Skill", "UserGroup" };
                case "ResourceLink":
                    return new string[] { "JobTitleRateLink", "RegularResourceLink", "ReviewerLink" };
                case "WorkItem":
                    return new string[] { "Project", "GenericTask", "Milestone" };
                case "WorkItemHierarchyLink":
                    return new string[] { "BaseWorkItemHierarchyLink", "ProgressImpactLink" };
                default:
                    return null;
            }
        }

        /// <summary>
        /// For an entity-reference field, returns suggestedEntity when it is one of the referenced
        /// entities, otherwise the first one. Example: references {User, Customer} with suggestion
        /// Customer gives Customer; with suggestion Project it gives User. Non-reference fields and
        /// fields with no references give null.
        /// </summary>
        public static string GetEntityNameFromFieldDescriptor(FieldDescription fd, string objectTypeName, string suggestedEntity = null)
        {
            EntityFieldDescription efd = fd as EntityFieldDescription;
            string name = null;
            if (efd == null)
                return null;
            if (efd.ReferencedEntities.Length > 0)
            {
                if (suggestedEntity != null && efd.ReferencedEntities.Contains(suggestedEntity))
                    name = suggestedEntity;
                else
                    name = efd.ReferencedEntities[0];
            }

            return name;
        }

        /// <summary>
        /// Lists the fields reachable under a reference field. It assumes each referenced or linked
        /// entity has a description, since the result of GetEntityDescription is dereferenced
        /// without a null check.
        /// </summary>
        public FieldDescription[] GetFieldSubFields(FieldDescription fd, string objectTypeName)
        {
            EntityFieldDescription efd = fd as EntityFieldDescription;
            string entityName = null;
            if (efd == null)
                return null;
            // A single referenced entity contributes all of its fields, sub-entity fields
            // included.
            if (efd.ReferencedEntities.Length == 1)
            {
                entityName = efd.ReferencedEntities[0];
                return GetEntityDescription(entityName).AllFields;
            }
            // With several referenced entities the lists are merged by name and the later entity
            // wins a clash. Example: A {Name, Owner} and B {Name, Due} give A's Owner plus B's
            // Name and Due.
            if (efd.ReferencedEntities.Length > 1)
            {
                entityName = efd.ReferencedEntities[0];
                FieldDescription[] fdes = GetEntityDescription(entityName).AllFields;
                for (int i = 1; i < efd.ReferencedEntities.Length; i++)
                {
                    entityName = efd.ReferencedEntities[i];
                    FieldDescription[] curFields = GetEntityDescription(entityName).AllFields;
                    fdes = fdes.Where(f => !curFields.Any(cf =>cf.Name == f.Name)).Union(curFields).ToArray();          
                }
                return fdes;
            }
            // A field with no references may still be one end of a link entity; only the first
            // possible link is consulted, matching the field name against its From and To sides.
            EntityDescription ed = GetEntityDescription(objectTypeName);
            if (ed is LinkEntityDescription)
            {
                LinkEntityDescription led = (LinkEntityDescription)ed;
                if (led.PossibleLinks.Length > 0)
                {
                    if (led.PossibleLinks[0].FromField == fd.Name)
                    {
                        return GetEntityDescription(led.PossibleLinks[0].FromEntity).AllFields;
                    }
                    else if (led.PossibleLinks[0].ToField == fd.Name)
                    {
                        return GetEntityDescription(led.PossibleLinks[0].ToEntity).AllFields;
                    }
                }
            }

            // Fields that are neither references nor link ends have no sub-fields.
            return null;
        }

        #endregion

        #region New Query

        

        /// <summary>
        /// Logs the default account in if needed and opens the new-query dialog only when that
        /// login succeeded; errors raised while the dialog runs become a message box.
        /// </summary>
        public static void OpenNewQueryForm()
        {
            LoginComponent loginComponent = CytetiaAccounts.DefaultAccount;
            if (!loginComponent.IsLoggedIn)
            {
                loginComponent.Login();
            }
            if (loginComponent.IsLoggedIn)
            {
                try
                {
                    using (NewQueryForm nwf = new NewQueryForm(loginComponent))
                    {
                        nwf.ShowDialog();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Utils.GetErrorMessage(ex.Message));
                }
            }
        }

        #endregion

        #region GetWorkSheetQueries

        /// <summary>
        /// Reads the queries stored on a sheet (the active one by default) and sets each query's
        /// page limit. When multiple accounts are off it resolves sheets holding several queries.
        /// It returns null when the sheet has none, when setting paging fails, or when the user
        /// cancels.
        /// </summary>
        public static List<EntityQueryWrapper> GetWorkSheetQueries(string action, Worksheet ws = null, bool ignoreMultipleQueries = false)
        {
            if (ws == null)
            {
                ws = Utils.GetActiveWorkSheet();
            }
            List<EntityQueryWrapper> ret = Utils.ReadWorkSheetQueries(ws);
            if (ret != null)
            {
                try
                {
                    foreach (EntityQueryWrapper qw in ret)
                    {
                        EntityQuery qry = qw.Query;
                        // Queries with more than 50 fields get a proportionally smaller page.
                        // Example: 100 fields give (50/100)*1000 = 500 rows, 200 fields give 250,
                        // and 50 or fewer get the full 1000.
                        int pageSize = ((qry.Fields != null) && (qry.Fields.Length > 50) ? (int)((50d / qry.Fields.Length) * MAX_PAGE_SIZE) : QueryComponent.MAX_PAGE_SIZE);
                        // A MaximumResults at or under the page size becomes the limit itself.
                        // Example: MaximumResults 200 with a 500-row page requests 200.
                        qry.Paging = new Paging() { Limit = (qw.MaximumResults.HasValue && (qw.MaximumResults <= pageSize) ? qw.MaximumResults.Value : pageSize), LimitSpecified = true };
                    }
                }
                catch
                {
                    // Any failure while setting paging makes the whole read return null, which
                    // every caller treats as nothing to run.
                    return null;
                }
                // With multiple accounts off, a sheet with several queries shows a dialog unless
                // ignoreMultipleQueries is set. Ignore keeps only the first query on the default
                // account, Cancel returns null, and any other answer turns multiple accounts on.
                // With one query, or with the flag set, the answer stays Ignore without prompting.
                if (!CytetiaAccounts.EnableMultipleAccounts)
                {
                    DialogResult answer = DialogResult.Ignore;
                    int count = ret.Count;
                    if (((count > 1) && !ignoreMultipleQueries))
                    {
                        answer = new MultipleQueriesMessage(ws.Name).ShowDialog();
                        if (answer == DialogResult.Ignore)
                        {
                            // Index 1 onwards, so the first query remains stored on the sheet
                            // while the others are cleared.
                            for (int i = 1; i < ret.Count; i++)
                            {
                                Utils.ClearQuery(ws, ret[i]);
                            }
                        }
                    }
                    if (answer == DialogResult.Cancel)
                    {
                        return null;
                    }
                    if (answer == DialogResult.Ignore)
                    {
                        // The kept query is rebound to the default account whatever account it was
                        // saved with.
                        ret[0].AccountId = CytetiaAccounts.DefaultAccount.OrgId;
                        if (count <= 1)
                        {
                            return ret;
                        }
                        // Reached without a prompt when ignoreMultipleQueries is set: only the
                        // first query is returned, yet the others stay stored on the sheet because
                        // the clearing above ran only after the dialog.
                        return new List<EntityQueryWrapper> { ret[0] };
                    }
                    // This global switch persists, so later reads of any sheet skip this whole
                    // block and return every query.
                    CytetiaAccounts.EnableMultipleAccounts = true;
                    return ret;
                }
            }
            else if (!String.IsNullOrEmpty(action))
            {
                // Shown only when an action title is given; RefreshQueries passes null so sheets
                // without queries are skipped silently.
                MessageBox.Show("No query exists on this worksheet. Please select a worksheet that contains a query.", action, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return ret;
        }

        #endregion

        #region Edit Query

        /// <summary>
        /// Opens the editor for the active sheet's queries. Queries without an account get the
        /// default service id, and the account of each active query must be logged in; one failed
        /// login ends the method without showing the form.
        /// </summary>
        public static void EditQuery()
        {
            try
            {
                List<EntityQueryWrapper> queries = GetWorkSheetQueries("Edit");
                if (queries == null)
                {
                    return;
                }
                foreach (EntityQueryWrapper q in queries)
                {
                    if (String.IsNullOrEmpty(q.AccountId))
                    {
                        q.AccountId = CytetiaAccounts.DefaultService.Id;
                    }
                    if (Utils.IsQueryActive(q) && !q.Account.IsLoggedIn)
                    {
                        q.Account.Login();
                        if (!q.Account.IsLoggedIn)
                        {
                            return;
                        }
                    }
                }
                
                using (NewQueryForm nwf = new NewQueryForm(queries))
                {
                    nwf.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Utils.GetErrorMessage(ex.Message));
            }
        }

        #endregion

        #region Copy Query

        /// <summary>
        /// Logs the default account in without checking the outcome, copies every query of the
        /// active sheet onto a new sheet named after the first active query's entity, then opens
        /// the editor on the same wrapper objects.
        /// </summary>
        public static void CopyQuery()
        {
            if (!CytetiaAccounts.DefaultAccount.IsLoggedIn)
            {
                CytetiaAccounts.DefaultAccount.Login();
            }
            try
            {
                List<EntityQueryWrapper> queries = GetWorkSheetQueries("Copy");
                if (queries != null)
                {
                    // getNewWorkSheet makes the new sheet active, so the editor opened below works
                    // against the copy.
                    Worksheet ws = getNewWorkSheet(Utils.GetFirstActiveQuery(queries));
                    foreach (EntityQueryWrapper q in queries)
                    {
                        Utils.SetWorkSheetQuery(ws, q);
                    }
                    using (NewQueryForm nwf = new NewQueryForm(queries))
                    {
                        nwf.ShowDialog();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Utils.GetErrorMessage(ex.Message));
            }
        }

        #endregion

        #region GetEntityTypes

        /// <summary>
        /// Splits the cached descriptions by their runtime class; the default branch is only
        /// reached for a value outside the three named members and returns every type name.
        /// </summary>
        public string[] GetEntityTypes(TypeTypes type)
        {
            if (EntitiesDetails == null)
            {
                try
                {
                    GetEntityDetails();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Failed to get Entity descriptions: " + ex.Message, "Get Entities", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            switch (type)
            {
                case TypeTypes.Link:
                    return EntitiesDetails.EntityDescriptions.Where(e => e is LinkEntityDescription).Select(e => e.TypeName).ToArray();

                case TypeTypes.Pickup:
                    return EntitiesDetails.EntityDescriptions.Where(e => e is Excel4Cytetia.CytetiaSvc.PickupEntityDescription).Select(e => e.TypeName).ToArray();

                case TypeTypes.Regular:
                    return EntitiesDetails.EntityDescriptions.Where(e => !(e is Excel4Cytetia.CytetiaSvc.PickupEntityDescription) && !(e is Excel4Cytetia.CytetiaSvc.LinkEntityDescription)).Select(e => e.TypeName).ToArray();

                default:
                    return EntitiesDetails.EntityDescriptions.Select(e => e.TypeName).ToArray();
            }
        }

        #endregion

        #region CytetiaLink

        /// <summary>
        /// Asks the service for a login URL and appends the target as a url-encoded targetUrl
        /// parameter. Returns null when this account is not logged in or the response reports no
        /// success.
        /// </summary>
        public string GetCytetiaLink(string baseLink)
        {
            if (loginComponent.IsLoggedIn)
            {
                AppLoginMessage req = new AppLoginMessage();
                AppLoginResult res = (AppLoginResult)(CytetiaUtils.Execute(new BaseMessage[] { req }, loginComponent))[0];
                Utils.CheckResponseStatus(res);
                if (res.Success)
                {
                    // HttpUtility.UrlEncode encodes spaces as '+' and reserved characters as
                    // percent codes, so a target such as "a b/c" becomes "a+b%2fc".
                    return res.Url + "&targetUrl=" + System.Web.HttpUtility.UrlEncode(baseLink);
                }
            }
            return null;
        }
        #endregion


        #region GetEntityDetails

        /// <summary>
        /// Loads metadata in two requests: the list of entity names, then descriptions for all of
        /// them. It stamps each description with this account's OrgId and fills missing references
        /// on link fields. The wait cursor is set back only after all steps finish.
        /// </summary>
        public void GetEntityDetails()
        {
            Cursor.Current = Cursors.WaitCursor;

            //Get list of all entities
            ListEntitiesMessage listReq = new ListEntitiesMessage();
            ListEntitiesResult listRes = (ListEntitiesResult)CytetiaUtils.Metadata(listReq, loginComponent);
            Utils.CheckResponseStatus(listRes);

            //Get detailes of all entities
            DescribeEntitiesMessage req = new DescribeEntitiesMessage();
            req.TypeNames = listRes.TypeNames.ToArray();
            _entitiesDetails = (DescribeEntitiesResult)CytetiaUtils.Metadata(req, loginComponent);
            // The getter now finds the field already set, so reading EntitiesDetails here does not
            // start another load.
            Utils.CheckResponseStatus(EntitiesDetails);
            foreach (EntityDescription ed in _entitiesDetails.EntityDescriptions)
            {
                ed.accountId = loginComponent.OrgId;
            }

            // Only link entities that declare possible links are patched, and only fields whose
            // ReferencedEntities is empty, so fields that already list entities keep them.
            foreach (LinkEntityDescription lte in
                EntitiesDetails.EntityDescriptions.Where(e => e is LinkEntityDescription && (e as LinkEntityDescription).PossibleLinks.Length > 0))
            {
                foreach (EntityFieldDescription efd in lte.Fields.Where(f => f is EntityFieldDescription && (f as EntityFieldDescription).ReferencedEntities.Length == 0))
                {
                    // Example: links {Project.Parent to Task.Child} and {Milestone.Parent to
                    // Task.Child} give field Parent the references {Project, Milestone} and field
                    // Child {Task}, with Distinct removing the repeated Task.
                    efd.ReferencedEntities = lte.PossibleLinks.Where(pl => pl.FromField == efd.Name || pl.ToField == efd.Name).Select(l => l.FromField == efd.Name ? l.FromEntity : l.ToEntity).Distinct().ToArray();
                }
            }

            Cursor.Current = Cursors.Default;
        }

        #endregion

        #region RefreshAllQueries

        /// <summary>
        /// Public entry to the header layout; the bool that reports a cancelled column change is
        /// discarded here.
        /// </summary>
        public static void PrepareResultColumns(List<EntityQueryWrapper> queries, Worksheet ws)
        {
            CreateListViewColumns(queries, ws);
        }

        /// <summary>
        /// Refreshes every query on every sheet of a workbook, the active one by default. With
        /// onlyAutoRefresh only queries marked RefreshOnLoad run and prompts are suppressed.
        /// Queries on one sheet are written one below another starting at row 2.
        /// </summary>
        public static void RefreshQueries(bool onlyAutoRefresh = false, Workbook workbook = null, bool showRuntimeParameters = true)
        {

            bool queriesExist = false;

            Cursor.Current = Cursors.WaitCursor;
            SuspendPivotRecalc = true;
            
            // A minimized form kept off the taskbar is the owner of the runtime-parameter dialogs
            // and is closed on every exit path below.
            Form oDummy = new Form();
            oDummy.ShowInTaskbar = false;
            oDummy.WindowState = FormWindowState.Minimized;
            oDummy.Show();

            if (workbook == null)
                workbook = Utils.GetActiveWorkBook();

            try
            {
                foreach (Worksheet ws in workbook.Worksheets)
                {
                    // Passing onlyAutoRefresh as ignoreMultipleQueries means a silent auto refresh
                    // takes only the first query of a sheet without asking.
                    List<EntityQueryWrapper> queries = GetWorkSheetQueries(null, ws, onlyAutoRefresh);
                    if (queries != null)
                    {
                        // Ordering by AccountIndex keeps queries of the same account next to each
                        // other; auto mode also requires RefreshOnLoad to be true.
                        List<EntityQueryWrapper> qrys = queries.Where(q => (!onlyAutoRefresh || q.RefreshOnLoad.GetValueOrDefault(false)) && Utils.IsQueryActive(q)).OrderBy(q => q.Account.AccountIndex).ToList();
                        foreach (EntityQueryWrapper q in qrys)
                        {
                            if (onlyAutoRefresh)
                            {
                                if (!q.RefreshOnLoad.HasValue)
                                    continue;

                                if (!q.RefreshOnLoad.Value)
                                    continue;
                            }

                            // One failed login aborts the whole refresh, including sheets not yet
                            // visited, and skips the final pivot refresh.
                            if (q.Account != null && !q.Account.IsLoggedIn)
                            {
                                q.Account.Login();
                                if (!q.Account.IsLoggedIn)
                                {
                                    oDummy.Close();
                                    SuspendPivotRecalc = false;
                                    return;
                                }
                            }

                            // Set once any selected query has a logged-in account; it drives the
                            // final pivot refresh and the "no queries" message.
                            queriesExist = true;
                        }
                        string validationError, AccountName;
                        // A validation failure also stops the whole refresh, not just this sheet;
                        // in auto mode it stops without a message.
                        if (!ValidateQueries(qrys, out validationError, out AccountName))
                        {
                            if(!onlyAutoRefresh)
                                MessageBox.Show(validationError, String.Format("Refresh query on sheet '{0}' ({1})", ws.Name, AccountName), MessageBoxButtons.OK, MessageBoxIcon.Warning);

                            oDummy.Close();
                            SuspendPivotRecalc = false;
                            return;
                        }
                        if (!onlyAutoRefresh)
                        {
                            // Uses the unfiltered list so that inactive queries with a missing
                            // account are reported too.
                            CheckUnavailableAccounts(queries, ws.Name);
                        }
                        if (qrys.Count > 0)
                        {
                            PrepareResultColumns(qrys, ws);
                            // Row 1 holds the headers written by PrepareResultColumns, so data
                            // starts on row 2.
                            int startRow = 2;

                            foreach (EntityQueryWrapper q in qrys)
                            {
                                // The cursor passes through each account's QueryComponent: set
                                // before the run, read back after. Example: query A writes 40 rows
                                // from row 2, leaving StartRow at 42, where query B begins.
                                q.Account.QueryObject.StartRow = startRow;
                                if (showRuntimeParameters && HasRuntimeConditions(q.Query.Where))
                                {
                                    // The query is handed to RuntimeWhereForm, owned by the hidden
                                    // form, instead of being run directly here.
                                    using (RuntimeWhereForm fRunTimeWhere = new RuntimeWhereForm(q, ws))
                                    {
                                        fRunTimeWhere.ShowDialog(oDummy);
                                    }
                                }
                                else
                                {
                                    // onlyAutoRefresh is passed as supressTooManyMsg, so an auto
                                    // refresh never shows the "top N out of M" prompt.
                                    q.Account.QueryObject.RunQuery(q, ws, QueryScenario.Executing_Query, onlyAutoRefresh);
                                }
                                startRow = q.Account.QueryObject.StartRow;
                            }
                        }
                    }
                }
            }
            catch
            {
                // A failed validation or column layout still releases the owner form and the
                // pivot suppression before the error goes on.
                oDummy.Close();
                SuspendPivotRecalc = false;
                throw;
            }
            oDummy.Close();
            if (queriesExist)
            {
                // One pivot refresh for the workbook replaces the per-query refreshes skipped
                // while SuspendPivotRecalc was set.
                Utils.RefreshAllWorkSheetPivotTables();
                
            }
            SuspendPivotRecalc = false;

            if (!queriesExist && !onlyAutoRefresh)
            {
                // Only a manual refresh that found no runnable query reports it.
                MessageBox.Show("No queries are available in this workbook.", "Refresh all");
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Lists, comma-separated, the AccountName of every query whose account cannot be resolved,
        /// e.g. "Sales, Ops", in one warning.
        /// </summary>
        private static void CheckUnavailableAccounts(IEnumerable<EntityQueryWrapper> queries, string sheetName)
        {
            string unavailableAccounts = String.Join(", ", queries.Where(qw => qw.Account == null).Select(qw => qw.AccountName).ToArray());
            if (!String.IsNullOrEmpty(unavailableAccounts))
            {
                MessageBox.Show("The following accounts defined in the query are unavailable: " + unavailableAccounts, "Refresh Query on sheet " + sheetName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Refreshes the queries of one sheet, the active one by default, with prompts enabled. It
        /// validates first, then logs in every needed account before writing any result, and shows
        /// exceptions as a message box.
        /// </summary>
        public static void RefreshQuery(Worksheet ws = null)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                if (ws == null)
                {
                    ws = Utils.GetActiveWorkSheet();
                }
                List<EntityQueryWrapper> queries = GetWorkSheetQueries("Refresh", ws);
                if (queries == null)
                {
                    return;
                }
                // Unlike RefreshQueries, RefreshOnLoad is not consulted; every active query runs.
                List<EntityQueryWrapper> qrys = queries.Where(q => Utils.IsQueryActive(q)).OrderBy(q => q.Account.AccountIndex).ToList();

                string validationError, AccountName;
                if (!ValidateQueries(qrys, out validationError, out AccountName))
                {
                    MessageBox.Show(validationError, String.Format("Refresh query on sheet '{0}' ({1})", ws.Name, AccountName), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                CheckUnavailableAccounts(queries, ws.Name);

                foreach (EntityQueryWrapper q in qrys)
                {
                    if (q.Account != null && !q.Account.IsLoggedIn)
                    {
                        q.Account.Login();
                        if (!q.Account.IsLoggedIn)
                        {
                            // A failed login here leaves the sheet untouched, since columns are
                            // laid out only after all logins succeed.
                            return;
                        }
                    }
                }

                PrepareResultColumns(qrys, ws);
                int startRow = 2;

                foreach (EntityQueryWrapper q in qrys)
                {
                    q.Account.QueryObject.StartRow = startRow;
                    if (HasRuntimeConditions(q.Query.Where))
                    {
                        using (RuntimeWhereForm fRunTimeWhere = new RuntimeWhereForm(q, ws))
                        {
                            // The Excel window is activated before the modal form is shown, which
                            // has no owner window in this path.
                            Globals.ThisAddIn.Application.ActiveWindow.Activate();
                            fRunTimeWhere.ShowDialog();
                        }
                    }
                    else
                    {
                        // The inCurrent overload writes into this sheet and turns any exception
                        // into a false result.
                        q.Account.QueryObject.RunQuery(q, true, QueryScenario.Executing_Query, ws);
                    }
                    startRow = q.Account.QueryObject.StartRow;
                }

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Utils.GetErrorMessage(ex.Message));
            }
        }

        /// <summary>
        /// True when any leaf in the tree is marked ShowInRuntime; a logical node's own flag is not
        /// consulted. It expects a non-null condition, since a null leaf is read directly.
        /// </summary>
        public static bool HasRuntimeConditions(Condition cond)
        {
            if (!(cond is LogicalCondition))
                return cond.ShowInRuntime;
            foreach (Condition c in ((LogicalCondition)cond).Conditions)
            {
                if (HasRuntimeConditions(c))
                    return true;
            }
            return false;
        }

        #endregion

        #region RunQuery

        /// <summary>
        /// Invoked through progressForm.Invoke so the message is set on the form's own thread.
        /// </summary>
        private static void ShowProgress(string msg, Progress form)
        {
            form.ShowMessage(msg);
        }

        /// <summary>
        /// Counterpart of ShowProgress, used by RunQuery through Invoke.
        /// </summary>
        private static void CloseProgress(Progress form)
        {
            form.Close();
        }

        /// <summary>
        /// Runs a query page by page and writes each page below the previous one. Errors are shown
        /// in a message box rather than thrown, so RunQuery still reports success. Cancellation,
        /// noticed between pages, returns before that page is written.
        /// </summary>
        private void ShowQueryResults(EntityQueryWrapper query, Worksheet activeWorksheet, Progress progressForm, BackgroundWorker worker)
        {
            bool counterRaised = false;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var resultCount = 0;

                if (!progressForm.IsDisposed)
                    progressForm.Invoke(new Progress.SetProgress(ShowProgress), string.Format("Running ...\n", resultCount), progressForm);

                // The full field list is kept because RemoveUnExistentFields rewrites Fields; the
                // server receives the stripped list, but types and column positions must follow
                // the full one that AddResults walks.
                string[] fields = query.Query.Fields;
                RemoveUnExistentFields(query.Query, true);
                string[] fieldsWithoutSub = query.Query.Fields;

                QueryResult res = CytetiaUtils.Query(query.CytetiaQuery, loginComponent);

                // Restored right after the request, so fieldTypes and decimalPlaces below line up
                // index by index with query.Query.Fields.
                query.Query.Fields = fields;
                Utils.CheckResponseStatus(res);

                EntityDescription ed = GetEntityDescription(query.Query.TypeName);
                List<FieldType?> fieldTypes = query.Query.Fields.Select(f => GetFieldType(f, ed)).ToList();
                List<int?> decimalPlaces = query.Query.Fields.Select(f => GetDecimalPlaces(f, ed)).ToList();

                // Flagged before the increment so the finally block lowers the counter only when
                // this call raised it.
                counterRaised = true;
                if (scrUpdCounter++ == 0)
                    Globals.ThisAddIn.Application.ScreenUpdating = false;
                // Example: an append query or an unset StartRow begins at row 1; after a previous
                // query ended at row 42 the next begins at 42.
                int startRow = query.AppendResults || StartRow == 0 ? TableStartRow : StartRow;
                resultCount += res.Entities.Length;
                if (!progressForm.IsDisposed)
                    progressForm.Invoke(new Progress.SetProgress(ShowProgress), string.Format("Running ...\n{0} Results", resultCount), progressForm);
                if (worker.CancellationPending)
                {
                    return;
                }
                int viewInCytetiaCol;
                // viewInCytetiaCol comes back as the 1-based sheet column of the view field, or -1
                // when the query lacks it.
                int res_row = AddResults(res.Entities, activeWorksheet, startRow, startRow, query, fieldTypes, decimalPlaces, out viewInCytetiaCol);
                Cursor.Current = Cursors.WaitCursor;
                // Paging continues while the server has more and fewer rows than MaximumResults
                // are written. Example: start 2, maximum 1500, 1000-row pages: after page one
                // res_row is 1002, so 1000 < 1500 continues. On page two AddResults fills only 500
                // entities, and res_row 2002 ends the loop.
                while ((res.Paging.HasMore) && (!query.MaximumResults.HasValue || ((res_row - startRow) < query.MaximumResults)))
                {
                    // The paging object returned by the server carries the continuation position
                    // into the next request.
                    query.Query.Paging = res.Paging;
                    // Each later page again sends the stripped field list and restores the full
                    // one right after, as for the first page.
                    query.Query.Fields = fieldsWithoutSub;
                    res = CytetiaUtils.Query(query.CytetiaQuery, loginComponent);
                    Utils.CheckResponseStatus(res);
                    query.Query.Fields = fields;

                    resultCount += res.Entities.Length;
                    if (!progressForm.IsDisposed)
                        progressForm.Invoke(new Progress.SetProgress(ShowProgress), String.Format("Running ...\n{0} Results", resultCount), progressForm);
                    if (worker.CancellationPending)
                    {
                        return;
                    }

                    res_row = AddResults(res.Entities, activeWorksheet, res_row, startRow, query, fieldTypes, decimalPlaces, out viewInCytetiaCol);
                }
                //set ViewInCytetia col format to blue and underlined
                if (viewInCytetiaCol > -1)
                {
                    // The whole column is styled first and its header cell is then set back to
                    // plain text below.
                    Microsoft.Office.Interop.Excel.Font viewInCytetiaFont = ((Range)activeWorksheet.Columns[viewInCytetiaCol]).Font;
                    viewInCytetiaFont.Color = -3394816;
                    viewInCytetiaFont.Underline = true;

                    //remove format from ViexwInCytetia col header
                    Microsoft.Office.Interop.Excel.Font viewInCytetiaHeaderFont = ((Range)activeWorksheet.Columns[viewInCytetiaCol].Cells[1, 1]).Font;
                    viewInCytetiaHeaderFont.Color = 0;
                    viewInCytetiaHeaderFont.Underline = false;
                }

                // The row after the last written page, read by callers to place the next query.
                StartRow = res_row;
            }
            catch (Exception ex)
            {
                MessageBox.Show(Utils.GetErrorMessage(ex.Message), "Error");
            }
            finally
            {
                if (counterRaised)
                {
                    if (--scrUpdCounter == 0)
                        Globals.ThisAddIn.Application.ScreenUpdating = true;
                }
            }
        }

        /// <summary>
        /// One header column group per distinct field name and type; ColIndex is its 1-based first
        /// column on the sheet.
        /// </summary>
        private class FieldAndType
        {
            public string fieldName;
            public FieldType? FieldType;
            public int ColIndex;
        }

        /// <summary>
        /// Resolves dotted paths through GetFieldDescription with sub-entity fields included, then
        /// parses the description's Type string as a FieldType member name.
        /// </summary>
        public FieldType? GetFieldType(string field, EntityDescription ed)
        {
            FieldDescription fld = GetFieldDescription(field, ed, true);
            // A type name with no FieldType member is left unknown, as a field that is not found.
            FieldType type;
            return fld != null && Enum.TryParse(fld.Type, out type) ? (FieldType?)type : null;
        }

        /// <summary>
        /// Only "Double" fields carry decimal places; every other type, and a field that is not
        /// found, gives null.
        /// </summary>
        public int? GetDecimalPlaces(string field, EntityDescription ed)
        {
            FieldDescription fld = GetFieldDescription(field, ed, true);
            return fld != null && fld.Type == "Double" ? fld.DecimalPlaces : (int?)null;
        }

        /// <summary>
        /// Finds a field by exact name, or resolves a dotted path through reference fields. A
        /// two-level match returns the Duplicate of the sub-field renamed to the full path, with
        /// FullName joined from both levels. Deeper paths recurse after dropping the first segment.
        /// A null description gives null.
        /// </summary>
        public FieldDescription GetFieldDescription(string field, EntityDescription ed, bool includeSubEntities)
        {
            FieldDescription[] fields = ed == null ? null : includeSubEntities ? ed.AllFields : ed.Fields;
            for (int i = 0; ed != null && i < fields.Length; i++)
            {
                FieldDescription fd = fields[i];
                if (fd.Name == field)
                    return fd;
                // Only reference fields are followed, and only when the requested name contains a
                // dot.
                if (fd is EntityFieldDescription && field.Contains('.'))
                {
                    string[] entities = ((EntityFieldDescription)fd).ReferencedEntities;
                    // With no listed references the fallback name from
                    // GetEntityNameFromFieldDescriptor is tried; null entries are skipped below.
                    if (entities.Length == 0)
                        entities = new string[] { GetEntityNameFromFieldDescriptor(fd, ed.TypeName, null) };
                    foreach (string entityName in entities)
                    {
                        if (entityName != null)
                        {
                            EntityDescription subed = GetEntityDescription(entityName);
                            foreach (FieldDescription fd2 in subed == null ? new FieldDescription[0] : includeSubEntities ? subed.AllFields : subed.Fields)
                            {
                                if (fd.Name + "." + fd2.Name == field)
                                {
                                    FieldDescription retfd = fd2.Duplicate();
                                    retfd.Name = field;
                                    retfd.FullName = fd.FullName + "." + retfd.FullName;
                                    return retfd;
                                }
                                else
                                {
                                    // Example: "Project.Manager.Name" matches fd Project and fd2
                                    // Manager, so the search recurses with "Manager.Name" on the
                                    // Project entity. The result is renamed back to the full path
                                    // and its FullName is prefixed with Project's FullName.
                                    if (field.StartsWith(fd.Name + "." + fd2.Name + "."))
                                    {
                                        FieldDescription fd1 = GetFieldDescription(field.Substring(field.IndexOf('.') + 1), subed, includeSubEntities);
                                        if (fd1 != null)
                                        {
                                            FieldDescription retfd = fd1.Duplicate();
                                            retfd.Name = field;
                                            retfd.FullName = fd.FullName + "." + fd1.FullName;
                                            return retfd;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }


        #endregion

        #region GetNewWorkSheet

        /// <summary>
        /// Adds a sheet, which Excel places before the active sheet and activates, then names it
        /// after the query's entity. Example: entity Project with one name in use becomes
        /// "Project(1)", and a long type name is trimmed so name plus suffix fit in 31 characters.
        /// </summary>
        public static Worksheet getNewWorkSheet(EntityQueryWrapper qry)
        {
            
            Utils.GetActiveWorkBook().Worksheets.Add(Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            int count = Utils.NameInUse(qry.Query.TypeName);
            string suffix = count > 0 ? "(" + count.ToString() + ")" : "";
            string name = qry.Query.TypeName.TrimTo(31-suffix.Length) + suffix;

            Worksheet ws = Utils.GetActiveWorkSheet();
            ws.Name = name;
            
            return ws;
        }

        #endregion

        #region PublicRunQueryMethods

        /// <summary>
        /// Picks the target sheet: a new one when inCurrent is false, otherwise the given or active
        /// sheet. It runs with the too-many prompt enabled and turns any exception into false.
        /// </summary>
        public bool RunQuery(EntityQueryWrapper qry, bool inCurrent, QueryScenario qs, Worksheet ws = null)
        {
            bool ret;
            if (!inCurrent)
            {
                ws = getNewWorkSheet(qry);
            }
            else if (ws == null)
            {
                ws = Utils.GetActiveWorkSheet();
            }
            try
            {
                ret = RunQuery(qry, ws, qs, false);
            }
            catch
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Runs one query into a sheet: it checks the field limit, counts results, may ask the
        /// user, saves the query on the sheet, then writes results behind a progress form. It
        /// returns false only for the field limit or a cancelled prompt.
        /// </summary>
        public bool RunQuery(EntityQueryWrapper qry, Worksheet ws, QueryScenario qs, bool supressTooManyMsg = false)
        {
            if (qry.Query.Fields.Length > QueryComponent.MAX_NUMBER_OF_FIELDS)
            {
                MessageBox.Show("Number of fields in query should not exceed " + MAX_NUMBER_OF_FIELDS.ToString() + " fields.", "Query");
                return false;
            }

            CountQuery countQuery = new CountQuery();
            countQuery.Query = qry.CytetiaQuery;
            
            // A failed count yields null, and the lifted comparison maxRecords < null is false, so
            // no prompt appears.
            long? count = qry.Account.QueryObject.RunQuery(countQuery, QueryScenario.Executing_Query, qry.useOrgTimezone.GetValueOrDefault(true));
            int maxRecords = qry.MaximumResults ?? MAX_NUMBER_OF_ITEMS;
            // Example: no MaximumResults and a count of 45000 show "top 30000 out of 45000";
            // Cancel stops before anything is written.
            if ((maxRecords < count) && (!supressTooManyMsg))
            {
                if (MessageBox.Show(String.Format("This Query returns the top {0} out of {1} results.", maxRecords, count), "Query on sheet '" + ws.Name + "' (" + qry.AccountName + ")", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                {
                    return false;
                }
            }
            // The wrapper is bound to the account actually used and is stored on the sheet before
            // the run, so the saved query names that account.
            qry.AccountId = qry.Account.OrgId;
            qry.AccountName = qry.Account.OrgName;

            Utils.SetWorkSheetQuery(ws, qry);

            // TranslateCondition rewrites the Where tree of the object produced by this
            // ToJson/FromJson round trip, not the tree of qry that was just stored on the sheet.
            EntityQueryWrapper query = qry.ToJson().FromJson<EntityQueryWrapper>();
            TranslateCondition(query.Query.Where, query.Query.TypeName, qs, query.useOrgTimezone.GetValueOrDefault(true));
            
            Progress progressForm = new Progress();
            progressForm.TopMost = true;

            // The worker is never started; it serves only as a cancellation flag. The progress
            // form's cancel event calls CancelAsync, and ShowQueryResults reads
            // CancellationPending between pages.
            BackgroundWorker bw = new BackgroundWorker();
            // CancelAsync throws InvalidOperationException unless WorkerSupportsCancellation is
            // true.
            bw.WorkerSupportsCancellation = true;
            progressForm.cancel += delegate(object sender, CancelEventArgs e)
            {
                bw.CancelAsync();
                progressForm.Close();
            };

            progressForm.Show();
            // Pumps pending messages so the progress form paints before the synchronous work that
            // follows on this thread.
            System.Windows.Forms.Application.DoEvents();

            Cursor.Current = Cursors.WaitCursor;
            ShowQueryResults(query, ws, progressForm, bw);
            try
            {
                // Invoke throws when the form was already closed by cancelling; the empty catch
                // absorbs that, and Close on an already-closed form has no effect.
                progressForm.Invoke(new Progress.RequestClose(CloseProgress), progressForm);
            }
            catch
            { }
            progressForm.Close();

            // Skipped during RefreshQueries, which refreshes pivots once when it finishes.
            if (!SuspendPivotRecalc)
                Utils.RefreshAllWorkSheetPivotTables();
            
            Cursor.Current = Cursors.Default;
            return true;
        }

        #endregion

        #region Validate


        /// <summary>
        /// Strips fields the account lacks and can alert the user. Each path is walked segment by
        /// segment against candidate entities, starting with the query's entity and moving to the
        /// entities referenced at each step. Unknown conditions are removed from Where as well. An
        /// unknown query entity throws.
        /// </summary>
        private void RemoveUnExistentFields(IQueryWithFields qry, bool showAlert)
        {
            string typeName = qry.TypeName;
            EntityDescription ed = GetEntityDescription(typeName);
            if (ed == null)
            {
                throw new Exception("Cannot run this query. Entity '" + typeName + "' doesn't exist on this AdaptiveWork account.");
            }
            List<string> removedFields = new List<string>();
            if (qry.Fields != null)
            {
                List<string> AddedEntities = new List<string>();
                IEnumerable<string> thisFields =
                    qry.Fields.Where(f =>
                    {
                        EntityDescription[] candidateEntities = new EntityDescription[] { ed };
                        string[] path = f.Split('.');
                        for (int i = 0; i < path.Length; i++)
                        {
                            bool lastNode = (i == path.Length - 1);
                            bool onlyNode = (path.Length == 1);

                            string fieldName = path[i];
                            FieldDescription fd = null;
                            foreach (EntityDescription candidate in candidateEntities)
                            {
                                fd = GetFieldDescription(fieldName, candidate, true);
                                if (fd != null)
                                {
                                    break;
                                }
                            }
                            if (fd == null)
                            {
                                // An Id or TypeName leaf, or a lone account or view pseudo-field,
                                // is dropped without an alert. For a nested Id the parent path is
                                // requested instead. Example: "Owner.Id" adds "Owner".
                                if (lastNode && (IdColumns.Contains(fieldName) || ((fieldName == AccountNameField || fieldName == ViewInCytetiaCol) && onlyNode)))
                                {
                                    if (!onlyNode)
                                    {
                                        AddedEntities.Add(String.Join(".", path, 0, i));
                                    }
                                    return false;
                                }
                                // Anything else unresolved is reported in the alert as well as
                                // dropped.
                                removedFields.Add(f);
                                return false;
                            }
                            else if (!lastNode)
                            {
                                if (!(fd is EntityFieldDescription))
                                {
                                    removedFields.Add(f);
                                    return false;
                                }
                                string[] referencedEntities = ((fd as EntityFieldDescription)).ReferencedEntities;
                                // The next segment is searched in every entity this reference can
                                // point to; an unknown name here becomes a null candidate.
                                candidateEntities = referencedEntities.Select(entityName => GetEntityDescription(entityName)).ToArray();
                            }
                            else //lastNode
                            {
                                return true;
                            }
                        }
                        return false;
                    });
                // Union enumerates the filtered fields first, and that enumeration runs the lambda
                // that fills AddedEntities, so the added parent paths are complete when Union
                // reads them; Union also removes duplicates.
                qry.Fields = thisFields.Union(AddedEntities).ToArray();
            }

            // Where must be a LogicalCondition; the cast throws for a plain condition, and a null
            // Where fails when its conditions are read.
            removedFields.AddRange(RemoveNonExistFieldCondtions((LogicalCondition)qry.Where, ed));

            if (showAlert && removedFields.Count() > 0)
            {
                // Each removed name appears once, even when it was found both in the fields and in
                // the conditions.
                MessageBox.Show(String.Format("The next fields cannot be used because they do not exist in your account.\n{0}\nThe query will be run without these fields.", string.Join(", ", removedFields.Distinct().ToArray())), "Query (account: " + loginComponent.OrgName + ")");
            }
        }


        /// <summary>
        /// Counts a query's results: it converts a copy of the query through a JSON round trip into
        /// RecursiveQuery or EntityQuery and clears its Fields. It then translates conditions,
        /// strips unknown condition fields without an alert, and executes. Any exception gives
        /// null.
        /// </summary>
        internal long? RunQuery(CountQuery cq, QueryScenario qs, bool useOrgTimezone)
        {
            try
            {
                if (cq.Query is RecursiveQuery)
                {
                    cq.Query = cq.Query.ToJson().FromJson<RecursiveQuery>();
                }
                else
                {
                    cq.Query = cq.Query.ToJson().FromJson<EntityQuery>();
                }

                ((IQueryWithFields)cq.Query).Fields = null;
                TranslateCondition(((IQueryWithFields)cq.Query).Where, ((IQueryWithFields)cq.Query).TypeName, qs, useOrgTimezone);
                RemoveUnExistentFields((IQueryWithFields)cq.Query, false);

                BaseMessage[] reqs = new CountQuery[] { cq };
                Result[] res = CytetiaUtils.Execute(reqs, loginComponent);
                return ((CountQueryResult)res[0]).Count;
            }
            catch
            {
                return null;
            }
        }

        #endregion

        #region DeleteQuery

        /// <summary>
        /// Deletes the stored query of the active sheet after a confirmation and reports whether
        /// one existed.
        /// </summary>
        public static void DeleteQuery()
        {
            DialogResult answer = MessageBox.Show("Are you sure?", "Delete", MessageBoxButtons.OKCancel);
            if ((answer == DialogResult.OK) || (answer == DialogResult.Yes))
            {
                MessageBox.Show(Utils.DeleteWorkSheetQuery(Utils.GetActiveWorkSheet()) ? "The query has been deleted." : "No query exists on worksheet.", "Delete");
            }
        }
        #endregion



        #region Private Methods

        /// <summary>
        /// Flattens an entity's values into field names, descending into values that are entities.
        /// Example: values Name and Owner{Name, Id} give "Name", "Owner.Name" and "Owner.Id".
        /// </summary>
        private static string[] GetFieldList(Entity baseEntity, string prefix)
        {
            Entity on = baseEntity;
            List<string> ret = new List<string>();
            foreach (FieldValue fv in on.Values)
            {
                if (fv.Value is Entity)
                {
                    ret.AddRange(GetFieldList(((Entity)fv.Value), fv.FieldName + "."));
                    continue;
                }
                ret.Add(prefix + fv.FieldName);
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Writes one group of header texts into row cells. When CheckExistingCols is set, a
        /// mismatch with an existing header asks the user once: Cancel returns false with earlier
        /// cells already rewritten, OK sets columnsChanged. An existing "X" is accepted where the
        /// new header is "X.Object ID".
        /// </summary>
        private static bool UpdateListCol(EntityQueryWrapper q, Worksheet ws, Range r, string[] headers, bool CheckExistingCols, ref bool columnsChanged)
        {
            for (int i = 0; i < headers.Length; i++)
            {
                Range cell = (Range)r.Cells[1, i + 1];
                object cellVal = cell.Value;
                if (CheckExistingCols)
                {
                    // Mismatch means an empty cell where the header is "Object ID", or a different
                    // text; an empty cell under any other header is not a mismatch.
                    if ((cellVal == null && headers[i] == "Object ID") || (cellVal != null && cellVal.ToString() != headers[i] && (cellVal.ToString() + ".Object ID") != headers[i]))
                    {
                        if (MessageBox.Show("Result fields have changed. Existing results will be deleted.", "Append results", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        {
                            return false;
                        }
                        columnsChanged = true;
                    }
                }
                cell.Value = headers[i];
            }
            return true;
        }
        
        /// <summary>
        /// Writes the header row for one or more queries and fills each query's FieldToColMapping,
        /// which AddResults relies on. A field shared by several queries with the same name and
        /// type gets one column. Returns false when the user cancels a column change.
        /// </summary>
        private static bool CreateListViewColumns(List<EntityQueryWrapper> queries, Worksheet ws)
        {
            int column = 1;
            // Both ranges end at the last used cell; headerRange covers the whole used area from
            // A1, and resRange everything below row 1.
            Range lastCell = ws.Cells.SpecialCells(XlCellType.xlCellTypeLastCell);
            Range headerRange = ws.Range["A1", lastCell];
            Range resRange = ws.Range["A2", lastCell];

            try
            {
                // UnMerge can throw a COM exception on some ranges; the layout goes on regardless.
                headerRange.UnMerge();
            }
            catch { }
            // Contents are kept only for a single query that appends to a sheet that already has
            // content; any other case clears values, formats and comments first.
            bool resetWorksheet = queries.Count != 1 || !queries[0].AppendResults || headerRange.Value == null;
            bool columnsChanged = false;
            if (resetWorksheet)
            {
                headerRange.ClearFormats();
                headerRange.ClearContents();
                headerRange.ClearComments();
            }

            var fieldInfo = new List<FieldAndType>();
            for (int q = 0; q < queries.Count; q++)
            {
                EntityQueryWrapper query = queries[q];
                query.FieldToColMapping.Clear();
                // Aliases come from FieldNames in Query.Fields order, while the loop below indexes
                // FieldNames keys and fieldTypes by the same i, so both must have the same order
                // and count as Query.Fields.
                List<string> fieldAliases = query.Query.Fields.Select(f => query.FieldNames[f]).ToList();
                List<string> fieldNames = query.FieldNames.Keys.ToList();

                QueryComponent queryMetadata = query.Account.QueryObject;
                List<FieldType?> fieldTypes = query.Query.Fields.Select(f => queryMetadata.GetFieldType(f, queryMetadata.GetEntityDescription(query.Query.TypeName))).ToList();
                for (int i = 0; i < query.FieldNames.Count ; i++)
                {
                    FieldType? fieldType = fieldTypes[i];
                    FieldAndType fat = fieldInfo.FirstOrDefault(af =>
                        {
                            return af.fieldName == fieldNames[i] && af.FieldType == fieldType;
                        });
                    if (fat == null)
                    {
                        // An unknown type takes one column; Duration and Money take GetColumnCount
                        // columns with headers such as "Cost.Amount" and "Cost.Currency" or
                        // "Time.Length" and "Time.Unit".
                        int cols = fieldTypes[i].HasValue ? Utils.GetColumnCount(fieldType) : 1;

                        Range r = ws.Range[ws.Cells[1, column], ws.Cells[1, column + cols - 1]];

                        if (cols > 1)
                        {
                            switch (fieldType)
                            {
                                case FieldType.Duration:
                                    // Existing headers are compared only on a kept sheet and only
                                    // until the first change has been accepted.
                                    if (!UpdateListCol(query, ws, r, new string[] { fieldAliases[i] + ".Length", fieldAliases[i] + ".Unit" }, !resetWorksheet && !columnsChanged, ref columnsChanged))
                                    {
                                        return false;
                                    }
                                    break;
                                case FieldType.Money:
                                    if (!UpdateListCol(query, ws, r, new string[] { fieldAliases[i] + ".Amount", fieldAliases[i] + ".Currency" }, !resetWorksheet && !columnsChanged, ref columnsChanged))
                                    {
                                        return false;
                                    }
                                    break;
                            }
                        }
                        else
                        {
                            if (!UpdateListCol(query, ws, r, new string[] { fieldAliases[i] }, !resetWorksheet && !columnsChanged, ref columnsChanged))
                            {
                                return false;
                            }
                        }
                        // Date columns keep their current format. String columns get the text
                        // format "@", so values are stored as typed text, and others get General,
                        // or the empty format when COM rejects it.
                        if (!(fieldTypes[i].HasValue && ((fieldTypes[i].Value == FieldType.DateTime || fieldTypes[i].Value == FieldType.Date))))
                        {
                            if (fieldTypes[i].HasValue && fieldTypes[i].Value == FieldType.String)
                            {
                                r.EntireColumn.NumberFormat = "@";
                            }
                            else
                            {
                                try
                                {
                                    r.EntireColumn.NumberFormat = "General";
                                }
                                catch (System.Runtime.InteropServices.COMException)
                                {
                                    r.EntireColumn.NumberFormat = "";
                                }
                            }
                        }
                        fat = new FieldAndType() { fieldName = fieldNames[i], ColIndex = column, FieldType = fieldTypes[i] };
                        fieldInfo.Add(fat);
                        column += (cols);
                    }
                    // Stores the zero-based offset used as an array index by AddResults, which
                    // adds 1 to get the sheet column.
                    query.FieldToColMapping.Add(fat.fieldName, fat.ColIndex-1);
                }
                if (columnsChanged)
                {
                    // After an accepted change, header cells to the right of the new layout and
                    // all result rows are cleared. The method then calls itself; the headers just
                    // written now match, so the second pass asks nothing.
                    Range headerRow = ws.Rows[1];
                    int lastColumn = headerRow.SpecialCells(XlCellType.xlCellTypeLastCell).Column;
                    if (lastColumn >= column)
                    {
                        headerRow = headerRow.Range[headerRow.Cells[1, column], headerRow.Cells[1, lastColumn]];
                        headerRow.Clear();
                    }
                    resRange.ClearContents();
                    resRange.ClearComments();
                    resRange.ClearFormats();
                    CreateListViewColumns(queries, ws);
                }
            }
            return true;
        }

        /// <summary>
        /// One result row with its target sheet row and the comment text for the view column.
        /// </summary>
        private class ResultRow
        {
            public long line;
            public object[] values;
            public string comment;
        }

        /// <summary>
        /// Copies row line of a two-dimensional array into a new one-dimensional array.
        /// </summary>
        private static object[] getlineValues(object[,] array, long line)
        {
            int l = array.GetLength(1);

            object[] ret = new object[l];
            for (int i = 0; i < l; i++)
            {
                ret[i] = array[line, i];
            }
            return ret;
        }

        /// <summary>
        /// Finds the sheet row holding an Id. Formula of a multi-cell range is a 1-based array
        /// starting at sheet row 2, so index 3 maps to row 4. An unmatched Id takes the next row
        /// after lastRow, which is advanced, e.g. 11 then 12.
        /// </summary>
        private static long FindId(string value, object[,] idValues, ref int lastRow)
        {
            for (long i = 1; i <= idValues.Length; i++)
            {
                if (idValues[i, 1].ToString() == value)
                {
                    return i+1; //0 based + header 
                }
            }
            return ++lastRow;
        }
        
        #region AddResults
        /// <summary>
        /// Writes one page of entities and returns the row after it. It first builds a value array
        /// shaped by FieldToColMapping, then either replaces rows matched by Id (append) or writes
        /// the block at row. Rows past MaximumResults stay null in the array.
        /// </summary>
        private static int AddResults(Entity[] entities, Worksheet ws, int row, int startRow, EntityQueryWrapper query, List<FieldType?> fieldTypes, List<int?> decimalPlaces, out int viewInCytetiaCol)
        {
            
            string[] ResultFields = query.Query.Fields;
            int idCol = -1;
            viewInCytetiaCol = -1;


            string[] comments = new string[entities.Length];
            // Width is the largest zero-based offset plus 2, leaving room for a two-column field
            // at the last offset. Example: a Money field at offset 4 fills offsets 4 and 5 of a
            // 6-wide array.
            object[,] array = new object[entities.Length, query.FieldToColMapping.Max(fm => fm.Value) + 2];

            // Example: startRow 2, row 1002 and MaximumResults 1500 fill only dataRow 0 to 499.
            for (int dataRow = 0; dataRow < entities.Length && (!query.MaximumResults.HasValue || ((row + dataRow - startRow) < query.MaximumResults)); dataRow++)
            {
                Entity ent = entities[dataRow];
                int column = 0;
                for (int valueCol = 0; valueCol < ResultFields.Length; valueCol++)
                {
                    string field = ResultFields[valueCol];
                    try
                    {
                        if (field == IdColumns[0])
                        {
                            // Recorded as a 1-based column for the append lookup; without an Id
                            // field idCol stays -1.
                            idCol = query.FieldToColMapping[IdColumns[0]] + 1;
                        }
                        List<object> values = null;
                        if (field != AccountNameField)
                        {
                            // The dotted path is split into segments and read with the formatting
                            // options, defaulting to converted durations in hours, dropped time
                            // parts and the organization's time zone.
                            values = ent.GetFieldValue(field.Split('.'), fieldTypes[valueCol], decimalPlaces[valueCol], query.ConvertDuration.GetValueOrDefault(true), query.TargetDurationUnit.GetValueOrDefault(DurationUnit.Hours), query.IgnoreTimePart.GetValueOrDefault(true), query.useOrgTimezone.GetValueOrDefault(true), query.Account);
                        }
                        else
                        {
                            values = new List<object> { query.AccountName };
                        }
                        if (field == QueryComponent.ViewInCytetiaCol)
                        {
                            viewInCytetiaCol = query.FieldToColMapping[QueryComponent.ViewInCytetiaCol] + 1;
                            string str = values[0].ToString();
                            // The comment keeps the text from the first ';' on, ';' included. A
                            // value without ';' makes Substring throw, and the catch leaves this
                            // field's cell empty.
                            comments[dataRow] = str.Substring(str.IndexOf(';'));
                            values[0] = QueryComponent.ViewInCytetia;
                        }
                        column = query.FieldToColMapping[field];
                        // Multi-value fields such as Money fill consecutive offsets from the
                        // mapped column.
                        values.ForEach(v =>
                        {
                            if (v is DateTime)
                            {
                                DateTime dt = (DateTime)v;
                                // A DateTime of 1000-01-01 is written as 1900-01-01.
                                if (dt == new DateTime(1000, 1, 1))
                                {
                                    v = new DateTime(1900, 1, 1);
                                }
                            }
                            array[dataRow, column++] = v;
                        });
                    }
                    catch 
                    {
                        // A field that fails to read leaves its cell null; the next field takes
                        // its column from the mapping anyway.
                        column++;
                    }
                }
            }

            // In append mode each entity replaces the row holding its Id or goes after the last
            // filled row. Rows are sorted by target row and written in contiguous runs. Example:
            // targets 5, 6, 7 and 10 give two writes, rows 5 to 7 and row 10.
            if (query.AppendResults)
            {
                if (entities.Length == 0)
                {
                    return (row + entities.Length);
                }
                int lastRow = ws.Cells.SpecialCells(XlCellType.xlCellTypeLastCell).Row;
                Range idRng = ws.Range[ws.Cells[2, idCol], ws.Cells[lastRow, idCol]];
                var idValues = idRng.Formula;

                //lastRow should not be blank
                if (lastRow != 1)
                {
                    // Scans the Id values from the bottom for the last non-empty one. Example: ten
                    // rows whose last Id is at index 7 give lastRow 8.
                    lastRow = 1;
                    for (long i = idValues.GetLength(0); i > 0; i--)
                    {
                        if (!String.IsNullOrEmpty(idValues[i, 1].ToString()))
                        {
                            lastRow = (int)i + 1;
                            break;
                        }
                    }
                }
                var lines = new List<ResultRow>();
                // The loop stops at the first row without an Id, which also ends it at rows left
                // null by the MaximumResults cap.
                for (int i = 0; i < array.GetLength(0) && array[i, idCol - 1] != null; i++)
                {
                    lines.Add(new ResultRow() { line = FindId(array[i, idCol - 1].ToString(), idValues, ref lastRow), comment = viewInCytetiaCol > -1 ? comments[i] : null, values = getlineValues(array, i) });
                }

                var lns = lines.OrderBy(r => r.line).ToArray();
                long st = 0; int w = array.GetLength(1);
                for (int i = 0; i < lns.Length; i++)
                {
                    // A run ends at the last row or where the next target row is not one greater.
                    if (i == lns.Length - 1 || lns[i].line != lns[i + 1].line - 1)
                    {
                        object[,] values = new object[i - st + 1, w];
                        for (long j = st; j <= i; j++)
                        {
                            for (int j1 = 0; j1 < w; j1++)
                            {
                                values[j - st, j1] = lns[j].values[j1];
                            }
                            if (viewInCytetiaCol > -1)
                            {
                                var cell = (Range)ws.Cells[lns[j].line, viewInCytetiaCol];
                                try
                                {
                                    // The old comment is removed first because a cell holds one
                                    // comment.
                                    cell.ClearComments();
                                    cell.AddComment(lns[j].comment);
                                }
                                catch
                                {
                                    // When the comment cannot be set, that row's view cell is
                                    // written empty.
                                    values[j - st, viewInCytetiaCol - 1] = "";
                                }
                            }
                        }
                        // Writes run rows st to i into sheet rows lns[st].line to lns[i].line
                        // across columns 1 to w.
                        ws.Range[ws.Cells[lns[st].line, 1], ws.Cells[lns[i].line, w]].Value = values;
                        st = i + 1;
                    }
                }
            }
            else
            {
                if (entities.Length == 0)
                {
                    // An empty page writes nothing; its range would reach up into the row above.
                    return row;
                }
                object left = ws.Cells[row, 1];
                object right = ws.Cells[row + entities.Length - 1, array.GetLength(1)];
                Range target = ws.Range[left, right];
                // The whole page goes in one range write; rows beyond the cap are written as empty
                // cells.
                target.Value = array;


                //set ViewInCytetia Comments
                if (viewInCytetiaCol > -1)
                {
                    // Comments are added only for rows within MaximumResults, matching the rows
                    // that received values.
                    for (int i = 0; (i < entities.Length) && (!query.MaximumResults.HasValue || ((row + i - startRow) < query.MaximumResults)); i++)
                    {
                        try
                        {
                            ((Range)target.Cells[i + 1, viewInCytetiaCol]).AddComment(comments[i]);
                        }
                        catch
                        {
                            try
                            {
                                // When AddComment throws, the display text of that cell is cleared
                                // instead.
                                target.Cells[i + 1, viewInCytetiaCol].Value = "";
                            }
                            catch
                            { }
                        }
                    }
                }

            }
            // Counts every entity of the page, capped or not, so ShowQueryResults compares this
            // row against the cap.
            return (row + entities.Length);
        }
        #endregion

        #region ShowSubQueryResults

        /// <summary>
        /// Fetches every item of a type with no search and no count limit.
        /// </summary>
        public List<Entity> GetListByTypeName(string typeName)
        {
            bool b;
            return GetListByTypeName(typeName, null, null, out b);
        }

        /// <summary>
        /// Lists items of a type by their name field, sorted ascending, optionally filtered by a
        /// Contains search. With count only one page of that size is fetched, while without it all
        /// pages are. partialResults tells whether more remain. Errors show a message and return
        /// null.
        /// </summary>
        public List<Entity> GetListByTypeName(string typeName, string search, int? count, out bool partialResults, int pageNumber=0)
        {
            try
            {
                // User always uses "Name"; other entities fall back to "Title" when they have no
                // direct Name field.
                string nameField = typeName != "User" && GetFieldDescription("Name", GetEntityDescription(typeName), false) == null ? "Title" : "Name";
                // Example: count 50 with pageNumber 2 requests Limit 50 from position 100; no
                // count or a count of 1000 or more uses 1000.
                int pageSize = (count.HasValue && count.Value < QueryComponent.MAX_PAGE_SIZE) ? count.Value : QueryComponent.MAX_PAGE_SIZE;
                EntityQuery req = new EntityQuery { TypeName = typeName, Fields = new string[] { nameField }, Paging = new Paging() { Limit = pageSize, LimitSpecified = true, From = pageNumber*pageSize, FromSpecified = true }, Orders = new OrderBy[] { new OrderBy() { FieldName = nameField, OrderSpecified = true, Order = Order.Ascending } } };
                if (search != null)
                {
                    req.Where = new Compare() { LeftExpression = new FieldExpression() { FieldName = nameField }, Operator = Operator.Contains, RightExpression = new ConstantExpression() { Value = search } };
                }
                QueryResult res = CytetiaUtils.Query(req, loginComponent);
                Utils.CheckResponseStatus(res);
                List<Entity> ret = new List<Entity>();
                ret.AddRange(res.Entities);
                if (!count.HasValue)
                {
                    while (res.Paging.HasMore)
                    {
                        req.Paging = res.Paging;
                        res = CytetiaUtils.Query(req, loginComponent);
                        Utils.CheckResponseStatus(res);
                        ret.AddRange(res.Entities);
                    }
                }
                partialResults = res.Paging.HasMore;
                return ret;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to get list: " + ex.Message, "Get list by type name", MessageBoxButtons.OK, MessageBoxIcon.Error);
                partialResults = false;
                return null;
            }
        }


        #endregion

        #region Translate Query Condition

        /// <summary>
        /// Rewrites a logical condition tree in place into the service's form. Nested groups are
        /// translated recursively, leaves that are not ICondition are dropped, and dotted sub
        /// conditions become In subqueries. Other leaves go through GetCytetiaCondition. A root
        /// that is not logical is left as it is.
        /// </summary>
        public void TranslateCondition(Condition cond, string entityName, QueryScenario qs, bool useOrgTimezone)
        {
            List<Condition> conds = new List<Condition>();

            if (cond is LogicalCondition)
            {
                foreach (Condition c in ((LogicalCondition)cond).Conditions)
                {
                    Condition condition = c;

                    if (condition is LogicalCondition)
                    {
                        TranslateCondition(condition, entityName, qs, useOrgTimezone);
                        conds.Add(condition);
                        continue;
                    }
                    if (!(condition is ICondition))
                    {
                        continue;
                    }
                    ICondition cnd = (ICondition)condition;
                    if (cnd.IsSub())
                    {
                        string baseEntity = null, rootEntity = null;
                        // Entity names are read back from the Compare in TranslatedHopCondition,
                        // when present, so TranslateHopCondition picks the same referenced
                        // entities.
                        if (condition.TranslatedHopCondition is Compare)
                        {
                            baseEntity = GetSubConditionEntity((Compare)(condition.TranslatedHopCondition), out rootEntity);
                        }
                        condition = TranslateHopCondition(condition, GetEntityDescription(entityName), qs, useOrgTimezone, baseEntity, rootEntity);
                    }
                    else
                    {
                        condition = cnd.GetCytetiaCondition(useOrgTimezone, loginComponent);
                    }
                    conds.Add(condition);
                }
                ((LogicalCondition)cond).Conditions = (conds.ToArray());
            }
        }

        /// <summary>
        /// Turns a condition on a dotted path into an In subquery on the first segment. Example:
        /// "Owner.Name = x" becomes Owner In (query on Owner's entity where Name = x). When
        /// GetCytetiaCondition returns null the result is null for a sub condition and the
        /// condition itself otherwise.
        /// </summary>
        public Condition TranslateHopCondition(Condition cond, EntityDescription ed, QueryScenario qs, bool useOrgTimezone, string baseEntity = null, string rootEntity = null)
        {
            Condition ret = null;
            if (!((ICondition)cond).IsSub())
            {
                ret = cond;
            }
            string[] fieldPath = ((ICondition)cond).FieldName.Split('.');
            FieldExpression left = new FieldExpression();
            left.FieldName = fieldPath[1];

            // Multi-part conditions get the new left side on each part so every part compares the
            // sub-field.
            Condition compare = ((ICondition)cond).GetCytetiaCondition(useOrgTimezone, ed.Account);
            if (compare != null)
            {
                if (compare is LogicalCondition)
                {
                    foreach (var cmp in ((LogicalCondition)compare).Conditions)
                    {
                        ((ICondition)cmp).SetLeftExpression(left);
                    }
                }
                else
                {
                    ((ICondition)compare).SetLeftExpression(left);
                }
                // The first segment is resolved on the outer entity only, without sub-entity
                // fields, to choose which entity the subquery targets.
                FieldDescription fd = GetFieldDescription(fieldPath[0], ed, false);
                EntityQuery query = GetEntityQuery(baseEntity, rootEntity, fieldPath, fd, compare, MAX_PAGE_SIZE, left);
                ret = new Compare()
                                {
                                    LeftExpression = new FieldExpression() { FieldName = fieldPath[0] },
                                    Operator = Operator.In,
                                    RightExpression = new QueryExpression() { Query = query }
                                }.GetCytetiaCondition(useOrgTimezone, ed.Account);
            }
            return ret;

        }

        /// <summary>
        /// Builds the subquery for a hop. Two segments give one query on the referenced entity.
        /// Three give a query on the first hop's entity whose second field is In a query on the
        /// second hop's entity. Example: "Project.Manager.Name" queries Project where Manager In
        /// (query where Name = x).
        /// </summary>
        private EntityQuery GetEntityQuery(string baseEntity, string rootEntity, string[] fieldStrings, FieldDescription fd, Condition compare, int pageSize, FieldExpression leftExpression)
        {
            EntityQuery query;
            if (fieldStrings.Length == 3)
            {
                // rootEntity and baseEntity act as suggestions, so a field referencing several
                // entities keeps the choice GetSubConditionEntity read from an earlier
                // translation.
                string entityName = GetEntityNameFromFieldDescriptor(fd, null, rootEntity);
                string subEntityName = GetEntityNameFromFieldDescriptor(GetFieldDescription(fieldStrings[1], GetEntityDescription(entityName), false), entityName, baseEntity);
                FieldExpression left1 = new FieldExpression();
                left1.FieldName = fieldStrings[2];
                if (compare is LogicalCondition)
                {
                    foreach (var cmp in ((LogicalCondition)compare).Conditions)
                    {
                        ((ICondition)cmp).SetLeftExpression(left1);
                    }
                }
                else
                {
                    ((ICondition)compare).SetLeftExpression(left1);
                }

                EntityQuery query1 = new EntityQuery()
                {
                    TypeName = subEntityName,
                    Where = compare,
                    Paging = new Paging() { From = 0, FromSpecified = true, Limit = pageSize, LimitSpecified = true }
                };
                query = new EntityQuery()
                {
                    TypeName = entityName,
                    Where = new Compare()
                    {
                        LeftExpression = leftExpression,
                        Operator = Operator.In,
                        RightExpression = new QueryExpression() { Query = query1 }
                    }
                };
            }
            else
            {
                string entityName = GetEntityNameFromFieldDescriptor(fd, null, baseEntity);

                query = new EntityQuery()
                {
                    TypeName = entityName,
                    Where = compare,
                    Paging = new Paging() { From = 0, LimitSpecified = true, Limit = pageSize }
                };

            }
            return query;
        }

        /// <summary>
        /// Builds a tree view from a condition: groups become "And" or "Or" nodes with their
        /// children, and leaves keep the condition in Tag with ToString as text. Checked mirrors
        /// ShowInRuntime. Empty groups, and in runtime mode leaves not shown at runtime, are
        /// greyed.
        /// </summary>
        public static TreeNode GetNodeFromWhereCondition(Condition cond, bool isRunTime)
        {
            if (cond == null)
            {
                return null;
            }
            TreeNode node = new TreeNode();

            if (cond is LogicalCondition)
            {
                foreach (Condition cnd in ((LogicalCondition)cond).Conditions)
                {
                    TreeNode nd = GetNodeFromWhereCondition(cnd, isRunTime);
                    if (nd != null)
                    {
                        node.Nodes.Add(nd);
                        nd.Checked = cnd.ShowInRuntime;
                    }
                }
                node.Text = (cond is And ? "And" : "Or");

                if (node.Nodes.Count == 0)
                    node.ForeColor = NonEditableColor;

                return node;
            }
            if (isRunTime && !cond.ShowInRuntime)
            {
                node.ForeColor = NonEditableColor;
            }
            node.Text = cond.ToString();
            node.Tag = cond;
            node.Checked = cond.ShowInRuntime;

            return node;
        }

        /// <summary>
        /// Renders a condition as indented SQL-like text. A group with one child is rendered as
        /// that child. Example: And(a, b) gives "(", then a after eight spaces, then "And" after
        /// five, then b after eight, then ")". Nested groups, which start with "(", get no extra
        /// tab, and their inner lines gain five spaces.
        /// </summary>
        public static string GetSQLFromWhereCondition(Condition cond)
        {
            if (cond == null)
                return "";

            string Tab = "   ";
            string Indent = "     ";
            string NewLine = "\n";

            string sql = "";

            if (cond is LogicalCondition)
            {
                if (((LogicalCondition)cond).Conditions.Length == 1)
                {
                    return QueryComponent.GetSQLFromWhereCondition(((LogicalCondition)cond).Conditions[0]);
                }
                else
                {
                    foreach (Condition cnd in ((LogicalCondition)cond).Conditions)
                    {
                        string cndStr = QueryComponent.GetSQLFromWhereCondition(cnd).Replace(NewLine, NewLine + Indent);
                        if (!String.IsNullOrEmpty(cndStr))
                        {
                            if (!String.IsNullOrEmpty(sql))
                            {
                                sql += Indent + (cond is And ? "And" : "Or") + NewLine;
                            }
                            sql += Indent + (cndStr.StartsWith("(") ? "" : Tab) + cndStr + NewLine;
                        }
                    }
                    if (!String.IsNullOrEmpty(sql))
                    {
                        sql = "(" + NewLine + sql + ")";
                    }
                    return sql;
                }
            }
            else
            {
                return cond.ToString();
            }
        }

        /// <summary>
        /// Rebuilds a condition tree from nodes made by GetNodeFromWhereCondition. A node text of
        /// "And" gives And and any other text Or. Leaves reuse the condition object from Tag and
        /// take ShowInRuntime from the check box, changing that object in place.
        /// </summary>
        public static Condition CreateWhereCondition(TreeNode node)
        {
            LogicalCondition group;
            if (node.Text == "And")
            {
                group = new And();
            }
            else
            {
                group = new Or();
            }
            List<Condition> lst = new List<Condition>();
            foreach (TreeNode nd in node.Nodes)
            {
                if (nd.Text != "And" && (nd.Text != "Or"))
                {
                    Condition cnd = ((Condition)nd.Tag);
                    cnd.ShowInRuntime = nd.Checked;
                    lst.Add(cnd);
                }
                else
                {
                    lst.Add(CreateWhereCondition(nd));
                }
            }
            group.Conditions = (lst.ToArray());
            return group;
        }

        /// <summary>
        /// Reads entity names back from a translated hop Compare, mirroring GetEntityQuery. For a
        /// single hop it returns the subquery's type. For two hops, whose inner Where is an In
        /// compare, it sets rootEntity to the outer subquery's type and returns the innermost one.
        /// Anything else gives null.
        /// </summary>
        public static string GetSubConditionEntity(Compare cond, out string rootEntity)
        {
            rootEntity = null;
            if (cond.RightExpression != null && cond.RightExpression is QueryExpression)
            {
                EntityQuery q1 = ((EntityQuery)((QueryExpression)(cond.RightExpression)).Query);
                Compare innerCmp = q1.Where as Compare;
                if (innerCmp != null && innerCmp.Operator == Operator.In)
                {
                    rootEntity = q1.TypeName;
                    return ((EntityQuery)((QueryExpression)innerCmp.RightExpression).Query).TypeName;
                }
                else
                {
                    return q1.TypeName;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes, in place, leaf conditions whose field is missing on ed and returns the removed
        /// names. Groups are always kept, even when emptied. Subquery conditions are checked two
        /// levels deep and reported with their path. Example: Owner In (User query on Foo) reports
        /// "Owner.Foo" when User lacks Foo.
        /// </summary>
        public List<string> RemoveNonExistFieldCondtions(LogicalCondition cond, EntityDescription ed)
        {
            List<string> removedFields = new List<string>();
            List<Condition> conditions = new List<Condition>();
            foreach (Condition c in cond.Conditions)
            {
                if (c is LogicalCondition)
                {
                    removedFields.AddRange(RemoveNonExistFieldCondtions((LogicalCondition)c, ed));
                    conditions.Add(c);
                }
                else
                {
                    bool isValid = true;
                    string fieldName = ((ICondition)c).FieldName;
                    // Fields are looked up without sub-entity fields, so a field existing only on
                    // a sub-entity counts as missing here.
                    if (GetFieldDescription(fieldName, ed, false) != null)
                    {
                        if (c is Compare && ((Compare)c).RightExpression is QueryExpression)
                        {
                            EntityQuery q = (EntityQuery)(((Compare)c).RightExpression as QueryExpression).Query;
                            Condition cndQ = q.Where;
                            if (cndQ is LogicalCondition)
                            {
                                List<string> removedSubFields = RemoveNonExistFieldCondtions((LogicalCondition)cndQ, GetEntityDescription(q.TypeName));
                                if (removedSubFields.Count > 0)
                                {
                                    removedFields.AddRange(removedSubFields.Select(rsb => fieldName + "." + rsb).ToList());
                                    isValid = false;
                                }
                            }
                            else
                            {
                                string subFieldName = ((ICondition)cndQ).FieldName;
                                if (GetFieldDescription(subFieldName, GetEntityDescription(q.TypeName), false) == null)
                                {
                                    removedFields.Add(fieldName + "." + subFieldName);
                                    isValid = false;
                                }
                                if (cndQ is Compare)
                                {
                                    Compare compareCnd = cndQ as Compare;
                                    if (compareCnd.RightExpression is QueryExpression)
                                    {
                                        EntityQuery q1 = (EntityQuery)(compareCnd.RightExpression as QueryExpression).Query;
                                        Condition cndQ1 = q1.Where;
                                        if (cndQ1 is LogicalCondition)
                                        {
                                            List<string> removedSubFields = RemoveNonExistFieldCondtions((LogicalCondition)cndQ1, GetEntityDescription(q1.TypeName));
                                            if (removedSubFields.Count > 0)
                                            {
                                                removedFields.AddRange(removedSubFields.Select(rsb => fieldName + "." + rsb).ToList());
                                                isValid = false;
                                            }
                                        }
                                        else
                                        {
                                            string subSubFieldName = ((ICondition)cndQ1).FieldName;
                                            if (GetFieldDescription(subSubFieldName, GetEntityDescription(q1.TypeName), false) == null)
                                            {
                                                removedFields.Add(fieldName + "." + subFieldName + "." + subSubFieldName);
                                                isValid = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (isValid)
                        {
                            conditions.Add(c);
                        }
                    }
                    else
                    {
                        removedFields.Add(fieldName);
                    }
                }
            }
            cond.Conditions = conditions.ToArray();
            return removedFields;

        }

        #endregion


        #region ValidateQuery


        /// <summary>
        /// Checks a query for errors. Each failing check overwrites the message, so the one
        /// reported is the last failing check in this order; the result is true only when none
        /// failed.
        /// </summary>
        public bool Validate(EntityQueryWrapper qw, out string validationError)
        {
            validationError = "";
            if (String.IsNullOrEmpty(qw.Query.TypeName))
            {
                validationError = "Please select an entity to query";
            }
            if ((qw.Query.Fields == null) || (qw.Query.Fields.Count() == 0))
            {
                validationError = "Please select at least 1 result field";
            }
            if ((qw.Recursive.GetValueOrDefault(false) && (qw.RootEntity == null)))
            {
                validationError = "Please choose a root entity for recursive query";
            }
            if (qw.Query.Fields != null && qw.Query.Fields.Length > QueryComponent.MAX_NUMBER_OF_FIELDS)
            {
                validationError = "Number of fields in query should not exceed " + MAX_NUMBER_OF_FIELDS.ToString() + " fields.";
            }
            if (qw.AppendResults)
            {
                
                // Append mode matches rows by Id, so the Id field must be among the result
                // columns.
                if (!qw.FieldNames.ContainsKey(QueryComponent.IdColumns[0]))
                {
                    validationError = "Append to existing results was specified, but Object Id is missing from result columns";
                }
            }
            
            return String.IsNullOrEmpty(validationError);
        }

        /// <summary>
        /// Validates queries in order and stops at the first failure, returning its message and
        /// that query's AccountName. Appending is refused whenever there is more than one query.
        /// Each query is checked by its own account's QueryComponent. An empty list is valid.
        /// </summary>
        public static bool ValidateQueries(IEnumerable<EntityQueryWrapper> queries, out string validationError, out string AccountName)
        {
            foreach (EntityQueryWrapper q in queries)
            {
                AccountName = q.AccountName;
 
                if (q.AppendResults && queries.Count() > 1)
                {
                    validationError = "Append to existing results is not supported for multiple queries";
                    return false;
                }
                if (!q.Account.QueryObject.Validate(q, out validationError))
                {
                    return false;
                }
             }

            validationError = "";
            AccountName = "";
            return true;
        }

        #endregion

        #region View in Cytetia Column to exist

        /// <summary>
        /// Fixed list of type names for the view column; it holds parent names such as WorkItem and
        /// Case beside sub-entities such as Task that appear in GetSubEntities' fallback table.
        /// </summary>
        public static List<string> ViewInCytetiaEntities = new List<string> { "Bug", "Case", "Customer", "Document", "EnhancementRequest", "Expense", "ExpenseSheet", "GenericTask", "Issue", "JobTitle", "Milestone", "Project", "RecurringTask", "ResourceEntity", "Risk", "Skill", "Task", "User", "UserGroup", "WorkItem" };

        #endregion

        #region RecursiveQueryEntities

        /// <summary>
        /// Keys are lower-case and the dictionary's default comparer is case-sensitive, so a lookup
        /// needs a lower-cased name. Task, milestone and project all map to WorkItem.
        /// </summary>
        public static Dictionary<string, string> RecursiveQueryEntities = new Dictionary<string, string> { { "workitem", "WorkItem" }, { "task", "WorkItem" }, { "milestone", "WorkItem" }, { "project", "WorkItem" }, { "usergroup", "UserGroup" } };

        #endregion
    }
    #endregion
}
