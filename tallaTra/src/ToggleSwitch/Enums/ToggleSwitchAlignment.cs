/*
 * Placement choices for toggle switch content: Near, Center or Far.
 */
namespace tallaTra.ToggleSwitch.Enums
{
    public enum ToggleSwitchAlignment
    {
        Near,
        Center,
        Far
    }
}
