using System;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// ICommandBarGalleryItemsEvents_DrawItemEventHandler Delegate
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public delegate void ICommandBarGalleryItemsEvents_DrawItemEventHandler([global::System.Runtime.InteropServices.ComAliasNameAttribute("stdole.OLE_HANDLE")]int hDC, [global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]CommandBarGallery Gallery, [global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]CommandBarGalleryItem Item, int x, int y, int cx, int cy, bool Enabled, bool Selected, bool Pressed, bool Checked, [global::System.Runtime.InteropServices.In, global::System.Runtime.InteropServices.Out, global::System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]ref object Handled);
}
