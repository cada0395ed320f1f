using System;
using System.Windows.Forms;

namespace Excel4Cytetia
{
    public partial class OrganizationID : Form
    {
        public OrganizationID()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The organization number for federated sign-in; set it before showing the form to prefill
        /// the box.
        /// </summary>
        public ulong OrgID
        {
            get { return (ulong)nudOrgID.Value; }
            set { nudOrgID.Value = value; }
        }

        private void OrganizationID_Shown(object sender, EventArgs e)
        {
            nudOrgID.Select(0, nudOrgID.Text.Length);
            nudOrgID.Focus();
        }
    }
}
