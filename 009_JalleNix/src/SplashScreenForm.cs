/*
 * Shows a borderless splash window on its own background thread and closes it when another thread
 * raises a static flag. ShowSplashScreen starts an STA thread that builds the form and runs a
 * message loop for it. CloseForm only sets the flag, and a 100 ms timer on the splash thread polls
 * it and closes the form there, so the caller never touches the window across threads. On load the
 * form takes its size from a resource image and builds a version caption and a starting caption,
 * which Paint draws at fixed pixel points.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

namespace JalleNix
{
    public class SplashScreenForm : Form
    {
        #region Fields

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Assigned on the splash thread inside ShowForm, not by ShowSplashScreen, and read by
        /// TheForm and by the launch check.
        /// </summary>
        private static SplashScreenForm ms_frmSplash = null;
        private static Thread ms_oThread = null;
        /// <summary>
        /// Written by any thread through CloseForm and read on each timer tick; shown code only
        /// ever sets it to true.
        /// </summary>
        static bool close = false;

        private System.Windows.Forms.Timer closeTimer;

        private Font versionFont, startingFont;
        private string startingString, versionString;

        #endregion

        #region Methods

        #region SplashScreenForm()

        /// <summary>
        /// Builds the form, its fonts and the timer that polls the close flag.
        /// </summary>
        public SplashScreenForm()
        {
            InitializeComponent();

            components = new System.ComponentModel.Container();
            closeTimer = new System.Windows.Forms.Timer(components);
            // With a 100 ms interval the form closes roughly a tenth of a second or less after
            // CloseForm is called.
            closeTimer.Interval = 100;
            closeTimer.Tick += new EventHandler(closeTimer_Tick);
            closeTimer.Start();

            versionFont = new Font("Arial", 12F, FontStyle.Bold);
            startingFont = new Font("Arial", 9F);
        }

        #endregion

        #region Dispose()

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region InitializeComponent()

        private void InitializeComponent()
        {
            SuspendLayout();
            AutoScaleMode = AutoScaleMode.Inherit;
            BackgroundImageLayout = ImageLayout.None;
            ShowInTaskbar = false;
            ClientSize = new Size(1024, 748);
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            Name = "SplashScreenForm";
            Text = "SplashScreenForm";
            Load += new EventHandler(SplashScreenForm_Load);
            Paint += new PaintEventHandler(SplashScreenForm_Paint);
            ResumeLayout(false);
        }

        #endregion

        #region ShowForm()

        static void ShowForm()
        {
            ms_frmSplash = new SplashScreenForm();
            // Application.Run blocks this thread and pumps its messages until the form closes,
            // after which the thread ends.
            Application.Run(ms_frmSplash);
        }

        #endregion

        #region CloseForm()

        public static void CloseForm()
        {
            close = true;
        }

        #endregion

        #region TheForm

        public static SplashScreenForm TheForm
        {
            get
            {
                return ms_frmSplash;
            }
        }

        #endregion

        #region closeTimer_Tick()

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            if (close)
            {
                // A Windows Forms timer ticks on the thread that owns the form, so Close runs on
                // the splash thread.
                Close();
            }
            else
            {
                closeTimer.Start();
            }
        }

        #endregion

        #region ShowSplashScreen()

        // A static method to create the thread and launch the thread
        public static void ShowSplashScreen()
        {
            // Make sure it is only launched once.
            if (ms_frmSplash != null)
                return;
            ms_oThread = new Thread(new ThreadStart(ShowForm));
            // As a background thread it does not keep the process alive if the splash is still
            // open when foreground threads finish.
            ms_oThread.IsBackground = true;
            // Windows Forms windows need a single-threaded apartment thread.
            ms_oThread.SetApartmentState(ApartmentState.STA);
            ms_oThread.Start();
        }

        #endregion

        #region SplashScreenForm_Load()

        private void SplashScreenForm_Load(object sender, EventArgs e)
        {
            string version = Application.ProductVersion;
            string[] versions = version.Split('.');

            this.BackgroundImage = Properties.Resources.splashscreen;
            // Replaces the 1024x748 client size set in InitializeComponent, while Paint still
            // draws at fixed coordinates.
            Size = BackgroundImage.Size;

            versionString = string.Format("{0} v{1}.{2}.{3}", Dratavex.Theme.ThemeManager.ProductName, versions[0], versions[1], versions[2]);
            startingString = String.Format("{0} is starting...", Dratavex.Theme.ThemeManager.ProductName);
        }

        #endregion

        #region SplashScreenForm_Paint()

        private void SplashScreenForm_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawString(versionString, versionFont, Brushes.White, new PointF(680, 540));
            e.Graphics.DrawString(startingString, startingFont, Brushes.White, new PointF(850, 722));
        }

        #endregion

        #endregion
    }
}
