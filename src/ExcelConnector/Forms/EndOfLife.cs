/*
 * Shows one fixed address as the link's text and opens that same address when the link is clicked;
 * the close button only closes the form.
 */
using System.Diagnostics;
using System.Windows.Forms;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Points to the end-of-life announcement, the page the ribbon's EOL button opens.
    /// </summary>
    public partial class EndOfLife : Form
    {
        private const string END_OF_LIFE_URL = "https://wiki.vendor.example/wiki/spaces/ECSD/pages/2609283077/End-of-Life+Announcement";

        public EndOfLife()
        {
            InitializeComponent();
            // This must follow InitializeComponent, which creates the link label.
            endOfLifeLink.Text = END_OF_LIFE_URL;
        }

        private void EndOfLifeLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(END_OF_LIFE_URL);
        }

        private void CloseEndOfLifeButton_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
