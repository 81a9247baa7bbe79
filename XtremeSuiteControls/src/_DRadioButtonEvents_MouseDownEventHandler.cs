/*
 * Mouse-down handler shape: button and shift arrive as 16-bit values, then x and y as ints tagged
 * as pixel positions.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DRadioButtonEvents_MouseDownEventHandler([MarshalAs(UnmanagedType.I2)][In] short Button, [MarshalAs(UnmanagedType.I2)][In] short Shift, [In][ComAliasName("stdole.OLE_XPOS_PIXELS")] int x, [In][ComAliasName("stdole.OLE_YPOS_PIXELS")] int y);
