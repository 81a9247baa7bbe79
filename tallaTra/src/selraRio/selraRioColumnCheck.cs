using System;

namespace tallaTra.selraRio
{
    /// <summary>
    /// Checkbox column, centered by default.
    /// </summary>
    public class selraRioColumnCheck : selraRioColumn
    {
        private Func<selraRioCellEventArgs, selraRio, bool> _cellContentClick;

        public selraRioColumnCheck(string name, string headerText, bool readOnly = false, bool visible = true)
            : base(name, headerText, readOnly, visible)
        {
            // Set after the base constructor; callers may still change it.
            Centered = true;
        }

        public Func<selraRioCellEventArgs, selraRio, bool> CellContentClick
        {
            get
            {
                return _cellContentClick;
            }
            set
            {
                _cellContentClick = value;
            }
        }

    }
}
