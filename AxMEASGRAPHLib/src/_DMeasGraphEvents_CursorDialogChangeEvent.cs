/*
 * Stores oldExtension and newExtension side by side so handlers can compare them. Both fields flow
 * one way and are never copied back.
 */
namespace AxMEASGRAPHLib
{
    public class _DMeasGraphEvents_CursorDialogChangeEvent
    {
        public int oldExtension;
        public int newExtension;

        public _DMeasGraphEvents_CursorDialogChangeEvent(int oldExtension, int newExtension)
        {
            this.oldExtension = oldExtension;
            this.newExtension = newExtension;
        }
    }
}
