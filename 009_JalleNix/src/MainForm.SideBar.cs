/*
 * Sidebar and link handling for the main form. The static constructor fixes the form's shared
 * constants. The purchase handler checks the licence through the licensing service before opening
 * the purchase page, and links in the embedded browser are captured so that new-window requests
 * for http or https open in an external process. The recent-journeys list is rebuilt from saved
 * settings plus the ExampleJourneys folder and sorted by last access, and a file-system watcher on
 * that folder rebuilds it when a file is created. Opening a journey, editing a scene and
 * publishing a scene each temporarily disable the buttons involved, and ShowSideBarPanel moves the
 * splitter between the two sidebar panels.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Asset;
using Dratavex.IO;
using Dratavex.Theme;
using Dratavex.Error;
using JalleNix.Helpers;
using JalleNix.Properties;
using Dratavex.Utils;
using System.Reflection.Emit;
using Dratavex.Engine;
using System.IO;
using Dratavex.Maths;
using Dratavex.Resource;
using System.Drawing;
using System.Web;
using System.Diagnostics;
using System.ComponentModel;
using JalleNix.TW_licensing2;
using System.Text;

namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Runs once before the form type is first used, so every instance shares these asset
        /// names, world bounds, key bindings and the single error report form. Space is bound to
        /// both pan and the first zoom key, and ControlKey to both rotate and the second zoom key.
        /// </summary>
        static MainForm()
        {
            playerStartPointEntityName = "PlayerStartPoint";
            playerStartPointAssetName = "AuthoringTool/StartPoint";
            markerAssetName = "AuthoringTool/Marker";
            cameraAssetName = "AuthoringTool/Camera";
            splineAssetName = "AuthoringTool/StoneBlock";
            triggerVolumeCubeAssetName = "AuthoringTool/Cube";
            triggerVolumeCylinderAssetName = "AuthoringTool/Cylinder";
            minimumIntersectRayY = 0.005f;
            minimumWorldPosition = -256000f;
            maximumWorldPosition = 256000f;
            mruSize = 6;
            lmbZoomMultiplier = 2;
            panKey = System.Windows.Forms.Keys.Space;
            zoomKey1 = System.Windows.Forms.Keys.Space;
            zoomKey2 = System.Windows.Forms.Keys.ControlKey;
            rotateKey = System.Windows.Forms.Keys.ControlKey;
            cameraSpeedMultiplyFactor = 0.0005f;
            zoomDistanceFactor = 4f;
            errorReport = ReportFactory.CreateReportForm();
        }

        /// <summary>
        /// Checks the licence online; offers manual authorisation or opens the purchase page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPurchaseClick(object sender, EventArgs e)
        {
            System.Text.StringBuilder sb;
            TW_licensing2.LoginReq req;
            string MAC1;
            string MAC2;
            TW_licensing2.LoginResp resp;
            TW_licensing2.Service service;

            service = new TW_licensing2.Service();
            // The MAC addresses are read from the network interfaces and passed by ref through
            // Key.MACValidate, which may rewrite them before they go into the request.
            NetworkInterfaces.FindNetworkInterfaces();
            MAC1 = NetworkInterfaces.MAC1;
            MAC2 = NetworkInterfaces.MAC2;
            Key.MACValidate(ref MAC1);
            Key.MACValidate(ref MAC2);

            req = new LoginReq();
            req.Email = Settings.Default.EmailAddress;
            req.PIN = Login.GetPin();
            req.MAC1 = MAC1;
            req.MAC2 = MAC2;
            req.SKU = "PRODUCT_SKU_PLACEHOLDER";
            resp = new LoginResp();

            // The result is preset to Error so that a swallowed exception from Login leads to the
            // manual authorisation path rather than the purchase page.
            resp.result = TW_licensing2.TW_Result.Error;
            try
            {
                resp = service.Login(req);
            }
            catch (Exception)
            {
            }
            // Any non-Ok result, including a failed call, shows the manual authorisation dialog in
            // purchase-features mode. The method then returns without opening the purchase page,
            // whatever the dialog result.
            if (resp.result != TW_licensing2.TW_Result.Ok)
            {
                // Try a Manual Reset
                using (ManualAuthorisation dialog = new ManualAuthorisation())
                {
                    dialog.SetToPurchaseFeaturesMode();

                    if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        System.Windows.Forms.MessageBox.Show("Manual Authorisation was successful, any newly purchased features are now enabled");
                    }
                }
                return;
            }

            // Only a successful login reaches here. The saved email, when present, is appended as
            // the lk query value, and the whole address is HTML-encoded and handed to the shell to
            // open.
            sb = new StringBuilder();
            sb.Append("http://vendor.example/purchase");
            if (!string.IsNullOrEmpty(Settings.Default.EmailAddress))
            {
                sb.Append("?lk=");
                sb.Append(Settings.Default.EmailAddress);
            }
            string url = HttpUtility.HtmlEncode(sb.ToString());

            Process.Start(url);
        }
        /// <summary>
        /// Opens the content site
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void getContentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLink("http://www.vendor.example/?page_id=7");
        }

        private void webBrowserMain_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Each link on the loaded page gets an onclick handler. The stored URL is cleared so
            // that a click from a previous page cannot be reused by webBrowserMain_NewWindow.
            HtmlElementCollection elements = webBrowserMain.Document.Links;
            foreach (HtmlElement element in elements)
            {
                element.AttachEventHandler("onclick", LinkClicked);
            }
            clickedURL = "";
        }

        private void LinkClicked(object sender, EventArgs e)
        {
            // The clicked link is taken to be the document's active element, and its href is kept
            // in clickedURL for webBrowserMain_NewWindow to read.
            System.Windows.Forms.HtmlElement element = (System.Windows.Forms.HtmlElement)webBrowserMain.Document.ActiveElement;
            clickedURL = element.GetAttribute("href");
        }

        private void webBrowserMain_NewWindow(object sender, CancelEventArgs e)
        {
            WebBrowser wb = sender as WebBrowser;
            Uri linkUri;
            // The new window is replaced by an external process only when the last recorded href
            // parses as an absolute http or https URI. For anything else, including an empty
            // clickedURL, e.Cancel stays false and the browser control handles the request itself.
            if (wb != null && Uri.IsWellFormedUriString(clickedURL, UriKind.Absolute)
                && Uri.TryCreate(clickedURL, UriKind.Absolute, out linkUri)
                && (linkUri.Scheme == Uri.UriSchemeHttp || linkUri.Scheme == Uri.UriSchemeHttps))
            {
                var proc = new Process { StartInfo = { FileName = linkUri.AbsoluteUri } };
                proc.Start();
                e.Cancel = true;
            }
        }

        #region Explorer Event Handling
        private void treeViewLJExplorer_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking empty space creates a scene and a scene node opens it for editing. A
            // journey-file node creates a scene only when it has no child nodes yet, and any other
            // node is ignored.
            TreeNode node = treeViewLJExplorer.GetNodeAt(e.X, e.Y);
            if (node == null)
            {
                CreateNewScene();
                return;
            }

            SceneInfo sceneInfo = node.Tag as SceneInfo;
            if (sceneInfo != null)
            {
                EditScene(sceneInfo);
                return;
            }

            if (node.Tag is LearningJourneyFile)
            {
                if (node.Nodes.Count == 0)
                {
                    CreateNewScene();
                }
            }
        }
        #endregion
        #region Sidebar panel control

        /// <summary>
        /// Sets the main sidebar's panel visibility, with optional animation
        /// Brings up the recent journeys list or the explorer depending on the
        /// option provided.
        /// </summary>
        /// <param name="panel">Panel to display, or <see cref="SideBarPanel.None"/> if both
        /// panels should be hidden</param>
        /// <param name="animate">Optionality to animate the change; should be enabled if desired
        /// only if this change was not triggered externally</param>
        private void ShowSideBarPanel(SideBarPanel panel, bool animate)
        {
            int targetSplitterPos;
            // RecentList puts the splitter at 0, None (the default branch) at the full split
            // height, and Explorer at the saved height when that is at least
            // MinSideBarSplitterDistance, capped to the current height, otherwise at half the
            // height. For example, in a 400-pixel split a saved 500 gives 400, and a saved value
            // below the minimum gives 200.
            switch (panel)
            {
                case SideBarPanel.RecentList:
                    targetSplitterPos = 0;
                    break;
                case SideBarPanel.Explorer:
                    if (Settings.Default != null && Settings.Default.SidebarSplitterHeight >= MinSideBarSplitterDistance)
                        targetSplitterPos = Math.Min(Settings.Default.SidebarSplitterHeight, sideBarSplit.Height);
                    else
                        targetSplitterPos = sideBarSplit.Height / 2;
                    break;
                default:
                    targetSplitterPos = sideBarSplit.Height;
                    break;
            }

            // See if we need to animate the change
            if (animate)
            {
                // calculate target for the right speed of change
                int currentPos = sideBarSplit.SplitterDistance;
                // The step grows by 3 each frame, so the splitter accelerates: moving from 0
                // towards 40 it is drawn at 0, 6, 15 and 27, the next value 42 overshoots and the
                // loop ends. The final assignment after the loop then lands exactly on the target,
                // and moving upwards uses -3 the same way.
                int speed = 3;
                if (currentPos > targetSplitterPos)
                    speed = -3;

                int curCount = speed;
                int alphacount = currentPos;

                while (!((curCount < 0 && alphacount < targetSplitterPos) ||
                    (curCount > 0 && alphacount > targetSplitterPos)))
                {
                    sideBarSplit.SplitterDistance = alphacount;
                    sideBarSplit.Refresh();

                    curCount += speed;
                    alphacount = alphacount + curCount;
                }
            }
            // Set the new resting position; this erases animation history
            sideBarSplit.SplitterDistance = targetSplitterPos;
        }
        #endregion

        /// <summary>
        /// Compares right against left, so sorting puts the most recently accessed file first.
        /// </summary>
        private static int CompareTwoFilesLastAccess(string left, string right)
        {
            return File.GetLastAccessTime(right).CompareTo(File.GetLastAccessTime(left));
        }

        #region Recent Journey Listing
        /// <summary>
        /// Updats the list of Recent Journeys
        /// </summary>
        private void UpdateRecentListView()
        {
            // A saved entry is kept only if it has the .journey extension, is not already listed
            // under a case-insensitive comparison, and still exists on disk. A null settings list
            // is caught and logged, leaving no saved items.
            List<string> lastOpenedItems = new List<string>();
            try
            {
                foreach (var item in Settings.Default.LastOpenedJourneysList)
                {
                    if (Path.GetExtension(item).Equals(".journey", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (lastOpenedItems.Find(delegate(string left) { return String.Equals(left, item, StringComparison.OrdinalIgnoreCase); }) == null
                            && File.Exists(item))
                            lastOpenedItems.Add(item);
                    }
                }
            }
            catch (NullReferenceException )
            {
                LogFile.Add("Unable to read recent settings file");
            }

            // Example journeys are added after the saved ones, with the same extension and
            // duplicate checks but no existence check, since they come from the directory listing.
            // An IOException, such as a missing folder, is only logged, so the saved journeys
            // still show.
            string directory = Path.Combine(Application.StartupPath, "ExampleJourneys");
            try
            {
                string[] f = Directory.GetFiles(directory);
                foreach (var item in f)
                {
                    if (Path.GetExtension(item).Equals(".journey", StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (lastOpenedItems.Find(delegate(string left) { return String.Equals(left, item, StringComparison.OrdinalIgnoreCase); }) == null)
                            lastOpenedItems.Add(item);
                    }
                }
            }
            catch (IOException)
            {
                LogFile.Add("Unable to access example journeys location");
            }

            // Both sources are sorted together by last access time. Each item shows the file name
            // without its extension, while Tag and the tooltip keep the full path that
            // LoadRecentJourneyItem later opens.
            lastOpenedItems.Sort(MainForm.CompareTwoFilesLastAccess);
            listViewRecentJourneys.BeginUpdate();
            listViewRecentJourneys.Items.Clear();
            for (int i = 0; i < lastOpenedItems.Count; i++)
            {
                string curItem = lastOpenedItems[i];
                string journeyTitle = Path.GetFileNameWithoutExtension(curItem);
                ListViewItem p = listViewRecentJourneys.Items.Add(journeyTitle);
                p.Tag = curItem;
                p.ToolTipText = curItem;
            }
            // The column is first sized to its content, then widened to the list width less one
            // small icon and a vertical scroll bar if that is larger. For example, content 120,
            // list 300, icon 16 and scroll bar 17 give max(120, 267) = 267.
            listViewRecentJourneys.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
            var width = listViewRecentJourneys.Columns[0].Width;
            var parentWidth = listViewRecentJourneys.Width;
            var iconWidth = SystemInformation.SmallIconSize.Width;
            var scrollBarWidth = SystemInformation.VerticalScrollBarWidth;

            listViewRecentJourneys.Columns[0].Width = Math.Max(width, parentWidth - iconWidth - scrollBarWidth);
            listViewRecentJourneys.EndUpdate();

            //Point the FileSystemWatcher at the ExampleJourneys folder. When a change is detected, the recent list is updated.
            if (Directory.Exists(directory))
                ExampleJourneyWatch.Path = directory;
        }
        #endregion

        #region File System watcher for journeys folder
        /// <summary>
        /// A file created in the watched folder rebuilds the whole list, re-reading both the
        /// settings and the folder.
        /// </summary>
        private void ExampleJourneyWatch_Created(object sender, FileSystemEventArgs e)
        {
            UpdateRecentListView();
        }
        #endregion
        #region Load Learning Journey
        /// <summary>
        /// Recent Journey listview handling - load the newly selected item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewRecentJourneys_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double-clicking and the open button share LoadRecentJourneyItem, so both load the
            // current selection rather than the item under the pointer.
            LoadRecentJourneyItem();
        }
        #endregion
        #region Load Recent Journeys
        /// <summary>
        /// Button to open recent journey gets pulled from the recent list
        /// </summary>
        void btnOpenSelected_Click(object sender, EventArgs e)
        {
            LoadRecentJourneyItem();
        }

        private void LoadRecentJourneyItem()
        {
            // Only the first selected item is loaded, and with nothing selected the method does
            // nothing. The open button stays wrapped in AutoDisableUI for the whole load, and a
            // refused dirty-file check returns before anything is loaded.
            if (listViewRecentJourneys.SelectedItems.Count > 0)
            {
                ListViewItem lastClicked = listViewRecentJourneys.SelectedItems[0];
                using (AutoDisableUI dsui = new AutoDisableUI(btnOpenSelected))
                {
                    if (!CheckDirtyFilesAndContinue())
                        return;

                    try
                    {
                        if (lastClicked != null)
                        {
                            // Tag holds the full path stored by UpdateRecentListView. When the
                            // load leaves currentJourneyFile set and the splitter sits below
                            // MinSideBarSplitterDistance, the explorer panel is animated open.
                            LoadJourney(lastClicked.Tag.ToString());
                            if (currentJourneyFile != null)
                            {
                                if (sideBarSplit.SplitterDistance < MainForm.MinSideBarSplitterDistance)
                                {
                                    ShowSideBarPanel(SideBarPanel.Explorer, true);
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any exception from loading, of any type, ends here with the same logged
                        // message and message box.
                        string message = String.Format("Unable to open selected journey file.  Is this file missing or corrupt?");
                        LogFile.Add(message);
                        System.Windows.Forms.MessageBox.Show(message);
                    }
                }
            }
        }
        #endregion
        #region Button handling - side bar
        /// <summary>
        /// The sidebar create and open buttons forward their own sender and arguments to the
        /// journey command handlers.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            OnNewLearningJourney(sender, e);
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            OnOpenLearningJourney(sender, e);
        }
        #endregion
        #region Button handling - explorer
        private void buttonNewScene_Click(object sender, EventArgs e)
        {
            CreateNewScene();
        }

        /// <summary>
        /// Editing needs a selected node whose Tag is a SceneInfo, and the dirty-file check must
        /// pass. Both the edit and publish buttons are disabled while EditScene runs.
        /// </summary>
        private void btnEditScene_Click(object sender, EventArgs e)
        {
            TreeNode node = (TreeNode)treeViewLJExplorer.SelectedNode;
            if (node == null)
                return;
            SceneInfo sceneInfo = node.Tag as SceneInfo;
            if (sceneInfo == null)
                return;
            if (!CheckDirtyFilesAndContinue())
                return;

            using (AutoDisableUI dsui = new AutoDisableUI(btnEditScene))
            using (AutoDisableUI dsui2 = new AutoDisableUI(btnPublishScene))
            {
                EditScene(sceneInfo);
            }
        }

        private void btnPublishScene_Click(object sender, EventArgs e)
        {
            // Publishing only requires some node to be selected, of any kind. PublishScene
            // receives no node, and both scene buttons are disabled while it runs.
            TreeNode node = (TreeNode) treeViewLJExplorer.SelectedNode;
            if (node == null)
                return;

            using (AutoDisableUI dsui = new AutoDisableUI(btnEditScene))
            using (AutoDisableUI dsui2 = new AutoDisableUI(btnPublishScene))
            {
                PublishScene();
            }
        }
        #endregion
    }
}
