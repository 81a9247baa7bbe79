/*
 * Handler shape for the scroll bar's parameterless ReCreated event, kept from COM.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DScrollBarEvents_ReCreatedEventHandler();
