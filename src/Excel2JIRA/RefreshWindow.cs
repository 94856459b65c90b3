using System;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;

namespace Excel2JIRA
{
    /// <summary>
    /// Shown while the active sheet is refreshed from JIRA (ExcelPopulator.RefreshSheetNew), and its
    /// columns wrapped and fitted (which sets the columns' CanWrapText that moving and removing
    /// columns keep in step). It closes itself when the refresh ends; ShowDialog then passes a
    /// failure of the refresh on to its caller.
    /// </summary>
    public partial class RefreshWindow : Form
    {
        private Exception refreshError;

        public RefreshWindow()
        {
            InitializeComponent();
        }

        public new DialogResult ShowDialog()
        {
            DialogResult result = base.ShowDialog();
            if (refreshError != null)
            {
                ExceptionDispatchInfo.Capture(refreshError).Throw();
            }
            return result;
        }

        private void RefreshWindow_Shown(object sender, EventArgs e)
        {
            // Paints the message before the refresh takes over the thread.
            Refresh();
            try
            {
                InstanceManager.Instance.ExcelPopulator.RefreshSheetNew();
                InstanceManager.Instance.ExcelPopulator.WrapTextAndAutoFit();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                refreshError = ex;
                DialogResult = DialogResult.Abort;
            }
        }
    }
}
