// Stand-in for the command bar types of the command bars ActiveX (ICommandBar, CommandBar,
// MenuBar, StateOptions, CommandBarsOptions): a bar is a WinForms ToolStrip (the menu bar a
// MenuStrip, a popup's bar its drop-down) that AxCommandBars lays out.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XtremeCommandBars
{
    public interface ICommandBar
    {
        string Title { get; set; }
        bool Visible { get; set; }
        XTPBarPosition Position { get; set; }
        int BarID { get; set; }
        int hWnd { get; }
        CommandBarControls Controls { get; }
        void GetWindowRect(ref int Left, ref int Top, ref int Right, ref int Bottom);
    }

    public class CommandBar : ICommandBar
    {
        internal readonly ToolStrip Strip;
        internal readonly CommandBar ParentBar;
        // Set by the owner of a top bar: a click on a control, and a change of Visible or Position.
        internal Action<CommandBarControl> Executed;
        internal Action<CommandBar> VisibleChanged;
        internal Action LayoutChanged;
        internal int Row;
        internal int X;
        private readonly CommandBarControls _controls;
        private XTPBarPosition _position;
        private bool _visible = true;

        internal CommandBar(string title, ToolStrip strip, CommandBar parentBar = null)
        {
            Strip = strip;
            ParentBar = parentBar;
            _controls = new CommandBarControls(this);
            Title = title;
        }

        /// <summary>
        /// The control that shows the bar on the frame.
        /// </summary>
        internal virtual Control View => Strip;

        internal virtual bool Shows(CommandBarControl control) => true;

        internal virtual int PreferredHeight => StripHeight(Strip);

        // From the items' own sizes: a strip's PreferredSize follows the items' current height,
        // which grows with the strip under Mono.
        internal static int StripHeight(ToolStrip strip)
        {
            int height = strip.Font.Height;
            foreach (ToolStripItem item in strip.Items)
                if (item.Available) height = Math.Max(height, item.GetPreferredSize(Size.Empty).Height + item.Margin.Vertical);
            return height + strip.Padding.Vertical;
        }

        /// <summary>
        /// A stretched bar takes the rest of its row.
        /// </summary>
        internal virtual bool Stretched => false;

        internal CommandBar Root => ParentBar == null ? this : ParentBar.Root;

        public string Title
        {
            get => Strip.Text;
            set => Strip.Text = value;
        }

        public bool Visible
        {
            get => _visible;
            set
            {
                if (_visible == value) return;
                _visible = value;
                View.Visible = value;
                VisibleChanged?.Invoke(this);
            }
        }

        public XTPBarPosition Position
        {
            get => _position;
            set { _position = value; LayoutChanged?.Invoke(); }
        }

        public int BarID { get; set; }

        public int hWnd => Strip.Handle.ToInt32();

        public CommandBarControls Controls => _controls;

        public void GetWindowRect(ref int Left, ref int Top, ref int Right, ref int Bottom)
        {
            Rectangle r = View.RectangleToScreen(View.ClientRectangle);
            Left = r.Left;
            Top = r.Top;
            Right = r.Right;
            Bottom = r.Bottom;
        }
    }

    public class MenuBar : CommandBar
    {
        internal MenuBar(string title) : base(title, new MenuStrip { Dock = DockStyle.None, AutoSize = false, LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow })
        {
        }

        public bool ShowGripper
        {
            get => Strip.GripStyle == ToolStripGripStyle.Visible;
            set => Strip.GripStyle = value ? ToolStripGripStyle.Visible : ToolStripGripStyle.Hidden;
        }

        internal XTPToolBarFlags DockingFlags = XTPToolBarFlags.xtpFlagStretched;

        internal override bool Stretched => (DockingFlags & XTPToolBarFlags.xtpFlagStretched) != 0;

        public void EnableDocking(XTPToolBarFlags dwFlags)
        {
            DockingFlags = dwFlags;
            LayoutChanged?.Invoke();
        }
    }

    /// <summary>
    /// What SaveStateToString and LoadStateFromString take into account; the stand-in writes the
    /// bars' visible state whatever is set here.
    /// </summary>
    public class StateOptions
    {
        public bool LoadSilent { get; set; }
        public bool SaveOnlyCustomized { get; set; }
        public bool SaveOriginalControls { get; set; }
        public bool SerializeDesignerControls { get; set; }
        public bool SerializeControls { get; set; }
        public bool SerializeImages { get; set; }
        public bool SerializeLayout { get; set; }
        public bool SerializeOptions { get; set; }
    }

    public class CommandBarsOptions
    {
        public bool UseDisabledIcons { get; set; }
    }
}
