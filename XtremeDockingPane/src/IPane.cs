/*
 * Declares a dispatch interface to one docking pane, which can be hidden, closed, selected or
 * attached to a neighbouring Pane. The pane can also be given a window handle and asked for its
 * client rectangle. DefaultMember names Handle as the default member for late-bound callers.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Reflection;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [Guid("C0DE1920-61BC-4172-893C-CD3463CF2E01")]
  [InterfaceType(2)]
  [DefaultMember("Handle")]
  [TypeLibType(4096)]
  public interface IPane
  {
    [DispId(10)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Hide();
    [DispId(11)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void Close();
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(12)]
    void Select();
    [DispId(13)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void AttachTo([MarshalAs(UnmanagedType.Interface)] Pane Neighbour);
    /// <summary>
    /// hWnd is a 32-bit OLE_HANDLE int, so a window handle held as an IntPtr has to be converted to
    /// int before the call.
    /// </summary>
    [DispId(17)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void SetHandle([ComAliasName("stdole.OLE_HANDLE")] int hWnd);
    /// <summary>
    /// The rectangle comes back through four out integers in left, top, right, bottom order.
    /// </summary>
    [DispId(25)]
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    void GetClientRect(out int Left, out int Top, out int Right, out int Bottom);
  }
}
