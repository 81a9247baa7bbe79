// Stand-in for the status bar of the command bars ActiveX (StatusBar, StatusBarPane): a WinForms
// StatusStrip whose panes are labels showing their Text, or host the control whose Handle is set.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace XtremeCommandBars
{
    public class StatusBar
    {
        internal readonly StatusStrip Strip = new StatusStrip { Dock = DockStyle.Bottom, Visible = false, ShowItemToolTips = true };
        private readonly List<StatusBarPane> _panes = new List<StatusBarPane>();
        private bool _visible;

        internal StatusBar()
        {
        }

        public bool Visible
        {
            get => _visible;
            set { _visible = value; Strip.Visible = value; }
        }

        public StatusBarPane AddPane(int Id)
        {
            StatusBarPane pane = new StatusBarPane(this, Id);
            _panes.Add(pane);
            Strip.Items.Add(pane.Item);
            return pane;
        }

        /// <summary>
        /// The pane with the given id, or null.
        /// </summary>
        public StatusBarPane get_Pane(int Id) => _panes.Find(p => p.Id == Id);
    }

    public class StatusBarPane
    {
        private readonly StatusBar _bar;
        private readonly ToolStripStatusLabel _label = new ToolStripStatusLabel();
        private XTPStatusPaneStyle _style;
        private int _width;
        private bool _visible = true;
        internal ToolStripItem Item;

        internal StatusBarPane(StatusBar bar, int id)
        {
            _bar = bar;
            Id = id;
            Item = _label;
        }

        public int Id { get; }

        public string Text
        {
            get => _label.Text;
            set => _label.Text = value;
        }

        public string ToolTip
        {
            get => _label.ToolTipText;
            set => _label.ToolTipText = value;
        }

        public bool Visible
        {
            get => _visible;
            set { _visible = value; Item.Available = value; }
        }

        /// <summary>
        /// SBPS_STRETCH makes the pane take the free width, SBPS_NOBORDERS drops its border.
        /// </summary>
        public XTPStatusPaneStyle Style
        {
            get => _style;
            set
            {
                _style = value;
                _label.Spring = (value & XTPStatusPaneStyle.SBPS_STRETCH) != 0;
                _label.BorderSides = (value & XTPStatusPaneStyle.SBPS_NOBORDERS) != 0 ? ToolStripStatusLabelBorderSides.None : ToolStripStatusLabelBorderSides.All;
                _label.Enabled = (value & XTPStatusPaneStyle.SBPS_DISABLED) == 0;
            }
        }

        public int Width
        {
            get => _width;
            set
            {
                _width = value;
                Item.AutoSize = value <= 0;
                if (value > 0) Item.Width = value;
            }
        }

        public uint BackgroundColor
        {
            get => (uint)ColorTranslator.ToWin32(_label.BackColor);
            set => _label.BackColor = ColorTranslator.FromWin32((int)value);
        }

        /// <summary>
        /// A button pane is drawn raised.
        /// </summary>
        public bool Button
        {
            get => _label.BorderStyle == Border3DStyle.Raised;
            set => _label.BorderStyle = value ? Border3DStyle.Raised : Border3DStyle.Etched;
        }

        /// <summary>
        /// Window handle of a control the pane shows in place of its text.
        /// </summary>
        public int Handle
        {
            get => (Item as ToolStripControlHost)?.Control.Handle.ToInt32() ?? 0;
            set
            {
                Control control = Control.FromHandle(new IntPtr(value));
                if (control == null) return;
                ToolStripItemCollection items = _bar.Strip.Items;
                int index = items.IndexOf(Item);
                items.Remove(Item);
                Item = new ToolStripControlHost(control) { AutoSize = _width <= 0, Available = _visible };
                if (_width > 0) Item.Width = _width;
                items.Insert(index, Item);
            }
        }
    }
}
