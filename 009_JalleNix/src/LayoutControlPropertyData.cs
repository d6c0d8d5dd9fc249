/*
 * Property-grid adapters for two layout controls. Getters read the wrapped control directly, but
 * every setter passes the new value to the editor's DoCommand as a SetObjectPropertyCommand, so
 * edits made in the grid go through the editor's command pipeline rather than touching the
 * control. Category attributes group the entries in the grid, and Editor attributes choose the
 * UITypeEditor used to pick a value.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.ComponentModel;
using Dratavex.Utils;
using TalraTec;
using Dratavex.IO;

namespace JalleNix
{
	#region LayoutLabelSlotPropertyData
	/// <summary>
	/// Keeps its own typed reference to the control because the setters name the concrete type
	/// LayoutLabelSlot.
	/// </summary>
	internal class LayoutLabelSlotPropertyData : NonMandatoryControlData
	{
		private LayoutLabelSlot control;

		public LayoutLabelSlotPropertyData( LayoutLabelSlot control ) : base( control )
		{
			this.control = control;
		}

		/// <summary>
		/// Exposed as BackgroundImage, but it reads and writes the control's ImagePathName, so the
		/// string in the setter must stay "ImagePathName".
		/// </summary>
		[Category( "Appearance" ),
		Editor( typeof( DDSFileNameEditor ), typeof( UITypeEditor ) )]
		public string BackgroundImage
		{
			get
			{
				return control.ImagePathName;
			}
			set
			{
				// The property is named by a string, so renaming it on LayoutLabelSlot silently
				// breaks this setter.
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutLabelSlot ), "ImagePathName", value ) );
			}
		}
	}
	#endregion

	#region MandatoryLayoutHudTextBoxPropertyData
	/// <summary>
	/// Same getter/command-setter pattern as above for a LayoutHudTextBox.
	/// </summary>
	internal class MandatoryLayoutHudTextBoxPropertyData : MandatoryControlData
	{
		private LayoutHudTextBox control;

		public MandatoryLayoutHudTextBoxPropertyData( LayoutHudTextBox control ) : base( control )
		{
			this.control = control;
		}

		[Category( "Appearance" ),
		Editor( typeof( FontRefEditor ), typeof( UITypeEditor ) )]
		public DratavexFont Font
		{
			get
			{
				return control.Font;
			}
			set
			{
				// Each string passed here must match a property name on LayoutHudTextBox exactly.
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutHudTextBox ), "Font", value ) );
			}
		}

		[Category( "Appearance" )]
		public System.Drawing.Color Color
		{
			get
			{
				return control.Color;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutHudTextBox ), "Color", value ) );
			}
		}

		[Category( "Appearance" )]
		public bool Shadow
		{
			get
			{
				return control.Shadow;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutHudTextBox ), "Shadow", value ) );
			}
		}

		[Category( "Appearance" )]
		public Justification.Type TextJustification
		{
			get
			{
				return control.TextJustification;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutHudTextBox ), "TextJustification", value ) );
			}
		}

		/// <summary>
		/// Grouped under Behaviour instead of Appearance in the property grid.
		/// </summary>
		[Category( "Behaviour" )]
		public bool HideDuringInteraction
		{
			get
			{
				return control.HideDuringInteraction;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutHudTextBox ), "HideDuringInteraction", value ) );
			}
		}
	}
	#endregion
}
