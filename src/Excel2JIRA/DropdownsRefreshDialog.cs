using System;
using System.Windows.Forms;

namespace Excel2JIRA
{
    /// <summary>
    /// Shows, without a dialog, how many issues of the sheet have had their drop-down lists
    /// refreshed.
    /// </summary>
    public partial class DropdownsRefreshDialog : Form
    {
        /// <param name="total">number of issues whose drop-downs are refreshed</param>
        public DropdownsRefreshDialog(int total)
        {
            InitializeComponent();
            progressBar.Maximum = total;
            setCurrentProgress(0);
        }

        public void setCurrentProgress(int current)
        {
            progressBar.Value = current;
            lblProgress.Text = "Refreshing drop-down lists: " + current + " of " + progressBar.Maximum + " issues";
            // The refresh runs on this thread, so the dialog is painted here.
            Refresh();
        }
    }
}
