/*
 * Groups a WinForms panel with the heading and subheading text that go with it, assigned directly
 * by the constructor.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace JalleNix
{
    internal struct PageData
    {
        public Panel panel;
        public string heading;
        public string subHeading;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PageData(Panel panel, string heading, string subHeading)
        {
            this.panel = panel;

            this.heading = heading;
            this.subHeading = subHeading;
        }
    }
}
