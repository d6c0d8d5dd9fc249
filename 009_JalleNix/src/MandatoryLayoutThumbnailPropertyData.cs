namespace JalleNix
{
    /// <summary>
    /// Property-grid wrapper for a thumbnail the layout must keep; like LayoutThumbnailPropertyData
    /// it adds no properties, but its name is read-only as for every mandatory control.
    /// </summary>
    internal class MandatoryLayoutThumbnailPropertyData : MandatoryControlData
    {
        private LayoutThumbnail control;

        public MandatoryLayoutThumbnailPropertyData(LayoutThumbnail control)
            : base(control)
        {
            this.control = control;
        }
    }
}
