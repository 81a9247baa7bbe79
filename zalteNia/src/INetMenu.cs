using ELSAVIO.Common.Enums;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Interface for <see cref="INetMenus"/> collection items
    /// </summary>
    [Guid("5ADFB749-1BC5-45dc-A7AA-AA8774E1EA40")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetMenu
    {
        /// <summary>
        /// Returns or Sets the caption of this menu generally seen from the Graphical User Interface
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Returns or Sets the name of this menu generally used by the Ice-Breaker To retrieve easily some particular menu
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Returns or set the type of this menu
        /// </summary>
        netMenuItemType Type { get; set; }

        /// <summary>
        /// Returns the menu item collection of this menu.
        /// </summary>
        INetMenuItems MenuItems { get; }
    }
}
