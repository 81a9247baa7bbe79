/*
 * Key-down handler shape: KeyCode passes by reference in both directions, and Shift passes as a
 * 16-bit value.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DRadioButtonEvents_KeyDownEventHandler([MarshalAs(UnmanagedType.I2)][In][Out] ref short KeyCode, [MarshalAs(UnmanagedType.I2)][In] short Shift);
