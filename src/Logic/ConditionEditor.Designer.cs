using ExcelCytetia.Logic;

namespace Excel4Cytetia.Logic
{
    partial class ConditionEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblField = new System.Windows.Forms.Label();
            this.pnlWhere = new System.Windows.Forms.Panel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.cbFieldName = new AutoCompletePopup();
            this.cbOperator = new ExcelCytetia.Logic.MyComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblField
            // 
            this.lblField.AutoSize = true;
            this.lblField.Location = new System.Drawing.Point(3, 67);
            this.lblField.Name = "lblField";
            this.lblField.Size = new System.Drawing.Size(35, 13);
            this.lblField.TabIndex = 0;
            this.lblField.Text = "label1";
            // 
            // pnlWhere
            // 
            this.pnlWhere.AutoSize = true;
            this.pnlWhere.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlWhere.BackColor = System.Drawing.Color.Transparent;
            this.pnlWhere.Location = new System.Drawing.Point(438, 6);
            this.pnlWhere.MinimumSize = new System.Drawing.Size(7, 78);
            this.pnlWhere.Name = "pnlWhere";
            this.pnlWhere.Size = new System.Drawing.Size(7, 78);
            this.pnlWhere.TabIndex = 3;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(61, 61);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(47, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(0, 61);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(55, 23);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // cbFieldName
            // 
            this.cbFieldName.Location = new System.Drawing.Point(3, 64);
            this.cbFieldName.Name = "cbFieldName";
            this.cbFieldName.SelectedItem = null;
            this.cbFieldName.Size = new System.Drawing.Size(255, 20);
            this.cbFieldName.TabIndex = 8;
            this.cbFieldName.SelectedValueChanged += new System.EventHandler(this.cbFieldName_SelectedValueChanged);
            this.cbFieldName.Expand += new System.EventHandler(this.cbFieldName_Expand);
            // 
            // cbOperator
            // 
            this.cbOperator.FormattingEnabled = true;
            this.cbOperator.Location = new System.Drawing.Point(264, 63);
            this.cbOperator.Name = "cbOperator";
            this.cbOperator.Size = new System.Drawing.Size(168, 21);
            this.cbOperator.TabIndex = 7;
            this.cbOperator.SelectionChangeCommitted += new System.EventHandler(this.cbOperator_SelectedIndexChanged);
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.lblField);
            this.panel1.Controls.Add(this.cbOperator);
            this.panel1.Controls.Add(this.pnlWhere);
            this.panel1.Controls.Add(this.cbFieldName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(448, 90);
            this.panel1.TabIndex = 9;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnUpdate);
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(448, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(111, 90);
            this.panel2.TabIndex = 10;
            // 
            // ConditionEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Name = "ConditionEditor";
            this.Size = new System.Drawing.Size(962, 90);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblField;
        private System.Windows.Forms.Panel pnlWhere;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnUpdate;
        private ExcelCytetia.Logic.MyComboBox cbOperator;
        private AutoCompletePopup cbFieldName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
