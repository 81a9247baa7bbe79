/*
 * Forwards each callback of the COM control's _DMeasGraphEvents interface to the AxMeasGraph
 * wrapper so that .NET code can subscribe to it as an ordinary event. Each method builds one event
 * object and calls the matching RaiseOn method on the wrapper. Callbacks with arguments copy them
 * into the matching _DMeasGraphEvents_*Event class, and callbacks without arguments pass a new
 * System.EventArgs. The class's only field is the parent reference set in the constructor, and
 * every method reads it, so the wrapper must exist before the COM object fires any callback.
 * ClassInterfaceType.None makes COM see only the implemented event interface, not a generated
 * class interface.
 */
namespace AxMEASGRAPHLib
{
    using System;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Security.Permissions;
    using System.Runtime.InteropServices;


    //dummy class to multicast events from object to parent control
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public  class AxMeasGraphEventMulticaster : MEASGRAPHLib._DMeasGraphEvents
    {
    
        /// <summary>
        /// The wrapper that receives every forwarded event. It is assigned once in the constructor
        /// and passed as both the raise target and the sender argument.
        /// </summary>
        private AxMeasGraph parent;
    
        /// <summary>
        /// Nothing checks for null here. A null parent fails only later, with a
        /// NullReferenceException on the first callback.
        /// </summary>
        public AxMeasGraphEventMulticaster(AxMeasGraph parent)
        {
            this.parent = parent;
        }
        
        /// <summary>
        /// The callback has no arguments, so a new EventArgs is created on each call. Every
        /// parameterless method below follows the same two-step pattern.
        /// </summary>
        public virtual void ReadyStateChange()
       {

            System.EventArgs e = new System.EventArgs();
            // The wrapper, not this multicaster, is passed as sender, so subscribers see the
            // control they attached to.
            parent.RaiseOnReadyStateChange(parent, e);
    

       }


        /// <summary>
        /// prevCursor is passed by value. A handler may change e.prevCursor, but nothing copies it
        /// back to the COM caller.
        /// </summary>
        public virtual void ActiveCursorChange(int prevCursor)
        {
      
            _DMeasGraphEvents_ActiveCursorChangeEvent e = new _DMeasGraphEvents_ActiveCursorChangeEvent(prevCursor);
            // Handlers run synchronously inside the COM callback, so a slow handler delays the
            // control's return from this event.
            parent.RaiseOnActiveCursorChange(parent, e);
    
        }


        public virtual void Click()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnClickEvent(parent, e);
    

        }


        /// <summary>
        /// The cursor index is copied into the event unchanged. No range check is done here.
        /// </summary>
        public virtual void CursorClick(int cursor)
        {
      
            _DMeasGraphEvents_CursorClickEvent e = new _DMeasGraphEvents_CursorClickEvent(cursor);
            parent.RaiseOnCursorClick(parent, e);
    
        }


        public virtual void CursorDblClick(int cursor)
        {
      
            _DMeasGraphEvents_CursorDblClickEvent e = new _DMeasGraphEvents_CursorDblClickEvent(cursor);
            parent.RaiseOnCursorDblClick(parent, e);
    
        }


        /// <summary>
        /// button and shift arrive as Int16 and the event fields are short, so the values are
        /// stored without conversion. The same holds for CursorMove and CursorUp.
        /// </summary>
        public virtual void CursorDown(System.Int16 button, System.Int16 shift, int cursor)
        {
      
            _DMeasGraphEvents_CursorDownEvent e = new _DMeasGraphEvents_CursorDownEvent(button, shift, cursor);
            parent.RaiseOnCursorDown(parent, e);
    
        }


        public virtual void CursorMove(System.Int16 button, System.Int16 shift, int cursor)
        {
      
            _DMeasGraphEvents_CursorMoveEvent e = new _DMeasGraphEvents_CursorMoveEvent(button, shift, cursor);
            parent.RaiseOnCursorMove(parent, e);
    
        }


