/*
 * Visual style choices for panels: Default or Office2007.
 */
namespace tallaTra.PanelStyles
{
    public enum PanelStyle
    {
        Default,
        Office2007
    }
}
