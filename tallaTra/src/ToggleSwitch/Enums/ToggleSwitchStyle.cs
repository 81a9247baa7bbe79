/*
 * The set of named visual styles a toggle switch can be drawn in.
 */
namespace tallaTra.ToggleSwitch.Enums
{
    public enum ToggleSwitchStyle
    {
        Metro,
        Android,
        IOS5,
        BrushedMetal,
        OSX,
        Carbon,
        Iphone,
        Fancy,
        Modern,
        PlainAndSimpel
    }
}
