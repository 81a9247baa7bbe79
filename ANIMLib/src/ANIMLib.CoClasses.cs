namespace ANIMLib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of AnimClass: its default interface (same Guid) and its event source.
    /// </summary>
    [ComImport]
    [Guid("C4733B56-D728-4AF4-AC8A-18674E18D7F2")]
    [CoClass(typeof(AnimClass))]
    public interface Anim : _DAnim, _DAnimEvents_Event
    {
    }

    /// <summary>
    /// Event source interface of Anim, served by _DAnimEvents_EventProvider through its add_/remove_
    /// methods. Nothing in the project subscribes through it, so it declares no events.
    /// </summary>
    [ComEventInterface(typeof(_DAnimEvents), typeof(_DAnimEvents_EventProvider))]
    [ComVisible(false)]
    public interface _DAnimEvents_Event
    {
    }
}
