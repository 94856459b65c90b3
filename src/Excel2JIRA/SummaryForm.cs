using System;
using System.Windows.Forms;

namespace Excel2JIRA
{
    /// <summary>
    /// The add-in's message window (Mainframe.summaryForm): it collects what the code prints to it,
    /// connection steps and errors with their stack traces, and shows them, with or without a
    /// dialog. Closing it only hides it, so the one instance stays usable for the whole session.
    /// </summary>
    public partial class SummaryForm : Form
    {
        public SummaryForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends the message on a line of its own below the earlier ones.
        /// </summary>
        public void printMessage(string message)
        {
            tbMessages.AppendText(message + Environment.NewLine);
        }

        /// <summary>
        /// A summary already shown without a dialog is hidden first, since a visible form cannot
        /// be shown as a dialog.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            if (Visible)
            {
                Hide();
            }
            return base.ShowDialog();
        }

        /// <summary>
        /// Mono disables a form shown as a dialog after it was shown without one; it is enabled
        /// again once the dialog runs.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Modal && Visible)
            {
                BeginInvoke(new Action(() => Enabled = true));
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SummaryForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A form shown without a dialog would be disposed on closing, so it is hidden instead.
            if (!Modal && e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
