using System;
using System.Windows.Forms;
using Excel2JIRA.Properties;

namespace Excel2JIRA
{
    /// <summary>
    /// Asks before an action that needs the connection to JIRA. The action goes on when the dialog
    /// returns DialogResult.OK. Ticking the box sets Settings.SkipInternetConnMessage, after which
    /// the actions no longer ask.
    /// </summary>
    public partial class InternetConnectionForm : Form
    {
        /// <param name="message">what the action needs the connection for</param>
        /// <param name="button">caption of the button that goes on, the name of the action</param>
        public InternetConnectionForm(string message, string button)
        {
            InitializeComponent();
            lblMessage.Text = message;
            okButton.Text = button;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            if (cbSkipMessage.Checked)
            {
                Settings.Default.SkipInternetConnMessage = true;
                Settings.Default.Save();
            }
        }
    }
}
