using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Excel2JIRA.Constants;
using Excel2JIRA.Log;

namespace Excel2JIRA
{
    /// <summary>
    /// Lets the user tick columns to add to the sheet or to remove from it. To add, it lists the
    /// fields the sheet does not show yet: the standard fields under their names in the user's
    /// language, then JIRA's custom fields. To remove, it lists the sheet's headers.
    /// </summary>
    public partial class ColumnForm : Form
    {
        private bool add;

        /// <param name="add">true to add columns, false to remove them</param>
        public ColumnForm(bool add)
        {
            InitializeComponent();
            this.add = add;
            List<string> headers = InstanceManager.Instance.ExcelPopulator.GetAllHeaders();
            if (add)
            {
                Text = "Add columns";
                okButton.Text = "Add";
                List<string> fields = new List<string>(ExcelConstants.LocaleUserFieldsInv.Values);
                // Time Tracking is no column of its own: the sheet shows its two estimates.
                fields.Remove(ExcelConstants.LocaleUserFieldsInv[ExcelConstants.TIME_TRACKING_HEADER]);
                fields.AddRange(InstanceManager.Instance.JiraConnector.GetCustomFieldsInfo().Keys);
                foreach (string field in fields.Distinct())
                {
                    if (!headers.Contains(field))
                    {
                        clbColumns.Items.Add(field);
                    }
                }
            }
            else
            {
                Text = "Remove columns";
                okButton.Text = "Remove";
                foreach (string header in headers)
                {
                    if (!String.IsNullOrEmpty(header))
                    {
                        clbColumns.Items.Add(header);
                    }
                }
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            List<string> selectedItems = clbColumns.CheckedItems.Cast<string>().ToList();
            if (selectedItems.Count == 0)
            {
                return;
            }
            try
            {
                if (add)
                {
                    InstanceManager.Instance.ExcelPopulator.AddSelectedColumns(selectedItems);
                }
                else
                {
                    InstanceManager.Instance.ExcelPopulator.RemoveSelectedColumns(selectedItems);
                }
            }
            catch (Exception ex)
            {
                // The same codes as the ribbon's add and remove handlers.
                string code = add ? "ERROR17" : "ERROR18";
                Logger.WriteLog(LogLevel.ERROR, code + ": " + ex.Message);
                Logger.WriteLog(LogLevel.ERROR, code + "ST: " + ex.StackTrace);
                Mainframe.summaryForm.printMessage(code + ": " + ex.Message);
                Mainframe.summaryForm.printMessage(ex.StackTrace);
                Mainframe.summaryForm.ShowDialog();
            }
        }
    }
}
