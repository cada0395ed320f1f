using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Excel4Cytetia.Tests
{
    public class QueryTests
    {
        static T Get<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static void Commit(ComboBox cb, object item)
        {
            cb.SelectedItem = item;
            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cb, new object[] { EventArgs.Empty });
        }

        static Exception failure;

        /// <summary>A step that closes its dialog when it fails, so that the test ends with the failure.</summary>
        static Action<Form> Step(Action<Form> a)
        {
            return f =>
            {
                try { a(f); }
                catch (Exception ex) { failure = failure ?? ex; f.Close(); }
            };
        }

        /// <summary>The used cells of a sheet, row by row, as text ("|" between cells).</summary>
        static List<string> Rows(Excel.Worksheet ws)
        {
            var last = ws.Cells.SpecialCells(Excel.XlCellType.xlCellTypeLastCell);
            var rows = new List<string>();
            for (int r = 1; r <= last.Row; r++)
            {
                rows.Add(string.Join("|", Enumerable.Range(1, last.Column).Select(c => Convert.ToString(((Excel.Range)ws.Cells[r, c]).Value, System.Globalization.CultureInfo.InvariantCulture))));
            }
            return rows;
        }

        static QueryControl Qc(Form f) { return Dialogs.Find<QueryControl>(f, "queryControl1"); }

        static void PickType(QueryControl qc, QueryComponent.TypeTypes group, string type)
        {
            Commit(Get<ComboBox>(qc, "lbTypeTypes"), group);
            Commit(Get<ComboBox>(qc, "cbEntityTypes"), type);
        }

        static void Tick(QueryControl qc, params string[] paths)
        {
            var tv = Get<TreeView>(qc, "tvFields");
            foreach (string p in paths)
            {
                TreeNode n = null;
                foreach (string part in p.Split('.'))
                {
                    var nodes = n == null ? tv.Nodes : n.Nodes;
                    n = nodes.Cast<TreeNode>().First(x => ((QueryControl.NodeTagData)x.Tag).FieldName == part);
                    if (part != p.Split('.').Last()) n.Expand();
                }
                n.Checked = true;
            }
            Get<Button>(qc, "btnRight").PerformClick();
        }

        static void Wait(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Clicks a button of a dialog (message boxes included) by its text.</summary>
        static void Press(Control c, string text)
        {
            All(c).OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }

        static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls)
            {
                yield return child;
                foreach (Control d in All(child)) yield return d;
            }
        }

        /// <summary>Adds a condition through the condition editor: field, operator, value controls, Add.</summary>
        static void Cond(Form f, string field, string op, Action<Control.ControlCollection> fill = null, bool add = true)
        {
            var ce = Get<ConditionEditor>(Qc(f), "ucCE1");
            object popup = Get<object>(ce, "cbFieldName");
            popup.GetType().GetMethod("SetByValue").MakeGenericMethod(typeof(FieldDescription))
                .Invoke(popup, new object[] { new Predicate<FieldDescription>(fd => fd.Name == field) });
            // The tree of the field popup raises no AfterSelect while it is not shown: raise it as a click would.
            popup.GetType().GetMethod("tv_AfterSelect", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(popup, new object[] { null, null });
            Commit(Get<ComboBox>(ce, "cbOperator"), op);
            if (fill != null) fill(Get<Panel>(ce, "pnlWhere").Controls);
            if (add) Get<Button>(ce, "btnAdd").PerformClick();
        }

        static void Date(Control c, int y, int m, int d) { ((DateTimePicker)c).Value = new DateTime(y, m, d); }

        static CustomDate Fixed(int y, int m, int d) { return new CustomDate { From = CustomDateReferences.Fixed_Date, FixedDate = new DateTime(y, m, d) }; }

        [Fact]
        public void NewQuery()
        {
            AddIn.LogIn();
            string sql = null;
            using (var d = new Dialogs(Step(f =>
            {
                var qc = Qc(f);
                PickType(qc, QueryComponent.TypeTypes.Link, "ProjectCustomer");
                PickType(qc, QueryComponent.TypeTypes.Pickup, "Priority");
                PickType(qc, QueryComponent.TypeTypes.Regular, "Task");
                Tick(qc, "Name", "Work", "Budget", "Priority");
                Get<TextBox>(qc, "tbFilter").Text = "project.na";
                Wait(() => !Get<Timer>(qc, "tmrSearchField").Enabled);
                Tick(qc, "Project.Name");
                Cond(f, "Name", "Contains", c => c[0].Text = "e");
                Cond(f, "PercentComplete", "Greater Than", c => ((NumericUpDown)c[0]).Value = 10);
                Cond(f, "Completed", "Equal", c => ((ComboBox)c[0]).SelectedItem = false);
                Cond(f, "DueDate", "Between", c => { Date(c[0], 2024, 1, 1); Date(c[2], 2024, 12, 31); });
                Cond(f, "Work", "Greater Than", c => { ((NumericUpDown)c[0]).Value = 2; ((ComboBox)c[1]).SelectedItem = DurationUnit.Days; });
                Cond(f, "Budget", "Greater Than", c => ((NumericUpDown)c[0]).Value = 1000);
                Cond(f, "CompletedOn", "Is Null");
                Cond(f, "Project.Name", "Equal", c => c[0].Text = "Website Relaunch");
                var tv = Get<TreeView>(qc, "tvConditions");
                Get<RadioButton>(qc, "rbOR").Checked = true;
                tv.SelectedNode = tv.Nodes[0];
                Get<Button>(qc, "btnAddConditionNode").PerformClick();
                tv.SelectedNode = tv.Nodes[0].Nodes.Cast<TreeNode>().Last();
                Cond(f, "DueDate", "Less Than", c => Date(c[0], 2024, 4, 1));
                Cond(f, "StartDate", "This Month");
                Cond(f, "StartDate", "Custom Between", c => { ((CustomDateCondition)c[0]).Value = Fixed(2024, 3, 25); ((CustomDateCondition)c[2]).Value = Fixed(2024, 3, 31); });
                Cond(f, "Owner", "Me");
                Cond(f, "Owner", "Blank");
                Cond(f, "Owner", "One Of", add: false);
                var count = Get<Label>(qc, "lblItemsCount");
                Wait(() => count.Text == "Number of items:5");
                Assert.Equal("Number of items:5", count.Text);
                Commit(Get<ComboBox>(qc, "cbOrderBy"), Get<ComboBox>(qc, "cbOrderBy").Items.Cast<FieldDescription>().First(x => x.Name == "Name"));
                Get<CheckBox>(qc, "chkAscending").Checked = false;
                Get<NumericUpDown>(qc, "nudMaxItems").Value = 4;
                Get<Button>(qc, "btnSql").PerformClick();
                Dialogs.Find<Button>(f, "btnSearch").PerformClick();
            }), Step(search =>
            {
                var lb = Dialogs.Find<ListBox>(search, "lbResults");
                Wait(() => lb.Items.Count > 0);
                lb.SelectedIndex = lb.Items.Cast<KeyValuePair<string, object>>().ToList().FindIndex(kv => kv.Key == "Bob Brown");
                Press(search, "Select");
            }), f => Press(f, "OK"), f => Press(f, "OK")))
            {
                AddIn.Click("New Query");
                if (failure != null) throw new Exception("step", failure);
                sql = d.Seen[2];
                Assert.Equal(new[] { "Query", "Select User", sql, "This Query returns the top 4 out of 5 results." }, d.Seen);
            }
            var ws = (Excel.Worksheet)AddIn.App.ActiveSheet;
            Assert.StartsWith("Task", ws.Name);
            Assert.Contains("Work Greater Than 16", sql);
            Assert.Contains("Project.Name Equal Website Relaunch", sql);
            Assert.Equal(new[]
            {
                "Budget.Amount|Budget.Currency|Name|Work.Length|Work.Unit|Priority.Object ID|Project.Name",
                "1185.65|EUR|Wireframes|48|Hours|PR2|Website Relaunch",
                "1870.30|EUR|Frontend review|40|Hours|PR3|Website Relaunch",
                "1733.17|EUR|Frontend|80|Hours|PR2|Website Relaunch",
                "1048.52|USD|Design|40|Hours|PR1|Website Relaunch",
            }, Rows(ws).Select(r => r.Substring(r.IndexOf('|') + 1)));
            var view = (Excel.Range)ws.Cells[2, 1];
            Assert.Equal(QueryComponent.ViewInCytetia, view.Value);
            Assert.Equal(";/entity/Task/T5", view.Comment.Text());
        }
    }
}
