/*
 * Delegate type for handlers of cursor-dialog-change events, taking the sender and the event
 * object.
 */
namespace AxMEASGRAPHLib
{
    public delegate void _DMeasGraphEvents_CursorDialogChangeEventHandler(object sender, _DMeasGraphEvents_CursorDialogChangeEvent e);
}
