// Stand-in for the tabbed toolbar of the command bars ActiveX (ITabToolBar, TabToolBar,
// TabControlItem, TabPaintManager): a row of category tabs above a ToolStrip that shows the
// controls whose Category is the selected tab.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace XtremeCommandBars
{
    /// <summary>
    /// Some members here do less than their ActiveX counterparts in the TabbedToolBar below.
    /// </summary>
    public interface ITabToolBar
    {
        string Title { get; set; }
        XTPBarPosition Position { get; set; }
        CommandBarControls Controls { get; }
        bool Visible { get; set; }
        int hWnd { get; }
        int CategoryCount { get; }
        TabControlItem get_Category(int Index);
        TabControlItem InsertCategory(int Index, string Category);
        TabPaintManager TabPaintManager { get; }
        bool ShowTextBelowIcons { get; set; }
        bool AllowReorder { get; set; }
        bool ContextMenuPresent { get; set; }
        bool CustomizeDialogPresent { get; set; }
        bool ShowExpandButton { get; set; }
        int MinimumWidth { get; set; }
        void SetIconSize(int cx, int cy);
        void UpdateTabs();
        void RecalcLayout();
        void RedrawBar();
    }

    public interface TabToolBar : ITabToolBar, ITabToolBarEvents_Event
    {
    }

    public class TabControlItem
    {
        internal readonly ToolStripButton Button = new ToolStripButton { CheckOnClick = false };

        internal TabControlItem(string caption)
        {
            Button.Text = caption;
        }

        public string Caption
        {
            get => Button.Text;
            set => Button.Text = value;
        }

        public bool Enabled
        {
            get => Button.Enabled;
            set => Button.Enabled = value;
        }
    }

    public class TabPaintManager
    {
        /// <summary>
        /// Both values are only stored here. The tab row stays a plain ToolStrip of buttons
        /// whatever they hold, while the ActiveX paint manager draws its tabs in the chosen
        /// appearance and justifies rows of tabs by them.
        /// </summary>
        public XTPTabAppearanceStyle Appearance { get; set; }
        public bool MultiRowJustified { get; set; }
    }

    internal sealed class TabbedToolBar : CommandBar, TabToolBar
    {
        private readonly ToolStrip _tabs = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
        private readonly Panel _view = new Panel();
        private readonly List<TabControlItem> _categories = new List<TabControlItem>();
        private TabControlItem _selected;
        private bool _showTextBelowIcons;

        internal TabbedToolBar(string title) : base(title, new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden })
        {
            _view.Controls.Add(Strip);
            _view.Controls.Add(_tabs);
        }

        internal override Control View => _view;

        internal override bool Shows(CommandBarControl control) => _selected != null && control.Category == _selected.Caption;

        internal override int PreferredHeight => StripHeight(_tabs) + StripHeight(Strip);

        internal override bool Stretched => true;

        public int CategoryCount => _categories.Count;

        public TabControlItem get_Category(int Index) => _categories[Index];

        /// <summary>
        /// An index past the last tab adds the tab at the end. The first tab is selected.
        /// </summary>
        public TabControlItem InsertCategory(int Index, string Category)
        {
            TabControlItem item = new TabControlItem(Category);
            int index = Index < 0 || Index > _categories.Count ? _categories.Count : Index;
            _categories.Insert(index, item);
            _tabs.Items.Insert(index, item.Button);
            item.Button.Click += (s, e) => Select(item);
            if (_selected == null) Select(item);
            return item;
        }

        private void Select(TabControlItem item)
        {
            _selected = item;
            foreach (TabControlItem category in _categories)
                category.Button.Checked = category == item;
            UpdateTabs();
        }

        public TabPaintManager TabPaintManager { get; } = new TabPaintManager();

        public bool ShowTextBelowIcons
        {
            get => _showTextBelowIcons;
            set
            {
                _showTextBelowIcons = value;
                foreach (ToolStripItem item in Strip.Items)
                    item.TextImageRelation = value ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
            }
        }

        /// <summary>
        /// These four are only stored and read back. This bar offers no tab reordering, context
        /// menu, customize dialog entry or expand button whatever they hold, while the ActiveX bar
        /// acts on each setting.
        /// </summary>
        public bool AllowReorder { get; set; }
        public bool ContextMenuPresent { get; set; }
        public bool CustomizeDialogPresent { get; set; }
        public bool ShowExpandButton { get; set; }

        public int MinimumWidth
        {
            get => _view.MinimumSize.Width;
            set => _view.MinimumSize = new Size(value, 0);
        }

        public void SetIconSize(int cx, int cy)
        {
            Strip.ImageScalingSize = new Size(cx, cy);
        }

        /// <summary>
        /// Shows the controls of the selected tab.
        /// </summary>
        public void UpdateTabs()
        {
            foreach (CommandBarControl control in Controls)
                control.UpdateAvailable();
            LayoutChanged?.Invoke();
        }

        public void RecalcLayout()
        {
            LayoutChanged?.Invoke();
        }

        public void RedrawBar()
        {
            _view.Invalidate(true);
        }
    }
}
