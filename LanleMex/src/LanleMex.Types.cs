namespace LanleMex {
    using System.Runtime.InteropServices;

    /// <summary>
    /// Axis selector of IWaterfallCtrl.OptimizeAxis. No caller names a value, so none is declared.
    /// </summary>
    public enum wfAxes {
    }

    /// <summary>
    /// Window handle as the type library marshals it: a context flag and the handle value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct _RemotableHandle {
        public int fContext;
        public int u;
    }
}
