/*
 * Loads the stored user settings into six checkboxes and a numeric box and shows the form from the
 * constructor. Save writes every control back into Settings.Default and persists it before
 * closing. Close leaves Settings.Default untouched, so edits made in the form are dropped.
 */
using System;
using System.Windows.Forms;
using ExcelConnector.Properties;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Opens at once with the user settings the add-in reads; Save stores them.
    /// </summary>
    public partial class SettingsForm : Form
    {
        public SettingsForm()
        {
            InitializeComponent();
            // The controls exist only after InitializeComponent, so the settings can be copied in
            // only from this point on.
            autoLoginCheckBox.Checked = Settings.Default.AutoLoginNewSheet;
            autoGroupCheckBox.Checked = Settings.Default.GroupSubtaskOption;
            autoResizeCheckBox.Checked = Settings.Default.AutoFitColumns;
            autoSelectIssueRibbonCheckBox.Checked = Settings.Default.AutoSelectSingleIssueRibbon;
            allFiltersSharedCheckBox.Checked = Settings.Default.EnableAllFiltersSharedWithYou;
            userFriendlyFormatCheckBox.Checked = Settings.Default.UserFriendlyTimeFormat;
            // NumericUpDown throws if the stored value lies outside its Minimum..Maximum range.
            timeoutUpDown.Value = Settings.Default.Timeout;
            // Show is not modal, so creating the form is enough to display it, and the constructor
            // returns while it stays open.
            Show();
        }

        private void SaveSettingsButton_Click(object sender, EventArgs e)
        {
            Settings.Default.AutoLoginNewSheet = autoLoginCheckBox.Checked;
            Settings.Default.GroupSubtaskOption = autoGroupCheckBox.Checked;
            Settings.Default.AutoFitColumns = autoResizeCheckBox.Checked;
            Settings.Default.AutoSelectSingleIssueRibbon = autoSelectIssueRibbonCheckBox.Checked;
            Settings.Default.EnableAllFiltersSharedWithYou = allFiltersSharedCheckBox.Checked;
            Settings.Default.UserFriendlyTimeFormat = userFriendlyFormatCheckBox.Checked;
            Settings.Default.Timeout = timeoutUpDown.Value;
            // The assignments above change only the in-memory values; Save is what keeps them for
            // later sessions.
            Settings.Default.Save();
            Close();
        }

        private void CloseSettingsButton_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
