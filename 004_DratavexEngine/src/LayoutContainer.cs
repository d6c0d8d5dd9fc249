namespace Dratavex.Engine
{
    public partial class LayoutContainer
    {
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
