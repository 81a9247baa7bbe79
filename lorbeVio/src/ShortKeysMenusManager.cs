/*
 * Turns keyboard shortcuts declared on menu items into a lookup table and uses it to forward
 * matching key-down messages to another window. The table is loaded once, on the first
 * FindShortCut call, from the main menu file and cached in a static list. PreFilterMessage reads
 * the current modifier keys and looks up the pressed key. When any shortcut matches, it reposts
 * the message with the modifiers packed into LParam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common;
using zalteNia;

namespace lorbeVio
{
    public class ShortKeysMenusManager
    {
        # region Declarations

        /// <summary>
        /// Bit flags OR-ed into the reposted LParam; e.g. Ctrl with Shift gives 4 | 2 = 6.
        /// </summary>
        public const uint VK_SHIFT = 2;
        public const uint VK_CONTROL = 4;
        public const uint VK_MENU = 8;

        /// <summary>
        /// Null until first use; filled once by LoadShortCuts and then reused for every lookup.
        /// </summary>
        private static List<(bool ctrl, bool alt, bool shift, Keys key, string name, string progid, string action)> MainframeShortCuts;

        #endregion

        #region API

        public static List<(bool ctrl, bool alt, bool shift, Keys key, string name, string progid, string action)> FindShortCut(bool ctrl, bool alt, bool shift, System.Windows.Forms.Keys key)
        {
            if (MainframeShortCuts == null)
                MainframeShortCuts = LoadShortCuts();
            // Every flag and the key must match exactly, so Ctrl+S does not match a Ctrl+Shift+S
            // entry; several menu items may share one combination and all are returned.
            return MainframeShortCuts.Where(x => x.ctrl == ctrl && x.alt == alt && x.shift == shift && x.key == key).Select(x => x).ToList();
        }

        public static bool PreFilterMessage(ref System.Windows.Forms.Message m, object wrapper, IntPtr managerHandler)
        {
            bool paash = false;

            try
            {
                const int WM_KEYDOWN = 0x100;

                switch (m.Msg)
                {
                    case WM_KEYDOWN:
                        {
                            var ctrl = (Control.ModifierKeys & Keys.Control) != 0;
                            var alt = (Control.ModifierKeys & Keys.Alt) != 0;
                            var shift = (Control.ModifierKeys & Keys.Shift) != 0;
                            var key = m.WParam.ToInt32();
                            var res = FindShortCut(ctrl,alt, shift, (Keys)key);


                            if (res.Count > 0)
                            {
                                UInt32 si = 0;
                                if(ctrl) si = si | VK_CONTROL;
                                if (alt) si = si | VK_MENU;
                                if (shift) si = si | VK_SHIFT;

                                // The original LParam is replaced by the modifier bits before
                                // posting, so the receiving window gets the modifier state in
                                // place of the usual key-down data.
                                m.LParam = new IntPtr(si);

                                // HandleRef keeps wrapper reachable during the call. After
                                // posting, true is returned; any exception is logged and false is
                                // returned.
                                NativeMethods.PostMessage(new System.Runtime.InteropServices.HandleRef(wrapper, managerHandler), Convert.ToUInt32(m.Msg), m.WParam, m.LParam);

                                paash = true;
                            }
                            break;
                        }
                }
            }
            catch (Exception exc)
            {
                ELSAVIO.Common.Logging.Logger.Error(exc, 71, "PreFilterMessage");
            }

            return paash;
        }

        #endregion

        #region Implementation

        private static List<(bool ctrl, bool alt, bool shift, Keys key, string name, string progid, string action)> LoadShortCuts()
        {
            List<(bool ctrl, bool alt, bool shift, Keys key, string name, string progid, string action)> list =
                new List<(bool ctrl, bool alt, bool shift, Keys key, string name, string progid, string action)>();

            bool xmlfile = true;

            CNetMenus objMenus = new CNetMenus();
            //Load all possible Menus to find menu short-keys
            string strFilename = objMenus.XmlMainMenusFilename;
            objMenus.Load(strFilename, true, xmlfile);

            foreach (INetMenu objMenu in objMenus)
            {
                foreach (INetMenuItem objMenuItem in objMenu.MenuItems)
                {
                    // Grayed items and items without a shortcut are skipped.
                    if ((!string.IsNullOrEmpty(objMenuItem.ShortCut)) && (!objMenuItem.Grayed))
                    {
                        // Parses text such as "Ctrl+Shift+F5": each modifier word sets its flag
                        // and is removed, the plus signs are dropped, and the rest, "F5", must
                        // parse as a Keys name. Text that does not parse is dropped silently.
                        string s = objMenuItem.ShortCut;
                        bool ctrl = s.Contains("Ctrl");
                        if (ctrl) s = s.Replace("Ctrl", "");

                        bool alt = s.Contains("Alt");
                        if (alt) s = s.Replace("Alt", "");

                        bool shift = s.Contains("Shift");
                        if (shift) s = s.Replace("Shift", "");

                        s = s.Replace("+", "");

                        Keys k;
                        if (Enum.TryParse<Keys>(s, out k))
                            list.Add((ctrl, alt, shift, k, objMenuItem.Name, objMenuItem.ProgId, objMenuItem.Action));
                    }

                }
            }
            return list;
        }
        #endregion
    }

}
