namespace tallaTra.DataGridView.Warning
{
    /// <summary>
    /// Defines constants used for managing the color
    /// of a warning light.
    /// </summary>
    public enum WarningLightColor
    {
        /// <summary>
        /// The warning light should not be displayed.
        /// </summary>
        Invisible = -1,
        /// <summary>
        /// The warning light should be displayed in its
        /// normal off (but not invisible) state.
        /// </summary>
        Off = 0,
        /// <summary>
        /// The warning light should be displayed in its
        /// red (on) state.
        /// </summary>
        Red = 1,
        /// <summary>
        /// The warning light should be displayed in its
        /// yellow (on) state.
        /// </summary>
        Yellow = 2,
        /// <summary>
        /// The warning light should be displayed in its
        /// green (on) state.
        /// </summary>
        Green = 3
    }
}
