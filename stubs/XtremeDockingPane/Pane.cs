// Stand-in for a pane of the docking pane ActiveX (Pane): a WinForms panel with a caption, docked at
// a side of the form, that shows the control whose window handle it is given.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XtremeDockingPane
{
    public class Pane : IPane
    {
        internal readonly Panel View = new Panel();
        private readonly Label _caption = new Label { Dock = DockStyle.Top, Height = 18, BackColor = SystemColors.ActiveCaption, ForeColor = SystemColors.ActiveCaptionText };
        private readonly Panel _client = new Panel { Dock = DockStyle.Fill };
        private readonly Action<Pane> _closed;
        private Control _content;

        internal Pane(int id, string title, Action<Pane> closed)
        {
            Id = id;
            _closed = closed;
            View.Controls.Add(_client);
            View.Controls.Add(_caption);
            Title = title;
        }

        public int Id { get; }

        // The pane's own shown state; View.Visible also reads the form's.
        internal bool Shown
        {
            get => _shown;
            set { _shown = value; View.Visible = value; }
        }

        private bool _shown = true;

        public string Title
        {
            get => _caption.Text;
            set => _caption.Text = value;
        }

        /// <summary>
        /// Window handle of the control shown in the pane; 0 when none.
        /// </summary>
        public int Handle
        {
            get => _content == null ? 0 : _content.Handle.ToInt32();
            set
            {
                Control content = Control.FromHandle(new IntPtr(value));
                if (_content != null) _client.Controls.Remove(_content);
                _content = content;
                if (content == null) return;
                content.Dock = DockStyle.Fill;
                _client.Controls.Add(content);
            }
        }

        public void Hide()
        {
            Shown = false;
        }

        public void Close()
        {
            View.Parent?.Controls.Remove(View);
            _closed(this);
        }

        public void Select()
        {
            Shown = true;
            (_content ?? View).Focus();
        }

        /// <summary>
        /// Docks this pane on the neighbour's side, next to it.
        /// </summary>
        public void AttachTo(Pane Neighbour)
        {
            Control frame = Neighbour.View.Parent;
            if (frame == null) return;
            View.Dock = Neighbour.View.Dock;
            frame.Controls.Add(View);
            frame.Controls.SetChildIndex(View, frame.Controls.GetChildIndex(Neighbour.View));
        }

        public void SetHandle(int hWnd)
        {
            Handle = hWnd;
        }

        public void GetClientRect(out int Left, out int Top, out int Right, out int Bottom)
        {
            Rectangle r = _client.Bounds;
            Left = r.Left;
            Top = r.Top;
            Right = r.Right;
            Bottom = r.Bottom;
        }
    }
}
