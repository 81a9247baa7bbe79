/*
 * Shared panel sizes: the minimum caption height and the border thickness.
 */
namespace tallaTra.PanelStyles
{
    public static class Constants
    {
        internal const int CaptionMinHeight = 18;
        internal const int BorderThickness = 1;
    }
}
