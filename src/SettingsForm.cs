using System;
using System.Windows.Forms;
using Excel4Cytetia.Logic;
using Excel4Cytetia.Properties;

namespace Excel4Cytetia
{
    /// <summary>
    /// Connection settings: custom API URL, whether it is always used, and custom HTTP headers.
    /// </summary>
    public partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();

            txtApiUrl.Text = Settings.Default.CustomAPIURL;
            chkForceCustomApiUrl.Checked = Settings.Default.ForceCustomApiUrl;
            txtHttpHeaders.Text = Settings.Default.CustomHttpHeaders;
        }

        /// <summary>
        /// Clears the fields only; nothing is stored until OK.
        /// </summary>
        private void btnRestoreDefault_Click(object sender, EventArgs e)
        {
            txtApiUrl.Text = string.Empty;
            chkForceCustomApiUrl.Checked = false;
            txtHttpHeaders.Text = string.Empty;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string url = txtApiUrl.Text.Trim();
            Uri uri;
            if (url.Length > 0 && !Uri.TryCreate(url, UriKind.Absolute, out uri))
            {
                MessageBox.Show(this, "The custom API URL must be a full URL, such as https://host/api/soap.", "Settings");
                return;
            }

            bool urlChanged = url != (Settings.Default.CustomAPIURL ?? string.Empty);

            Settings.Default.CustomAPIURL = url;
            Settings.Default.ForceCustomApiUrl = chkForceCustomApiUrl.Checked;
            Settings.Default.CustomHttpHeaders = txtHttpHeaders.Text;
            Settings.Default.Save();

            // The accounts and their sessions belong to the previous server, so they are all signed
            // out and removed, as Logout does.
            if (urlChanged)
            {
                CytetiaAccounts.ClearAll();
            }

            DialogResult = DialogResult.OK;
        }
    }
}
