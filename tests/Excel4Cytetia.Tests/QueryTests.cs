/*
 * Tests for building, editing and copying queries. Ribbon clicks open the query form, and each
 * step drives its QueryControl and ConditionEditor through private fields reached by reflection,
 * just as a user's clicks would. Other tests call the logic directly: condition translation
 * counted on the server, date-range bounds, queries stored on and read back from sheets, the
 * two-column layout of Duration and Money, the maximum-results prompt and runs for two accounts.
 * Use rethrows any step's failure only after the ribbon click has returned. Rows turns a sheet
 * into pipe-joined strings for whole-table comparisons.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Excel4Cytetia.Tests
{
    /// <summary>New, Edit and Copy Query as the ribbon runs them, and the rules they rest on.</summary>
    public class QueryTests
    {
        /// <summary>
        /// These flags reach the private instance fields and methods of the forms and controls.
        /// </summary>
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        public QueryTests()
        {
            // The add-in (and its data folder) comes first, before anything reads the accounts.
            Assert.NotNull(AddIn.Runtime);
        }

        static T Get<T>(object o, string name)
        {
            // The field is looked up on the object's runtime type, so fields declared on that
            // type's own class are found.
            return (T)o.GetType().GetField(name, Private).GetValue(o);
        }

        /// <summary>Picks an item the way a user does (the forms listen to SelectionChangeCommitted).</summary>
        static void Commit(ComboBox cb, object item)
        {
            cb.SelectedItem = item;
            // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the
            // protected raiser is invoked by hand.
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", Private).Invoke(cb, new object[] { EventArgs.Empty });
        }

        /// <summary>Runs an action that opens dialogs, one step each; a failing step closes its dialog and fails the test.</summary>
        static List<string> Use(Action open, params Action<Form>[] steps)
        {
            Exception failure = null;
            // Each step is wrapped so that an exception closes its dialog. Otherwise the modal
            // form would keep the blocking open() call waiting.
            using (var d = new Dialogs(steps.Select(s => (Action<Form>)(f =>
            {
                try { s(f); }
                catch (Exception ex) { failure = failure ?? ex; f.Close(); }
            })).ToArray()))
            {
                open();
                // The failure is rethrown only after open() returns, when the dialogs are closed
                // and the click has unwound.
                if (failure != null) throw new Exception("A dialog step failed", failure);
                return d.Seen;
            }
        }

        /// <summary>
        /// Run presses the form's btnSearch, which validates the query and then runs it onto a
        /// sheet.
        /// </summary>
        static void Run(Form f) { Dialogs.Find<Button>(f, "btnSearch").PerformClick(); }

        static void Wait(Func<bool> done)
        {
            // Messages are pumped for at most 200 rounds of 20 ms, about four seconds. On timeout
            // the method returns quietly, and the caller's assertion reports the failure.
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>The used cells of a sheet, row by row ("|" between cells).</summary>
        static List<string> Rows(Excel.Worksheet ws)
        {
            // The last used cell bounds the block. Empty cells become "" through
            // Convert.ToString(null), and numbers are formatted with the invariant culture, so
            // decimals keep a dot.
            var last = ws.Cells.SpecialCells(Excel.XlCellType.xlCellTypeLastCell);
            return Enumerable.Range(1, last.Row).Select(r => string.Join("|", Enumerable.Range(1, last.Column)
                .Select(c => Convert.ToString(((Excel.Range)ws.Cells[r, c]).Value, CultureInfo.InvariantCulture)))).ToList();
        }

        static QueryControl Qc(Form f) { return Dialogs.Find<QueryControl>(f, "queryControl1"); }

        static void PickType(QueryControl qc, QueryComponent.TypeTypes group, string type)
        {
            // The group is committed before the type, in the order a user chooses them.
            Commit(Get<ComboBox>(qc, "lbTypeTypes"), group);
            Commit(Get<ComboBox>(qc, "cbEntityTypes"), type);
        }

        /// <summary>Ticks fields of the field tree by their paths and moves them to the result fields.</summary>
        static void Tick(QueryControl qc, params string[] paths)
        {
            foreach (string p in paths)
            {
                TreeNode n = null;
                foreach (string part in p.Split('.'))
                {
                    // Each parent node is expanded before its children are searched. First throws
                    // if no node at that level has the field name.
                    if (n != null) n.Expand();
                    n = (n == null ? Get<TreeView>(qc, "tvFields").Nodes : n.Nodes).Cast<TreeNode>().First(x => ((QueryControl.NodeTagData)x.Tag).FieldName == part);
                }
                n.Checked = true;
            }
            // A single click of btnRight moves every ticked field to the result fields.
            Get<Button>(qc, "btnRight").PerformClick();
        }

        /// <summary>Adds a condition through the condition editor: field, operator, value controls, Add.</summary>
        static void Cond(Form f, string field, string op, Action<Control.ControlCollection> fill = null, bool add = true)
        {
            var ce = Get<ConditionEditor>(Qc(f), "ucCE1");
            var popup = Get<AutoCompletePopup>(ce, "cbFieldName");
            // The field is chosen by its FieldDescription name rather than by its displayed text.
            popup.SetByValue<FieldDescription>(fd => fd.Name == field);
            // The popup's tree raises no AfterSelect while it is not shown: raise it as a click in it would.
            popup.GetType().GetMethod("tv_AfterSelect", Private).Invoke(popup, new object[] { null, null });
            // The operator is committed after the field, because the value controls in pnlWhere
            // depend on both. The fill callback then sees those controls by index.
            Commit(Get<ComboBox>(ce, "cbOperator"), op);
            if (fill != null) fill(Get<Panel>(ce, "pnlWhere").Controls);
            // Passing add false leaves the condition to be added by a control of the operator
            // itself, such as the One Of search.
            if (add) Get<Button>(ce, "btnAdd").PerformClick();
        }

        static void Date(Control c, int y, int m, int d) { ((DateTimePicker)c).Value = new DateTime(y, m, d); }

        static CustomDate Fixed(int y, int m, int d) { return new CustomDate { From = CustomDateReferences.Fixed_Date, FixedDate = new DateTime(y, m, d) }; }

        static FieldExpression Fe(string field) { return new FieldExpression { FieldName = field }; }

        static Compare Cmp(string field, Operator op, object value)
        {
            return new Compare { LeftExpression = Fe(field), Operator = op, RightExpression = new ConstantExpression { Value = value } };
        }

        static List<EntityId> Users(params string[] ids)
        {
            // Each id becomes a User EntityId whose display name is "user " followed by the id.
            return ids.Select(id => new EntityId { TypeName = "User", Value = id, DisplayName = "user " + id }).ToList();
        }

        static EntityQueryWrapper Query(string type, string[] fields, params Condition[] where)
        {
            // AddIn.LogIn supplies the account whose organization id and name go into the query.
            // Each field is keyed by its own name in FieldNames.
            LoginComponent account = AddIn.LogIn();
            return new EntityQueryWrapper
            {
                FieldNames = fields.ToDictionary(f => f, f => f),
                AccountId = account.OrgId,
                AccountName = account.OrgName,
                MaximumResults = 1000,
                Query = new EntityQuery { TypeName = type, Fields = fields, Where = new And { Conditions = where } }
            };
        }

        /// <summary>Runs a query onto a new sheet as Save and run does.</summary>
        static Excel.Worksheet RunOnNewSheet(EntityQueryWrapper q, out bool ran)
        {
            var ws = QueryComponent.getNewWorkSheet(q);
            QueryComponent.PrepareResultColumns(new List<EntityQueryWrapper> { q }, ws);
            // Same order as the form's run: sheet, columns, StartRow, then RunQuery. Without a
            // sheet argument, the rows land on the sheet just created.
            q.Account.QueryObject.StartRow = 2;
            ran = q.Account.QueryObject.RunQuery(q, true, QueryScenario.Executing_Query);
            return ws;
        }

        /// <summary>Mobile App tasks more than 20 % done with more than 16 hours of work, by name, in days.</summary>
        static Excel.Worksheet StoredQuery()
        {
            // The where clause mixes a decimal value, a sub-field path and a duration given as
            // 16.0.
            var q = Query("Task", new[] { "Name", "PercentComplete", "Work", "Project.Name" },
                Cmp("PercentComplete", Operator.GreaterThan, 20m), Cmp("Project.Name", Operator.Equal, "Mobile App"), Cmp("Work", Operator.GreaterThan, 16.0));
            q.MaximumResults = 500;
            q.RefreshOnLoad = true;
            q.TargetDurationUnit = DurationUnit.Days;
            q.Query.Orders = new[] { new OrderBy { FieldName = "Name", Order = Order.Ascending, OrderSpecified = true } };
            bool ran;
            var ws = RunOnNewSheet(q, out ran);
            // Work takes two columns, Length and Unit, converted to days. Only three tasks match,
            // sorted by name ascending, so no maximum-results prompt appears.
            Assert.Equal(new[] { "Name|PercentComplete|Work.Length|Work.Unit|Project.Name", "Orders|89|10|Days|Mobile App", "Release 1|55|4|Days|Mobile App", "User tests|38|3|Days|Mobile App" }, Rows(ws));
            return ws;
        }

        [Fact]
        public void NewQuery()
        {
            AddIn.LogIn();
            var seen = Use(() => AddIn.Click("New Query"), f =>
            {
                var qc = Qc(f);
                // Switching through the Link and Pickup groups before Regular checks that the form
                // can change type group before the real choice.
                PickType(qc, QueryComponent.TypeTypes.Link, "ProjectCustomer");
                PickType(qc, QueryComponent.TypeTypes.Pickup, "Priority");
                PickType(qc, QueryComponent.TypeTypes.Regular, "Task");
                Tick(qc, "Name", "Work", "Budget", "Priority");
                // Typing in tbFilter starts a search timer. Once the timer has stopped, the
                // filtered tree holds the sub-field path to tick.
                Get<TextBox>(qc, "tbFilter").Text = "project.na";
                Wait(() => !Get<Timer>(qc, "tmrSearchField").Enabled);
                Tick(qc, "Project.Name");
                Cond(f, "Name", "Contains", c => c[0].Text = "e");
                Cond(f, "PercentComplete", "Greater Than", c => ((NumericUpDown)c[0]).Value = 10);
                Cond(f, "Completed", "Equal", c => ((ComboBox)c[0]).SelectedItem = false);
                Cond(f, "DueDate", "Between", c => { Date(c[0], 2024, 1, 1); Date(c[2], 2024, 12, 31); });
                // Two days are later shown in the SQL text as "Work Greater Than 16", so the
                // translation counts a day as 8 hours.
                Cond(f, "Work", "Greater Than", c => { ((NumericUpDown)c[0]).Value = 2; ((ComboBox)c[1]).SelectedItem = DurationUnit.Days; });
                Cond(f, "Budget", "Greater Than", c => ((NumericUpDown)c[0]).Value = 1000);
                Cond(f, "CompletedOn", "Is Null");
                Cond(f, "Project.Name", "Equal", c => c[0].Text = "Website Relaunch");
                var tv = Get<TreeView>(qc, "tvConditions");
                Get<RadioButton>(qc, "rbOR").Checked = true;
                // Selecting the root and adding a node with OR checked creates a sub-group.
                // Selecting its last child puts the next conditions inside that group.
                tv.SelectedNode = tv.Nodes[0];
                Get<Button>(qc, "btnAddConditionNode").PerformClick();
                tv.SelectedNode = tv.Nodes[0].Nodes.Cast<TreeNode>().Last();
                Cond(f, "DueDate", "Less Than", c => Date(c[0], 2024, 4, 1));
                Cond(f, "StartDate", "This Month");
                Cond(f, "StartDate", "Custom Between", c => { ((CustomDateCondition)c[0]).Value = Fixed(2024, 3, 25); ((CustomDateCondition)c[2]).Value = Fixed(2024, 3, 31); });
                Cond(f, "Owner", "Me");
                Cond(f, "Owner", "Blank");
                // This opens the Select User search, answered by the second step, where the chosen
                // user's Select button adds the condition.
                Cond(f, "Owner", "One Of", add: false); // its Select button adds the condition itself
                var count = Get<Label>(qc, "lblItemsCount");
                // The item count updates asynchronously. Five tasks match, more than the maximum
                // of 4 set below.
                Wait(() => count.Text == "Number of items:5");
                Assert.Equal("Number of items:5", count.Text);
                var order = Get<ComboBox>(qc, "cbOrderBy");
                Commit(order, order.Items.Cast<FieldDescription>().First(x => x.Name == "Name"));
                Get<CheckBox>(qc, "chkAscending").Checked = false;
                Get<NumericUpDown>(qc, "nudMaxItems").Value = 4;
                // btnSql opens the SQL text dialog, the third step. Its text is checked below for
                // the translated conditions.
                Get<Button>(qc, "btnSql").PerformClick();
                Run(f);
            }, search =>
            {
                var lb = Dialogs.Find<ListBox>(search, "lbResults");
                Wait(() => lb.Items.Count > 0);
                // The search list holds name/value pairs, and the row is picked by its key.
                lb.SelectedIndex = lb.Items.Cast<KeyValuePair<string, object>>().ToList().FindIndex(kv => kv.Key == "Bob Brown");
                Dialogs.Press(search, "Select");
            }, sql => Dialogs.Press(sql, "OK"), top => Dialogs.Press(top, "OK"));
            // The dialogs come in the order form, user search, SQL text, maximum-results prompt (4
            // shown out of 5 matches).
            Assert.Equal(new[] { "Query", "Select User", seen[2], "This Query returns the top 4 out of 5 results." }, seen);
            Assert.Contains("Work Greater Than 16", seen[2]);
            Assert.Contains("Project.Name Equal Website Relaunch", seen[2]);
            Assert.Contains("Owner One Of Bob Brown", seen[2]);
            var ws = (Excel.Worksheet)AddIn.App.ActiveSheet;
            Assert.StartsWith("Task", ws.Name);
            // The first column is cut off each row. The rest shows Money split into Amount and
            // Currency, Duration into Length and Unit, and a pickup as its Object ID, ordered by
            // name descending.
            Assert.Equal(new[]
            {
                "Budget.Amount|Budget.Currency|Name|Work.Length|Work.Unit|Priority.Object ID|Project.Name",
                "1185.65|EUR|Wireframes|48|Hours|PR2|Website Relaunch",
                "1870.30|EUR|Frontend review|40|Hours|PR3|Website Relaunch",
                "1733.17|EUR|Frontend|80|Hours|PR2|Website Relaunch",
                "1048.52|USD|Design|40|Hours|PR1|Website Relaunch",
            }, Rows(ws).Select(r => r.Substring(r.IndexOf('|') + 1)));
            // The first column holds a view-in link whose target path sits in the cell comment,
            // here for the first row's task.
            var view = (Excel.Range)ws.Cells[2, 1];
            Assert.Equal(QueryComponent.ViewInCytetia, view.Value);
            Assert.Equal(";/entity/Task/T5", view.Comment.Text());
        }

        /// <summary>The editor shows the stored query; "PercentComplete > 20" becomes "> 50" and the run replaces the sheet's rows.</summary>
        [Fact]
        public void EditQuery()
        {
            Excel.Worksheet ws = StoredQuery();
            // The editor is loaded from the query stored on the active sheet. Its type, fields,
            // conditions, order, limit, refresh flag and duration unit are all checked before the
            // edit.
            var seen = Use(() => AddIn.Click("Edit Query"), f =>
            {
                var qc = Qc(f);
                Assert.Equal("Task", Get<ComboBox>(qc, "cbEntityTypes").Text);
                Assert.Equal(new[] { "Name", "PercentComplete", "Work", "Project.Name" }, Get<TreeView>(qc, "tvSelectedFields").Nodes.Cast<TreeNode>().Select(n => ((QueryControl.NodeTagData)n.Tag).FieldName));
                var tv = Get<TreeView>(qc, "tvConditions");
                Assert.Equal(new[] { "PercentComplete Greater Than 20", "Project.Name Equal Mobile App", "Work Greater Than 16" }, tv.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal("Name", ((FieldDescription)Get<ComboBox>(qc, "cbOrderBy").SelectedItem).Name);
                Assert.True(Get<CheckBox>(qc, "chkAscending").Checked);
                Assert.Equal(500, Get<NumericUpDown>(qc, "nudMaxItems").Value);
                Assert.True(Get<CheckBox>(qc, "cbRefreshOnOpen").Checked);
                Assert.Equal(DurationUnit.Days, Get<ComboBox>(qc, "cbTargetDurationUnit").SelectedItem);
                // Selecting a condition node loads it into the editor. btnUpdate then writes the
                // changed value back into that node.
                tv.SelectedNode = tv.Nodes[0].Nodes[0];
                var ce = Get<ConditionEditor>(qc, "ucCE1");
                var value = (NumericUpDown)Get<Panel>(ce, "pnlWhere").Controls[0];
                Assert.Equal(20, value.Value);
                value.Value = 50;
                Get<Button>(ce, "btnUpdate").PerformClick();
                Run(f);
            });
            // Only the query form appears, because two rows stay well under the maximum of 500.
            Assert.Equal(new[] { "Query" }, seen);
            Assert.Same(ws, AddIn.App.ActiveSheet);
            // The run rewrites the same sheet. Raising the threshold from 20 to 50 drops the task
            // at 38 percent, leaving the ones at 89 and 55.
            Assert.Equal(new[] { "Name|Percent Complete|Work.Length|Work.Unit|Project.Name", "Orders|89|10|Days|Mobile App", "Release 1|55|4|Days|Mobile App" }, Rows(ws));
        }

        /// <summary>The copy goes to a new sheet with the same query and opens the editor; its run fills the new sheet.</summary>
        [Fact]
        public void CopyQuery()
        {
            Excel.Worksheet ws = StoredQuery();
            // The stored query is the sheet's first custom property. The copy must leave it as it
            // was.
            string stored = Convert.ToString(ws.CustomProperties[1].Value);
            var seen = Use(() => AddIn.Click("Copy Query"), f =>
            {
                Assert.Equal("Task", Get<ComboBox>(Qc(f), "cbEntityTypes").Text);
                Assert.Equal(3, Get<TreeView>(Qc(f), "tvConditions").Nodes[0].Nodes.Count);
                Run(f);
            });
            Assert.Equal(new[] { "Query" }, seen);
            var copy = (Excel.Worksheet)AddIn.App.ActiveSheet;
            Assert.NotSame(ws, copy);
            Assert.StartsWith("Task(", copy.Name);
            // The heading row is skipped, so only the data rows of the two sheets are compared.
            Assert.Equal(Rows(ws).Skip(1), Rows(copy).Skip(1));
            Assert.Equal(stored, Convert.ToString(ws.CustomProperties[1].Value));
            // The copy gets its own single stored query, not a second entry next to a copied one.
            Assert.Equal(1, copy.CustomProperties.Count);
        }

        /// <summary>Save and run with no type, then with a type and no result field: the form's own messages, no sheet.</summary>
        [Fact]
        public void NewQueryWithoutTypeOrFields()
        {
            AddIn.LogIn();
            int sheets = AddIn.App.ActiveWorkbook.Worksheets.Count;
            var seen = Use(() => AddIn.Click("New Query"), f =>
            {
                // Running with no type shows "Choose a type". With a type chosen and no fields,
                // the run shows the field message instead. Neither run adds a sheet.
                Run(f);
                PickType(Qc(f), QueryComponent.TypeTypes.Pickup, "Priority");
                Run(f);
                f.Close();
            });
            Assert.Equal(new[] { "Query", "Choose a type", "Please select at least 1 result field" }, seen);
            Assert.Equal(sheets, AddIn.App.ActiveWorkbook.Worksheets.Count);
        }

        /// <summary>Conditions as the editor builds them, translated (sub-field paths into In sub-queries) and counted by the server.</summary>
        [Theory]
        [InlineData("sub-field", 8)]
        [InlineData("sub-sub-field", 21)]
        [InlineData("sub-field one of", 14)]
        [InlineData("sub-field not one of", 26)]
        [InlineData("one of", 14)]
        [InlineData("not one of", 26)]
        [InlineData("blank", 4)]
        [InlineData("me", 7)]
        [InlineData("date time between", 2)]
        [InlineData("custom dates", 9)]
        [InlineData("duration hours", 22)]
        [InlineData("is null", 35)]
        public void ConditionTranslation(string kind, int count)
        {
            LoginComponent account = AddIn.LogIn();
            // Each entry builds a fresh condition, so no Theory case shares a condition object
            // with another. The counts come from the server's tasks. One Of and its inverse give
            // 14 and 26, adding up to the 40 tasks the MaximumResults test sees, so the inverse
            // also counts tasks with no owner.
            var conditions = new Dictionary<string, Func<Condition>>
            {
                { "sub-field", () => Cmp("Project.Name", Operator.Equal, "Mobile App") },
                { "sub-sub-field", () => Cmp("Project.Manager.Name", Operator.Equal, "Bob Brown") },
                { "sub-field one of", () => new OneOfCondition { LeftExpression = Fe("Project.Manager"), Idies = Users("U1") } },
                { "sub-field not one of", () => new OneOfCondition { LeftExpression = Fe("Project.Manager"), Idies = Users("U1"), Inverse = true } },
                { "one of", () => new OneOfCondition { LeftExpression = Fe("Owner"), Idies = Users("U1", "U2") } },
                { "not one of", () => new OneOfCondition { LeftExpression = Fe("Owner"), Idies = Users("U1", "U2"), Inverse = true } },
                { "blank", () => new BlankCondition { LeftExpression = Fe("Owner"), OperatorName = "Blank" } },
                { "me", () => new CurrentUserCondition { LeftExpression = Fe("Owner"), OperatorName = "Equal" } },
                { "date time between", () => new DateBetweenCondition { LeftExpression = Fe("CompletedOn"), LowerBound = new DateTime(2024, 4, 1), UpperBound = Utils.EndOfDay(new DateTime(2024, 5, 31)) } },
                { "custom dates", () => new CustomDateRangeCondition { LeftExpression = Fe("DueDate"), From = Fixed(2024, 6, 1), To = Fixed(2024, 6, 30), DateOnly = true } },
                { "duration hours", () => Cmp("Work", Operator.GreaterThan, 16.0) },
                { "is null", () => new NullCondition { LeftExpression = Fe("CompletedOn"), OperatorName = "Is Null" } },
            };
            var query = new EntityQuery { TypeName = "Task", Where = new And { Conditions = new[] { conditions[kind]() } } };
            // A CountQuery is sent instead of a full query, and its result is compared with the
            // expected number of tasks.
            Assert.Equal(count, account.QueryObject.RunQuery(new CountQuery { Query = query }, QueryScenario.Count, true));
        }

        /// <summary>Week ranges start on the organization's start day (Monday in the data file) and hold today; bounds go on the wire as days or as instants in the organization's time.</summary>
        [Fact]
        public void DateRangeBounds()
        {
            LoginComponent account = AddIn.LogIn();
            DateTime low, high;
            // The week starts on Monday, contains today and spans seven days, so high equals low
            // plus six days.
            DateRangeCondition.GetBounds(DateRanges.This_Week, out low, out high, account);
            Assert.Equal(DayOfWeek.Monday, low.DayOfWeek);
            Assert.InRange(DateTime.Today, low, high);
            Assert.Equal(low.AddDays(6), high);
            DateRangeCondition.GetBounds(DateRanges.This_Month, out low, out high, account);
            Assert.Equal(new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1), low);
            Assert.Equal(low.AddMonths(1).AddDays(-1), high);
            Func<Condition, object> value = c => ((ConstantExpression)((Compare)c).RightExpression).Value;
            // A date-time field gets instants: the organization's midnight shifted back 120
            // minutes and marked UTC. For example, a range starting at 00:00 is sent as 22:00 UTC
            // on the day before. The upper bound is one tick before the next day's midnight,
            // shifted the same way.
            var instants = (And)new DateRangeCondition(DateRanges.This_Month) { LeftExpression = Fe("CompletedOn") }.GetCytetiaCondition(true, account);
            Assert.Equal(new object[] { DateTime.SpecifyKind(low.AddMinutes(-120), DateTimeKind.Utc), DateTime.SpecifyKind(high.AddDays(1).AddMinutes(-120).AddTicks(-1), DateTimeKind.Utc) }, instants.Conditions.Select(value));
            Assert.Equal("GreaterThanOrEqual LessThanOrEqual", string.Join(" ", instants.Conditions.Select(c => ((Compare)c).Operator)));
            // A date-only field gets its bounds as "yyyy-MM-dd" strings with no time shift.
            var days = (And)new DateRangeCondition(DateRanges.This_Month) { LeftExpression = Fe("DueDate"), DateOnly = true }.GetCytetiaCondition(true, account);
            Assert.Equal(new object[] { low.ToString("yyyy-MM-dd"), high.ToString("yyyy-MM-dd") }, days.Conditions.Select(value));
        }

        /// <summary>A query stored on a sheet comes back with its own condition classes, values, flags and options.</summary>
        [Fact]
        public void StoredQueryJsonRoundTrip()
        {
            var hop = Cmp("Project.Name", Operator.Equal, "Mobile App");
            // SetTranslation attaches the In sub-query form to the sub-field condition. The round
            // trip must keep it.
            hop.SetTranslation(Cmp("Project", Operator.In, "x"));
            var q = Query("Task", new[] { "Name", "Work", "Project.Name" },
                hop,
                Cmp("PercentComplete", Operator.GreaterThan, 20m),
                new OneOfCondition { LeftExpression = Fe("Owner"), Idies = Users("U1", "U2"), Inverse = true, ShowInRuntime = true },
                new Or { Conditions = new Condition[] { new DateRangeCondition(DateRanges.Last_Month) { LeftExpression = Fe("DueDate"), DateOnly = true }, new NullCondition { LeftExpression = Fe("CompletedOn"), OperatorName = "Is Not Null" } } },
                new CustomDateRangeCondition { LeftExpression = Fe("StartDate"), From = new CustomDate { Count = -2, Unit = CustomDateUnits.Weeks, From = CustomDateReferences.Start_Of_Month } },
                new DateEqualCondition { LeftExpression = Fe("CompletedOn"), TheDate = new DateTime(2024, 4, 6) },
                new CurrentUserCondition { LeftExpression = Fe("Owner"), OperatorName = "NotEqual" });
            q.TargetDurationUnit = DurationUnit.Weeks;
            q.RefreshOnLoad = true;
            q.Query.Orders = new[] { new OrderBy { FieldName = "Work", Order = Order.Descending, OrderSpecified = true } };
            var ws = (Excel.Worksheet)AddIn.App.ActiveWorkbook.Worksheets.Add();
            Utils.SetWorkSheetQuery(ws, q);
            EntityQueryWrapper back = Utils.ReadWorkSheetQueries(ws).Single();
            Func<Condition, IEnumerable<Condition>> flat = null;
            // flat walks the tree depth-first and lists each logical condition before its
            // children, so nested Or members are compared too.
            flat = c => c is LogicalCondition ? new[] { c }.Concat(((LogicalCondition)c).Conditions.SelectMany(flat)) : new[] { c };
            // Each condition is compared by class name, text and ShowInRuntime flag.
            Func<EntityQueryWrapper, string[]> describe = w => flat(w.Query.Where).Select(c => c.GetType().Name + " " + c + " " + c.ShowInRuntime).ToArray();
            Assert.Equal(describe(q), describe(back));
            Assert.Equal("Project In x", ((Compare)back.Query.Where.Conditions()[0]).TranslatedHopCondition.ToString());
            Assert.Equal(q.FieldNames.ToArray(), back.FieldNames.ToArray());
            Assert.Equal(q.Query.Fields, back.Query.Fields);
            Assert.Equal("Work Descending", back.Query.Orders[0].FieldName + " " + back.Query.Orders[0].Order);
            // The values not set on q keep their defaults through storage, such as MaximumResults
            // at 1000.
            Assert.Equal(new object[] { 1000, DurationUnit.Weeks, true, q.AccountId }, new object[] { back.MaximumResults, back.TargetDurationUnit, back.RefreshOnLoad, back.AccountId });
            // The decimal 20 comes back as the double 20, so the stored value's type changes while
            // the number stays the same.
            Assert.Equal(20d, ((ConstantExpression)((Compare)back.Query.Where.Conditions()[1]).RightExpression).Value);
        }

        /// <summary>Duration and Money take two columns (converted to the target unit or as stored), also as sub-fields of a reference.</summary>
        [Theory]
        [InlineData(true, "Scope|10|Days|5843.07|EUR|12.5|Days|8000.00|EUR|P6")]
        [InlineData(false, "Scope|2|Weeks|5843.07|EUR|6000|Minutes|8000.00|EUR|P6")]
        public void DurationAndMoneyColumns(bool convert, string row)
        {
            var q = Query("Task", new[] { "Name", "Work", "Budget", "Project.Work", "Project.Budget", "Project.Id" }, Cmp("Name", Operator.Equal, "Scope"));
            // With conversion on, Task Work shows as 10 days and Project Work as 12.5 days. With
            // it off, they show as stored: 2 weeks and 6000 minutes. 6000 minutes is 100 hours, or
            // 12.5 eight-hour days, and 2 weeks at 10 days means a week counts as five days.
            q.ConvertDuration = convert;
            q.TargetDurationUnit = DurationUnit.Days;
            bool ran;
            var ws = RunOnNewSheet(q, out ran);
            Assert.Equal(new[] { "Name|Work.Length|Work.Unit|Budget.Amount|Budget.Currency|Project.Work.Length|Project.Work.Unit|Project.Budget.Amount|Project.Budget.Currency|Project.Id", row }, Rows(ws));
        }

        /// <summary>More matches than MaximumResults: the user is told and may stop; OK writes exactly that many rows, over one page.</summary>
        [Theory]
        [InlineData(3, "OK", 3)]
        [InlineData(3, "Cancel", 0)]
        [InlineData(40, null, 40)]
        public void MaximumResults(int maximum, string answer, int rows)
        {
            var q = Query("Task", new[] { "Name" });
            q.MaximumResults = maximum;
            // The paging limit is set to the maximum, so the server returns at most that many
            // rows.
            q.Query.Paging = new Paging { Limit = maximum, LimitSpecified = true };
            bool ran = false;
            Excel.Worksheet ws = null;
            // The step is only reached when a prompt opens. With a maximum of 40 nothing opens,
            // and answer stays null.
            var seen = Use(() => ws = RunOnNewSheet(q, out ran), f => Dialogs.Press(f, answer));
            Assert.Equal(answer == null ? new string[0] : new[] { "This Query returns the top 3 out of 40 results." }, seen);
            // Cancel reports the run as not done and writes only the heading row. OK writes
            // exactly the maximum, and the +1 counts the heading.
            Assert.Equal(answer != "Cancel", ran);
            Assert.Equal(rows + 1, Rows(ws).Count(r => r != ""));
        }
        /// <summary>
        /// The editor's parts: a new condition after a run-time edit, an unknown field type (laid out and typed as a
        /// string), a fixed date set over a relative one, and the field search putting matches before a parent that only
        /// holds matching children.
        /// </summary>
        [Fact]
        public void ConditionEditorParts()
        {
            LoginComponent account = AddIn.LogIn();
            using (var form = new Form())
            {
                var ce = new ConditionEditor();
                form.Controls.Add(ce);
                form.Show();
                // Editing an existing condition hides Add, and ShowNew brings it back together
                // with the field popup.
                ce.ShowEdit(Cmp("Name", Operator.Equal, "x"), "Customer", true, account);
                Assert.False(Get<Button>(ce, "btnAdd").Visible);
                ce.ShowNew("Customer", account);
                Assert.True(Get<Button>(ce, "btnAdd").Visible);
                Assert.True(Get<AutoCompletePopup>(ce, "cbFieldName").Visible);

                IWhereController wc;
                var code = new FieldDescription { Name = "Code", Type = "Guid" };
                // An unknown type such as Guid gets a single control at the bottom of the panel:
                // Top is 60 minus its height.
                Control box = WhereController.GetWhereControls("Equal", code, new Panel { Height = 60 }, "Customer", out wc, account).Single();
                Assert.Equal(60 - box.Height, box.Top);
                // GetFieldType returns null for that unknown type.
                Assert.Null(account.QueryObject.GetFieldType("Code", new EntityDescription { TypeName = "Customer", Fields = new[] { code } }));

                var date = new CustomDateCondition { Account = account };
                // The relative date is set first, and the fixed date set over it must win.
                date.Value = new CustomDate { Count = 5, Unit = CustomDateUnits.Days, From = CustomDateReferences.Today, FixedDate = DateTime.Today };
                date.Value = Fixed(2024, 3, 25);
                Assert.Equal(new DateTime(2024, 3, 25), date.Value.FixedDate);

                var popup = new AutoCompletePopup();
                form.Controls.Add(popup);
                var project = new ListObject { Text = "Project" };
                project.SubList.Add(new ListObject { Text = "Project.Name" });
                popup.LoadValues(new List<ListObject> { project, new ListObject { Text = "Company name" }, new ListObject { Text = "Name" } });
                popup.Text = "na";
                // LoadTreeView is called directly to apply the "na" filter. The expected order
                // puts the exact name first, then the other match, then the parent that only
                // matches through its child.
                popup.GetType().GetMethod("LoadTreeView", Private).Invoke(popup, null);
                Assert.Equal(new[] { "Name", "Company name", "Project" }, Get<TreeView>(popup, "tv").Nodes.Cast<TreeNode>().Select(n => n.Text));
            }
        }

        /// <summary>The entity search's list takes the count it asks for; a query with no fields is refused with its message.</summary>
        [Fact]
        public void EntityListCountAndQueryValidation()
        {
            LoginComponent account = AddIn.LogIn();
            bool partial;
            // Asking for 3 of the tasks gives exactly 3, and partial tells that more exist.
            Assert.Equal(3, account.QueryObject.GetListByTypeName("Task", null, 3, out partial).Count);
            Assert.True(partial);
            string message;
            Assert.False(account.QueryObject.Validate(new EntityQueryWrapper { Query = new EntityQuery { TypeName = "Task" } }, out message));
            Assert.Equal("Please select at least 1 result field", message);
        }
        /// <summary>
        /// Two accounts: with no account selected the copy button is off; the query copied to the second account by its
        /// box, which is then unticked while the first is selected, runs on the first account only.
        /// </summary>
        [Fact]
        public void NewQueryForTwoAccounts()
        {
            AddIn.LogIn();
            // A second account is added and logged in directly, without any forms, before multiple
            // accounts are turned on.
            var bob = new AccountService { Id = "bob", Active = true };
            bob.account = new LoginComponent(bob);
            CytetiaAccounts.accounts.Add(bob);
            try
            {
                Assert.Equal(LoginComponent.LoginResults.Success, bob.account.Login("bob", "bob123", false, null).ResultCode);
                CytetiaAccounts.EnableMultipleAccounts = true;
                bool copyEnabled = true;
                var seen = Use(() => AddIn.Click("New Query"), f =>
                {
                    var lv = Dialogs.Find<ListView>(f, "lvAccounts");
                    // With no account row selected, btnCopyToAccount is disabled.
                    lv.Items[0].Selected = false;
                    copyEnabled = Dialogs.Find<Button>(f, "btnCopyToAccount").Enabled;
                    lv.Items[0].Selected = true;
                    PickType(Qc(f), QueryComponent.TypeTypes.Regular, "Customer");
                    Tick(Qc(f), "Name");
                    Cond(f, "Industry", "Equal", c => c[0].Text = "Transport");
                    // Ticking the second account's box copies the query to it. Unticking it while
                    // the first row is selected leaves the query on the first account only.
                    lv.Items[1].Checked = true;
                    lv.Items[0].Selected = true;
                    lv.Items[1].Checked = false;
                    Run(f);
                });
                Assert.Equal(new[] { "Query" }, seen);
                Assert.False(copyEnabled);
                // With multiple accounts, each data row carries the organization name before the
                // fields. Only the first organization's two transport customers appear.
                Assert.Equal(new[] { "Northwind Works|Blue Sky Airlines", "Northwind Works|Harbor Logistics" },
                    Rows((Excel.Worksheet)AddIn.App.ActiveSheet).Skip(1).Select(r => r.Substring(r.IndexOf('|') + 1)));
            }
            finally
            {
                // The cleanup removes and logs out the added account and saves, so the accounts
                // file no longer holds it for later tests.
                CytetiaAccounts.EnableMultipleAccounts = false;
                CytetiaAccounts.accounts.Remove(bob);
                bob.account.Logout();
                CytetiaAccounts.Save();
            }
        }
    }

    static class ConditionExtensions
    {
        /// <summary>
        /// The cast throws for a condition that is not a LogicalCondition, so it is only used on
        /// where clauses built as And.
        /// </summary>
        public static Condition[] Conditions(this Condition c) { return ((LogicalCondition)c).Conditions; }
    }
}
