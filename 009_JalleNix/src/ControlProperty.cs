/*
 * Binds a node to one named control inside a HUD, holding the HUD name, control name, control
 * type, a font and a list of allowed control kinds. Edit opens a modal ControlPropertyForm on this
 * same instance. UpdateFont and RemoveDeadReferences act only while MainForm.CurrentSceneFile is
 * non-null. Each of them calls LoadHUDFile, which resolves a resource guid from hudName, extracts
 * the .hud file into the Resources folder under the startup path and loads it, then scans the
 * HUD's layout controls for controlName. ToString shows the control name, so an unbound property
 * displays "{None}".
 */
using System;
using System.Collections.Generic;
using Dratavex.IO;
using System.Windows.Forms;

namespace JalleNix
{
    [Serializable]
    public class ControlProperty : NodeProperty
    {
        /// <summary>
        /// Kinds of control a caller can restrict the property to; this class only stores the list
        /// and never checks values against it.
        /// </summary>
        public enum AllowedType
        {
            Image,
            Button,
            MandatoryButton,
            TextBox,
            ProgressBar
        }

        /// <summary>
        /// The base receives "Control" as its type label; control name and type both start at the
        /// "{None}" placeholder, the same value RemoveDeadReferences falls back to.
        /// </summary>
        public ControlProperty(string hudName, string name, List<AllowedType> allowedTypes) : base(name, "Control", false)
        {
            HudName = hudName;
            this.controlName = "{None}";
            this.ControlType = "{None}";

            // The caller's list is stored by reference, so later changes the caller makes to it
            // are seen here.
            this.allowedTypes = allowedTypes;
        }

        private string hudName;
        private string controlName;
        private string controlType;
        /// <summary>
        /// Stays null until UpdateFont finds a textbox whose name matches controlName.
        /// </summary>
        private DratavexFont usedFont;

        private List<AllowedType> allowedTypes;

        public string ControlName
        {
            get { return controlName; }
            set { controlName = value; }
        }

        public string HudName
        {
            get { return hudName; }
            set { hudName = value; }
        }

        public string ControlType
        {
            get { return controlType; }
            set { controlType = value; }
        }

        public DratavexFont UsedFont
        {
            get { return usedFont; }
            set { usedFont = value; }
        }

        public List<AllowedType> AllowedTypes
        {
            get { return allowedTypes; }
            set { allowedTypes = value; }
        }

        public override DialogResult Edit()
        {
            using (ControlPropertyForm form = new ControlPropertyForm(this))
            {
                // The form is disposed by the using block once the dialog closes, and its result
                // is handed back to the caller.
                return form.ShowDialog();
            }
        }

        /// <summary>
        /// This function will update the font if a TextBox is selected.
        /// </summary>
        public void UpdateFont()
        {
            // if a scene is loaded, see if the hud has a textbox
            if (MainForm.CurrentSceneFile != null)
            {
                // The HUD is extracted to disk and reloaded on every call.
                HUDFile file = LoadHUDFile();
                foreach (LayoutControlFileData control in file.Data.LayoutControls)
                {
                    // hud textboxes carry their own font; skip anything else that isn't a textbox
                    if (!(control is LayoutTextBoxFileData))
                    {
                        // Controls that are not LayoutTextBoxFileData are tried as
                        // LayoutHudTextBoxFileData; for any other kind the as-cast gives null and
                        // continue passes over them. The first name match wins, and if nothing
                        // matches, usedFont keeps its previous value.
                        LayoutHudTextBoxFileData hudTextBoxControl = control as LayoutHudTextBoxFileData;
                        if (hudTextBoxControl != null && control.Name == controlName)
                        {
                            this.usedFont = hudTextBoxControl.Font;
                            break;
                        }
                        continue;
                    }
                    // The cast cannot fail because the type test above has already let only
                    // LayoutTextBoxFileData through.
                    LayoutTextBoxFileData textBoxControl = (LayoutTextBoxFileData)control;

                    // if they've selected this control, get the font
                    if (control.Name == controlName)
                    {
                        this.usedFont = textBoxControl.Font;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// If the HUD no longer contains a control named controlName, the binding is reset to
        /// "{None}"; with no scene loaded nothing changes.
        /// </summary>
        public override void RemoveDeadReferences()
        {
            if (MainForm.CurrentSceneFile != null)
            {
                HUDFile file = LoadHUDFile();
                bool found = false;

                foreach (LayoutControlFileData control in file.Data.LayoutControls)
                {
                    if (control.Name == controlName)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    controlName = "{None}";
                }
            }
        }

        private HUDFile LoadHUDFile()
        {
            Guid guid;
            // Three cases: "DefaultHUD" is looked up as a system resource, null falls back to the
            // guid expected for the current journey and scene, and any other name is looked up as
            // a user resource with ".hud" appended.
            if (hudName == "DefaultHUD")
            {
                guid = MainForm.HUDPackagePair.LookupSystemResourceGuid("DefaultHUD.hud");
            }
            else if (hudName == null)
            {
                // if they haven't actually selected a HUD, then find what one we would expect them to have selected
                guid = ThemeGuidController.GetSafeHUDGuid(MainForm.CurrentJourneyFile, MainForm.CurrentSceneFile);
            }
            else
            {
                guid = MainForm.HUDPackagePair.LookupUserResourceGuid(hudName + ".hud");
            }
            string hudResourceDirectory = System.IO.Path.Combine(Application.StartupPath, "Resources") + System.IO.Path.DirectorySeparatorChar;
            // The file is named after the guid, e.g. <startup path>/Resources/<guid>.hud, and it
            // is written by ExtractResource and then read back by HUDFile.Load.
            string hudFileName = string.Format("{0}{1}.hud", hudResourceDirectory, guid.ToString());

            MainForm.HUDPackagePair.ExtractResource(guid, hudFileName, true);

            HUDFile loadHUDFileResult = HUDFile.Load(hudFileName);

            return loadHUDFileResult;
        }

        public override string ToString()
        {
            return controlName;
        }
    }
}
