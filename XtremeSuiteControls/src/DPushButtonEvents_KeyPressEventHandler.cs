/*
 * Key-press handler shape; KeyAscii is passed by reference, so a handler's change flows back out.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DPushButtonEvents_KeyPressEventHandler([MarshalAs(UnmanagedType.I2)] [In] [Out] ref short KeyAscii);
