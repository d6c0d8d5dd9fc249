/*
 * Exposes a text box's display text, font, color and shadow flag to the editor's property grid
 * under Appearance. Getters read the LayoutTextBox directly; each setter wraps the new value in a
 * SetObjectPropertyCommand naming the matching LayoutTextBox property and hands it to the editor
 * form's DoCommand rather than assigning to the control.
 */
namespace JalleNix
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Drawing.Design;
    using Dratavex.IO;
    using Dratavex.Utils;

    class LayoutTextBoxPropertyData : NonMandatoryControlData
    {
        private LayoutTextBox control;

        public LayoutTextBoxPropertyData(LayoutTextBox control)
            : base(control)
        {
            // Stored so the getters and the commands act on the same text box the base was built
            // with.
            this.control = control;
        }

        [Category("Appearance")]
        public string DisplayText
        {
            get
            {
                return control.DisplayText;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutTextBox), "DisplayText", value));
            }
        }

        /// <summary>
        /// FontRefEditor supplies the grid's picker for the DratavexFont value.
        /// </summary>
        [EditorAttribute(typeof(FontRefEditor), typeof(UITypeEditor))]
        [Category("Appearance")]
        public DratavexFont Font
        {
            get
            {
                return control.Font;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutTextBox), "Font", value));
            }
        }

        /// <summary>
        /// Color and Shadow carry no editor attribute, so the grid falls back to its default
        /// editors for Color and bool.
        /// </summary>
        [Category("Appearance")]
        public Color Color
        {
            get
            {
                return control.Color;
            }
            set
            {
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(
                    new SetObjectPropertyCommand(control, typeof(LayoutTextBox), "Color", value));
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
                    new SetObjectPropertyCommand(control, typeof(LayoutTextBox), "Shadow", value));
            }
        }
    }
}
