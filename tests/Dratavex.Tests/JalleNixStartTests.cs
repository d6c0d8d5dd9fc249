using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Dratavex.Tests
{
    public class JalleNixStartTests
    {
        // The licensing stand-in, started on its own port so a stand-in left running elsewhere is
        // not disturbed; the proxy is pointed at it through its Url, as the setting would.
        static Process StartLicensingServer(int port)
        {
            string exe = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "../../../../../stubs/LicensingServer/bin/Debug/net48/LicensingServer.exe"));
            Process server = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + port)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            Assert.StartsWith("Licensing stand-in listening", server.StandardOutput.ReadLine());
            return server;
        }

        // Closes every message box the form shows while it runs and returns their texts.
        static List<string> AnswerMessageBoxes(Action show)
        {
            List<string> texts = new List<string>();
            using (Timer timer = new Timer())
            {
                timer.Interval = 100;
                timer.Tick += delegate
                {
                    foreach (Form open in new ArrayList(Application.OpenForms))
                    {
                        if (open.GetType().Name == "MessageBoxForm")
                        {
                            texts.Add((string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open));
                            open.Close();
                        }
                    }
                };
                timer.Start();
                show();
            }
            return texts;
        }

        [Fact]
        public void LoginIsRefusedByTheLicensingServerAndStoresNoKey()
        {
            const int port = 8741;
            JalleNix.Properties.Settings.Default["JalleNix_TW_licensing2_Service"] = string.Format("http://127.0.0.1:{0}/Service.asmx", port);
            JalleNix.Properties.Settings.Default.LicenseKey = "";
            JalleNix.Properties.Settings.Default.EmailAddress = "author@example.com";

            Process server = StartLicensingServer(port);
            try
            {
                using (JalleNix.Login login = new JalleNix.Login())
                {
                    List<string> messages = null;
                    login.Shown += delegate
                    {
                        login.Controls.Find("TbPIN", true)[0].Text = "1234";
                        messages = AnswerMessageBoxes(((Button)login.Controls.Find("BtnLogin", true)[0]).PerformClick);
                        login.Close();
                    };

                    DialogResult result = login.ShowDialog();

                    Assert.Equal(new[] { "Invalid e-mail and/ or PIN" }, messages);
                    Assert.NotEqual(DialogResult.OK, result);
                    Assert.Equal("", JalleNix.Properties.Settings.Default.LicenseKey);
                    Assert.Equal("", JalleNix.Properties.Settings.Default.EmailAddress);
                }
            }
            finally
            {
                server.Kill();
            }
        }

        [Fact]
        public void MainWindowBehindTheCheckShowsAnEmptyExplorerAndItsMenus()
        {
            // Created directly, as the program does after a successful login; the getting-started
            // wizard the first start offers is turned off as its "don't show again" box does.
            JalleNix.Properties.Settings.Default.ShowGettingStartedWizard = false;
            // The program opens its log before the main window writes to it.
            Dratavex.Utils.LogFile.CreateLog(Path.Combine(TestPaths.NewTempDirectory(), "ToolLog.txt"));
            // The install beside the program (here the test runner).
            TestPaths.InstallProgram();
            using (JalleNix.MainForm mainForm = new JalleNix.MainForm())
            {
                mainForm.Show();
                Application.DoEvents();
                mainForm.Render();

                Assert.True(mainForm.Visible);
                TreeView explorer = (TreeView)mainForm.Controls.Find("treeViewLJExplorer", true)[0];
                Assert.Equal(0, explorer.Nodes.Count);
                List<string> menus = new List<string>();
                foreach (ToolStripItem item in mainForm.MainMenuStrip.Items)
                {
                    menus.Add(item.Text);
                }
                Assert.Equal(new[] { "File", "Edit", "Create", "Tools", "View", "Licence", "Help" }, menus);
                Assert.Null(JalleNix.MainForm.CurrentJourneyFile);
                // Help > Online Help and Tools > Get Content hand their links to the desktop's opener (here one
                // found first on the PATH that notes them), each a link with its scheme; the program goes on.
                string opener = TestPaths.NewTempDirectory(), opened = Path.Combine(opener, "opened"), path = Environment.GetEnvironmentVariable("PATH");
                File.WriteAllText(Path.Combine(opener, "xdg-open"), "#!/bin/sh\necho \"$1\" >> \"" + opened + "\"\n");
                Process.Start("chmod", "+x \"" + Path.Combine(opener, "xdg-open") + "\"").WaitForExit();
                Environment.SetEnvironmentVariable("PATH", opener + ":" + path);
                foreach (string link in new[] { "onlineHelpToolStripMenuItem", "getContentToolStripMenuItem" })
                {
                    ((ToolStripItem)typeof(JalleNix.MainForm).GetField(link, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mainForm)).PerformClick();
                }
                Environment.SetEnvironmentVariable("PATH", path);
                for (int wait = 0; wait < 100 && (!File.Exists(opened) || File.ReadAllLines(opened).Length < 2); wait++)
                    System.Threading.Thread.Sleep(50);
                Assert.All(File.ReadAllLines(opened), link => Assert.StartsWith("http://", link));
                Assert.True(mainForm.Visible);
                // The program's engine lives until the process ends; here it is released for the tests after this one.
                ((IDisposable)typeof(JalleNix.MainForm).GetField("theEngine", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mainForm)).Dispose();
            }
        }

        [Fact]
        public void JourneyNamedOnTheCommandLineOpensInTheExplorer()
        {
            // A journey as File > New writes it, handed to the main window as Program.Main hands
            // over its first argument.
            string journey = Path.Combine(SceneEditingTests.InstallEnvironmentAndPlayer(), "Trip.journey");
            new Dratavex.IO.LearningJourneyFile(journey, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty, Guid.Empty).Save(journey);
            JalleNix.Properties.Settings.Default.ShowGettingStartedWizard = false;
            using (JalleNix.MainForm mainForm = new JalleNix.MainForm(journey))
            {
                try
                {
                    mainForm.Show();
                    Application.DoEvents();

                    Assert.Equal(journey, JalleNix.MainForm.CurrentJourneyFile?.PathName);
                    Assert.Equal("Trip", ((TreeView)mainForm.Controls.Find("treeViewLJExplorer", true)[0]).Nodes[0].Text);
                }
                finally
                {
                    SceneEditingTests.CloseMainForm(mainForm);
                }
            }
        }
    }
}
