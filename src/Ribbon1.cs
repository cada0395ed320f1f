/*
 * Ribbon tab handlers for the add-in. Each query button first checks through Utils that Excel can
 * take interaction and, for most buttons, that a workbook is available, then refuses
 * developer-only features in runtime mode before passing the work to QueryComponent. Login, logout
 * and the settings dialog all change account or connection state, so they refresh the greeting
 * label and the restore-connection button afterwards. That shared state lives in
 * CytetiaAccounts.DefaultAccount and the CustomAPIURL setting.
 */
using System;

namespace Excel4Cytetia
{
    public partial class Ribbon1 : Microsoft.Office.Tools.Ribbon.RibbonBase
    {
        /// <summary>
        /// The base class needs the ribbon factory from Globals, and InitializeComponent must run
        /// before any handler touches the ribbon's controls.
        /// </summary>
        public Ribbon1()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary>
        /// The container is released only on the explicit dispose path, not from a finalizer, but
        /// the base class is always told to dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Ribbon1_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {
            // In runtime mode the whole of group1 is hidden, not just disabled.
            group1.Visible = !Logic.LoginComponent.IsRuntime;
            SetRestoreConnectionButtonState();
        }

        public void SetRestoreConnectionButtonState()
        {
            // A null or empty saved URL hides the button, so it appears only once a custom API
            // address has been stored.
            btnRestoreConnection.Visible = !string.IsNullOrEmpty(Excel4Cytetia.Properties.Settings.Default.CustomAPIURL);
        }

        private void btnLogin_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            try
            {
                Logic.CytetiaAccounts.DefaultAccount.Login(true, true);
                // The dialog may have added, switched or removed accounts: greet the default one.
                SetUserName();
            }
            catch (Exception exc)
            {
                Utils.ReportError(exc);
                // The error is reported to the user and then rethrown, so the host still sees the
                // failure.
                throw;
            }
        }

        private void btnQuery_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // Short-circuit order matters: the workbook check runs only when interaction is
            // possible, so a busy Excel produces one refusal, not two.
            if (!Utils.CheckInteractive() || !Utils.CheckWorkbook())
            {
                return;
            }
            if (Logic.LoginComponent.IsRuntime)
            {
                 System.Windows.Forms.MessageBox.Show("This feature is only supported in the Developer version", "ObviVel Excel Add-in");
                return;
            }
            Logic.QueryComponent.OpenNewQueryForm();
        }

        private void btnRefresh_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (!Utils.CheckInteractive())
            {
                return;
            }
            // Unlike the create, edit and copy buttons, refresh skips the workbook check and is
            // allowed in runtime mode.
            Logic.QueryComponent.RefreshQuery(null);
        }

        private void btnLoadQuery_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (!Utils.CheckInteractive() || !Utils.CheckWorkbook())
            {
                return;
            }
            if (Logic.LoginComponent.IsRuntime)
            {
                 System.Windows.Forms.MessageBox.Show("This feature is only supported in the Developer version", "ObviVel Excel Add-in");
                return;
            }
            Logic.QueryComponent.EditQuery();
        }

        private void btnCopy_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (!Utils.CheckInteractive() || !Utils.CheckWorkbook())
            {
                return;
            }
            if (Logic.LoginComponent.IsRuntime)
            {
                 System.Windows.Forms.MessageBox.Show("This feature is only supported in the Developer version", "ObviVel Excel Add-in");
                return;
            }
            Logic.QueryComponent.CopyQuery();
        }

        private void btnRefreshAll_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (!Utils.CheckInteractive())
            {
                return;
            }
            // The refresh-all path also skips the workbook check and is allowed in runtime mode.
            Logic.QueryComponent.RefreshQueries(false, null);
        }

        private void btnDelete_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            if (!Utils.CheckInteractive())
            {
                return;
            }
            if (Logic.LoginComponent.IsRuntime)
            {
                 System.Windows.Forms.MessageBox.Show("This feature is only supported in the Developer version", "ObviVel Excel Add-in");
                return;
            }
            // Deleting is blocked in runtime mode but, unlike copy or edit, does not require the
            // workbook check.
            Logic.QueryComponent.DeleteQuery();
        }

        private void btnLogout_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            System.Windows.Forms.DialogResult res =  System.Windows.Forms.MessageBox.Show("Are you sure?", "Logout", System.Windows.Forms.MessageBoxButtons.OKCancel);
            // Only OK or Yes proceeds; Cancel or closing the box leaves every account in place.
            if (res == System.Windows.Forms.DialogResult.OK || res == System.Windows.Forms.DialogResult.Yes)
            {
                // The greeting is hidden directly rather than through SetUserName, and it stays
                // hidden until a later login or settings change calls SetUserName again.
                Logic.CytetiaAccounts.ClearAll();
                lblUserName.Visible = false;
            }
        }

        private void btnAbout_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // The about box is modal, so the ribbon waits until it is closed.
            new aboutForm().ShowDialog();
        }

        public void SetUserName()
        {
            // A missing default account or one that is not logged in hides the label; a logged-in
            // account named Ann shows "Hi Ann".
            var loginComp = Logic.CytetiaAccounts.DefaultAccount;
            if (loginComp != null && loginComp.IsLoggedIn)
            {
                lblUserName.Visible = true;
                lblUserName.Label = "Hi " + Logic.CytetiaAccounts.DefaultAccount.UserDisplayName;
            }
            else
                lblUserName.Visible = false;
        }

        private void btnSettings_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ConnectionSettings();
        }

        private void btnChangeLog_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            // The change-log page opens in the default browser through the shell.
            System.Diagnostics.Process.Start("https://support.vendor.example/hc/en-us/articles/205711638-16-8-Excel-Add-in");
        }

        private void btnRestoreConnection_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            ConnectionSettings();
        }

                /// <summary>
                /// Both the settings and restore buttons route here, so either way the dialog gets
                /// the same interaction check.
                /// </summary>
                private void ConnectionSettings()
        {
            if (!Utils.CheckInteractive())
            {
                return;
            }

            SettingsForm sf = new SettingsForm();
            sf.ShowDialog();
            // These refreshes run only after the modal dialog closes, because the dialog may have
            // changed the saved URL or the logged-in account.
            SetRestoreConnectionButtonState();
            SetUserName();
        }
    }
}
