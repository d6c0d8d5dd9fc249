using System;
using System.Xml.Serialization;
using Dratavex.Resource;
using System.Windows.Forms;
using System.ComponentModel.Design;
using Dratavex.Engine;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.IO;
using Dratavex.Utils;
using Microsoft.Win32;
using Dratavex.Error;

namespace JalleNix
{
	/// <summary>
	/// Property-grid wrapper for a localised text box. Each setter sends an undoable command
	/// instead of writing to the control.
	/// </summary>
	class LayoutLocalisedTextBoxPropertyData : NonMandatoryControlData
	{
		private LayoutLocalisedTextBox	control;

		public LayoutLocalisedTextBoxPropertyData(LayoutLocalisedTextBox control)	:	base(control)
		{
			this.control	=	control;
		}


		[CategoryAttribute("Appearance")]
		public string	DisplayText
		{
			// Shown in the grid as DisplayText, but it reads and writes the control's Text member.
			get	{	return control.Text;	}
			// Each member name string must match LayoutLocalisedTextBox exactly. A mismatch is
			// caught only when the command runs, not at compile time.
			set	{	LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control,	typeof(LayoutLocalisedTextBox),	"Text",	value));	}
		}
		
		[CategoryAttribute("Appearance")]
		public Justification.Type	TextJustification
		{
			get	{	return control.TextJustification;	}
			set	{	LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control,	typeof(LayoutLocalisedTextBox),	"TextJustification",	value));	}
		}

		[CategoryAttribute("Appearance")]
		[EditorAttribute(typeof(FontRefEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public DratavexFont	Font
		{
			get	{	return control.Font;	}
			set	{	LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control,	typeof(LayoutLocalisedTextBox),	"Font",	value));	}
		}

		[CategoryAttribute("Appearance")]
		public Color	Color
		{
			get	{	return control.Color;	}
			set	{	LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control,	typeof(LayoutLocalisedTextBox),	"Color",	value));	}
		}


		[CategoryAttribute("Appearance")]
		public	bool Shadow
		{
			get	{	return control.Shadow;	}
			set	{	LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control,	typeof(LayoutLocalisedTextBox),	"Shadow",	value));	}
		}
	}
}
