using System.Reflection;
using System.Windows.Forms;

namespace Excel4Cytetia
{
    public partial class aboutForm : Form
    {
        public aboutForm()
        {
            InitializeComponent();

            Assembly assembly = typeof(aboutForm).Assembly;
            var title = (AssemblyTitleAttribute)System.Attribute.GetCustomAttribute(assembly, typeof(AssemblyTitleAttribute));
            // Without an AssemblyTitle attribute, the assembly name is shown instead.
            lblTitle.Text = title != null ? title.Title : assembly.GetName().Name;
            lblVersion.Text = "Version " + Logic.LoginComponent.Version;
            // This is the assembly version, separate from LoginComponent.Version above.
            lblBuild.Text = "Build " + assembly.GetName().Version;
        }
    }
}
