/*
 * Adapter that exposes a text box control's appearance settings to a property grid: font, colour,
 * shadow and justification. Reads come straight from the control. Each write becomes a
 * SetObjectPropertyCommand, naming the control's property by string, which is run through the
 * shared layout editor form's DoCommand, so grid edits use the same path as other editor changes.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.IO;
using Dratavex.Utils;


namespace JalleNix
{
    class MandatoryLayoutTextBoxPropertyData : MandatoryControlData
    {
        LayoutTextBox control;

        public MandatoryLayoutTextBoxPropertyData(LayoutTextBox control)
            : base(control)
        {
            this.control = control;
        }

        /// <summary>
        /// The font is chosen through the custom font reference editor rather than typed in.
        /// </summary>
        [CategoryAttribute("Appearance")]
        [EditorAttribute(typeof(FontRefEditor), typeof(UITypeEditor))]
        public DratavexFont Font
        {
            get
            {
                return control.Font;
            }
            set
            {
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutTextBox), "Font", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        /// <summary>
        /// No EditorAttribute is given, so the grid falls back to the standard colour editor for
        /// Color.
        /// </summary>
        [CategoryAttribute("Appearance")]
        public Color Color
        {
            get
            {
                return control.Color;
            }
            set
            {
                // The property name string "Color" must match the LayoutTextBox property, because
                // the command locates it by name.
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutTextBox), "Color", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        [CategoryAttribute("Appearance")]
        public bool Shadow
        {
            get
            {
                return control.Shadow;
            }
            set
            {
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutTextBox), "Shadow", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }

        /// <summary>
        /// An enum-typed property, so the grid offers its values as a drop-down list.
        /// </summary>
        [CategoryAttribute("Appearance")]
        public Justification.Type TextJustification
        {
            get
            {
                return control.TextJustification;
            }
            set
            {
                // Justification changes take the same command path as the other appearance
                // settings.
                SetObjectPropertyCommand command = new SetObjectPropertyCommand(control, typeof(LayoutTextBox), "TextJustification", value);
                LayoutEditorForm.TheLayoutEditorForm.DoCommand(command);
            }
        }
    }
}
