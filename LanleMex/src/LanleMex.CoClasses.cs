namespace LanleMex
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interfaces: each names its class's default interface (same Guid) and the class that
    /// creates it.
    /// </summary>
    [ComImport]
    [Guid("30C42563-6F5C-4A51-ABBE-AD78A2646D97")]
    [CoClass(typeof(WaterfallClass))]
    public interface Waterfall : IWaterfall
    {
    }

    [ComImport]
    [Guid("BC5C6CA8-6E75-4609-AAA8-C425BE63855C")]
    [CoClass(typeof(ViewClass))]
    public interface View : IView
    {
    }

    [ComImport]
    [Guid("64ADDD5B-B78C-4D2B-80C9-BAF87748B0C9")]
    [CoClass(typeof(AxisClass))]
    public interface Axis : IAxis
    {
    }

    [ComImport]
    [Guid("890663A6-BE7F-4A3D-9777-AE899BABDD46")]
    [CoClass(typeof(CursorClass))]
    public interface Cursor : ICursorWaterfall
    {
    }
}
