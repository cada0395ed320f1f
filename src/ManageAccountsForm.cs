using System;
using System.Windows.Forms;
using Excel4Cytetia.Logic;

namespace Excel4Cytetia
{
    /// <summary>
    /// Lists the accounts of CytetiaAccounts: add, select, activate or deactivate, and remove them.
    /// </summary>
    public partial class ManageAccountsForm : Form
    {
        public ManageAccountsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The account picked with Select (the dialog then returns OK); its login component is set.
        /// </summary>
        public AccountService SelectedAccount { get; private set; }

        private AccountService CurrentAccount
        {
            get { return lvAccounts.SelectedItems.Count > 0 ? (AccountService)lvAccounts.SelectedItems[0].Tag : null; }
        }

        /// <summary>
        /// The form may be shown again after it was closed, so the list is read on every showing.
        /// </summary>
        private void ManageAccountsForm_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                LoadAccounts(null);
            }
        }

        private void LoadAccounts(AccountService select)
        {
            lvAccounts.BeginUpdate();
            lvAccounts.Items.Clear();
            foreach (var acc in CytetiaAccounts.accounts)
            {
                var item = new ListViewItem(acc.Name ?? string.Empty) { Tag = acc };
                item.SubItems.Add(string.IsNullOrEmpty(acc.UserName) ? acc.UserDisplayName : acc.UserName);
                item.SubItems.Add(acc.Active ? "Yes" : "No");
                lvAccounts.Items.Add(item);
                if (acc == select)
                {
                    item.Selected = true;
                }
            }
            lvAccounts.EndUpdate();
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            var acc = CurrentAccount;
            btnSelect.Enabled = btnActivate.Enabled = btnRemove.Enabled = acc != null;
            btnActivate.Text = acc != null && acc.Active ? "Deactivate" : "Activate";
        }

        private void lvAccounts_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        /// <summary>
        /// The new account joins the list before the login dialog, because a successful login saves
        /// the accounts of that list; it is taken out again when the dialog ends without a login.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            var service = new AccountService { Id = Guid.NewGuid().ToString(), Active = true };
            service.account = new LoginComponent(service);
            CytetiaAccounts.accounts.Add(service);

            using (var login = new LoginForm(service, true))
            {
                if (login.ShowDialog(this) != DialogResult.OK)
                {
                    CytetiaAccounts.accounts.Remove(service);
                }
            }

            CytetiaAccounts.Save();
            LoadAccounts(service);
        }

        private void btnSelect_Click(object sender, EventArgs e)
        {
            var acc = CurrentAccount;
            if (acc.account == null)
            {
                acc.account = new LoginComponent(acc);
            }
            SelectedAccount = acc;
            DialogResult = DialogResult.OK;
        }

        private void btnActivate_Click(object sender, EventArgs e)
        {
            var acc = CurrentAccount;
            acc.Active = !acc.Active;
            CytetiaAccounts.Save();
            LoadAccounts(acc);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            var acc = CurrentAccount;
            if (MessageBox.Show(this, "Remove the account " + acc.Name + "?", "Manage Accounts", MessageBoxButtons.OKCancel) != DialogResult.OK)
            {
                return;
            }

            if (acc.account != null && acc.account.IsLoggedIn)
            {
                acc.account.Logout();
            }
            CytetiaAccounts.accounts.Remove(acc);
            CytetiaAccounts.Save();
            LoadAccounts(null);
        }
    }
}
