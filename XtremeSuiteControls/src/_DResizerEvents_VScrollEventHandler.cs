/*
 * Handler shape for the resizer's parameterless VScroll event, kept out of COM.
 */
using System.Runtime.InteropServices;

namespace XtremeSuiteControls;

[ComVisible(false)]
public delegate void _DResizerEvents_VScrollEventHandler();
