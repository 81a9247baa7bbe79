namespace AxLanleMex
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    ///Base class for OnKeyDown method.
    ///</summary>
    public class _IWaterfallCtrlEvents_KeyDownEvent
    {
		
        /// <summary>
        /// The fields are public and writable, but the control passes its values by value and the
        /// sink method returns void. Changes a handler makes to this object never reach the
        /// control.
        /// </summary>
        public int keyCode;
		
        /// <summary>
        /// shift is a short while keyCode is an int. Both are stored exactly as the control
        /// delivers them, with no mapping to Windows Forms Keys values.
        /// </summary>
        public short shift;
		
        public _IWaterfallCtrlEvents_KeyDownEvent(int keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
    
    /// <summary>
    ///Base class for OnKeyUp method.
    ///</summary>
    public class _IWaterfallCtrlEvents_KeyUpEvent
    {
		
        public int keyCode;
		
        public short shift;
		
        public _IWaterfallCtrlEvents_KeyUpEvent(int keyCode, short shift)
        {
            this.keyCode = keyCode;
            this.shift = shift;
        }
    }
    
    /// <summary>
    ///Base class for OnKeyPress method.
    ///</summary>
    public class _IWaterfallCtrlEvents_KeyPressEvent
    {
		
        public int keyCode;
		
        /// <summary>
        /// A single int is carried through unchanged, with no conversion to a char.
        /// </summary>
        public _IWaterfallCtrlEvents_KeyPressEvent(int keyCode)
        {
            this.keyCode = keyCode;
        }
    }
    
	/// <summary>
	///Base class for OnContextClick method.
	///</summary>
    public class _IWaterfallCtrlEvents_ContextClickEvent
    {
		
        public short button;
		
        public short shift;
		
        public short context;
		
        /// <summary>
        /// button, shift and context are all short and stored positionally, so argument order has
        /// to match the callback's parameter order.
        /// </summary>
        public _IWaterfallCtrlEvents_ContextClickEvent(short button, short shift, short context)
        {
            this.button = button;
            this.shift = shift;
            this.context = context;
        }
    }
    
    /// <summary>
    ///Base class for OnCursorMove method.
    ///</summary>
    public class _IWaterfallCtrlEvents_CursorMoveEvent
    {
		
        public double x;
		
        public double y;
		
        public double z;
		
        public double ix;
		
        public double iy;
		
        public double iz;
		
        /// <summary>
        /// The constructor arguments are assigned in the same order the control's CursorMove
        /// callback passes them: x, y, z, then ix, iy, iz. All six are double, so swapping two
        /// arguments still compiles and silently exchanges values. For example, a call (1.5, 2.0,
        /// 3.0, 10, 20, 30) must leave x == 1.5 and ix == 10.
        /// </summary>
        public _IWaterfallCtrlEvents_CursorMoveEvent(double x, double y, double z, double ix, double iy, double iz)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.ix = ix;
            this.iy = iy;
            this.iz = iz;
        }
    }
    
    /// <summary>
    ///Base class for OnAxis method.
    ///</summary>
    public class _IWaterfallCtrlEvents_AxisEvent
    {
		
        public short axisNumber;
		
        public double start;
		
        public double end;
		
        /// <summary>
        /// start and end are stored as given. Nothing here checks that start is less than end, so
        /// handlers must accept a reversed or empty range.
        /// </summary>
        public _IWaterfallCtrlEvents_AxisEvent(short axisNumber, double start, double end)
        {
            this.axisNumber = axisNumber;
            this.start = start;
            this.end = end;
        }
    }
    
    /// <summary>
    ///Base class for OnSelectAxisXType method.
    ///</summary>
    public class _IWaterfallCtrlEvents_SelectAxisXTypeEvent
    {
		
        /// <summary>
        /// The index is stored as received, with no range check against any list of strings.
        /// </summary>
        public short typeStringIndex;
		
        public _IWaterfallCtrlEvents_SelectAxisXTypeEvent(short typeStringIndex)
        {
            this.typeStringIndex = typeStringIndex;
        }
    }
    
    /// <summary>
    ///Base class for OnSelectAxisYType method.
    ///</summary>
    public class _IWaterfallCtrlEvents_SelectAxisYTypeEvent
    {
		
        public short typeStringIndex;
		
        public _IWaterfallCtrlEvents_SelectAxisYTypeEvent(short typeStringIndex)
        {
            this.typeStringIndex = typeStringIndex;
        }
    }
    
    /// <summary>
    ///Base class for OnSelectAxisZType method.
    ///</summary>
    public class _IWaterfallCtrlEvents_SelectAxisZTypeEvent
    {
		
        public short typeStringIndex;
		
        public _IWaterfallCtrlEvents_SelectAxisZTypeEvent(short typeStringIndex)
        {
            this.typeStringIndex = typeStringIndex;
        }
    }
    
    /// <summary>
    ///Base class for OnDropData method.
    ///</summary>
    public class _IWaterfallCtrlEvents_DropDataEvent
    {
		
        /// <summary>
        /// The dropped object is passed through as a plain object without a cast or a check. It may
        /// be null, and its runtime type depends entirely on what the control delivers.
        /// </summary>
        public object pIUnknown;
		
        /// <summary>
        /// bMove is a short and is stored as received. Any interpretation of its value is left to
        /// the handler.
        /// </summary>
        public short bMove;
		
        public _IWaterfallCtrlEvents_DropDataEvent(object pIUnknown, short bMove)
        {
            this.pIUnknown = pIUnknown;
            this.bMove = bMove;
        }
    }
    
    /// <summary>
    ///Base class for OnSelectAxisYScaling method.
    ///</summary>
    public class _IWaterfallCtrlEvents_SelectAxisYScalingEvent
    {
		
        /// <summary>
        /// The index is stored as received, with no range check against any list of scaling
        /// strings.
        /// </summary>
        public short scalingStringIndex;
		
        public _IWaterfallCtrlEvents_SelectAxisYScalingEvent(short scalingStringIndex)
        {
            this.scalingStringIndex = scalingStringIndex;
        }
    }
	
	/// <summary> 
	/// Handles <c>_IWaterfallCtrlEvents</c> events
	/// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxWaterfallCtrlEventMulticaster : LanleMex._IWaterfallCtrlEvents
    {
        /// <summary>
        /// Every forwarding method below dereferences this field without a check, so constructing
        /// the sink with a null parent makes the first incoming event throw NullReferenceException
        /// inside the COM callback.
        /// </summary>
        private AxWaterfallCtrl parent;
        
        /// <summary>
        /// The sink keeps a reference to the hosting control for its whole lifetime and raises
        /// every event on it with the control itself as sender, never with the sink.
        /// </summary>
        public AxWaterfallCtrlEventMulticaster(AxWaterfallCtrl parent)
        {
            this.parent = parent;
        }
        
		/// <summary>
		/// Raises the parent <c>parent</c>'s Click event
		/// </summary>
        public virtual void Click()
        {
            // Events without data pass a new empty EventArgs rather than a shared instance.
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnClickEvent(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s DblClick event
        /// </summary>
        public virtual void DblClick()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnDblClick(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s KeyDown event
        /// </summary>
        public virtual void KeyDown(int keyCode, short shift)
        {
            // A fresh argument object is built for every call, so handlers never share state
            // between two events.
            _IWaterfallCtrlEvents_KeyDownEvent e = new _IWaterfallCtrlEvents_KeyDownEvent(keyCode, shift);
            parent.RaiseOnKeyDownEvent(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s KeyUp event
        /// </summary>
        public virtual void KeyUp(int keyCode, short shift)
        {
            _IWaterfallCtrlEvents_KeyUpEvent e = new _IWaterfallCtrlEvents_KeyUpEvent(keyCode, shift);
            parent.RaiseOnKeyUpEvent(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s KeyPress event
        /// </summary>
        public virtual void KeyPress(int keyCode)
        {
            _IWaterfallCtrlEvents_KeyPressEvent e = new _IWaterfallCtrlEvents_KeyPressEvent(keyCode);
            parent.RaiseOnKeyPressEvent(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s MouseDown event
        /// </summary>
        public virtual void MouseDown(short button, short shift, int x, int y)
        {
            // The mouse argument types are constructed here with the same positional order:
            // button, shift, x, y.
            _IWaterfallCtrlEvents_MouseDownEvent e = new _IWaterfallCtrlEvents_MouseDownEvent(button, shift, x, y);
            parent.RaiseOnMouseDownEvent(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s MouseMove event
        /// </summary>
        public virtual void MouseMove(short button, short shift, int x, int y)
        {
            _IWaterfallCtrlEvents_MouseMoveEvent e = new _IWaterfallCtrlEvents_MouseMoveEvent(button, shift, x, y);
            parent.RaiseOnMouseMoveEvent(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s MouseUp event
        /// </summary>
        public virtual void MouseUp(short button, short shift, int x, int y)
        {
            _IWaterfallCtrlEvents_MouseUpEvent e = new _IWaterfallCtrlEvents_MouseUpEvent(button, shift, x, y);
            parent.RaiseOnMouseUpEvent(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s ContextClick event
        /// </summary>
        public virtual void ContextClick(short button, short shift, short context)
        {
            _IWaterfallCtrlEvents_ContextClickEvent e = new _IWaterfallCtrlEvents_ContextClickEvent(button, shift, context);
            parent.RaiseOnContextClick(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnCursorEvent event
        /// </summary>
        public virtual void Cursor()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCursorEvent(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnCursorDown event
        /// </summary>
        public virtual void CursorDown()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCursorDown(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnCursorUp event
        /// </summary>
        public virtual void CursorUp()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCursorUp(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnCursorMove event
        /// </summary>
        public virtual void CursorMove(double x, double y, double z, double ix, double iy, double iz)
        {
            // The arguments are passed through positionally and unchanged, with no conversion
            // between the x/y/z values and the ix/iy/iz values. Keep the order aligned with the
            // constructor.
            _IWaterfallCtrlEvents_CursorMoveEvent e = new _IWaterfallCtrlEvents_CursorMoveEvent(x, y, z, ix, iy, iz);
            parent.RaiseOnCursorMove(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnAxis event
        /// </summary>
        public virtual void Axis(short axisNumber, double start, double end)
        {
            _IWaterfallCtrlEvents_AxisEvent e = new _IWaterfallCtrlEvents_AxisEvent(axisNumber, start, end);
            parent.RaiseOnAxis(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnView event
        /// </summary>
        public virtual void View()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnView(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnSelectAxisXType event
        /// </summary>
        public virtual void SelectAxisXType(short typeStringIndex)
        {
            _IWaterfallCtrlEvents_SelectAxisXTypeEvent e = new _IWaterfallCtrlEvents_SelectAxisXTypeEvent(typeStringIndex);
            parent.RaiseOnSelectAxisXType(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnSelectAxisYType event
        /// </summary>
        public virtual void SelectAxisYType(short typeStringIndex)
        {
            _IWaterfallCtrlEvents_SelectAxisYTypeEvent e = new _IWaterfallCtrlEvents_SelectAxisYTypeEvent(typeStringIndex);
            parent.RaiseOnSelectAxisYType(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnSelectAxisZType event
        /// </summary>
        public virtual void SelectAxisZType(short typeStringIndex)
        {
            _IWaterfallCtrlEvents_SelectAxisZTypeEvent e = new _IWaterfallCtrlEvents_SelectAxisZTypeEvent(typeStringIndex);
            parent.RaiseOnSelectAxisZType(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnDropData event
        /// </summary>
        public virtual void DropData(object pIUnknown, short bMove)
        {
            // The object reference is forwarded directly to the parent's handlers. The sink
            // neither keeps nor releases it after the call.
            _IWaterfallCtrlEvents_DropDataEvent e = new _IWaterfallCtrlEvents_DropDataEvent(pIUnknown, bMove);
            parent.RaiseOnDropData(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnDataChanged event
        /// </summary>
        public virtual void DataChanged()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnDataChanged(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnSelectAxisYScaling event
        /// </summary>
        public virtual void SelectAxisYScaling(short scalingStringIndex)
        {
            // The scaling index travels as a short from the callback to the argument object
            // without any conversion.
            _IWaterfallCtrlEvents_SelectAxisYScalingEvent e = new _IWaterfallCtrlEvents_SelectAxisYScalingEvent(scalingStringIndex);
            parent.RaiseOnSelectAxisYScaling(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnCopyDataWS event
        /// </summary>
        public virtual void CopyDataWS()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnCopyDataWS(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnPrint event
        /// </summary>
        public virtual void Print()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnPrint(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnFormatApplyToAll event
        /// </summary>
        public virtual void FormatApplyToAll()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatApplyToAll(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnFormatLoad event
        /// </summary>
        public virtual void FormatLoad()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatLoad(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnFormatSave event
        /// </summary>
        public virtual void FormatSave()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatSave(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnFormatSaveAsDefault event
        /// </summary>
        public virtual void FormatSaveAsDefault()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatSaveAsDefault(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnFormatResetDefault event
        /// </summary>
        public virtual void FormatResetDefault()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatResetDefault(parent, e);
        }
        
        /// <summary>
        /// Raises the parent <c>parent</c>'s OnFormatLoadDefault event
        /// </summary>
        public virtual void FormatLoadDefault()
        {
            System.EventArgs e = new System.EventArgs();
            parent.RaiseOnFormatLoadDefault(parent, e);
        }
    }
    
    /// <summary>
    ///Represents the method that will handle the Axis event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_AxisEventHandler(object sender, _IWaterfallCtrlEvents_AxisEvent e);
    
    /// <summary>
    ///Represents the method that will handle the ContextClick event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_ContextClickEventHandler(object sender, _IWaterfallCtrlEvents_ContextClickEvent e);
    
    /// <summary>
    ///Represents the method that will handle the CursorMove event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_CursorMoveEventHandler(object sender, _IWaterfallCtrlEvents_CursorMoveEvent e);
    
    /// <summary>
    ///Represents the method that will handle the DropData event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_DropDataEventHandler(object sender, _IWaterfallCtrlEvents_DropDataEvent e);
    
    /// <summary>
    ///Represents the method that will handle the KeyDown event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_KeyDownEventHandler(object sender, _IWaterfallCtrlEvents_KeyDownEvent e);
    
    /// <summary>
    ///Represents the method that will handle the KeyPress event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_KeyPressEventHandler(object sender, _IWaterfallCtrlEvents_KeyPressEvent e);
    
    /// <summary>
    ///Represents the method that will handle the KeyUp event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_KeyUpEventHandler(object sender, _IWaterfallCtrlEvents_KeyUpEvent e);
    
    /// <summary>
    ///Represents the method that will handle the MouseDown event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_MouseDownEventHandler(object sender, _IWaterfallCtrlEvents_MouseDownEvent e);
    
    /// <summary>
    ///Represents the method that will handle the MouseMove event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_MouseMoveEventHandler(object sender, _IWaterfallCtrlEvents_MouseMoveEvent e);
    
    /// <summary>
    ///Represents the method that will handle the MouseUp event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_MouseUpEventHandler(object sender, _IWaterfallCtrlEvents_MouseUpEvent e);
    
    /// <summary>
    ///Represents the method that will handle the SelectAxisXType event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_SelectAxisXTypeEventHandler(object sender, _IWaterfallCtrlEvents_SelectAxisXTypeEvent e);
    
    /// <summary>
    ///Represents the method that will handle the SelectAxisYScaling event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_SelectAxisYScalingEventHandler(object sender, _IWaterfallCtrlEvents_SelectAxisYScalingEvent e);
    
    /// <summary>
    ///Represents the method that will handle the SelectAxisYType event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_SelectAxisYTypeEventHandler(object sender, _IWaterfallCtrlEvents_SelectAxisYTypeEvent e);
    
    /// <summary>
    ///Represents the method that will handle the SelectAxisZType event of an AxWaterfallCtrl.
    ///</summary>
    public delegate void _IWaterfallCtrlEvents_SelectAxisZTypeEventHandler(object sender, _IWaterfallCtrlEvents_SelectAxisZTypeEvent e);
}
