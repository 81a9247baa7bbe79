/*
 * Receives the native control's outgoing events by implementing LanleMex._IWaterfallCtrlEvents and
 * forwards each one to the AxWaterfallCtrl that created it. Each method packs the COM arguments
 * into the matching args object, or uses EventArgs.Empty when there are none, and calls the
 * parent's internal Raise method with the parent as sender. ContextClick is the only method that
 * writes a value back to its native caller.
 */
namespace AxLanleMex
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	
	
	/// <summary>
	/// Hidden from editor completion lists. Its methods are invoked by the native control through
	/// the connection made in AxWaterfallCtrl.CreateSink.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
    public class AxWaterfallCtrlEventMulticaster :
        LanleMex._IWaterfallCtrlEvents
    {
        /// <summary>
        /// The control whose Raise methods are called; set once and never changed.
        /// </summary>
        private AxWaterfallCtrl parent;
        
        public AxWaterfallCtrlEventMulticaster(AxWaterfallCtrl parent) {
            this.parent = parent;
        }
        
        /// <summary>
        /// The sender is the parent control, not this sink, so handlers see the control they
        /// subscribed to.
        /// </summary>
        public virtual void Click() {
            parent.RaiseOnClickEvent(parent, EventArgs.Empty);
        }
        
        public virtual void DblClick() {
            parent.RaiseOnDblClick(parent, EventArgs.Empty);
        }
        
        /// <summary>
        /// This is the incoming native event, unrelated to AxWaterfallCtrl.KeyDown, which sends
        /// keys in. KeyCode and Shift are copied unchanged.
        /// </summary>
        public virtual void KeyDown(int KeyCode, int Shift) {
            parent.RaiseOnKeyDownEvent(parent, new _IWaterfallCtrlEvents_KeyDownEvent(KeyCode, Shift));
        }
        
        public virtual void KeyUp(int KeyCode, int Shift) {
            parent.RaiseOnKeyUpEvent(parent, new _IWaterfallCtrlEvents_KeyUpEvent(KeyCode, Shift));
        }
        
        public virtual void KeyPress(int KeyAscii) {
            parent.RaiseOnKeyPressEvent(parent, new _IWaterfallCtrlEvents_KeyPressEvent(KeyAscii));
        }
        
        /// <summary>
        /// Button and Shift stay shorts and the coordinates stay ints; nothing is converted to
        /// Windows Forms types.
        /// </summary>
        public virtual void MouseDown(short Button, short Shift, int X, int Y) {
            parent.RaiseOnMouseDownEvent(parent, new _IWaterfallCtrlEvents_MouseDownEvent(Button, Shift, X, Y));
        }
        
        public virtual void MouseMove(short Button, short Shift, int X, int Y) {
            parent.RaiseOnMouseMoveEvent(parent, new _IWaterfallCtrlEvents_MouseMoveEvent(Button, Shift, X, Y));
        }
        
        public virtual void MouseUp(short Button, short Shift, int X, int Y) {
            parent.RaiseOnMouseUpEvent(parent, new _IWaterfallCtrlEvents_MouseUpEvent(Button, Shift, X, Y));
        }
        
        /// <summary>
        /// DefaultMenu is by ref on the COM side, so its value is copied into the event args and
        /// copied back after the handlers run. Whatever is in it when this returns goes back to the native control.
        /// </summary>
        public virtual void ContextClick(ref bool DefaultMenu) {
            // All handlers share this one object, so a later handler sees an earlier one's change
            // to defaultMenu.
            _IWaterfallCtrlEvents_ContextClickEvent contextclickEvent = new _IWaterfallCtrlEvents_ContextClickEvent(DefaultMenu);
            parent.RaiseOnContextClick(parent, contextclickEvent);
            DefaultMenu = contextclickEvent.defaultMenu;
        }
        
        public virtual void CursorEvent() {
            parent.RaiseOnCursorEvent(parent, EventArgs.Empty);
        }
        
        public virtual void CursorDown() {
            parent.RaiseOnCursorDown(parent, EventArgs.Empty);
        }
        
        public virtual void CursorUp() {
            parent.RaiseOnCursorUp(parent, EventArgs.Empty);
        }
        
        /// <summary>
        /// All seven values are copied into the args unchanged, including the raw UInt32 axis
        /// value.
        /// </summary>
        public virtual void CursorMove(bool bEvent, bool bEnabled, System.UInt32 X, System.UInt32 Y, System.UInt32 pWFAxis, float dRoundedValue, float dExactValue) {
            parent.RaiseOnCursorMove(parent, new _IWaterfallCtrlEvents_CursorMoveEvent(bEvent, bEnabled, X, Y, pWFAxis, dRoundedValue, dExactValue));
        }
        
        public virtual void Axis(LanleMex.wfAxes axe) {
            parent.RaiseOnAxis(parent, new _IWaterfallCtrlEvents_AxisEvent(axe));
        }
        
        public virtual void View() {
            parent.RaiseOnView(parent, EventArgs.Empty);
        }
        
        public virtual void SelectAxisXType(int X, int Y) {
            parent.RaiseOnSelectAxisXType(parent, new _IWaterfallCtrlEvents_SelectAxisXTypeEvent(X, Y));
        }
        
        public virtual void SelectAxisYType(int X, int Y) {
            parent.RaiseOnSelectAxisYType(parent, new _IWaterfallCtrlEvents_SelectAxisYTypeEvent(X, Y));
        }
        
        public virtual void SelectAxisZType(int X, int Y) {
            parent.RaiseOnSelectAxisZType(parent, new _IWaterfallCtrlEvents_SelectAxisZTypeEvent(X, Y));
        }
        
        /// <summary>
        /// One int is copied into the args unchanged.
        /// </summary>
        public virtual void DropData(int Data) {
            parent.RaiseOnDropData(parent, new _IWaterfallCtrlEvents_DropDataEvent(Data));
        }
        
        public virtual void DataChanged() {
            parent.RaiseOnDataChanged(parent, EventArgs.Empty);
        }
        
        public virtual void SelectAxisYScaling(int X, int Y) {
            parent.RaiseOnSelectAxisYScaling(parent, new _IWaterfallCtrlEvents_SelectAxisYScalingEvent(X, Y));
        }
        
        public virtual void CopyDataWS() {
            parent.RaiseOnCopyDataWS(parent, EventArgs.Empty);
        }
        
        public virtual void Print() {
            parent.RaiseOnPrint(parent, EventArgs.Empty);
        }
        
        public virtual void FormatApplyToAll() {
            parent.RaiseOnFormatApplyToAll(parent, EventArgs.Empty);
        }
        
        public virtual void FormatLoad() {
            parent.RaiseOnFormatLoad(parent, EventArgs.Empty);
        }
        
        public virtual void FormatSave() {
            parent.RaiseOnFormatSave(parent, EventArgs.Empty);
        }
        
        public virtual void FormatSaveAsDefault() {
            parent.RaiseOnFormatSaveAsDefault(parent, EventArgs.Empty);
        }
        
        public virtual void FormatResetDefault() {
            parent.RaiseOnFormatResetDefault(parent, EventArgs.Empty);
        }
        
        public virtual void FormatLoadDefault() {
            parent.RaiseOnFormatLoadDefault(parent, EventArgs.Empty);
        }
    }
}
