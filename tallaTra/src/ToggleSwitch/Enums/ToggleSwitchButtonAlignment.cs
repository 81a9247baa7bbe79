/*
 * Button placement choices for a toggle switch: Left, Center or Right.
 */
namespace tallaTra.ToggleSwitch.Enums
{
    public enum ToggleSwitchButtonAlignment
    {
        Left,
        Center,
        Right
    }
}
