/*
 * Exposes a localised HUD text box's settings to a property grid. Getters read the control
 * directly. Each setter wraps the new value in a SetObjectPropertyCommand and runs it through the
 * layout editor's DoCommand, so every edit goes through the editor's command path instead of
 * changing the control directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using Dratavex.IO;

namespace JalleNix
{
    class LayoutHudLocalisedTextBoxPropertyData : NonMandatoryControlData
    {
        LayoutHudLocalisedTextBox control;

        public LayoutHudLocalisedTextBoxPropertyData(LayoutHudLocalisedTextBox control)
            : base(control)
        {
            this.control = control;
        }

        /// <summary>
        /// Category groups the property in the grid. The string passed to each command must exactly
        /// match a property name on LayoutHudLocalisedTextBox, because that property is identified
        /// only by the string.
        /// </summary>
        [Category("Appearance")]
        public string DisplayText
        {
            get { return control.Text; }
            // The grid label is DisplayText, but the command targets Text, whose setter writes to
            // the string table for the control's locale.
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudLocalisedTextBox), "Text", value)); }
        }

        [Category("Appearance")]
        [Editor(typeof(FontRefEditor), typeof(UITypeEditor))]
        public DratavexFont Font
        {
            get { return control.Font; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudLocalisedTextBox), "Font", value)); }
        }

        [Category("Appearance")]
        public Justification.Type TextJustification
        {
            get { return control.TextJustification; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudLocalisedTextBox), "TextJustification", value)); }
        }

        [Category("Appearance")]
        public Color Color
        {
            get { return control.Color; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudLocalisedTextBox), "Color", value)); }
        }

        [Category("Appearance")]
        public bool Shadow
        {
            get { return control.Shadow; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudLocalisedTextBox), "Shadow", value)); }
        }

        [Category("Behaviour")]
        public bool HideDuringInteraction
        {
            get { return control.HideDuringInteraction; }
            set { LayoutEditorForm.TheLayoutEditorForm.DoCommand(new Dratavex.Utils.SetObjectPropertyCommand(control, typeof(LayoutHudLocalisedTextBox), "HideDuringInteraction", value)); }
        }
    }
}
