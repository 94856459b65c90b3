using System;
using ExcelConnector.Translations;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// A progress dialog with a Cancel button. The working thread reads IsCanceled between its
    /// steps and stops once it is set; the dialog stays open until the caller closes it.
    /// </summary>
    public partial class CancelableProgressDialog : ProgressDialog
    {
        private volatile bool isCanceled;

        public bool IsCanceled { get { return isCanceled; } }

        public CancelableProgressDialog(string title, bool showWorkingMarquee = false) : base(title, showWorkingMarquee)
        {
            InitializeComponent();
        }

        private void CancelProgressButton_Click(object sender, EventArgs e)
        {
            isCanceled = true;
            cancelProgressButton.Enabled = false;
            cancelProgressButton.Text = translate.Canceling;
        }
    }
}
