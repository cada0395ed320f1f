/*
 * Tests drive the add-in from outside, through ribbon clicks, its automation object and the Excel
 * object model, and check what queries write onto sheets. The constructor logs in and adds a
 * workbook, and Dispose reactivates the workbook that was active before. Query and Is build the
 * query objects, Run executes one onto a new sheet, and Column reads results back as text.
 * DataEdit changes server records for the length of a using block and then restores them. Dialogs
 * scopes record the text of the forms shown inside them in Seen, and their callback acts on those
 * forms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Microsoft.Office.Interop.Excel;
using Xunit;

namespace Excel4Cytetia.Tests
{
    /// <summary>
    /// Refresh, Refresh All, Delete, refresh on open, the "View in" double-click and recursive queries, through the
    /// ribbon and the Office model against the stand-in server. Each test works in a workbook of its own, so that no
    /// query it leaves behind reaches another test's Refresh All.
    /// </summary>
    public class RefreshTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the workbook that was
        /// active before Workbooks.Add below switches to a new one.
        /// </summary>
        private readonly Workbook before = AddIn.App.ActiveWorkbook;

        public RefreshTests()
        {
            // xUnit creates a new instance for each test, so every test starts by logging in, and
            // CytetiaAccounts.DefaultAccount has a session by the time the helpers read it.
            AddIn.LogIn();
            // The added workbook becomes the active one; it is not closed afterwards, only
            // deactivated in Dispose.
            AddIn.App.Workbooks.Add();
        }

        public void Dispose()
        {
            // Returns the workbook captured before the constructor ran to the front; the test's
            // own workbook stays open.
            before.Activate();
        }

        /// <summary>A query as the query form builds it (no conditions: an empty And).</summary>
        private static EntityQueryWrapper Query(string type, Condition where, params string[] fields)
        {
            // The account's id and name are copied onto the wrapper, and a refresh matches the
            // query to an account by them, as MultipleQueriesMessageAnswers shows with an unknown
            // id.
            LoginComponent account = CytetiaAccounts.DefaultAccount;
            // FieldNames maps each field to itself as its display name; ToDictionary throws if a
            // field is listed twice.
            return new EntityQueryWrapper
            {
                AccountId = account.OrgId,
                AccountName = account.OrgName,
                FieldNames = fields.ToDictionary(f => f, f => f),
                MaximumResults = QueryComponent.MAX_NUMBER_OF_ITEMS,
                Query = new EntityQuery
                {
                    TypeName = type,
                    Fields = fields,
                    Where = new And { Conditions = where == null ? new Condition[0] : new[] { where } },
                    Paging = new Paging { Limit = QueryComponent.MAX_PAGE_SIZE, LimitSpecified = true }
                }
            };
        }

        private static Compare Is(string field, object value, bool runtime = false)
        {
            // Builds field = value. With runtime true the condition is marked ShowInRuntime, which
            // makes Refresh open the query form for a new value instead of rerunning silently.
            return new Compare
            {
                LeftExpression = new FieldExpression { FieldName = field, fieldDisplayName = field },
                Operator = Operator.Equal,
                RightExpression = new ConstantExpression { Value = value },
                ShowInRuntime = runtime
            };
        }

        /// <summary>Runs a new query on a new sheet the way the query form's Run does.</summary>
        private static Worksheet Run(EntityQueryWrapper q)
        {
            Worksheet ws = QueryComponent.getNewWorkSheet(q);
            // The header row is prepared before the run, and StartRow 2 puts the first result in
            // the row below it, which is where Column starts reading.
            QueryComponent.PrepareResultColumns(new List<EntityQueryWrapper> { q }, ws);
            q.Account.QueryObject.StartRow = 2;
            // RunQuery must report success, or the test fails here before any sheet content is
            // checked.
            Assert.True(q.Account.QueryObject.RunQuery(q, true, QueryScenario.Executing_Query, null));
            return ws;
        }

        /// <summary>The values below the header of a column, as text.</summary>
        private static string[] Column(Worksheet ws, int column)
        {
            // The last used row of the sheet bounds the read.
            int last = ws.Cells.SpecialCells(XlCellType.xlCellTypeLastCell).Row;
            // Range(2, last - 1) yields rows 2 through last: with last = 3 that is rows 2 and 3,
            // and with only a header row (last = 1) the result is empty. Convert.ToString turns an
            // empty cell into "" and the double 1300 into "1300", so numbers compare as plain
            // integers.
            return Enumerable.Range(2, last - 1).Select(r => Convert.ToString(ws.Cells[r, column].Value, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>Changes records of the server's data and puts them back on Dispose.</summary>
        private sealed class DataEdit : IDisposable
        {
            /// <summary>
            /// Undo actions are inserted at the front, so Dispose runs them newest first. If one
            /// field is set twice, the second undo restores the first value, then the first undo
            /// restores the original.
            /// </summary>
            private readonly List<Action> undo = new List<Action>();

            public DataEdit Set(string id, string field, object value)
            {
                CytetiaServer.Record r = AddIn.Server.Data.Find(id);
                object old;
                // had records whether the field existed, so undoing removes a field this edit
                // added instead of leaving it set to null.
                bool had = r.Values.TryGetValue(field, out old);
                undo.Insert(0, () => { if (had) r.Values[field] = old; else r.Values.Remove(field); });
                r.Values[field] = value;
                return this;
            }

            public void Dispose()
            {
                undo.ForEach(a => a());
            }
        }

        [Fact]
        public void RefreshAsksForTheRuntimeConditionAndShowsTheNewValues()
        {
            Worksheet ws = Run(Query("Customer", Is("Industry", "Transport", true), "Name", "Employees"));
            Assert.Equal(new[] { "Blue Sky Airlines", "Harbor Logistics" }, Column(ws, 1));

            // C1 is Acme Corporation, which the answer typed below brings into the result, so the
            // refreshed sheet shows its new value.
            using (new DataEdit().Set("C1", "Employees", 1300))
            using (var d = new Dialogs(f =>
            {
                // Single() fails the test unless the where panel holds exactly one text box, the
                // one for the run-time condition.
                Dialogs.Find<Panel>(f, "pnlWhere").Controls.OfType<TextBox>().Single().Text = "Manufacturing";
                Dialogs.Press(f, "Update");
                Dialogs.Press(f, "Run");
            }))
            {
                AddIn.Click("Refresh");
                // Exactly one form was shown, titled with the sheet and account, so Refresh asked
                // for the value once.
                Assert.Equal(new[] { "Run query on sheet '" + ws.Name + "' (" + CytetiaAccounts.DefaultAccount.OrgName + ")" }, d.Seen);
            }
            Assert.Equal(new[] { "Acme Corporation", "Fabrikam Ltd" }, Column(ws, 1));
            Assert.Equal(new[] { "1300", "230" }, Column(ws, 2));

            // Workbook code's RefreshAll(false) runs the stored value without asking; RefreshAll(true) still asks.
            IAddInUtilities u = (IAddInUtilities)AddIn.Runtime.AutomationObject;
            using (new DataEdit().Set("C1", "Employees", 1400))
            using (var d = new Dialogs())
            {
                // RefreshAll(false) reuses the Manufacturing value typed in the earlier dialog, so
                // it was stored with the query; that is why row 1 shows Acme's new 1400.
                Assert.Equal("", u.RefreshAll(false));
                Assert.Empty(d.Seen);
                Assert.Equal(new[] { "1400", "230" }, Column(ws, 2));
                Assert.Equal("", u.RefreshAll(true));
                Assert.Equal(new[] { "Run query on sheet '" + ws.Name + "' (" + CytetiaAccounts.DefaultAccount.OrgName + ")" }, d.Seen);
            }
        }

        /// <summary>A run-time condition on a lookup whose stored expression names no entity is shown with the field's own.</summary>
        [Fact]
        public void RefreshAsksForARuntimeLookupConditionStoredWithoutItsEntity()
        {
            // The field expression carries only a field name and no entity, which is the case the
            // summary describes.
            var blank = new BlankCondition { LeftExpression = new FieldExpression { FieldName = "Owner", fieldDisplayName = "Owner" }, OperatorName = "Blank", ShowInRuntime = true };
            Worksheet ws = Run(Query("Task", blank, "Name"));
            string[] before = Column(ws, 1);
            string @operator = null;
            using (var d = new Dialogs(f =>
            {
                // The operator is read while the form is open, since it is only reachable inside
                // the callback.
                @operator = Dialogs.Find<ComboBox>(f, "cbOperator").Text;
                Dialogs.Press(f, "Run");
            }))
            {
                AddIn.Click("Refresh");
                Assert.Equal(new[] { "Run query on sheet '" + ws.Name + "' (" + CytetiaAccounts.DefaultAccount.OrgName + ")" }, d.Seen);
            }
            Assert.Equal("Blank", @operator);
            // Four tasks with no owner were found, and refreshing with the operator unchanged
            // gives the same rows.
            Assert.Equal(4, before.Length);
            Assert.Equal(before, Column(ws, 1));
        }

        [Fact]
        public void RefreshAllRefreshesEveryQuerySheetOfTheWorkbook()
        {
            Worksheet customers = Run(Query("Customer", Is("Industry", "Finance"), "Name", "Employees"));
            Worksheet projects = Run(Query("Project", Is("Name", "Mobile App"), "Name", "Progress"));
            // Both records change before the click, and neither query has a run-time condition, so
            // Refresh All shows no dialog.
            using (new DataEdit().Set("C3", "Employees", 15500).Set("P3", "Progress", 50.0))
            using (var d = new Dialogs())
            {
                AddIn.Click("Refresh All");
                Assert.Empty(d.Seen);
            }
            Assert.Equal(new[] { "15500" }, Column(customers, 2));
            // The double 50.0 is written to the cell and read back as "50".
            Assert.Equal(new[] { "50" }, Column(projects, 2));
        }

        [Fact]
        public void DeleteRemovesTheQueryAndRefreshThenFindsNone()
        {
            // A null condition becomes an empty And, so the query returns all customers.
            Worksheet ws = Run(Query("Customer", null, "Name"));
            // OK answers the confirmation, the notice and the message that Refresh finds no query.
            using (var d = new Dialogs(f => Dialogs.Press(f, "OK")))
            {
                AddIn.Click("Delete");
                AddIn.Click("Refresh");
                Assert.Equal(new[] { "Are you sure?", "The query has been deleted.",
                    "No query exists on this worksheet. Please select a worksheet that contains a query." }, d.Seen);
            }
            // After Delete, the sheet stores no query list at all, not an empty one.
            Assert.Null(Utils.ReadWorkSheetQueries(ws));
        }

        [Fact]
        public void OpeningAWorkbookRunsTheQueriesMarkedRefreshOnOpen()
        {
            // A Guid in "N" format makes the temp file name unique for each run.
            string file = Path.Combine(Path.GetTempPath(), "e4c-open-" + Guid.NewGuid().ToString("N") + ".xml");
            // The marked sheet is added last, so it comes first in the workbook.
            string plain = Run(Query("Customer", Is("Industry", "Finance"), "Name", "Employees")).Name;
            EntityQueryWrapper q = Query("Customer", Is("Industry", "Energy"), "Name", "Employees");
            q.RefreshOnLoad = true;
            string marked = Run(q).Name;
            AddIn.App.ActiveWorkbook.SaveAs(file);
            try
            {
                // C5 matches the marked Energy query and C3 the plain Finance one, so only the
                // refreshed sheet can show the new figure.
                using (new DataEdit().Set("C3", "Employees", 15500).Set("C5", "Employees", 700))
                using (var d = new Dialogs())
                {
                    Workbook opened = AddIn.App.Workbooks.Open(file);
                    Assert.Empty(d.Seen);
                    Assert.Equal(new[] { "700" }, Column(opened.Worksheets[marked], 2));
                    // The unmarked sheet still shows the saved 15000, not 15500, so only the
                    // marked query ran on open.
                    Assert.Equal(new[] { "15000" }, Column(opened.Worksheets[plain], 2));
                }
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// No browser here: a small program is put where the expected URL names a file below the current folder,
        /// which is where the process start looks first, and it notes that it was started.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void DoubleClickOnAViewInCellStartsTheRecordLink(bool highSecurity)
        {
            Worksheet ws = Run(Query("Customer", Is("Name", "Acme Corporation"), "Name", "ViewInCytetia"));
            // The cell comment stores the record's path, from which the link is built.
            Assert.Equal(";/entity/Customer/C1", ws.Cells[2, 2].Comment.Text());
            // With high security the link is the entity path itself. Otherwise it goes through the
            // login page with the current session id and the path URL-encoded as targetUrl (%2f is
            // '/').
            string url = AddIn.Server.Url + (highSecurity ? "entity/Customer/C1"
                : "app/login?session=" + CytetiaAccounts.DefaultAccount.Service.Session.ID + "&targetUrl=%2fentity%2fCustomer%2fC1");

            string dir = Path.Combine(Path.GetTempPath(), "e4c-start-" + Guid.NewGuid().ToString("N"));
            string program = Path.Combine(dir, url), started = Path.Combine(dir, "started");
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            // A shell script writes the path it was invoked as into the started file.
            File.WriteAllText(program, "#!/bin/sh\necho \"$0\" > '" + started + "'\n");
            // The script must be executable before the double-click can start it; WaitForExit
            // keeps it from running ahead of chmod.
            Process.Start(new ProcessStartInfo("chmod", "+x \"" + program + "\"") { UseShellExecute = false }).WaitForExit();
            string cwd = Environment.CurrentDirectory;
            bool security = CytetiaAccounts.HighSecurity;
            try
            {
                Environment.CurrentDirectory = dir;
                CytetiaAccounts.HighSecurity = highSecurity;
                ws.Cells[2, 2].Activate();
                AddIn.App.DoubleClick();
                // Polls for at most 100 × 50 ms = 5 seconds, because the process starts
                // asynchronously.
                for (int i = 0; i < 100 && !File.Exists(started); i++)
                {
                    Thread.Sleep(50);
                }
                // The recorded path matches only if the link was resolved to exactly this file
                // below dir.
                Assert.Equal(program, File.ReadAllText(started).Trim());
            }
            finally
            {
                Environment.CurrentDirectory = cwd;
                CytetiaAccounts.HighSecurity = security;
                // Deletes the whole folder tree, including the nested path built from the URL.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RecursiveQueryFromARootChosenInTheSearchReturnsOnlyItsDescendants()
        {
            LoginComponent account = CytetiaAccounts.DefaultAccount;
            // As the query form's root item button does it.
            var search = new EntitySearchForm(account);
            // The search is limited to the entities that recursive queries allow for tasks, with a
            // single selection.
            search.Initialize("Select Entity", "Select", QueryComponent.RecursiveQueryEntities["task"], SelectionMode.One);
            using (new Dialogs(f =>
            {
                Dialogs.Find<TextBox>(f, "tbSearch").Text = "Build";
                Dialogs.Press(f, "Search");
                Dialogs.Find<ListBox>(f, "lbResults").SelectedIndex = 0;
                Dialogs.Press(f, "Select");
            }))
            {
                Assert.Equal(DialogResult.OK, search.ShowDialog());
            }
            // The selection holds one pair of name and EntityId; Single throws if the dialog
            // returned none or several.
            var root = (KeyValuePair<string, object>)search.SelectedObject.Cast<object>().Single();

            EntityQueryWrapper q = Query("Task", null, "Name", "Id");
            q.Recursive = true;
            q.RootEntity = (EntityId)root.Value;
            q.RootEntityName = root.Key;
            Worksheet ws = Run(q);
            // Build (T8): its children T9, T11, T12 and T9's child T10; not T8 itself nor other tasks.
            Assert.Equal(new[] { "T9", "T10", "T11", "T12" }, Column(ws, 2));
        }

        [Fact]
        public void AppendMatchesRowsByIdAndAddsNewOnesBelow()
        {
            EntityQueryWrapper q = Query("Customer", Is("Industry", "Manufacturing"), "Id", "Name", "Employees");
            // With AppendResults, a refresh updates existing rows matched by Id instead of
            // rewriting the range.
            q.AppendResults = true;
            Worksheet ws = Run(q);
            Assert.Equal(new[] { "C1", "C6" }, Column(ws, 1));
            // The user sorts the rows the other way round.
            ws.Range["A2", "C3"].Value = new object[,] { { "C6", "Fabrikam Ltd", 230 }, { "C1", "Acme Corporation", 1200 } };

            // C6 changes its count and C4 joins Manufacturing, so the refresh must both update a
            // row and add one.
            using (new DataEdit().Set("C6", "Employees", 250).Set("C4", "Industry", "Manufacturing"))
            using (var d = new Dialogs())
            {
                AddIn.Click("Refresh");
                Assert.Empty(d.Seen);
            }
            // The user's order C6, C1 is kept, C4 is added below, Acme keeps 1200 and C4 shows the
            // server's 85.
            Assert.Equal(new[] { "C6", "C1", "C4" }, Column(ws, 1));
            Assert.Equal(new[] { "250", "1200", "85" }, Column(ws, 3));
        }

        [Fact]
        public void PagingContinuesUntilHasMoreIsFalse()
        {
            EntityQueryWrapper q = Query("Customer", null, "Name");
            // A limit of 3 forces more than one page whenever there are more than three customers,
            // and the expected list holds every customer in server order.
            q.Query.Paging.Limit = 3;
            Worksheet ws = Run(q);
            Assert.Equal(AddIn.Server.Data.Records.Where(r => r.Type.TypeName == "Customer").Select(r => r.Name), Column(ws, 1));
        }

        /// <summary>A sheet with a second query (as from another account) while multiple accounts are off.</summary>
        [Theory]
        [InlineData("Use first query only", 1, true)]
        [InlineData("Cancel", 2, false)]
        [InlineData("Enable multiple accounts", 2, true)]
        public void MultipleQueriesMessageAnswers(string answer, int queriesLeft, bool refreshed)
        {
            Worksheet ws = Run(Query("Customer", Is("Industry", "Transport"), "Name"));
            EntityQueryWrapper other = Query("Customer", Is("Industry", "Finance"), "Name");
            other.AccountId = "ORG2";
            other.AccountName = "Other Works";
            // A second query with an account id that is not logged in is stored on the same sheet.
            Utils.SetWorkSheetQuery(ws, other);
            // Overwriting the first result lets the last assertion tell a refreshed sheet from an
            // untouched one.
            ws.Cells[2, 1].Value = "old";
            try
            {
                using (var d = new Dialogs(f => Dialogs.Press(f, answer)))
                {
                    AddIn.Click("Refresh");
                    // Each answer first sees the Multiple queries message. Enabling multiple
                    // accounts then reports the other account as unavailable, yet the sheet is
                    // still refreshed.
                    Assert.Equal("Multiple queries", d.Seen[0]);
                    if (answer == "Enable multiple accounts")
                    {
                        Assert.Equal("The following accounts defined in the query are unavailable: Other Works", d.Seen[1]);
                    }
                }
                // Only "Use first query only" drops the second query; Cancel keeps both and leaves
                // "old" in place.
                Assert.Equal(queriesLeft, Utils.ReadWorkSheetQueries(ws).Count);
                Assert.Equal(refreshed ? new[] { "Blue Sky Airlines", "Harbor Logistics" } : new[] { "old", "Harbor Logistics" }, Column(ws, 1));
                Assert.Equal(answer == "Enable multiple accounts", CytetiaAccounts.EnableMultipleAccounts);
            }
            finally
            {
                // The setting is process-wide and one answer turns it on, so it is reset for the
                // tests that follow.
                CytetiaAccounts.EnableMultipleAccounts = false;
            }
        }
    }
}
