/*
 * Starts the Windows Forms application. It opens the log file first, then sends unhandled
 * UI-thread exceptions to a handler that logs them, tells the user and exits, and finally runs
 * MainForm's message loop until it closes.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Threading;

namespace BillboardCreator
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		[MethodImplAttribute(MethodImplOptions.NoInlining)]
		static void Main()
		{
			Dratavex.Utils.LogFile.CreateLog("BillboardLog.txt");

			// Attached before Application.Run, so exceptions thrown on the UI thread while
			// MainForm runs come here instead of the default error dialog.
			Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogEx("An unhandled exception was thrown");
            LogEx(e.Exception.ToString());

            MessageBox.Show("An unexpected error occured.  The application will now terminate.", "Error");
            Close();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() {
            return true;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() {
            return false;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void LogEx(object e) {
            // The cast means only strings may be passed; both callers pass strings.
            Dratavex.Utils.LogFile.Add((string)e);
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal static void Close() {
            Application.Exit();
        }

	}
}
