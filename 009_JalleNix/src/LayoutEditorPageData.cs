/*
 * Read-only holder that pairs a layout editor panel with the heading and subheading shown for it.
 * The constructor sets all three values, which are only read afterwards.
 */
using System.Windows.Forms;


namespace JalleNix
{
	internal struct LayoutEditorPageData
	{
		private Panel panel;
		private string heading;
		private string subHeading;

		public LayoutEditorPageData(Panel panel, string heading, string subHeading)
		{
			this.panel = panel;
			this.heading = heading;
			this.subHeading = subHeading;
		}

		public Panel Panel
		{
			get { return panel; }
		}

		public string Heading
		{
			get { return heading; }
		}

		public string SubHeading
		{
			get { return subHeading; }
		}
	}
}
