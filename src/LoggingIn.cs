using System.Windows.Forms;

namespace Excel4Cytetia
{
    /// <summary>
    /// Splash shown while a login runs.
    /// </summary>
    public partial class LoggingIn : Form
    {
        public LoggingIn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shown under "Logging in..."; the label is repainted at once, because the login keeps the
        /// UI thread busy.
        /// </summary>
        public string AccountName
        {
            set
            {
                lblAccountName.Text = value;
                lblAccountName.Refresh();
            }
        }
    }
}
