namespace tallaTra.BatteryIndicator
{
    /// <summary>
    /// Enum used to decide in which direction the BatteryViewer should revolve
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Zero value, so an unset Direction means Clockwise.
        /// </summary>
        Clockwise = 0,
        AntiClockwise = 1
    }
}
