/*
 * Panel color choices: the Professional scheme or a Custom one.
 */
namespace tallaTra.PanelStyles
{
    public enum ColorScheme
    {
        Professional,
        Custom
    }
}
