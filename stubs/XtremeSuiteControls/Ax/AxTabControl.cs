// Stand-in for the suite controls' tab control ActiveX (AxTabControl): a plain WinForms control,
// not an AxHost, showing its items as the tabs of a WinForms TabControl, each tab holding the
// control whose window handle it was given. OcxState is kept and ignored.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using XtremeSuiteControls;
using TabControl = System.Windows.Forms.TabControl;

namespace AxXtremeSuiteControls
{
    public class AxTabControl : Control, ISupportInitialize
    {
        private readonly TabControl _tabs = new TabControl { Dock = DockStyle.Fill };
        private readonly List<TabItem> _items = new List<TabItem>();

        public AxTabControl()
        {
            Controls.Add(_tabs);
        }

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public int ItemCount => _items.Count;

        /// <summary>
        /// The item at the 0-based index.
        /// </summary>
        public TabControlItem Item(int Index) => _items[Index];

        /// <summary>
        /// Inserts a tab at Index (at the end when past it) showing the control of the window handle
        /// hWnd; Image is the tab's image index.
        /// </summary>
        public TabControlItem InsertItem(int Index, string Caption, int hWnd, int Image)
        {
            TabItem item = new TabItem(_tabs, Caption, Image);
            Control content = Control.FromHandle(new IntPtr(hWnd));
            if (content != null)
            {
                content.Dock = DockStyle.Fill;
                item.Page.Controls.Add(content);
            }
            int index = Math.Max(0, Math.Min(Index, _items.Count));
            _items.Insert(index, item);
            _tabs.TabPages.Insert(index, item.Page);
            return item;
        }

        public void RemoveItem(int Index)
        {
            _tabs.TabPages.Remove(_items[Index].Page);
            _items.RemoveAt(Index);
        }

        private sealed class TabItem : TabControlItem
        {
            private readonly TabControl _tabs;
            internal readonly TabPage Page;

            internal TabItem(TabControl tabs, string caption, int image)
            {
                _tabs = tabs;
                Page = new TabPage(caption) { ImageIndex = image };
            }

            public object Tag { get; set; }

            public bool Selected
            {
                get => _tabs.SelectedTab == Page;
                set { if (value) _tabs.SelectedTab = Page; }
            }
        }
    }
}
