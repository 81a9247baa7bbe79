/*
 * Parameterless handler shape for the radio button ReCreated event, not exposed to COM.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DRadioButtonEvents_ReCreatedEventHandler();
