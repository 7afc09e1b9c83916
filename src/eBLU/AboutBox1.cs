/*
 * Fills the About dialog's labels once the designer has built them: a fixed product name, the
 * running assembly's version and a fixed web link.
 */
using System.Reflection;
using System.Windows.Forms;

namespace eBLU
{
    partial class AboutBox1 : Form
    {
        public static string eBLUWebLink = "http://www.vendor.example/eBLU/";

        public AboutBox1()
        {
            InitializeComponent();
            labelProductName.Text = "eBLU";
            labelVersion.Text = "Version " + AssemblyVersion;
            labelLink.Text = eBLUWebLink;
        }

        public static string AssemblyVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }
    }
}
