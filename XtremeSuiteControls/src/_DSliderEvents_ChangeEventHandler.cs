/*
 * Handler shape for the slider's parameterless Change event, not exposed to COM.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DSliderEvents_ChangeEventHandler();
