using System.Diagnostics;
using System.Windows.Forms;
using ExcelConnector.Models.AddInVersion;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Tells that a newer add-in is out, with links to the page listing every version and to the
    /// page about the hosted edition.
    /// </summary>
    public partial class VersionUpdateNotification : Form
    {
        private VersionUpdateNotificationInitializationData initializationData;

        public VersionUpdateNotification()
        {
            InitializeComponent();
        }

        public VersionUpdateNotification Initialize(VersionUpdateNotificationInitializationData initializationData)
        {
            this.initializationData = initializationData;
            allVersionsLink.Text = initializationData.AllVersionsUrl;
            return this;
        }

        private void AllVersionsLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(initializationData.AllVersionsUrl);
        }

        private void Ec365Link_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(initializationData.Ec365InfoUrl);
        }

        private void CloseNotificationButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
