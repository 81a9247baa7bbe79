namespace tallaTra.BatteryIndicator
{
    /// <summary>
    /// Enum used to determine how the text will be displayed on the battery icon in the middle
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// Circle is zero, the value an unset Orientation holds.
        /// </summary>
        Circle = 0,
        Arc = 1,
        Rotate = 2,
    }
}
