using System.Windows.Forms;
using ExcelConnector.Extensions;

namespace ExcelConnector.Forms
{
    /// <summary>
    /// Shown modally on its own thread while the work runs on the calling thread; the caller
    /// closes it through BeginInvokeIfRequired.
    /// </summary>
    public partial class ProgressDialog : Form
    {
        /// <summary>
        /// The title says what is being done. With the marquee the bar only shows that work goes
        /// on; without it the bar counts the steps given to SetProgressBar.
        /// </summary>
        public ProgressDialog(string title, bool showWorkingMarquee = false)
        {
            InitializeComponent();
            titleLabel.Text = title;
            this.showWorkingMarquee = showWorkingMarquee;
        }

        private readonly bool showWorkingMarquee;

        /// <summary>
        /// The marquee starts here, on the dialog's own thread: its animation timer ticks on the
        /// thread that sets the style, and under Mono a tick on the caller's thread invalidates
        /// the bar across threads.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            if (showWorkingMarquee)
            {
                progressBar.Style = ProgressBarStyle.Marquee;
            }
            base.OnLoad(e);
        }

        /// <summary>
        /// Called from the working thread, so the change is made on the dialog's thread.
        /// </summary>
        public void SetProgressBar(int steps)
        {
            this.BeginInvokeIfRequired(() =>
            {
                progressBar.Maximum = steps;
                progressBar.Value = 0;
            });
        }

        private readonly object showing = new object();
        private bool shown;

        /// <summary>
        /// Runs the action here and now, unless ShowDialog has begun; true when it ran. A dialog
        /// closed so, before it was shown, is never shown.
        /// </summary>
        internal bool RunIfNotShown(MethodInvoker action)
        {
            lock (showing)
            {
                if (!shown)
                {
                    action();
                }
                return !shown;
            }
        }

        /// <summary>
        /// A dialog closed before it was shown is not shown. Under Mono, ShowDialog walks the open
        /// forms of every thread and fails when another thread opens or closes one meanwhile; the
        /// dialog is then disposed, and the work goes on without it.
        /// </summary>
        public new DialogResult ShowDialog()
        {
            lock (showing)
            {
                if (IsDisposed)
                {
                    return DialogResult.None;
                }
                shown = true;
            }
            try
            {
                return base.ShowDialog();
            }
            catch (System.InvalidOperationException)
            {
                Dispose();
                return DialogResult.None;
            }
        }

        public void IncrementProgressBar()
        {
            progressBar.PerformStep();
        }

        /// <summary>
        /// The caller's Close ends the dialog. Under Mono a form ignores Close while it is
        /// disabled or another form is the active dialog, as happens whenever two dialogs are up
        /// at once (this one and another thread's); ending the dialog through its result still
        /// works then.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_CLOSE)
            {
                DialogResult = DialogResult.Cancel;
            }
            base.WndProc(ref m);
        }

        private const int WM_CLOSE = 0x0010;
    }
}
