/*
 * Parameterless handler shape for the push button's ReCreated event, not exposed to COM.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DPushButtonEvents_ReCreatedEventHandler();
