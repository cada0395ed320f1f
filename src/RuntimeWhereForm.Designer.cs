namespace Excel4Cytetia
{
    partial class RuntimeWhereForm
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
            this.lblInfo = new System.Windows.Forms.Label();
            this.tvConditions = new System.Windows.Forms.TreeView();
            this.pnlEditor = new System.Windows.Forms.Panel();
            this.ucCE1 = new Excel4Cytetia.Logic.ConditionEditor();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.pnlEditor.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(420, 13);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Select a condition, change its value and click Update. Click Run to run the query.";
            // 
            // tvConditions
            // 
            this.tvConditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvConditions.HideSelection = false;
            this.tvConditions.Location = new System.Drawing.Point(12, 30);
            this.tvConditions.Name = "tvConditions";
            this.tvConditions.ShowNodeToolTips = true;
            this.tvConditions.Size = new System.Drawing.Size(736, 150);
            this.tvConditions.TabIndex = 1;
            this.tvConditions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvConditions_AfterSelect);
            // 
            // pnlEditor
            // 
            this.pnlEditor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlEditor.AutoScroll = true;
            this.pnlEditor.Controls.Add(this.ucCE1);
            this.pnlEditor.Location = new System.Drawing.Point(12, 186);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Size = new System.Drawing.Size(736, 110);
            this.pnlEditor.TabIndex = 2;
            // 
            // ucCE1
            // 
            this.ucCE1.AutoSize = true;
            this.ucCE1.Location = new System.Drawing.Point(0, 0);
            this.ucCE1.Name = "ucCE1";
            this.ucCE1.Size = new System.Drawing.Size(559, 90);
            this.ucCE1.TabIndex = 0;
            this.ucCE1.useOrgTimezone = false;
            this.ucCE1.Visible = false;
            this.ucCE1.ConditionUpdated += new Excel4Cytetia.Logic.ConditionEditor.DataDelegate<Excel4Cytetia.CytetiaSvc.ICondition>(this.ConditionUpdatedHandler);
            // 
            // btnRun
            // 
            this.btnRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRun.Location = new System.Drawing.Point(592, 304);
            this.btnRun.Name = "btnRun";
            this.btnRun.Size = new System.Drawing.Size(75, 25);
            this.btnRun.TabIndex = 3;
            this.btnRun.Text = "Run";
            this.btnRun.UseVisualStyleBackColor = true;
            this.btnRun.Click += new System.EventHandler(this.btnRun_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(673, 304);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // RuntimeWhereForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(760, 341);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.pnlEditor);
            this.Controls.Add(this.tvConditions);
            this.Controls.Add(this.lblInfo);
            this.MinimizeBox = false;
            this.Name = "RuntimeWhereForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Run query on sheet '{0}' ({1})";
            this.Shown += new System.EventHandler(this.RuntimeWhereForm_Shown);
            this.pnlEditor.ResumeLayout(false);
            this.pnlEditor.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.TreeView tvConditions;
        private System.Windows.Forms.Panel pnlEditor;
        private Excel4Cytetia.Logic.ConditionEditor ucCE1;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Button btnCancel;
    }
}
