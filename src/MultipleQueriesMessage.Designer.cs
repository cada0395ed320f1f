namespace Excel4Cytetia
{
    partial class MultipleQueriesMessage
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
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnFirstQuery = new System.Windows.Forms.Button();
            this.btnAllQueries = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(410, 80);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Worksheet '{0}' holds queries for several accounts, but multiple accounts are not enabled.\n\n" +
                "Use only the first query (the others are removed from the sheet), or enable multiple accounts and keep all queries.";
            // 
            // btnFirstQuery
            // 
            this.btnFirstQuery.DialogResult = System.Windows.Forms.DialogResult.Ignore;
            this.btnFirstQuery.Location = new System.Drawing.Point(12, 100);
            this.btnFirstQuery.Name = "btnFirstQuery";
            this.btnFirstQuery.Size = new System.Drawing.Size(130, 25);
            this.btnFirstQuery.TabIndex = 1;
            this.btnFirstQuery.Text = "Use first query only";
            this.btnFirstQuery.UseVisualStyleBackColor = true;
            // 
            // btnAllQueries
            // 
            this.btnAllQueries.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnAllQueries.Location = new System.Drawing.Point(148, 100);
            this.btnAllQueries.Name = "btnAllQueries";
            this.btnAllQueries.Size = new System.Drawing.Size(180, 25);
            this.btnAllQueries.TabIndex = 2;
            this.btnAllQueries.Text = "Enable multiple accounts";
            this.btnAllQueries.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(347, 100);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MultipleQueriesMessage
            // 
            this.AcceptButton = this.btnFirstQuery;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(434, 137);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAllQueries);
            this.Controls.Add(this.btnFirstQuery);
            this.Controls.Add(this.lblMessage);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultipleQueriesMessage";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Multiple queries";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnFirstQuery;
        private System.Windows.Forms.Button btnAllQueries;
        private System.Windows.Forms.Button btnCancel;
    }
}
