/*
 * Exposes a check box's two image paths to a property grid, with a DDS file picker as their
 * editor. Reads come straight from the control, while writes go through the layout editor's
 * DoCommand as a SetObjectPropertyCommand instead of setting the control directly.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;

using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.Maths;

namespace JalleNix
{
	class MandatoryLayoutCheckBoxPropertyData : MandatoryControlData
	{
		private LayoutCheckBox control;

		public MandatoryLayoutCheckBoxPropertyData( LayoutCheckBox control )
			: base( control )
		{
			this.control = control;
		}

		[Editor( typeof( DDSFileNameEditor ), typeof( UITypeEditor ) )]
		[Category("Appearance")]
		public string BackgroundImage
		{
			get
			{
				return control.ImagePathName;
			}
			set
			{
				// The target member is named by a string, so it must match the LayoutCheckBox
				// property exactly.
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutCheckBox ), "ImagePathName", value ) );
			}
		}

		[Editor( typeof( DDSFileNameEditor ), typeof( UITypeEditor ) )]
		[Category( "Appearance" )]
		public string CheckedImage
		{
			get
			{
				return control.CheckedImagePathName;
			}
			set
			{
				LayoutEditorForm.TheLayoutEditorForm.DoCommand( new SetObjectPropertyCommand( control, typeof( LayoutCheckBox ), "CheckedImagePathName", value ) );
			}
		}
	}
}
