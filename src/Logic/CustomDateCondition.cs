/*
 * A Windows Forms control for editing an optional date condition made of a count, a unit and a
 * reference, or a fixed date. Changing the count, the unit, the reference or the checkbox calls
 * updateControlState. That method first asks Utils.CalculateCustomDate to recompute the date shown
 * in the picker, then enables only the inputs that the chosen reference uses. Value reads the
 * inputs into a new CustomDate, or returns null when the condition is off. Setting Value fills the
 * inputs, which fires the same handlers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;

namespace Excel4Cytetia.Logic
{
    public class CustomDateCondition : UserControl
    {
        public LoginComponent Account { get; set; }

        CustomDate _customDate = null;

        private IContainer components = null;
        private NumericUpDown numNoOf;
        private Label label1;
        private ComboBox cbUnit;
        private ComboBox cbFrom;
        private DateTimePicker dtDate;
        private CheckBox cbOn;

        public CustomDateCondition()
        {
            InitializeComponent();
            initCombos();

        }

        public CustomDateCondition(CustomDate customDate)
        {
            InitializeComponent();
            initCombos();
            _customDate = customDate;
        }



        /// <summary>
        /// cbUnit holds the enum values themselves, so the code can cast them back. cbFrom holds
        /// the names after Spacify, so parsing turns spaces back into underscores. The handlers are
        /// already wired, so setting cbFrom first skips the calculation, because no unit is
        /// selected yet. Setting cbUnit then runs it once.
        /// </summary>
        void initCombos()
        {
            cbUnit.Items.Clear();
            foreach (CustomDateUnits t in Enum.GetValues(typeof(CustomDateUnits)))
            {
                cbUnit.Items.Add(t);
            }

            cbFrom.Items.Clear();
            cbFrom.Items.AddRange(Enum.GetNames(typeof(CustomDateReferences)).Spacify());
            cbFrom.SelectedIndex = 0;
            cbUnit.SelectedIndex = 0;
        }

        /// <summary>
        /// Runs only when both combos have a selection. The current picker value goes in as an
        /// input and the result replaces it.
        /// </summary>
        void updateDate()
        {
            if (cbFrom.SelectedIndex > -1 && cbUnit.SelectedIndex > -1)
            {
                dtDate.Value = Utils.CalculateCustomDate((int)numNoOf.Value, (CustomDateUnits)cbUnit.Items[cbUnit.SelectedIndex], (CustomDateReferences)Enum.Parse(typeof(CustomDateReferences), cbFrom.Items[cbFrom.SelectedIndex].ToString().Replace(" ", "_")), dtDate.Value, Account);
            }
        }

        private void numNoOf_ValueChanged(object sender, EventArgs e)
        {
            updateControlState();
        }

        private void cbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateControlState();
        }

        /// <summary>
        /// The date is recalculated even when the checkbox is clear; only the enabling depends on
        /// it.
        /// </summary>
        private void updateControlState()
        {
            updateDate();
            cbFrom.Enabled = cbUnit.Enabled = numNoOf.Enabled = dtDate.Enabled = cbOn.Checked;
            if (cbOn.Checked)
            {
                dtDate.Enabled = cbFrom.SelectedIndex > -1 && cbFrom.Items[cbFrom.SelectedIndex].ToString() == CustomDateReferences.Fixed_Date.ToString().Spacify(); 
                if (dtDate.Enabled)
                {
                    // This fires ValueChanged, which re-enters this method once. The inner call
                    // sets 0 again, which raises no further event.
                    numNoOf.Value = 0;
                    numNoOf.Enabled = cbUnit.Enabled = false;
                }
                else
                {
                    numNoOf.Enabled = cbUnit.Enabled = true;
                }
            }
        }

        private void cbFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateControlState();
        }

        /// <summary>
        /// Returns null when unchecked or when either combo has no selection.
        /// </summary>
        public CustomDate Value
        {
            get
            {
                return cbOn.Checked && cbFrom.SelectedIndex > -1 && cbUnit.SelectedIndex > -1
                           ? new CustomDate
                                 {
                                     Unit = (CustomDateUnits) cbUnit.Items[cbUnit.SelectedIndex],
                                     From = (CustomDateReferences)Enum.Parse(typeof (CustomDateReferences), cbFrom.Items[cbFrom.SelectedIndex].ToString().Replace(" ", "_")),
                                     Count = (int) numNoOf.Value,
                                     FixedDate = dtDate.Value
                                 }
                           : null;
            }
            set
            {
                // Changing the checked state runs updateControlState before the inputs below are
                // filled.
                cbOn.Checked = value != null;
                if (value != null)
                {
                    dtDate.Value = value.FixedDate;
                    // The reference goes in before the count, so a changed count recalculates the
                    // date from the new reference; a fixed date then stays as given.
                    cbFrom.Text = value.From.ToString().Spacify();
                    // The designer limits the count to -999..999, and NumericUpDown throws for a
                    // value outside that range.
                    numNoOf.Value = value.Count;
                    cbUnit.SelectedIndex = cbUnit.Items.IndexOf(value.Unit);
                }
            }
        }

        private void cbOn_CheckedChanged(object sender, EventArgs e)
        {
            updateControlState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.numNoOf = new NumericUpDown();
            this.label1 = new Label();
            this.cbUnit = new ComboBox();
            this.cbFrom = new ComboBox();
            this.dtDate = new DateTimePicker();
            this.cbOn = new CheckBox();
            ((ISupportInitialize)(this.numNoOf)).BeginInit();
            this.SuspendLayout();
            // 
            // numNoOf
            // 
            this.numNoOf.Location = new Point(25, 6);
            this.numNoOf.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.numNoOf.Minimum = new decimal(new int[] { 999, 0, 0, int.MinValue });
            this.numNoOf.Name = "numNoOf";
            this.numNoOf.Size = new Size(55, 20);
            this.numNoOf.TabIndex = 0;
            this.numNoOf.ValueChanged += new EventHandler(this.numNoOf_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(160, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(27, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "from";
            // 
            // cbUnit
            // 
            this.cbUnit.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cbUnit.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbUnit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbUnit.FormattingEnabled = true;
            this.cbUnit.Location = new Point(83, 6);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Size = new Size(71, 21);
            this.cbUnit.TabIndex = 2;
            this.cbUnit.SelectedIndexChanged += new EventHandler(this.cbUnit_SelectedIndexChanged);
            // 
            // cbFrom
            // 
            this.cbFrom.AutoCompleteMode = AutoCompleteMode.Suggest;
            this.cbFrom.AutoCompleteSource = AutoCompleteSource.ListItems;
            this.cbFrom.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbFrom.FormattingEnabled = true;
            this.cbFrom.Location = new Point(193, 5);
            this.cbFrom.Name = "cbFrom";
            this.cbFrom.Size = new Size(104, 21);
            this.cbFrom.TabIndex = 3;
            this.cbFrom.SelectedIndexChanged += new EventHandler(this.cbFrom_SelectedIndexChanged);
            // 
            // dtDate
            // 
            this.dtDate.CustomFormat = "yyyy-MM-dd";
            this.dtDate.Enabled = false;
            this.dtDate.Format = DateTimePickerFormat.Custom;
            this.dtDate.Location = new Point(303, 5);
            this.dtDate.Name = "dtDate";
            this.dtDate.Size = new Size(102, 20);
            this.dtDate.TabIndex = 4;
            // 
            // cbOn
            // 
            this.cbOn.AutoSize = true;
            this.cbOn.Checked = true;
            this.cbOn.CheckState = CheckState.Checked;
            this.cbOn.Location = new Point(4, 9);
            this.cbOn.Name = "cbOn";
            this.cbOn.Size = new Size(15, 14);
            this.cbOn.TabIndex = 5;
            this.cbOn.UseVisualStyleBackColor = true;
            this.cbOn.CheckedChanged += new EventHandler(this.cbOn_CheckedChanged);
            // 
            // CustomDateCondition
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.cbOn);
            this.Controls.Add(this.dtDate);
            this.Controls.Add(this.cbFrom);
            this.Controls.Add(this.cbUnit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.numNoOf);
            this.Name = "CustomDateCondition";
            this.Size = new Size(407, 29);
            ((ISupportInitialize)(this.numNoOf)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
