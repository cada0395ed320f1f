namespace Excel4Cytetia
{
    partial class Ribbon1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.btnQuery = this.Factory.CreateRibbonButton();
            this.btnLoadQuery = this.Factory.CreateRibbonButton();
            this.btnCopy = this.Factory.CreateRibbonButton();
            this.btnDelete = this.Factory.CreateRibbonButton();
            this.group3 = this.Factory.CreateRibbonGroup();
            this.btnRefresh = this.Factory.CreateRibbonButton();
            this.btnRefreshAll = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.lblUserName = this.Factory.CreateRibbonLabel();
            this.btnLogin = this.Factory.CreateRibbonButton();
            this.btnLogout = this.Factory.CreateRibbonButton();
            this.btnSettings = this.Factory.CreateRibbonButton();
            this.btnRestoreConnection = this.Factory.CreateRibbonButton();
            this.group4 = this.Factory.CreateRibbonGroup();
            this.btnAbout = this.Factory.CreateRibbonButton();
            this.btnChangeLog = this.Factory.CreateRibbonButton();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.group3.SuspendLayout();
            this.group2.SuspendLayout();
            this.group4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.Groups.Add(this.group2);
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group3);
            this.tab1.Groups.Add(this.group4);
            this.tab1.Label = "Cytetia";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.btnQuery);
            this.group1.Items.Add(this.btnLoadQuery);
            this.group1.Items.Add(this.btnCopy);
            this.group1.Items.Add(this.btnDelete);
            this.group1.Label = "Query";
            this.group1.Name = "group1";
            // 
            // btnQuery
            // 
            this.btnQuery.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnQuery.Label = "New Query";
            this.btnQuery.Name = "btnQuery";
            this.btnQuery.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnQuery_Click);
            // 
            // btnLoadQuery
            // 
            this.btnLoadQuery.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnLoadQuery.Label = "Edit Query";
            this.btnLoadQuery.Name = "btnLoadQuery";
            this.btnLoadQuery.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnLoadQuery_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnCopy.Label = "Copy Query";
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnCopy_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnDelete.Label = "Delete";
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnDelete_Click);
            // 
            // group3
            // 
            this.group3.Items.Add(this.btnRefresh);
            this.group3.Items.Add(this.btnRefreshAll);
            this.group3.Label = "Data";
            this.group3.Name = "group3";
            // 
            // btnRefresh
            // 
            this.btnRefresh.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnRefresh.Label = "Refresh";
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnRefresh_Click);
            // 
            // btnRefreshAll
            // 
            this.btnRefreshAll.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnRefreshAll.Label = "Refresh All";
            this.btnRefreshAll.Name = "btnRefreshAll";
            this.btnRefreshAll.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnRefreshAll_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.lblUserName);
            this.group2.Items.Add(this.btnLogin);
            this.group2.Items.Add(this.btnLogout);
            this.group2.Items.Add(this.btnSettings);
            this.group2.Items.Add(this.btnRestoreConnection);
            this.group2.Label = "Account";
            this.group2.Name = "group2";
            // 
            // lblUserName
            // 
            this.lblUserName.Label = "Hi";
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Visible = false;
            // 
            // btnLogin
            // 
            this.btnLogin.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnLogin.Label = "Login";
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnLogin_Click);
            // 
            // btnLogout
            // 
            this.btnLogout.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.btnLogout.Label = "Logout";
            this.btnLogout.Name = "btnLogout";
            this.btnLogout.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnLogout_Click);
            // 
            // btnSettings
            // 
            this.btnSettings.Label = "Settings";
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnSettings_Click);
            // 
            // btnRestoreConnection
            // 
            this.btnRestoreConnection.Label = "Restore Connection";
            this.btnRestoreConnection.Name = "btnRestoreConnection";
            this.btnRestoreConnection.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnRestoreConnection_Click);
            // 
            // group4
            // 
            this.group4.Items.Add(this.btnAbout);
            this.group4.Items.Add(this.btnChangeLog);
            this.group4.Label = "Help";
            this.group4.Name = "group4";
            // 
            // btnAbout
            // 
            this.btnAbout.Label = "About";
            this.btnAbout.Name = "btnAbout";
            this.btnAbout.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnAbout_Click);
            // 
            // btnChangeLog
            // 
            this.btnChangeLog.Label = "Change Log";
            this.btnChangeLog.Name = "btnChangeLog";
            this.btnChangeLog.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.btnChangeLog_Click);
            // 
            // Ribbon1
            // 
            this.Name = "Ribbon1";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.Ribbon1_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.group3.ResumeLayout(false);
            this.group3.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.group4.ResumeLayout(false);
            this.group4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnQuery;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnLoadQuery;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnCopy;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnDelete;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group3;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRefresh;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRefreshAll;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonLabel lblUserName;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnLogin;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnLogout;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnSettings;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnRestoreConnection;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group4;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnAbout;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton btnChangeLog;
    }
}
