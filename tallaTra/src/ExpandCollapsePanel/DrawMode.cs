namespace tallaTra.ExpandCollapsePanel
{
    /// <summary>
    /// Contains constant values for specifiying the
    /// drawing order for ExpandCollapsePanel
    /// </summary>
    public enum DrawMode
    {
        /// <summary>
        /// The items are drawn from bottom to top.
        /// </summary>
        BottomUp = 1,
        /// <summary>
        /// The items are drawn from top to bottom.
        /// </summary>
        TopBottom = 2
    }
}
