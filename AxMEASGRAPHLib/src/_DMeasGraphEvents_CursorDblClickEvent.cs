/*
 * Holds the cursor index of a cursor double-click. It is stored unchanged.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_CursorDblClickEvent
    {
        public int cursor;

        public _DMeasGraphEvents_CursorDblClickEvent(int cursor)
        {
            this.cursor = cursor;
        }
    }
}