        public virtual void CursorUp(System.Int16 button, System.Int16 shift, int cursor)
        {
      
            _DMeasGraphEvents_CursorUpEvent e = new _DMeasGraphEvents_CursorUpEvent(button, shift, cursor);
            parent.RaiseOnCursorUp(parent, e);
    
        }


        public virtual void DblClick()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnDblClick(parent, e);
    

        }


        /// <summary>
        /// keyCode is a ref parameter, so a handler's edit to it travels back to the caller. shift
        /// is passed by value, so any change to e.shift is dropped.
        /// </summary>
        public virtual void KeyDown(ref System.Int16 keyCode, System.Int16 shift)
        {
      
            _DMeasGraphEvents_KeyDownEvent e = new _DMeasGraphEvents_KeyDownEvent(keyCode, shift);
            parent.RaiseOnKeyDownEvent(parent, e);
            // The write-back runs after all handlers have returned. For example, if a handler sets
            // e.keyCode = 0, the caller's keyCode becomes 0. If no handler touches it, the
            // original value is written back unchanged.
            keyCode = e.keyCode;
    
        }


        /// <summary>
        /// keyAscii is the only argument and is passed by ref. The event object carries it out to
        /// the handlers and back again.
        /// </summary>
        public virtual void KeyPress(ref System.Int16 keyAscii)
        {
      
            _DMeasGraphEvents_KeyPressEvent e = new _DMeasGraphEvents_KeyPressEvent(keyAscii);
            parent.RaiseOnKeyPressEvent(parent, e);
            // Copies the handler's final keyAscii into the caller's variable. If several handlers
            // change it, the last assignment wins.
            keyAscii = e.keyAscii;
    
        }


        /// <summary>
        /// Mirrors KeyDown. keyCode round-trips through the event and shift is one-way.
        /// </summary>
        public virtual void KeyUp(ref System.Int16 keyCode, System.Int16 shift)
        {
      
            _DMeasGraphEvents_KeyUpEvent e = new _DMeasGraphEvents_KeyUpEvent(keyCode, shift);
            parent.RaiseOnKeyUpEvent(parent, e);
            // Copies back after the handlers run, as in KeyDown. Changes to e.shift are not
            // returned.
            keyCode = e.keyCode;
    
        }


        /// <summary>
        /// x and y are ints passed through as received. This method applies no scaling or offset.
        /// </summary>
        public virtual void MouseDown(System.Int16 button, System.Int16 shift, int x, int y)
        {
      
            _DMeasGraphEvents_MouseDownEvent e = new _DMeasGraphEvents_MouseDownEvent(button, shift, x, y);
            parent.RaiseOnMouseDownEvent(parent, e);
    
        }


        public virtual void MouseMove(System.Int16 button, System.Int16 shift, int x, int y)
        {
      
            _DMeasGraphEvents_MouseMoveEvent e = new _DMeasGraphEvents_MouseMoveEvent(button, shift, x, y);
            parent.RaiseOnMouseMoveEvent(parent, e);
    
        }


        public virtual void MouseUp(System.Int16 button, System.Int16 shift, int x, int y)
        {
      
            _DMeasGraphEvents_MouseUpEvent e = new _DMeasGraphEvents_MouseUpEvent(button, shift, x, y);
            parent.RaiseOnMouseUpEvent(parent, e);
    
        }


        public virtual void OperationsChanged()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOperationsChanged(parent, e);
    

        }


        public virtual void ChangeBkColor()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnChangeBkColor(parent, e);
    

        }


        /// <summary>
        /// Both values are stored side by side, so a handler can compare oldExtension with
        /// newExtension.
        /// </summary>
        public virtual void CursorDialogChange(int oldExtension, int newExtension)
        {
      
            _DMeasGraphEvents_CursorDialogChangeEvent e = new _DMeasGraphEvents_CursorDialogChangeEvent(oldExtension, newExtension);
            parent.RaiseOnCursorDialogChange(parent, e);
    
        }


        public virtual void ActiveMarkerChange(int prevMarker)
        {
      
            _DMeasGraphEvents_ActiveMarkerChangeEvent e = new _DMeasGraphEvents_ActiveMarkerChangeEvent(prevMarker);
            parent.RaiseOnActiveMarkerChange(parent, e);
    
        }


        public virtual void ScaleChanged()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnScaleChanged(parent, e);
    

        }


        public virtual void CursorAdd()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCursorAdd(parent, e);
    

        }


        public virtual void CursorRemove()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCursorRemove(parent, e);
    

        }


        /// <summary>
        /// The nine values are forwarded in the same order as the event constructor's parameters.
        /// Several share a type, so reordering arguments here would silently swap fields instead of
        /// failing to compile.
        /// </summary>
        public virtual void Pick(int paneS1L2U3, int paneWidth, int paneHeight, float fXuser, float fY1user, float fY2user, float fXsi, float fY1si, float fY2si)
        {
      
            _DMeasGraphEvents_PickEvent e = new _DMeasGraphEvents_PickEvent(paneS1L2U3, paneWidth, paneHeight, fXuser, fY1user, fY2user, fXsi, fY1si, fY2si);
            parent.RaiseOnPick(parent, e);
    
        }


        public virtual void ReplaceData()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnReplaceData(parent, e);
    

        }


        public virtual void Optimize()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOptimize(parent, e);
    

        }


        public virtual void ScrollAxis()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnScrollAxis(parent, e);
    

        }


        /// <summary>
        /// measurements is an object reference handed to the event as-is, so handlers see the same
        /// object the COM caller passed.
        /// </summary>
        public virtual void OnDrop(object measurements, int dropEffect)
        {
      
            _DMeasGraphEvents_OnDropEvent e = new _DMeasGraphEvents_OnDropEvent(measurements, dropEffect);
            parent.RaiseOnOnDrop(parent, e);
    
        }


        public virtual void CopyData()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCopyData(parent, e);
    

        }


        public virtual void OnResetCursor()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnResetCursor(parent, e);
    

        }


        /// <summary>
        /// Carries a float value and a cursor index along with button and shift. Nothing is
        /// returned to the caller.
        /// </summary>
        public virtual void HCursorMove(System.Int16 button, System.Int16 shift, float value, int cursor)
        {
      
            _DMeasGraphEvents_HCursorMoveEvent e = new _DMeasGraphEvents_HCursorMoveEvent(button, shift, value, cursor);
            parent.RaiseOnHCursorMove(parent, e);
    
        }


        /// <summary>
        /// Unlike HCursorMove, this callback has no cursor argument, so its event holds only
        /// button, shift and value.
        /// </summary>
        public virtual void HCursorUp(System.Int16 button, System.Int16 shift, float value)
        {
      
            _DMeasGraphEvents_HCursorUpEvent e = new _DMeasGraphEvents_HCursorUpEvent(button, shift, value);
            parent.RaiseOnHCursorUp(parent, e);
    
        }


        public virtual void CopyCursorValues()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCopyCursorValues(parent, e);
    

        }


        public virtual void RangeScale()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnRangeScale(parent, e);
    

        }


        public virtual void Print()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnPrint(parent, e);
    

        }


        /// <summary>
        /// Same argument list and order as Pick, but it is raised through a separate event type and
        /// handler.
        /// </summary>
        public virtual void PickMove(int paneS1L2U3, int paneWidth, int paneHeight, float fXuser, float fY1user, float fY2user, float fXsi, float fY1si, float fY2si)
        {
      
            _DMeasGraphEvents_PickMoveEvent e = new _DMeasGraphEvents_PickMoveEvent(paneS1L2U3, paneWidth, paneHeight, fXuser, fY1user, fY2user, fXsi, fY1si, fY2si);
            parent.RaiseOnPickMove(parent, e);
    
        }


        public virtual void ZoomRectDataChanged()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnZoomRectDataChanged(parent, e);
    

        }


        public virtual void OnDropEnd()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnDropEnd(parent, e);
    

        }


        public virtual void XUnitChanged()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnXUnitChanged(parent, e);
    

        }


        public virtual void RemoveAllCursors()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnRemoveAllCursors(parent, e);
    

        }


        public virtual void FormatApplyToAll()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatApplyToAll(parent, e);
    

        }


        public virtual void FormatLoad()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatLoad(parent, e);
    

        }


        public virtual void FormatSave()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatSave(parent, e);
    

        }


        public virtual void FormatSaveAsDefault()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatSaveAsDefault(parent, e);
    

        }


        public virtual void FormatResetDefault()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatResetDefault(parent, e);
    

        }


        public virtual void OpenClientWindow()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOpenClientWindow(parent, e);
    

        }


        /// <summary>
        /// xml is a ref string, so a handler may replace e.xml with another string. A null or empty
        /// value passes through to handlers unchanged.
        /// </summary>
        public virtual void FixedMeasurementsDropped(ref string xml)
        {
      
            _DMeasGraphEvents_FixedMeasurementsDroppedEvent e = new _DMeasGraphEvents_FixedMeasurementsDroppedEvent(xml);
            parent.RaiseOnFixedMeasurementsDropped(parent, e);
            // Whatever string e.xml holds after the handlers run, including null, is assigned back
            // to the caller's xml.
            xml = e.xml;
    
        }


        public virtual void FormatLoadDefault()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatLoadDefault(parent, e);
    

        }


        public virtual void PrintAll()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnPrintAll(parent, e);
    

        }


        public virtual void FormatAutoApply()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatAutoApply(parent, e);
    

        }


        /// <summary>
        /// ca is copied into the event unchanged. It is one-way, so a handler's change is not
        /// returned.
        /// </summary>
        public virtual void SetCalc(int ca)
        {
      
            _DMeasGraphEvents_SetCalcEvent e = new _DMeasGraphEvents_SetCalcEvent(ca);
            parent.RaiseOnSetCalc(parent, e);
    
        }


        public virtual void HCursorAdd()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnHCursorAdd(parent, e);
    

        }


        /// <summary>
        /// Unlike HCursorAdd and RemoveAllHCursors, this callback passes the affected cursor index
        /// along.
        /// </summary>
        public virtual void HCursorRemove(int cursor)
        {
      
            _DMeasGraphEvents_HCursorRemoveEvent e = new _DMeasGraphEvents_HCursorRemoveEvent(cursor);
            parent.RaiseOnHCursorRemove(parent, e);
    
        }


        public virtual void RemoveAllHCursors()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnRemoveAllHCursors(parent, e);
    

        }


        /// <summary>
        /// Follows the same shape as ActiveCursorChange, but raises the HCursor-specific event.
        /// </summary>
        public virtual void ActiveHCursorChange(int prevCursor)
        {
      
            _DMeasGraphEvents_ActiveHCursorChangeEvent e = new _DMeasGraphEvents_ActiveHCursorChangeEvent(prevCursor);
            parent.RaiseOnActiveHCursorChange(parent, e);
    
        }


        public virtual void HCursorsDoubleState()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnHCursorsDoubleState(parent, e);
    

        }


        public virtual void FormatSaveForReporting()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatSaveForReporting(parent, e);
    

        }


        public virtual void CursorLinkEvent()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCursorLinkEvent(parent, e);
    

        }


        public virtual void OnCopyEnhancedMetafiles()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnCopyEnhancedMetafiles(parent, e);
    

        }


        /// <summary>
        /// The last parameterless callback. Like the others, it allocates a fresh EventArgs and
        /// forwards it with the wrapper as sender.
        /// </summary>
        public virtual void OnCopyBitmaps()
        {

            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnOnCopyBitmaps(parent, e);
    

        }
    }
}
