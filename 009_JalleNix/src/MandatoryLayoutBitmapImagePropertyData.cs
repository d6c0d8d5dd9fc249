/*
 * Wraps a LayoutBitmapImage for a property grid, showing its ImagePathName as BackgroundImage
 * under Appearance with BitmapFileNameEditor; writes don't touch the control but go to the layout
 * editor as a SetObjectPropertyCommand.
 */
using System.Drawing.Design;
using System.ComponentModel;
using Dratavex.Utils;

namespace JalleNix
{
	#region Image

	class MandatoryLayoutBitmapImagePropertyData : MandatoryControlData
	{
		LayoutBitmapImage control;

		public MandatoryLayoutBitmapImagePropertyData( LayoutBitmapImage control ) : base(control)
		{
			this.control = control;
		}

		[Category("Appearance"), Editor(typeof(BitmapFileNameEditor), typeof(UITypeEditor))]
		public string BackgroundImage
		{
			get
			{
				return control.ImagePathName;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand( control, typeof( LayoutBitmapImage ), "ImagePathName", value ) );
			}
		}
	}
	#endregion
}
