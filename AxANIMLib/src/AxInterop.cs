/*
 * Turns callbacks from the ANIMLib COM event interface _DAnimEvents into .NET events on an AxAnim
 * control. AxAnimEventMulticaster implements that interface and keeps the AxAnim it was built
 * with. Each callback packs its arguments into an event-argument object and passes it, with the
 * parent as sender, to the matching Raise method on AxAnim. Callbacks with no arguments get a new
 * EventArgs, while Pick, Drop and TimeIndexChanged get the small field-holding classes declared
 * here, each paired with a delegate type taking a sender and that class.
 */
using System;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxHost = System.Windows.Forms.AxHost;
using ANIMLib;



namespace AxANIMLib
{
	/// <summary>
	/// Holds the Pick callback's arguments as public fields, unchanged. Nothing is checked or
	/// converted, so strComponent and strNode stay null if the callback passes null.
	/// </summary>
	public class _DAnimEvents_PickEvent
	{
		
		public short iButton;
		
		public short iShift;
		
		public string strComponent;
		
		public string strNode;
		
		public int lPosX;
		
		public int lPosY;
		
		public _DAnimEvents_PickEvent(short iButton, short iShift, string strComponent, string strNode, int lPosX, int lPosY)
		{
			this.iButton = iButton;
			this.iShift = iShift;
			this.strComponent = strComponent;
			this.strNode = strNode;
			this.lPosX = lPosX;
			this.lPosY = lPosY;
		}
	}
	
	
	public delegate void _DAnimEvents_PickEventHandler(object sender, _DAnimEvents_PickEvent e);
	
	
	/// <summary>
	/// Holds the Drop callback's three arguments as they arrive; lDropEffect is passed through as a
	/// plain int and not checked.
	/// </summary>
	public class _DAnimEvents_DropEvent
	{
		
		public string strType;
		
		public string strName;
		
		public int lDropEffect;
		
		public _DAnimEvents_DropEvent(string strType, string strName, int lDropEffect)
		{
			this.strType = strType;
			this.strName = strName;
			this.lDropEffect = lDropEffect;
		}
	}
	
	
	public delegate void _DAnimEvents_DropEventHandler(object sender, _DAnimEvents_DropEvent e);
	
	
	/// <summary>
	/// ClassInterfaceType.None makes COM see this class only through the interfaces it implements,
	/// here _DAnimEvents, and not through a generated class interface.
	/// </summary>
	[ClassInterfaceAttribute(ClassInterfaceType.None)]
	public class AxAnimEventMulticaster : _DAnimEvents
	{
		
		/// <summary>
		/// The control each callback forwards to. It is set once by the constructor and not changed
		/// here, so a null parent makes every callback throw when it calls a Raise method.
		/// </summary>
		private AxAnim parent;
		
		public AxAnimEventMulticaster(AxAnim parent)
		{
			this.parent = parent;
		}
		
		public virtual void Pick(short iButton, short iShift, string strComponent, string strNode, int lPosX, int lPosY)
		{
			_DAnimEvents_PickEvent e = new _DAnimEvents_PickEvent(iButton, iShift, strComponent, strNode, lPosX, lPosY);
			((AxAnim)(this.parent)).RaiseOnPick(this.parent, e);
		}
		
		public virtual void Drop(string strType, string strName, int lDropEffect)
		{
			_DAnimEvents_DropEvent e = new _DAnimEvents_DropEvent(strType, strName, lDropEffect);
			((AxAnim)(this.parent)).RaiseOnDropEvent(this.parent, e);
		}
		
		/// <summary>
		/// Each callback from here through EndDrop has no arguments, so it follows the same pattern
		/// and differs only in which Raise method it calls.
		/// </summary>
		public virtual void Print()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnPrint(this.parent, e);
		}
		
		public virtual void FormatApplyToAll()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnFormatApplyToAll(this.parent, e);
		}
		
		public virtual void FormatLoad()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnFormatLoad(this.parent, e);
		}
		
		public virtual void FormatSave()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnFormatSave(this.parent, e);
		}
		
		public virtual void FormatSaveAsDefault()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnFormatSaveAsDefault(this.parent, e);
		}
		
		public virtual void FormatResetDefault()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnFormatResetDefault(this.parent, e);
		}
		
		public virtual void FormatLoadDefault()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnFormatLoadDefault(this.parent, e);
		}
		
		public virtual void StartDrop()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnStartDrop(this.parent, e);
		}
		
		public virtual void EndDrop()
		{
			EventArgs e = new EventArgs();
			((AxAnim)(this.parent)).RaiseOnEndDrop(this.parent, e);
		}
		
		public virtual void TimeIndexChanged(int timePosition)
		{
			_DAnimEvents_TimeIndexChangedEvent e = new _DAnimEvents_TimeIndexChangedEvent(timePosition);
			((AxAnim)(this.parent)).RaiseOnTimeIndexChanged(this.parent, e);
		}
	}
	
	
	/// <summary>
	/// Carries the single timePosition value from TimeIndexChanged as given, with no range check.
	/// </summary>
	public class _DAnimEvents_TimeIndexChangedEvent
	{
		
		public int timePosition;
		
		public _DAnimEvents_TimeIndexChangedEvent(int timePosition)
		{
			this.timePosition = timePosition;
		}
	}
	
	
	public delegate void _DAnimEvents_TimeIndexChangedEventHandler(object sender, _DAnimEvents_TimeIndexChangedEvent e);
}
