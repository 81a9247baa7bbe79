/*
 * Declares a COM class for the pane paint manager that sets and reads custom title colors on the
 * native object through dispatch ids 11 and 12.
 */
namespace XtremeDockingPane
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;
  
  [ComImport]
  [ClassInterface((short) 0)]
  [Guid("C0DE1920-FA19-43FC-84F3-45634D1E790D")]
  public class DockingPanePaintManagerClass : IDockingPanePaintManager, DockingPanePaintManager
  {
    /// <summary>
    /// Each color is an OLE_COLOR laid out as 0x00BBGGRR, so pure red is 0x000000FF.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(11)]
    public virtual extern void SetCustomTitleColors([In, ComAliasName("stdole.OLE_COLOR")] uint clrActiveHorz, [ComAliasName("stdole.OLE_COLOR"), In] uint clrInactiveHorz, [In, ComAliasName("stdole.OLE_COLOR")] uint clrActiveVert, [In, ComAliasName("stdole.OLE_COLOR")] uint clrInactiveVert);
    /// <summary>
    /// Takes the same two choices, active or not and vertical or not, that split the four colors
    /// above, and returns a single OLE_COLOR.
    /// </summary>
    [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
    [DispId(12)]
    [return: ComAliasName("stdole.OLE_COLOR")]
    public virtual extern uint GetCustomTitleColor([In] bool fActive, [In] bool fVert);
  }
}
