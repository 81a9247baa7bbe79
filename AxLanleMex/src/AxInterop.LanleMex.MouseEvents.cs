/*
 * Holds three separate argument classes for the down, move and up mouse events, each with the same
 * four public fields set by its constructor. The classes do not derive from one another and share
 * no state, so a handler gets a separate object for each event.
 */
namespace AxLanleMex
{
    /// <summary>
    /// Arguments of the MouseDown, MouseMove and MouseUp events, as the control delivers them:
    /// button and shift masks and the pixel position.
    /// </summary>
    public class _IWaterfallCtrlEvents_MouseDownEvent
    {
        /// <summary>
        /// The fields are public and writable, so a handler can change them after construction.
        /// Nothing here checks their values.
        /// </summary>
        public short button;
        public short shift;
        public int x;
        public int y;

        /// <summary>
        /// Copies each argument into the field of the same name, in the order button, shift, x, y.
        /// </summary>
        public _IWaterfallCtrlEvents_MouseDownEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _IWaterfallCtrlEvents_MouseMoveEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _IWaterfallCtrlEvents_MouseMoveEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }

    public class _IWaterfallCtrlEvents_MouseUpEvent
    {
        public short button;
        public short shift;
        public int x;
        public int y;

        public _IWaterfallCtrlEvents_MouseUpEvent(short button, short shift, int x, int y)
        {
            this.button = button;
            this.shift = shift;
            this.x = x;
            this.y = y;
        }
    }
}
