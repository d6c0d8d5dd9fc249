/*
 * Exposes a HUD bitmap image's background path and its hide-during-interaction flag to a property
 * grid. Getters read the control directly, and setters route each change through the layout
 * editor's DoCommand as a SetObjectPropertyCommand that names the target member by a string.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.Maths;

namespace JalleNix
{
	class MandatoryLayoutHudBitmapImagePropertyData : MandatoryControlData
	{
		private LayoutHudBitmapImage control;

		public MandatoryLayoutHudBitmapImagePropertyData( LayoutHudBitmapImage control )
			: base( control )
		{
			this.control = control;
		}

		[Category( "Appearance" )]
		[Editor( typeof( BitmapFileNameEditor ), typeof( UITypeEditor ) )]
		public string BackgroundImage
		{
			get { return control.ImagePathName; }
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutHudBitmapImage ), "ImagePathName", value ) );
			}
		}

		[Category( "Behaviour" )]
		public bool HideDuringInteraction
		{
			get
			{
				return control.HideDuringInteraction;
			}
			set
			{
				// The bool is boxed into the command's value argument for the named member.
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutHudBitmapImage ), "HideDuringInteraction", value ) );
			}
		}
	}
}
