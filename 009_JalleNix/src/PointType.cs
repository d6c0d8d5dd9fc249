namespace JalleNix
{
    /// <summary>
    /// The corner a comment resize point sits on; the value is its index in the comment's list of
    /// resize points.
    /// </summary>
    public enum PointType
    {
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft
    }
}
