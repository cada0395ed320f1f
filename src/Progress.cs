using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Excel4Cytetia
{
    /// <summary>
    /// Modeless window shown while a query runs. QueryComponent updates it through Invoke and
    /// listens to cancel, which the Cancel button raises.
    /// </summary>
    public partial class Progress : Form
    {
        public delegate void SetProgress(string msg, Progress form);
        public delegate void RequestClose(Progress form);

        public event CancelEventHandler cancel;

        public Progress()
        {
            InitializeComponent();
        }

        public void ShowMessage(string msg)
        {
            lblMessage.Text = msg;
            lblMessage.Refresh();
            // The query runs on the thread that owns this form, so pending clicks on Cancel are
            // handled here, between pages.
            Application.DoEvents();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            btnCancel.Enabled = false;
            if (cancel != null)
                cancel(this, new CancelEventArgs());
        }
    }
}
