/*
 * Drop handler shape: the data comes as an interface pointer, and Effect is by reference so the
 * handler's value returns. Button, shift and the pixel position follow.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DRadioButtonEvents_OLEDragDropEventHandler([MarshalAs(UnmanagedType.Interface)] [In] DataObject Data, [MarshalAs(UnmanagedType.I4)] [In] [Out] ref int Effect, [MarshalAs(UnmanagedType.I2)] [In] short Button, [MarshalAs(UnmanagedType.I2)] [In] short Shift, [In] [ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In] [ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
