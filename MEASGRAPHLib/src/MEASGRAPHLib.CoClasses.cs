namespace MEASGRAPHLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interfaces: each names its class's default interface (same Guid) and the class that
    /// creates it. MeasGraph adds the event source interface.
    /// </summary>
    [ComImport]
    [Guid("DD5BEFB7-1A1F-4FAE-BBFA-5858BF210BE8")]
    [CoClass(typeof(MeasGraphClass))]
    public interface MeasGraph : _DMeasGraph, _DMeasGraphEvents_Event
    {
    }

    [ComImport]
    [Guid("777FFB71-8C4B-4176-A08F-8F1113A6DAB6")]
    [CoClass(typeof(CHCursorCollectionClass))]
    public interface CHCursorCollection : IHCursorCollection
    {
    }

    [ComImport]
    [Guid("686CC5B5-E585-419D-A823-995B3222620F")]
    [CoClass(typeof(CollObjectsClass))]
    public interface CollObjects : ICollObjects
    {
    }

    [ComImport]
    [Guid("9C8270D5-BF01-4899-BBCA-63105B2CA9F3")]
    [CoClass(typeof(CursorClass))]
    public interface Cursor : ICursor
    {
    }

    [ComImport]
    [Guid("0EB3B315-2C80-48E9-8497-48F14FF8053A")]
    [CoClass(typeof(CursorCollectionClass))]
    public interface CursorCollection : ICursorCollection
    {
    }

    [ComImport]
    [Guid("B2E2C625-02ED-4709-912F-E80969F8570F")]
    [CoClass(typeof(LabelClass))]
    public interface Label : ILabel
    {
    }

    [ComImport]
    [Guid("39439E70-E195-48D1-8008-765F8196D344")]
    [CoClass(typeof(LegendCollectionClass))]
    public interface LegendCollection : ILegendCollection
    {
    }

    [ComImport]
    [Guid("1FA41F36-169A-49B6-9197-CA3731B1AFF1")]
    [CoClass(typeof(MarkerClass))]
    public interface Marker : IMarker
    {
    }

    [ComImport]
    [Guid("26FF8A21-9777-4089-87F4-54488F381306")]
    [CoClass(typeof(MarkerCollectionClass))]
    public interface MarkerCollection : IMarkerCollection
    {
    }

    [ComImport]
    [Guid("55E7A2E0-B8B3-4648-B668-A406554703EA")]
    [CoClass(typeof(StaticCollectionClass))]
    public interface StaticCollection : IStaticCollection
    {
    }

    /// <summary>
    /// Event source interface of MeasGraph, served by _DMeasGraphEvents_EventProvider through its
    /// add_/remove_ methods. Nothing in the project subscribes through it, so it declares no events.
    /// </summary>
    [ComEventInterface(typeof(_DMeasGraphEvents), typeof(_DMeasGraphEvents_EventProvider))]
    [ComVisible(false)]
    public interface _DMeasGraphEvents_Event
    {
    }
}
