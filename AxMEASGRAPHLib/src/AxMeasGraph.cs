/*
 * Hosts a COM graph control, found by its class id, as a Windows Forms control by deriving from
 * AxHost. AxHost calls AttachInterfaces to cast the created COM object into the ocx field, and
 * CreateSink to connect an event sink to that object through a connection point. Until ocx is set,
 * nearly every property and method throws InvalidActiveXStateException. Each member passes its
 * value or arguments unchanged to the member of the same name on ocx, apart from the font and
 * colour properties, which convert between .NET and OLE types. Events live in private delegate
 * fields and are fired through internal RaiseOn methods, which do nothing when no handler is
 * attached.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Drawing;

namespace AxMEASGRAPHLib
{
	/// <summary>
	/// DefaultProperty names _hWnd, the one member with DispId 0, which is the COM default value
	/// member. DefaultEvent makes ActiveCursorChange the event the designer picks by default. The
	/// Clsid attribute holds the same class id string that the constructor passes to AxHost.
	/// </summary>
	[System.ComponentModel.DefaultProperty("_hWnd")]
	[AxHost.Clsid("{444fe35b-11be-4605-b6a5-67be99f49a56}")]
	[DefaultEvent("ActiveCursorChange")]
	[DesignTimeVisible(true)]
	public class AxMeasGraph : AxHost
	{
		/// <summary>
		/// A typed dispatch view of the hosted COM object. AttachInterfaces is the only method that
		/// assigns it. Each guarded member tests it before use, so while it is null those members
		/// throw instead of calling into COM.
		/// </summary>
		private MEASGRAPHLib._DMeasGraph ocx = null;
		/// <summary>
		/// The sink that CreateSink builds with a reference back to this control. The field keeps
		/// it referenced for as long as the connection point cookie is in use.
		/// </summary>
		private AxMeasGraphEventMulticaster eventMulticaster = null;
		/// <summary>
		/// Links ocx to eventMulticaster for the _DMeasGraphEvents interface, and DetachSink
		/// disconnects it. It stays null if CreateSink failed before assigning it.
		/// </summary>
		private System.Windows.Forms.AxHost.ConnectionPointCookie cookie = null;

		/// <summary>
		/// AxHost uses this class id string to create the COM object. The string matches the value
		/// in the Clsid attribute on the class.
		/// </summary>
		public AxMeasGraph() : base("444fe35b-11be-4605-b6a5-67be99f49a56")      
		{
			// Registers AboutBox as the delegate AxHost invokes to show the control's about box.
			// That method throws when ocx is still null, just like the other forwarded calls.
			SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox)); 
		}

		#region P R O P E R T I E S 

		/// <summary>
		/// DispId -525 is the standard OLE stock id for ReadyState. Hidden serialization keeps the
		/// designer from writing the value into generated code. The property has only a getter, so
		/// nothing can be assigned through the wrapper.
		/// </summary>
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[DispId(-525)]
		public virtual int ReadyState {
			get {
				// Throws rather than returning a default when no COM object is attached. The
				// exception carries the property name and the access kind, so the failing member
				// can be told apart.
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ReadyState", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ReadyState;
			}
		}
		/// <summary>
		/// DispId 1 is this property's dispatch id on the COM interface. This property shows the
		/// pattern every plain property below follows: each accessor checks ocx for null and then
		/// passes the value through with no conversion.
		/// </summary>
		[DispId(1)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int AlignText {
			get {
				// Reading before AttachInterfaces has stored ocx raises
				// InvalidActiveXStateException marked as a PropertyGet.
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("AlignText", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.AlignText;
			}
			set { 
				// The setter reports PropertySet, so an error log can tell a failed write apart
				// from a failed read of the same name.
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("AlignText", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.AlignText = value;
			}
		}
		/// <summary>
		/// Typed as System.Object because ocx exposes this member as an object. The wrapper neither
		/// casts nor wraps it, so callers must cast it to whatever type the COM library defines.
		/// </summary>
		[DispId(2)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object PrimaryAxis {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PrimaryAxis", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PrimaryAxis;
			}
			// Any object, null included, is passed through to ocx. The wrapper does no type check
			// on the assigned value.
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PrimaryAxis", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PrimaryAxis = value;
			}
		}
		/// <summary>
		/// Mirrors PrimaryAxis in type and in handling, with DispId 3 instead of 2.
		/// </summary>
		[DispId(3)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object SecondaryAxis {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SecondaryAxis", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SecondaryAxis;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SecondaryAxis", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SecondaryAxis = value;
			}
		}
		/// <summary>
		/// An object-typed property forwarded by plain assignment. ReplaceMeasurements and
		/// CleanMeasurements are separate method calls on ocx; they are not routed through this
		/// setter.
		/// </summary>
		[DispId(4)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object Measurements {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Measurements", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Measurements;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Measurements", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Measurements = value;
			}
		}
		/// <summary>
		/// An int passed as it is. This wrapper does no range check, so any limit on valid values
		/// is up to ocx.
		/// </summary>
		[DispId(5)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int ActiveCursor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ActiveCursor", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ActiveCursor;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ActiveCursor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ActiveCursor = value;
			}
		}
		/// <summary>
		/// DispId -520 is the stock Appearance id. The interop member is typed short, so only
		/// values from -32768 to 32767 can be passed.
		/// </summary>
		[DispId(-520)]
		[System.ComponentModel.DesignerSerializationVisibility(
			System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual short Appearance
		{
			get
			{
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Appearance;
			}
			set
			{ 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Appearance = value;
			}
		}
		/// <summary>
		/// An object-typed property at DispId 6. HCursors, at DispId 47, is a separate object
		/// property with the same handling.
		/// </summary>
		[DispId(6)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object Cursors {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Cursors", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Cursors;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Cursors", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Cursors = value;
			}
		}
		/// <summary>
		/// One of many bool switches below. Each passes true or false directly to ocx, and this
		/// layer keeps no cached copy.
		/// </summary>
		[DispId(7)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool DrawAnnotations {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawAnnotations", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DrawAnnotations;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawAnnotations", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DrawAnnotations = value;
			}
		}
		/// <summary>
		/// DropEnabled is a plain bool. Drops are reported through the OnDrop, OnDropEnd and
		/// FixedMeasurementsDropped events further down.
		/// </summary>
		[DispId(8)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool DropEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DropEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DropEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DropEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DropEnabled = value;
			}
		}
		/// <summary>
		/// Overrides Control.Font instead of adding a new member. It uses the stock DispId -512 and
		/// the stdole.StdFont alias. Browsable(true) keeps it in the property grid even though
		/// designer serialization is hidden.
		/// </summary>
		[DispId(-512)]
		[Browsable(true)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ComAliasName("stdole.StdFont")]
		public override Font Font {
			get {
				// PropsValid is the AxHost check for whether the hosted control's properties can
				// be read. When it returns false, or ocx is null, the getter falls back to the
				// font held by the base Control, so this property does not throw, unlike the plain
				// ones.
				if (ocx != null && this.PropsValid()) 
					return GetFontFromIFont(ocx.Font);
				else 
					return base.Font;
			}
			set { 
				// The base is updated first and in every case. A font assigned before the COM
				// object attaches is therefore still held by the base Control, and the getter
				// returns it until ocx is present.
				base.Font = value;
				// GetIFontFromFont converts the .NET Font into an OLE font object. The result is
				// cast to stdole.StdFont because that is the interop type of ocx.Font. When ocx is
				// null, only the base value changes.
				if (ocx != null) ocx.Font = (stdole.StdFont)GetIFontFromFont(value);
			}
		}
		/// <summary>
		/// Follows the Font pattern with the stock DispId -501. The UInt32 alias reflects that COM
		/// carries the colour as an unsigned OLE colour value.
		/// </summary>
		[DispId(-501)]
		[Browsable(true)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ComAliasName("System.UInt32")]
		public override System.Drawing.Color BackColor {
			get {
				// Returns the colour from ocx, converted by GetColorFromOleColor, when ocx is
				// attached and its properties are valid. Otherwise it returns the base Control
				// colour.
				if (ocx != null && this.PropsValid()) 
					return GetColorFromOleColor(ocx.BackColor);
				else 
					return base.BackColor;
			}
			set { 
				// The base colour is set before the null test, and GetOleColorFromColor produces
				// the OLE colour value that ocx receives.
				base.BackColor = value;
				if (ocx != null) ocx.BackColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Stock DispId -513, with the same two-way handling and base fallback as BackColor.
		/// </summary>
		[DispId(-513)]
		[Browsable(true)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ComAliasName("System.UInt32")]
		public override System.Drawing.Color ForeColor {
			get {
				// Example: with ocx null, setting ForeColor to Color.Red stores it only in
				// base.ForeColor, and this getter returns Color.Red. Once ocx is attached and
				// PropsValid is true, the getter returns the colour read from ocx instead.
				if (ocx != null && this.PropsValid()) 
					return GetColorFromOleColor(ocx.ForeColor);
				else 
					return base.ForeColor;
			}
			set { 
				base.ForeColor = value;
				// Unlike ThreeDLightColor and ThreeDShadowColor, this setter does not throw when
				// ocx is null.
				if (ocx != null) ocx.ForeColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// ItemSpacing and LeftOffset below are ints sent to ocx with no unit conversion in this
		/// wrapper.
		/// </summary>
		[DispId(9)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int ItemSpacing {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ItemSpacing", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ItemSpacing;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ItemSpacing", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ItemSpacing = value;
			}
		}
		[DispId(10)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int LeftOffset {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LeftOffset", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LeftOffset;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LeftOffset", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LeftOffset = value;
			}
		}
		/// <summary>
		/// An object-typed property at DispId 11. Its value passes through as an object in both
		/// directions, with no conversion to or from System.Drawing.Image.
		/// </summary>
		[DispId(11)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object Picture {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Picture", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Picture;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Picture", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Picture = value;
			}
		}
		/// <summary>
		/// The Redraw property at DispId 12 is separate from the RedrawMethod method, which takes
		/// and returns an int.
		/// </summary>
		[DispId(12)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool Redraw {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Redraw", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Redraw;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Redraw", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Redraw = value;
			}
		}
		/// <summary>
		/// Converts colours in both directions like BackColor, but has no base fallback: a null ocx
		/// throws on both get and set.
		/// </summary>
		[DispId(13)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color ThreeDLightColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ThreeDLightColor", AxHost.ActiveXInvokeKind.PropertyGet);
				// GetColorFromOleColor turns the OLE colour value read from ocx into a
				// System.Drawing.Color.
				return GetColorFromOleColor(ocx.ThreeDLightColor);
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ThreeDLightColor", AxHost.ActiveXInvokeKind.PropertySet);
				// The colour is converted only after the null check passes, so nothing is
				// converted when the setter throws.
				ocx.ThreeDLightColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Same conversions and the same throwing behaviour as ThreeDLightColor, at DispId 14.
		/// </summary>
		[DispId(14)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ComAliasName("System.UInt32")]
		public virtual System.Drawing.Color ThreeDShadowColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ThreeDShadowColor", AxHost.ActiveXInvokeKind.PropertyGet);
				return GetColorFromOleColor(ocx.ThreeDShadowColor);
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ThreeDShadowColor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ThreeDShadowColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// An object-typed property, passed through untouched like the other object members.
		/// </summary>
		[DispId(15)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object TraceAttribs {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceAttribs", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TraceAttribs;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceAttribs", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TraceAttribs = value;
			}
		}
		/// <summary>
		/// DispId -515 is the stock hWnd id. Browsable(false) hides it from the property grid. The
		/// Int32 alias means the window handle travels as an int here, not as an IntPtr.
		/// </summary>
		[DispId(-515)]
		[Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ComAliasName("System.Int32")]
		public virtual int hWnd {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.hWnd;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertySet);
				// Writes the int straight to ocx. This wrapper does not compare it with, or
				// update, Control.Handle.
				ocx.hWnd = value;
			}
		}
		/// <summary>
		/// DispId 0 is the COM default member, which matches DefaultProperty("_hWnd") on the class.
		/// Like hWnd, it is an Int32-aliased int hidden from the property grid.
		/// </summary>
		[DispId(0)]
		[Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ComAliasName("System.Int32")]
		public virtual int _hWnd {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("_hWnd", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx._hWnd;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("_hWnd", AxHost.ActiveXInvokeKind.PropertySet);
				ocx._hWnd = value;
			}
		}
		/// <summary>
		/// Null and empty strings are passed to ocx as they are. Any checking of the text is left
		/// to the COM side.
		/// </summary>
		[DispId(16)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.String Title {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Title", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Title;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Title", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Title = value;
			}
		}
		/// <summary>
		/// A string at DispId 17, passed through the same way as Title.
		/// </summary>
		[DispId(17)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.String Identification {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Identification", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Identification;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Identification", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Identification = value;
			}
		}
		/// <summary>
		/// A bool at DispId 18. ShowSecondaryAxisArea is a separate method that also takes a bool.
		/// </summary>
		[DispId(18)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool Y2Enabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Y2Enabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Y2Enabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Y2Enabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Y2Enabled = value;
			}
		}
		[DispId(19)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool AutoFormatEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("AutoFormatEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.AutoFormatEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("AutoFormatEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.AutoFormatEnabled = value;
			}
		}
		[DispId(20)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool TraceGroupEnable {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceGroupEnable", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TraceGroupEnable;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceGroupEnable", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TraceGroupEnable = value;
			}
		}
		/// <summary>
		/// TraceGroupCount, TraceGroupOffset and TraceGroupIncrement are plain ints next to the
		/// TraceGroupEnable bool. The wrapper does not enforce any relation among them.
		/// </summary>
		[DispId(21)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int TraceGroupCount {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceGroupCount", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TraceGroupCount;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceGroupCount", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TraceGroupCount = value;
			}
		}
		[DispId(22)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int TraceGroupOffset {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceGroupOffset", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TraceGroupOffset;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceGroupOffset", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TraceGroupOffset = value;
			}
		}
		[DispId(23)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int TraceGroupIncrement {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceGroupIncrement", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TraceGroupIncrement;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TraceGroupIncrement", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TraceGroupIncrement = value;
			}
		}
		[DispId(24)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool ChartBorder {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ChartBorder", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ChartBorder;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ChartBorder", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ChartBorder = value;
			}
		}
		[DispId(25)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool HysteresisEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("HysteresisEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.HysteresisEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("HysteresisEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.HysteresisEnabled = value;
			}
		}
		[DispId(26)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool SymbolsEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SymbolsEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SymbolsEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SymbolsEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SymbolsEnabled = value;
			}
		}
		/// <summary>
		/// The LegendPosX and LegendPosY floats go to ocx unchanged. No coordinate system or range
		/// is applied here.
		/// </summary>
		[DispId(27)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual float LegendPosX {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LegendPosX", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LegendPosX;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LegendPosX", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LegendPosX = value;
			}
		}
		[DispId(28)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual float LegendPosY {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LegendPosY", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LegendPosY;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LegendPosY", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LegendPosY = value;
			}
		}
		/// <summary>
		/// An int code at DispId 29, passed through with no checking.
		/// </summary>
		[DispId(29)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int LegendApplyCode {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LegendApplyCode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LegendApplyCode;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LegendApplyCode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LegendApplyCode = value;
			}
		}
		/// <summary>
		/// An object-typed property at DispId 30. RemoveAllLegends and ShowLegendName are separate
		/// methods on ocx.
		/// </summary>
		[DispId(30)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object Legend {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Legend", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Legend;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Legend", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Legend = value;
			}
		}
		[DispId(31)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool LegendClipped {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LegendClipped", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LegendClipped;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LegendClipped", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LegendClipped = value;
			}
		}
		[DispId(32)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool ShowXLabel {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowXLabel", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ShowXLabel;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowXLabel", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ShowXLabel = value;
			}
		}
		[DispId(33)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object Markers {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Markers", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Markers;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Markers", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Markers = value;
			}
		}
		/// <summary>
		/// SaveData, SaveLabels and SaveCursors are independent bools. Each setter writes only its
		/// own flag.
		/// </summary>
		[DispId(34)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool SaveData {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveData", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SaveData;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveData", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SaveData = value;
			}
		}
		[DispId(35)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool UnCompletedFlag {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UnCompletedFlag", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.UnCompletedFlag;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UnCompletedFlag", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.UnCompletedFlag = value;
			}
		}
		[DispId(36)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool DrawTraces {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawTraces", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DrawTraces;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawTraces", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DrawTraces = value;
			}
		}
		/// <summary>
		/// CatchEvents is a plain bool forwarded to ocx. Nothing in this wrapper reads it, and the
		/// sink in CreateSink is connected whatever its value.
		/// </summary>
		[DispId(37)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool CatchEvents {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CatchEvents", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.CatchEvents;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CatchEvents", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.CatchEvents = value;
			}
		}
		[DispId(38)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool Online {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Online", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Online;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Online", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Online = value;
			}
		}
		[DispId(39)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool DrawLegendFrame {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawLegendFrame", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DrawLegendFrame;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawLegendFrame", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DrawLegendFrame = value;
			}
		}
		[DispId(40)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool RevX {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("RevX", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.RevX;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("RevX", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.RevX = value;
			}
		}
		[DispId(41)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool SRSDiagonals {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SRSDiagonals", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SRSDiagonals;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SRSDiagonals", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SRSDiagonals = value;
			}
		}
		[DispId(42)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool Scalar {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Scalar", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Scalar;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Scalar", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Scalar = value;
			}
		}
		/// <summary>
		/// An int at DispId 43. The SetCalc event and the ResetCalc and UndoCalc methods are
		/// separate members.
		/// </summary>
		[DispId(43)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int Calc {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Calc", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Calc;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Calc", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Calc = value;
			}
		}
		/// <summary>
		/// Modified is readable and writable. The wrapper neither sets nor clears it on its own.
		/// </summary>
		[DispId(44)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool Modified {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Modified", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Modified;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Modified", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Modified = value;
			}
		}
		[DispId(45)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool DisableRevX {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DisableRevX", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DisableRevX;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DisableRevX", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DisableRevX = value;
			}
		}
		[DispId(46)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool CopyDataEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopyDataEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.CopyDataEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopyDataEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.CopyDataEnabled = value;
			}
		}
		[DispId(47)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object HCursors {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("HCursors", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.HCursors;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("HCursors", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.HCursors = value;
			}
		}
		[DispId(48)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool ZoomEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ZoomEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ZoomEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ZoomEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ZoomEnabled = value;
			}
		}
		[DispId(49)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool OptimizeEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("OptimizeEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.OptimizeEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("OptimizeEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.OptimizeEnabled = value;
			}
		}
		[DispId(50)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object Label {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Label", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Label;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Label", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Label = value;
			}
		}
		/// <summary>
		/// A short at DispId 51, limited to the 16-bit range by the interop type.
		/// </summary>
		[DispId(51)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual short SpectrumScale {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SpectrumScale", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SpectrumScale;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SpectrumScale", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SpectrumScale = value;
			}
		}
		/// <summary>
		/// An int, not a rectangle type. Its meaning is decided entirely by ocx.
		/// </summary>
		[DispId(52)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int ZoomRect {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ZoomRect", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ZoomRect;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ZoomRect", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ZoomRect = value;
			}
		}
		/// <summary>
		/// Another object-typed measurements property at DispId 53, with the same pass-through as
		/// Measurements.
		/// </summary>
		[DispId(53)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object MeasurementsSOT {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MeasurementsSOT", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MeasurementsSOT;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MeasurementsSOT", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MeasurementsSOT = value;
			}
		}
		/// <summary>
		/// Hidden from the property grid and aliased as Int32 like hWnd. The handle passes as a
		/// plain int.
		/// </summary>
		[DispId(54)]
		[Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[ComAliasName("System.Int32")]
		public virtual int ContainerHandle {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ContainerHandle", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ContainerHandle;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ContainerHandle", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ContainerHandle = value;
			}
		}
		[DispId(55)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool EnableContextMenu {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("EnableContextMenu", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.EnableContextMenu;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("EnableContextMenu", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.EnableContextMenu = value;
			}
		}
		/// <summary>
		/// A string at DispId 56, forwarded unchanged.
		/// </summary>
		[DispId(56)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.String DrawingLockingId {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawingLockingId", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DrawingLockingId;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawingLockingId", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DrawingLockingId = value;
			}
		}
		[DispId(57)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool CopyCursorValuesEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopyCursorValuesEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.CopyCursorValuesEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopyCursorValuesEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.CopyCursorValuesEnabled = value;
			}
		}
		/// <summary>
		/// An object-typed property. FixedMeasurementsModified at DispId 59 is a separate bool that
		/// this wrapper does not keep in step with it.
		/// </summary>
		[DispId(58)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.Object FixedMeasurements {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FixedMeasurements", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FixedMeasurements;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FixedMeasurements", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FixedMeasurements = value;
			}
		}
		[DispId(59)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool FixedMeasurementsModified {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FixedMeasurementsModified", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FixedMeasurementsModified;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FixedMeasurementsModified", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FixedMeasurementsModified = value;
			}
		}
		[DispId(60)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool MeasGraphFormatEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MeasGraphFormatEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MeasGraphFormatEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MeasGraphFormatEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MeasGraphFormatEnabled = value;
			}
		}
		[DispId(61)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool LoadAllData {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LoadAllData", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LoadAllData;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LoadAllData", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LoadAllData = value;
			}
		}
		[DispId(62)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool MeasGraphClientMenuEnabled {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MeasGraphClientMenuEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MeasGraphClientMenuEnabled;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MeasGraphClientMenuEnabled", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MeasGraphClientMenuEnabled = value;
			}
		}
		[DispId(63)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool ShowYLabel {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowYLabel", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ShowYLabel;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowYLabel", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ShowYLabel = value;
			}
		}
		[DispId(64)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool Overwrite {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Overwrite", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Overwrite;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Overwrite", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Overwrite = value;
			}
		}
		/// <summary>
		/// An int at DispId 65, separate from the Font property. Setting one does not change the
		/// other here.
		/// </summary>
		[DispId(65)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int FontLegendHeight {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontLegendHeight", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontLegendHeight;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontLegendHeight", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontLegendHeight = value;
			}
		}
		[DispId(66)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int TickTimeType {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TickTimeType", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TickTimeType;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TickTimeType", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TickTimeType = value;
			}
		}
		[DispId(67)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool AutoApply {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("AutoApply", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.AutoApply;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("AutoApply", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.AutoApply = value;
			}
		}
		[DispId(68)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool SaveLabels {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveLabels", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SaveLabels;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveLabels", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SaveLabels = value;
			}
		}
		[DispId(69)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool SaveCursors {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveCursors", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.SaveCursors;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveCursors", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.SaveCursors = value;
			}
		}
		[DispId(70)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool CursorLink {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CursorLink", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.CursorLink;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CursorLink", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.CursorLink = value;
			}
		}
		[DispId(71)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool EscapeMode {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("EscapeMode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.EscapeMode;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("EscapeMode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.EscapeMode = value;
			}
		}
		[DispId(72)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool LockState {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LockState", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LockState;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LockState", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LockState = value;
			}
		}
		[DispId(73)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool LockDropAction {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LockDropAction", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LockDropAction;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LockDropAction", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LockDropAction = value;
			}
		}
		[DispId(74)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool DrawFixedTracesLegend {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawFixedTracesLegend", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DrawFixedTracesLegend;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawFixedTracesLegend", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DrawFixedTracesLegend = value;
			}
		}
		/// <summary>
		/// XValueDisplayType, XValueUserFormat, XValueDecimalsMode and XValueNumberDecimals are
		/// four independent members. They are forwarded one at a time, with no check that they
		/// agree.
		/// </summary>
		[DispId(75)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int XValueDisplayType {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("XValueDisplayType", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.XValueDisplayType;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("XValueDisplayType", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.XValueDisplayType = value;
			}
		}
		[DispId(76)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.String XValueUserFormat {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("XValueUserFormat", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.XValueUserFormat;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("XValueUserFormat", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.XValueUserFormat = value;
			}
		}
		[DispId(77)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int XValueDecimalsMode {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("XValueDecimalsMode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.XValueDecimalsMode;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("XValueDecimalsMode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.XValueDecimalsMode = value;
			}
		}
		[DispId(78)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int XValueNumberDecimals {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("XValueNumberDecimals", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.XValueNumberDecimals;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("XValueNumberDecimals", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.XValueNumberDecimals = value;
			}
		}
		/// <summary>
		/// The Y-value group mirrors the X-value group. It adds YValueDbNumberDecimals at DispId
		/// 83, which has no X counterpart.
		/// </summary>
		[DispId(79)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int YValueDisplayType {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueDisplayType", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.YValueDisplayType;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueDisplayType", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.YValueDisplayType = value;
			}
		}
		[DispId(80)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual System.String YValueUserFormat {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueUserFormat", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.YValueUserFormat;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueUserFormat", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.YValueUserFormat = value;
			}
		}
		[DispId(81)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int YValueDecimalsMode {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueDecimalsMode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.YValueDecimalsMode;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueDecimalsMode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.YValueDecimalsMode = value;
			}
		}
		[DispId(82)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int YValueNumberDecimals {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueNumberDecimals", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.YValueNumberDecimals;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueNumberDecimals", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.YValueNumberDecimals = value;
			}
		}
		[DispId(83)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual int YValueDbNumberDecimals {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueDbNumberDecimals", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.YValueDbNumberDecimals;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("YValueDbNumberDecimals", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.YValueDbNumberDecimals = value;
			}
		}
		[DispId(84)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool LockAddRemoveCursorAction {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LockAddRemoveCursorAction", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LockAddRemoveCursorAction;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LockAddRemoveCursorAction", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LockAddRemoveCursorAction = value;
			}
		}
		/// <summary>
		/// The last property. Apart from the stock negative ids and the default id 0, the DispIds
		/// in this region run from 1 to 85 in declaration order.
		/// </summary>
		[DispId(85)]
		[System.ComponentModel.DesignerSerializationVisibility(
			 System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public virtual bool RT60Mode {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("RT60Mode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.RT60Mode;
			}
			set { 
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("RT60Mode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.RT60Mode = value;
			}
		}

		#endregion

		#region E V E N T S 

		/// <summary>
		/// Backing field for ReadyStateChange. It stays null until a handler is added, which is
		/// what the matching RaiseOn method checks before invoking.
		/// </summary>
		private System.EventHandler ReadyStateChangeEvent;
		/// <summary>
		/// The explicit add and remove accessors combine or remove handlers on the private field.
		/// Removing a handler that was never added leaves the field unchanged.
		/// </summary>
		public event System.EventHandler ReadyStateChange {
			add { ReadyStateChangeEvent += value; }
			remove { ReadyStateChangeEvent -= value; }
		}

		/// <summary>
		/// The handler type carries an args object of type
		/// _DMeasGraphEvents_ActiveCursorChangeEvent, as the matching raise method shows. This is
		/// the class's default event.
		/// </summary>
		private _DMeasGraphEvents_ActiveCursorChangeEventHandler ActiveCursorChangeEvent;
		public event _DMeasGraphEvents_ActiveCursorChangeEventHandler ActiveCursorChange {
			add { ActiveCursorChangeEvent += value; }
			remove { ActiveCursorChangeEvent -= value; }
		}

		/// <summary>
		/// This field holds only handlers added through ClickEvent, which is a separate event from
		/// the inherited Control.Click.
		/// </summary>
		private System.EventHandler ClickEventEvent;
		public event System.EventHandler ClickEvent {
			add { ClickEventEvent += value; }
			remove { ClickEventEvent -= value; }
		}

		/// <summary>
		/// CursorClick, CursorDblClick, CursorDown, CursorMove and CursorUp each have their own
		/// typed handler and args class. No field is shared between them.
		/// </summary>
		private _DMeasGraphEvents_CursorClickEventHandler CursorClickEvent;
		public event _DMeasGraphEvents_CursorClickEventHandler CursorClick {
			add { CursorClickEvent += value; }
			remove { CursorClickEvent -= value; }
		}

		private _DMeasGraphEvents_CursorDblClickEventHandler CursorDblClickEvent;
		public event _DMeasGraphEvents_CursorDblClickEventHandler CursorDblClick {
			add { CursorDblClickEvent += value; }
			remove { CursorDblClickEvent -= value; }
		}

		private _DMeasGraphEvents_CursorDownEventHandler CursorDownEvent;
		public event _DMeasGraphEvents_CursorDownEventHandler CursorDown {
			add { CursorDownEvent += value; }
			remove { CursorDownEvent -= value; }
		}

		private _DMeasGraphEvents_CursorMoveEventHandler CursorMoveEvent;
		public event _DMeasGraphEvents_CursorMoveEventHandler CursorMove {
			add { CursorMoveEvent += value; }
			remove { CursorMoveEvent -= value; }
		}

		private _DMeasGraphEvents_CursorUpEventHandler CursorUpEvent;
		public event _DMeasGraphEvents_CursorUpEventHandler CursorUp {
			add { CursorUpEvent += value; }
			remove { CursorUpEvent -= value; }
		}

		/// <summary>
		/// DblClick is a plain EventHandler. It is a separate event from the inherited
		/// Control.DoubleClick.
		/// </summary>
		private System.EventHandler DblClickEvent;
		public event System.EventHandler DblClick {
			add { DblClickEvent += value; }
			remove { DblClickEvent -= value; }
		}

		/// <summary>
		/// KeyDownEvent, KeyPressEvent, KeyUpEvent and the three Mouse*Event events each have their
		/// own field. These are separate from Control's KeyDown, KeyPress, KeyUp, MouseDown,
		/// MouseMove and MouseUp.
		/// </summary>
		private _DMeasGraphEvents_KeyDownEventHandler KeyDownEventEvent;
		public event _DMeasGraphEvents_KeyDownEventHandler KeyDownEvent {
			add { KeyDownEventEvent += value; }
			remove { KeyDownEventEvent -= value; }
		}

		private _DMeasGraphEvents_KeyPressEventHandler KeyPressEventEvent;
		public event _DMeasGraphEvents_KeyPressEventHandler KeyPressEvent {
			add { KeyPressEventEvent += value; }
			remove { KeyPressEventEvent -= value; }
		}

		private _DMeasGraphEvents_KeyUpEventHandler KeyUpEventEvent;
		public event _DMeasGraphEvents_KeyUpEventHandler KeyUpEvent {
			add { KeyUpEventEvent += value; }
			remove { KeyUpEventEvent -= value; }
		}

		private _DMeasGraphEvents_MouseDownEventHandler MouseDownEventEvent;
		public event _DMeasGraphEvents_MouseDownEventHandler MouseDownEvent {
			add { MouseDownEventEvent += value; }
			remove { MouseDownEventEvent -= value; }
		}

		private _DMeasGraphEvents_MouseMoveEventHandler MouseMoveEventEvent;
		public event _DMeasGraphEvents_MouseMoveEventHandler MouseMoveEvent {
			add { MouseMoveEventEvent += value; }
			remove { MouseMoveEventEvent -= value; }
		}

		private _DMeasGraphEvents_MouseUpEventHandler MouseUpEventEvent;
		public event _DMeasGraphEvents_MouseUpEventHandler MouseUpEvent {
			add { MouseUpEventEvent += value; }
			remove { MouseUpEventEvent -= value; }
		}

		/// <summary>
		/// A plain EventHandler, so its handlers get EventArgs with no data. The same holds for
		/// every event typed as System.EventHandler here.
		/// </summary>
		private System.EventHandler OperationsChangedEvent;
		public event System.EventHandler OperationsChanged {
			add { OperationsChangedEvent += value; }
			remove { OperationsChangedEvent -= value; }
		}

		private System.EventHandler ChangeBkColorEvent;
		public event System.EventHandler ChangeBkColor {
			add { ChangeBkColorEvent += value; }
			remove { ChangeBkColorEvent -= value; }
		}

		/// <summary>
		/// The typed handler means its args come as a _DMeasGraphEvents_CursorDialogChangeEvent
		/// object, not as plain EventArgs.
		/// </summary>
		private _DMeasGraphEvents_CursorDialogChangeEventHandler CursorDialogChangeEvent;
		public event _DMeasGraphEvents_CursorDialogChangeEventHandler CursorDialogChange {
			add { CursorDialogChangeEvent += value; }
			remove { CursorDialogChangeEvent -= value; }
		}

		private _DMeasGraphEvents_ActiveMarkerChangeEventHandler ActiveMarkerChangeEvent;
		public event _DMeasGraphEvents_ActiveMarkerChangeEventHandler ActiveMarkerChange {
			add { ActiveMarkerChangeEvent += value; }
			remove { ActiveMarkerChangeEvent -= value; }
		}

		private System.EventHandler ScaleChangedEvent;
		public event System.EventHandler ScaleChanged {
			add { ScaleChangedEvent += value; }
			remove { ScaleChangedEvent -= value; }
		}

		private System.EventHandler CursorAddEvent;
		public event System.EventHandler CursorAdd {
			add { CursorAddEvent += value; }
			remove { CursorAddEvent -= value; }
		}

		private System.EventHandler CursorRemoveEvent;
		public event System.EventHandler CursorRemove {
			add { CursorRemoveEvent += value; }
			remove { CursorRemoveEvent -= value; }
		}

		/// <summary>
		/// Pick carries a _DMeasGraphEvents_PickEvent args object. PickMove, further down, has its
		/// own args type.
		/// </summary>
		private _DMeasGraphEvents_PickEventHandler PickEvent;
		public event _DMeasGraphEvents_PickEventHandler Pick {
			add { PickEvent += value; }
			remove { PickEvent -= value; }
		}

		private System.EventHandler ReplaceDataEvent;
		public event System.EventHandler ReplaceData {
			add { ReplaceDataEvent += value; }
			remove { ReplaceDataEvent -= value; }
		}

		private System.EventHandler OptimizeEvent;
		public event System.EventHandler Optimize {
			add { OptimizeEvent += value; }
			remove { OptimizeEvent -= value; }
		}

		private System.EventHandler ScrollAxisEvent;
		public event System.EventHandler ScrollAxis {
			add { ScrollAxisEvent += value; }
			remove { ScrollAxisEvent -= value; }
		}

		/// <summary>
		/// OnDrop is typed, while OnDropEnd below is a plain EventHandler, so only OnDrop handlers
		/// get drop details.
		/// </summary>
		private _DMeasGraphEvents_OnDropEventHandler OnDropEvent;
		public event _DMeasGraphEvents_OnDropEventHandler OnDrop {
			add { OnDropEvent += value; }
			remove { OnDropEvent -= value; }
		}

		private System.EventHandler CopyDataEvent;
		public event System.EventHandler CopyData {
			add { CopyDataEvent += value; }
			remove { CopyDataEvent -= value; }
		}

		private System.EventHandler OnResetCursorEvent;
		public event System.EventHandler OnResetCursor {
			add { OnResetCursorEvent += value; }
			remove { OnResetCursorEvent -= value; }
		}

		/// <summary>
		/// HCursorMove and HCursorUp have typed args, but HCursorAdd is a plain EventHandler. The
		/// horizontal-cursor events differ in what data they carry.
		/// </summary>
		private _DMeasGraphEvents_HCursorMoveEventHandler HCursorMoveEvent;
		public event _DMeasGraphEvents_HCursorMoveEventHandler HCursorMove {
			add { HCursorMoveEvent += value; }
			remove { HCursorMoveEvent -= value; }
		}

		private _DMeasGraphEvents_HCursorUpEventHandler HCursorUpEvent;
		public event _DMeasGraphEvents_HCursorUpEventHandler HCursorUp {
			add { HCursorUpEvent += value; }
			remove { HCursorUpEvent -= value; }
		}

		private System.EventHandler CopyCursorValuesEvent;
		public event System.EventHandler CopyCursorValues {
			add { CopyCursorValuesEvent += value; }
			remove { CopyCursorValuesEvent -= value; }
		}

		private System.EventHandler RangeScaleEvent;
		public event System.EventHandler RangeScale {
			add { RangeScaleEvent += value; }
			remove { RangeScaleEvent -= value; }
		}

		/// <summary>
		/// Print is a plain EventHandler, and PrintAll is a separate plain event.
		/// </summary>
		private System.EventHandler PrintEvent;
		public event System.EventHandler Print {
			add { PrintEvent += value; }
			remove { PrintEvent -= value; }
		}

		private _DMeasGraphEvents_PickMoveEventHandler PickMoveEvent;
		public event _DMeasGraphEvents_PickMoveEventHandler PickMove {
			add { PickMoveEvent += value; }
			remove { PickMoveEvent -= value; }
		}

		private System.EventHandler ZoomRectDataChangedEvent;
		public event System.EventHandler ZoomRectDataChanged {
			add { ZoomRectDataChangedEvent += value; }
			remove { ZoomRectDataChangedEvent -= value; }
		}

		private System.EventHandler OnDropEndEvent;
		public event System.EventHandler OnDropEnd {
			add { OnDropEndEvent += value; }
			remove { OnDropEndEvent -= value; }
		}

		private System.EventHandler XUnitChangedEvent;
		public event System.EventHandler XUnitChanged {
			add { XUnitChangedEvent += value; }
			remove { XUnitChangedEvent -= value; }
		}

		private System.EventHandler RemoveAllCursorsEvent;
		public event System.EventHandler RemoveAllCursors {
			add { RemoveAllCursorsEvent += value; }
			remove { RemoveAllCursorsEvent -= value; }
		}

		/// <summary>
		/// The Format* events, FormatApplyToAll through FormatSaveForReporting, are all plain
		/// EventHandlers. Each has its own field and raise method.
		/// </summary>
		private System.EventHandler FormatApplyToAllEvent;
		public event System.EventHandler FormatApplyToAll {
			add { FormatApplyToAllEvent += value; }
			remove { FormatApplyToAllEvent -= value; }
		}

		private System.EventHandler FormatLoadEvent;
		public event System.EventHandler FormatLoad {
			add { FormatLoadEvent += value; }
			remove { FormatLoadEvent -= value; }
		}

		private System.EventHandler FormatSaveEvent;
		public event System.EventHandler FormatSave {
			add { FormatSaveEvent += value; }
			remove { FormatSaveEvent -= value; }
		}

		private System.EventHandler FormatSaveAsDefaultEvent;
		public event System.EventHandler FormatSaveAsDefault {
			add { FormatSaveAsDefaultEvent += value; }
			remove { FormatSaveAsDefaultEvent -= value; }
		}

		private System.EventHandler FormatResetDefaultEvent;
		public event System.EventHandler FormatResetDefault {
			add { FormatResetDefaultEvent += value; }
			remove { FormatResetDefaultEvent -= value; }
		}

		private System.EventHandler OpenClientWindowEvent;
		public event System.EventHandler OpenClientWindow {
			add { OpenClientWindowEvent += value; }
			remove { OpenClientWindowEvent -= value; }
		}

		/// <summary>
		/// Typed with _DMeasGraphEvents_FixedMeasurementsDroppedEvent args, unlike the plain
		/// OnDropEnd.
		/// </summary>
		private _DMeasGraphEvents_FixedMeasurementsDroppedEventHandler FixedMeasurementsDroppedEvent;
		public event _DMeasGraphEvents_FixedMeasurementsDroppedEventHandler FixedMeasurementsDropped {
			add { FixedMeasurementsDroppedEvent += value; }
			remove { FixedMeasurementsDroppedEvent -= value; }
		}

		private System.EventHandler FormatLoadDefaultEvent;
		public event System.EventHandler FormatLoadDefault {
			add { FormatLoadDefaultEvent += value; }
			remove { FormatLoadDefaultEvent -= value; }
		}

		private System.EventHandler PrintAllEvent;
		public event System.EventHandler PrintAll {
			add { PrintAllEvent += value; }
			remove { PrintAllEvent -= value; }
		}

		private System.EventHandler FormatAutoApplyEvent;
		public event System.EventHandler FormatAutoApply {
			add { FormatAutoApplyEvent += value; }
			remove { FormatAutoApplyEvent -= value; }
		}

		/// <summary>
		/// SetCalc delivers a _DMeasGraphEvents_SetCalcEvent args object.
		/// </summary>
		private _DMeasGraphEvents_SetCalcEventHandler SetCalcEvent;
		public event _DMeasGraphEvents_SetCalcEventHandler SetCalc {
			add { SetCalcEvent += value; }
			remove { SetCalcEvent -= value; }
		}

		private System.EventHandler HCursorAddEvent;
		public event System.EventHandler HCursorAdd {
			add { HCursorAddEvent += value; }
			remove { HCursorAddEvent -= value; }
		}

		/// <summary>
		/// HCursorRemove is typed, while its counterpart HCursorAdd is plain.
		/// </summary>
		private _DMeasGraphEvents_HCursorRemoveEventHandler HCursorRemoveEvent;
		public event _DMeasGraphEvents_HCursorRemoveEventHandler HCursorRemove {
			add { HCursorRemoveEvent += value; }
			remove { HCursorRemoveEvent -= value; }
		}

		private System.EventHandler RemoveAllHCursorsEvent;
		public event System.EventHandler RemoveAllHCursors {
			add { RemoveAllHCursorsEvent += value; }
			remove { RemoveAllHCursorsEvent -= value; }
		}

		/// <summary>
		/// Typed like ActiveCursorChange, but with its own
		/// _DMeasGraphEvents_ActiveHCursorChangeEvent args type.
		/// </summary>
		private _DMeasGraphEvents_ActiveHCursorChangeEventHandler ActiveHCursorChangeEvent;
		public event _DMeasGraphEvents_ActiveHCursorChangeEventHandler ActiveHCursorChange {
			add { ActiveHCursorChangeEvent += value; }
			remove { ActiveHCursorChangeEvent -= value; }
		}

		private System.EventHandler HCursorsDoubleStateEvent;
		public event System.EventHandler HCursorsDoubleState {
			add { HCursorsDoubleStateEvent += value; }
			remove { HCursorsDoubleStateEvent -= value; }
		}

		private System.EventHandler FormatSaveForReportingEvent;
		public event System.EventHandler FormatSaveForReporting {
			add { FormatSaveForReportingEvent += value; }
			remove { FormatSaveForReportingEvent -= value; }
		}

		/// <summary>
		/// Named CursorLinkEvent because CursorLink is already the bool property at DispId 70, and
		/// C# does not allow a class to reuse a member name. The backing field therefore ends in
		/// EventEvent.
		/// </summary>
		private System.EventHandler CursorLinkEventEvent;
		public event System.EventHandler CursorLinkEvent {
			add { CursorLinkEventEvent += value; }
			remove { CursorLinkEventEvent -= value; }
		}

		private System.EventHandler OnCopyEnhancedMetafilesEvent;
		public event System.EventHandler OnCopyEnhancedMetafiles {
			add { OnCopyEnhancedMetafilesEvent += value; }
			remove { OnCopyEnhancedMetafilesEvent -= value; }
		}

		/// <summary>
		/// The last event. OnCopyEnhancedMetafiles and OnCopyBitmaps are plain EventHandlers.
		/// </summary>
		private System.EventHandler OnCopyBitmapsEvent;
		public event System.EventHandler OnCopyBitmaps {
			add { OnCopyBitmapsEvent += value; }
			remove { OnCopyBitmapsEvent -= value; }
		}

		#endregion

		#region M E T H O D S 

		/// <summary>
		/// An overload taking an int, not an override of object.ToString(). The parameterless
		/// ToString still comes from the base classes, and the string returned here comes from ocx.
		/// </summary>
		public virtual string ToString(int enumValue) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ToString", AxHost.ActiveXInvokeKind.MethodInvoke);
			string returnValue = ocx.ToString(enumValue);
			return returnValue;
		}

		/// <summary>
		/// Returns the int that ocx gives for the text. Null text is passed on without any check
		/// here.
		/// </summary>
		public virtual int FromString(string text) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("FromString", AxHost.ActiveXInvokeKind.MethodInvoke);
			int returnValue = ocx.FromString(text);
			return returnValue;
		}

		/// <summary>
		/// Calls ocx.Properties with no arguments and discards nothing, since the call returns
		/// nothing.
		/// </summary>
		public virtual void Properties() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Properties", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.Properties();
		}

		/// <summary>
		/// Copy, CopyEnhancedMetaFile and CopyBitmapFileToClipboard are three separate calls to
		/// ocx, and none of them touches the .NET Clipboard class.
		/// </summary>
		public virtual void Copy() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Copy", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.Copy();
		}

		/// <summary>
		/// Deactivate and Activate are plain forwards. This wrapper keeps no flag of its own to
		/// track which one was called last.
		/// </summary>
		public virtual void Deactivate() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Deactivate", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.Deactivate();
		}

		public virtual void Activate() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Activate", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.Activate();
		}

		/// <summary>
		/// Declared virtual without override or new, so it hides Control.Update instead of
		/// replacing it. A call through a Control-typed reference runs the Windows Forms Update,
		/// while a call on an AxMeasGraph reference goes to ocx.
		/// </summary>
		public virtual void Update() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Update", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.Update();
		}

		/// <summary>
		/// Returns the bool result from ocx for the given item string. StateRestore below takes the
		/// same kind of argument.
		/// </summary>
		public virtual bool StateStore(string stateItem) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("StateStore", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.StateStore(stateItem);
			return returnValue;
		}

		public virtual bool StateRestore(string stateItem) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("StateRestore", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.StateRestore(stateItem);
			return returnValue;
		}

		/// <summary>
		/// All seven parameters are ref, so their current values go in and ocx may write new ones
		/// back. Callers must initialise every argument and read them after the call; the int
		/// result is whatever ocx returns.
		/// </summary>
		public virtual int UnitX(ref string name, ref float factor, ref float offset, ref float dBreference, ref string phaseName, ref float phaseFactor, ref float phaseOffset) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("UnitX", AxHost.ActiveXInvokeKind.MethodInvoke);
			int returnValue = ocx.UnitX(ref name, ref factor, ref offset, ref dBreference, ref phaseName, ref phaseFactor, ref phaseOffset);
			return returnValue;
		}

		/// <summary>
		/// Same seven-ref shape as UnitX, aimed at ocx.UnitY1.
		/// </summary>
		public virtual int UnitY1(ref string name, ref float factor, ref float offset, ref float dBreference, ref string phaseName, ref float phaseFactor, ref float phaseOffset) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("UnitY1", AxHost.ActiveXInvokeKind.MethodInvoke);
			int returnValue = ocx.UnitY1(ref name, ref factor, ref offset, ref dBreference, ref phaseName, ref phaseFactor, ref phaseOffset);
			return returnValue;
		}

		/// <summary>
		/// Same shape again, forwarded to ocx.UnitY2.
		/// </summary>
		public virtual int UnitY2(ref string name, ref float factor, ref float offset, ref float dBreference, ref string phaseName, ref float phaseFactor, ref float phaseOffset) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("UnitY2", AxHost.ActiveXInvokeKind.MethodInvoke);
			int returnValue = ocx.UnitY2(ref name, ref factor, ref offset, ref dBreference, ref phaseName, ref phaseFactor, ref phaseOffset);
			return returnValue;
		}

		/// <summary>
		/// The int argument and the int result both pass through unchanged.
		/// </summary>
		public virtual int RedrawMethod(int redrawMethod) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RedrawMethod", AxHost.ActiveXInvokeKind.MethodInvoke);
			int returnValue = ocx.RedrawMethod(redrawMethod);
			return returnValue;
		}

		public virtual int PersistencyMethod(int persistencyMethod) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("PersistencyMethod", AxHost.ActiveXInvokeKind.MethodInvoke);
			int returnValue = ocx.PersistencyMethod(persistencyMethod);
			return returnValue;
		}

		/// <summary>
		/// The float argument goes straight to ocx and its int result is returned.
		/// </summary>
		public virtual int EUdBReference(float dBreference) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("EUdBReference", AxHost.ActiveXInvokeKind.MethodInvoke);
			int returnValue = ocx.EUdBReference(dBreference);
			return returnValue;
		}

		/// <summary>
		/// Takes any object and hands it to ocx. The wrapper does no type or null check.
		/// </summary>
		public virtual void ReplaceMeasurements(object newValue) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ReplaceMeasurements", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ReplaceMeasurements(newValue);
		}

		public virtual void ResetCalc() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ResetCalc", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ResetCalc();
		}

		/// <summary>
		/// Returns the bool result from ocx. The x and y floats are not changed by this wrapper.
		/// </summary>
		public virtual bool AddLabel(float x, float y, string text) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("AddLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.AddLabel(x, y, text);
			return returnValue;
		}

		/// <summary>
		/// The short type argument limits callers to the 16-bit range, as with the other short
		/// members.
		/// </summary>
		public virtual bool RemoveAllLabels(short type) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RemoveAllLabels", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.RemoveAllLabels(type);
			return returnValue;
		}

		/// <summary>
		/// The result comes back only through rDataX, since the method itself returns nothing.
		/// </summary>
		public virtual void IndexToDataX(int nTraceNum, float rIndex, ref float rDataX) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("IndexToDataX", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.IndexToDataX(nTraceNum, rIndex, ref rDataX);
		}

		/// <summary>
		/// Writes two results, the real and imaginary parts, through the ref floats. The method
		/// returns nothing.
		/// </summary>
		public virtual void IndexToDataY(int nTraceNum, float rIndex, ref float rDataYReal, ref float rDataYImag) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("IndexToDataY", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.IndexToDataY(nTraceNum, rIndex, ref rDataYReal, ref rDataYImag);
		}

		/// <summary>
		/// Returns a float and also writes lCurIndex through its ref parameter, so the caller gets
		/// two values from one call.
		/// </summary>
		public virtual float DataXToIndex(int nTraceNum, float rData, ref int lCurIndex) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("DataXToIndex", AxHost.ActiveXInvokeKind.MethodInvoke);
			float returnValue = ocx.DataXToIndex(nTraceNum, rData, ref lCurIndex);
			return returnValue;
		}

		public virtual void SaveBitmapFile() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveBitmapFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SaveBitmapFile();
		}

		public virtual void SaveJpgFile() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveJpgFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SaveJpgFile();
		}

		/// <summary>
		/// pfReal, pfImag and pfXData are single float variables passed by reference, so the COM
		/// call receives a reference to each variable. nZbIndex, lNumSamples and lOffset are passed
		/// by value.
		/// </summary>
		public virtual void SetMeasValues(int nZbIndex, int lNumSamples, int lOffset, ref float pfReal, ref float pfImag, ref float pfXData) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetMeasValues", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SetMeasValues(nZbIndex, lNumSamples, lOffset, ref pfReal, ref pfImag, ref pfXData);
		}

		/// <summary>
		/// Passes the name string and returns the bool result from ocx.
		/// </summary>
		public virtual bool DrawFromShm(string szShmName) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawFromShm", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.DrawFromShm(szShmName);
			return returnValue;
		}

		public virtual bool DoDraw() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("DoDraw", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.DoDraw();
			return returnValue;
		}

		/// <summary>
		/// x and y are passed unchanged. This wrapper does not convert between client and screen
		/// coordinates.
		/// </summary>
		public virtual void ShowContextPopupMenu(int x, int y) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowContextPopupMenu", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowContextPopupMenu(x, y);
		}

		/// <summary>
		/// Passes an id string and an int size together, with no check here that they agree.
		/// </summary>
		public virtual bool DrawFromComputation(string shmId, int shmSize) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawFromComputation", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.DrawFromComputation(shmId, shmSize);
			return returnValue;
		}

		/// <summary>
		/// Forwards the object and the drop effect int, and returns the bool result from ocx.
		/// </summary>
		public virtual bool DoDrop(object pdispXml, int dropEffect) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("DoDrop", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.DoDrop(pdispXml, dropEffect);
			return returnValue;
		}

		/// <summary>
		/// The result object is written back through the ref parameter, and the bool return comes
		/// from ocx.
		/// </summary>
		public virtual bool DoCutChartArbitraryData(int lTrace, ref object result) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("DoCutChartArbitraryData", AxHost.ActiveXInvokeKind.MethodInvoke);
			bool returnValue = ocx.DoCutChartArbitraryData(lTrace, ref result);
			return returnValue;
		}

		public virtual void ShowSrsLimits(bool flag) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowSrsLimits", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowSrsLimits(flag);
		}

		public virtual void ShowLegendName() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowLegendName", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowLegendName();
		}

		/// <summary>
		/// The two shorts and a bool go to ocx as given.
		/// </summary>
		public virtual void SetCursorValuesCvFromChart(short cv, short action, bool bNewValue) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetCursorValuesCvFromChart", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SetCursorValuesCvFromChart(cv, action, bNewValue);
		}

		public virtual void CleanMeasurements() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("CleanMeasurements", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.CleanMeasurements();
		}

		public virtual void ShowShockCaptureLimits(bool flag) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowShockCaptureLimits", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowShockCaptureLimits(flag);
		}

		public virtual void RefreshUserType(int format) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RefreshUserType", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.RefreshUserType(format);
		}

		public virtual void ShockCaptureSelector(bool flag) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShockCaptureSelector", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShockCaptureSelector(flag);
		}

		public virtual void RemoveAllLegends() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RemoveAllLegends", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.RemoveAllLegends();
		}

		public virtual void CopyEnhancedMetaFile() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopyEnhancedMetaFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.CopyEnhancedMetaFile();
		}

		/// <summary>
		/// The measurements arrive as a string. This wrapper does not parse or validate it.
		/// </summary>
		public virtual void ShowMeasurements(string xmlMeasurements) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowMeasurements", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowMeasurements(xmlMeasurements);
		}

		/// <summary>
		/// Like ShowMeasurements, it takes a string and forwards it unchanged.
		/// </summary>
		public virtual void ApplyFixedMeasurements(string xmlMeasurements) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ApplyFixedMeasurements", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ApplyFixedMeasurements(xmlMeasurements);
		}

		/// <summary>
		/// Takes an int flag and a string id, both forwarded to ocx.
		/// </summary>
		public virtual void CopyFixedMeasurements(int flag, string copyId) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopyFixedMeasurements", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.CopyFixedMeasurements(flag, copyId);
		}

		/// <summary>
		/// color is a plain int, not a Color. Unlike the colour properties, no GetOleColorFromColor
		/// conversion happens here.
		/// </summary>
		public virtual void AddLabelForXAndYValue(float x, float y, string text, int color) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("AddLabelForXAndYValue", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.AddLabelForXAndYValue(x, y, text, color);
		}

		public virtual void IsSingleChart(bool flag) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("IsSingleChart", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.IsSingleChart(flag);
		}

		/// <summary>
		/// A plain forward. The wrapper itself does not open the registry, even though
		/// Microsoft.Win32 is imported.
		/// </summary>
		public virtual void LoadAutoFormatFromRegistry() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("LoadAutoFormatFromRegistry", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.LoadAutoFormatFromRegistry();
		}

		/// <summary>
		/// BeginUpdate and EndUpdate are independent calls to ocx. The wrapper does no counting and
		/// adds no try/finally, so pairing the two is up to the caller.
		/// </summary>
		public virtual void BeginUpdate() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("BeginUpdate", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.BeginUpdate();
		}

		public virtual void EndUpdate() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("EndUpdate", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.EndUpdate();
		}

		/// <summary>
		/// Returns the string that ocx produces.
		/// </summary>
		public virtual string ToEnhancedMetaFile() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ToEnhancedMetaFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			string returnValue = ocx.ToEnhancedMetaFile();
			return returnValue;
		}

		public virtual void ShowSecondaryAxisArea(bool flag) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowSecondaryAxisArea", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.ShowSecondaryAxisArea(flag);
		}

		public virtual void UndoCalc() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("UndoCalc", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.UndoCalc();
		}

		/// <summary>
		/// Both file name strings are ref, so ocx may write back new values into the caller's
		/// variables.
		/// </summary>
		public virtual void UpdateRecorderLinkFilename(ref string oldFilename, ref string newFilename) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("UpdateRecorderLinkFilename", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.UpdateRecorderLinkFilename(ref oldFilename, ref newFilename);
		}

		public virtual void SavePNGFile() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SavePNGFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SavePNGFile();
		}

		public virtual void CopyBitmapFileToClipboard() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopyBitmapFileToClipboard", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.CopyBitmapFileToClipboard();
		}

		/// <summary>
		/// Control.Refresh is virtual, but this declaration has no override, so it hides the base
		/// member. Through a Control reference, the Windows Forms Refresh runs instead of
		/// ocx.Refresh.
		/// </summary>
		public virtual void Refresh() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Refresh", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.Refresh();
		}

		/// <summary>
		/// This is the method the constructor registers as the about-box delegate. It uses the same
		/// null guard as every other forwarded method.
		/// </summary>
		public virtual void AboutBox() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.AboutBox();
		}

		#endregion

		/// <summary>
		/// AxHost calls this when the COM object is available for event hookup. The multicaster is
		/// created first because the cookie connects that object to ocx's connection point for
		/// _DMeasGraphEvents.
		/// </summary>
		protected override void CreateSink() {
			try {
				eventMulticaster = new AxMeasGraphEventMulticaster(this);
				// The empty catch swallows any failure here, such as ocx lacking that connection
				// point. cookie is then left null, and the rest of the control keeps working.
				cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(MEASGRAPHLib._DMeasGraphEvents));
			} catch (Exception ) {
			}
		}

		/// <summary>
		/// Reverses CreateSink by disconnecting the cookie. eventMulticaster is left assigned.
		/// </summary>
		protected override void DetachSink() {
			try {
				// If CreateSink failed and cookie is null, the exception from this call is caught
				// by the empty catch, so detaching does not propagate an error.
				cookie.Disconnect();
			} catch (Exception ) {
			}
		}

		/// <summary>
		/// AxHost calls this after creating the COM object. It is the only place in this class that
		/// assigns ocx.
		/// </summary>
		protected override void AttachInterfaces() {
			try {
				// The cast throws if the object does not implement _DMeasGraph. The catch swallows
				// that exception and ocx stays null, so later property and method calls throw
				// InvalidActiveXStateException instead of failing here.
				ocx = (MEASGRAPHLib._DMeasGraph) this.GetOcx();
			} catch (Exception ) {
			}
		}

		#region Event Raisers

		/// <summary>
		/// Internal, so code in this assembly can fire the event. The null check skips the call
		/// when no handler is attached, and sender and args are passed to the handlers unchanged.
		/// </summary>
		internal void RaiseOnReadyStateChange(object sender, System.EventArgs e) {
			if (ReadyStateChangeEvent != null) ReadyStateChangeEvent(sender, e);
		}

		/// <summary>
		/// Passes the typed ActiveCursorChange args to the handlers exactly as received.
		/// </summary>
		internal void RaiseOnActiveCursorChange(object sender, AxMEASGRAPHLib._DMeasGraphEvents_ActiveCursorChangeEvent e) {
			if (ActiveCursorChangeEvent != null) ActiveCursorChangeEvent(sender, e);
		}

		/// <summary>
		/// Fires only ClickEvent handlers. Handlers on the inherited Control.Click are not called
		/// from here.
		/// </summary>
		internal void RaiseOnClickEvent(object sender, System.EventArgs e) {
			if (ClickEventEvent != null) ClickEventEvent(sender, e);
		}

		/// <summary>
		/// Each cursor raise method follows one pattern: test its own field, then invoke it with
		/// the given sender and typed args.
		/// </summary>
		internal void RaiseOnCursorClick(object sender, AxMEASGRAPHLib._DMeasGraphEvents_CursorClickEvent e) {
			if (CursorClickEvent != null) CursorClickEvent(sender, e);
		}

		internal void RaiseOnCursorDblClick(object sender, AxMEASGRAPHLib._DMeasGraphEvents_CursorDblClickEvent e) {
			if (CursorDblClickEvent != null) CursorDblClickEvent(sender, e);
		}

		internal void RaiseOnCursorDown(object sender, AxMEASGRAPHLib._DMeasGraphEvents_CursorDownEvent e) {
			if (CursorDownEvent != null) CursorDownEvent(sender, e);
		}

		internal void RaiseOnCursorMove(object sender, AxMEASGRAPHLib._DMeasGraphEvents_CursorMoveEvent e) {
			if (CursorMoveEvent != null) CursorMoveEvent(sender, e);
		}

		internal void RaiseOnCursorUp(object sender, AxMEASGRAPHLib._DMeasGraphEvents_CursorUpEvent e) {
			if (CursorUpEvent != null) CursorUpEvent(sender, e);
		}

		/// <summary>
		/// Reaches only handlers added to DblClick, not Control.DoubleClick.
		/// </summary>
		internal void RaiseOnDblClick(object sender, System.EventArgs e) {
			if (DblClickEvent != null) DblClickEvent(sender, e);
		}

		/// <summary>
		/// The key raise methods pass their typed args through unchanged. The wrapper does not
		/// convert them to KeyEventArgs.
		/// </summary>
		internal void RaiseOnKeyDownEvent(object sender, AxMEASGRAPHLib._DMeasGraphEvents_KeyDownEvent e) {
			if (KeyDownEventEvent != null) KeyDownEventEvent(sender, e);
		}

		internal void RaiseOnKeyPressEvent(object sender, AxMEASGRAPHLib._DMeasGraphEvents_KeyPressEvent e) {
			if (KeyPressEventEvent != null) KeyPressEventEvent(sender, e);
		}

		internal void RaiseOnKeyUpEvent(object sender, AxMEASGRAPHLib._DMeasGraphEvents_KeyUpEvent e) {
			if (KeyUpEventEvent != null) KeyUpEventEvent(sender, e);
		}

		/// <summary>
		/// The mouse raise methods likewise keep the COM-specific args types instead of building
		/// MouseEventArgs.
		/// </summary>
		internal void RaiseOnMouseDownEvent(object sender, AxMEASGRAPHLib._DMeasGraphEvents_MouseDownEvent e) {
			if (MouseDownEventEvent != null) MouseDownEventEvent(sender, e);
		}

		internal void RaiseOnMouseMoveEvent(object sender, AxMEASGRAPHLib._DMeasGraphEvents_MouseMoveEvent e) {
			if (MouseMoveEventEvent != null) MouseMoveEventEvent(sender, e);
		}

		internal void RaiseOnMouseUpEvent(object sender, AxMEASGRAPHLib._DMeasGraphEvents_MouseUpEvent e) {
			if (MouseUpEventEvent != null) MouseUpEventEvent(sender, e);
		}

		/// <summary>
		/// A plain EventArgs raise. When no handler is attached the call returns without doing
		/// anything.
		/// </summary>
		internal void RaiseOnOperationsChanged(object sender, System.EventArgs e) {
			if (OperationsChangedEvent != null) OperationsChangedEvent(sender, e);
		}

		internal void RaiseOnChangeBkColor(object sender, System.EventArgs e) {
			if (ChangeBkColorEvent != null) ChangeBkColorEvent(sender, e);
		}

		internal void RaiseOnCursorDialogChange(object sender, AxMEASGRAPHLib._DMeasGraphEvents_CursorDialogChangeEvent e) {
			if (CursorDialogChangeEvent != null) CursorDialogChangeEvent(sender, e);
		}

		internal void RaiseOnActiveMarkerChange(object sender, AxMEASGRAPHLib._DMeasGraphEvents_ActiveMarkerChangeEvent e) {
			if (ActiveMarkerChangeEvent != null) ActiveMarkerChangeEvent(sender, e);
		}

		internal void RaiseOnScaleChanged(object sender, System.EventArgs e) {
			if (ScaleChangedEvent != null) ScaleChangedEvent(sender, e);
		}

		internal void RaiseOnCursorAdd(object sender, System.EventArgs e) {
			if (CursorAddEvent != null) CursorAddEvent(sender, e);
		}

		internal void RaiseOnCursorRemove(object sender, System.EventArgs e) {
			if (CursorRemoveEvent != null) CursorRemoveEvent(sender, e);
		}

		/// <summary>
		/// Invokes Pick handlers with the typed args. PickMove has its own raise method further
		/// down.
		/// </summary>
		internal void RaiseOnPick(object sender, AxMEASGRAPHLib._DMeasGraphEvents_PickEvent e) {
			if (PickEvent != null) PickEvent(sender, e);
		}

		internal void RaiseOnReplaceData(object sender, System.EventArgs e) {
			if (ReplaceDataEvent != null) ReplaceDataEvent(sender, e);
		}

		internal void RaiseOnOptimize(object sender, System.EventArgs e) {
			if (OptimizeEvent != null) OptimizeEvent(sender, e);
		}

		internal void RaiseOnScrollAxis(object sender, System.EventArgs e) {
			if (ScrollAxisEvent != null) ScrollAxisEvent(sender, e);
		}

		/// <summary>
		/// The doubled "On" in the name comes from prefixing RaiseOn to an event already called
		/// OnDrop.
		/// </summary>
		internal void RaiseOnOnDrop(object sender, AxMEASGRAPHLib._DMeasGraphEvents_OnDropEvent e) {
			if (OnDropEvent != null) OnDropEvent(sender, e);
		}

		internal void RaiseOnCopyData(object sender, System.EventArgs e) {
			if (CopyDataEvent != null) CopyDataEvent(sender, e);
		}

		internal void RaiseOnOnResetCursor(object sender, System.EventArgs e) {
			if (OnResetCursorEvent != null) OnResetCursorEvent(sender, e);
		}

		/// <summary>
		/// Invokes HCursorMove handlers with the typed args. A null field means nothing happens.
		/// </summary>
		internal void RaiseOnHCursorMove(object sender, AxMEASGRAPHLib._DMeasGraphEvents_HCursorMoveEvent e) {
			if (HCursorMoveEvent != null) HCursorMoveEvent(sender, e);
		}

		internal void RaiseOnHCursorUp(object sender, AxMEASGRAPHLib._DMeasGraphEvents_HCursorUpEvent e) {
			if (HCursorUpEvent != null) HCursorUpEvent(sender, e);
		}

		internal void RaiseOnCopyCursorValues(object sender, System.EventArgs e) {
			if (CopyCursorValuesEvent != null) CopyCursorValuesEvent(sender, e);
		}

		internal void RaiseOnRangeScale(object sender, System.EventArgs e) {
			if (RangeScaleEvent != null) RangeScaleEvent(sender, e);
		}

		/// <summary>
		/// Fires Print handlers only. PrintAll is raised by its own method.
		/// </summary>
		internal void RaiseOnPrint(object sender, System.EventArgs e) {
			if (PrintEvent != null) PrintEvent(sender, e);
		}

		internal void RaiseOnPickMove(object sender, AxMEASGRAPHLib._DMeasGraphEvents_PickMoveEvent e) {
			if (PickMoveEvent != null) PickMoveEvent(sender, e);
		}

		internal void RaiseOnZoomRectDataChanged(object sender, System.EventArgs e) {
			if (ZoomRectDataChangedEvent != null) ZoomRectDataChangedEvent(sender, e);
		}

		internal void RaiseOnOnDropEnd(object sender, System.EventArgs e) {
			if (OnDropEndEvent != null) OnDropEndEvent(sender, e);
		}

		internal void RaiseOnXUnitChanged(object sender, System.EventArgs e) {
			if (XUnitChangedEvent != null) XUnitChangedEvent(sender, e);
		}

		internal void RaiseOnRemoveAllCursors(object sender, System.EventArgs e) {
			if (RemoveAllCursorsEvent != null) RemoveAllCursorsEvent(sender, e);
		}

		/// <summary>
		/// Each Format* raise method touches only its own field, so firing one format event never
		/// triggers another.
		/// </summary>
		internal void RaiseOnFormatApplyToAll(object sender, System.EventArgs e) {
			if (FormatApplyToAllEvent != null) FormatApplyToAllEvent(sender, e);
		}

		internal void RaiseOnFormatLoad(object sender, System.EventArgs e) {
			if (FormatLoadEvent != null) FormatLoadEvent(sender, e);
		}

		internal void RaiseOnFormatSave(object sender, System.EventArgs e) {
			if (FormatSaveEvent != null) FormatSaveEvent(sender, e);
		}

		internal void RaiseOnFormatSaveAsDefault(object sender, System.EventArgs e) {
			if (FormatSaveAsDefaultEvent != null) FormatSaveAsDefaultEvent(sender, e);
		}

		internal void RaiseOnFormatResetDefault(object sender, System.EventArgs e) {
			if (FormatResetDefaultEvent != null) FormatResetDefaultEvent(sender, e);
		}

		internal void RaiseOnOpenClientWindow(object sender, System.EventArgs e) {
			if (OpenClientWindowEvent != null) OpenClientWindowEvent(sender, e);
		}

		/// <summary>
		/// Passes the typed FixedMeasurementsDropped args through unchanged.
		/// </summary>
		internal void RaiseOnFixedMeasurementsDropped(object sender, AxMEASGRAPHLib._DMeasGraphEvents_FixedMeasurementsDroppedEvent e) {
			if (FixedMeasurementsDroppedEvent != null) FixedMeasurementsDroppedEvent(sender, e);
		}

		internal void RaiseOnFormatLoadDefault(object sender, System.EventArgs e) {
			if (FormatLoadDefaultEvent != null) FormatLoadDefaultEvent(sender, e);
		}

		internal void RaiseOnPrintAll(object sender, System.EventArgs e) {
			if (PrintAllEvent != null) PrintAllEvent(sender, e);
		}

		internal void RaiseOnFormatAutoApply(object sender, System.EventArgs e) {
			if (FormatAutoApplyEvent != null) FormatAutoApplyEvent(sender, e);
		}

		/// <summary>
		/// Passes the SetCalc args through. The wrapper does not change the Calc property in
		/// response.
		/// </summary>
		internal void RaiseOnSetCalc(object sender, AxMEASGRAPHLib._DMeasGraphEvents_SetCalcEvent e) {
			if (SetCalcEvent != null) SetCalcEvent(sender, e);
		}

		internal void RaiseOnHCursorAdd(object sender, System.EventArgs e) {
			if (HCursorAddEvent != null) HCursorAddEvent(sender, e);
		}

		/// <summary>
		/// Invokes HCursorRemove handlers with the typed args, unlike the plain HCursorAdd raise
		/// above.
		/// </summary>
		internal void RaiseOnHCursorRemove(object sender, AxMEASGRAPHLib._DMeasGraphEvents_HCursorRemoveEvent e) {
			if (HCursorRemoveEvent != null) HCursorRemoveEvent(sender, e);
		}

		internal void RaiseOnRemoveAllHCursors(object sender, System.EventArgs e) {
			if (RemoveAllHCursorsEvent != null) RemoveAllHCursorsEvent(sender, e);
		}

		/// <summary>
		/// Passes the typed args to ActiveHCursorChange handlers, separate from ActiveCursorChange.
		/// </summary>
		internal void RaiseOnActiveHCursorChange(object sender, AxMEASGRAPHLib._DMeasGraphEvents_ActiveHCursorChangeEvent e) {
			if (ActiveHCursorChangeEvent != null) ActiveHCursorChangeEvent(sender, e);
		}

		internal void RaiseOnHCursorsDoubleState(object sender, System.EventArgs e) {
			if (HCursorsDoubleStateEvent != null) HCursorsDoubleStateEvent(sender, e);
		}

		internal void RaiseOnFormatSaveForReporting(object sender, System.EventArgs e) {
			if (FormatSaveForReportingEvent != null) FormatSaveForReportingEvent(sender, e);
		}

		/// <summary>
		/// Fires the CursorLinkEvent event. It does not read or change the CursorLink property.
		/// </summary>
		internal void RaiseOnCursorLinkEvent(object sender, System.EventArgs e) {
			if (CursorLinkEventEvent != null) CursorLinkEventEvent(sender, e);
		}

		internal void RaiseOnOnCopyEnhancedMetafiles(object sender, System.EventArgs e) {
			if (OnCopyEnhancedMetafilesEvent != null) OnCopyEnhancedMetafilesEvent(sender, e);
		}

		/// <summary>
		/// The last raise method, with the same null check and pass-through as all the others.
		/// </summary>
		internal void RaiseOnOnCopyBitmaps(object sender, System.EventArgs e) {
			if (OnCopyBitmapsEvent != null) OnCopyBitmapsEvent(sender, e);
		}

		#endregion
	}
}
