using ELSAVIO.Common.Enums;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Single entry in an INetMenuItems collection. It can nest further menus (Menus) and items
    /// (MenuItems), so a tree of items is built from these objects.
    /// </summary>
    [Guid("FEB63C31-0A95-4766-8938-3DF8ED1050C6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetMenuItem
    {
        /// <summary>
        /// Returns or sets if this menu item is "virtual" not really itemized in the user interface
        /// </summary>
        bool Virtual { get; set; }

        /// <summary>
        /// Returns or sets the caption of this item generally displayd from the Graphical User Interface
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// Returns or sets the name of this item. generally use to retrieve easily an item.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Returns or sets the type of this item.
        /// </summary>
        netMenuItemType Type { get; set; }

        /// <summary>
        /// Retruns true if the menu item is grayed;
        /// </summary>
        bool Grayed { get; set; }

        /// <summary>
        /// Returns true if the item is checked
        /// </summary>
        bool Checked { get; set; }

        /// <summary>
        /// Reserved for future.
        /// </summary>
        string Icon { get; set; }

        /// <summary>
        /// Returns the shorcut key belonging to this item.
        /// </summary>
        string ShortCut { get; set; }

        /// <summary>
        /// Returns or sets the PorItID of the awailable intern database item belonging to this item
        /// </summary>
        string ProgId { get; set; }

        /// <summary>
        /// Returns or sets the action to executed while this item is activated.
        /// </summary>
        string Action { get; set; }

        /// <summary>
        /// Tag of the toolbar image and the command bound to this item. CommandId is typed by the
        /// MICommandId enum, while Action is a free string.
        /// </summary>
        string ToolbarImageTag { get; set; }
        MICommandId CommandId { get; set; }

        /// <summary>
        /// Returns or sets the menu visibility
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Returns the menu associated to this item.
        /// </summary>
        INetMenus Menus { get; }

        /// <summary>
        /// Returns the item collection of this menu.
        /// </summary>
        INetMenuItems MenuItems { get; }
    }
}
