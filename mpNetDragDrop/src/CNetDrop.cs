/*
 * Chooses the drop cursor effect: None when the data is not valid, otherwise Copy while
 * CNetKeyboard.IsControlDown returns true and Move when it returns false.
 */
using System.Windows.Forms;

namespace mpNetDragDrop
{
    /// <summary>
    /// Methods to choose the drop cursor effect.
    /// </summary>
    public static class CNetDrop
    {
        public static DragDropEffects HandleDropCursor(bool ValidData)
        {
            DragDropEffects cursor = DragDropEffects.None;

            if (ValidData)
            {
                if (CNetKeyboard.IsControlDown())
                {
                    // Copy
                    cursor = DragDropEffects.Copy;
                }
                else
                {
                    // Move
                    cursor = DragDropEffects.Move;
                }
            }
            return cursor;
        }
    }
}
