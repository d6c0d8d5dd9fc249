/*
 * Wraps a LayoutThumbnail in NonMandatoryControlData, keeping a typed reference but adding no
 * properties of its own.
 */
namespace JalleNix
{
    internal class LayoutThumbnailPropertyData : NonMandatoryControlData
    {
        private LayoutThumbnail control;

        public LayoutThumbnailPropertyData(LayoutThumbnail control)
            : base(control)
        {
            this.control = control;
        }
    }
}
