// Stand-in for Excel's window: loads the add-in through the VSTO runtime stand-in and shows its ribbon, the sheet tabs and the active sheet.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    internal class HostForm : Form
    {
        private const string FileFilter = "Workbook (*.xml)|*.xml|All files (*.*)|*.*";
        private readonly Excel.Application app;
        private readonly AddInRuntime runtime;
        private readonly List<Tuple<Control, RibbonControl, RibbonGroup>> ribbonControls = new List<Tuple<Control, RibbonControl, RibbonGroup>>();
        private readonly FlowLayoutPanel ribbon = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
        private readonly ToolStrip tabs = new ToolStrip { Dock = DockStyle.Bottom, GripStyle = ToolStripGripStyle.Hidden };
        /// <summary>
        /// Unlike Excel, the user cannot type into cells here; a cell can only be double-clicked.
        /// </summary>
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            ShowCellToolTips = false, RowHeadersWidth = 60
        };
        private readonly ToolTip commentTip = new ToolTip { ShowAlways = true };

        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Like Office, an exception of the add-in's dialogs is reported and the host keeps running.
            Application.ThreadException += (s, e) => MessageBox.Show(e.Exception.Message, "Add-in error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            var app = new Excel.Application();
            AddInRuntime runtime = AddInRuntime.Load(typeof(Excel4Cytetia.ThisAddIn), app);
            if (args.Length > 0)
                app.Workbooks.Open(args[0]);
            else
                app.Workbooks.Add();
            Application.Run(new HostForm(app, runtime));
        }

        private HostForm(Excel.Application app, AddInRuntime runtime)
        {
            this.app = app;
            this.runtime = runtime;
            Width = 1000;
            Height = 650;

            var menu = new MenuStrip { Dock = DockStyle.Top };
            menu.Items.Add("Open...", null, (s, e) => OpenWorkbook());
            menu.Items.Add("Save...", null, (s, e) => SaveWorkbook());

            // All ribbons, tabs and groups are laid out in one flat panel, whereas Excel shows
            // each ribbon tab on its own.
            foreach (RibbonBase rb in runtime.Ribbons.OfType<RibbonBase>())
                foreach (RibbonTab tab in rb.Tabs)
                    foreach (RibbonGroup group in tab.Groups)
                    {
                        group.PropertyChanged += (s, e) => UpdateRibbon();
                        foreach (RibbonControl rc in group.Items)
                        {
                            var button = rc as RibbonButton;
                            // Controls other than buttons appear only as their label text, so
                            // dropdowns, check boxes and similar controls cannot be used here as
                            // they can in Excel.
                            Control control = button != null
                                ? (Control)new Button { AutoSize = true }
                                : new Label { AutoSize = true, Padding = new Padding(0, 7, 0, 0) };
                            if (button != null)
                                control.Click += (s, e) => Run(button.PerformClick);
                            rc.PropertyChanged += (s, e) => UpdateRibbon();
                            ribbonControls.Add(Tuple.Create(control, rc, group));
                            ribbon.Controls.Add(control);
                        }
                    }

            grid.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                    Run(() =>
                    {
                        ((Excel.Worksheet)app.ActiveSheet).Cells[e.RowIndex + 1, e.ColumnIndex + 1].Activate();
                        app.DoubleClick();
                    });
            };
            // Comments show as a tooltip of the cell under the mouse.
            grid.CellMouseEnter += (s, e) => commentTip.SetToolTip(grid,
                e.RowIndex >= 0 && e.ColumnIndex >= 0 ? grid[e.ColumnIndex, e.RowIndex].ToolTipText : "");
            FormClosed += (s, e) => runtime.Unload();

            Controls.Add(grid);
            Controls.Add(tabs);
            Controls.Add(ribbon);
            Controls.Add(menu);
            UpdateRibbon();
            RefreshView();
        }

        /// <summary>Runs one user action, then shows the workbook as it is now. Like Office, the host swallows add-in exceptions.</summary>
        private void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
            RefreshView();
        }

        private void OpenWorkbook()
        {
            using (var dialog = new OpenFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Run(() => app.Workbooks.Open(dialog.FileName));
            }
        }

        private void SaveWorkbook()
        {
            using (var dialog = new SaveFileDialog { Filter = FileFilter })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Run(() => app.ActiveWorkbook.SaveAs(dialog.FileName));
            }
        }

        private void UpdateRibbon()
        {
            foreach (var item in ribbonControls)
            {
                // Only Label and Visible are mirrored; Enabled, images and sizes of the ribbon
                // controls are not shown, unlike Excel.
                item.Item1.Text = item.Item2.Label;
                item.Item1.Visible = item.Item2.Visible && item.Item3.Visible;
            }
        }

        private void RefreshView()
        {
            Excel.Workbook wb = app.ActiveWorkbook;
            Text = "ExcelHost - " + wb.Name;
            tabs.Items.Clear();
            foreach (Excel.Worksheet ws in wb.Worksheets)
            {
                Excel.Worksheet sheet = ws;
                var tab = new ToolStripButton(ws.Name) { Checked = ws == app.ActiveSheet };
                tab.Click += (s, e) => Run(sheet.Activate);
                tabs.Items.Add(tab);
            }

            var active = (Excel.Worksheet)app.ActiveSheet;
            Excel.Range last = active.Cells.SpecialCells(Excel.XlCellType.xlCellTypeLastCell);
            // The grid shows at least 30 rows and 10 columns, otherwise up to the last used cell,
            // with no scrolling past it as Excel allows.
            int rows = Math.Max(last.Row, 30), columns = Math.Max(last.Column, 10);
            grid.Rows.Clear();
            grid.ColumnCount = columns;
            grid.RowCount = rows;
            for (int c = 0; c < columns; c++)
                grid.Columns[c].HeaderText = ColumnName(c + 1);
            for (int r = 0; r < rows; r++)
            {
                grid.Rows[r].HeaderCell.Value = (r + 1).ToString();
                for (int c = 0; c < columns; c++)
                {
                    Excel.Range cell = active.Cells[r + 1, c + 1];
                    grid[c, r].Value = Convert.ToString(cell.Value);
                    grid[c, r].ToolTipText = cell.Comment == null ? "" : cell.Comment.Text();
                }
            }
        }

        private static string ColumnName(int column)
        {
            string name = "";
            for (; column > 0; column = (column - 1) / 26)
                name = (char)('A' + (column - 1) % 26) + name;
            return name;
        }
    }
}
