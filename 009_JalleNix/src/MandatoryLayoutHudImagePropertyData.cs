/*
 * Property-grid wrapper for a LayoutHudImage that exposes its image path, edited with
 * DDSFileNameEditor, and its HideDuringInteraction flag. Reads come straight from the control.
 * Each write is handed to the layout editor as a SetObjectPropertyCommand that names the control
 * property to set.
 */
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.Utils;

namespace JalleNix
{
	#region Image

	class MandatoryLayoutHudImagePropertyData : MandatoryControlData
	{
		LayoutHudImage control;

		public MandatoryLayoutHudImagePropertyData( LayoutHudImage control ) : base(control)
		{
			this.control = control;
		}

		[Category("Appearance"), Editor(typeof(DDSFileNameEditor), typeof(UITypeEditor))]
		public string BackgroundImage
		{
			get
			{
				return control.ImagePathName;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand( control, typeof( LayoutHudImage ), "ImagePathName", value ) );
			}
		}

		[Category("Behaviour")]
		public bool HideDuringInteraction
		{
			get
			{
				return control.HideDuringInteraction;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand( control, typeof( LayoutHudImage ), "HideDuringInteraction", value ) );
			}
		}
	}
	#endregion
}
