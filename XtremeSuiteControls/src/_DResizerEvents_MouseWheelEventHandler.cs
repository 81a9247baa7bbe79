/*
 * Wheel handler shape, with zDelta marshalled as a signed 16-bit value.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DResizerEvents_MouseWheelEventHandler([MarshalAs(UnmanagedType.I2)][In] short zDelta);
