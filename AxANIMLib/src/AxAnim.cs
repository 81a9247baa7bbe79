/*
 * Wraps an ActiveX animation control, identified by a fixed class ID, as a Windows Forms control
 * so that .NET code can read and set its properties, call its methods and subscribe to its events.
 * AxHost creates the COM object and then calls AttachInterfaces, which stores the control's _DAnim
 * interface in ocx. Every property and method afterwards forwards straight to ocx, and each one
 * throws InvalidActiveXStateException while ocx is null. Events travel the other way: CreateSink
 * connects an AxAnimEventMulticaster to the control's _DAnimEvents connection point, and that
 * sink, which holds this wrapper, can call the internal RaiseOn methods to fire the matching .NET
 * events. DetachSink ends that connection through the stored cookie, and no property value is
 * cached, so each get or set is exactly one call into the control.
 */
namespace AxANIMLib
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    
    
    /// <summary>
    /// Designer metadata: Pick becomes the event a designer wires up by default, and the control is
    /// offered on design surfaces. The class ID given here is the same string that the constructor
    /// passes to AxHost, so both name one COM class.
    /// </summary>
    [DefaultEvent("Pick")]
    [DesignTimeVisible(true)]
    [ClsidAttribute("{e7231e52-eb13-4e0e-84f6-96c86c70b363}")]
    public class AxAnim : AxHost
    {
        /// <summary>
        /// Typed COM interface of the hosted control. It stays null until AttachInterfaces casts
        /// the object from GetOcx to _DAnim. It also stays null if that cast throws, because the
        /// exception is discarded there. Every property and method below tests it before doing
        /// anything else.
        /// </summary>
        private ANIMLib._DAnim ocx;
        /// <summary>
        /// Event sink built in CreateSink with a reference back to this wrapper, so incoming
        /// control events can be forwarded to the internal RaiseOn methods. It is null until
        /// CreateSink runs and stays referenced by this field afterwards.
        /// </summary>
        private AxAnimEventMulticaster eventMulticaster;
        /// <summary>
        /// Handle for the connection between the sink and the control's _DAnimEvents connection
        /// point; DetachSink needs it to disconnect. If CreateSink failed before assigning it, it
        /// stays null, and the disconnect then throws inside DetachSink's catch, so nothing reaches
        /// the caller.
        /// </summary>
        private AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Hands the class ID to AxHost, which uses it later to create the COM object. This
        /// constructor makes no call into the control, so ocx is still null when it returns, and
        /// touching any property at that point throws InvalidActiveXStateException.
        /// </summary>
        public AxAnim() : 
                base("e7231e52-eb13-4e0e-84f6-96c86c70b363")
        {
            // Registers AboutBox with AxHost so the host's about-box command is routed to it. That
            // call still throws if it is made before ocx is attached.
            this.SetAboutBoxDelegate(new AboutBoxDelegate(AboutBox));
        }
        
        /// <summary>
        /// Every property in this class follows one pattern: fail fast while ocx is null, otherwise
        /// forward the get or set as a single call on the COM interface, with no caching,
        /// conversion or range check. Hidden serialization stops the designer from emitting code
        /// for these properties. -518 is the standard OLE dispatch ID for a caption.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(-518)]
        public virtual string Caption
        {
            // No copy is kept, so the value returned is whatever the control holds at the moment
            // of the call.
            get
            {
                // ocx is null before AttachInterfaces has run and after a failed cast there.
                // Throwing here, with the member name and the PropertyGet kind, replaces what
                // would otherwise be a NullReferenceException on the next line.
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Caption;
            }
            set
            {
                // The setter reports the PropertySet kind, so the exception shows whether a read
                // or a write came too early.
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Caption", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // The string goes to the control unchanged; any limit on its length or content is
                // enforced only by the control.
                this.ocx.Caption = value;
            }
        }
        
        /// <summary>
        /// Positive dispatch IDs in this class run from 1 to 57 in declaration order, with hWnd's
        /// standard -515 placed between 11 and 12. DispIdAttribute is meant to carry the control's
        /// own dispatch ID for the member of the same name.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(1)]
        public virtual bool ComputeFPS
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ComputeFPS", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ComputeFPS;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ComputeFPS", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // A bool setter is one COM call; if the control reports a failure, the interop
                // layer raises it as an exception here rather than returning a status.
                this.ocx.ComputeFPS = value;
            }
        }
        
        /// <summary>
        /// Typed as object, so any value compiles. Whether a value is accepted is decided only by
        /// the control when the setter runs, and a rejection surfaces as an exception from the COM
        /// call, not from a check in this wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(2)]
        public virtual object Geometry
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Geometry", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Returns the control's object as is; callers need to know its runtime type to use
                // it.
                return this.ocx.Geometry;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Geometry", AxHost.ActiveXInvokeKind.PropertySet);
                }
                // UpdateGeometry and RefreshGeometry, further down, are separate methods and do
                // not pass through this setter.
                this.ocx.Geometry = value;
            }
        }
        
        /// <summary>
        /// The Ctl prefix avoids a clash with Control.Height, which AxHost inherits. This property
        /// reads and writes the control's own Height member through COM, while Control.Height still
        /// sizes the host window.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(3)]
        public virtual int CtlHeight
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlHeight", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                // Example: resizing the host window changes Control.Height through Windows Forms,
                // but this getter returns whatever the control reports for its own Height. No code
                // here keeps the two in step.
                return this.ocx.Height;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlHeight", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Height = value;
            }
        }
        
        /// <summary>
        /// The setter sends the flag straight to the control, next to the Start, Stop and Pause
        /// methods below. The wrapper keeps no running state of its own, so this getter returns
        /// whatever the control reports after those calls.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(4)]
        public virtual bool IsRunning
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IsRunning", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IsRunning;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IsRunning", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IsRunning = value;
            }
        }
        
        /// <summary>
        /// Same naming rule as CtlHeight: Control already defines Left, so the control's own Left
        /// is reached under this name.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(5)]
        public virtual int CtlLeft
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlLeft", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Left;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlLeft", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Left = value;
            }
        }
        
        /// <summary>
        /// Another object-typed value that passes in both directions without validation here; each
        /// read is a fresh call, so two reads need not return the same instance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(6)]
        public virtual object Measurements
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Measurements", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Measurements;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Measurements", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Measurements = value;
            }
        }
        
        /// <summary>
        /// Mode and Mode2 (dispatch ID 35) are separate members of the control; this wrapper
        /// forwards each to its own member and links neither to the other.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(7)]
        public virtual object Mode
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Mode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Mode;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Mode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Mode = value;
            }
        }
        
        /// <summary>
        /// A plain flag forwarded on each access; nothing in this class reads it to decide whether
        /// to repaint.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(8)]
        public virtual bool ReDraw
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ReDraw", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ReDraw;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ReDraw", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ReDraw = value;
            }
        }
        
        /// <summary>
        /// Renamed for the same reason as CtlLeft, since Control.Top already exists on this class.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(9)]
        public virtual int CtlTop
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlTop", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Top;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlTop", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Top = value;
            }
        }
        
        /// <summary>
        /// Control.Visible also exists on this class and shows or hides the host window. CtlVisible
        /// instead forwards to the control's own Visible member, so the two can hold different
        /// values.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(10)]
        public virtual bool CtlVisible
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlVisible", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Visible;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlVisible", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Visible = value;
            }
        }
        
        /// <summary>
        /// The control's own Width, kept apart from Control.Width in the same way as CtlHeight.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(11)]
        public virtual int CtlWidth
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlWidth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Width;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CtlWidth", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Width = value;
            }
        }

        /// <summary>
        /// Hidden from the property grid as well as from serialization. -515 is the standard OLE
        /// dispatch ID for a window handle. ComAliasName records that the COM signature uses an
        /// alias resolving to Int32, and that is why the handle appears here as int. This is the
        /// control's own handle property, read through COM, not Control.Handle.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(-515)]
        [ComAliasName("System.Int32")]
        public virtual int hWnd
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.hWnd;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.hWnd = value;
            }
        }
        
        /// <summary>
        /// The property keeps the name Drop, so the event raised through RaiseOnDropEvent is
        /// declared as DropEvent. C# does not allow a property and an event with the same name in
        /// one class.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(12)]
        public virtual bool Drop
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Drop", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Drop;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Drop", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Drop = value;
            }
        }

        /// <summary>
        /// Control has no Border member, so this keeps the control's own name without a Ctl prefix.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(13)]
        public virtual bool Border
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Border", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Border;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Border", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Border = value;
            }
        }
        
        /// <summary>
        /// short maps to a 16-bit COM integer, so callers are limited to -32768 through 32767. For
        /// example, 40000 cannot be passed without an explicit cast, and an unchecked cast wraps it
        /// to -25536 (40000 minus 65536) before it reaches the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(14)]
        public virtual short Style
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Style", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Style;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Style", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Style = value;
            }
        }

        /// <summary>
        /// Axis, Solid, Slave and Trace, which follow, are independent flags; setting one through
        /// this wrapper never changes another.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(15)]
        public virtual bool Axis
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Axis", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Axis;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Axis", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Axis = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(16)]
        public virtual bool Solid
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Solid", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Solid;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Solid", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Solid = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(17)]
        public virtual bool Slave
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Slave", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Slave;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Slave", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Slave = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(18)]
        public virtual bool Trace
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Trace", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Trace;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Trace", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Trace = value;
            }
        }

        /// <summary>
        /// Forwarded as a bool with no coupling in the wrapper to any other display flag.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(19)]
        public virtual bool Undeformed
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Undeformed", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Undeformed;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Undeformed", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Undeformed = value;
            }
        }
        
        /// <summary>
        /// AxHost's Control base has no AutoScale member, so the control's own name is used
        /// directly.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(20)]
        public virtual bool AutoScale
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AutoScale", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AutoScale;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AutoScale", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AutoScale = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(21)]
        public virtual bool Centered
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Centered", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Centered;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Centered", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Centered = value;
            }
        }
        
        /// <summary>
        /// Forwarded flag; SetNodeHighlighted below is a separate method call and does not read or
        /// set this property.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(22)]
        public virtual bool ShowNodes
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ShowNodes", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ShowNodes;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ShowNodes", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ShowNodes = value;
            }
        }

        /// <summary>
        /// Another 16-bit value with the same range limit as Style; the wrapper neither clamps nor
        /// scales it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(23)]
        public virtual short Amplitude
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Amplitude", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Amplitude;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Amplitude", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Amplitude = value;
            }
        }

        /// <summary>
        /// Frames, PrintFrame (ID 36) and the PrintFrames method are separate members of the
        /// control; the wrapper forwards each one to its own member and links none of them.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(24)]
        public virtual short Frames
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Frames", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Frames;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Frames", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Frames = value;
            }
        }
        
        /// <summary>
        /// Despite the name, this is a short rather than a bool, so any value in the 16-bit range
        /// reaches the control as given.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(25)]
        public virtual short AutoRotate
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AutoRotate", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AutoRotate;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AutoRotate", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AutoRotate = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(26)]
        public virtual bool AlwaysAnimate
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AlwaysAnimate", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AlwaysAnimate;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AlwaysAnimate", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AlwaysAnimate = value;
            }
        }

        /// <summary>
        /// Distance and the following Azimuth, Declination, Horizontal and Vertical are all short
        /// values forwarded with no normalisation or clamping here; each reaches the control
        /// exactly as given.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(27)]
        public virtual short Distance
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Distance", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Distance;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Distance", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Distance = value;
            }
        }

        /// <summary>
        /// Setting several of these in sequence is several COM calls, so the control sees each
        /// intermediate combination in the order the caller writes them.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(28)]
        public virtual short Azimuth
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Azimuth", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Azimuth;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Azimuth", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Azimuth = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(29)]
        public virtual short Declination
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Declination", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Declination;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Declination", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Declination = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(30)]
        public virtual short Horizontal
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Horizontal", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Horizontal;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Horizontal", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Horizontal = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(31)]
        public virtual short Vertical
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Vertical", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Vertical;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Vertical", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Vertical = value;
            }
        }

        /// <summary>
        /// String value forwarded unchanged in both directions, like Caption.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(32)]
        public virtual string Legend
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Legend", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Legend;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Legend", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Legend = value;
            }
        }

        /// <summary>
        /// ShowLines and AnimationLines (ID 50) are different members; the wrapper keeps them
        /// independent.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(33)]
        public virtual bool ShowLines
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ShowLines", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ShowLines;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ShowLines", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ShowLines = value;
            }
        }
        
        /// <summary>
        /// A short, not a bool; the Pick event below is raised only through the sink, never by
        /// anything this property does in the wrapper.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(34)]
        public virtual short Picking
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Picking", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Picking;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Picking", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Picking = value;
            }
        }

        /// <summary>
        /// Object-typed like Mode, and forwarded to the control's Mode2 member only.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(35)]
        public virtual object Mode2
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Mode2", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Mode2;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Mode2", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Mode2 = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(36)]
        public virtual short PrintFrame
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PrintFrame", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PrintFrame;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PrintFrame", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PrintFrame = value;
            }
        }
        
        /// <summary>
        /// A separate flag; no code in this wrapper consults it before PrintFrame or PrintFrames is
        /// used.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(37)]
        public virtual bool UsePrintFrame
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("UsePrintFrame", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.UsePrintFrame;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("UsePrintFrame", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.UsePrintFrame = value;
            }
        }
        
        /// <summary>
        /// 16-bit value passed through as is.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(38)]
        public virtual short PointAndClick
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PointAndClick", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.PointAndClick;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("PointAndClick", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.PointAndClick = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(39)]
        public virtual bool ShowRotation
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ShowRotation", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.ShowRotation;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("ShowRotation", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.ShowRotation = value;
            }
        }

        /// <summary>
        /// Forwarded flag; no method in this wrapper reads it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(40)]
        public virtual bool SaveData
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SaveData", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SaveData;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SaveData", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SaveData = value;
            }
        }
        
        /// <summary>
        /// The four time properties (TimePosition, TimeStart, TimeLength, TimeStep) are written one
        /// call at a time, with no consistency check in the wrapper. For example, changing
        /// TimeStart from 0 to 200 and TimeLength from 100 to 50 exposes either (200, 100) or (0,
        /// 50) to the control between the two calls, depending on which is set first.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(41)]
        public virtual int TimePosition
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimePosition", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.TimePosition;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimePosition", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TimePosition = value;
            }
        }
        
        /// <summary>
        /// Plain 32-bit value; nothing here checks it against TimePosition or TimeLength.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(42)]
        public virtual int TimeStart
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimeStart", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.TimeStart;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimeStart", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TimeStart = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(43)]
        public virtual int TimeLength
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimeLength", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.TimeLength;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimeLength", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TimeLength = value;
            }
        }
        
        /// <summary>
        /// Also unchecked here: zero or negative values are sent to the control like any other int.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(44)]
        public virtual int TimeStep
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimeStep", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.TimeStep;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimeStep", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TimeStep = value;
            }
        }

        /// <summary>
        /// Forwarded flag, separate from IsRunning; neither is derived from the other in this
        /// class.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(45)]
        public virtual bool RunMode
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RunMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.RunMode;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("RunMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.RunMode = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(46)]
        public virtual bool IntensityLegend
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityLegend", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IntensityLegend;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityLegend", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IntensityLegend = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(47)]
        public virtual bool IntensityMode
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IntensityMode;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IntensityMode = value;
            }
        }
        
        /// <summary>
        /// float maps to a 32-bit COM real. There is no check here that IntensityMin stays below
        /// IntensityMax, and the two are sent separately. For example, moving from (0, 10) to (-20,
        /// -5) by setting Max first briefly gives the control (0, -5).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(48)]
        public virtual float IntensityMin
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityMin", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IntensityMin;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityMin", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IntensityMin = value;
            }
        }
        
        /// <summary>
        /// Counterpart of IntensityMin, forwarded on its own call with the same lack of ordering
        /// checks.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(49)]
        public virtual float IntensityMax
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityMax", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IntensityMax;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityMax", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IntensityMax = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(50)]
        public virtual bool AnimationLines
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AnimationLines", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.AnimationLines;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("AnimationLines", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.AnimationLines = value;
            }
        }
        
        /// <summary>
        /// Another short sent without normalisation, like the viewing values above.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(51)]
        public virtual short Twist
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Twist", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Twist;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Twist", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Twist = value;
            }
        }
        
        /// <summary>
        /// Forwarded flag; the Copy methods below do not read it in the wrapper, so whether copying
        /// is refused is up to the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(52)]
        public virtual bool CopyDataEnabled
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CopyDataEnabled", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.CopyDataEnabled;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("CopyDataEnabled", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.CopyDataEnabled = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(53)]
        public virtual bool IntensityAnimated
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityAnimated", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IntensityAnimated;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityAnimated", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IntensityAnimated = value;
            }
        }
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(54)]
        public virtual bool IntensityMoving
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityMoving", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.IntensityMoving;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("IntensityMoving", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.IntensityMoving = value;
            }
        }
        
        /// <summary>
        /// 16-bit value like the other short-typed settings.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(55)]
        public virtual short TimeMode
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimeMode", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.TimeMode;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("TimeMode", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.TimeMode = value;
            }
        }
        
        /// <summary>
        /// Passed through as a 32-bit int; the wrapper gives no meaning to individual values or
        /// bits.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(56)]
        public virtual int Behavior
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Behavior", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.Behavior;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("Behavior", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.Behavior = value;
            }
        }
        
        /// <summary>
        /// Separate from Slave (ID 17); the wrapper sets each independently and never derives one
        /// from the other.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DispId(57)]
        public virtual bool SlaveUnmeasuredOnly
        {
            get
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SlaveUnmeasuredOnly", AxHost.ActiveXInvokeKind.PropertyGet);
                }
                return this.ocx.SlaveUnmeasuredOnly;
            }
            set
            {
                if ((ocx == null))
                {
                    throw new AxHost.InvalidActiveXStateException("SlaveUnmeasuredOnly", AxHost.ActiveXInvokeKind.PropertySet);
                }
                this.ocx.SlaveUnmeasuredOnly = value;
            }
        }

        /// <summary>
        /// Field-like events. Subscribing is allowed before the COM object exists because only the
        /// delegate field changes, but no handler runs until CreateSink has connected the sink.
        /// </summary>
        public event _DAnimEvents_PickEventHandler Pick;
        
        /// <summary>
        /// Named DropEvent because the Drop property already uses the name Drop.
        /// </summary>
        public event _DAnimEvents_DropEventHandler DropEvent;
        
        /// <summary>
        /// Notifications that carry no data from the control use System.EventHandler; their RaiseOn
        /// methods pass on whatever EventArgs the sink supplies.
        /// </summary>
        public event System.EventHandler Print;
        
        public event System.EventHandler FormatApplyToAll;
        
        public event System.EventHandler FormatLoad;
        
        public event System.EventHandler FormatSave;
        
        public event System.EventHandler FormatSaveAsDefault;
        
        public event System.EventHandler FormatResetDefault;
        
        public event System.EventHandler FormatLoadDefault;
        
        public event System.EventHandler StartDrop;
        
        public event System.EventHandler EndDrop;
        
        /// <summary>
        /// Uses its own delegate type, so its handlers receive the control's event-argument object
        /// rather than plain EventArgs.
        /// </summary>
        public event _DAnimEvents_TimeIndexChangedEventHandler TimeIndexChanged;
        
        /// <summary>
        /// Declared without override or new, this hides Control.Hide, which is not virtual. A call
        /// through an AxAnim reference goes to the control's Hide, but a call through a Control
        /// reference runs Control.Hide and hides the host window instead.
        /// </summary>
        public virtual void Hide()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Hide", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Hide();
        }
        
        /// <summary>
        /// Control.Refresh is virtual, and this declaration starts a new virtual member instead of
        /// overriding it. Code holding this object as a Control still calls Control.Refresh, not
        /// the control's Refresh.
        /// </summary>
        public virtual void Refresh()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Refresh", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Refresh();
        }
        
        /// <summary>
        /// Returns the control's own bool unchanged; the wrapper attaches no meaning to false and
        /// throws nothing for it.
        /// </summary>
        public virtual bool Start()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Start", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.Start();
            return returnValue;
        }
        
        /// <summary>
        /// Like Start, it gives back the control's result, and the wrapper changes no state of its
        /// own.
        /// </summary>
        public virtual bool Stop()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Stop", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.Stop();
            return returnValue;
        }

        /// <summary>
        /// Hides the non-virtual Control.Show in the same way that Hide hides Control.Hide; which
        /// method runs depends on the static type of the reference.
        /// </summary>
        public virtual void Show()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Show", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Show();
        }
        
        /// <summary>
        /// Returns the control's result directly; the wrapper does not touch IsRunning or RunMode
        /// itself.
        /// </summary>
        public virtual bool Pause()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Pause", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.Pause();
            return returnValue;
        }
        
        /// <summary>
        /// The stepping methods report the control's result as a bool; the wrapper does not adjust
        /// TimePosition or any other property on its own.
        /// </summary>
        public virtual bool StepForward()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("StepForward", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.StepForward();
            return returnValue;
        }
        
        public virtual bool StepBackward()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("StepBackward", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            bool returnValue = this.ocx.StepBackward();
            return returnValue;
        }

        /// <summary>
        /// A bare method call: it passes no value and does not go through the Geometry property.
        /// </summary>
        public virtual void RefreshGeometry()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("RefreshGeometry", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.RefreshGeometry();
        }
        
        /// <summary>
        /// The frame count is a short, so only 0 through 32767 make sense as counts, and negative
        /// values are still sent unchanged if passed.
        /// </summary>
        public virtual void PrintFrames(short numFrames)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("PrintFrames", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PrintFrames(numFrames);
        }
        
        /// <summary>
        /// Copy, CopyBitmapFile and CopyJpgFile are three separate control methods; none takes a
        /// path or returns a result through this wrapper.
        /// </summary>
        public virtual void Copy()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("Copy", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.Copy();
        }
        
        public virtual void CopyBitmapFile()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("CopyBitmapFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CopyBitmapFile();
        }
        
        public virtual void CopyJpgFile()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("CopyJpgFile", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CopyJpgFile();
        }
        
        /// <summary>
        /// Passes newValue as object exactly as given, like the Geometry setter, but as a method
        /// call with its own dispatch entry.
        /// </summary>
        public virtual void UpdateGeometry(object newValue)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("UpdateGeometry", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.UpdateGeometry(newValue);
        }
        
        /// <summary>
        /// Both names and the flag are passed straight through. Any handling of an unknown name is
        /// up to the control, and no record of highlighted nodes is kept here.
        /// </summary>
        public virtual void SetNodeHighlighted(string componentName, string nodeName, bool status)
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("SetNodeHighlighted", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetNodeHighlighted(componentName, nodeName, status);
        }
        
        /// <summary>
        /// Reached either directly or through the delegate registered in the constructor; both
        /// paths need ocx to be attached.
        /// </summary>
        public virtual void AboutBox()
        {
            if ((ocx == null))
            {
                throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// AxHost calls this to hook up events. It uses ocx, so it only works after
        /// AttachInterfaces has set it, and the sink is built first because the cookie constructor
        /// needs it. Any exception, including a failed connection, is discarded, which leaves the
        /// control working but with no .NET event ever firing.
        /// </summary>
        protected override void CreateSink()
        {
            try
            {
                // The sink receives this wrapper so that it can call the internal RaiseOn methods.
                this.eventMulticaster = new AxAnimEventMulticaster(this);
                // Connects the sink to the control's connection point; the typeof argument selects
                // _DAnimEvents as the outgoing interface to advise.
                this.cookie = new AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(ANIMLib._DAnimEvents));
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// Counterpart of CreateSink, called by AxHost when events are to be unhooked.
        /// </summary>
        protected override void DetachSink()
        {
            try
            {
                // If cookie is null because CreateSink failed, this throws, and the catch below
                // absorbs it.
                this.cookie.Disconnect();
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// AxHost calls this once the COM object exists; it is the only place in this class that
        /// assigns ocx.
        /// </summary>
        protected override void AttachInterfaces()
        {
            try
            {
                // The cast queries the object for _DAnim. If it fails, the exception is discarded
                // and ocx stays null, so every later member access throws
                // InvalidActiveXStateException instead of this cast's error.
                this.ocx = ((ANIMLib._DAnim)(this.GetOcx()));
            }
            catch (System.Exception)
            {
            }
        }
        
        /// <summary>
        /// Internal so that the sink in this assembly can call it. It forwards sender and event
        /// arguments untouched to the Pick subscribers.
        /// </summary>
        internal void RaiseOnPick(object sender, _DAnimEvents_PickEvent e)
        {
            // With no subscribers the event field is null, so the call does nothing and a control
            // event with no handler is dropped.
            if ((this.Pick != null))
            {
                // Handlers run synchronously on the thread the sink calls from, and an exception
                // thrown by a handler propagates back to that caller.
                this.Pick(sender, e);
            }
        }
        
        /// <summary>
        /// Fires DropEvent, the event renamed to avoid clashing with the Drop property.
        /// </summary>
        internal void RaiseOnDropEvent(object sender, _DAnimEvents_DropEvent e)
        {
            if ((this.DropEvent != null))
            {
                this.DropEvent(sender, e);
            }
        }

        /// <summary>
        /// This and the following System.EventHandler raisers each check only their own event for
        /// subscribers, so one unhandled notification does not affect another.
        /// </summary>
        internal void RaiseOnPrint(object sender, System.EventArgs e)
        {
            if ((this.Print != null))
            {
                this.Print(sender, e);
            }
        }
        
        /// <summary>
        /// The FormatApplyToAll, FormatLoad, FormatSave and default-related raisers follow the same
        /// check-then-invoke pattern with no extra logic.
        /// </summary>
        internal void RaiseOnFormatApplyToAll(object sender, System.EventArgs e)
        {
            if ((this.FormatApplyToAll != null))
            {
                this.FormatApplyToAll(sender, e);
            }
        }
        
        internal void RaiseOnFormatLoad(object sender, System.EventArgs e)
        {
            if ((this.FormatLoad != null))
            {
                this.FormatLoad(sender, e);
            }
        }
        
        internal void RaiseOnFormatSave(object sender, System.EventArgs e)
        {
            if ((this.FormatSave != null))
            {
                this.FormatSave(sender, e);
            }
        }

        internal void RaiseOnFormatSaveAsDefault(object sender, System.EventArgs e)
        {
            if ((this.FormatSaveAsDefault != null))
            {
                this.FormatSaveAsDefault(sender, e);
            }
        }
        
        internal void RaiseOnFormatResetDefault(object sender, System.EventArgs e)
        {
            if ((this.FormatResetDefault != null))
            {
                this.FormatResetDefault(sender, e);
            }
        }
        
        internal void RaiseOnFormatLoadDefault(object sender, System.EventArgs e)
        {
            if ((this.FormatLoadDefault != null))
            {
                this.FormatLoadDefault(sender, e);
            }
        }
        
        /// <summary>
        /// StartDrop and EndDrop are separate events from DropEvent; nothing here orders them or
        /// pairs one with the other.
        /// </summary>
        internal void RaiseOnStartDrop(object sender, System.EventArgs e)
        {
            if ((this.StartDrop != null))
            {
                this.StartDrop(sender, e);
            }
        }
        
        internal void RaiseOnEndDrop(object sender, System.EventArgs e)
        {
            if ((this.EndDrop != null))
            {
                this.EndDrop(sender, e);
            }
        }
        
        /// <summary>
        /// Passes the control's event-argument object on by reference, so every handler sees the
        /// same instance.
        /// </summary>
        internal void RaiseOnTimeIndexChanged(object sender, _DAnimEvents_TimeIndexChangedEvent e)
        {
            if ((this.TimeIndexChanged != null))
            {
                this.TimeIndexChanged(sender, e);
            }
        }
    }
}
