using System.Threading;
using System.Windows.Forms;

namespace ExcelConnector.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the thread that owns the control. A progress dialog shown on its
        /// own thread may not have its window yet, so the call first waits for it; a Close asked
        /// for early is then not lost.
        /// </summary>
        public static void BeginInvokeIfRequired(this Control control, MethodInvoker action)
        {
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
