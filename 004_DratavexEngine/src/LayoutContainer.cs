namespace Dratavex.Engine
{
    using System.Collections.Generic;

    public partial class LayoutContainer
    {
        /// <summary>
        /// Wraps each layout the native container holds, in the container's order; a new list is
        /// built on every read.
        /// </summary>
        public static List<Layout> Resources
        {
            get
            {
                unsafe
                {
                    return Resource.GetAll(NativeHelpers.GetLayoutContainer(), raw => new Layout((dratavex.Layout*)raw.ToPointer()));
                }
            }
        }

        /// <summary>
        /// Linear search by exact, case-sensitive name; returns null when no layout matches.
        /// </summary>
        public static Layout GetLayout(string layoutName)
        {
            foreach (Layout layout in Resources)
            {
                if (layout.Name == layoutName)
                {
                    return layout;
                }
            }
            return null;
        }
    }
}
