using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
	/// <summary>
	/// Layout data for a hud advanced image layout control	
	/// </summary>
	internal class LayoutHudAdvancedImagePropertyData : NonMandatoryControlData
	{
		/// <summary>
		/// The original control owning us
		/// </summary>
		private LayoutHudAdvancedImage control;

		/// <summary>
		/// Create a layout hud advanced image property data item
		/// </summary>
		/// <param name="control">The original control owning us</param>
		public LayoutHudAdvancedImagePropertyData(LayoutHudAdvancedImage control)
			: base(control)
		{
			this.control = control;
		}

		/// <summary>
		/// The advanced image properties for this control
		/// </summary>
		[System.ComponentModel.Editor(typeof(AdvancedImageRefEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.Category("Appearance")]
		public HudAdvancedImageProperties Image
		{
			get
			{
				// Reads straight from the owning control; this class holds no copy of the image
				// properties.
				return control.ImageProperties;
			}
			set
			{
				// Changes go through a command on the layout editor rather than a direct
				// assignment, so they pass through its command handling.
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudAdvancedImage), "ImageProperties", value));
			}
		}

		/// <summary>
		/// Returns the hide during interact bool
		/// </summary>
		[System.ComponentModel.Category("Behaviour")]
		public bool HideDuringInteraction
		{
			get
			{
				return control.HideDuringInteraction;
			}
			set
			{
				// Set through the same command path as Image.
				LayoutEditorForm.TheLayoutEditorForm.DoCommand(new SetObjectPropertyCommand(control, typeof(LayoutHudAdvancedImage), "HideDuringInteraction", value));
			}
		}
	}
}
