/*
 * Exposes a LayoutHudImage's background image, stretch flag and interaction-hiding flag to a
 * property grid. Getters read the control directly. Each setter instead builds a
 * SetObjectPropertyCommand that names the control property and runs it through the editor form's
 * DoCommand, so no grid edit assigns the control itself.
 */
using System.Drawing.Design;

namespace JalleNix
{
    internal class LayoutHudImagePropertyData : NonMandatoryControlData
    {
        private LayoutHudImage control;

        public LayoutHudImagePropertyData(LayoutHudImage control)
            : base(control)
        {
            this.control = control;
        }

        #region Public Properties
        //----------------------------------------------------------------
        // Public Properties
        //----------------------------------------------------------------

        [System.ComponentModel.Editor(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
        [System.ComponentModel.Category("Appearance")]
        public string BackgroundImage
        {
            get
            {
                return control.ImagePathName;
            }
            // The target property is passed by name as a string, so renaming ImagePathName on
            // LayoutHudImage would not be caught by the compiler.
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudImage), "ImagePathName", value));
            }
        }

        [System.ComponentModel.Category("Appearance")]
        public bool StretchToFit
        {
            get
            {
                return control.StretchToFit;
            }
            // Like the other setters, this passes the new value and the property name
            // "StretchToFit" to the command rather than setting control.StretchToFit here.
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudImage), "StretchToFit", value));
            }
        }
        #endregion

        /// <summary>
        /// Though outside the Public Properties region, this is public and shows in the grid under
        /// the "Behaviour" category.
        /// </summary>
        [System.ComponentModel.Category("Behaviour")]
        public bool HideDuringInteraction
        {
            get
            {
                return control.HideDuringInteraction;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudImage), "HideDuringInteraction", value));
            }
        }
    }
}
