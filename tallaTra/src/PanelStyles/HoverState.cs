/*
 * Pointer hover state for panel elements: None or Hover.
 */
namespace tallaTra.PanelStyles
{
    public enum HoverState
    {
        None,
        Hover
    }
}
