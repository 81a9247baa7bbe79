/*
 * Handler shape for the slider's parameterless Click event, kept out of COM.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DSliderEvents_ClickEventHandler();
