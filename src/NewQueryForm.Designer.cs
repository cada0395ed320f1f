namespace Excel4Cytetia {
    partial class NewQueryForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.btnClearQuery = new System.Windows.Forms.Button();
            this.btnCopyToAccount = new System.Windows.Forms.Button();
            this.btnManageAccounts = new System.Windows.Forms.Button();
            this.cbMoveAccount = new System.Windows.Forms.ComboBox();
            this.lvAccounts = new System.Windows.Forms.ListView();
            this.AccountName = new System.Windows.Forms.ColumnHeader();
            this.colUserDisplayName = new System.Windows.Forms.ColumnHeader();
            this.UserName = new System.Windows.Forms.ColumnHeader();
            this.Inactive = new System.Windows.Forms.ColumnHeader();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnSearch = new System.Windows.Forms.Button();
            this.lblQueryNotAvailable = new System.Windows.Forms.Label();
            this.pnlAccounts = new System.Windows.Forms.Panel();
            this.pctHelp = new System.Windows.Forms.PictureBox();
            this.queryControl1 = new Excel4Cytetia.QueryControl();
            this.pnlAccounts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctHelp)).BeginInit();
            this.SuspendLayout();
            // 
            // btnClearQuery
            // 
            this.btnClearQuery.Location = new System.Drawing.Point(583, 48);
            this.btnClearQuery.Name = "btnClearQuery";
            this.btnClearQuery.Size = new System.Drawing.Size(111, 25);
            this.btnClearQuery.TabIndex = 82;
            this.btnClearQuery.Text = "Clear Query";
            this.btnClearQuery.UseVisualStyleBackColor = true;
            this.btnClearQuery.Click += new System.EventHandler(this.btnClearQuery_Click);
            // 
            // btnCopyToAccount
            // 
            this.btnCopyToAccount.Location = new System.Drawing.Point(583, 80);
            this.btnCopyToAccount.Name = "btnCopyToAccount";
            this.btnCopyToAccount.Size = new System.Drawing.Size(112, 25);
            this.btnCopyToAccount.TabIndex = 81;
            this.btnCopyToAccount.Text = "Copy to Account:";
            this.btnCopyToAccount.UseVisualStyleBackColor = true;
            this.btnCopyToAccount.Click += new System.EventHandler(this.btnCopyToAccount_Click);
            // 
            // btnManageAccounts
            // 
            this.btnManageAccounts.Location = new System.Drawing.Point(582, 17);
            this.btnManageAccounts.Name = "btnManageAccounts";
            this.btnManageAccounts.Size = new System.Drawing.Size(112, 25);
            this.btnManageAccounts.TabIndex = 80;
            this.btnManageAccounts.Text = "Manage Accounts";
            this.btnManageAccounts.UseVisualStyleBackColor = true;
            this.btnManageAccounts.Click += new System.EventHandler(this.btnManageAccounts_Click);
            // 
            // cbMoveAccount
            // 
            this.cbMoveAccount.FormattingEnabled = true;
            this.cbMoveAccount.Location = new System.Drawing.Point(701, 83);
            this.cbMoveAccount.Name = "cbMoveAccount";
            this.cbMoveAccount.Size = new System.Drawing.Size(132, 21);
            this.cbMoveAccount.TabIndex = 79;
            // 
            // lvAccounts
            // 
            this.lvAccounts.CheckBoxes = true;
            this.lvAccounts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.AccountName,
            this.colUserDisplayName,
            this.UserName,
            this.Inactive});
            this.lvAccounts.FullRowSelect = true;
            this.lvAccounts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvAccounts.HideSelection = false;
            this.lvAccounts.Location = new System.Drawing.Point(3, 0);
            this.lvAccounts.MultiSelect = false;
            this.lvAccounts.Name = "lvAccounts";
            this.lvAccounts.Size = new System.Drawing.Size(574, 106);
            this.lvAccounts.TabIndex = 78;
            this.lvAccounts.UseCompatibleStateImageBehavior = false;
            this.lvAccounts.View = System.Windows.Forms.View.Details;
            this.lvAccounts.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.lvAccounts_ItemSelectionChanged);
            // 
            // AccountName
            // 
            this.AccountName.Text = "Account Name";
            this.AccountName.Width = 129;
            // 
            // colUserDisplayName
            // 
            this.colUserDisplayName.Text = "User Display Name";
            this.colUserDisplayName.Width = 157;
            // 
            // UserName
            // 
            this.UserName.Text = "User Name";
            this.UserName.Width = 168;
            // 
            // Inactive
            // 
            this.Inactive.Text = "Inactive";
            this.Inactive.Width = 97;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(899, 782);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(70, 25);
            this.btnCancel.TabIndex = 82;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.TextAboveImage;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnSearch
            // 
            this.btnSearch.Location = new System.Drawing.Point(813, 782);
            this.btnSearch.Margin = new System.Windows.Forms.Padding(750, 3, 3, 3);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(80, 25);
            this.btnSearch.TabIndex = 81;
            this.btnSearch.Text = "Save and run";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // lblQueryNotAvailable
            // 
            this.lblQueryNotAvailable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblQueryNotAvailable.Location = new System.Drawing.Point(0, 0);
            this.lblQueryNotAvailable.Name = "lblQueryNotAvailable";
            this.lblQueryNotAvailable.Size = new System.Drawing.Size(981, 819);
            this.lblQueryNotAvailable.TabIndex = 86;
            this.lblQueryNotAvailable.Text = "Query cannot be displayed as this account is unavailable or no query was set for it.";
            this.lblQueryNotAvailable.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlAccounts
            // 
            this.pnlAccounts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pnlAccounts.Controls.Add(this.lvAccounts);
            this.pnlAccounts.Controls.Add(this.btnClearQuery);
            this.pnlAccounts.Controls.Add(this.btnCopyToAccount);
            this.pnlAccounts.Controls.Add(this.btnManageAccounts);
            this.pnlAccounts.Controls.Add(this.cbMoveAccount);
            this.pnlAccounts.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlAccounts.Location = new System.Drawing.Point(0, 0);
            this.pnlAccounts.Name = "pnlAccounts";
            this.pnlAccounts.Size = new System.Drawing.Size(981, 131);
            this.pnlAccounts.TabIndex = 88;
            // 
            // pctHelp
            // 
            this.pctHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pctHelp.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pctHelp.Image = global::Excel4Cytetia.Properties.Resources.qm;
            this.pctHelp.Location = new System.Drawing.Point(953, 12);
            this.pctHelp.Name = "pctHelp";
            this.pctHelp.Size = new System.Drawing.Size(16, 16);
            this.pctHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pctHelp.TabIndex = 84;
            this.pctHelp.TabStop = false;
            this.pctHelp.Click += new System.EventHandler(this.pctHelp_Click);
            // 
            // queryControl1
            // 
            this.queryControl1.Account = null;
            this.queryControl1.AllNodes = null;
            this.queryControl1.AutoSize = true;
            this.queryControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.queryControl1.Location = new System.Drawing.Point(0, 131);
            this.queryControl1.Margin = new System.Windows.Forms.Padding(0);
            this.queryControl1.Name = "queryControl1";
            this.queryControl1.Query = null;
            this.queryControl1.SheetProperty = null;
            this.queryControl1.Size = new System.Drawing.Size(981, 648);
            this.queryControl1.TabIndex = 83;
            this.queryControl1.TypeChanging += new Excel4Cytetia.ChangeTypeEventHandler(this.queryControl1_TypeChanging);
            // 
            // NewQueryForm
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.MenuPopup;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(981, 819);
            this.Controls.Add(this.pctHelp);
            this.Controls.Add(this.queryControl1);
            this.Controls.Add(this.pnlAccounts);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.lblQueryNotAvailable);
            this.Name = "NewQueryForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Query";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.QueryForm_FormClosing);
            this.Shown += new System.EventHandler(this.NewQueryForm_Shown);
            this.pnlAccounts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctHelp)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnClearQuery;
        private System.Windows.Forms.Button btnCopyToAccount;
        private System.Windows.Forms.Button btnManageAccounts;
        private System.Windows.Forms.ComboBox cbMoveAccount;
        private System.Windows.Forms.ListView lvAccounts;
        private System.Windows.Forms.ColumnHeader AccountName;
        private System.Windows.Forms.ColumnHeader UserName;
        private System.Windows.Forms.ColumnHeader Inactive;
        private QueryControl queryControl1;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.PictureBox pctHelp;
        private System.Windows.Forms.Label lblQueryNotAvailable;
        private System.Windows.Forms.Panel pnlAccounts;
        private System.Windows.Forms.ColumnHeader colUserDisplayName;
    }
}
