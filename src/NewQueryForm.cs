/*
 * Lets the user build or edit one query per account and run the result into a worksheet. In
 * new-query mode the form starts from a login; in edit mode it starts from a list of query
 * wrappers, and that list, `queries`, is the state the handlers read and write through SetQuery.
 * Once shown, the form sizes itself and calls SelectFirstQuery, which fills the account list. From
 * then on, selection, check and button handlers move queries between that list and the embedded
 * query control, and SaveCurrentQuery captures pending edits before the row changes. Save and run
 * validates the queries still in the run, clears excluded ones from the sheet, and runs the rest
 * in account order.
 */
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Excel4Cytetia { 
    public partial class NewQueryForm : Form {
        private string rootEntityName;
        private EntityId rootEntityID;
        private LoginComponent account;
        /// <summary>
        /// Null in new-query mode until SetQuery first creates it. SetQuery replaces entries by
        /// AccountId in place, so list order is kept.
        /// </summary>
        private List<EntityQueryWrapper> queries;

        /// <summary>
        /// Cleared only by the queries constructor. In btnSearch_Click it decides whether an empty
        /// run is refused and whether results go to a new worksheet or to the active one.
        /// </summary>
        private bool NewQuery = true;

        public NewQueryForm(LoginComponent account) {
                this.account = account;
                InitializeComponent();
        }

        /// <summary>
        /// Hides the query control so the label docked behind it shows through, then picks the
        /// message. The cases are: not supported, no row selected, no query or no type on the
        /// selected row (worded by whether that account is inactive), or a query whose own account
        /// is inactive or missing.
        /// </summary>
        private void QueryNotAvailable(EntityQueryWrapper q, bool notSupported = false) {

            queryControl1.Visible = false;

            // Checked before the selection test, so this message appears even when no row is
            // selected.
            if (notSupported) {
                lblQueryNotAvailable.Text = "Cannot display query, as it it not supported on this account";
                return;
            }

            if (lvAccounts.SelectedItems.Count == 0) {
                lblQueryNotAvailable.Text = "Cannot display query. No account is selected. Please select an account.";
                return;
            }

            var currentAccount = lvAccounts.SelectedItems[0] as AccountListViewItem;

            if (q == null || q.Query == null || q.Query.TypeName == null) {
                // For rows built from queries whose account is not in the accounts list, `account`
                // is null, so they get the second message.
                if (currentAccount.account != null && currentAccount.account.Active == false) {
                    lblQueryNotAvailable.Text = "Cannot display query. No query is defined for this account. Select another account.";
                } else {
                    lblQueryNotAvailable.Text = "Cannot display query. No query is defined for this account. Use the check box next to the account name to copy a query to this account.";
                }
            } else {
                // The lookup uses the query's AccountId rather than the selected row. When no
                // account matches, acc is null and the "not defined" text is shown.
                var acc = CytetiaAccounts.accounts.FirstOrDefault(ac => ac.Id == q.AccountId);
                if (acc != null && acc.Active == false) {
                    lblQueryNotAvailable.Text = "Cannot display query. The account associated with it is inactive. Use 'Manage account' to activate it.";
                } else {
                    lblQueryNotAvailable.Text = "Cannot display query. The account associated with it was not defined. Use 'Manage accounts' to define it or 'Copy query' to copy it to another account.";
                }
            }
        }

        /// <summary>
        /// FillAccounts returns true only when it set a row as selected; that selection raises
        /// ItemSelectionChanged, whose handler loads the query. Otherwise single-account mode works
        /// on the default account directly. Multi-account mode, which was left with no selection,
        /// shows the "no account selected" message.
        /// </summary>
        private void SelectFirstQuery() {
            if (!FillAccounts(queries)) {
                if (CytetiaAccounts.EnableMultipleAccounts == false) {
                    queryControl1.Enabled = queryControl1.Visible = true;
                    LoginComponent _account = CytetiaAccounts.DefaultAccount;
                    // Login is tried once. If the account is still not logged in afterwards, the
                    // form closes instead of opening an empty editor.
                    if (!_account.IsLoggedIn) { _account.Login(); }
                    if (!_account.IsLoggedIn) { Close(); return; }
                    // In single-account mode only the first wrapper of the list is edited.
                    if (queries != null) {
                        InitEdit(queries[0]);
                    } else {
                        queryControl1.InitControl(_account);
                    }
                } else {
                    QueryNotAvailable(null);
                }
            }
        }

        /// <summary>
        /// If queries is not null, the query form is in Edit mode
        /// </summary>
        /// <param name="queries"></param>
        public NewQueryForm(List<EntityQueryWrapper> queries) {
            InitializeComponent();
            this.queries = queries;
            // Edit mode: a later run targets the active worksheet and does not require a non-empty
            // run list.
            NewQuery = false;
        }

        /// <summary>
        /// A list row that carries its account and that account's id and name. For rows built from
        /// queries with no matching account, `account` is null and only accountId is set. ToString
        /// returns accountName, so the move-to combo box shows the name.
        /// </summary>
        private class AccountListViewItem : ListViewItem {

            public AccountService account;
            public string accountId;
            public string accountName;

            public override string ToString() {
                return accountName;
            }
        }

        Font accountNotFoundFont;
        /// <summary>
        /// Built on first use from the list view's font, italic with strikeout. The single instance
        /// is cached and shared by every row whose account was not found.
        /// </summary>
        private Font AccountNotFoundFont {
            get {
                if (accountNotFoundFont == null) {
                    accountNotFoundFont = new Font(lvAccounts.Font.FontFamily, lvAccounts.Font.Size, FontStyle.Italic | FontStyle.Strikeout);
                }
                return accountNotFoundFont;
            }
        }

        /// <summary>
        /// In multi-account mode, rebuilds the list from the static accounts list. Each row is
        /// checked when its account's query is active and not NotIncluded, and grayed with an X
        /// when the account is inactive. Rows are then added for queries whose AccountId matches no
        /// account. Returns true when a row was selected. In single-account mode it only hides the
        /// account panel.
        /// </summary>
        private bool FillAccounts(List<EntityQueryWrapper> queries = null) {
            bool result = false;
            // The handler is detached while rows are built. Without this, setting Checked here
            // would run the login and copy logic in lvAccounts_ItemCheck.
            lvAccounts.ItemCheck -= new ItemCheckEventHandler(lvAccounts_ItemCheck);
 
            AccountListViewItem firstActiveItem = null;
            EntityQueryWrapper activeQuery = null;

            if (CytetiaAccounts.EnableMultipleAccounts) {
                lvAccounts.Items.Clear();
                foreach (var acc in CytetiaAccounts.accounts) {

                    var accItem = new AccountListViewItem() {
                        account = acc,
                        Text = acc.Name,
                        Name = acc.Name,
                        accountId = acc.Id,
                        accountName = acc.Name,
                    };

                    if (queries != null) {
                        // Reassigned for each account only when queries exist. With null queries
                        // it stays null, so no row is checked here.
                        activeQuery = queries.FirstOrDefault(q => q.AccountId == acc.Id);
                    }
                    if (activeQuery != null && Utils.IsQueryActive(activeQuery)) {
                        // Keeps the first account, in list order, that has an active query.
                        if (firstActiveItem == null) { firstActiveItem = accItem; }
                        accItem.Checked = !activeQuery.NotIncluded;
                    }
                    // With no queries, the default service's row becomes the one to select. Only
                    // this branch can set firstActiveItem in that case.
                    if (queries == null && acc == CytetiaAccounts.DefaultService)  {
                        firstActiveItem = accItem;
                    }
                    // Sub-items follow the column order: display name, user name, then Inactive.
                    // The Inactive cell is only added for inactive accounts.
                    accItem.SubItems.Add(new ListViewItem.ListViewSubItem() { Name = colUserDisplayName.Name, Text = acc.UserDisplayName });
                    accItem.SubItems.Add(new ListViewItem.ListViewSubItem() { Name = UserName.Name, Text = acc.UserName });

                    if (acc.Active == false) {
                        accItem.ForeColor = Color.Gray;
                        accItem.SubItems.Add(new ListViewItem.ListViewSubItem() { Name = Inactive.Name, Text = "X" });
                    }
                    lvAccounts.Items.Add(accItem);
                }

                var found = false;
                if (queries != null) {
                    // ToList takes a snapshot first, because SetQuery below rewrites `queries` and
                    // would break a lazy Where over it.
                    foreach (var query in queries.Where(q => !CytetiaAccounts.accounts.Any(ca => ca.Id == q.AccountId)).ToList()) {
                        query.NotIncluded = true;
                        // The query is already in the list under its AccountId, so SetQuery puts
                        // it back at the same index with its own SheetProperty.
                        SetQuery(query);

                        var accItem = new AccountListViewItem() {
                            Text = query.AccountName,
                            Name = query.AccountName,
                            accountId = query.AccountId,
                        };

                        lvAccounts.Items.Add(accItem);

                        accItem.Font = AccountNotFoundFont;

                        // MultiSelect is off, so selecting each orphan row in turn leaves the last
                        // one selected.
                        result = accItem.Selected = true;
                        found = true;
                    }
                }
                // Orphan rows take priority. The first active row is only selected when none were
                // added.
                if (!found && firstActiveItem != null) {
                    // An inactive account's row is still selected, but it is left unchecked.
                    if (firstActiveItem.account.Active) {
                        firstActiveItem.Checked = true;
                    }
                    result = firstActiveItem.Selected = true;
                }
            } else {
                pnlAccounts.Visible = false;
            }

            // Runs after the panel may have been hidden, so the buttons follow the query control's
            // new bottom. The ItemCheck handler is attached again only after this.
            Reposition();
            lvAccounts.ItemCheck += new ItemCheckEventHandler(lvAccounts_ItemCheck);

            return result;
        }

        /// <summary>
        /// Places both buttons 5 px below the query control and ends the form 5 px below them. For
        /// example, a control at top 131 with height 648 has bottom 779, so the buttons go to 784,
        /// and with height 25 the form Height becomes 814.
        /// </summary>
        private void Reposition() {
            int qcBottom = queryControl1.Bottom;
            btnSearch.Top = qcBottom + 5;
            btnCancel.Top = qcBottom + 5;
            this.Height = btnCancel.Bottom + 5;
        }

        /// <summary>
        /// Loads the wrapper only when it has an account. A failed load closes the form in
        /// single-account mode, and shows "not supported" otherwise. The second test runs
        /// regardless, so a missing or inactive account (checked by OrgId) replaces whatever was
        /// loaded with a message.
        /// </summary>
        private void InitEdit(EntityQueryWrapper queryWrapper) {
            if (queryWrapper.Account != null) {
                if (!queryControl1.InitControl(queryWrapper)) {
                    if (CytetiaAccounts.EnableMultipleAccounts == false) {
                        Close();
                    } else {
                        QueryNotAvailable(queryWrapper, true);
                    }
                }
            }

            if (queryWrapper.Account == null || !CytetiaAccounts.IsAccountActive(queryWrapper.Account.OrgId)) {
                QueryNotAvailable(queryWrapper);
            }
        }
        private void btnSearch_Click(object sender, EventArgs e) {
            // Stores the visible control's edits into `queries` before the run list is built from
            // it.
            SaveCurrentQuery();

            List<EntityQueryWrapper> queriesToRun;
            if (CytetiaAccounts.EnableMultipleAccounts) {
                // Keeps only active queries, ordered by AccountIndex. Null or empty `queries`
                // gives null rather than an empty list.
                queriesToRun = queries != null && queries.Count > 0 ? queries.Where(q => Utils.IsQueryActive(q)).OrderBy(q => q.Account.AccountIndex).ToList() : null;
                if (queriesToRun != null) {
                    if (QueryComponent.ValidateQueries(queriesToRun, out string message, out string failedAccountId) == false) {
                        // Looks up a row keyed by failedAccountId and selects it, which loads that
                        // query through ItemSelectionChanged, then reports the message.
                        var items = lvAccounts.Items.Find(failedAccountId, false);
                        if (items != null && items.Length > 0) {
                            items[0].Selected = true;
                        }
                        MessageBox.Show(message, "Run (" + failedAccountId + ")", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            } else {
                // using current form data
                var queryWrapper = queryControl1.CreateQuery();
                if (queryWrapper == null) { return; }

                string message;
                // In single-account mode the query comes straight from the control and is
                // validated by its account's own query object.
                if (queryWrapper.Account.QueryObject.Validate(queryWrapper, out message) == false) {
                    MessageBox.Show(message);
                    return;
                }

                queriesToRun = new List<EntityQueryWrapper>() { queryWrapper };
            }

            // run
            var success = true;
            if (NewQuery) {
                // Only when creating: getNewWorkSheet below needs queriesToRun[0].
                if (queriesToRun == null || queriesToRun.Count == 0) {
                    MessageBox.Show("No active query to run");
                    return;
                }
            }

            // A new query gets a new worksheet based on the first query to run. An edit reuses the
            // active worksheet.
            var wSheet = NewQuery ? QueryComponent.getNewWorkSheet(queriesToRun[0]) : Utils.GetActiveWorkSheet();

            // remove queries from worksheet
            foreach (var eqw in queries.Except(queriesToRun)) {
                // Each query that is not in the run list is passed to SetWorkSheetQuery for the
                // target sheet.
                Utils.SetWorkSheetQuery(wSheet, eqw);
            }

            if (queriesToRun.Count > 0) {
                // prepare result columns - each account will be added to next columns
                QueryComponent.PrepareResultColumns(queriesToRun, wSheet);

                // The first account writes from row 2. Whatever StartRow RunQuery leaves on the
                // query object becomes the next account's start row, so accounts do not overwrite
                // each other's rows.
                var startRow = 2;
                foreach (var qw in queriesToRun) {
                    qw.Account.QueryObject.StartRow = startRow;
                    success = qw.Account.QueryObject.RunQuery(qw, true, QueryScenario.Executing_Query, null);
                    // The first failure stops the remaining accounts and keeps the form open.
                    if (success == false) { break; }
                    startRow = qw.Account.QueryObject.StartRow;
                }
            }

            if (success) {
                this.Close();
            }

            this.Cursor = Cursors.Default;
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// Only writes a timestamped trace line; closing is never cancelled here.
        /// </summary>
        private void QueryForm_FormClosing(object sender, FormClosingEventArgs e) {
            Trace.Write("Query Form Closing on " + DateTime.Now.ToString());
        }

        private void lnkWiki_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
        }

        /// <summary>
        /// Copies only when the target account's query object has a description for the same entity
        /// type. JsonClone makes a separate copy, which is retargeted by AccountId and name.
        /// SetQuery then replaces any existing query for that account and inherits its
        /// SheetProperty. Returns null after showing an error.
        /// </summary>
        private EntityQueryWrapper CopyQuery(EntityQueryWrapper query, AccountService account) {
            var accQueryObject = account.account.QueryObject;
            if (accQueryObject.GetEntityDescription(query.Query.TypeName) != null) {
                var queryWrapper = query.JsonClone();
                queryWrapper.AccountId = account.Id;
                queryWrapper.AccountName = account.Name;
                // ReSharper disable once UnusedVariable
                var accQueryAccount = queryWrapper.Account; // need to initialize queryWrapper.Account after updatingAccountId
                SetQuery(queryWrapper);
                return queryWrapper;
            } else {
                MessageBox.Show("Cannot copy query to '" + account.Name + "' as it doesn't support entity type of '" + query.Query.TypeName + "'", "Copy Query", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Orphan and inactive rows are forced to unchecked. Checking logs in when needed and
        /// reverts if login fails. It then saves the control's edits and makes sure the account has
        /// a query: its own typed query, else a copy of the unsaved or first active query.
        /// Unchecking marks the account's query NotIncluded.
        /// </summary>
        private void lvAccounts_ItemCheck(object sender, ItemCheckEventArgs e) {
            var accountItem = (sender as ListView).Items[e.Index] as AccountListViewItem;
            var account = accountItem.account;

            if (account == null || !account.Active) {
                e.NewValue = CheckState.Unchecked;
            }

            // The check only proceeds when account is non-null, so account.account is safe to read
            // here.
            if (e.NewValue == CheckState.Checked && account != null && !account.account.IsLoggedIn) { account.account.Login(); }
            if (account == null || !account.account.IsLoggedIn) {
                e.NewValue = CheckState.Unchecked;
            }

            // Worked out before the selection changes further down, so it says whether the row
            // being toggled was the one on screen.
            var isSelected = (lvAccounts.SelectedIndices.Count > 0 && e.Index == lvAccounts.SelectedIndices[0]);

            var currentQuery = SaveCurrentQuery(); // save current query data if visible and enabled
            if (e.NewValue == CheckState.Checked) {
                // Query with only account (no typename) should be skipped
                EntityQueryWrapper otherAccountQuery = null;
                if (queries != null) {
                    otherAccountQuery = queries.FirstOrDefault(qu => account.Id == qu.AccountId && qu.Query != null && qu.Query.TypeName != null);
                    if (otherAccountQuery == null) {
                        // Prefers the control's unsaved query, then the first active query in the
                        // list, as the source to copy.
                        otherAccountQuery = currentQuery ?? Utils.GetFirstActiveQuery(queries);
                        if (otherAccountQuery != null) {
                            otherAccountQuery = CopyQuery(otherAccountQuery, account);
                            if (otherAccountQuery == null) {
                                e.NewValue = CheckState.Unchecked;
                                return;
                            }
                        }
                    }
                    // The control is only reloaded when the toggled row is the one currently
                    // shown.
                    if (isSelected && otherAccountQuery != null) { InitEdit(otherAccountQuery); }
                    if (otherAccountQuery != null)
                        otherAccountQuery.NotIncluded = false;
                }

                if (currentQuery == null && lvAccounts.SelectedIndices.Count > 0 && lvAccounts.SelectedItems[0].Checked) {
                    // Setting Checked here raises ItemCheck again, for the selected row.
                    lvAccounts.SelectedItems[0].Checked = false;
                }

                // Selecting the row raises ItemSelectionChanged, which saves the outgoing row's
                // query and loads this one.
                lvAccounts.Items[e.Index].Selected = true;
                if (otherAccountQuery == null) {
                    // With no query to copy, a blank editor is opened for this account.
                    queryControl1.InitControl(account.account);
                }
                queryControl1.Visible = queryControl1.Enabled = true;
            } else if (queries != null) {
                // The unticked account's own query is left out of the run.
                var uncheckedQuery = queries.FirstOrDefault(qu => qu.AccountId == accountItem.accountId);
                if (uncheckedQuery != null)
                    uncheckedQuery.NotIncluded = true;
            }
            if (isSelected) {
                // The shown row's control is editable only while that row is checked.
                queryControl1.Enabled = e.NewValue == CheckState.Checked;
                if (queryControl1.Enabled)
                    queryControl1.Visible = true;
            }
        }

        /// <summary>
        /// Replacing in place keeps the list order, and the new wrapper inherits the old entry's
        /// SheetProperty. A new account's wrapper starts with a null SheetProperty. In new-query
        /// mode this is where `queries` is first created.
        /// </summary>
        private void SetQuery(EntityQueryWrapper eqw) {
            if (queries == null) {
                queries = new List<EntityQueryWrapper>();
            }
            var index = queries.FindIndex(qw => qw.AccountId == eqw.AccountId);
            if (index > -1) {
                eqw.SheetProperty = queries[index].SheetProperty;
                queries.RemoveAt(index);
                queries.Insert(index, eqw);
            } else {
                eqw.SheetProperty = null;
                queries.Add(eqw);
            }
        }

        /// <summary>
        /// Fires twice on a change: once for the row losing selection, whose edits are saved, and
        /// once for the row gaining it, which is loaded. Both passes then refresh the copy
        /// controls.
        /// </summary>
        private void lvAccounts_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e) {
            var selectedItem = e.Item as AccountListViewItem;

            // save current query data if visible and enabled
            if (e.IsSelected == false) {

                SaveCurrentQuery();

            } else {

                if (queries != null) {
                    #region from Query
                    EntityQueryWrapper query = queries.FirstOrDefault(q => q.AccountId == selectedItem.accountId);

                    if (query != null && query.Account!=null) {

                        // A query is shown for an account that is active, or inactive but still
                        // logged in.
                        if (selectedItem.account.Active || (selectedItem.account.account.IsLoggedIn)) {
                            if (query.Query != null && query.Query.TypeName != null) {
                                queryControl1.Visible = true;
                                // The query is visible but editable only if the row is checked.
                                queryControl1.Enabled = selectedItem.Checked;
                                InitEdit(query);
                            } else {
                                QueryNotAvailable(query);
                            }
                        } else {
                            QueryNotAvailable(query);
                        }

                    } else {
                        QueryNotAvailable(query);
                    }
                    #endregion
                } else {
                    // Creating new query
                    queryControl1.Enabled = selectedItem.Checked;
                    // An unchecked row leaves the control disabled and does not reload it.
                    if (selectedItem.Checked) {
                        queryControl1.Visible = true;
                        queryControl1.InitControl(selectedItem.account.account);
                    }
                }
            }

            btnClearQuery.Enabled = lvAccounts.SelectedIndices.Count > 0;

            // Rebuilt on every selection change, so the list never offers the selected row as a
            // target.
            cbMoveAccount.Text = "";
            cbMoveAccount.Items.Clear();
            if (lvAccounts.SelectedIndices.Count == 0) {
                QueryNotAvailable(null);
                btnCopyToAccount.Enabled = false;
            } else {
                var selectedAccount = lvAccounts.SelectedItems[0] as AccountListViewItem;
                foreach (AccountListViewItem ali in lvAccounts.Items) {
                    // Only other rows with an active account are offered.
                    if (ali.account != null && ali.account.Active && ali.Selected == false) {
                        cbMoveAccount.Items.Add(ali);
                    }
                }
                cbMoveAccount.Visible = cbMoveAccount.Items.Count > 0;
                // A single candidate is preselected, so the copy button works without opening the
                // list.
                if (cbMoveAccount.Items.Count == 1) {
                    cbMoveAccount.SelectedItem = cbMoveAccount.Items[0];
                }
                btnCopyToAccount.Enabled = cbMoveAccount.Visible;
            }
        }


        /// <summary>
        /// Saves the current edits, then copies the selected row's query to the account picked in
        /// the combo box. The target is logged in first, and the method returns silently if that
        /// fails. Overwriting a typed query asks for confirmation. On success the target row is
        /// checked (raising ItemCheck) and selected. Any path that copies nothing, such as no
        /// target picked, shows "No query to copy".
        /// </summary>
        private void btnCopyToAccount_Click(object sender, EventArgs e) {
            var hasCopy = false;
            SaveCurrentQuery();

            if (queries != null) {
                // The button is enabled only while a row is selected, so index 0 is there.
                var currentAccount = (lvAccounts.SelectedItems[0] as AccountListViewItem);
                var query = queries.FirstOrDefault(q => q.AccountId == currentAccount.accountId);
                var newAccount = cbMoveAccount.SelectedItem as AccountListViewItem;
                if (newAccount != null && newAccount.account != null && newAccount.account.account != null) {
                    if (!newAccount.account.account.IsLoggedIn) {
                        newAccount.account.account.Login();
                        if (!newAccount.account.account.IsLoggedIn) { return; }
                    }
                    if (currentAccount != null && query != null) {
                        var otherAccountQuery = queries.FirstOrDefault(q => q.AccountId == newAccount.accountId);
                        if (otherAccountQuery != null && otherAccountQuery.Query != null && otherAccountQuery.Query.TypeName != null) {
                            if (MessageBox.Show("Overwrite existing query on account " + newAccount.accountName + "?", "Copy Query", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel) {
                                return;
                            }
                        }
                        if (CopyQuery(query, newAccount.account) != null) {
                            newAccount.Checked = true;
                            newAccount.Selected = true;
                            hasCopy = true;
                        } else {
                            return;
                        }
                    }
                }
            }
            if (hasCopy == false) {
                MessageBox.Show("No query to copy", "Copy Query");
            }
        }

        /// <summary>
        /// Clears the editor and unchecks the row, which goes through ItemCheck. The stored query
        /// then loses its type and is excluded from runs. An orphan row, with no account, is
        /// removed from the list.
        /// </summary>
        private void btnClearQuery_Click(object sender, EventArgs e) {
            var currentAccount = (lvAccounts.SelectedItems[0] as AccountListViewItem);
            queryControl1.ClearQuery();
            currentAccount.Checked = false;

            if (queries != null) {
                var query = queries.FirstOrDefault(q => q.AccountId == currentAccount.accountId);
                if (query != null) {
                    query.Query.TypeName = null;
                    query.NotIncluded = true;

                    if (currentAccount.account == null) {
                        lvAccounts.Items.Remove(currentAccount);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null and stores nothing when the control is hidden, disabled or empty. Otherwise
        /// it builds a wrapper from the control and stores it via SetQuery.
        /// </summary>
        private EntityQueryWrapper SaveCurrentQuery() {
            if (queryControl1.Visible && queryControl1.Enabled && queryControl1.HasQuery()) {
                var query = queryControl1.CreateQuery();
                SetQuery(query);
                return query;
            } else {
                return null;
            }
        }

        /// <summary>
        /// Edits are saved before the dialog, and the account list is rebuilt from CytetiaAccounts
        /// after it closes.
        /// </summary>
        private void btnManageAccounts_Click(object sender, EventArgs e) {
            SaveCurrentQuery();
            var f = new ManageAccountsForm();
            f.ShowDialog();
            // ShowDialog does not dispose a modal form on close, so it is disposed here.
            f.Dispose();
            SelectFirstQuery();
        }

        private void pctHelp_Click(object sender, EventArgs e) {
            Process.Start("http://help.product.example/index.php/Excel_Reporting");
        }

        /// <summary>
        /// Runs once the window exists, so the selections made while filling the list raise their
        /// events. Reposition runs first to place the buttons before any query is loaded.
        /// </summary>
        private void NewQueryForm_Shown(object sender, EventArgs e) {
            Reposition();
            SelectFirstQuery();
        }

        private void queryControl1_TypeChanging(object sender, ChangeTypeEventArgs e) {
            // Only matters when other accounts hold queries. The user is warned only if one of
            // those has a type different from the new one.
            if (queries != null && queries.Count > 1) {
                var currentAccount = (lvAccounts.SelectedItems[0] as AccountListViewItem);
                if (queries.Any(q => q.AccountId != currentAccount.accountId && q.Query != null && q.Query.TypeName != null && q.Query.TypeName != e.NewType)) {

                    var dlgResult = MessageBox.Show("Changing the type will clear all queries. Continue?", "Change Type", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);

                    switch (dlgResult) {
                        case DialogResult.OK:
                            // Removes every query whose Account resolves, then clears the type on
                            // each remaining one.
                            queries.RemoveAll(q => q.Account != null);
                            queries.ForEach(q => q.Query.TypeName = null);
                            List<AccountListViewItem> toRemove = null;
                            // Rows to remove are collected first, because removing items while
                            // enumerating lvAccounts.Items would disturb the loop. Each uncheck
                            // passes through ItemCheck.
                            foreach (AccountListViewItem acc in lvAccounts.Items) {
                                if (acc.Index != currentAccount.Index) {
                                    acc.Checked = false;
                                    if (acc.account == null) {
                                        if (toRemove == null) { toRemove = new List<AccountListViewItem>(); }
                                        toRemove.Add(acc);
                                    }
                                }
                            }
                            if (toRemove != null) {
                                foreach (AccountListViewItem acc in toRemove) {
                                    lvAccounts.Items.Remove(acc);
                                }
                            }
                            lvAccounts.Refresh();
                            break;
                        case DialogResult.Cancel:
                            // Cancel stops the query control from applying the new type.
                            e.Cancel = true;
                            break;

                        default:
                            break;
                    }
                }
            }
        }
    }
}
