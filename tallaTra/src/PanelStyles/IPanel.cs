/*
 * Settings every panel exposes, all readable and writable: its style and color scheme, whether the
 * border, expand icon and close icon are shown, and whether the panel is expanded.
 */
namespace tallaTra.PanelStyles
{
    public interface IPanel
    {
        #region Properties

        PanelStyle PanelStyle
        {
            get;
            set;
        }

        ColorScheme ColorScheme
        {
            get;
            set;
        }

        bool ShowBorder
        {
            get;
            set;
        }

        bool ShowExpandIcon
        {
            get;
            set;
        }

        bool ShowCloseIcon
        {
            get;
            set;
        }

        bool Expand
        {
            get;
            set;
        }
        #endregion
    }
}
