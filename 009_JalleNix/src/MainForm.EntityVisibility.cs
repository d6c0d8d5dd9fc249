/*
 * Handles the main form's menu and context-menu commands for script editing, scene dependencies,
 * entity visibility, help and scene creation. Most handlers read the currently open scene (and its
 * journey) from shared form state and do nothing if no scene is loaded. Visibility commands end in
 * one setter per entity kind. Each setter walks one of the scene's data tables, uses every key to
 * look up the live entity in EntityContainer, and sets that entity's Render flag. The show-all and
 * hide-all commands call all seven setters in turn, so one click covers every kind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Dratavex.Maths;
using Dratavex.Theme;
using Dratavex.IO;
using Dratavex.Engine;

namespace JalleNix
{
    public partial class MainForm : Dratavex.Theme.Form
    {
        /// <summary>
        /// Edits the hand-coded script of the open scene and saves it only when the dialog is
        /// confirmed. With no scene loaded it does nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
	private void OnCScriptEditor(object sender, EventArgs e)
        {
            if (currentSceneFile != null)
            {
                // The path is built as StartupPath\CScripts\<journey name>\<scene
                // name>HandCoded.cscript. With a startup path of C:\App, journey J1 and scene S1,
                // that gives C:\App\CScripts\J1\S1HandCoded.cscript.
                string cscriptFile = Path.Combine(Application.StartupPath, "CScripts",
                    currentJourneyFile.Name, currentSceneFile.Name + "HandCoded.cscript");

                using (CScriptEditorForm cscriptForm = new CScriptEditorForm(cscriptFile))
                {
                    // Any result other than OK, such as Cancel or closing the window, leaves the
                    // file on disk and the scene's dirty state unchanged.
                    if (cscriptForm.ShowDialog() == DialogResult.OK)
                    {
                        // WriteAllText replaces the whole file. The scene is marked dirty only
                        // after the write returns, so a failed write never flags the scene. The
                        // folder is made first, as the publisher does: an unpublished journey has none.
                        Directory.CreateDirectory(Path.GetDirectoryName(cscriptFile));
                        // The new script is read from the form inside the using block, while the
                        // dialog object has not yet been disposed.
                        File.WriteAllText(cscriptFile, cscriptForm.GetNewScript());
                        MarkCurrentSceneDirty(true);
                    }
                }
            }
        }
        /// <summary>
        /// Shows the dependency dialog modally for the current scene. The dialog's result is not
        /// read, and the form is disposed when the using block ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnUserDependencies(object sender, EventArgs e)
        {
            using (UserDependenciesForm udForm =
                new UserDependenciesForm(currentSceneFile))
            {
                udForm.ShowDialog();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnEntityDisplayOptions(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets Render to true on every entity of all seven kinds. Each setter returns at once when
        /// no scene is open, so with no scene this handler changes nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowAllEntities(object sender, EventArgs e)
        { 
            SetCharactersRendered(true);
            SetObjectsRendered(true);
            SetBillboardsRendered(true);
            SetMarkersRendered(true);
            SetCamerasRendered(true);
            SetPathsRendered(true);
            SetTriggerVolumesRendered(true);
        }

        /// <summary>
        /// Mirror of the show-all handler with Render set to false. The kinds are visited in the
        /// same order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHideAllEntities(object sender, EventArgs e)
        {
            SetCharactersRendered(false);
            SetObjectsRendered(false);
            SetBillboardsRendered(false);
            SetMarkersRendered(false);
            SetCamerasRendered(false);
            SetPathsRendered(false);
            SetTriggerVolumesRendered(false);
        }
        
        /// <summary>
        /// Each single-kind show handler forwards to one setter with true. The UI stays free of
        /// loop logic, and the setters stay the one place where lookup rules live.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowAllCharacters(object sender, EventArgs e)
        {
            SetCharactersRendered(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowAllObjects(object sender, EventArgs e)
        {
            SetObjectsRendered(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowAllBillboards(object sender, EventArgs e)
        {
            SetBillboardsRendered(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowAllMarkers(object sender, EventArgs e)
        {
            SetMarkersRendered(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowAllCameras(object sender, EventArgs e)
        {
            SetCamerasRendered(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowAllPaths(object sender, EventArgs e)
        {
            SetPathsRendered(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnShowAllTriggerVolumes(object sender, EventArgs e)
        {
            SetTriggerVolumesRendered(true);
        }
        /// <summary>
        /// Each single-kind hide handler forwards to the matching setter with false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHideAllCharacters(object sender, EventArgs e)
        {
            SetCharactersRendered(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHideAllObjects(object sender, EventArgs e)
        {
            SetObjectsRendered(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHideAllBillboards(object sender, EventArgs e)
        {
            SetBillboardsRendered(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHideAllMarkers(object sender, EventArgs e)
        {
            SetMarkersRendered(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHideAllCameras(object sender, EventArgs e)
        {
            SetCamerasRendered(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHideAllPaths(object sender, EventArgs e)
        {
            SetPathsRendered(false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnHideAllTriggerVolumes(object sender, EventArgs e)
        {
            SetTriggerVolumesRendered(false);
        }
        /// <summary>
        /// The loops use the keys of the scene's data dictionaries as entity ids in
        /// EntityContainer. A scene with two NPC entries and one Selrovel entry gets three Render
        /// assignments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCharactersRendered(bool render)
        {
            if (currentSceneFile == null)
            {
                return;
            }

            // A scene's characters come from two tables, NPCData and SelrovelCharacterData, and
            // both must be toggled for the characters menu items to cover every character.
            foreach (KeyValuePair<string, NPCData> kvp in currentSceneFile.NPCData)
            {
                // The explicit cast throws InvalidCastException if the stored entity is not a
                // RenderableEntity, and that stops the loop partway.
                RenderableEntity renderableEntity = (RenderableEntity)EntityContainer.GetEntity(kvp.Key);
                renderableEntity.Render = render;
            }

            foreach (KeyValuePair<string, SelrovelCharacterData> kvp in currentSceneFile.SelrovelCharacterData)
            {
                RenderableEntity renderableEntity = (RenderableEntity)EntityContainer.GetEntityAllowUnload(kvp.Key);
                renderableEntity.Render = render;
            }
        }

        /// <summary>
        /// Toggles every entity listed in the scene's ObjectData table. An empty table leaves all
        /// objects as they are.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetObjectsRendered(bool render)
        {
            if (currentSceneFile == null)
            {
                return;
            }

            foreach (KeyValuePair<string, ObjectData> kvp in currentSceneFile.ObjectData)
            {
                RenderableEntity renderableEntity = (RenderableEntity)EntityContainer.GetEntity(kvp.Key);
                renderableEntity.Render = render;
            }
        }

        /// <summary>
        /// Toggles every entity listed in the scene's BillboardData table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetBillboardsRendered(bool render)
        {
            if (currentSceneFile == null)
            {
                return;
            }

            foreach (KeyValuePair<string, BillboardData> kvp in currentSceneFile.BillboardData)
            {
                RenderableEntity renderableEntity = (RenderableEntity)EntityContainer.GetEntity(kvp.Key);
                renderableEntity.Render = render;
            }
        }

        /// <summary>
        /// Toggles every entity listed in the scene's MarkerData table.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetMarkersRendered(bool render)
        {
            if (currentSceneFile == null)
            {
                return;
            }

            foreach (KeyValuePair<string, MarkerData> kvp in currentSceneFile.MarkerData)
            {
                RenderableEntity renderableEntity = (RenderableEntity)EntityContainer.GetEntity(kvp.Key);
                renderableEntity.Render = render;
            }
        }

        /// <summary>
        /// Toggles the scene's cameras except the one keyed "User".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCamerasRendered(bool render)
        {
            if(currentSceneFile == null)
            {
                return;
            }

            foreach(KeyValuePair<string, CameraData> kvp in currentSceneFile.CameraData)
            {
                // The "User" camera is skipped, so it keeps its current Render state through
                // show-all and hide-all. With cameras "User" and "Cam1", only Cam1 changes.
                if (kvp.Key != "User")
                {
                    // Cameras, Selrovel characters and trigger volumes are fetched with
                    // GetEntityAllowUnload, while the other kinds use GetEntity. Keep this split
                    // when adding or copying one of these loops.
                    RenderableEntity renderableEntity = (RenderableEntity)EntityContainer.GetEntityAllowUnload(kvp.Key);
                    renderableEntity.Render = render;
                }
            }
        }

        /// <summary>
        /// Paths are the scene's SplineData entries. Each key names the path entity whose Render
        /// flag is set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetPathsRendered(bool render)
        {
            if (currentSceneFile == null)
            {
                return;
            }

            foreach (KeyValuePair<string, SplineData> kvp in currentSceneFile.SplineData)
            {
                RenderableEntity renderableEntity = (RenderableEntity)EntityContainer.GetEntity(kvp.Key);
                renderableEntity.Render = render;
            }
        }

        /// <summary>
        /// Toggles every entity listed in the scene's TriggerVolumeData table, fetched the same way
        /// as cameras.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetTriggerVolumesRendered(bool render)
        {
            if (currentSceneFile == null)
            {
                return;
            }

            foreach (KeyValuePair<string, TriggerVolumeData> kvp in currentSceneFile.TriggerVolumeData)
            {
                RenderableEntity renderableEntity = (RenderableEntity)EntityContainer.GetEntityAllowUnload(kvp.Key);
                renderableEntity.Render = render;
            }
        }
        
        /// <summary>
        /// Shows the about dialog modally and disposes it when it closes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void aboutJalleNixToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (AboutForm about = new AboutForm())
            {
                about.ShowDialog();
            }
        }

        /// <summary>
        /// Shows the license dialog modally. The local is named about, but it holds the license
        /// form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLicenseInformation(object sender, EventArgs e)
        {
            using (TWLicenseForm about = new TWLicenseForm())
            {
                about.ShowDialog();
            }
        }

        /// <summary>
        /// Opens the help address kept in helpURL through OpenLink, which picks how to launch it on
        /// this platform.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onlineHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenLink(helpURL);
        }

        /// <summary>
        /// Opens a link in the user's default browser. Process.Start hands it to the shell; Mono's
        /// shell execution never starts an opener (it throws that the file cannot be found), so on
        /// Unix the link goes to the desktop's opener, xdg-open.
        /// </summary>
        private static void OpenLink(string url)
        {
            // On Unix the process started is xdg-open with the address as its argument. Elsewhere
            // the address itself is the start target and the shell picks the handler.
            Process.Start(Environment.OSVersion.Platform == PlatformID.Unix ? new ProcessStartInfo("xdg-open", url) : new ProcessStartInfo(url));
        }

        /// <summary>
        /// Menu entry that only forwards to ShowGettingStartedWizard.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void getingStartedWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowGettingStartedWizard();
        }

        /// <summary>
        /// Runs before the explorer tree's context menu opens.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnJourneyContextOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            System.Windows.Forms.TreeNode selectedNode = treeViewLJExplorer.SelectedNode;
            // With no selected node the menu is cancelled, so none of its items can run without a
            // selection. With a selection, e.Cancel is left as it came in.
            if (selectedNode == null)
            {
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Context-menu entry that forwards to CreateNewScene. This handler passes no argument
        /// about which tree node was selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAddNewSceneToJourney(object sender, EventArgs e)
        {
            CreateNewScene();
        }
    }
}
