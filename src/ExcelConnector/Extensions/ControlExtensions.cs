using System;
using System.Threading;
using System.Windows.Forms;

namespace ExcelConnector.Extensions
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the thread that owns the control. A progress dialog shown on its
        /// own thread may not have its window yet; the action then runs once the window is made,
        /// so a Close asked for early is not lost, and the caller does not wait for a dialog that
        /// is never shown.
        /// </summary>
        public static void BeginInvokeIfRequired(this Control control, MethodInvoker action)
        {
            if (control.IsDisposed)
            {
                return;
            }
            if (!control.IsHandleCreated)
            {
                int posted = 0;
                EventHandler post = null;
                post = (sender, e) =>
                {
                    if (Interlocked.Exchange(ref posted, 1) == 0)
                    {
                        control.HandleCreated -= post;
                        control.BeginInvoke(action);
                    }
                };
                control.HandleCreated += post;
                // The window may have been made between the check above and the subscription.
                if (control.IsHandleCreated)
                {
                    post(control, EventArgs.Empty);
                }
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
