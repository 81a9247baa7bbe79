/*
 * Turns each call made on the _DMeasGraphEvents interface into a call on a matching public
 * delegate field, so .NET code receives these notifications by assigning delegates. Every
 * interface method follows the same path: it reads its own field into a local, returns doing
 * nothing when that local is null, and otherwise invokes it with the arguments exactly as
 * received. The fields are the only state. They start out null from the internal constructor,
 * along with an integer m_dwCookie set to zero, and they stay null until something assigns them,
 * since nothing in this class does. No method depends on another having been called first, and
 * each method reads only its own field.
 */
namespace MEASGRAPHLib
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// With ClassInterfaceType.None, no class interface is produced for COM, so COM callers can
    /// reach this object only through the interfaces it implements, here _DMeasGraphEvents.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    [TypeLibTypeAttribute(TypeLibTypeFlags.FHidden)]
    public sealed class _DMeasGraphEvents_SinkHelper : _DMeasGraphEvents
    {
        
        /// <summary>
        /// Each public delegate field holds the handler for one event method; null means nobody
        /// listens and the method returns at once. Assigning a field replaces whatever was there,
        /// so code that wants several listeners has to combine delegates itself, after which all of
        /// them run in invocation order.
        /// </summary>
        public _DMeasGraphEvents_ReadyStateChangeEventHandler m_ReadyStateChangeDelegate;
        
        public _DMeasGraphEvents_ActiveCursorChangeEventHandler m_ActiveCursorChangeDelegate;
        
        /// <summary>
        /// Click and DblClick have separate fields, so a handler stored here is not called for
        /// DblClick unless it is also stored in m_DblClickDelegate.
        /// </summary>
        public _DMeasGraphEvents_ClickEventHandler m_ClickDelegate;
        
        public _DMeasGraphEvents_CursorClickEventHandler m_CursorClickDelegate;
        
        public _DMeasGraphEvents_CursorDblClickEventHandler m_CursorDblClickDelegate;
        
        public _DMeasGraphEvents_CursorDownEventHandler m_CursorDownDelegate;
        
        public _DMeasGraphEvents_CursorMoveEventHandler m_CursorMoveDelegate;
        
        public _DMeasGraphEvents_CursorUpEventHandler m_CursorUpDelegate;
        
        public _DMeasGraphEvents_DblClickEventHandler m_DblClickDelegate;
        
        /// <summary>
        /// KeyDown passes its first argument by reference, so a handler stored here can overwrite
        /// that value and the new value goes back to the interface caller.
        /// </summary>
        public _DMeasGraphEvents_KeyDownEventHandler m_KeyDownDelegate;
        
        public _DMeasGraphEvents_KeyPressEventHandler m_KeyPressDelegate;
        
        public _DMeasGraphEvents_KeyUpEventHandler m_KeyUpDelegate;
        
        public _DMeasGraphEvents_MouseDownEventHandler m_MouseDownDelegate;
        
        public _DMeasGraphEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        
        public _DMeasGraphEvents_MouseUpEventHandler m_MouseUpDelegate;
        
        public _DMeasGraphEvents_OperationsChangedEventHandler m_OperationsChangedDelegate;
        
        public _DMeasGraphEvents_ChangeBkColorEventHandler m_ChangeBkColorDelegate;
        
        public _DMeasGraphEvents_CursorDialogChangeEventHandler m_CursorDialogChangeDelegate;
        
        public _DMeasGraphEvents_ActiveMarkerChangeEventHandler m_ActiveMarkerChangeDelegate;
        
        public _DMeasGraphEvents_ScaleChangedEventHandler m_ScaleChangedDelegate;
        
        public _DMeasGraphEvents_CursorAddEventHandler m_CursorAddDelegate;
        
        public _DMeasGraphEvents_CursorRemoveEventHandler m_CursorRemoveDelegate;
        
        /// <summary>
        /// Pick and PickMove share the same nine-argument shape but each has its own field; a
        /// handler set here is never called for PickMove, and the reverse also holds.
        /// </summary>
        public _DMeasGraphEvents_PickEventHandler m_PickDelegate;
        
        public _DMeasGraphEvents_ReplaceDataEventHandler m_ReplaceDataDelegate;
        
        public _DMeasGraphEvents_OptimizeEventHandler m_OptimizeDelegate;
        
        public _DMeasGraphEvents_ScrollAxisEventHandler m_ScrollAxisDelegate;
        
        public _DMeasGraphEvents_OnDropEventHandler m_OnDropDelegate;
        
        public _DMeasGraphEvents_CopyDataEventHandler m_CopyDataDelegate;
        
        public _DMeasGraphEvents_OnResetCursorEventHandler m_OnResetCursorDelegate;
        
        public _DMeasGraphEvents_HCursorMoveEventHandler m_HCursorMoveDelegate;
        
        public _DMeasGraphEvents_HCursorUpEventHandler m_HCursorUpDelegate;
        
        public _DMeasGraphEvents_CopyCursorValuesEventHandler m_CopyCursorValuesDelegate;
        
        public _DMeasGraphEvents_RangeScaleEventHandler m_RangeScaleDelegate;
        
        public _DMeasGraphEvents_PrintEventHandler m_PrintDelegate;
        
        public _DMeasGraphEvents_PickMoveEventHandler m_PickMoveDelegate;
        
        public _DMeasGraphEvents_ZoomRectDataChangedEventHandler m_ZoomRectDataChangedDelegate;
        
        public _DMeasGraphEvents_OnDropEndEventHandler m_OnDropEndDelegate;
        
        public _DMeasGraphEvents_XUnitChangedEventHandler m_XUnitChangedDelegate;
        
        public _DMeasGraphEvents_RemoveAllCursorsEventHandler m_RemoveAllCursorsDelegate;
        
        public _DMeasGraphEvents_FormatApplyToAllEventHandler m_FormatApplyToAllDelegate;
        
        public _DMeasGraphEvents_FormatLoadEventHandler m_FormatLoadDelegate;
        
        public _DMeasGraphEvents_FormatSaveEventHandler m_FormatSaveDelegate;
        
        public _DMeasGraphEvents_FormatSaveAsDefaultEventHandler m_FormatSaveAsDefaultDelegate;
        
        public _DMeasGraphEvents_FormatResetDefaultEventHandler m_FormatResetDefaultDelegate;
        
        public _DMeasGraphEvents_OpenClientWindowEventHandler m_OpenClientWindowDelegate;
        
        /// <summary>
        /// The FixedMeasurementsDropped handler receives its string by reference and may replace
        /// it, including with null.
        /// </summary>
        public _DMeasGraphEvents_FixedMeasurementsDroppedEventHandler m_FixedMeasurementsDroppedDelegate;
        
        public _DMeasGraphEvents_FormatLoadDefaultEventHandler m_FormatLoadDefaultDelegate;
        
        public _DMeasGraphEvents_PrintAllEventHandler m_PrintAllDelegate;
        
        public _DMeasGraphEvents_FormatAutoApplyEventHandler m_FormatAutoApplyDelegate;
        
        public _DMeasGraphEvents_SetCalcEventHandler m_SetCalcDelegate;
        
        public _DMeasGraphEvents_HCursorAddEventHandler m_HCursorAddDelegate;
        
        public _DMeasGraphEvents_HCursorRemoveEventHandler m_HCursorRemoveDelegate;
        
        public _DMeasGraphEvents_RemoveAllHCursorsEventHandler m_RemoveAllHCursorsDelegate;
        
        public _DMeasGraphEvents_ActiveHCursorChangeEventHandler m_ActiveHCursorChangeDelegate;
        
        public _DMeasGraphEvents_HCursorsDoubleStateEventHandler m_HCursorsDoubleStateDelegate;
        
        public _DMeasGraphEvents_FormatSaveForReportingEventHandler m_FormatSaveForReportingDelegate;
        
        public _DMeasGraphEvents_CursorLinkEventEventHandler m_CursorLinkEventDelegate;
        
        public _DMeasGraphEvents_OnCopyEnhancedMetafilesEventHandler m_OnCopyEnhancedMetafilesDelegate;
        
        public _DMeasGraphEvents_OnCopyBitmapsEventHandler m_OnCopyBitmapsDelegate;
        
        /// <summary>
        /// Set to zero by the constructor; no method in this class reads or changes it afterwards,
        /// and because it is public its value is whatever outside code last stored.
        /// </summary>
        public int m_dwCookie;
        
        /// <summary>
        /// Forwards the argument-free ReadyStateChange call; every method below uses this same
        /// pattern and differs only in the field it reads and the arguments it passes along.
        /// </summary>
        public void ReadyStateChange()
        {
            // Reading the field once into a local means the null test and the call use the same
            // delegate, so if another thread sets the field to null between the two, the call
            // still goes to the delegate that was tested instead of throwing
            // NullReferenceException.
            _DMeasGraphEvents_ReadyStateChangeEventHandler handler = m_ReadyStateChangeDelegate;
            // With no handler the call is simply dropped; nothing is queued, so a handler assigned
            // later never sees earlier notifications.
            if ((handler != null))
            {
                // If the delegate is a combined one, its targets run one after another; an
                // exception from any of them stops the rest and travels back out of this method to
                // the interface caller.
                handler();
            }
        }
        
        /// <summary>
        /// The integer is handed over unchanged; no range check is made, so any value, zero and
        /// negatives included, reaches the handler.
        /// </summary>
        public void ActiveCursorChange(int a)
        {
            _DMeasGraphEvents_ActiveCursorChangeEventHandler handler = m_ActiveCursorChangeDelegate;
            if ((handler != null))
            {
                handler(a);
            }
        }
        
        public void Click()
        {
            _DMeasGraphEvents_ClickEventHandler handler = m_ClickDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void CursorClick(int a)
        {
            _DMeasGraphEvents_CursorClickEventHandler handler = m_CursorClickDelegate;
            if ((handler != null))
            {
                handler(a);
            }
        }
        
        public void CursorDblClick(int a)
        {
            _DMeasGraphEvents_CursorDblClickEventHandler handler = m_CursorDblClickDelegate;
            if ((handler != null))
            {
                handler(a);
            }
        }
        
        /// <summary>
        /// The two shorts and the int go to the handler in the same order and with the same types
        /// as received; CursorMove and CursorUp below have this exact shape but each uses its own
        /// field.
        /// </summary>
        public void CursorDown(short a, short b, int c)
        {
            _DMeasGraphEvents_CursorDownEventHandler handler = m_CursorDownDelegate;
            if ((handler != null))
            {
                handler(a, b, c);
            }
        }
        
        public void CursorMove(short a, short b, int c)
        {
            _DMeasGraphEvents_CursorMoveEventHandler handler = m_CursorMoveDelegate;
            if ((handler != null))
            {
                handler(a, b, c);
            }
        }
        
        public void CursorUp(short a, short b, int c)
        {
            _DMeasGraphEvents_CursorUpEventHandler handler = m_CursorUpDelegate;
            if ((handler != null))
            {
                handler(a, b, c);
            }
        }
        
        public void DblClick()
        {
            _DMeasGraphEvents_DblClickEventHandler handler = m_DblClickDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// The first argument is a ref short, so a change made by the handler is written back to a
        /// and, through the interface, to the caller; b is passed by value, so changes to it stay
        /// inside the handler.
        /// </summary>
        public void KeyDown(ref short a, short b)
        {
            _DMeasGraphEvents_KeyDownEventHandler handler = m_KeyDownDelegate;
            if ((handler != null))
            {
                // Because a is passed by ref, with a combined delegate each target sees the value
                // as left by the one before it, and the caller gets the value left by the last
                // target.
                handler(ref a, b);
            }
        }
        
        /// <summary>
        /// KeyPress has only the ref argument; the same write-back rules as KeyDown apply, and with
        /// no handler the caller gets a back unchanged.
        /// </summary>
        public void KeyPress(ref short a)
        {
            _DMeasGraphEvents_KeyPressEventHandler handler = m_KeyPressDelegate;
            if ((handler != null))
            {
                handler(ref a);
            }
        }
        
        /// <summary>
        /// Same shape and write-back rules as KeyDown, but it reads m_KeyUpDelegate, so a KeyDown
        /// handler is not called here.
        /// </summary>
        public void KeyUp(ref short a, short b)
        {
            _DMeasGraphEvents_KeyUpEventHandler handler = m_KeyUpDelegate;
            if ((handler != null))
            {
                handler(ref a, b);
            }
        }
        
        /// <summary>
        /// Four arguments, two shorts then two ints, are passed straight through; MouseMove and
        /// MouseUp follow with the same shape and their own fields.
        /// </summary>
        public void MouseDown(short a, short b, int c, int d)
        {
            _DMeasGraphEvents_MouseDownEventHandler handler = m_MouseDownDelegate;
            if ((handler != null))
            {
                handler(a, b, c, d);
            }
        }
        
        public void MouseMove(short a, short b, int c, int d)
        {
            _DMeasGraphEvents_MouseMoveEventHandler handler = m_MouseMoveDelegate;
            if ((handler != null))
            {
                handler(a, b, c, d);
            }
        }
        
        public void MouseUp(short a, short b, int c, int d)
        {
            _DMeasGraphEvents_MouseUpEventHandler handler = m_MouseUpDelegate;
            if ((handler != null))
            {
                handler(a, b, c, d);
            }
        }
        
        public void OperationsChanged()
        {
            _DMeasGraphEvents_OperationsChangedEventHandler handler = m_OperationsChangedDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void ChangeBkColor()
        {
            _DMeasGraphEvents_ChangeBkColorEventHandler handler = m_ChangeBkColorDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// Both integers are forwarded in order and untouched: a call of CursorDialogChange(3, 7)
        /// reaches the handler as (3, 7).
        /// </summary>
        public void CursorDialogChange(int a, int b)
        {
            _DMeasGraphEvents_CursorDialogChangeEventHandler handler = m_CursorDialogChangeDelegate;
            if ((handler != null))
            {
                handler(a, b);
            }
        }
        
        /// <summary>
        /// One int, forwarded as is, with no check against any range.
        /// </summary>
        public void ActiveMarkerChange(int a)
        {
            _DMeasGraphEvents_ActiveMarkerChangeEventHandler handler = m_ActiveMarkerChangeDelegate;
            if ((handler != null))
            {
                handler(a);
            }
        }
        
        public void ScaleChanged()
        {
            _DMeasGraphEvents_ScaleChangedEventHandler handler = m_ScaleChangedDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void CursorAdd()
        {
            _DMeasGraphEvents_CursorAddEventHandler handler = m_CursorAddDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void CursorRemove()
        {
            _DMeasGraphEvents_CursorRemoveEventHandler handler = m_CursorRemoveDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// All nine values are forwarded by position, three ints first and then six floats; since
        /// several share a type, a handler that reads them in a different order gets mixed values
        /// with no error. Float values such as NaN or infinity also pass through untouched.
        /// </summary>
        public void Pick(int a, int b, int c, float d, float e, float f, float g, float h, float i)
        {
            _DMeasGraphEvents_PickEventHandler handler = m_PickDelegate;
            if ((handler != null))
            {
                handler(a, b, c, d, e, f, g, h, i);
            }
        }
        
        public void ReplaceData()
        {
            _DMeasGraphEvents_ReplaceDataEventHandler handler = m_ReplaceDataDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void Optimize()
        {
            _DMeasGraphEvents_OptimizeEventHandler handler = m_OptimizeDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void ScrollAxis()
        {
            _DMeasGraphEvents_ScrollAxisEventHandler handler = m_ScrollAxisDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// The object argument is passed as it comes, with no type check or conversion here, so the
        /// handler must cope with null or with any runtime type, and b is forwarded beside it
        /// unchanged.
        /// </summary>
        public void OnDrop(object a, int b)
        {
            _DMeasGraphEvents_OnDropEventHandler handler = m_OnDropDelegate;
            if ((handler != null))
            {
                handler(a, b);
            }
        }
        
        public void CopyData()
        {
            _DMeasGraphEvents_CopyDataEventHandler handler = m_CopyDataDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void OnResetCursor()
        {
            _DMeasGraphEvents_OnResetCursorEventHandler handler = m_OnResetCursorDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// Unlike CursorMove, this carries a float in third place and an int last; the two are
        /// distinct delegate types, so a CursorMove handler cannot be stored in this field.
        /// </summary>
        public void HCursorMove(short a, short b, float c, int d)
        {
            _DMeasGraphEvents_HCursorMoveEventHandler handler = m_HCursorMoveDelegate;
            if ((handler != null))
            {
                handler(a, b, c, d);
            }
        }
        
        /// <summary>
        /// HCursorUp takes three values ending in a float, one fewer than HCursorMove, and forwards
        /// them in order.
        /// </summary>
        public void HCursorUp(short a, short b, float c)
        {
            _DMeasGraphEvents_HCursorUpEventHandler handler = m_HCursorUpDelegate;
            if ((handler != null))
            {
                handler(a, b, c);
            }
        }
        
        public void CopyCursorValues()
        {
            _DMeasGraphEvents_CopyCursorValuesEventHandler handler = m_CopyCursorValuesDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void RangeScale()
        {
            _DMeasGraphEvents_RangeScaleEventHandler handler = m_RangeScaleDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void Print()
        {
            _DMeasGraphEvents_PrintEventHandler handler = m_PrintDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// Same nine-argument shape and order as Pick, but it reads m_PickMoveDelegate.
        /// </summary>
        public void PickMove(int a, int b, int c, float d, float e, float f, float g, float h, 
                float i)
        {
            _DMeasGraphEvents_PickMoveEventHandler handler = m_PickMoveDelegate;
            if ((handler != null))
            {
                handler(a, b, c, d, e, f, g, h, i);
            }
        }
        
        public void ZoomRectDataChanged()
        {
            _DMeasGraphEvents_ZoomRectDataChangedEventHandler handler = m_ZoomRectDataChangedDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void OnDropEnd()
        {
            _DMeasGraphEvents_OnDropEndEventHandler handler = m_OnDropEndDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void XUnitChanged()
        {
            _DMeasGraphEvents_XUnitChangedEventHandler handler = m_XUnitChangedDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void RemoveAllCursors()
        {
            _DMeasGraphEvents_RemoveAllCursorsEventHandler handler = m_RemoveAllCursorsDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void FormatApplyToAll()
        {
            _DMeasGraphEvents_FormatApplyToAllEventHandler handler = m_FormatApplyToAllDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void FormatLoad()
        {
            _DMeasGraphEvents_FormatLoadEventHandler handler = m_FormatLoadDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void FormatSave()
        {
            _DMeasGraphEvents_FormatSaveEventHandler handler = m_FormatSaveDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void FormatSaveAsDefault()
        {
            _DMeasGraphEvents_FormatSaveAsDefaultEventHandler handler = m_FormatSaveAsDefaultDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void FormatResetDefault()
        {
            _DMeasGraphEvents_FormatResetDefaultEventHandler handler = m_FormatResetDefaultDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void OpenClientWindow()
        {
            _DMeasGraphEvents_OpenClientWindowEventHandler handler = m_OpenClientWindowDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// The string arrives by reference; whatever the handler stores in a, whether a new string
        /// or null, is what the caller sees after return, and with no handler a comes back
        /// unchanged.
        /// </summary>
        public void FixedMeasurementsDropped(ref string a)
        {
            _DMeasGraphEvents_FixedMeasurementsDroppedEventHandler handler = m_FixedMeasurementsDroppedDelegate;
            if ((handler != null))
            {
                handler(ref a);
            }
        }
        
        public void FormatLoadDefault()
        {
            _DMeasGraphEvents_FormatLoadDefaultEventHandler handler = m_FormatLoadDefaultDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void PrintAll()
        {
            _DMeasGraphEvents_PrintAllEventHandler handler = m_PrintAllDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void FormatAutoApply()
        {
            _DMeasGraphEvents_FormatAutoApplyEventHandler handler = m_FormatAutoApplyDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// SetCalc forwards a single int to its handler without checking it.
        /// </summary>
        public void SetCalc(int a)
        {
            _DMeasGraphEvents_SetCalcEventHandler handler = m_SetCalcDelegate;
            if ((handler != null))
            {
                handler(a);
            }
        }
        
        /// <summary>
        /// HCursorAdd takes no arguments, whereas HCursorRemove below takes an int; the CursorAdd
        /// and CursorRemove pair above both take none.
        /// </summary>
        public void HCursorAdd()
        {
            _DMeasGraphEvents_HCursorAddEventHandler handler = m_HCursorAddDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void HCursorRemove(int a)
        {
            _DMeasGraphEvents_HCursorRemoveEventHandler handler = m_HCursorRemoveDelegate;
            if ((handler != null))
            {
                handler(a);
            }
        }
        
        public void RemoveAllHCursors()
        {
            _DMeasGraphEvents_RemoveAllHCursorsEventHandler handler = m_RemoveAllHCursorsDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// Mirrors ActiveCursorChange: one int, forwarded as is, but through a separate field, so a
        /// handler for one is not called for the other.
        /// </summary>
        public void ActiveHCursorChange(int a)
        {
            _DMeasGraphEvents_ActiveHCursorChangeEventHandler handler = m_ActiveHCursorChangeDelegate;
            if ((handler != null))
            {
                handler(a);
            }
        }
        
        public void HCursorsDoubleState()
        {
            _DMeasGraphEvents_HCursorsDoubleStateEventHandler handler = m_HCursorsDoubleStateDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void FormatSaveForReporting()
        {
            _DMeasGraphEvents_FormatSaveForReportingEventHandler handler = m_FormatSaveForReportingDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void CursorLinkEvent()
        {
            _DMeasGraphEvents_CursorLinkEventEventHandler handler = m_CursorLinkEventDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        public void OnCopyEnhancedMetafiles()
        {
            _DMeasGraphEvents_OnCopyEnhancedMetafilesEventHandler handler = m_OnCopyEnhancedMetafilesDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// Last of the forwarding methods. Like the rest, it gives the caller no return value; only
        /// KeyDown, KeyPress, KeyUp and FixedMeasurementsDropped hand data back, through their ref
        /// arguments.
        /// </summary>
        public void OnCopyBitmaps()
        {
            _DMeasGraphEvents_OnCopyBitmapsEventHandler handler = m_OnCopyBitmapsDelegate;
            if ((handler != null))
            {
                handler();
            }
        }
        
        /// <summary>
        /// Internal, so only code in this assembly can create a sink. A new instance has every
        /// delegate field null and the cookie at zero, so each event method does nothing until its
        /// field is assigned.
        /// </summary>
        internal _DMeasGraphEvents_SinkHelper()
        {
            m_dwCookie = 0;
            // The fields are cleared in the same order as they are declared. Adding an event means
            // declaring its field, writing its forwarding method and listing the field here, which
            // keeps the pattern complete.
            m_ReadyStateChangeDelegate = null;
            m_ActiveCursorChangeDelegate = null;
            m_ClickDelegate = null;
            m_CursorClickDelegate = null;
            m_CursorDblClickDelegate = null;
            m_CursorDownDelegate = null;
            m_CursorMoveDelegate = null;
            m_CursorUpDelegate = null;
            m_DblClickDelegate = null;
            m_KeyDownDelegate = null;
            m_KeyPressDelegate = null;
            m_KeyUpDelegate = null;
            m_MouseDownDelegate = null;
            m_MouseMoveDelegate = null;
            m_MouseUpDelegate = null;
            m_OperationsChangedDelegate = null;
            m_ChangeBkColorDelegate = null;
            m_CursorDialogChangeDelegate = null;
            m_ActiveMarkerChangeDelegate = null;
            m_ScaleChangedDelegate = null;
            m_CursorAddDelegate = null;
            m_CursorRemoveDelegate = null;
            m_PickDelegate = null;
            m_ReplaceDataDelegate = null;
            m_OptimizeDelegate = null;
            m_ScrollAxisDelegate = null;
            m_OnDropDelegate = null;
            m_CopyDataDelegate = null;
            m_OnResetCursorDelegate = null;
            m_HCursorMoveDelegate = null;
            m_HCursorUpDelegate = null;
            m_CopyCursorValuesDelegate = null;
            m_RangeScaleDelegate = null;
            m_PrintDelegate = null;
            m_PickMoveDelegate = null;
            m_ZoomRectDataChangedDelegate = null;
            m_OnDropEndDelegate = null;
            m_XUnitChangedDelegate = null;
            m_RemoveAllCursorsDelegate = null;
            m_FormatApplyToAllDelegate = null;
            m_FormatLoadDelegate = null;
            m_FormatSaveDelegate = null;
            m_FormatSaveAsDefaultDelegate = null;
            m_FormatResetDefaultDelegate = null;
            m_OpenClientWindowDelegate = null;
            m_FixedMeasurementsDroppedDelegate = null;
            m_FormatLoadDefaultDelegate = null;
            m_PrintAllDelegate = null;
            m_FormatAutoApplyDelegate = null;
            m_SetCalcDelegate = null;
            m_HCursorAddDelegate = null;
            m_HCursorRemoveDelegate = null;
            m_RemoveAllHCursorsDelegate = null;
            m_ActiveHCursorChangeDelegate = null;
            m_HCursorsDoubleStateDelegate = null;
            m_FormatSaveForReportingDelegate = null;
            m_CursorLinkEventDelegate = null;
            m_OnCopyEnhancedMetafilesDelegate = null;
            m_OnCopyBitmapsDelegate = null;
        }
    }
}
