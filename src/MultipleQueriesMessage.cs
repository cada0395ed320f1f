using System.Windows.Forms;

namespace Excel4Cytetia
{
    /// <summary>
    /// Asked when a sheet holds several queries while multiple accounts are off. Ignore keeps
    /// only the first query, OK turns multiple accounts on and keeps them all, Cancel stops.
    /// </summary>
    public partial class MultipleQueriesMessage : Form
    {
        public MultipleQueriesMessage(string sheetName)
        {
            InitializeComponent();
            lblMessage.Text = string.Format(lblMessage.Text, sheetName);
        }
    }
}
