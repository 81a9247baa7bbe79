/*
 * Builds a COM-visible list of menu definitions from XML files. Load reads one main file, walks
 * every Menu element through GetNetMenu and GetNetMenuItem, and keeps only the top-level menus in
 * the private list. When bAll is true, it then scans the ConfigDefaultPath folder for files
 * matching mpNetMainframeMenus*.xml and merges their menus and items into the loaded ones by
 * case-insensitive menu name. Parsing recurses through GetNetSubMenus, which expands placeholder
 * items into entries built from recent-file lists and .bas script files. An add-in placeholder
 * makes GetNetMenu throw away the items gathered so far and put entries built from DLLs in the
 * add-ins folder in their place, unless skipAddinsSection is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace lorbeVio
{
    /// <summary>
    /// Ordered collection of INetMenu objects with zero-based positional access. Index and item
    /// arguments are passed by ref, matching the zalteNia.INetMenus interface it implements. Both
    /// constructors allocate the backing list, so public members never see it null.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
        ComVisible(true), Guid("4683A7C2-9DD5-4898-B94B-E01F30CBC5A0")]
    public class CNetMenus : zalteNia.INetMenus
    {
        /// <summary>
        /// Backing list for every public member. Only the constructors assign it; all later changes
        /// go through Add, Insert, Remove, Clear or the merge in Load.
        /// </summary>
        private List<zalteNia.INetMenu> _Collection = null;

        #region Private Methods
        /// <summary>
        /// Passes the raw text to velleNo.MLS.TT with "CNetMenus" and an empty string as the other
        /// arguments. Menu captions, item captions and shortcuts read from XML are stored as the
        /// value this returns, not as the raw element text.
        /// </summary>
        string TT(string strText)
        {
            return velleNo.MLS.TT(strText, "CNetMenus", "");
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Starts with an empty list, which Load clears and fills.
        /// </summary>
        public CNetMenus()
        {
            _Collection = new List<zalteNia.INetMenu>();
        }
        /// <summary>
        /// Copies the caller's list into a new List, so later Add, Remove or Clear on this instance
        /// leave the caller's list unchanged; the INetMenu objects themselves are the same
        /// references. A null argument gives an empty collection.
        /// </summary>
        public CNetMenus(List<zalteNia.INetMenu> lstMenus)
        {
            if (lstMenus == null)
                _Collection = new List<zalteNia.INetMenu>();
            else
                _Collection = new List<zalteNia.INetMenu>((IEnumerable<zalteNia.INetMenu>) lstMenus);
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Appends at the end with no check for null or for a menu of the same name; duplicates are
        /// prevented only by the name lookup in Load.
        /// </summary>
        public void Add(ref zalteNia.INetMenu Item) { _Collection.Add(Item); }
        /// <summary>
        /// Counts menus at this level only, not their items.
        /// </summary>
        public int Count() { return _Collection.Count(); }
        public IEnumerator GetEnumerator() { return _Collection.GetEnumerator(); }
        /// <summary>
        /// Zero-based index; an index outside 0..Count()-1 throws ArgumentOutOfRangeException from
        /// the list indexer.
        /// </summary>
        public zalteNia.INetMenu Item(ref int Index) { return _Collection.ElementAt(Index); }
        /// <summary>
        /// Later menus shift down by one, so callers removing several entries in a loop must walk
        /// backwards or re-read indexes.
        /// </summary>
        public void Remove(ref int Index) { _Collection.RemoveAt(Index); }
        public void Clear() { _Collection.Clear(); }
        /// <summary>
        /// Shallow copy: the new collection has its own list, but it holds the same menu objects,
        /// so editing a menu's items through either collection is visible in both.
        /// </summary>
        public zalteNia.INetMenus Clone()
        {
            zalteNia.INetMenus cNew = new CNetMenus(_Collection);
            return cNew;
        }
        /// <summary>
        /// loads the main command bar configuration that has been defined
        /// in the Netmenus.xml file and every xml that meets the requirements:
        /// starts with 'mpNetMainframeMenus'
        /// </summary>
        public bool Load(string XmlFilename, bool bAll = true, bool skipAddinsSection = false)
        {
            // Holds the mask for the extra configuration files; it is assigned only when bAll is
            // true.
            string pattern;
            // Stays false, so every early exit before the main file is parsed successfully reports
            // failure.
            bool bSuccess = false;
            System.Xml.Linq.XDocument oXDoc = null;

            // An empty or missing path returns false before Clear runs, so a failed call leaves a
            // previously loaded collection intact.
            if (string.IsNullOrEmpty(XmlFilename))
                return bSuccess;
            else if (!File.Exists(XmlFilename))
                return bSuccess;
            // XDocument.Load throws on malformed XML; it is not caught here, so the exception
            // reaches the caller and the collection is left unchanged.
            oXDoc = System.Xml.Linq.XDocument.Load(XmlFilename);

            if (oXDoc == null)
                return bSuccess;

            // Empties the collection so a second Load replaces the menus instead of appending to
            // them. GetNetMenus clears the target again before filling it.
            Clear();

            // Parses the main file into this collection. A false result (no top-level Menu found,
            // or an exception logged inside) ends Load, and no extra files are read.
            if (!GetNetMenus(oXDoc.Elements(), this, skipAddinsSection))
                return bSuccess;

            // With bAll false, only the main file contributes menus.
            if (!bAll)
                return true;

            // Extra menu files are looked for only in this folder. DirectoryInfo.GetFiles throws
            // DirectoryNotFoundException if the folder is missing, and that exception is not
            // caught here.
            var di = ELSAVIO.Common.RegistryItem.ConfigDefaultPath;
            pattern = "mpNetMainframeMenus*.xml";
            //all where pattern matches
            var fileProfiles = new DirectoryInfo(di);
            // Windows wildcard match on file names. The order of the results is not sorted, and
            // that order decides which file wins when two files define the same item.
            var files = fileProfiles.GetFiles(pattern);
            IEnumerable<FileInfo> lstFiles = null;
            if (files.Count() > 0)
            {
                // Keeps names at least as long as the 24-character mask. For example,
                // "mpNetMainframeMenusA.xml" (24 characters) passes, while
                // "mpNetMainframeMenus.xml" (23 characters) is filtered out even if the wildcard
                // matched it.
                lstFiles = files.Where(file => file.Name.Length >= pattern.Length);
            }
            if (lstFiles != null)
            {
                // Each extra file is merged into the menus already loaded. An item in a later file
                // replaces an earlier item with the same name and type.
                foreach (FileInfo foundFile in lstFiles)
                {
                    string fullName = foundFile.FullName;
                    // Load file from default config path.
                    oXDoc = System.Xml.Linq.XDocument.Load(fullName);
                    if (oXDoc != null)
                    {
                        // Descendants returns Menu elements at every depth. Nested ones are parsed
                        // too, but only those of type Menu pass the check below.
                        var iMenuList = from iMenus in oXDoc.Descendants("Menu")
                                        select iMenus;
                        foreach (System.Xml.Linq.XElement iMenus in iMenuList)
                        {
                            // Get the Menu from the iMenus XMLElement
                            zalteNia.INetMenu NetMenu = GetNetMenu(iMenus, skipAddinsSection);
                            if (NetMenu != null)
                            {
                                // Only top-level menus are merged. Submenus arrive inside their
                                // parent's items.
                                if (NetMenu.Type == ELSAVIO.Common.Enums.netMenuItemType.Menu)
                                {
                                    // Case-insensitive name match. For example, an extra file's
                                    // "file" menu merges into an existing "File" menu, and the
                                    // extra file's caption for it is discarded.
                                    var oMenu = _Collection.Find(x => x.Name.ToLower() == NetMenu.Name.ToLower());
                                    // If Menus exists then the NetMenu variable must be replaced
                                    // with the existing menu otherwise add it.
                                    if (oMenu != null)
                                    {
                                        // From here on, items are added to the existing menu
                                        // object already in the collection.
                                        NetMenu = oMenu;
                                    }
                                    else
                                    {
                                        // A new menu is added together with the items GetNetMenu
                                        // already built; the loop below re-applies its direct
                                        // items on top of them.
                                        _Collection.Add(NetMenu);
                                    }

                                    // Ancestors lists the nearest ancestor first, so this keeps
                                    // only items whose closest enclosing Menu is iMenus. Items of
                                    // nested submenus therefore stay inside their submenu and are
                                    // not pulled up to the top level.
                                    var iMenuItemList = from iMenuItems in iMenus.Descendants("Item") where iMenuItems.Ancestors("Menu").FirstOrDefault() == iMenus select iMenuItems;
                                    foreach (System.Xml.Linq.XElement iMenuItems in iMenuItemList)
                                    {
                                        // Get the MenuItem from the iMenuItems XMLElement
                                        zalteNia.INetMenuItem NetMenuItem = GetNetMenuItem(iMenuItems, skipAddinsSection);
                                        if (NetMenuItem == null)
                                            continue;
                                        // Item lookup uses both name and type, so two items with
                                        // the same name but different types can coexist in one
                                        // menu.
                                        var oMenuItem = NetMenu.MenuItems.Find(NetMenuItem.Name, NetMenuItem.Type);
                                        // Removing first and adding afterwards moves a replaced
                                        // item to the end of the menu. For the four list types
                                        // excluded below, a matching existing item is removed and
                                        // not added back.
                                        if (oMenuItem != null)
                                            // If MenuItems exists then replace the old MenuItem
                                            NetMenu.MenuItems.Remove(NetMenuItem.Name, NetMenuItem.Type);
                                        // Only add Dynamic Menu type, it means: do not add
                                        // nbiMenuItemUserScript and MenuItemMRU* type of Menus
                                        if (NetMenuItem.Type != ELSAVIO.Common.Enums.netMenuItemType.MostRecentProjectFiles
                                            && NetMenuItem.Type != ELSAVIO.Common.Enums.netMenuItemType.MostRecentSetupFiles
                                            && NetMenuItem.Type != ELSAVIO.Common.Enums.netMenuItemType.MostRecentLayoutFiles
                                            && NetMenuItem.Type != ELSAVIO.Common.Enums.netMenuItemType.UserProgramList)
                                            NetMenu.MenuItems.Add(ref NetMenuItem);
                                    }
                                }
                            }
                        }
                        oXDoc = null;
                    }
                }
            }
            // True once the main file produced at least one menu, whatever the extra files
            // contained.
            return true;
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// passes every Menu(Submenu) Tag found in the XML - recursive
        /// </summary>
        private bool GetNetMenus(IEnumerable<System.Xml.Linq.XElement> XmlMenus, zalteNia.INetMenus NetMenus, bool skipAddinsSection = false)
        {
            // Becomes true only if the target holds at least one menu after parsing.
            bool bSuccess = false;
            IEnumerable<System.Xml.Linq.XElement> oMenuList;
            zalteNia.INetMenu oMenu;

            try
            {
                // Descendants runs over every given element, so Menu elements at any depth are
                // parsed. Each parse also builds that menu's items, including nested submenus,
                // before the type filter below discards non-top-level results.
                oMenuList = from iMenus in XmlMenus.Descendants("Menu") select iMenus;
                if (oMenuList != null)
                {
                    // The target is emptied before filling, so the caller's collection reflects
                    // only this XML.
                    NetMenus.Clear();
                    foreach (System.Xml.Linq.XElement iMenus in oMenuList)
                    {
                        oMenu = GetNetMenu(iMenus, skipAddinsSection);
                        if (oMenu != null)
                        {
                            // Only Main Menus are included other types are included as sub menus.
                            if (oMenu.Type == ELSAVIO.Common.Enums.netMenuItemType.Menu)
                                NetMenus.Add(ref oMenu);
                        }
                    }
                }
                // Indicate success
                if (NetMenus.Count() > 0)
                    bSuccess = true;
            }
            catch (System.Exception oE)
            {
                ELSAVIO.Common.Logging.Logger.Error(oE, 215, "GetNetMenus");
            }
            return bSuccess;
        }
        /// <summary>
        /// for MRU sub-menus
        /// </summary>
        private bool GetNetSubMenus(System.Xml.Linq.XElement XmlMenu, zalteNia.INetMenus NetMenus, bool skipAddinsSection = false)
        {
            // Returns true only when at least one SubMenu-typed menu was added to NetMenus.
            bool bSuccess = false;
            IEnumerable<System.Xml.Linq.XElement> oMenuList;
            zalteNia.INetMenu oMenu;
            int i;
            int j;

            // Null arguments return false before NetMenus is cleared.
            if (XmlMenu == null)
                return bSuccess;
            if (NetMenus == null)
                return bSuccess;
            // XmlMenu is an Item element whose Type is menu. Its nested Menu elements at any depth
            // are parsed through GetNetMenu, which calls back into GetNetMenuItem, so nesting is
            // resolved recursively.
            oMenuList = from iMenus in XmlMenu.Descendants("Menu") select iMenus;
            if (oMenuList != null)
            {
                // Clears the target so it holds only the submenus of this one item.
                NetMenus.Clear();
                foreach (System.Xml.Linq.XElement iMenus in oMenuList)
                {
                    oMenu = GetNetMenu(iMenus, skipAddinsSection);
                    if (oMenu != null)
                    {
                        // Only submenus are included other types are included as main menus.
                        if (oMenu.Type == ELSAVIO.Common.Enums.netMenuItemType.SubMenu)
                        {
                            // Loop bound taken before expansion and refreshed only after a
                            // removal. Entries appended from files therefore lie beyond iCount and
                            // are not scanned again as placeholders.
                            int iCount = oMenu.MenuItems.Count(false);
                            for (i = 0; i < iCount; i++)
                            {
                                // The item is read before any removal, so mItem keeps the
                                // placeholder's type after it leaves the list.
                                var mItem = oMenu.MenuItems.Item(ref i);
                                switch (mItem.Type)
                                {
                                    // Build MRU menus
                                    case ELSAVIO.Common.Enums.netMenuItemType.MostRecentProjectFiles:
                                    case ELSAVIO.Common.Enums.netMenuItemType.MostRecentSetupFiles:
                                    case ELSAVIO.Common.Enums.netMenuItemType.MostRecentLayoutFiles:
                                        {
                                            // Drops the placeholder so only the real entries
                                            // appear. Decrementing i makes the next loop pass land
                                            // on the item that slid into the freed slot. For
                                            // example, a placeholder at index 2 of 5 is removed,
                                            // the count becomes 4, i drops to 1, and i++ revisits
                                            // index 2, which now holds the former fourth item.
                                            if (oMenu.MenuItems.Count(false) > i)
                                            {
                                                // Remove the menuItem if it was duplicated from one of the serialized classes
                                                oMenu.MenuItems.Remove(ref i);
                                                iCount = oMenu.MenuItems.Count(false);
                                                if (i > 0)
                                                    i--;
                                            }

                                            // Picks the settings file that matches the placeholder
                                            // type. Within these three case labels, the trailing
                                            // empty string is never selected.
                                            string s = mItem.Type == ELSAVIO.Common.Enums.netMenuItemType.MostRecentProjectFiles ? 
                                                                         ELSAVIO.Common.RegistryItem.RecentProjectFilesXmlFile : mItem.Type == ELSAVIO.Common.Enums.netMenuItemType.MostRecentSetupFiles ? ELSAVIO.Common.RegistryItem.RecentSetupFilesXmlFile : mItem.Type == ELSAVIO.Common.Enums.netMenuItemType.MostRecentLayoutFiles ? ELSAVIO.Common.RegistryItem.RecentLayoutFilesXmlFile : "";
                                            // A null result (list missing, unreadable or empty)
                                            // means the placeholder simply disappears with nothing
                                            // added.
                                            var oNetMenuItems = LoadMostRecentFilesXml(mItem.Type, s);
                                            if (oNetMenuItems != null)
                                            {
                                                // File entries are appended at the end of the
                                                // submenu, not at the placeholder's former position.
                                                for (j = 0; j < oNetMenuItems.Count(false); j++)
                                                {
                                                    var oNewNetMenuItem = oNetMenuItems.Item(ref j);
                                                    if (oNewNetMenuItem != null)
                                                        oMenu.MenuItems.Add(ref oNewNetMenuItem);
                                                }
                                            }
                                        }
                                        break;
                                    // Build Scripts menu
                                    case ELSAVIO.Common.Enums.netMenuItemType.UserProgramList:
                                        {
                                            // Same placeholder removal and index correction as for
                                            // the recent-file lists.
                                            if (oMenu.MenuItems.Count(false) > i)
                                            {
                                                // Remove the menuItem if it was duplicated from one of the serialized classes
                                                oMenu.MenuItems.Remove(ref i);
                                                iCount = oMenu.MenuItems.Count(false);
                                                if (i > 0)
                                                    i--;
                                            }

                                            // Null when the scripts folder is missing; then no
                                            // script entries are added.
                                            var oNetMenuItems = LoadUserProgramList();
                                            if (oNetMenuItems != null)
                                            {
                                                for (j = 0; j < oNetMenuItems.Count(false); j++)
                                                {
                                                    var oNewNetMenuItem = oNetMenuItems.Item(ref j);
                                                    if (oNewNetMenuItem != null)
                                                        oMenu.MenuItems.Add(ref oNewNetMenuItem);
                                                }
                                            }
                                            break;
                                        }
                                    default:
                                        break;
                                }
                            }
                            // Adds the submenu after all its placeholders have been expanded.
                            NetMenus.Add(ref oMenu);
                        }
                    }
                }
                // Indicate success
                if (NetMenus.Count() > 0)
                    bSuccess = true;
            }
            return bSuccess;
        }
        /// <summary>
        /// for both main menus and sub menus
        /// </summary>
        private CNetMenu GetNetMenu(System.Xml.Linq.XElement Menu, bool skipAddinsSection = false)
        {
            // Returns null for any menu that fails validation, and every caller skips null
            // results.
            if (Menu == null)
                return null;
            // Get the mandaroty descendants
            string sXmlMenuType = string.Empty;
            // Element returns the first child with this name, so any extra Type children are
            // ignored. A missing Type leaves the empty string, which the switch below maps to
            // Unknown.
            if (Menu.Elements("Type").Any())
                sXmlMenuType = Menu.Element("Type").Value;
            if (sXmlMenuType == null)
                return null;

            string sXmlMenuName = string.Empty;
            if (Menu.Elements("Name").Any())
                sXmlMenuName = Menu.Element("Name").Value;
            // A name is required, because Load matches menus by name.
            if (string.IsNullOrEmpty(sXmlMenuName))
                return null;

            string sXmlMenuCaption = string.Empty;
            if (Menu.Elements("Caption").Any())
                sXmlMenuCaption = TT(Menu.Element("Caption").Value);
            if (string.IsNullOrEmpty(sXmlMenuCaption))
                return null;

            CNetMenu oNetMenu = new CNetMenu { Caption = sXmlMenuCaption, Name = sXmlMenuName };

            // Determine the TOP Level menu type
            ELSAVIO.Common.Enums.netMenuItemType iMenuType = ELSAVIO.Common.Enums.netMenuItemType.Menu;

            // Case-insensitive. Any other text, including an empty value, gives Unknown, and the
            // callers' Menu and SubMenu filters then discard the menu.
            switch (sXmlMenuType.ToLower())
            {
                case "menu":
                    iMenuType = ELSAVIO.Common.Enums.netMenuItemType.Menu;
                    break;
                case "submenu":
                    iMenuType = ELSAVIO.Common.Enums.netMenuItemType.SubMenu;
                    break;
                default:
                    iMenuType = ELSAVIO.Common.Enums.netMenuItemType.Unknown;
                    break;
            }
            oNetMenu.Type = iMenuType;

            // Descendants collects Item elements at every depth, including items that belong to
            // nested submenus. The loop below skips over those using the submenu's own count.
            var iXmlMenuItemCount = from iItems in Menu.Descendants("Item") select iItems;
            if (iXmlMenuItemCount == null)
                return null;

            // Count runs the query once, and each ElementAt walks it again from the start to reach
            // position i.
            int iMenuItemsCount = iXmlMenuItemCount.Count();

            for (int i = 0; i < iMenuItemsCount; i++)
            {
                System.Xml.Linq.XElement iMenuItemsElement = iXmlMenuItemCount.ElementAt(i);
                var oNetMenuItem = GetNetMenuItem(iMenuItemsElement, skipAddinsSection);
                if (oNetMenuItem != null)
                {
                    // When the item is a parsed submenu, its nested Item elements follow it in
                    // document order and are already held inside that submenu, so i jumps past
                    // them to avoid adding them again at this level. For example, a submenu item
                    // at position 3 whose menu reports Count(true) of 4 sets i to 7, and the next
                    // pass handles position 8.
                    if (oNetMenuItem.Menus.Count() == 1)
                    {
                        int iNew = 0;
                        var oSubNetMenu = oNetMenuItem.Menus.Item(ref iNew);
                        //Adjust enumeration counter in case we're actually importing multiple
                        //menu items - i correspond to loop over this list, but there may be
                        //more than one item in the import list.
                        i = i + oSubNetMenu.MenuItems.Count(true);
                    }

                    // Items are added in document order, with submenus carried as single items.
                    oNetMenu.MenuItems.Add(ref oNetMenuItem);
                }
                // If there's an add-in section then replace the items with the add-ins.
                if (oNetMenuItem != null && oNetMenuItem.Type == ELSAVIO.Common.Enums.netMenuItemType.UserAddInsList && !skipAddinsSection)
                {
                    if (oNetMenu.MenuItems.Count(false) > 0)
                        // Remove the items added so far, including the one that represents
                        // the ::add-in section:: part of the menu.
                        for (int index = oNetMenu.MenuItems.Count(false) - 1; index >= 0; index--)
                        {
                            oNetMenu.MenuItems.Remove(ref index);
                        }
                    // Null when the add-ins folder is missing or scanning fails early; the menu is
                    // then left without the items already removed.
                    var oSubNetMenu2 = LoadUserAddInsList();
                    if (oSubNetMenu2 != null)
                        for (int j = 0; j < oSubNetMenu2.Count(false); j++)
                        {
                            var oNewNetMenuItem2 = oSubNetMenu2.Item(ref j);
                            if (oNewNetMenuItem2 != null)
                                oNetMenu.MenuItems.Add(ref oNewNetMenuItem2);
                        }
                }
            }

            // Returned even when it has no items.
            return oNetMenu;
        }
        /// <summary>
        /// for both main menu items and sub menu items
        /// </summary>
        private zalteNia.INetMenuItem GetNetMenuItem(System.Xml.Linq.XElement MenuItem, bool skipAddinsSection, string lgId = "en-us")
        {
            // Get the mandatory descendants
            zalteNia.INetMenuItem oNetMenuItem = null;
            // Returns null when the element is null or lacks a Type value; otherwise it returns a
            // new item.
            zalteNia.INetMenuItem oReturnItem = null;

            string sXmlMenuItemType = string.Empty;
            string sNetMenuItemName = string.Empty;
            bool sGrayed = false;
            bool sChecked = false;
            string sIcon = string.Empty;
            string sShortCut = string.Empty;
            string sProgID = string.Empty;
            string sAction = string.Empty;
            string sImageTag = string.Empty;
            string sControlID = string.Empty;
            // Used only as the TryParse target. CommandId is assigned only when the CommandId text
            // parses.
            ELSAVIO.Common.Enums.MICommandId iControlID = ELSAVIO.Common.Enums.MICommandId.Help;
            // Defaults to hidden: an item without a Visible element ends up with Visible false,
            // whatever its type.
            bool bVisible = false;
            string sMenuItemCaption = string.Empty;
            string sValue = string.Empty;
            string sFilename = "";
            string sAssemblyType = "";

            // Null input returns null, and every caller skips it.
            if (MenuItem == null)
                return null;

            if (MenuItem.Elements("Name").Any())
                sNetMenuItemName = MenuItem.Element("Name").Value;
            if (MenuItem.Elements("Grayed").Any())
            {
                sValue = MenuItem.Element("Grayed").Value;
                if (!string.IsNullOrEmpty(sValue))
                    sGrayed = Convert.ToBoolean(sValue);
            }
            if (MenuItem.Elements("Checked").Any())
            {
                sValue = MenuItem.Element("Checked").Value;
                // Same parsing rule and exception as Grayed.
                if (!string.IsNullOrEmpty(sValue))
                    sChecked = Convert.ToBoolean(sValue);
            }
            if (MenuItem.Elements("Icon").Any())
                sIcon = MenuItem.Element("Icon").Value;
            if (MenuItem.Elements("ShortCut").Any())
                sShortCut = TT(MenuItem.Element("ShortCut").Value);
            // An explicit ProgID element takes precedence; Filename and AssemblyType are read only
            // when it is absent.
            if (MenuItem.Elements("ProgID").Any())
            {
                //  standard
                sProgID = MenuItem.Element("ProgID").Value;
            }
            else
            {
                if (MenuItem.Elements("Filename").Any())
                {
                    sFilename = MenuItem.Element("Filename").Value;
                    sFilename = sFilename.Trim();
                }
                if (MenuItem.Elements("AssemblyType").Any())
                {
                    sAssemblyType = MenuItem.Element("AssemblyType").Value;
                    sAssemblyType = sAssemblyType.Trim().ToLower();
                }
                // if both a filename and an assembly type are specified,
                // this is a file reference to a ProgIDFile assembly or a standalone assembly
                if (!string.IsNullOrEmpty(sFilename) && !string.IsNullOrEmpty(sAssemblyType))
                {
                    // Looks in BinariesPath first. If the file is not there, the Filename text is
                    // used as given; Path.Combine would also return it unchanged if it were
                    // already an absolute path.
                    var binariesFile = System.IO.Path.Combine(ELSAVIO.Common.RegistryItem.BinariesPath, sFilename);
                    // Check if the filename exists in the AssemblyPath of the registry
                    // otherwise check the Filename information, for example reinstalling after an upgrade
                    if (!File.Exists(binariesFile))
                        binariesFile = sFilename;

                    string prefix = "progidfile";
                    // AssemblyType is already lowercased, so "Standalone" also matches. For
                    // example, Filename "Tools.dll" with AssemblyType "standalone" gives
                    // "standalonefile|" followed by the resolved path, and any other type gives
                    // the "progidfile|" prefix.
                    if (sAssemblyType == "standalone")
                        prefix = "standalonefile";
                    sProgID = $"{prefix}|{binariesFile}";
                }
            }
            if (MenuItem.Elements("Action").Any())
                sAction = MenuItem.Element("Action").Value;
            if (MenuItem.Elements("ToolbarImageTag").Any())
                sImageTag = MenuItem.Element("ToolbarImageTag").Value;
            if (MenuItem.Elements("CommandId").Any())
                sControlID = MenuItem.Element("CommandId").Value;
            if (MenuItem.Elements("Visible").Any())
            {
                sValue = MenuItem.Element("Visible").Value;
                if (!string.IsNullOrEmpty(sValue))
                    bVisible = Convert.ToBoolean(sValue);
            }
            if (MenuItem.Elements("Type").Any())
                sXmlMenuItemType = MenuItem.Element("Type").Value;
            if (MenuItem.Elements("Caption").Any())
                sMenuItemCaption = TT(MenuItem.Element("Caption").Value);
            // Type is the only mandatory value; name and caption may be missing.
            if (string.IsNullOrEmpty(sXmlMenuItemType))
                return null;

            oNetMenuItem = new CNetMenuItem();
            if (oNetMenuItem == null)
                return null;

            // If sXmlMenuItemType is equal to Menu then we are dealing with a Submenu which has to be built in the same way
            // as a MenuList but also specifies the submenu name
            if (sXmlMenuItemType.ToLower() == "menu")
            {
                oNetMenuItem.Type = ELSAVIO.Common.Enums.netMenuItemType.SubMenu;

                //Get the submenu items as a menu
                zalteNia.INetMenus oSubNetMenus = new CNetMenus();
                zalteNia.INetMenu iNetMenu = null;
                int i = 0;
                // Failure (no SubMenu-typed Menu inside this Item) marks the item Unknown, and it
                // then gets none of the XML properties below.
                if (!GetNetSubMenus(MenuItem, oSubNetMenus, skipAddinsSection))
                    oNetMenuItem.Type = ELSAVIO.Common.Enums.netMenuItemType.Unknown;
                // We only need one menu even though we can have more.
                if (oNetMenuItem.Type == ELSAVIO.Common.Enums.netMenuItemType.SubMenu)
                {
                    // Only the first parsed submenu is attached, even if the Item holds more than
                    // one.
                    if (oSubNetMenus != null && oSubNetMenus.Count() > 0)
                    {
                        iNetMenu = oSubNetMenus.Item(ref i);
                        if (iNetMenu != null)
                        {
                            oNetMenuItem.Menus.Clear();
                            oNetMenuItem.Menus.Add(ref iNetMenu);
                            // The item takes its caption, name and type from the attached submenu;
                            // the Item element's own Caption and Name are ignored.
                            oNetMenuItem.Caption = iNetMenu.Caption;
                            oNetMenuItem.Name = iNetMenu.Name;
                            oNetMenuItem.Type = iNetMenu.Type;
                        }
                    }
                }
            }
            else
            {
                // Get menu item type for non menu.
                ELSAVIO.Common.Enums.netMenuItemType iNetMenuItemType;
                // This overload of Enum.TryParse is case-sensitive and also accepts numeric text.
                // For example, "String" sets String, while "string" falls back to Unknown.
                if (Enum.TryParse(sXmlMenuItemType, out iNetMenuItemType))
                    oNetMenuItem.Type = iNetMenuItemType;
                else
                    oNetMenuItem.Type = ELSAVIO.Common.Enums.netMenuItemType.Unknown;
            }

            // Only String items receive the remaining XML properties. Placeholder and submenu
            // types keep just their type, Visible value and, for submenus, the caption and name
            // copied above.
            switch (oNetMenuItem.Type)
            {
                // Only popup items take their properties from the XML definition
                case ELSAVIO.Common.Enums.netMenuItemType.String:
                    {
                        if (!string.IsNullOrEmpty(sMenuItemCaption))
                            oNetMenuItem.Caption = sMenuItemCaption;
                        if (!string.IsNullOrEmpty(sAction))
                            oNetMenuItem.Action = sAction;
                        oNetMenuItem.Grayed = sGrayed;
                        if (!string.IsNullOrEmpty(sIcon))
                            oNetMenuItem.Icon = sIcon;
                        oNetMenuItem.Checked = sChecked;
                        //Get the menu item
                        if (!string.IsNullOrEmpty(sMenuItemCaption))
                            oNetMenuItem.Caption = sMenuItemCaption;
                        if (!string.IsNullOrEmpty(sNetMenuItemName))
                            oNetMenuItem.Name = sNetMenuItemName;
                        if (!string.IsNullOrEmpty(sProgID))
                            oNetMenuItem.ProgId = sProgID;
                        if (!string.IsNullOrEmpty(sShortCut))
                            oNetMenuItem.ShortCut = sShortCut;
                        if (!string.IsNullOrEmpty(sImageTag))
                            oNetMenuItem.ToolbarImageTag = sImageTag;
                        // Case-sensitive parse of the command name; text that does not parse
                        // leaves CommandId at the item's own default.
                        if (!string.IsNullOrEmpty(sControlID))
                            if (Enum.TryParse(sControlID, out iControlID))
                                oNetMenuItem.CommandId = iControlID;
                        break;
                    }
                default:
                    break;
            }
            // Applied to every type, so submenu and placeholder items also follow the Visible
            // element.
            oNetMenuItem.Visible = bVisible;
            oReturnItem = oNetMenuItem;
            return oReturnItem;
        }

        private string GetAssemblyNamespace(System.Reflection.Assembly asm)
        {
            string result = string.Empty;
            if (asm == null)
                return result;

            foreach (Type t in asm.Modules.First().GetTypes())
                if (result.Length == 0 || t.Namespace.Length < result.Length) result = t.Namespace;

            return result;
        }
        /// <summary>
        /// Loads the most recently used files into Netmenu classes
        /// </summary>
        private CNetMenuItems LoadMostRecentFilesXml(ELSAVIO.Common.Enums.netMenuItemType menuItemType, string strXMLFile)
        {
            // Null is returned whenever no file entry can be produced, and the caller then adds
            // nothing.
            CNetMenuItems oNetMenuItems = null;
            zalteNia.INetMenuItem oNetMenuItem = null;
            string strFullPath = string.Empty;
            // Starts at 1, so captions read "&1 ...", "&2 ..." in list order.
            int iCounter = 1;
            CNetMostRecentFiles oMRU = null;
            List<string> lstFiles = null;

            oMRU = new CNetMostRecentFiles(null, menuItemType, strXMLFile);
            if (oMRU == null)
                return null;

            // An empty settings-file path means there is nothing to load.
            strFullPath = oMRU.MostRecentFileXmlFilename;
            if (string.IsNullOrEmpty(strFullPath))
                return null;
            // Load must succeed before List is read.
            if (!oMRU.Load())
                return null;
            lstFiles = oMRU.List();
            if (lstFiles == null)
                return null;
            // An empty list returns null rather than an empty collection.
            if (lstFiles.Count <= 0)
                return null;

            oNetMenuItems = new CNetMenuItems();
            if (oNetMenuItems == null)
                return null;

            foreach (var path in lstFiles)
            {
                oNetMenuItem = new CNetMenuItem();
                if (oNetMenuItem == null)
                    break;

                oNetMenuItem.Type = ELSAVIO.Common.Enums.netMenuItemType.String;
                oNetMenuItem.Visible = true;
                string sCaption = path;
                // Long paths keep their end, which holds the file name. The last MRFTextLength
                // minus 3 characters are kept and "..." is put in front, so the caption is exactly
                // MRFTextLength long. For example, with a limit of 40 a 55-character path loses
                // its first 18 characters, keeps the last 37, and gains "...".
                if (path.Length > ELSAVIO.Common.TextLength.MRFTextLength)
                {
                    sCaption = path.Remove(0, path.Length - ((int)ELSAVIO.Common.TextLength.MRFTextLength - 3)).Insert(0, "...");
                }
                // ToCaption runs on the already shortened text.
                sCaption = ELSAVIO.Common.PathExtensions.ToCaption(sCaption);
                // The ampersand before the number makes that digit the menu access key in Windows
                // menus; for example, the third file becomes "&3 " followed by its caption.
                oNetMenuItem.Caption = "&" + iCounter.ToString() + " " + sCaption;
                oNetMenuItem.Checked = false;
                oNetMenuItem.Grayed = false;
                // The name keeps the full, untruncated path even when the caption is shortened.
                oNetMenuItem.Name = path;
                oNetMenuItem.ProgId = "mp_soa_cmd_mrulist.application";
                oNetMenuItem.Virtual = true;
                // The action code depends on which recent-file list is being built; other types
                // get an empty action.
                switch (menuItemType)
                {
                    case ELSAVIO.Common.Enums.netMenuItemType.MostRecentProjectFiles:
                        oNetMenuItem.Action = "10"; break;
                    case ELSAVIO.Common.Enums.netMenuItemType.MostRecentSetupFiles:
                        oNetMenuItem.Action = "18"; break;
                    case ELSAVIO.Common.Enums.netMenuItemType.MostRecentLayoutFiles:
                        oNetMenuItem.Action = "20"; break;
                    default:
                        oNetMenuItem.Action = ""; break;
                }
                oNetMenuItems.Add(ref oNetMenuItem);
                // Increments only after a successful add, so the numbering has no gaps.
                iCounter = iCounter + 1;
            }
            return oNetMenuItems;
        }
        /// <summary>
        /// Loads the user's saved scripts into Netmenu classes
        /// </summary>
        private CNetMenuItems LoadUserProgramList()
        {
            // Null only when the scripts folder is missing; an existing folder with no scripts
            // yields an empty collection.
            CNetMenuItems oNetMenuItems = null;
            zalteNia.INetMenuItem oNetMenuItem = null;
            DirectoryInfo oDirInfo = null;
            FileInfo[] oFiles = null;

            string strPath = ELSAVIO.Common.RegistryItem.UserScriptsPath;

            // UserScriptsPath must point at an existing folder; otherwise no script entries are
            // built.
            oDirInfo = new DirectoryInfo(strPath);
            if (!oDirInfo.Exists)
            {
                return null;
            }
            if (oDirInfo == null)
                return null;

            // Only .bas files directly in the folder are listed, in the order GetFiles returns
            // them.
            oFiles = oDirInfo.GetFiles("*.bas");
            if (oFiles == null)
                return null;

            oNetMenuItems = new CNetMenuItems();
            if (oNetMenuItems == null)
                return null;
            foreach (var file in oFiles)
            {
                oNetMenuItem = new CNetMenuItem();
                if (oNetMenuItem == null)
                    break;
                oNetMenuItem.Type = ELSAVIO.Common.Enums.netMenuItemType.String;
                oNetMenuItem.Visible = true;
                // The caption is the file name without its extension, and the name is set to the
                // same text, so the full path is not kept.
                oNetMenuItem.Caption = Path.GetFileNameWithoutExtension(file.FullName);
                oNetMenuItem.Checked = false;
                oNetMenuItem.Grayed = false;
                oNetMenuItem.Name = oNetMenuItem.Caption;
                oNetMenuItem.ProgId = "mp_soa_cmd_userscripts.application";
                oNetMenuItem.Virtual = true;
                oNetMenuItems.Add(ref oNetMenuItem);
            }
            return oNetMenuItems;
        }
        /// <summary>
        /// Pass on available AddIn info to the calling menu.
        /// </summary>
        private zalteNia.INetMenuItems LoadUserAddInsList()
        {
            // Stays null if the folder is missing or an exception occurs before the list is
            // created, and the caller then adds no add-in entries.
            zalteNia.INetMenuItems oNetMenuItems = null;
            try
            {
                bool bContinue = true;
                zalteNia.INetMenuItems oNetMenuItemsSub = null;
                zalteNia.INetMenuItem oNetMenuItem = null;
                DirectoryInfo oDirInfo = null;
                FileInfo[] oDLLFiles = null;
                DirectoryInfo[] oDirs = null;
                zalteNia.INetMenuItem oNetMenuItemSub = null;
                zalteNia.INetMenu oNetMenu = null;
                List<Type> oReqInterface = null;

                //get the add-ins directory
                string strPath = ELSAVIO.Common.RegistryItem.UserAddInsPath;

                // A missing add-ins folder stops the scan without an error.
                oDirInfo = new DirectoryInfo(strPath);
                if (!oDirInfo.Exists || oDirInfo == null)
                    bContinue = false;

                if (bContinue)
                {
                    //get all subdirectories
                    oDirs = oDirInfo.GetDirectories();
                    //if there are no sub Directories, we have a problem
                    if (oDirs == null)
                        bContinue = false;
                }

                if (bContinue)
                {
                    oNetMenuItems = new CNetMenuItems();

                    //GLOG 7794 - require a type that either has the appropriate
                    //interface or supports the required number of arguments for the
                    //AddIn Manager
                    oReqInterface = new List<Type>() { typeof(zalteNia.INetAddInInterface), typeof(zalteNia.INetAddInExtendeded) };

                    //file add-in location, in case support is desired without
                    //copying add-in to network
                    string sFileGroup = System.IO.Path.Combine(strPath, "Add-In Info.dll");
                    if (System.IO.File.Exists(sFileGroup))
                    {
                        oNetMenuItem = new CNetMenuItem{Type = ELSAVIO.Common.Enums.netMenuItemType.String,
                                                               Visible = true,
                                                               Caption = System.IO.Path.GetFileNameWithoutExtension(sFileGroup),
                                                               Checked = false,
                                                               Grayed = false,
                                                               Name = sFileGroup,
                                                               ProgId = "mp_soa_cmd_useraddins.application",
                                                               Virtual = true};
                        oNetMenuItems.Add(ref oNetMenuItem);
                    }

                    foreach (DirectoryInfo oTmpDir in oDirs)
                    {
                        //get all the DLL file for the add-ins.
                        oDLLFiles = oTmpDir.GetFiles("*.dll", SearchOption.TopDirectoryOnly);
                        //If for some reason we get nothing, what we have is a problem
                        if (oDLLFiles == null)
                            bContinue = false;

                        if (bContinue)
                        {
                            // Folders with no DLL files get no entry. A folder whose DLLs all fail
                            // the interface check still gets a submenu, which is then empty.
                            if (oDLLFiles.Count() > 0)
                            {
                                //add the subfolder name to the menu.
                                oNetMenuItemSub = new CNetMenuItem{Type = ELSAVIO.Common.Enums.netMenuItemType.SubMenu,
                                                                         Visible = true,
                                                                         Caption = oTmpDir.Name,
                                                                         Checked = false,
                                                                         Grayed = false,
                                                                         Name = "AddInFolder-" + oTmpDir.Name,
                                                                         Virtual = true};
                                oNetMenu = new CNetMenu{Type = ELSAVIO.Common.Enums.netMenuItemType.SubMenu,
                                                           Caption = oTmpDir.Name,
                                                           Name = oNetMenuItemSub.Caption};

                                // DLL entries are added through this reference to the submenu's
                                // item collection.
                                oNetMenuItemsSub = oNetMenu.MenuItems;
                                foreach (FileInfo oTmpDLL in oDLLFiles)
                                {
                                    List<Type> lstTypes = null;
                                    if (File.Exists(oTmpDLL.FullName))
                                        lstTypes = ELSAVIO.Common.CNetClassMethods.GetSubclassesOfAssembly(oTmpDLL.FullName, oReqInterface);
                                    if (lstTypes != null && lstTypes.Count > 0)
                                    {
                                        oNetMenuItem = new CNetMenuItem{Type = ELSAVIO.Common.Enums.netMenuItemType.String,
                                                                               Visible = true,
                                                                               Caption = System.IO.Path.GetFileNameWithoutExtension(oTmpDLL.FullName),
                                                                               Checked = false,
                                                                               Grayed = false,
                                                                               Name = oTmpDLL.FullName,
                                                                               ProgId = "mp_soa_cmd_useraddins.application",
                                                                               Virtual = true};
                                        oNetMenuItemsSub.Add(ref oNetMenuItem);
                                    }
                                }
                                //Add the submenus to the add-ins menu
                                oNetMenuItemSub.Menus.Add(ref oNetMenu);
                                oNetMenuItems.Add(ref oNetMenuItemSub);
                            }
                        }
                    }
                }
            }
            catch(System.Exception oE)
            {
                // Any exception is logged, and whatever list was built up to that point, possibly
                // null or partly filled, is returned.
                ELSAVIO.Common.Logging.Logger.Error(oE, 866, "LoadUserAddInsList");
            }
            return oNetMenuItems;
        }

        #endregion
        #region Properties
        //GLOG 5886: Path is not hard-coded any more
        public string XmlMainMenusFilename
        {
            // Read from RegistryItem.MainframeMenusFile on each access; the value is not cached
            // here.
            get { return ELSAVIO.Common.RegistryItem.MainframeMenusFile; }
        }
        /// <summary>
        /// Zero-based. Index equal to Count() appends; a larger index throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void Insert(ref int Index, ref zalteNia.INetMenu Item) { _Collection.Insert(Index, Item); }

        #endregion
    }
}
