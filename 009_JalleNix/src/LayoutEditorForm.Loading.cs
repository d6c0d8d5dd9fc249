/*
 * Sets up the layout editor when its form loads and fills the editor's control list from a file on
 * disk or from file data already held by the form. OnFormLoad chooses the source from formMode and
 * userControls, then adds the toolbox buttons for that control set. The three Open methods load a
 * layout, HUD or loading-screen file, re-save it if its stored name differs from the expected
 * name, and pass its data to the matching Load method. Each Load method rebuilds the shared
 * controls list and overSizes entries, then clears the selection gizmos, property grid and command
 * history. The lookups below all read that same controls list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dratavex.Engine;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Dratavex.Utils;
using Dratavex.IO;
using Dratavex.Resource;

namespace JalleNix
{
    public partial class LayoutEditorForm : Dratavex.Theme.Form
    {
        //on form load
        #region OnFormLoad
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnFormLoad(Object sender, EventArgs e)
        {
            // The handler is built before any loading so it exists when controls are created from
            // file data further down.
            controlHandler = new LayoutControlHandler(this, userControls);

            // The alpha of 127 makes the fill about half transparent, so the editor contents stay
            // visible under the region being dragged out.
            controlCreationRegionBrush = new SolidBrush(Color.FromArgb(127, 127, 127, 255));

            //selection drag pen
            dragSelectPen.DashStyle = DashStyle.Dot;

            //editor pane
            pictureBoxEditor.MaximumSize = new Size(1024, 768);

            RefreshUndoRedoStatus();

            //add default resize gizmo
            resizeGizmos.Add(new ResizeGizmo());

            // The handler is hooked up before loading, but each Load method resets commandManager
            // once its controls are in place.
            commandManager.OnCommandAdded += new CommandManager.CommandAdded(OnCommandAdded);

            // The Tag identifies the tool that a toolbox button selects, and the Select button
            // gets one here like the generated buttons.
            radioButtonSelect.Tag = ToolboxControlType.Select;

            //open resource or configure ui depending on mode
            if (formMode == FormMode.FileBasedLayout)
            {
                // In file mode the data comes from disk. A failed open cancels the dialog through
                // DialogResult rather than throwing out of the load handler.
                if (userControls == UserControls.Hud)
                {
                    OpenHudFile();
                }
                else if (userControls == UserControls.LoadingScreen)
                {
                    OpenLoadingScreenFile();
                }
                else
                {
                    OpenLayoutFile();
                }
            }
            else if (formMode == FormMode.DataBasedLayout)
            {
                // In data mode the form edits data it was given and reads nothing from disk. A
                // formMode other than these two loads nothing.
                if (userControls == UserControls.Hud)
                {
                    LoadHudData(hudFileData);
                }
                else if (userControls == UserControls.LoadingScreen)
                {
                    LoadLoadingScreenData(loadingScreenFileData);
                }
                else
                {
                    LoadLayoutData(layoutFileData);
                }
            }

            // Only the listed control sets get extra buttons. Any other userControls value leaves
            // the Select tool as the only one.
            if (userControls == UserControls.Standard)
            {
                AddToolboxButton("Image", ToolboxControlType.Image);
                AddToolboxButton("Advanced Image", ToolboxControlType.AdvancedImage);
            }
            else if (userControls == UserControls.FreeformBranch)
            {
                AddToolboxButton("Image", ToolboxControlType.Image);
                AddToolboxButton("Text Box", ToolboxControlType.LocalisedTextBox);
                AddToolboxButton("Button", ToolboxControlType.Button);
            }
            else if (userControls == UserControls.Label)
            {
                AddToolboxButton("Image", ToolboxControlType.Image);
                AddToolboxButton("Label Item", ToolboxControlType.LabelItem);
                AddToolboxButton("Label Slot", ToolboxControlType.LabelSlot);
                AddToolboxButton("Text Box", ToolboxControlType.LocalisedTextBox);
            }
            else if (userControls == UserControls.OptionList)
            {
                AddToolboxButton("Image", ToolboxControlType.Image);
            }
            else if (userControls == UserControls.All)
            {
                AddToolboxButton("Image", ToolboxControlType.Image);
                AddToolboxButton("Label Item", ToolboxControlType.LabelItem);
                AddToolboxButton("Label Slot", ToolboxControlType.LabelSlot);
                AddToolboxButton("Text Box", ToolboxControlType.LocalisedTextBox);
                AddToolboxButton("Button", ToolboxControlType.Button);
                AddToolboxButton("Progress Bar", ToolboxControlType.ProgressBar);
                AddToolboxButton("Advanced Image", ToolboxControlType.AdvancedImage);
            }
            else if (userControls == UserControls.Hud)
            {
                // The HUD set uses HUD-specific types for image, text box and progress bar, but
                // keeps the shared Button type.
                AddToolboxButton("Image", ToolboxControlType.HudImage);
                AddToolboxButton("Text Box", ToolboxControlType.HudTextBox);
                AddToolboxButton("Button", ToolboxControlType.Button);
                AddToolboxButton("Progress Bar", ToolboxControlType.HudProgressBar);
            }
            else if (userControls == UserControls.Custom)
            {
                AddToolboxButton("Image", ToolboxControlType.Image);
                AddToolboxButton("Text Box", ToolboxControlType.LocalisedTextBox);
                AddToolboxButton("Button", ToolboxControlType.Button);
                AddToolboxButton("Progress Bar", ToolboxControlType.ProgressBar);
                AddToolboxButton("Advanced Image", ToolboxControlType.AdvancedImage);
                AddToolboxButton("Text Input", ToolboxControlType.TextInput);
            }
        }
        #endregion

        //creates default loading screen only
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void CreateDefaultLoadingScreen()
        {
            // Builds three controls, appends them to the form's controls list and writes every
            // entry of that list into a new .ls file. Controls already in the list are saved along
            // with them.
            LoadingScreenFile lsFile = new LoadingScreenFile();
            lsFile.Name = "DefaultLoadingScreen";
            // The file always goes to the same path under the application's startup folder, so
            // each call overwrites the previous default file.
            string filename = string.Format("{0}\\authored loading screens\\DefaultLoadingScreen.ls", Application.StartupPath);

            //setup default controls
            Guid backgroundUID = new Guid("517d1b17-86ac-4beb-9492-b64b94e0e599");
            // Fixed Guids give the default controls the same UIDs every time the file is
            // regenerated.
            LayoutBitmapImage background = new LayoutBitmapImage(backgroundUID, "Background Image", true);
            background.X = 0;
            background.Y = 0;
            background.Height = 768;
            // The background is 1024 by 768 at 0,0, so it covers the editor's largest pane size
            // exactly.
            background.Width = 1024;
            background.ImagePathName = System.IO.Path.Combine(Application.StartupPath, "Textures", "Common", "DefaultLoadingScreen", "background.jpg");
            controls.Add((LayoutControl)background);

            Guid progBarId = new Guid("517d1b17-86ac-4beb-9492-b64b94e0e601");
            LayoutBitmapProgressBar prog = new LayoutBitmapProgressBar(progBarId, "Progress Bar", true);
            // X 212 plus width 600 ends at 812, which leaves 1024 - 812 = 212 pixels on the right
            // and centres the bar horizontally.
            prog.X = 212;
            prog.Y = 665;
            prog.Height = 26;
            prog.Width = 600;
            prog.EmptyImagePathName = System.IO.Path.Combine(Environment.CurrentDirectory, "Textures", "Common", "DefaultLoadingScreen", "progbar_filled.jpg");
            prog.FilledImagePathName = System.IO.Path.Combine(Application.StartupPath, "Textures", "Common", "DefaultLoadingScreen", "progbar_empty.jpg");
            controls.Add((LayoutControl)prog);

            LayoutTextBox loadingText = new LayoutTextBox(new Guid("517d1b17-86ac-4beb-9492-b64b94e0e600"), "Loading Text", true, "Loading");
            loadingText.Color = Color.White;
            // The text sits at Y 640 and is 25 high, so it ends at 665, right where the progress
            // bar starts.
            loadingText.X = 212;
            loadingText.Y = 640;
            loadingText.Width = 150;
            loadingText.Height = 25;
            loadingText.DisplayText = "Loading";
            controls.Add((LayoutControl)loadingText);

            // The file's control list is emptied first so it holds only the current controls list,
            // converted to file data in list order.
            lsFile.Data.LayoutControls.Clear();
            foreach (LayoutControl c in controls)
            {
                lsFile.Data.LayoutControls.Add(c.GetFileData());
            }
            lsFile.Save(filename);
        }

        //internal methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OpenLayoutFile()
        {
            LayoutFile layoutFile = null;
            try
            {
                // Everything up to LoadLayoutData runs inside the try, so any failure, including
                // one while building controls, ends in the same error message and Cancel.
                layoutFile = LayoutFile.Load(layoutPathName);
               
                
                    // If the stored name differs from layoutName, the file on disk is renamed and
                    // saved before loading continues. That save stays in place even if a later
                    // step fails.
                    if (layoutFile.Name != layoutName)
                    {
                        layoutFile.Name = layoutName;
                        layoutFile.Save(layoutPathName);
                    }

                    // The interaction type and name are taken from the file before its controls
                    // are built. The file data goes only to LoadLayoutData and is not kept in the
                    // layoutFileData field.
                    currentInteractionType = layoutFile.Data.InteractionType;
                    currentInteractionName = layoutFile.Name;
                    LoadLayoutData(layoutFile.Data);
                
            }
            catch
            {
                string msg = string.Format("Unable to open layout file at {0}.  Is this file missing or corrupt?", layoutPathName);
                MessageBox.Show(msg , "Error opening layout file", MessageBoxButtons.OK);
                // Setting DialogResult on a WinForms form closes it when it is shown as a dialog.
                this.DialogResult = DialogResult.Cancel;
            }
        }

        //internal methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OpenHudFile()
        {
            HUDFile hud = null;

            try
            {
                //create temporary package pair
                ResourcePackagePair pair = MainForm.HUDPackagePair;

                //check for existence of hud resource
                Guid id = pair.LookupUserResourceGuid(hudName + ".hud");

                // The path is rebuilt from hudName under the startup Resources folder. If an
                // exception is thrown before this line, the error message shows whatever
                // hudPathName held before.
                hudPathName = System.IO.Path.Combine(Application.StartupPath, "Resources", hudName + ".hud");

                //attempt to load
                hud = HUDFile.Load(hudPathName);
                
                    // As with layouts, a mismatched stored name is corrected and saved to disk
                    // before the controls are loaded.
                    if (hud.Name != hudName)
                    {
                        //change internal name to match hud name
                        hud.Name = hudName;
                        hud.Save(hudPathName);
                    }

                    currentInteractionName = hud.Name;
                    LoadHudData(hud.Data);
                
            }
            catch
            {
                string msg = string.Format("Unable to open hud file at {0}.  Is this file missing or corrupt?", hudPathName);
                MessageBox.Show(msg, "Error opening hud file", MessageBoxButtons.OK);
                this.DialogResult = DialogResult.Cancel;
            }
        }


        //internal methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OpenLoadingScreenFile()
        {
            LoadingScreenFile lsFile = null;

            try
            {
                // Loads from loadingScreenPathName. Any exception from loading, renaming, saving
                // or building controls leads to the catch below.
                lsFile = LoadingScreenFile.Load(loadingScreenPathName);

                //if loaded name doesn't match what we want it set to, fix and re-save now
                if (lsFile.Name != loadingScreenName)
                {
                    lsFile.Name = loadingScreenName;
                    lsFile.Save(loadingScreenPathName);
                }

                currentInteractionName = lsFile.Name;
                LoadLoadingScreenData(lsFile.Data);                
            }
            catch
            {
                string msg = string.Format("Unable to open loading screen file at {0}.  Is this file missing or corrupt?", loadingScreenPathName);
                MessageBox.Show(msg, "Error opening loading screen file", MessageBoxButtons.OK);
                this.DialogResult = DialogResult.Cancel;
            }
        }

        //internal methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadLayoutData(LayoutFileData layoutFileData)
        {
            // Each control gets an overSizes entry keyed by its UID, starting as Size.Empty. The
            // entries are added here without clearing overSizes first.
            controls.Clear();
            foreach (LayoutControlFileData fd in layoutFileData.LayoutControls)
            {
                LayoutControl c = CreateControlFromFileData(fd);
                controls.Add(c);
                overSizes.Add(c.UID, Size.Empty);
            }
            // The list view and the picture box are refreshed only after all controls exist, so
            // both show the complete set.
            RebuildListViewControls();
            pictureBoxEditor.Invalidate();

            resizeGizmos.Clear();
            propertyGridMain.SelectedObject = null;
            // The history is reset after loading, so building the loaded controls is never offered
            // as an undoable step.
            commandManager.Reset();

        }

        //internal methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadHudData(HUDFileData hudFileData)
        {
            // Works the same way as LoadLayoutData, but takes its controls from HUD file data.
            controls.Clear();
            foreach (LayoutControlFileData fd in hudFileData.LayoutControls)
            {
                LayoutControl c = CreateControlFromFileData(fd);
                controls.Add(c);

                overSizes.Add(c.UID, Size.Empty);
            }
            RebuildListViewControls();
            pictureBoxEditor.Invalidate();
            resizeGizmos.Clear();
            propertyGridMain.SelectedObject = null;
            commandManager.Reset();

        }

        //internal methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LoadLoadingScreenData(LoadingScreenFileData loadingScreenFileData)
        {
            // Works the same way as LoadLayoutData, but takes its controls from loading-screen
            // file data.
            controls.Clear();
            foreach (LayoutControlFileData fd in loadingScreenFileData.LayoutControls)
            {
                LayoutControl c = CreateControlFromFileData(fd);
                controls.Add(c);
                overSizes.Add(c.UID, Size.Empty);
            }
            RebuildListViewControls();
            pictureBoxEditor.Invalidate();
            resizeGizmos.Clear();
            propertyGridMain.SelectedObject = null;
            commandManager.Reset();
        }

        //accessors
        internal LayoutControl SelectedControl
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Returns the first entry in selectedControls when several are selected, and null
                // when nothing is selected.
                if (selectedControls.Count > 0)
                {
                    return selectedControls[0];
                }

                return null;
            }
        }

        internal List<LayoutLabelSlot> LabelSlotControls
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // A new list is built on each call from controls in order, so adding to or
                // removing from the result does not change the editor's controls.
                List<LayoutLabelSlot> labelSlots = new List<LayoutLabelSlot>();
                foreach (LayoutControl c in controls)
                {
                    if (c is LayoutLabelSlot)
                    {
                        labelSlots.Add((LayoutLabelSlot)c);
                    }
                }
                return labelSlots;
            }
        }

        //returns whether a control exists
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal bool ControlExists(Guid uid)
        {
            // A linear scan that returns true at the first control whose UID matches. Call it
            // before GetControl when a UID may be absent.
            foreach (LayoutControl c in controls)
            {
                if (c.UID == uid)
                {
                    return true;
                }
            }

            return false;
        }

        //returns control with the given uid
        //if none could be found it is a programming error
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal LayoutControl GetControl(Guid uid)
        {
            // Returns the first control whose UID matches. When none matches it throws
            // ApplicationException instead of returning null.
            foreach (LayoutControl c in controls)
            {
                if (c.UID == uid)
                {
                    return c;
                }
            }

            throw new ApplicationException("no control exists with that UID");
        }

        //returns the title of the currently active layout file
        public string LayoutName
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Returns the name set for the form. OpenLayoutFile writes this name into the file
                // whenever the two differ.
                return layoutName;
            }
        }

        //returns the filedata of the currently active layout file
        public LayoutFileData LayoutFileData
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Returns the data passed in for data-based editing. Opening a layout from a file
                // does not set this field.
                return layoutFileData;
            }
        }

        //retrieves the instance of this form class
        public static LayoutEditorForm TheLayoutEditorForm
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Returns the static field as it stands, which may be null until it is assigned.
                return theLayoutEditorForm;
            }
        }

        //records or reports mouse mode
        public MouseMode CurrentMouseMode
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // A plain field wrapper. The setter neither validates the value nor triggers a
                // redraw.
                return mouseMode;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                mouseMode = value;
            }
        }
    }
}
