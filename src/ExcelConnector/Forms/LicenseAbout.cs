using System.Windows.Forms;
using ExcelConnector.Api;
using ExcelConnector.Translations;
using Ninject;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Opens at once with the add-in's version and the licence details the server gives.
    /// </summary>
    public partial class LicenseAbout : Form
    {
        [Inject]
        public LicenseAbout(IApiFacade apiFacade)
        {
            InitializeComponent();
            versionLabel.Text = translate.RibbonECForJira + " " + apiFacade.GetAddInVersion();
            licenseLabel.Text = apiFacade.LicenseAbout();
            Show();
        }

        private void CloseAboutButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
