// Stand-in for the animation ActiveX control (ANIMLib, class AnimClass) behind AxANIMLib.AxAnim.
// The 3D renderer cannot be had here; this view shows what it is handed: the geometry's name and
// its node and component counts, and the names and frequencies of the two modes, read by name
// from the objects given (sylaZo's GeometryWrapper and ModeWrapper in the viewer). The other
// members of _DAnim keep or return plain values.
using System;
using System.Collections;
using System.Windows.Forms;
using ANIMLib;

namespace AxANIMLib
{
    public partial class AxHost
    {
        /// <summary>
        /// The framework's AxHost creates the registered ActiveX object named by the CLSID its
        /// constructor is given. Here the object that GetOcx hands out is this managed view, built
        /// from the host control alone, and the clsid argument is never used.
        /// </summary>
        private partial object CreateView()
        {
            return new AnimView(this);
        }
    }

    internal sealed class AnimView : _DAnim
    {
        private readonly Control host;
        private bool redraw = true;

        public AnimView(Control host)
        {
            this.host = host;
        }

        public object Geometry { get; set; }
        public object Mode { get; set; }
        public object Mode2 { get; set; }
        public bool Visible { get; set; } = true;

        public bool ReDraw
        {
            get { return redraw; }
            set
            {
                redraw = value;
                if (value) host.Invalidate();
            }
        }

        public void UpdateGeometry(object newValue)
        {
            Geometry = newValue;
            if (redraw) host.Invalidate();
        }

        public void RefreshGeometry()
        {
            host.Invalidate();
        }

        public void Refresh()
        {
            host.Invalidate();
        }

        /// <summary>
        /// A public property of the object handed in, or null where it has none.
        /// </summary>
        private static object Read(object source, string name)
        {
            try
            {
                return source?.GetType().GetProperty(name)?.GetValue(source, null);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string DescribeGeometry(object geometry)
        {
            if (geometry == null) return "no geometry";
            int components = 0, nodes = 0;
            if (Read(geometry, "Components") is IEnumerable list)
            {
                foreach (object component in list)
                {
                    components++;
                    if (Read(component, "Nodes") is ICollection componentNodes) nodes += componentNodes.Count;
                }
            }
            return "Geometry " + (Read(geometry, "Name") ?? geometry) + ": " + nodes + " nodes in " + components + " components";
        }

        private static string DescribeMode(string label, object mode)
        {
            if (mode == null) return label + ": none";
            return label + ": " + (Read(mode, "Name") ?? mode) + ", " + Read(mode, "Frequency") + " Hz";
        }

        public override string ToString()
        {
            return "Animation" + Environment.NewLine + DescribeGeometry(Geometry) + Environment.NewLine
                + DescribeMode("Mode", Mode) + Environment.NewLine + DescribeMode("Mode 2", Mode2);
        }

        public string Caption { get; set; }
        public bool ComputeFPS { get; set; }
        public int Height { get; set; }
        public bool IsRunning { get; set; }
        public int Left { get; set; }
        public object Measurements { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int hWnd { get; set; }
        public bool Drop { get; set; }
        public bool Border { get; set; }
        public short Style { get; set; }
        public bool Axis { get; set; }
        public bool Solid { get; set; }
        public bool Slave { get; set; }
        public bool Trace { get; set; }
        public bool Undeformed { get; set; }
        public bool AutoScale { get; set; }
        public bool Centered { get; set; }
        public bool ShowNodes { get; set; }
        public short Amplitude { get; set; }
        public short Frames { get; set; }
        public short AutoRotate { get; set; }
        public bool AlwaysAnimate { get; set; }
        public short Distance { get; set; }
        public short Azimuth { get; set; }
        public short Declination { get; set; }
        public short Horizontal { get; set; }
        public short Vertical { get; set; }
        public string Legend { get; set; }
        public bool ShowLines { get; set; }
        public short Picking { get; set; }
        public short PrintFrame { get; set; }
        public bool UsePrintFrame { get; set; }
        public short PointAndClick { get; set; }
        public bool ShowRotation { get; set; }
        public bool SaveData { get; set; }
        public int TimePosition { get; set; }
        public int TimeStart { get; set; }
        public int TimeLength { get; set; }
        public int TimeStep { get; set; }
        public bool RunMode { get; set; }
        public bool IntensityLegend { get; set; }
        public bool IntensityMode { get; set; }
        public float IntensityMin { get; set; }
        public float IntensityMax { get; set; }
        public bool AnimationLines { get; set; }
        public short Twist { get; set; }
        public bool CopyDataEnabled { get; set; }
        public bool IntensityAnimated { get; set; }
        public bool IntensityMoving { get; set; }
        public short TimeMode { get; set; }
        public int Behavior { get; set; }
        public bool SlaveUnmeasuredOnly { get; set; }

        public void Hide() { }
        public bool Start() { return false; }
        public bool Stop() { return false; }
        public void Show() { }
        public bool Pause() { return false; }
        public bool StepForward() { return false; }
        public bool StepBackward() { return false; }
        public void PrintFrames(short NumFrames) { }
        public void Copy() { }
        public void CopyBitmapFile() { }
        public void CopyJpgFile() { }
        public void SetNodeHighlighted(string componentName, string nodeName, bool status) { }
        public void AboutBox() { }
    }
}
