using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    /// <summary>
    /// One menu entry; an entry of type menu holds its submenu in Menus. Texts start empty, as a
    /// separator only sets its type.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class CNetMenuItem : INetMenuItem
    {
        private readonly INetMenus _Menus = new CNetMenus();
        private readonly INetMenuItems _MenuItems = new CNetMenuItems();

        public bool Virtual { get; set; }

        public string Caption { get; set; } = "";

        public string Name { get; set; } = "";

        public netMenuItemType Type { get; set; }

        public bool Grayed { get; set; }

        public bool Checked { get; set; }

        public string Icon { get; set; } = "";

        public string ShortCut { get; set; } = "";

        public string ProgId { get; set; } = "";

        public string Action { get; set; } = "";

        public string ToolbarImageTag { get; set; } = "";

        public MICommandId CommandId { get; set; }

        public bool Visible { get; set; }

        public INetMenus Menus
        {
            get { return _Menus; }
        }

        public INetMenuItems MenuItems
        {
            get { return _MenuItems; }
        }
    }
}
