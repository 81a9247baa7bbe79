// Stand-in for the command bars ActiveX control (AxCommandBars): a plain WinForms control, not an
// AxHost. Docked at the top of its form, it lays out the menu bar (a MenuStrip) and the toolbars
// (ToolStrips) in rows, and puts the status bar (a StatusStrip) at the bottom of the form. A click
// on a control raises Execute with that control. OcxState is kept and ignored.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using XtremeCommandBars;
using StatusBar = XtremeCommandBars.StatusBar;

namespace AxXtremeCommandBars
{
    public class AxCommandBars : Control, ISupportInitialize, CommandBars
    {
        private readonly List<CommandBar> _bars = new List<CommandBar>();
        private readonly StatusBar _statusBar = new StatusBar();
        private Control _frame;
        private bool _layingOut;
        private bool _raisingResize;

        public event _DCommandBarsEvents_ExecuteEventHandler Execute;
        public event EventHandler ResizeEvent;
        public event _DCommandBarsEvents_GetClientBordersWidthEventHandler GetClientBordersWidth;
        public event _DCommandBarsEvents_ToolBarVisibleChangedEventHandler ToolBarVisibleChanged;

        public AxHost.State OcxState { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public StatusBar StatusBar => _statusBar;

        public CommandBarsOptions Options { get; } = new CommandBarsOptions();

        public int Count => _bars.Count;

        /// <summary>
        /// The bars in the order they were added, from 1.
        /// </summary>
        public CommandBar this[int Index] => _bars[Index - 1];

        public MenuBar AddMenuBar(string Title)
        {
            MenuBar bar = new MenuBar(Title);
            Attach(bar);
            return bar;
        }

        /// <summary>
        /// Adds a toolbar on a row of its own.
        /// </summary>
        public CommandBar Add(string Title, XTPBarPosition Position)
        {
            CommandBar bar = new CommandBar(Title, new ToolStrip { Dock = DockStyle.None, AutoSize = false, LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow });
            Attach(bar);
            bar.Position = Position;
            return bar;
        }

        public TabToolBar AddTabToolBar(string Title)
        {
            TabbedToolBar bar = new TabbedToolBar(Title);
            Attach(bar);
            return bar;
        }

        private void Attach(CommandBar bar)
        {
            bar.Executed = control => Execute?.Invoke(this, new _DCommandBarsEvents_ExecuteEvent(control));
            bar.VisibleChanged = b =>
            {
                RecalcLayout();
                ToolBarVisibleChanged?.Invoke(this, new _DCommandBarsEvents_ToolBarVisibleChangedEvent(b));
            };
            bar.LayoutChanged = RecalcLayout;
            bar.Row = _bars.Count == 0 ? 0 : _bars.Max(b => b.Row) + 1;
            _bars.Add(bar);
            Controls.Add(bar.View);
            RecalcLayout();
        }

        public void DeleteAll()
        {
            foreach (CommandBar bar in _bars)
                Controls.Remove(bar.View);
            _bars.Clear();
            RecalcLayout();
        }

        /// <summary>
        /// The stand-in's bars have no customization and no MDI client: both calls change nothing.
        /// </summary>
        public void EnableCustomization(bool Enable)
        {
        }

        public void SetMDIClient(int hWnd)
        {
        }

        /// <summary>
        /// Docks Bar on the row at the screen point Left, Top, after the bars left of that point; a
        /// point below every row starts a new row.
        /// </summary>
        public void DockToolBar(CommandBar Bar, int Left, int Top, XTPBarPosition Position)
        {
            Point point = PointToClient(new Point(Left, Top));
            CommandBar onRow = _bars.FirstOrDefault(b => b != Bar && b.Visible && b.View.Top <= point.Y && point.Y < b.View.Bottom);
            Bar.Row = onRow != null ? onRow.Row : _bars.Max(b => b.Row) + 1;
            Bar.X = point.X;
            Bar.Position = Position;
            RecalcLayout();
        }

        /// <summary>
        /// Places the visible bars row by row, each row left to right; a stretched bar takes the
        /// rest of its row.
        /// </summary>
        public void RecalcLayout()
        {
            if (_layingOut) return;
            _layingOut = true;
            try
            {
                int y = 0;
                foreach (IGrouping<int, CommandBar> row in _bars.Where(b => b.Visible).GroupBy(b => b.Row).OrderBy(g => g.Key))
                {
                    int x = 0;
                    int height = 0;
                    foreach (CommandBar bar in row.OrderBy(b => b.X))
                    {
                        int width = bar.Stretched ? Math.Max(ClientSize.Width - x, 0) : bar.Strip.PreferredSize.Width;
                        int barHeight = bar.PreferredHeight;
                        bar.View.SetBounds(x, y, width, barHeight);
                        bar.X = x;
                        x += width;
                        height = Math.Max(height, barHeight);
                    }
                    y += height;
                }
                Height = y;
            }
            finally
            {
                _layingOut = false;
            }
            RaiseResize();
        }

        /// <summary>
        /// The part of the form's client area the bars, the status bar and the other docked controls
        /// leave free, less the widths GetClientBordersWidth reserves at the edges.
        /// </summary>
        public void GetClientRect(out int left, out int top, out int right, out int bottom)
        {
            Control frame = _frame ?? this;
            Rectangle area = frame.ClientRectangle;
            left = area.Left;
            top = area.Top;
            right = area.Right;
            bottom = area.Bottom;
            if (_frame != null)
            {
                foreach (Control control in _frame.Controls)
                {
                    bool shown = control == this || (control == _statusBar.Strip ? _statusBar.Visible : control.Visible);
                    if (!shown) continue;
                    switch (control.Dock)
                    {
                        case DockStyle.Top: top = Math.Max(top, control.Bottom); break;
                        case DockStyle.Bottom: bottom = Math.Min(bottom, control.Top); break;
                        case DockStyle.Left: left = Math.Max(left, control.Right); break;
                        case DockStyle.Right: right = Math.Min(right, control.Left); break;
                    }
                }
            }
            _DCommandBarsEvents_GetClientBordersWidthEvent borders = new _DCommandBarsEvents_GetClientBordersWidthEvent();
            GetClientBordersWidth?.Invoke(this, borders);
            left = Math.Max(left, area.Left + borders.left);
            top = Math.Max(top, area.Top + borders.top);
            right = Math.Min(right, area.Right - borders.right);
            bottom = Math.Min(bottom, area.Bottom - borders.bottom);
        }

        public StateOptions CreateStateOptions()
        {
            return new StateOptions();
        }

        /// <summary>
        /// One entry a bar: title, visible, row and place in the row.
        /// </summary>
        public string SaveStateToString(bool SerializeControls, bool SaveOnlyCustomized, bool SerializeOptions)
        {
            return string.Join(";", _bars.Select(b => string.Join(",", Uri.EscapeDataString(b.Title ?? ""), b.Visible ? "1" : "0", b.Row.ToString(), b.X.ToString())));
        }

        /// <summary>
        /// Gives the bars named in the state their visible state and place back; other bars stay.
        /// </summary>
        public void LoadStateFromString(string State, bool LoadControls, bool LoadOptions, bool LoadLayout)
        {
            foreach (string entry in (State ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] fields = entry.Split(',');
                if (fields.Length < 4) continue;
                CommandBar bar = _bars.FirstOrDefault(b => (b.Title ?? "") == Uri.UnescapeDataString(fields[0]));
                if (bar == null) continue;
                bar.Row = int.Parse(fields[2]);
                bar.X = int.Parse(fields[3]);
                bar.Visible = fields[1] == "1";
            }
            RecalcLayout();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (_frame != null)
            {
                _frame.Layout -= Frame_Layout;
                _frame.Controls.Remove(_statusBar.Strip);
            }
            _frame = Parent;
            if (_frame != null)
            {
                Dock = DockStyle.Top;
                _frame.Controls.Add(_statusBar.Strip);
                _frame.Layout += Frame_Layout;
            }
            RecalcLayout();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            RecalcLayout();
        }

        private void Frame_Layout(object sender, LayoutEventArgs e)
        {
            RaiseResize();
        }

        private void RaiseResize()
        {
            if (_raisingResize) return;
            _raisingResize = true;
            try
            {
                ResizeEvent?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                _raisingResize = false;
            }
        }
    }
}
