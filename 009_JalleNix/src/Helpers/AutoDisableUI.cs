using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace JalleNix.Helpers
{
    /// <summary>
    /// Re-enables a control when disposed, or at finalisation if Dispose was never called.
    /// </summary>
    public class AutoDisableUI : IDisposable
    {
        private delegate void RenableDelegate(Control thecontrol);

        Control control;

        /// <summary>
        /// Disables the control until this object is disposed.
        /// </summary>
        public AutoDisableUI(Control control)
        {
            this.control = control;
            control.Enabled = false;
        }

        ~AutoDisableUI()
        {
            Reenable(control);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void Reenable(Control thecontrol)
        {
            // Enabled and Refresh must run on the control's owning thread; other threads marshal
            // the call there with BeginInvoke.
            if (!thecontrol.InvokeRequired) {
                if (thecontrol.IsDisposed) return;
                // Reading Handle creates it when missing, so this check runs only after the
                // disposed check.
                if (thecontrol.Handle == IntPtr.Zero) return;
                thecontrol.Enabled = true;
                thecontrol.Refresh();
            }
            else
                thecontrol.BeginInvoke(new RenableDelegate(Reenable), thecontrol);
        }

        public void Dispose()
        {
            Reenable(control);
            // Already re-enabled: the finalizer must not run later on a control that may be gone.
            GC.SuppressFinalize(this);
        }
    }
}
