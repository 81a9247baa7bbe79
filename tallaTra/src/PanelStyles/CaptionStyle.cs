/*
 * Caption drawing choices for panels: Normal or Flat.
 */
namespace tallaTra.PanelStyles
{
    public enum CaptionStyle
    {
        Normal,
        Flat
    }
}
