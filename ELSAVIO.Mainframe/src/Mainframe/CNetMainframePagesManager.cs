/*
 * Each page pairs a pane of the main window's docking pane manager with the component it hosts.
 * AddPage looks up the ProgId's component info, creates and names the component, gives it a new
 * pane id, docks its window to the right, records the page in CNetPanes and then calls the
 * page-created handler. Pages are found by component name or by the pane's window handle. Every
 * removal goes through one Close path that closes the component and the pane, drops the page from
 * the list and calls the page-closed handler. CNetPagesDockingPane saves and loads the docking
 * layout as a string through the same docking pane manager, read at each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using AxXtremeDockingPane;
using XtremeDockingPane;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using lorbeVio;
using zalteNia;

namespace ELSAVIO.Mainframe
{
    /// <summary>
    /// The docked viewer pages of the main window: each page is a pane of the main docking pane
    /// manager that shows one component.
    /// </summary>
    public class CNetMainframePagesManager : INetMainframePagesManager
    {
        private readonly CNetMainframe _mainframe;
        private readonly CNetPanes _panes = new CNetPanes();
        /// <summary>
        /// The default object's OnPageCreated is null, so no handler runs until a caller sets one
        /// or replaces the object through SetPageCreatedEvent.
        /// </summary>
        private INetPageViewerPageCreatedEvent _pageCreatedEvent = new CNetPageViewerPageCreatedEvent();
        private INetPageViewerPageClosedEvent _pageClosedEvent = new CNetPageViewerPageClosedEvent();
        /// <summary>
        /// Pane ids are counted up from here, so the first page gets 101 and the next 102. The
        /// counter never goes back when pages close, so this manager does not reuse an id.
        /// </summary>
        private int _lastPaneId = 100;
        private readonly CNetPagesDockingPane _dockingPane;

        public CNetMainframePagesManager(CNetMainframe mainframe)
        {
            _mainframe = mainframe;
            _dockingPane = new CNetPagesDockingPane(mainframe);
        }

        public INetPanes Panes
        {
            get { return _panes; }
        }

        public INetPageViewerPageCreatedEvent PageCreatedEvent
        {
            get { return _pageCreatedEvent; }
        }

        public INetPageViewerPageClosedEvent PageClosedEvent
        {
            get { return _pageClosedEvent; }
        }

        internal void SetPageCreatedEvent(INetPageViewerPageCreatedEvent value)
        {
            _pageCreatedEvent = value;
        }

        internal void SetPageClosedEvent(INetPageViewerPageClosedEvent value)
        {
            _pageClosedEvent = value;
        }

        public IXtremeDockingPane DockingPane
        {
            get { return _dockingPane; }
        }

        public eViewerAddingType AddingType { get; set; }

        /// <summary>
        /// Creates the component of progId in a new pane docked at the main window and tells the
        /// page-created handler about it.
        /// </summary>
        public IComponentInterface AddPage(INetManager Manager, int iRows, int iColumns, string ProgId, out int paneId, eControlType ctrlType = eControlType.Unknown, int copyPaneId = -1)
        {
            // Set before the try so that the out parameter has a value on every early return; 0
            // means no pane id was given.
            paneId = 0;
            try
            {
                string location, classname, captiontype, type, cpu;
                // An unknown ProgId returns null before anything is created, and paneId stays 0.
                if (!Globals.GetNETComponentInfo(ProgId, out location, out classname, out captiontype, out type, out cpu)) return null;

                CNetPaneComponent component = new CNetPaneComponent(ref Manager, iRows, iColumns, ctrlType, classname, ProgId, captiontype);
                if (!component.Create()) return null;
                // The name is generated against the manager's existing components. Find, GetPageId
                // and the page-closed event all depend on it.
                component.Name = Globals.GenerateName(Manager.Components, ProgId);

                // Incremented only after the component has been created, so a failed lookup or
                // Create uses up no id.
                paneId = ++_lastPaneId;
                // Without a docking pane manager the pane is null. The component is still created
                // and recorded, but it is not docked and its page's hWnd reads 0.
                Pane pane = _mainframe.MainDockingPaneManager?.CreatePane(paneId, 300, 300, DockingDirection.DockRightOf, null);
                if (pane != null)
                {
                    pane.Title = captiontype;
                    // Gives the component's window to the pane to host.
                    pane.Handle = component.hWnd;
                }
                INetPane netPane = new CNetPane(paneId, pane, component, ctrlType);
                object missing = Type.Missing;
                // CNetPanes.Add ignores Key, Before and After. Type.Missing only fills the
                // optional ref parameters.
                _panes.Add(ref netPane, ref missing, ref missing, ref missing);

                // The handler is read once into a local so that the null check and the call use
                // the same delegate.
                NetPageViewerPageCreatedEvent created = _pageCreatedEvent?.OnPageCreated;
                if (created != null)
                    created(this, new CNetPageViewerPageCreatedEventsArgs(_pageCreatedEvent.List, component, ProgId, ctrlType));
                return component;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // An exception thrown after the pane id was taken returns null but leaves paneId
                // set to that id.
                return null;
            }
        }

        public IComponentInterface SetChildPage(int PageId, INetManager Manager, int iRows, int iColumns, string ProgId, eControlType ctrlType, eViewerAddingType addingType = eViewerAddingType.None)
        {
            int paneId;
            // Every call adds a new page exactly as AddPage does; pageId and addingType have no
            // effect.
            return AddPage(Manager, iRows, iColumns, ProgId, out paneId, ctrlType);
        }

        public Pane GetPage(string ComponentName)
        {
            return _panes.Find(ComponentName)?.View;
        }

        public int GetPageId(string ComponentName)
        {
            CNetPane pane = _panes.Find(ComponentName);
            // -1 when no page's component has that name. Number is a long, but pane ids come from
            // the int counter and fit an int.
            return pane != null ? (int)pane.Number : -1;
        }

        public bool ClosePage(INetManager Manager, int PageHandle)
        {
            // Matches on the pane's handle. A page without a pane reports 0 here.
            CNetPane pane = _panes.Items.FirstOrDefault(p => p.hWnd == PageHandle);
            return pane != null && Close(pane);
        }

        public bool AlertPageCreated(eControlType ctrlType)
        {
            // Flags every page of that control type, and returns true even when none match.
            foreach (CNetPane pane in _panes.Items.Where(p => p.ControlType == ctrlType)) pane.AlertPageInvoked = true;
            return true;
        }

        /// <summary>
        /// Closes the pages whose control type is listed; with no list every page is closed.
        /// </summary>
        public bool CloseAllViewerServerPanels(List<eControlType> contrType)
        {
            // Iterates over a copy because Close removes pages from Items, and changing a List
            // while enumerating it throws.
            foreach (CNetPane pane in _panes.Items.ToList())
            {
                // The result of each Close is ignored; the method returns true in all cases.
                if (contrType == null || contrType.Contains(pane.ControlType)) Close(pane);
            }
            return true;
        }

        private bool Close(CNetPane pane)
        {
            // The name is read before closing so that the closed handler still receives it. A page
            // with no name skips the handler.
            string name = pane.Component?.Name;
            bool closed = pane.Close();
            // The page leaves the list even when its component's Close returns false.
            _panes.Items.Remove(pane);
            NetPageViewerPageClosedEvent handler = _pageClosedEvent?.OnPageClosed;
            if (handler != null && !string.IsNullOrEmpty(name)) handler(this, new CNetPageViewerPageClosedEventsArgs(name));
            return closed;
        }
    }

    /// <summary>
    /// The docking state of the pages: the main window's docking pane manager holds their panes.
    /// </summary>
    public class CNetPagesDockingPane : IXtremeDockingPane, IXtremeDockingPaneOptions
    {
        private readonly CNetMainframe _mainframe;

        public CNetPagesDockingPane(CNetMainframe mainframe)
        {
            _mainframe = mainframe;
        }

        public IXtremeDockingPaneOptions Options
        {
            get { return this; }
        }

        public bool HideClient { get; set; }

        public string SaveStateToString()
        {
            // Gives an empty string when there is no docking pane manager.
            return _mainframe.MainDockingPaneManager?.SaveStateToString() ?? string.Empty;
        }

        public bool LoadStateFromString(string strXml)
        {
            if (_mainframe.MainDockingPaneManager == null) return false;
            _mainframe.MainDockingPaneManager.LoadStateFromString(strXml);
            // True means only that the string was handed to the manager, which reports nothing
            // back here.
            return true;
        }
    }

    /// <summary>
    /// One docked page: the pane and the component it shows.
    /// </summary>
    public class CNetPane : INetPane
    {
        private readonly int _number;
        private readonly INetPaneComponent _component;

        public CNetPane(int number, Pane view, INetPaneComponent component, eControlType controlType)
        {
            _number = number;
            View = view;
            _component = component;
            ControlType = controlType;
        }

        internal Pane View { get; }

        public bool Create(ref INetManager Manager, long lPageNumber, int iRows, int iColumns, eControlType ControlType, string Name, string ProgId, string strTitle)
        {
            // Ignores every argument and calls the component's Create again; returns false without
            // a component.
            return _component != null && _component.Create();
        }

        public bool AlertPageInvoked { get; set; }

        public int hWnd
        {
            // 0 when the page has no pane.
            get { return View != null ? View.Handle : 0; }
        }

        public INetPaneComponent Component
        {
            get { return _component; }
        }

        public long Number
        {
            get { return _number; }
        }

        public bool Close()
        {
            // A page with no component counts as closed. The pane is closed whatever the component
            // returns.
            bool closed = _component == null || _component.Close();
            View?.Close();
            return closed;
        }

        public string Title
        {
            set { if (View != null) View.Title = value; }
        }

        public bool AttachToPanel(int paneId)
        {
            return false;
        }

        public INetStorage GetComponentLayout()
        {
            return null;
        }

        public eControlType ControlType { get; }
    }

    /// <summary>
    /// The pages of the main window, 1-based like the other collections.
    /// </summary>
    public class CNetPanes : INetPanes
    {
        /// <summary>
        /// Internal so that the pages manager can search and remove entries directly. The list is
        /// 0-based behind the 1-based indexer.
        /// </summary>
        internal readonly List<CNetPane> Items = new List<CNetPane>();

        public void Add(ref INetPane oControl, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            // The cast throws InvalidCastException for any INetPane that is not a CNetPane.
            Items.Add((CNetPane)oControl);
        }

        public int Count()
        {
            return Items.Count;
        }

        public IEnumerator GetEnumerator()
        {
            return Items.GetEnumerator();
        }

        public INetPane this[object key]
        {
            get
            {
                // String keys look up pages by component name. Other keys are converted to an int
                // and used as a 1-based index: key 1 gives Items[0], and out-of-range numbers give
                // null.
                if (key is string name) return Find(name);
                int index = Convert.ToInt32(key);
                return index >= 1 && index <= Items.Count ? Items[index - 1] : null;
            }
        }

        public void Clear()
        {
            Items.Clear();
        }

        internal CNetPane Find(string componentName)
        {
            // Comparison ignores case, and with duplicate names the first page added wins.
            return Items.FirstOrDefault(p => string.Equals(p.Component?.Name, componentName, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>What a page creator hands to the page-created handler.</summary>
    public class CNetPageViewerPageCreatedEvent : INetPageViewerPageCreatedEvent
    {
        public ArrayList List { get; set; }
        public IComponentInterface Component { get; set; }
        public string ComponentProgId { get; set; }
        public eControlType ControlType { get; set; }
        /// <summary>
        /// AddPage invokes this handler after a page has been created; while it is null no one is
        /// told.
        /// </summary>
        public NetPageViewerPageCreatedEvent OnPageCreated { get; set; }
    }

    /// <summary>What the page-closed handler is told.</summary>
    public class CNetPageViewerPageClosedEvent : INetPageViewerPageClosedEvent
    {
        public string ComponentName { get; set; }
        public string ComponentProgId { get; set; }
        public NetPageViewerPageClosedEvent OnPageClosed { get; set; }
    }
}
