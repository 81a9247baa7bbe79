/*
 * The control paints itself entirely, double-buffered and redrawn on resize. Every change of
 * Color, Text or DroppedDown invalidates it, and OnPaint draws the swatch, the name and the arrow
 * button from those values. A left click only flips DroppedDown. The owner handles
 * DroppedDownChanged, and the button is drawn pushed until DroppedDown is set false again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace tallaTra.DataGridView.ColorPicker
{
    /// <summary>
    /// Looks like a closed drop-down list showing a colour swatch and the colour's name. It has no
    /// list of its own: a click toggles DroppedDown and raises DroppedDownChanged, and the owner
    /// opens its editor.
    /// </summary>
    public class ComboBoxDisplay : Control
    {
        private Color _color = Color.Black;
        private bool _droppedDown;

        public event EventHandler DroppedDownChanged;

        public ComboBoxDisplay()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            BackColor = SystemColors.Window;
        }

        public Color Color
        {
            get { return _color; }
            set
            {
                _color = value;
                Invalidate();
            }
        }

        public bool DroppedDown
        {
            get { return _droppedDown; }
            set
            {
                // An unchanged value returns early, so the event fires only on a real change.
                if (_droppedDown == value)
                    return;
                _droppedDown = value;
                Invalidate();
                DroppedDownChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                DroppedDown = !DroppedDown;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle client = ClientRectangle;
            // The arrow button is as wide as a vertical scroll bar.
            int buttonWidth = SystemInformation.VerticalScrollBarWidth;
            // The swatch is a square whose side is the height minus 5, with a minimum of 1. For
            // example, a control 21 pixels high gets a 16x16 swatch at (2,2).
            Rectangle swatch = new Rectangle(client.X + 2, client.Y + 2, Math.Max(client.Height - 5, 1), Math.Max(client.Height - 5, 1));
            using (Brush brush = new SolidBrush(_color))
                e.Graphics.FillRectangle(brush, swatch);
            e.Graphics.DrawRectangle(SystemPens.WindowText, swatch);
            // The text starts 3 pixels past the swatch and ends at the button, with its width
            // clamped at 0. For example, a 120-pixel-wide control with a 17-pixel button and the
            // swatch above gets text from x=21 with width 120-18-3-17 = 82.
            Rectangle text = new Rectangle(swatch.Right + 3, client.Y, Math.Max(client.Width - swatch.Right - 3 - buttonWidth, 0), client.Height);
            TextRenderer.DrawText(e.Graphics, Text, Font, text, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            ControlPaint.DrawComboButton(e.Graphics, new Rectangle(client.Right - buttonWidth, client.Y, buttonWidth, client.Height),
                                         _droppedDown ? ButtonState.Pushed : ButtonState.Normal);
        }
    }
}
