/*
 * Exposes a LayoutProgressBar's editable settings as property grid entries. Getters read the
 * control directly. Setters never write the control themselves: each builds a
 * SetObjectPropertyCommand naming the control's property by string and hands it to the layout
 * editor's DoCommand. Minimum and Maximum check each other before issuing a command, so through
 * these setters the range keeps Minimum below Maximum.
 */
using Dratavex.Theme;
using Dratavex.Utils;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace JalleNix
{
    class LayoutProgressBarPropertyData : NonMandatoryControlData
    {
        /// <summary>
        /// This typed reference lets the properties reach the progress bar's own members.
        /// </summary>
        LayoutProgressBar control;

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LayoutProgressBarPropertyData(LayoutProgressBar control)
            : base(control)
        {
            this.control = control;
        }

        /// <summary>
        /// The editor attribute makes the property grid pick this value with DDSFileNameEditor, and
        /// the category groups it under Appearance.
        /// </summary>
        [EditorAttribute(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
        [CategoryAttribute("Appearance")]
        public string BackgroundImage
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return control.ImagePathName;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // The string names the control's property, ImagePathName, not this grid name. It
                // must match that member for the command to apply.
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutProgressBar), "ImagePathName", value));
            }
        }

        [CategoryAttribute("Data")]
        public Orientation Orientation
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return control.Orientation;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutProgressBar), "Orientation", value));
            }
        }

        [CategoryAttribute("Data")]
        public int Minimum
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return control.Minimum;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // The comparison is strict. With Maximum 100, a value of 99 is issued, while 100
                // only shows the message and leaves the control unchanged.
                if (value < this.Maximum)
                {
                    LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutProgressBar), "Minimum", value));
                }
                else
                {
                    MessageBox.Show("Minimum value must be less than maximum value");
                }
            }
        }

        [CategoryAttribute("Data")]
        public int Maximum
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return control.Maximum;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                // This mirrors the Minimum check. With Minimum 0, a Maximum of 0 is rejected and 1
                // is accepted.
                if (value > this.Minimum)
                {
                    LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutProgressBar), "Maximum", value));
                }
                else
                {
                    MessageBox.Show("Maximum value must be greater than minimum value");
                }
            }

        }

        /// <summary>
        /// VariableNameRefEditor supplies the value picker, and the chosen name is stored as a
        /// plain string through the command below.
        /// </summary>
        [EditorAttribute(typeof(VariableNameRefEditor), typeof(UITypeEditor))]
        [CategoryAttribute("Data")]
        public string VariableName
        {
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            get
            {
                return control.VariableName;
            }
            [MethodImplAttribute(MethodImplOptions.NoInlining)]
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(this.control, typeof(LayoutProgressBar), "VariableName", value));
            }
        }
    }
}
