using System;
using System.Windows.Forms;
using System.Threading;
using Dratavex.Theme;
using System.Reflection;
using System.Runtime.CompilerServices;
using Dratavex.Utils;

namespace JalleNix
{
    static class Program
    {
        static string applicationMutexName_ = "ThinkingWorldsAppRunning";

        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main(string[] args)
        {
            bool createdNew;
            using (Mutex mutxApplicationRunning = new Mutex(true, applicationMutexName_, out createdNew))
            {
                if (createdNew)
                {
                    // Hook into thread for all exceptions
                    Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);

                    MainForm mainForm = null;

                    LogFile.CreateLog("ToolLog.txt");

                    LogFile.Add("--------------------------------------------------------------------------");
                    LogFile.Add("Created by: {0} {1}", ThemeManager.ProductName, Assembly.GetExecutingAssembly().GetName().Version.ToString());
                    LogFile.Add("--------------------------------------------------------------------------");

#if !DEBUG
                    SplashScreenForm.ShowSplashScreen();
                    Thread.Sleep(1000);
#endif

                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);

                    try
                    {
                        // Show the login screen, and exit if the login is cancelled
                        using (Login loginForm = new Login())
                        {
                            if (loginForm.ShowDialog() != DialogResult.OK)
                            {
                                // login cancelled, exit
                                Application.Exit();
                                return;
                            }
                        }

                        // Check license key for every launch
                        if (String.IsNullOrEmpty(Properties.Settings.Default.LicenseKey))
                        {
                            Application.Exit();
                            return;
                        }
                    }

                    catch (ArgumentException e)
                    {
                        ReportException(e);
                        return;
                    }

                    catch (Exception e)
                    {
                        ReportException(e);
                        return;
                    }

                    if (args.Length >= 1)
                    {
                        mainForm = new MainForm(args[0]);
                    }

                    else
                    {
                        mainForm = new MainForm();
                    }

                    mainForm.Show();

                    while (mainForm.Created)
                    {
                        if (mainForm.Visible == false || mainForm.ContainsFocus == false || mainForm.Enabled == false)
                        {
                            // Don't waste processing time re-rendering if the application window doesn't have focus, or isn't enabled
                            Thread.Sleep(100);
                        }
                        else
                        {
                            mainForm.Render();
                        }

                        Application.DoEvents();
                    }

                    LogFile.CloseLog();
                }

                else
                {
                    MessageBox.Show(String.Format("An instance of {0} is already running", ThemeManager.ProductName), ThemeManager.ProductName);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ReportException(e.Exception);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static void ReportException(Exception ex)
        {
            try
            {
                LogFile.Add("An unhandled exception was thrown");
                LogFile.Add(ex.ToString());
                LogFile.CloseLog();
            }

            catch
            {
                MessageBox.Show("Error occurred writing to log", "Error");
            }

            MessageBox.Show("An unexpected error occurred.  The application will now terminate.", "Error");
            Application.Exit();
        }
    }
}
