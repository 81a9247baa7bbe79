using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    /// <summary>
    /// One menu as read from a menu file: caption, name, type and its items.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class CNetMenu : INetMenu
    {
        private readonly INetMenuItems _MenuItems = new CNetMenuItems();

        public string Caption { get; set; }

        public string Name { get; set; }

        public netMenuItemType Type { get; set; }

        public INetMenuItems MenuItems
        {
            get { return _MenuItems; }
        }
    }
}
