/*
 * Exposes a LayoutTextInput's settings to a property grid. Each getter reads the control directly.
 * Each setter builds a SetObjectPropertyCommand and hands it to the editor form's DoCommand
 * instead of writing the control itself. Attributes group the properties into Data, Appearance and
 * Behavior and attach custom editors to the name and font fields.
 */
using Dratavex.Utils;
using Dratavex.IO;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing;

namespace JalleNix
{
    class LayoutTextInputPropertyData : NonMandatoryControlData
    {
        /// <summary>
        /// Typed reference to the wrapped control, read by every getter and passed as the command
        /// target by every setter.
        /// </summary>
        LayoutTextInput control;

        public LayoutTextInputPropertyData(LayoutTextInput control) :
            base(control)
        {
            this.control = control;
        }

        /// <summary>
        /// VariableNameRefEditor is the grid's editor for this value; the setter does not check the
        /// name it receives.
        /// </summary>
        [Editor(typeof(VariableNameRefEditor), typeof(UITypeEditor))]
        [Category("Data")]
        public string VariableName
        {
            get
            {
                return control.VariableName;
            }
            set
            {
                // The property is named by a string, so the compiler does not check it against
                // LayoutTextInput; renaming the control's property means updating this text.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutTextInput), "VariableName",
                    value));
            }
        }

        /// <summary>
        /// Uses the same VariableNameRefEditor as VariableName.
        /// </summary>
        [Editor(typeof(VariableNameRefEditor), typeof(UITypeEditor))]
        [Category("Data")]
        public string ErrorFlagName
        {
            get
            {
                return control.ErrorFlagName;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutTextInput), "ErrorFlagName", value));
            }
        }

        [Editor(typeof(FontRefEditor), typeof(UITypeEditor))]
        [Category("Appearance")]
        public DratavexFont Font
        {
            get
            {
                return control.Font;
            }
            set
            {
                // FontRefEditor supplies the font choice; the DratavexFont value is passed into
                // the command unchanged.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutTextInput), "Font",
                    value));
            }
        }

        [Category("Appearance")]
        public Color Color
        {
            get
            {
                return control.Color;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutTextInput), "Color", value));
            }
        }

        [Category("Appearance")]
        public bool Shadow
        {
            get
            {
                return control.Shadow;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutTextInput), "Shadow", value));
            }
        }

        [Category("Appearance")]
        public float CursorFlashFrequency
        {
            get
            {
                return control.CursorFlashFrequency;
            }
            set
            {
                // The value reaches the command unchanged; zero or negative frequencies are not
                // rejected here.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutTextInput), "CursorFlashFrequency", value));
            }
        }

        [Category("Behavior")]
        public int MaxLength
        {
            get
            {
                return control.MaxLength;
            }
            set
            {
                // Any int, including zero or a negative, is passed through to the command without
                // validation.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutTextInput), "MaxLength", value));
            }
        }
    }
}
