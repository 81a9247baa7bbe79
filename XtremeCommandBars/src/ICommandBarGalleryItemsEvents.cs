/*
 * Declares the dispatch event interface the gallery items object uses to ask its host to draw one
 * item. It passes the device context, gallery, item, position values and four state flags.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using XtremeCommandBars;

namespace XtremeCommandBars
{
    /// <summary>
    /// ICommandBarGalleryItemsEvents wrapper interface
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComImport]
    [Guid("C0DE1920-7BE8-42EC-870C-8849F5540F14")]
    public interface ICommandBarGalleryItemsEvents
    {
    
        /// <summary>
        /// Handled is a VARIANT passed by reference in both directions, so whatever the handler
        /// stores there goes back to the COM caller. hDC arrives as a 32-bit integer handle.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]  
        void DrawItem([ComAliasName("stdole.OLE_HANDLE")]int hDC, [MarshalAs(UnmanagedType.Interface)]CommandBarGallery Gallery, [MarshalAs(UnmanagedType.Interface)]CommandBarGalleryItem Item, int x, int y, int cx, int cy, bool Enabled, bool Selected, bool Pressed, bool Checked, [In, Out, MarshalAs(UnmanagedType.Struct)]ref object Handled);
    }
}
