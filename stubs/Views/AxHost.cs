// Stand-in for System.Windows.Forms.AxHost, the ActiveX hosting layer, for the three view wrappers
// AxMEASGRAPHLib.AxMeasGraph, AxANIMLib.AxAnim and AxLanleMex.AxWaterfallCtrl. Under Mono the
// framework's AxHost is constructed but its CreateHandle throws, and the ActiveX views themselves
// cannot be had, so each wrapper namespace gets this plain Control under the name AxHost (the
// wrappers compile unchanged and take it). GetOcx hands the wrapper a managed view stand-in that
// implements the control's interop interface (CreateView, in the view's own file); the control
// paints that view's ToString(), which describes what the view was handed. The views raise no
// events.
// One source for the three wrapper assemblies: each csproj defines the constant naming its namespace.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#if VIEW_MEASGRAPH
namespace AxMEASGRAPHLib
#elif VIEW_ANIM
namespace AxANIMLib
#else
namespace AxLanleMex
#endif
{
    public partial class AxHost : Control, ISupportInitialize
    {
        private readonly object ocx;
        private AboutBoxDelegate aboutBoxDelegate;

        /// <summary>
        /// The view exists as soon as the wrapper does, so its members can be used before the
        /// window is shown. The views raise no events, so no sink is asked for (CreateSink and
        /// DetachSink are not called): AxMeasGraph's sink would build the framework's
        /// ConnectionPointCookie, whose finalizer throws under Mono.
        /// </summary>
        protected AxHost(string clsid)
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            ocx = CreateView();
            AttachInterfaces();
        }

        /// <summary>
        /// The designer's persisted ActiveX state; the stand-in keeps it and reads nothing from it.
        /// </summary>
        [Browsable(false)]
        public System.Windows.Forms.AxHost.State OcxState { get; set; }

        /// <summary>
        /// Virtual here, as in the framework's AxHost, so a wrapper can route it to the control.
        /// </summary>
        public new virtual bool Enabled
        {
            get { return base.Enabled; }
            set { base.Enabled = value; }
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected object GetOcx()
        {
            return ocx;
        }

        protected bool PropsValid()
        {
            return ocx != null;
        }

        protected virtual void AttachInterfaces() { }

        protected virtual void CreateSink() { }

        protected virtual void DetachSink() { }

        protected delegate void AboutBoxDelegate();

        protected void SetAboutBoxDelegate(AboutBoxDelegate d)
        {
            aboutBoxDelegate = d;
        }

        protected static Color GetColorFromOleColor(uint color)
        {
            return ColorTranslator.FromOle((int)color);
        }

        protected static uint GetOleColorFromColor(Color color)
        {
            return (uint)ColorTranslator.ToOle(color);
        }

        protected static object GetIFontFromFont(Font font)
        {
            return font == null ? null : new OleFont(font);
        }

        protected static Font GetFontFromIFont(object font)
        {
            return (font as OleFont)?.Font ?? DefaultFont;
        }

        private partial object CreateView();

        /// <summary>
        /// The OLE font handed to a view; the view's file adds the stdole interface its control
        /// declares.
        /// </summary>
        private sealed partial class OleFont
        {
            public OleFont(Font font)
            {
                Font = font;
            }

            public Font Font { get; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Rectangle bounds = ClientRectangle;
            bounds.Inflate(-4, -4);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(ocx), base.Font, bounds, base.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.Top | TextFormatFlags.WordBreak);
        }

        [AttributeUsage(AttributeTargets.Class, Inherited = false)]
        public sealed class ClsidAttribute : Attribute
        {
            public ClsidAttribute(string clsid)
            {
                Value = clsid;
            }

            public string Value { get; }
        }

        public enum ActiveXInvokeKind
        {
            MethodInvoke,
            PropertyGet,
            PropertySet
        }

        public class InvalidActiveXStateException : Exception
        {
            public InvalidActiveXStateException(string name, ActiveXInvokeKind kind)
                : base(name + " (" + kind + "): the ActiveX control is not created")
            {
            }
        }

        /// <summary>
        /// Named by the wrappers' CreateSink, which the stand-in does not call.
        /// </summary>
        public class ConnectionPointCookie
        {
            public ConnectionPointCookie(object source, object sink, Type eventInterface) { }

            public void Disconnect() { }
        }
    }
}
