using System.Threading;
using System.Windows.Forms;
using ExcelConnector.Forms;

namespace ExcelConnector.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the thread that owns the control. A progress dialog that no one has
        /// begun to show takes the action at once, here (a Close then disposes it, and it is never
        /// shown, so the caller waits for nothing); one being shown on its own thread may not have
        /// its window yet, so the call first waits for it, and a Close asked for early is not lost.
        /// </summary>
        public static void BeginInvokeIfRequired(this Control control, MethodInvoker action)
        {
            if (control.IsDisposed || control is ProgressDialog dialog && dialog.RunIfNotShown(action))
            {
                return;
            }
            SpinWait.SpinUntil(() => control.IsHandleCreated || control.IsDisposed);
            if (control.IsDisposed)
            {
                return;
            }
            if (control.InvokeRequired)
            {
                control.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
