/*
 * Wraps a native ActiveX waterfall plot in a Windows Forms AxHost so .NET code can read and write
 * its properties, call its methods and receive its events. AttachInterfaces stores the native
 * object in ocx, and CreateSink then connects an AxWaterfallCtrlEventMulticaster to it; from then
 * on each property and method forwards to ocx, converting colors between Color and OLE values and
 * fonts between Font and IFontDisp. While ocx is null most members throw
 * InvalidActiveXStateException, but BackColor, ForeColor, Enabled and Text fall back to the values
 * kept by the base class. Native events reach handlers through the multicaster, which calls the
 * internal Raise methods that invoke the delegate fields filled by the event accessors.
 */
namespace AxLanleMex
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;
	
	
	/// <summary>
	/// Host control for the native waterfall plot. ClsidAttribute and the constructor carry the
	/// same class id, and AxHost uses it to create the COM object. Every member below reaches that
	/// object only through the ocx field. DesignTimeVisible(true) lets the control be placed from
	/// the designer.
	/// </summary>
	[DesignTimeVisible(true)]
	[AxHost.ClsidAttribute("{1fbed758-b55d-48ab-8dde-89aaad2f6505}")]
	public class AxWaterfallCtrl : AxHost
	{
        /// <summary>
        /// Typed view of the native control, assigned only in AttachInterfaces. It stays null
        /// before that runs and also when the cast there fails, because the catch leaves the null
        /// in place. That is why the guarded members test it on every call instead of assuming it
        /// is set.
        /// </summary>
        private LanleMex.IWaterfallCtrl ocx;

		/// <summary>
		/// Event sink handed to the native control in CreateSink. It holds a reference back to this
		/// control, and this field keeps a managed reference to it for the life of the wrapper.
		/// </summary>
		private AxWaterfallCtrlEventMulticaster eventMulticaster;

		/// <summary>
		/// Handle on the connection made in CreateSink, which DetachSink uses to disconnect. It is
		/// null when CreateSink has not run, or when it failed before the cookie was built.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;


		/// <summary>
		/// Passes the same class id string as the ClsidAttribute, and AxHost creates the COM object
		/// from this argument, so the two must name the same class. Nothing else is set up here:
		/// ocx and the event sink arrive later through the AxHost overrides below.
		/// </summary>
		public AxWaterfallCtrl() : base("1fbed758-b55d-48ab-8dde-89aaad2f6505")
		{
		}

		#region Property Implementations

		/// <summary>
		/// Maps to the native AutoSize, not to the AutoSize that Control supplies. The two are
		/// separate values, and setting one does not change the other. Hidden serialization keeps
		/// the designer from emitting an assignment for it in form code, and every property in this
		/// region carries that attribute.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-500)]
		public virtual bool CtlAutoSize
		{
            get 
            {
                // The cast to object makes this a plain reference test. The same guard opens
                // almost every member of the class, so a wrapper used before AttachInterfaces has
                // run fails at once with a named exception instead of a NullReferenceException
                // inside a COM call.
                if ((object) ocx == null)
                {
					// The exception carries the member name and the access kind, so a failure
					// report shows both which member failed and whether it was a read or a write.
					throw new AxHost.InvalidActiveXStateException("CtlAutoSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.AutoSize;
            }
            set 
			{
                if ((object) ocx == null)
                {
					// Setters report PropertySet, so a failure on either side of the same property
					// can still be told apart.
					throw new AxHost.InvalidActiveXStateException("CtlAutoSize", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.AutoSize = value;
            }
		}

		/// <summary>
		/// Unlike most properties here, this override never throws. With no usable native control
		/// it returns the base class value, and its setter always stores into the base class before
		/// it touches ocx.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-501)]
		[ComAliasName("System.UInt32")]
		public override Color BackColor
		{
            get 
            {
                // PropsValid() is the AxHost check that the control's properties can be read at
                // this moment. Both it and a non-null ocx are required before the native value is
                // used.
                if ((object) ocx != null && PropsValid())
                {
                    // The native value is an OLE color, declared UInt32 through ComAliasName, with
                    // red in the low byte. Example: Color.FromArgb(255, 128, 0) goes out through
                    // GetOleColorFromColor as 0x000080FF and comes back here as red 255, green
                    // 128, blue 0. A partly transparent Color comes back opaque, because the OLE
                    // form holds no alpha.
                    return GetColorFromOleColor(ocx.BackColor);
                }
                // Fallback path: before the native control exists, or while PropsValid() is false,
                // the color reported is whatever the base class holds.
                return base.BackColor;
            }
            set 
			{
				// Written to the base class first, so the value is kept even when there is no
				// native control yet, and reads on the fallback path return it.
				base.BackColor = value;
                // With ocx null the setter stops after the base class and does not pass the value
                // on to the native control.
                if ((object) ocx != null)
                {
                    // Converted to an OLE color on the way out; see the worked example in the
                    // getter.
                    ocx.BackColor = GetOleColorFromColor(value);
                }
            }
		}

		/// <summary>
		/// Plain int pass-through with no range check in the wrapper. Which values are meaningful,
		/// and what happens to other values, is decided by the native control.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-502)]
		public virtual int BackStyle
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.BackStyle;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.BackStyle = value;
            }
		}

		/// <summary>
		/// Unlike BackColor there is no base class fallback: with ocx null both accessors throw.
		/// Values cross in OLE color form and are converted by the AxHost helpers in each
		/// direction.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-503)]
		[ComAliasName("System.UInt32")]
		public virtual Color BorderColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BorderColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				// Each read converts a fresh native value, so a color the native control changes
				// by itself shows up here.
				return GetColorFromOleColor(ocx.BorderColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BorderColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				// Alpha is dropped in the conversion, so only the red, green and blue parts reach
				// the native control.
				ocx.BorderColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// int passed unchanged both ways. The wrapper neither checks nor keeps it, so the native
		/// control holds the only copy.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-504)]
		public virtual int BorderStyle
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.BorderStyle;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.BorderStyle = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. BorderVisible, BorderStyle and this width are three separate
		/// native settings, and the wrapper never relates one to another.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-505)]
		public virtual int BorderWidth
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BorderWidth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.BorderWidth;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BorderWidth", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.BorderWidth = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. Reading it asks the native control each time, so the result
		/// reflects any change the control made itself, not just the last value set here.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-507)]
		public virtual int DrawMode
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("DrawMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.DrawMode;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("DrawMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.DrawMode = value;
            }
		}

		/// <summary>
		/// Same shape as DrawMode: guard, then a direct read or write of the native int. Nothing is
		/// cached, so every access is a COM call.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-508)]
		public virtual int DrawStyle
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("DrawStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.DrawStyle;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("DrawStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.DrawStyle = value;
            }
		}

		/// <summary>
		/// int width handed to the native control as is. Zero and negative values are not filtered
		/// by the wrapper.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-509)]
		public virtual int DrawWidth
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("DrawWidth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.DrawWidth;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("DrawWidth", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.DrawWidth = value;
            }
		}

		/// <summary>
		/// Color carried to the native control in OLE form. Like BorderColor, it throws rather than
		/// falling back when ocx is null.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-510)]
		[ComAliasName("System.UInt32")]
		public virtual Color FillColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("FillColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.FillColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("FillColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.FillColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// int forwarded unchanged in both directions. The wrapper does not link it to FillColor.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-511)]
		public virtual int FillStyle
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("FillStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.FillStyle;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("FillStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.FillStyle = value;
            }
		}

		/// <summary>
		/// Same pattern as BackColor. It reads the native value only when ocx is set and
		/// PropsValid() is true, otherwise the base class value, and its setter updates the base
		/// class before the native control.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-513)]
		[ComAliasName("System.UInt32")]
		public override Color ForeColor
		{
            get 
            {
                // The code requires both conditions; a non-null ocx alone does not send the read
                // to the native side.
                if ((object) ocx != null && PropsValid())
                {
                    return GetColorFromOleColor(ocx.ForeColor);
                }
                return base.ForeColor;
            }
            set 
			{
				// Stored on the base class first, so a later read while the native control is
				// unavailable still returns it.
				base.ForeColor = value;
                if ((object) ocx != null)
                {
                    // Only reached when the native control is attached; the value leaves as an OLE
                    // color.
                    ocx.ForeColor = GetOleColorFromColor(value);
                }
            }
		}

		/// <summary>
		/// Overrides the inherited Enabled so that callers see the native control's own state once
		/// it is attached and PropsValid() holds. The setter changes the base class value and then,
		/// when possible, the native one.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-514)]
		public override bool Enabled
		{
            get 
            {
                // When both checks pass the native state is returned, even if it differs from the
                // base class value.
                if ((object) ocx != null && PropsValid())
                {
                    return ocx.Enabled;
                }
                return base.Enabled;
            }
            set 
			{
				// Base first, so both sides match after a set made while ocx is attached. With ocx
				// null only the base value changes.
				base.Enabled = value;
                if ((object) ocx != null)
                {
                    ocx.Enabled = value;
                }
            }
		}

		/// <summary>
		/// Read and written on the native control only. It is declared separately from
		/// Control.TabStop, and the wrapper never copies between the two; unlike Enabled, it throws
		/// while ocx is null.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-516)]
		public virtual bool TabStop
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("TabStop", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.TabStop;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("TabStop", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.TabStop = value;
            }
		}

		/// <summary>
		/// Text override with the same fallback rule as Enabled: the native Text when attached and
		/// PropsValid() holds, otherwise the base class text.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-517)]
		public override string Text
		{
            get 
            {
                // Reading asks the native control every time, so text the control changes by
                // itself shows up here.
                if ((object) ocx != null && PropsValid())
                {
                    return ocx.Text;
                }
                return base.Text;
            }
            set 
			{
				// Base first so the value survives when there is no native control; then the same
				// string goes to ocx if it is set.
				base.Text = value;
                if ((object) ocx != null)
                {
                    ocx.Text = value;
                }
            }
		}

		/// <summary>
		/// A string separate from Text. The wrapper keeps no copy, never syncs the two, and throws
		/// rather than falling back when ocx is null.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-518)]
		public virtual string Caption
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.Caption;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.Caption = value;
            }
		}

		/// <summary>
		/// bool forwarded unchanged; see BorderStyle and BorderWidth for the other border settings,
		/// which the wrapper keeps apart.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-519)]
		public virtual bool BorderVisible
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.BorderVisible;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("BorderVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.BorderVisible = value;
            }
		}

		/// <summary>
		/// Declared short, so a caller holding an int must cast, and values outside the short range
		/// cannot be passed at all.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-520)]
		public virtual short Appearance
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.Appearance;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.Appearance = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. The wrapper does not relate it to Control.Cursor.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-521)]
		public virtual int MousePointer
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("MousePointer", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.MousePointer;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("MousePointer", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.MousePointer = value;
            }
		}

		/// <summary>
		/// bool read from and written to the native control. It is unrelated to PropsValid(), which
		/// the wrapper uses only in the BackColor, ForeColor, Enabled and Text overrides.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(-524)]
		public virtual bool Valid
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Valid", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.Valid;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Valid", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.Valid = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged, with no check against any list of schemes.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(6)]
		public virtual short TraceColorScheme
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("TraceColorScheme", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.TraceColorScheme;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("TraceColorScheme", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.TraceColorScheme = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged; it is a separate native property from wfTraceHiddenLines.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(7)]
		public virtual int HiddenLines
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("HiddenLines", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.HiddenLines;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("HiddenLines", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.HiddenLines = value;
            }
		}

		/// <summary>
		/// One of three float angles. get_Angle and set_Angle further down take the axis as a
		/// string instead, and the wrapper itself does not relate the two forms.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(8)]
		public virtual float AngleX
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("AngleX", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.AngleX;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("AngleX", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.AngleX = value;
            }
		}

		/// <summary>
		/// Same as AngleX but for Y: a float passed straight through, with no normalisation of its
		/// range.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(9)]
		public virtual float AngleY
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("AngleY", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.AngleY;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("AngleY", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.AngleY = value;
            }
		}

		/// <summary>
		/// Same as AngleX but for Z. Each set is one COM call, so setting all three angles makes
		/// three separate calls.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(10)]
		public virtual float AngleZ
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("AngleZ", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.AngleZ;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("AngleZ", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.AngleZ = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged. ViewAzimuth further down is a separate property with its own
		/// DispId, and the wrapper does not sync the two.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(11)]
		public virtual float wfAzimuth
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfAzimuth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfAzimuth;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfAzimuth", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfAzimuth = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged; separate from ViewDeclination in the same way that wfAzimuth
		/// is separate from ViewAzimuth.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(12)]
		public virtual float wfDeclination
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfDeclination", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfDeclination;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfDeclination", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfDeclination = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged and separate from ViewDistance; no positivity or range check
		/// is applied here.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(13)]
		public virtual float wfDistance
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfDistance", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfDistance;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfDistance", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfDistance = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged in both directions.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(14)]
		public virtual float wfPerspective
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfPerspective", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfPerspective;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfPerspective", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfPerspective = value;
            }
		}

		/// <summary>
		/// Font property carried to the native control as an IFontDisp, as ComAliasName states. It
		/// throws while ocx is null rather than returning a default font.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(15)]
		[ComAliasName("stdole.IFontDisp")]
		public virtual System.Drawing.Font wfTitleFont
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTitleFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				// The AxHost helper turns the native IFontDisp into a System.Drawing Font; the
				// cast only fixes the static type.
				return (System.Drawing.Font)GetFontFromIFont(ocx.wfTitleFont);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTitleFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
				// GetIFontFromFont returns an object that is cast to IFontDisp, and the native
				// control receives that font object rather than the managed Font.
				ocx.wfTitleFont = (stdole.IFontDisp)GetIFontFromFont(value);
            }
		}

		/// <summary>
		/// Same conversion path as wfTitleFont, for a separate native font.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(16)]
		[ComAliasName("stdole.IFontDisp")]
		public virtual System.Drawing.Font wfCursorFont
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return (System.Drawing.Font)GetFontFromIFont(ocx.wfCursorFont);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorFont = (stdole.IFontDisp)GetIFontFromFont(value);
            }
		}

		/// <summary>
		/// short forwarded unchanged, with no check against the styles the native control accepts.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(17)]
		public virtual short wfCursorLineStyle
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorLineStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorLineStyle;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorLineStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorLineStyle = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged. Unlike DrawWidth it is a float, so fractional weights reach
		/// the native control intact.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(18)]
		public virtual float wfCursorWeight
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorWeight", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorWeight;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorWeight", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorWeight = value;
            }
		}

		/// <summary>
		/// short count forwarded as given; the wrapper applies no lower or upper bound.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(20)]
		public virtual short wfCursorLinesQuantity
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorLinesQuantity", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorLinesQuantity;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorLinesQuantity", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorLinesQuantity = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged. It is separate from wfTraceLineStyle.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(21)]
		public virtual short wfTraceType
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceType", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfTraceType;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceType", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfTraceType = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged, separate from wfCursorLineStyle for the cursor.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(22)]
		public virtual short wfTraceLineStyle
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceLineStyle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfTraceLineStyle;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceLineStyle", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfTraceLineStyle = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged; the trace counterpart of wfCursorWeight.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(23)]
		public virtual float wfTraceLineWeight
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceLineWeight", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfTraceLineWeight;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceLineWeight", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfTraceLineWeight = value;
            }
		}

		/// <summary>
		/// A string separate from Text and Caption. Whether it is shown is a matter for the native
		/// control; the wrapper does not tie it to wfHasTitle.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(34)]
		public virtual string Title
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Title", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.Title;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Title", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.Title = value;
            }
		}

		/// <summary>
		/// Background color in OLE form. Unlike the BackColor override it has no base class
		/// fallback and throws while ocx is null.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(35)]
		[ComAliasName("System.UInt32")]
		public virtual Color wfBkgColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfBkgColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.wfBkgColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfBkgColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfBkgColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// Declared int rather than bool, and the wrapper passes any value, not only 0 and 1.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(36)]
		public virtual int wfBkgHasBorder
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfBkgHasBorder", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfBkgHasBorder;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfBkgHasBorder", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfBkgHasBorder = value;
            }
		}

		/// <summary>
		/// Trace color converted with the same OLE helpers as the other colors; alpha is lost on
		/// the way out.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(37)]
		[ComAliasName("System.UInt32")]
		public virtual Color wfTraceLineColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceLineColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.wfTraceLineColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceLineColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfTraceLineColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// int forwarded unchanged; distinct from HiddenLines.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(38)]
		public virtual int wfTraceHiddenLines
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceHiddenLines", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfTraceHiddenLines;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceHiddenLines", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfTraceHiddenLines = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged, with no restriction to 0 or 1.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(39)]
		public virtual int wfShowReadout
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShowReadout", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfShowReadout;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShowReadout", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfShowReadout = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. It is separate from wfCursorEnabled and wfCursorStatus, and the
		/// wrapper keeps no relation among them.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(40)]
		public virtual int wfShowCursor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShowCursor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfShowCursor;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShowCursor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfShowCursor = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged in both directions.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(41)]
		public virtual int wfShowIndicator
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShowIndicator", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfShowIndicator;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShowIndicator", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfShowIndicator = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged; like the other wfShow properties it is an int, not a bool.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(42)]
		public virtual int wfShowValWithCursor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShowValWithCursor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfShowValWithCursor;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShowValWithCursor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfShowValWithCursor = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged, with no clamping.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(46)]
		public virtual float wfLighting
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfLighting", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfLighting;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfLighting", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfLighting = value;
            }
		}

		/// <summary>
		/// A third background color, next to BackColor and wfBkgColor. Each maps to its own native
		/// property, and the wrapper copies none into another.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(62)]
		[ComAliasName("System.UInt32")]
		public virtual Color wfGraphBkgColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfGraphBkgColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.wfGraphBkgColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfGraphBkgColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfGraphBkgColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// int forwarded unchanged; separate from wfHasLegend.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(67)]
		public virtual int wfHasYLegend
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasYLegend", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfHasYLegend;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasYLegend", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfHasYLegend = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. The wrapper does not link it to wfAxisXHasOmit.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(68)]
		public virtual int wfAxisXOmitVal
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfAxisXOmitVal", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfAxisXOmitVal;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfAxisXOmitVal", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfAxisXOmitVal = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged; see wfAxisXOmitVal.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(71)]
		public virtual int wfAxisXHasOmit
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfAxisXHasOmit", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfAxisXHasOmit;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfAxisXHasOmit", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfAxisXHasOmit = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. ReDrawZoomCtrls further down is a separate call that the
		/// wrapper never makes on its own after a set.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(72)]
		public virtual int wfHasZoomCtrls
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasZoomCtrls", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfHasZoomCtrls;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasZoomCtrls", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfHasZoomCtrls = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged; Title holds the text and this a separate native value.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(74)]
		public virtual int wfHasTitle
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasTitle", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfHasTitle;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasTitle", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfHasTitle = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. The Legend, LegendAvailable and LegendSelected strings are
		/// separate properties.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(75)]
		public virtual int wfHasLegend
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasLegend", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfHasLegend;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasLegend", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfHasLegend = value;
            }
		}

		/// <summary>
		/// float skew for X. wfHasSkew is a separate int, and the wrapper does not consult it here.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(76)]
		public virtual float wfSkewX
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfSkewX", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfSkewX;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfSkewX", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfSkewX = value;
            }
		}

		/// <summary>
		/// Same as wfSkewX but for Y.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(77)]
		public virtual float wfSkewY
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfSkewY", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfSkewY;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfSkewY", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfSkewY = value;
            }
		}

		/// <summary>
		/// Same as wfSkewX but for Z.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(78)]
		public virtual float wfSkewZ
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfSkewZ", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfSkewZ;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfSkewZ", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfSkewZ = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. Setting it does not touch the three skew values.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(79)]
		public virtual int wfHasSkew
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasSkew", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfHasSkew;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHasSkew", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfHasSkew = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged; no range is enforced here.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(89)]
		public virtual int wfTraceTransparency
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceTransparency", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfTraceTransparency;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfTraceTransparency", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfTraceTransparency = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged. It is a different native property from wfDeclination, with
		/// its own DispId.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(100)]
		public virtual float ViewDeclination
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("ViewDeclination", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.ViewDeclination;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("ViewDeclination", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.ViewDeclination = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged; separate from wfAzimuth.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(101)]
		public virtual float ViewAzimuth
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("ViewAzimuth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.ViewAzimuth;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("ViewAzimuth", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.ViewAzimuth = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged; separate from wfDistance.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(102)]
		public virtual float ViewDistance
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("ViewDistance", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.ViewDistance;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("ViewDistance", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.ViewDistance = value;
            }
		}

		/// <summary>
		/// Declared short, so counts above 32767 cannot be expressed. Rows, RowsLimit and RowSize
		/// are three independent native values.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(103)]
		public virtual short Rows
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Rows", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.Rows;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Rows", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.Rows = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged. The wrapper does not compare it with Rows.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(104)]
		public virtual short RowsLimit
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("RowsLimit", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.RowsLimit;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("RowsLimit", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.RowsLimit = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged; an int value from the caller must be cast, and the cast wraps
		/// silently in an unchecked context.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(105)]
		public virtual short RowSize
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("RowSize", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.RowSize;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("RowSize", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.RowSize = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(109)]
		public virtual int wfHarmonicCursor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHarmonicCursor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfHarmonicCursor;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfHarmonicCursor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfHarmonicCursor = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged, in the same form as wfHarmonicCursor.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(110)]
		public virtual int wfOrderCursor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfOrderCursor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfOrderCursor;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfOrderCursor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfOrderCursor = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(111)]
		public virtual int wfCursorBound
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorBound", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorBound;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorBound", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorBound = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. wfCursorEnabledColor and wfCursorDisabledColor are separate
		/// color properties that the wrapper does not choose between.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(112)]
		public virtual int wfCursorEnabled
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorEnabled;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorEnabled", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorEnabled = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged in both directions.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(113)]
		public virtual int wfCursorProjectionOn
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorProjectionOn", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorProjectionOn;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorProjectionOn", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorProjectionOn = value;
            }
		}

		/// <summary>
		/// Title color in OLE form; it throws while ocx is null.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(122)]
		[ComAliasName("System.UInt32")]
		public virtual Color TitleColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("TitleColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.TitleColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("TitleColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.TitleColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// Color for the cursor font, converted with the OLE helpers; wfCursorFont itself is a
		/// separate property.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(123)]
		[ComAliasName("System.UInt32")]
		public virtual Color wfCursorFontColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorFontColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.wfCursorFontColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorFontColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorFontColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// Color converted to and from OLE form like the other colors here.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(124)]
		[ComAliasName("System.UInt32")]
		public virtual Color wfPlotDigitsColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfPlotDigitsColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.wfPlotDigitsColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfPlotDigitsColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfPlotDigitsColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// short forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(125)]
		public virtual short wfColorPlotMode
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfColorPlotMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfColorPlotMode;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfColorPlotMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfColorPlotMode = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged. wfAddRowX takes parameters of the same names, but the wrapper
		/// links nothing between them.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(126)]
		public virtual float XStart
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("XStart", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.XStart;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("XStart", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.XStart = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged. A zero or negative step is not rejected here.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(127)]
		public virtual float XStep
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("XStep", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.XStep;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("XStep", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.XStep = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. It is not tied to the AxHost activation state.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(128)]
		public virtual int wfControlUIActive
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfControlUIActive", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfControlUIActive;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfControlUIActive", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfControlUIActive = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged; separate from wfCursorLockVal.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(129)]
		public virtual float wfCursorSnapVal
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorSnapVal", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorSnapVal;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorSnapVal", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorSnapVal = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(130)]
		public virtual float wfCursorLockVal
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorLockVal", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorLockVal;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorLockVal", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorLockVal = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged; a read returns whatever the native control reports at that
		/// moment.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(131)]
		public virtual short wfCursorStatus
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorStatus", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorStatus;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorStatus", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorStatus = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged; the wrapper does not combine it with XOffset.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(132)]
		public virtual float XFactor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("XFactor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.XFactor;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("XFactor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.XFactor = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(133)]
		public virtual float XOffset
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("XOffset", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.XOffset;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("XOffset", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.XOffset = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(135)]
		public virtual short wfCursorViewType
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorViewType", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCursorViewType;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorViewType", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorViewType = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(139)]
		public virtual short wfRpmSource
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfRpmSource", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfRpmSource;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfRpmSource", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfRpmSource = value;
            }
		}

		/// <summary>
		/// float forwarded unchanged. The wrapper does not relate it to wfOrderGridCount.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(140)]
		public virtual float wfOrderGridStart
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfOrderGridStart", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfOrderGridStart;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfOrderGridStart", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfOrderGridStart = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged; no lower bound is applied.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(141)]
		public virtual short wfOrderGridCount
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfOrderGridCount", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfOrderGridCount;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfOrderGridCount", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfOrderGridCount = value;
            }
		}

		/// <summary>
		/// Color in OLE form. SetWfCursorColors and GetWfCursorColors reach cursor colors through
		/// raw UInt32 values instead, so those callers must convert themselves.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(142)]
		[ComAliasName("System.UInt32")]
		public virtual Color wfCursorEnabledColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorEnabledColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.wfCursorEnabledColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorEnabledColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorEnabledColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// Color in OLE form, through the same helpers as wfCursorEnabledColor.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(143)]
		[ComAliasName("System.UInt32")]
		public virtual Color wfCursorDisabledColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorDisabledColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.wfCursorDisabledColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorDisabledColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorDisabledColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// Color in OLE form.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(144)]
		[ComAliasName("System.UInt32")]
		public virtual Color wfCursorStandardColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorStandardColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.wfCursorStandardColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCursorStandardColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCursorStandardColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// Read-only and hidden from the property grid by Browsable(false). It returns whatever
		/// IWaterfall object the native control hands back; the wrapper does not cache it, so each
		/// read is a new COM call.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(145)]
		public virtual LanleMex.IWaterfall API
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("API", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				// No setter exists, so the object can only be obtained here, never replaced.
				return ocx.API;
            }
		}

		/// <summary>
		/// String forwarded unchanged. The three legend strings are separate native properties that
		/// the wrapper never combines.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(146)]
		public virtual string LegendAvailable
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("LegendAvailable", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.LegendAvailable;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("LegendAvailable", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.LegendAvailable = value;
            }
		}

		/// <summary>
		/// String forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(147)]
		public virtual string LegendSelected
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("LegendSelected", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.LegendSelected;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("LegendSelected", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.LegendSelected = value;
            }
		}

		/// <summary>
		/// String forwarded unchanged; see LegendAvailable and LegendSelected.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(148)]
		public virtual string Legend
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Legend", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.Legend;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Legend", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.Legend = value;
            }
		}

		/// <summary>
		/// Font for the legend, converted with the same helpers as wfTitleFont.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(149)]
		[ComAliasName("stdole.IFontDisp")]
		public virtual System.Drawing.Font wfLegendFont
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfLegendFont", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return (System.Drawing.Font)GetFontFromIFont(ocx.wfLegendFont);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfLegendFont", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfLegendFont = (stdole.IFontDisp)GetIFontFromFont(value);
            }
		}

		/// <summary>
		/// Color in OLE form, separate from wfLegendFont.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(150)]
		[ComAliasName("System.UInt32")]
		public virtual Color LegendColor
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("LegendColor", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return GetColorFromOleColor(ocx.LegendColor);
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("LegendColor", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.LegendColor = GetOleColorFromColor(value);
            }
		}

		/// <summary>
		/// int forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(151)]
		public virtual int wfShadedBarContourOn
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShadedBarContourOn", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfShadedBarContourOn;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfShadedBarContourOn", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfShadedBarContourOn = value;
            }
		}

		/// <summary>
		/// Read-only: only a getter exists, so the value can be observed here but not set.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(152)]
		public virtual int HasTwoDatasets
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("HasTwoDatasets", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.HasTwoDatasets;
            }
		}

		/// <summary>
		/// int forwarded unchanged in both directions.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(154)]
		public virtual int SaveData
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("SaveData", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.SaveData;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("SaveData", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.SaveData = value;
            }
		}

		/// <summary>
		/// Read-only and hidden from the property grid. The value comes from the native control as
		/// an int, not from Control.Handle, which is an IntPtr.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(155)]
		[ComAliasName("System.Int32")]
		public virtual int hWnd
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.hWnd;
            }
		}

		/// <summary>
		/// int forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(158)]
		public virtual int wfCopyDataEnabled
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCopyDataEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfCopyDataEnabled;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfCopyDataEnabled", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfCopyDataEnabled = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(159)]
		public virtual int wfPreserveAspectRatio
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfPreserveAspectRatio", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfPreserveAspectRatio;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfPreserveAspectRatio", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfPreserveAspectRatio = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(163)]
		public virtual int wfRedrawOnDblClk
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfRedrawOnDblClk", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfRedrawOnDblClk;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfRedrawOnDblClk", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfRedrawOnDblClk = value;
            }
		}

		/// <summary>
		/// short forwarded unchanged. wfRemoveFirstTrace is a separate call that does not go
		/// through this setter in the wrapper.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(168)]
		public virtual short wfNumTraces
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfNumTraces", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfNumTraces;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfNumTraces", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfNumTraces = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. The wrapper does not check it against Measurements or
		/// get_MeasurementId.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(169)]
		public virtual int wfMeasurementsCount
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfMeasurementsCount", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfMeasurementsCount;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfMeasurementsCount", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfMeasurementsCount = value;
            }
		}

		/// <summary>
		/// String forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(170)]
		public virtual string WorkspaceId
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("WorkspaceId", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.WorkspaceId;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("WorkspaceId", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.WorkspaceId = value;
            }
		}

		/// <summary>
		/// String forwarded unchanged; separate from WorkspaceId.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(171)]
		public virtual string WorkspaceName
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("WorkspaceName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.WorkspaceName;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("WorkspaceName", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.WorkspaceName = value;
            }
		}

		/// <summary>
		/// String forwarded unchanged.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(172)]
		public virtual string VirtualDatabaseName
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("VirtualDatabaseName", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.VirtualDatabaseName;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("VirtualDatabaseName", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.VirtualDatabaseName = value;
            }
		}

		/// <summary>
		/// int forwarded unchanged. DrawFromComputationAPI takes a string function type instead,
		/// and the wrapper links the two in no way.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(173)]
		public virtual int wfFunctionType
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfFunctionType", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.wfFunctionType;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("wfFunctionType", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.wfFunctionType = value;
            }
		}

		/// <summary>
		/// Declared object, so any value crosses to the native control as a variant and the native
		/// side decides what it accepts. SetMeasurements is a method form of the same write.
		/// </summary>
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DispId(175)]
		public virtual object Measurements
		{
            get 
            {
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Measurements", AxHost.ActiveXInvokeKind.PropertyGet);
                }
				return ocx.Measurements;
            }
            set 
			{
                if ((object) ocx == null)
                {
					throw new AxHost.InvalidActiveXStateException("Measurements", AxHost.ActiveXInvokeKind.PropertySet);
                }
				ocx.Measurements = value;
            }
		}


		#endregion

		#region Implementations of internal methods

		/// <summary>
		/// AxHost override that connects the event sink. It reads ocx, so it relies on
		/// AttachInterfaces having run first. If anything throws, including a null ocx or a missing
		/// connection point, the catch discards it; the event accessors still accept handlers, but
		/// no native events reach them.
		/// </summary>
		protected override void CreateSink()
		{
            try 
            {
				// Built before the cookie because the cookie needs it. It keeps a back-reference
				// so that its callbacks can reach the Raise methods on this control.
				eventMulticaster = new AxWaterfallCtrlEventMulticaster(this);
				// The cookie looks up the connection point for _IWaterfallCtrlEvents on ocx and
				// advises the multicaster on it, throwing if that fails.
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof (LanleMex._IWaterfallCtrlEvents));
            }
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// Undoes CreateSink. Any exception from the disconnect is absorbed, including the one
		/// raised when cookie was never set, so detaching never throws.
		/// </summary>
		protected override void DetachSink()
		{
            try 
            {
				// After this returns, the native control no longer calls the multicaster, so none
				// of the Raise methods run.
				cookie.Disconnect();
            }
            catch (Exception)
			{}
		}

		/// <summary>
		/// AxHost override that fetches the native object. A failed cast is absorbed, so ocx stays
		/// null and later calls fail at their own guards with InvalidActiveXStateException.
		/// </summary>
		protected override void AttachInterfaces()
		{
            try 
            {
				// GetOcx returns the underlying COM object as object; the cast exposes the typed
				// IWaterfallCtrl members that every forwarder below uses.
				ocx = (LanleMex.IWaterfallCtrl) GetOcx();
            }
            catch (Exception)
            {
            }
		}

		#endregion

		#region Implementations for Events
        // delegates for event. 
        private EventHandler onClickEvent;
        /// <summary>
        /// Each field holds the combined handlers for one event and stays null until the first add.
        /// The multicaster feeds these through the Raise methods only; none is filled by the
        /// inherited Control events.
        /// </summary>
        private EventHandler onDblClick;
        /// <summary>
        /// Key fields use the _IWaterfallCtrlEvents delegate types, so handlers receive the args
        /// objects built by the multicaster rather than Windows Forms KeyEventArgs.
        /// </summary>
        private _IWaterfallCtrlEvents_KeyDownEventHandler onKeyDownEvent;
        private _IWaterfallCtrlEvents_KeyUpEventHandler onKeyUpEvent;
        private _IWaterfallCtrlEvents_KeyPressEventHandler onKeyPressEvent;
        private _IWaterfallCtrlEvents_MouseDownEventHandler onMouseDownEvent;
        private _IWaterfallCtrlEvents_MouseMoveEventHandler onMouseMoveEvent;
        private _IWaterfallCtrlEvents_MouseUpEventHandler onMouseUpEvent;
        /// <summary>
        /// The only event whose args carry a value back to the native caller; see the multicaster's
        /// ContextClick.
        /// </summary>
        private _IWaterfallCtrlEvents_ContextClickEventHandler onContextClick;
        private EventHandler onCursorEvent;
        private EventHandler onCursorDown;
        private EventHandler onCursorUp;
        /// <summary>
        /// Its args are built from the seven native values passed to the multicaster's CursorMove.
        /// </summary>
        private _IWaterfallCtrlEvents_CursorMoveEventHandler onCursorMove;
        private _IWaterfallCtrlEvents_AxisEventHandler onAxis;
        private EventHandler onView;
        private _IWaterfallCtrlEvents_SelectAxisXTypeEventHandler onSelectAxisXType;
        private _IWaterfallCtrlEvents_SelectAxisYTypeEventHandler onSelectAxisYType;
        private _IWaterfallCtrlEvents_SelectAxisZTypeEventHandler onSelectAxisZType;
        /// <summary>
        /// Receives the int that the native DropData event passes.
        /// </summary>
        private _IWaterfallCtrlEvents_DropDataEventHandler onDropData;
        private EventHandler onDataChanged;
        private _IWaterfallCtrlEvents_SelectAxisYScalingEventHandler onSelectAxisYScaling;
        private EventHandler onCopyDataWS;
        private EventHandler onPrint;
        private EventHandler onFormatApplyToAll;
        private EventHandler onFormatLoad;
        private EventHandler onFormatSave;
        private EventHandler onFormatSaveAsDefault;
        private EventHandler onFormatResetDefault;
        /// <summary>
        /// Last of the delegate fields; every event below has exactly one field here and one Raise
        /// method further down.
        /// </summary>
        private EventHandler onFormatLoadDefault;
        
        /// <summary>
        /// Separate from the inherited Control.Click: handlers added here run only when the native
        /// control fires its Click through the multicaster.
        /// </summary>
        public event EventHandler ClickEvent
        {
            add {
                // Delegate.Combine returns a new multicast delegate with value appended. Example:
                // add h1, then h2, and a raise calls h1 then h2. Adding the same handler twice
                // makes it run twice.
                onClickEvent = (EventHandler)Delegate.Combine(onClickEvent, value);
            }
            remove {
                // Delegate.Remove drops the last occurrence of value and returns null once nothing
                // is left, which is what the null checks in the Raise methods rely on. Removing a
                // handler that was never added leaves the field unchanged.
                onClickEvent = (EventHandler)Delegate.Remove(onClickEvent, value);
            }
        }
        
        /// <summary>
        /// Custom accessors over onDblClick; the same Combine and Remove rules as ClickEvent apply.
        /// </summary>
        public event EventHandler DblClick
        {
            add {
                onDblClick = (EventHandler)Delegate.Combine(onDblClick, value);
            }
            remove {
                onDblClick = (EventHandler)Delegate.Remove(onDblClick, value);
            }
        }
        
        /// <summary>
        /// Handlers get the native key code and shift state wrapped in an args object. This is
        /// unrelated to the KeyDown method further down, which sends keys into the native control.
        /// </summary>
        public event _IWaterfallCtrlEvents_KeyDownEventHandler KeyDownEvent
        {
            add {
                onKeyDownEvent = (_IWaterfallCtrlEvents_KeyDownEventHandler)Delegate.Combine(onKeyDownEvent, value);
            }
            remove {
                onKeyDownEvent = (_IWaterfallCtrlEvents_KeyDownEventHandler)Delegate.Remove(onKeyDownEvent, value);
            }
        }
        
        public event _IWaterfallCtrlEvents_KeyUpEventHandler KeyUpEvent
        {
            add {
                onKeyUpEvent = (_IWaterfallCtrlEvents_KeyUpEventHandler)Delegate.Combine(onKeyUpEvent, value);
            }
            remove {
                onKeyUpEvent = (_IWaterfallCtrlEvents_KeyUpEventHandler)Delegate.Remove(onKeyUpEvent, value);
            }
        }
        
        public event _IWaterfallCtrlEvents_KeyPressEventHandler KeyPressEvent
        {
            add {
                onKeyPressEvent = (_IWaterfallCtrlEvents_KeyPressEventHandler)Delegate.Combine(onKeyPressEvent, value);
            }
            remove {
                onKeyPressEvent = (_IWaterfallCtrlEvents_KeyPressEventHandler)Delegate.Remove(onKeyPressEvent, value);
            }
        }
        
        /// <summary>
        /// Mouse events carry the native button, shift state and coordinates as given, with no
        /// conversion to Windows Forms MouseEventArgs.
        /// </summary>
        public event _IWaterfallCtrlEvents_MouseDownEventHandler MouseDownEvent
        {
            add {
                onMouseDownEvent = (_IWaterfallCtrlEvents_MouseDownEventHandler)Delegate.Combine(onMouseDownEvent, value);
            }
            remove {
                onMouseDownEvent = (_IWaterfallCtrlEvents_MouseDownEventHandler)Delegate.Remove(onMouseDownEvent, value);
            }
        }
        
        public event _IWaterfallCtrlEvents_MouseMoveEventHandler MouseMoveEvent
        {
            add {
                onMouseMoveEvent = (_IWaterfallCtrlEvents_MouseMoveEventHandler)Delegate.Combine(onMouseMoveEvent, value);
            }
            remove {
                onMouseMoveEvent = (_IWaterfallCtrlEvents_MouseMoveEventHandler)Delegate.Remove(onMouseMoveEvent, value);
            }
        }
        
        public event _IWaterfallCtrlEvents_MouseUpEventHandler MouseUpEvent
        {
            add {
                onMouseUpEvent = (_IWaterfallCtrlEvents_MouseUpEventHandler)Delegate.Combine(onMouseUpEvent, value);
            }
            remove {
                onMouseUpEvent = (_IWaterfallCtrlEvents_MouseUpEventHandler)Delegate.Remove(onMouseUpEvent, value);
            }
        }
        
        /// <summary>
        /// Handlers can change defaultMenu on the args; the multicaster returns the final value to
        /// the native control after all of them have run.
        /// </summary>
        public event _IWaterfallCtrlEvents_ContextClickEventHandler ContextClick
        {
            add {
                onContextClick = (_IWaterfallCtrlEvents_ContextClickEventHandler)Delegate.Combine(onContextClick, value);
            }
            remove {
                onContextClick = (_IWaterfallCtrlEvents_ContextClickEventHandler)Delegate.Remove(onContextClick, value);
            }
        }
        
        public event EventHandler CursorEvent
        {
            add {
                onCursorEvent = (EventHandler)Delegate.Combine(onCursorEvent, value);
            }
            remove {
                onCursorEvent = (EventHandler)Delegate.Remove(onCursorEvent, value);
            }
        }
        
        public event EventHandler CursorDown
        {
            add {
                onCursorDown = (EventHandler)Delegate.Combine(onCursorDown, value);
            }
            remove {
                onCursorDown = (EventHandler)Delegate.Remove(onCursorDown, value);
            }
        }
        
        public event EventHandler CursorUp
        {
            add {
                onCursorUp = (EventHandler)Delegate.Combine(onCursorUp, value);
            }
            remove {
                onCursorUp = (EventHandler)Delegate.Remove(onCursorUp, value);
            }
        }
        
        /// <summary>
        /// Handlers receive the cursor values exactly as the native control passes them.
        /// </summary>
        public event _IWaterfallCtrlEvents_CursorMoveEventHandler CursorMove
        {
            add {
                onCursorMove = (_IWaterfallCtrlEvents_CursorMoveEventHandler)Delegate.Combine(onCursorMove, value);
            }
            remove {
                onCursorMove = (_IWaterfallCtrlEvents_CursorMoveEventHandler)Delegate.Remove(onCursorMove, value);
            }
        }
        
        /// <summary>
        /// The args carry a LanleMex.wfAxes value, the same enum type that OptimizeAxis takes.
        /// </summary>
        public event _IWaterfallCtrlEvents_AxisEventHandler Axis
        {
            add {
                onAxis = (_IWaterfallCtrlEvents_AxisEventHandler)Delegate.Combine(onAxis, value);
            }
            remove {
                onAxis = (_IWaterfallCtrlEvents_AxisEventHandler)Delegate.Remove(onAxis, value);
            }
        }
        
        public event EventHandler View
        {
            add {
                onView = (EventHandler)Delegate.Combine(onView, value);
            }
            remove {
                onView = (EventHandler)Delegate.Remove(onView, value);
            }
        }
        
        public event _IWaterfallCtrlEvents_SelectAxisXTypeEventHandler SelectAxisXType
        {
            add {
                onSelectAxisXType = (_IWaterfallCtrlEvents_SelectAxisXTypeEventHandler)Delegate.Combine(onSelectAxisXType, value);
            }
            remove {
                onSelectAxisXType = (_IWaterfallCtrlEvents_SelectAxisXTypeEventHandler)Delegate.Remove(onSelectAxisXType, value);
            }
        }
        
        public event _IWaterfallCtrlEvents_SelectAxisYTypeEventHandler SelectAxisYType
        {
            add {
                onSelectAxisYType = (_IWaterfallCtrlEvents_SelectAxisYTypeEventHandler)Delegate.Combine(onSelectAxisYType, value);
            }
            remove {
                onSelectAxisYType = (_IWaterfallCtrlEvents_SelectAxisYTypeEventHandler)Delegate.Remove(onSelectAxisYType, value);
            }
        }
        
        public event _IWaterfallCtrlEvents_SelectAxisZTypeEventHandler SelectAxisZType
        {
            add {
                onSelectAxisZType = (_IWaterfallCtrlEvents_SelectAxisZTypeEventHandler)Delegate.Combine(onSelectAxisZType, value);
            }
            remove {
                onSelectAxisZType = (_IWaterfallCtrlEvents_SelectAxisZTypeEventHandler)Delegate.Remove(onSelectAxisZType, value);
            }
        }
        
        /// <summary>
        /// The args carry the single int from the native DropData event.
        /// </summary>
        public event _IWaterfallCtrlEvents_DropDataEventHandler DropData
        {
            add {
                onDropData = (_IWaterfallCtrlEvents_DropDataEventHandler)Delegate.Combine(onDropData, value);
            }
            remove {
                onDropData = (_IWaterfallCtrlEvents_DropDataEventHandler)Delegate.Remove(onDropData, value);
            }
        }
        
        public event EventHandler DataChanged
        {
            add {
                onDataChanged = (EventHandler)Delegate.Combine(onDataChanged, value);
            }
            remove {
                onDataChanged = (EventHandler)Delegate.Remove(onDataChanged, value);
            }
        }
        
        /// <summary>
        /// Same accessor shape as the other axis selection events, with its own field.
        /// </summary>
        public event _IWaterfallCtrlEvents_SelectAxisYScalingEventHandler SelectAxisYScaling
        {
            add {
                onSelectAxisYScaling = (_IWaterfallCtrlEvents_SelectAxisYScalingEventHandler)Delegate.Combine(onSelectAxisYScaling, value);
            }
            remove {
                onSelectAxisYScaling = (_IWaterfallCtrlEvents_SelectAxisYScalingEventHandler)Delegate.Remove(onSelectAxisYScaling, value);
            }
        }
        
        public event EventHandler CopyDataWS
        {
            add {
                onCopyDataWS = (EventHandler)Delegate.Combine(onCopyDataWS, value);
            }
            remove {
                onCopyDataWS = (EventHandler)Delegate.Remove(onCopyDataWS, value);
            }
        }
        
        public event EventHandler Print
        {
            add {
                onPrint = (EventHandler)Delegate.Combine(onPrint, value);
            }
            remove {
                onPrint = (EventHandler)Delegate.Remove(onPrint, value);
            }
        }
        
        public event EventHandler FormatApplyToAll
        {
            add {
                onFormatApplyToAll = (EventHandler)Delegate.Combine(onFormatApplyToAll, value);
            }
            remove {
                onFormatApplyToAll = (EventHandler)Delegate.Remove(onFormatApplyToAll, value);
            }
        }
        
        public event EventHandler FormatLoad
        {
            add {
                onFormatLoad = (EventHandler)Delegate.Combine(onFormatLoad, value);
            }
            remove {
                onFormatLoad = (EventHandler)Delegate.Remove(onFormatLoad, value);
            }
        }
        
        public event EventHandler FormatSave
        {
            add {
                onFormatSave = (EventHandler)Delegate.Combine(onFormatSave, value);
            }
            remove {
                onFormatSave = (EventHandler)Delegate.Remove(onFormatSave, value);
            }
        }
        
        public event EventHandler FormatSaveAsDefault
        {
            add {
                onFormatSaveAsDefault = (EventHandler)Delegate.Combine(onFormatSaveAsDefault, value);
            }
            remove {
                onFormatSaveAsDefault = (EventHandler)Delegate.Remove(onFormatSaveAsDefault, value);
            }
        }
        
        public event EventHandler FormatResetDefault
        {
            add {
                onFormatResetDefault = (EventHandler)Delegate.Combine(onFormatResetDefault, value);
            }
            remove {
                onFormatResetDefault = (EventHandler)Delegate.Remove(onFormatResetDefault, value);
            }
        }
        
        public event EventHandler FormatLoadDefault
        {
            add {
                onFormatLoadDefault = (EventHandler)Delegate.Combine(onFormatLoadDefault, value);
            }
            remove {
                onFormatLoadDefault = (EventHandler)Delegate.Remove(onFormatLoadDefault, value);
            }
        }
        // Raises the event. 
        internal void RaiseOnClickEvent(object sender, EventArgs e) {
            // With no subscribers the field is null and the raise does nothing. An exception from
            // a handler leaves this method uncaught and reaches the multicaster's method, which
            // does not catch it either.
            if ((this.onClickEvent != null)) {
                // Handlers run in the order they were added, and each receives the sender passed
                // in, which the multicaster sets to this control.
                this.onClickEvent(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnDblClick(object sender, EventArgs e) {
            // Same null-check-then-invoke pattern as RaiseOnClickEvent.
            if ((this.onDblClick != null)) {
                this.onDblClick(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnKeyDownEvent(object sender, _IWaterfallCtrlEvents_KeyDownEvent e) {
            // The args object is shared by all handlers of one raise, so a change one handler
            // makes is visible to the handlers after it.
            if ((this.onKeyDownEvent != null)) {
                this.onKeyDownEvent(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnKeyUpEvent(object sender, _IWaterfallCtrlEvents_KeyUpEvent e) {
            if ((this.onKeyUpEvent != null)) {
                this.onKeyUpEvent(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnKeyPressEvent(object sender, _IWaterfallCtrlEvents_KeyPressEvent e) {
            if ((this.onKeyPressEvent != null)) {
                this.onKeyPressEvent(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnMouseDownEvent(object sender, _IWaterfallCtrlEvents_MouseDownEvent e) {
            // Coordinates reach handlers exactly as the native control reported them.
            if ((this.onMouseDownEvent != null)) {
                this.onMouseDownEvent(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnMouseMoveEvent(object sender, _IWaterfallCtrlEvents_MouseMoveEvent e) {
            if ((this.onMouseMoveEvent != null)) {
                this.onMouseMoveEvent(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnMouseUpEvent(object sender, _IWaterfallCtrlEvents_MouseUpEvent e) {
            if ((this.onMouseUpEvent != null)) {
                this.onMouseUpEvent(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnContextClick(object sender, _IWaterfallCtrlEvents_ContextClickEvent e) {
            // Because the args object is shared and read back after this call, the last handler to
            // set defaultMenu decides what the native control receives.
            if ((this.onContextClick != null)) {
                this.onContextClick(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnCursorEvent(object sender, EventArgs e) {
            if ((this.onCursorEvent != null)) {
                this.onCursorEvent(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnCursorDown(object sender, EventArgs e) {
            if ((this.onCursorDown != null)) {
                this.onCursorDown(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnCursorUp(object sender, EventArgs e) {
            if ((this.onCursorUp != null)) {
                this.onCursorUp(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnCursorMove(object sender, _IWaterfallCtrlEvents_CursorMoveEvent e) {
            // No filtering or throttling happens here; each native cursor move becomes one
            // invocation of the handlers.
            if ((this.onCursorMove != null)) {
                this.onCursorMove(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnAxis(object sender, _IWaterfallCtrlEvents_AxisEvent e) {
            if ((this.onAxis != null)) {
                this.onAxis(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnView(object sender, EventArgs e) {
            if ((this.onView != null)) {
                this.onView(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnSelectAxisXType(object sender, _IWaterfallCtrlEvents_SelectAxisXTypeEvent e) {
            if ((this.onSelectAxisXType != null)) {
                this.onSelectAxisXType(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnSelectAxisYType(object sender, _IWaterfallCtrlEvents_SelectAxisYTypeEvent e) {
            if ((this.onSelectAxisYType != null)) {
                this.onSelectAxisYType(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnSelectAxisZType(object sender, _IWaterfallCtrlEvents_SelectAxisZTypeEvent e) {
            if ((this.onSelectAxisZType != null)) {
                this.onSelectAxisZType(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnDropData(object sender, _IWaterfallCtrlEvents_DropDataEvent e) {
            // Handlers get the int the native event carried.
            if ((this.onDropData != null)) {
                this.onDropData(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnDataChanged(object sender, EventArgs e) {
            if ((this.onDataChanged != null)) {
                this.onDataChanged(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnSelectAxisYScaling(object sender, _IWaterfallCtrlEvents_SelectAxisYScalingEvent e) {
            if ((this.onSelectAxisYScaling != null)) {
                this.onSelectAxisYScaling(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnCopyDataWS(object sender, EventArgs e) {
            if ((this.onCopyDataWS != null)) {
                this.onCopyDataWS(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnPrint(object sender, EventArgs e) {
            if ((this.onPrint != null)) {
                this.onPrint(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnFormatApplyToAll(object sender, EventArgs e) {
            // Raised with EventArgs.Empty by the multicaster; handlers receive no data beyond the
            // sender.
            if ((this.onFormatApplyToAll != null)) {
                this.onFormatApplyToAll(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnFormatLoad(object sender, EventArgs e) {
            if ((this.onFormatLoad != null)) {
                this.onFormatLoad(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnFormatSave(object sender, EventArgs e) {
            if ((this.onFormatSave != null)) {
                this.onFormatSave(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnFormatSaveAsDefault(object sender, EventArgs e) {
            if ((this.onFormatSaveAsDefault != null)) {
                this.onFormatSaveAsDefault(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnFormatResetDefault(object sender, EventArgs e) {
            if ((this.onFormatResetDefault != null)) {
                this.onFormatResetDefault(sender, e);
            }
        }
        
        // Raises the event. 
        internal void RaiseOnFormatLoadDefault(object sender, EventArgs e) {
            // Last Raise method; it follows the same pattern as all the others.
            if ((this.onFormatLoadDefault != null)) {
                this.onFormatLoadDefault(sender, e);
            }
        }
		#endregion

		#region Implementations for interface if presented

		/// <summary>
		/// Indexed native property exposed as a get and set pair of methods. axisNumber is passed
		/// unchanged, so an index outside the native control's range is for the native side to
		/// handle. These guards report MethodInvoke, not PropertyGet.
		/// </summary>
		public virtual string get_wfAxesValuesFormat(short axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesValuesFormat", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			string ret = this.ocx.get_wfAxesValuesFormat(axisNumber);

			return ret;
		}

		/// <summary>
		/// Counterpart of get_wfAxesValuesFormat. The format string is passed as given, null or
		/// empty included.
		/// </summary>
		public virtual void set_wfAxesValuesFormat(short axisNumber, string pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesValuesFormat", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesValuesFormat(axisNumber, pVal);
		}

		/// <summary>
		/// short per-axis value, read fresh from the native control on each call.
		/// </summary>
		public virtual short get_wfAxesValuesPrecision(short axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesValuesPrecision", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_wfAxesValuesPrecision(axisNumber);

			return ret;
		}

		/// <summary>
		/// short passed unchanged; the wrapper does not check it against anything.
		/// </summary>
		public virtual void set_wfAxesValuesPrecision(short axisNumber, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesValuesPrecision", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesValuesPrecision(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis short read from the native control. The wrapper does not link it to
		/// wfAxesValuesPrecision.
		/// </summary>
		public virtual short get_wfAxesPrecisionType(short axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesPrecisionType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_wfAxesPrecisionType(axisNumber);

			return ret;
		}

		/// <summary>
		/// Counterpart setter; both arguments pass unchanged.
		/// </summary>
		public virtual void set_wfAxesPrecisionType(short axisNumber, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesPrecisionType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesPrecisionType(axisNumber, pVal);
		}

		/// <summary>
		/// The two floats go straight to the native method. The XStart and XStep properties are not
		/// read or changed by this wrapper call.
		/// </summary>
		public virtual void wfAddRowX(float xStart, float xStep)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfAddRowX", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfAddRowX(xStart, xStep);
		}

		/// <summary>
		/// A getter that takes an int flag. The flag is passed unchanged, and any effect it has on
		/// the native control is decided there.
		/// </summary>
		public virtual short get_AxisYScalingsEnumSelection(System.Int32 bNotifyContainer)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_AxisYScalingsEnumSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_AxisYScalingsEnumSelection(bNotifyContainer);

			return ret;
		}

		/// <summary>
		/// Setter counterpart with the same flag first and the new selection second.
		/// </summary>
		public virtual void set_AxisYScalingsEnumSelection(System.Int32 bNotifyContainer, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_AxisYScalingsEnumSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_AxisYScalingsEnumSelection(bNotifyContainer, pVal);
		}

		/// <summary>
		/// Per-axis short read from the native control.
		/// </summary>
		public virtual short get_wfAxesScaling(short axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesScaling", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_wfAxesScaling(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis short written to the native control unchanged.
		/// </summary>
		public virtual void set_wfAxesScaling(short axisNumber, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesScaling", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesScaling(axisNumber, pVal);
		}

		/// <summary>
		/// No arguments and no result; any effect of the call happens inside the native control.
		/// </summary>
		public virtual void CopyBitmapFile()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("CopyBitmapFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.CopyBitmapFile();
		}

		/// <summary>
		/// Same shape as CopyBitmapFile: guard, then a bare native call.
		/// </summary>
		public virtual void CopyJpgFile()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("CopyJpgFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.CopyJpgFile();
		}

		/// <summary>
		/// Bare native call; OptimizeAxis is the single-axis form.
		/// </summary>
		public virtual void Optimize()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("Optimize", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.Optimize();
		}

		/// <summary>
		/// Takes the same LanleMex.wfAxes type that the Axis event reports, so a value from that
		/// event can be passed straight back here.
		/// </summary>
		public virtual void OptimizeAxis(LanleMex.wfAxes axe)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("OptimizeAxis", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.OptimizeAxis(axe);
		}

		/// <summary>
		/// Bare native call. The wrapper keeps no copy of measurements of its own to clear
		/// alongside.
		/// </summary>
		public virtual void CleanMeasurements()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("CleanMeasurements", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.CleanMeasurements();
		}

		/// <summary>
		/// Bare native call; the wrapper does not require it before any other member.
		/// </summary>
		public virtual void InitViewerAPI()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("InitViewerAPI", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.InitViewerAPI();
		}

		/// <summary>
		/// pos is passed unchanged, so a position outside the native list is for the native side to
		/// handle.
		/// </summary>
		public virtual string get_MeasurementId(System.Int32 pos)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_MeasurementId", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			string ret = this.ocx.get_MeasurementId(pos);

			return ret;
		}

		/// <summary>
		/// Setter counterpart; the id string goes across as given.
		/// </summary>
		public virtual void set_MeasurementId(System.Int32 pos, string pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_MeasurementId", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_MeasurementId(pos, pVal);
		}

		/// <summary>
		/// All five arguments pass unchanged, and the native bool result is returned as is.
		/// </summary>
		public virtual bool DrawFromComputationAPI(string szFunctionType, System.Int32 lResponse, System.Int32 lReference, string shmName, bool appendMeasurements)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("DrawFromComputationAPI", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			bool ret = this.ocx.DrawFromComputationAPI(szFunctionType, lResponse, lReference, shmName, appendMeasurements);

			return ret;
		}

		/// <summary>
		/// Bare native call, separate from ReDraw and ReDrawOpenGL.
		/// </summary>
		public virtual void ReDrawZoomCtrls()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("ReDrawZoomCtrls", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.ReDrawZoomCtrls();
		}

		/// <summary>
		/// The two floats and the int flag pass unchanged to the native method.
		/// </summary>
		public virtual void ShowPoint(float fX, float fZ, System.Int32 bCursor)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("ShowPoint", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.ShowPoint(fX, fZ, bCursor);
		}

		/// <summary>
		/// Returns the three cursor colors as raw OLE values, not as Color. A caller wanting Color
		/// must convert, for example 0x000080FF to red 255, green 128, blue 0.
		/// </summary>
		public virtual void GetWfCursorColors(out System.UInt32 activeColor, out System.UInt32 standardColor, out System.UInt32 disabledColor)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("GetWfCursorColors", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			// C# requires out parameters to be assigned before the ref call below can pass them,
			// so they start at zero.
			activeColor = 0;
			standardColor = 0;
			disabledColor = 0;
			// The native method takes ref parameters and overwrites the zeros. If it leaves any
			// unchanged, that output stays zero.
			ocx.GetWfCursorColors(ref activeColor, ref standardColor, ref disabledColor);
		}

		/// <summary>
		/// Per-axis string read from the native control.
		/// </summary>
		public virtual string get_wfAxesLabel(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			string ret = this.ocx.get_wfAxesLabel(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis string passed as given.
		/// </summary>
		public virtual void set_wfAxesLabel(System.Int16 axisNumber, string pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesLabel", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesLabel(axisNumber, pVal);
		}

		/// <summary>
		/// Two sets of ref float and count go to the native method. A ref float marshals as a
		/// pointer to one float, and nothing in the wrapper ties nCount1 or nCount2 to any array
		/// length.
		/// </summary>
		public virtual void wfAddRow2(ref float pX1, ref float pY1, System.Int32 nCount1, ref float pX2, ref float pY2, System.Int32 nCount2, float z)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfAddRow2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfAddRow2(ref pX1, ref pY1, nCount1, ref pX2, ref pY2, nCount2, z);
		}

		/// <summary>
		/// Bare native call. It is one of seven wfResetProp methods that each forward a single call
		/// with no arguments.
		/// </summary>
		public virtual void wfResetPropAxes()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfResetPropAxes", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfResetPropAxes();
		}

		/// <summary>
		/// Same shape as wfResetPropAxes.
		/// </summary>
		public virtual void wfResetPropChart()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfResetPropChart", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfResetPropChart();
		}

		/// <summary>
		/// Same shape as wfResetPropAxes.
		/// </summary>
		public virtual void wfResetPropCursor()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfResetPropCursor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfResetPropCursor();
		}

		public virtual void wfResetPropGrid()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfResetPropGrid", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfResetPropGrid();
		}

		public virtual void wfResetPropLegend()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfResetPropLegend", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfResetPropLegend();
		}

		public virtual void wfResetPropPlotArea()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfResetPropPlotArea", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfResetPropPlotArea();
		}

		/// <summary>
		/// Same shape as wfResetPropAxes; it does not call the other reset methods.
		/// </summary>
		public virtual void wfResetPropTraces()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfResetPropTraces", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfResetPropTraces();
		}

		/// <summary>
		/// Like wfAddRow, with an extra float rPM passed unchanged. The wrapper ties nCount to no
		/// buffer length.
		/// </summary>
		public virtual void wfAddRowRPM(ref float pX, ref float pY, System.Int32 nCount, float z, float rPM)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfAddRowRPM", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfAddRowRPM(ref pX, ref pY, nCount, z, rPM);
		}

		/// <summary>
		/// Two-set form of wfAddRowRPM, with the same pointer and count rules as wfAddRow2.
		/// </summary>
		public virtual void wfAddRowRPM2(ref float pX1, ref float pY1, System.Int32 nCount1, ref float pX2, ref float pY2, System.Int32 nCount2, float z, float rPM)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfAddRowRPM2", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfAddRowRPM2(ref pX1, ref pY1, nCount1, ref pX2, ref pY2, nCount2, z, rPM);
		}

		/// <summary>
		/// The string is passed by reference, so the native call may replace the caller's variable.
		/// nCount and selection pass unchanged.
		/// </summary>
		public virtual void SetAxisXTypesEnum(ref string pEnum, System.Int16 nCount, System.Int16 selection)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("SetAxisXTypesEnum", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.SetAxisXTypesEnum(ref pEnum, nCount, selection);
		}

		/// <summary>
		/// Same as SetAxisXTypesEnum but for Y.
		/// </summary>
		public virtual void SetAxisYTypesEnum(ref string pEnum, System.Int16 nCount, System.Int16 selection)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("SetAxisYTypesEnum", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.SetAxisYTypesEnum(ref pEnum, nCount, selection);
		}

		/// <summary>
		/// Same as SetAxisXTypesEnum but for Z.
		/// </summary>
		public virtual void SetAxisZTypesEnum(ref string pEnum, System.Int16 nCount, System.Int16 selection)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("SetAxisZTypesEnum", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.SetAxisZTypesEnum(ref pEnum, nCount, selection);
		}

		/// <summary>
		/// The handle struct is passed by reference, so the native call can read it and write it
		/// back into the caller's variable.
		/// </summary>
		public virtual void wfGetAxisXFormatList(ref LanleMex._RemotableHandle hListWnd)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfGetAxisXFormatList", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfGetAxisXFormatList(ref hListWnd);
		}

		/// <summary>
		/// Same as wfGetAxisXFormatList but for Y.
		/// </summary>
		public virtual void wfGetAxisYFormatList(ref LanleMex._RemotableHandle hListWnd)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfGetAxisYFormatList", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfGetAxisYFormatList(ref hListWnd);
		}

		/// <summary>
		/// Same as wfGetAxisXFormatList but for Z.
		/// </summary>
		public virtual void wfGetAxisZFormatList(ref LanleMex._RemotableHandle hListWnd)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfGetAxisZFormatList", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfGetAxisZFormatList(ref hListWnd);
		}

		/// <summary>
		/// All three arguments pass unchanged; the int flag is not reduced to 0 or 1.
		/// </summary>
		public virtual void wfSelectAxisFormat(System.Int16 axisNumber, System.Int16 formatIndex, System.Int32 bFromCustomList)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfSelectAxisFormat", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfSelectAxisFormat(axisNumber, formatIndex, bFromCustomList);
		}

		/// <summary>
		/// Same flag-taking getter shape as get_AxisYScalingsEnumSelection.
		/// </summary>
		public virtual short get_AxisXTypesEnumSelection(System.Int32 bNotifyContainer)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_AxisXTypesEnumSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_AxisXTypesEnumSelection(bNotifyContainer);

			return ret;
		}

		/// <summary>
		/// Setter with the flag first and the selection second.
		/// </summary>
		public virtual void set_AxisXTypesEnumSelection(System.Int32 bNotifyContainer, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_AxisXTypesEnumSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_AxisXTypesEnumSelection(bNotifyContainer, pVal);
		}

		/// <summary>
		/// Same as get_AxisXTypesEnumSelection but for Y.
		/// </summary>
		public virtual short get_AxisYTypesEnumSelection(System.Int32 bNotifyContainer)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_AxisYTypesEnumSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_AxisYTypesEnumSelection(bNotifyContainer);

			return ret;
		}

		/// <summary>
		/// Same as set_AxisXTypesEnumSelection but for Y.
		/// </summary>
		public virtual void set_AxisYTypesEnumSelection(System.Int32 bNotifyContainer, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_AxisYTypesEnumSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_AxisYTypesEnumSelection(bNotifyContainer, pVal);
		}

		/// <summary>
		/// Same as get_AxisXTypesEnumSelection but for Z.
		/// </summary>
		public virtual short get_AxisZTypesEnumSelection(System.Int32 bNotifyContainer)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_AxisZTypesEnumSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_AxisZTypesEnumSelection(bNotifyContainer);

			return ret;
		}

		/// <summary>
		/// Same as set_AxisXTypesEnumSelection but for Z.
		/// </summary>
		public virtual void set_AxisZTypesEnumSelection(System.Int32 bNotifyContainer, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_AxisZTypesEnumSelection", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_AxisZTypesEnumSelection(bNotifyContainer, pVal);
		}

		/// <summary>
		/// The int is passed by reference, so the native call can change the caller's variable. Any
		/// events that follow arrive through the multicaster, not through a return value.
		/// </summary>
		public virtual void wfFireEvent(ref int pInfo)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfFireEvent", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			ocx.wfFireEvent(ref pInfo);
		}

		/// <summary>
		/// Per-axis int read unchanged.
		/// </summary>
		public virtual int get_wfAxesSecondary(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesSecondary", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfAxesSecondary(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfAxesSecondary(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesSecondary", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesSecondary(axisNumber, pVal);
		}

		/// <summary>
		/// Setter for the tick weight; its getter, get_wfTicksWeight, is the last method of the
		/// class.
		/// </summary>
		public virtual void set_wfTicksWeight(System.Int16 axisNumber, float pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfTicksWeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfTicksWeight(axisNumber, pVal);
		}

		/// <summary>
		/// Returns Color, converting the native OLE value, even though the matching setter takes a
		/// raw UInt32.
		/// </summary>
		public virtual Color get_wfGridLinesColor(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfGridLinesColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			System.UInt32 ret = this.ocx.get_wfGridLinesColor(axisNumber);

			// Same conversion as the color properties, so alpha comes back opaque.
			return GetColorFromOleColor(ret);
		}

		/// <summary>
		/// Takes a raw OLE color, not a Color. To set the orange used in the BackColor example,
		/// pass 0x000080FF, or convert a Color with ColorTranslator.ToOle first.
		/// </summary>
		public virtual void set_wfGridLinesColor(System.Int16 axisNumber, System.UInt32 pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfGridLinesColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfGridLinesColor(axisNumber, pVal);
		}

		/// <summary>
		/// Returns Color from the native OLE value, like get_wfGridLinesColor.
		/// </summary>
		public virtual Color get_wfTicksColor(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfTicksColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			System.UInt32 ret = this.ocx.get_wfTicksColor(axisNumber);

			return GetColorFromOleColor(ret);
		}

		/// <summary>
		/// Raw UInt32 OLE value passed unchanged; there is no conversion from Color here.
		/// </summary>
		public virtual void set_wfTicksColor(System.Int16 axisNumber, System.UInt32 pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfTicksColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfTicksColor(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis int read unchanged.
		/// </summary>
		public virtual int get_wfGridsMajorStyle(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfGridsMajorStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfGridsMajorStyle(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfGridsMajorStyle(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfGridsMajorStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfGridsMajorStyle(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis int read unchanged; the minor counterpart of get_wfGridsMajorStyle.
		/// </summary>
		public virtual int get_wfGridsMinorStyle(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfGridsMinorStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfGridsMinorStyle(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfGridsMinorStyle(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfGridsMinorStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfGridsMinorStyle(axisNumber, pVal);
		}

		/// <summary>
		/// The three strings pass as given. The wrapper does not relate them to get_wfAxesLabel or
		/// set_wfAxesLabel.
		/// </summary>
		public virtual void SetUnitLabels(string xLabel, string yLabel, string zLabel)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("SetUnitLabels", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.SetUnitLabels(xLabel, yLabel, zLabel);
		}

		/// <summary>
		/// Sends a key-down into the native control with vKey and nRepeat unchanged. It is separate
		/// from the KeyDownEvent event, which carries keys coming out of the native control.
		/// </summary>
		public virtual void KeyDown(System.Int32 vKey, System.Int32 nRepeat)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("KeyDown", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.KeyDown(vKey, nRepeat);
		}

		/// <summary>
		/// Key-up counterpart of KeyDown; its arguments pass unchanged.
		/// </summary>
		public virtual void KeyUp(System.Int32 vKey, System.Int32 nRepeat)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("KeyUp", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.KeyUp(vKey, nRepeat);
		}

		/// <summary>
		/// Returns Color built from the native OLE value.
		/// </summary>
		public virtual Color get_wfGridMinorLinesColor(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfGridMinorLinesColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			System.UInt32 ret = this.ocx.get_wfGridMinorLinesColor(axisNumber);

			return GetColorFromOleColor(ret);
		}

		/// <summary>
		/// Raw OLE color passed unchanged, as with set_wfGridLinesColor.
		/// </summary>
		public virtual void set_wfGridMinorLinesColor(System.Int16 axisNumber, System.UInt32 pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfGridMinorLinesColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfGridMinorLinesColor(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis float read from the native control.
		/// </summary>
		public virtual float get_wfGridMinorLinesWeight(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfGridMinorLinesWeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			// The cast fixes the result to float whatever numeric type the interface declares; a
			// wider value would be rounded to float precision.
			float ret = (float) this.ocx.get_wfGridMinorLinesWeight(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis float written unchanged.
		/// </summary>
		public virtual void set_wfGridMinorLinesWeight(System.Int16 axisNumber, float pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfGridMinorLinesWeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfGridMinorLinesWeight(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis int, not bool; any value the native side reports is returned.
		/// </summary>
		public virtual int get_wfGridMinorVisible(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfGridMinorVisible", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfGridMinorVisible(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged, not restricted to 0 or 1.
		/// </summary>
		public virtual void set_wfGridMinorVisible(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfGridMinorVisible", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfGridMinorVisible(axisNumber, pVal);
		}

		/// <summary>
		/// Returns Color built from the native OLE value.
		/// </summary>
		public virtual Color get_wfTicksMinorColor(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfTicksMinorColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			System.UInt32 ret = this.ocx.get_wfTicksMinorColor(axisNumber);

			return GetColorFromOleColor(ret);
		}

		/// <summary>
		/// Raw OLE color passed unchanged.
		/// </summary>
		public virtual void set_wfTicksMinorColor(System.Int16 axisNumber, System.UInt32 pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfTicksMinorColor", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfTicksMinorColor(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis float with the same cast as get_wfGridMinorLinesWeight.
		/// </summary>
		public virtual float get_wfTicksMinorWeight(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfTicksMinorWeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			float ret = (float) this.ocx.get_wfTicksMinorWeight(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis float written unchanged.
		/// </summary>
		public virtual void set_wfTicksMinorWeight(System.Int16 axisNumber, float pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfTicksMinorWeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfTicksMinorWeight(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis short read unchanged.
		/// </summary>
		public virtual short get_wfAxesScale(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_wfAxesScale(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis short written unchanged.
		/// </summary>
		public virtual void set_wfAxesScale(System.Int16 axisNumber, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesScale", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesScale(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis short read unchanged.
		/// </summary>
		public virtual short get_wfAxesType(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_wfAxesType(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis short written unchanged.
		/// </summary>
		public virtual void set_wfAxesType(System.Int16 axisNumber, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesType(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis float read and cast to float.
		/// </summary>
		public virtual float get_wfAxesStartVal(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesStartVal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			float ret = (float) this.ocx.get_wfAxesStartVal(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis float written unchanged. The wrapper does not compare it with the end value.
		/// </summary>
		public virtual void set_wfAxesStartVal(System.Int16 axisNumber, float pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesStartVal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesStartVal(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis float read and cast to float.
		/// </summary>
		public virtual float get_wfAxesEndVal(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesEndVal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			float ret = (float) this.ocx.get_wfAxesEndVal(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis float written unchanged; an end below the start is not rejected here.
		/// </summary>
		public virtual void set_wfAxesEndVal(System.Int16 axisNumber, float pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesEndVal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesEndVal(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis short read unchanged.
		/// </summary>
		public virtual short get_wfAxesStartScalingType(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesStartScalingType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_wfAxesStartScalingType(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis short written unchanged.
		/// </summary>
		public virtual void set_wfAxesStartScalingType(System.Int16 axisNumber, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesStartScalingType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesStartScalingType(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis short read unchanged.
		/// </summary>
		public virtual short get_wfAxesEndScalingType(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesEndScalingType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			short ret = this.ocx.get_wfAxesEndScalingType(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis short written unchanged.
		/// </summary>
		public virtual void set_wfAxesEndScalingType(System.Int16 axisNumber, short pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesEndScalingType", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesEndScalingType(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis float read and cast to float.
		/// </summary>
		public virtual float get_wfAxesCustomIntervalValue(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesCustomIntervalValue", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			float ret = (float) this.ocx.get_wfAxesCustomIntervalValue(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis float written unchanged; zero or negative intervals are not filtered here.
		/// </summary>
		public virtual void set_wfAxesCustomIntervalValue(System.Int16 axisNumber, float pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesCustomIntervalValue", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesCustomIntervalValue(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis int read unchanged. The wrapper does not link it to
		/// get_wfAxesCustomIntervalValue.
		/// </summary>
		public virtual int get_wfAxesCustomInterval(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesCustomInterval", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfAxesCustomInterval(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfAxesCustomInterval(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesCustomInterval", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesCustomInterval(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis int read unchanged.
		/// </summary>
		public virtual int get_wfAxesMajorTicks(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesMajorTicks", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfAxesMajorTicks(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfAxesMajorTicks(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesMajorTicks", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesMajorTicks(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis int read unchanged.
		/// </summary>
		public virtual int get_wfAxesMinorTicks(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesMinorTicks", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfAxesMinorTicks(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfAxesMinorTicks(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesMinorTicks", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesMinorTicks(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis int read unchanged.
		/// </summary>
		public virtual int get_wfAxesIntermediateVal(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesIntermediateVal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfAxesIntermediateVal(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfAxesIntermediateVal(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesIntermediateVal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesIntermediateVal(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis int read unchanged.
		/// </summary>
		public virtual int get_wfAxesEdgeVal(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfAxesEdgeVal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfAxesEdgeVal(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfAxesEdgeVal(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfAxesEdgeVal", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfAxesEdgeVal(axisNumber, pVal);
		}

		/// <summary>
		/// Bare native call, separate from ReDraw and InvalidatePlot.
		/// </summary>
		public virtual void ReDrawOpenGL()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("ReDrawOpenGL", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.ReDrawOpenGL();
		}

		/// <summary>
		/// Bare native call with the usual guard.
		/// </summary>
		public virtual void InvalidatePlot()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("InvalidatePlot", AxHost.ActiveXInvokeKind.MethodInvoke);
            }			this.ocx.InvalidatePlot();
		}

		/// <summary>
		/// The axis is named by a string passed as given, unlike AngleX, AngleY and AngleZ. The
		/// result is cast to float in the same way as the other float getters.
		/// </summary>
		public virtual float get_Angle(string axis)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_Angle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }			float ret = (float) this.ocx.get_Angle(axis);

			return ret;
		}

		/// <summary>
		/// The string axis and the float value both pass unchanged.
		/// </summary>
		public virtual void set_Angle(string axis, float pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_Angle", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_Angle(axis, pVal);
		}

		/// <summary>
		/// Method form of the Measurements setter. The object crosses as a variant, and the native
		/// side decides what it accepts.
		/// </summary>
		public virtual void SetMeasurements(object newValue)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("SetMeasurements", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.SetMeasurements(newValue);
		}

		/// <summary>
		/// pX and pY are ref floats, which marshal as pointers to single floats. Callers typically
		/// pass ref xs[0] and ref ys[0], and nothing in the wrapper checks nCount against those
		/// arrays. z passes unchanged.
		/// </summary>
		public virtual void wfAddRow(ref float pX, ref float pY, System.Int32 nCount, float z)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfAddRow", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfAddRow(ref pX, ref pY, nCount, z);
		}

		/// <summary>
		/// Bare native call; the wrapper keeps no row data of its own to clear.
		/// </summary>
		public virtual void RemoveAllRows()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("RemoveAllRows", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.RemoveAllRows();
		}

		/// <summary>
		/// Bare native call. None of the setters above call it, so redrawing after changes is left
		/// to the caller or the native control.
		/// </summary>
		public virtual void ReDraw()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("ReDraw", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.ReDraw();
		}

		/// <summary>
		/// Bare native call; wfNumTraces is not updated by the wrapper.
		/// </summary>
		public virtual void wfRemoveFirstTrace()
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("wfRemoveFirstTrace", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.wfRemoveFirstTrace();
		}

		/// <summary>
		/// Takes raw OLE values in the same order that GetWfCursorColors returns them. Color values
		/// must be converted first, for example with ColorTranslator.ToOle.
		/// </summary>
		public virtual void SetWfCursorColors(System.UInt32 activeColor, System.UInt32 standardColor, System.UInt32 disabledColor)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("SetWfCursorColors", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.SetWfCursorColors(activeColor, standardColor, disabledColor);
		}

		/// <summary>
		/// Per-axis int read unchanged.
		/// </summary>
		public virtual int get_wfGridVisible(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfGridVisible", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			int ret = this.ocx.get_wfGridVisible(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis int written unchanged.
		/// </summary>
		public virtual void set_wfGridVisible(System.Int16 axisNumber, int pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfGridVisible", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfGridVisible(axisNumber, pVal);
		}

		/// <summary>
		/// Per-axis float read and cast to float.
		/// </summary>
		public virtual float get_wfGridLinesWeight(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfGridLinesWeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			float ret = (float) this.ocx.get_wfGridLinesWeight(axisNumber);

			return ret;
		}

		/// <summary>
		/// Per-axis float written unchanged.
		/// </summary>
		public virtual void set_wfGridLinesWeight(System.Int16 axisNumber, float pVal)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("set_wfGridLinesWeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			this.ocx.set_wfGridLinesWeight(axisNumber, pVal);
		}

		/// <summary>
		/// Getter paired with set_wfTicksWeight further up; the result is cast to float like the
		/// other float getters.
		/// </summary>
		public virtual float get_wfTicksWeight(System.Int16 axisNumber)
		{
            if ((object) ocx == null)
            {
				throw new AxHost.InvalidActiveXStateException("get_wfTicksWeight", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
			float ret = (float) this.ocx.get_wfTicksWeight(axisNumber);

			return ret;
		}


		#endregion
	}
}
