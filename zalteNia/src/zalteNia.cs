/*
 * Declares the contracts through which managed components and COM clients exchange viewers,
 * measurement setup objects, shared-memory and database services, waterfall windows, automation
 * calls and update notifications. Most interfaces carry a fixed Guid, ComVisible(true) and
 * InterfaceIsIDispatch, so a COM caller binds to their members by name at run time and finds the
 * interface by that Guid. The channel, transducer and trigger collections share one shape: Add
 * with optional Key, Before and After, Count as a method, an enumerator, Item plus an indexer,
 * Remove, Clear and Reduce. Their item interfaces likewise pair Copy, Clone and Equals with a
 * Properties name list, Property lookup, Translate overloads and DatabaseId and
 * VirtualDatabaseName strings.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace zalteNia
{
    /// <summary>
    /// Holds a captured event as data, identified by both an integer key and a string key; sender
    /// and argument are typed as object, so a consumer must cast them back to whatever was stored.
    /// </summary>
    public interface IStoredEvent
    {
        int EventEnumKey { get; }

        string EventKey { get; }

        object Sender { get; }

        object EventArgument { get; }
    }

    [Guid("0979EC35-E78B-485C-A5F0-9C23D0A81AA3"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IVB6Persistency
    {
        bool ElementStart(string Element);
        bool AttributeAdd(string Name, string Value);
        /// <summary>
        /// ReadAttribute returns object rather than string, unlike AttributeAdd which takes string
        /// values, so a caller must check what came back before treating it as text.
        /// </summary>
        object ReadAttribute(string Element, string Name);
        bool Clear();
    }

    /// <summary>
    /// ComVisible(false) keeps this interface out of the COM type information even though it is
    /// public, so only managed code binds to AttachToPanel; the panel is addressed by an int id.
    /// </summary>
    [ComVisible(false)]
    public interface IViewerComponentInterface : IComponentInterface
    {
        bool AttachToPanel(int paneId);
    }

    /// <summary>
    /// Viewer contract seen by COM: a settable Name, a read-only ProgId, a window handle as int and
    /// an Object property that hands back an underlying object untyped.
    /// </summary>
    [Guid("53DA5653-A72B-4d57-96D9-4F6F402233A7"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetViewer
    {
        string Name { get; set; }
        string ProgId { get; }

        /// <summary>
        /// Events arrive as a ManagerEvent plus up to ten optional arguments passed by reference,
        /// so a handler can write a value back into any argument and the caller sees it after the
        /// call returns.
        /// </summary>
        void OnEvent(ManagerEvent managerEvent, [Optional] ref object pvarEvent1, [Optional] ref object pvarEvent2, [Optional] ref object pvarEvent3, [Optional] ref object pvarEvent4, [Optional] ref object pvarEvent5, [Optional] ref object pvarEvent6, [Optional] ref object pvarEvent7, [Optional] ref object pvarEvent8, [Optional] ref object pvarEvent9, [Optional] ref object pvarEvent10);

        int hWnd { get; }

        object Object { get; }
    }

    /// <summary>
    /// Explicit DispIds on Add and Count fix their dispatch ids, so late-bound callers keep
    /// resolving them even if the members are reordered.
    /// </summary>
    [Guid("328BC7BB-BAF1-4c6f-AFD5-6DA5F79F39E8"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetViewers
    {
        [DispId(1)]
        void Add(ref INetViewer Viewer, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);
        [DispId(2)]
        int Count();
        /// <summary>
        /// DispId(-4) is the COM enumerator id, which lets a VB or script For Each loop walk the
        /// collection through GetEnumerator; changing it breaks such loops.
        /// </summary>
        [DispId(-4)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// DispId(0) makes this indexer the default member, so a COM caller can write Viewers(i)
        /// without naming it; the index is an int, unlike the object indexes of the setup
        /// collections.
        /// </summary>
        [DispId(0)]
        INetViewer this[int Index] { get; }
        void Clear();
    }

    /// <summary>
    /// Database wrapper for setup data: opening a file, bracketing work with BeginTransaction and
    /// Commit or Rollback, moving a setup to or from shared memory, loading a setup file for a
    /// project id, and closing or releasing. Apart from the export, InvokeMember and IsOpen, each
    /// operation reports its outcome as a bool.
    /// </summary>
    [Guid("DAE6A386-27F2-4b23-A740-191ED2CE6C6F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IUnManagedSetupSqLiteWrapper
    {
        bool IsOpen { get; }
        bool Open(string databaseFilename);

        bool BeginTransaction();

        /// <summary>
        /// ExportToSharedMemory returns a string where its neighbours return bool, so its outcome
        /// is not a success flag.
        /// </summary>
        string ExportToSharedMemory(string databaseFilename, string setupId);
        bool UpdateFromSharedMemory(string strProjectDatabase, string sharedMemoryName, string projectId, string setupId);

        bool LoadSetupFileToDatabase(string setupFilename, string strProjId);

        bool Commit();

        bool Rollback();

        bool Close();
        bool CloseSetupSharedMemory();

        bool Release();
        /// <summary>
        /// InvokeMember has the parameter list of Type.InvokeMember minus its target argument, so
        /// the member to call is named by string at run time.
        /// </summary>
        object InvokeMember(string name, BindingFlags invokeAttr, Binder binder, object[] args);

    }

    /// <summary>
    /// Shared-memory server contract: Create takes a name, data size and time-out,
    /// WriteViaSharedMemory takes a name, size and header string, and MaxBuffers is settable; Pid
    /// is a long.
    /// </summary>
    [Guid("A99F9D41-A3AC-4fcd-8208-66187AF7E1E5"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISharedMemoryServer
    {
        bool IsAvailable { get; }

        int MaxBuffers { get; set; }

        void Clean();
        bool Create(string name, int dataSize, int timeOut);

        bool Close();


        bool WriteViaSharedMemory(string name, int dataSize, string header);

        long Pid { get; }

    }

    /// <summary>
    /// Two 32-bit fields, each marshaled explicitly as I4. A C# struct defaults to sequential
    /// layout, so field order here is the order unmanaged code reads; reordering or inserting
    /// fields changes the layout it sees.
    /// </summary>
    public struct stActiveChart
    {
        [MarshalAs(UnmanagedType.I4)]
        public int lVersionID;
        [MarshalAs(UnmanagedType.I4)]
        public int lCurrentChartWnd;
    }

    /// <summary>
    /// Closed-notification delegate with the usual sender plus EventArgs shape, so any
    /// EventHandler-style method fits it.
    /// </summary>
    public delegate void OnClosed(object sender, EventArgs args);

    /// <summary>
    /// Hosts waterfall windows for COM callers, each addressed by an int handle: CreateWindow
    /// returns a handle and RemoveWindow returns a bool, while per-window members read or set
    /// border style, size, state, start position, DPI and visibility. Control hands back the hosted
    /// object typed as object.
    /// </summary>
    [Guid("4D32B1B6-9435-4f9a-889D-B7829275F80F"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IWaterfallHoster
    {
        int GetWindowBorderStyle(int waterfallHandle);
        void SetWindowBorderStyle(int waterfallHandle, int style);
        int WindowWidth(int waterfallHandle);
        int WindowHeight(int waterfallHandle);
        int WindowState(int waterfallHandle);
        int StartUpPosition(int waterfallHandle);
        /// <summary>
        /// Parameter names matter here as elsewhere on IDispatch interfaces, since late-bound
        /// callers may pass arguments by name.
        /// </summary>
        void ResizeForm(int waterfallHandle, int ancho, int alto);
        void AppliedDPI(int waterfallHandle, int dpi);
        bool IsFormOpen(int waterfallHandle);
        void CloseForm(int waterfallHandle);
        bool GetVisible(int waterfallHandle);
        void SetVisible(int waterfallHandle, bool visible);

        /// <summary>
        /// HandleCount together with Handle(index) lets a caller walk the current handles by
        /// position without a collection object.
        /// </summary>
        int HandleCount { get; }
        int Handle(int index);

        int ProcessId { get; }

        int CreateWindow();

        bool RemoveWindow(int waterfallHandle);

        object Control(int waterfallHandle);
    }

    /// <summary>
    /// Managed-only extension of the viewer contract adding online mode, format loading and
    /// applying, 3D initialisation by control type, and redrawing from a measurement collection; it
    /// inherits AttachToPanel.
    /// </summary>
    [ComVisible(false)]
    public interface IWaterfallComponentInterface : IViewerComponentInterface, IComponentInterface
    {
        bool OnlineMode { get; set; }
        /// <summary>
        /// strFileName is optional, so callers may pass only the control type.
        /// </summary>
        bool LoadFormat(eControlType controlType, string strFileName = "");
        bool RedrawMeasurements(INetSqLiteCollection cMeasurements);

        bool Init3D(eControlType controlType);

        void ApplyFormat(INetStorage netStorage);
    }

    /// <summary>
    /// Tacho channel settings: usage, mode, channel number, pulses, level, unit, a master flag,
    /// trigger mode and hysteresis.
    /// </summary>
    [Guid("211e7ee0-baf0-491a-9c94-82e7031298fd"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTachoChannel : INetBusinessObjectBase
    {
        bool Copy(INetTachoChannel Input);
        INetTachoChannel Clone();
        /// <summary>
        /// This Equals takes the interface type; comparing against any other object goes through
        /// object.Equals instead.
        /// </summary>
        bool Equals(INetTachoChannel other);

        string[] Properties { get; }

        INetProperty Property(object Index);

        string Name { get; set; }

        netChannelUsage Usage { get; set; }

        netChannelMode Mode { get; set; }

        int Channel { get; set; }

        float Pulses { get; set; }

        float Level { get; set; }

        string Unit { get; set; }

        bool Master { get; set; }

        string DatabaseId { get; set; }

        string VirtualDatabaseName { get; set; }

        /// <summary>
        /// The two Translate overloads go opposite ways: one turns a long into a string, the other
        /// a string into an int, each with a Type naming the property type involved.
        /// </summary>
        string Translate(long t, Type PropType);

        int Translate(string t, Type PropType);

        TriggerMode TriggerMode { get; set; }

        float Hysteresis { get; set; }
    }

    /// <summary>
    /// Collection of tacho channels; Item and Remove take the index as object by reference, and the
    /// indexer takes it as object too.
    /// </summary>
    [Guid("34fbe9cc-03fc-4e49-a270-adfae64d6f5f"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTachoChannels
    {
        /// <summary>
        /// Add takes the item as object by reference, not as INetTachoChannel, so whether it is the
        /// right type is checked at run time, not compile time.
        /// </summary>
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        int Count();

        IEnumerator GetEnumerator();

        INetTachoChannel Item(ref object Index);

        /// <summary>
        /// IndexerName("_Default") names the indexer _Default in metadata; without it C# would call
        /// it Item and clash with the Item method above, which does not compile.
        /// </summary>
        [IndexerName("_Default")]
        INetTachoChannel this[object Index] { get; set; }

        void Remove(ref object Index);

        bool IsReadOnly { get; }

        bool Contains(INetTachoChannel BusinessObject);

        void CopyTo(INetTachoChannel[] BusinessObject, int index);

        void Clear();

        bool RaiseListChangedEvent { get; set; }

        void Reduce(int count);


        /// <summary>
        /// FindIndex searches by the same DatabaseId string each channel exposes and returns an int
        /// position.
        /// </summary>
        int FindIndex(string databaseId);
    }

    /// <summary>
    /// Transducer collection with the tacho channel collection's members except FindIndex.
    /// </summary>
    [Guid("7CB8B99E-10BC-419e-9B2D-5260AF59CB7E"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTransducers
    {
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        int Count();

        IEnumerator GetEnumerator();

        INetTransducer Item(ref object Index);

        /// <summary>
        /// Named _Default for the same reason as the other collections: the Item method already
        /// takes the name Item.
        /// </summary>
        [IndexerName("_Default")]
        INetTransducer this[object Index] { get; set; }

        void Remove(ref object Index);

        bool IsReadOnly { get; }

        bool Contains(INetTransducer BusinessObject);

        void CopyTo(INetTransducer[] BusinessObject, int index);

        void Clear();

        bool RaiseListChangedEvent { get; set; }

        void Reduce(int count);
    }

    /// <summary>
    /// Transducer record: serial number, model, input mode, sensitivity and unit, plus calibration
    /// and master calibration details held as dates, floats and comments.
    /// </summary>
    [Guid("DE5ABE49-3A16-4164-AD74-145B443F3222"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTransducer : INetBusinessObjectBase
    {
        bool Copy(INetTransducer input);

        INetTransducer Clone();

        bool Equals(INetTransducer other);

        string[] Properties { get; }

        INetProperty Property(object index);

        string SerialNumber { get; set; }

        string Model { get; set; }

        InputMode InputMode { get; set; }

        float Sensitivity { get; set; }

        string Unit { get; set; }

        string CalibrationType { get; set; }

        DateTime CalibrationDate { get; set; }

        DateTime CalibrationDue { get; set; }

        string Comment { get; set; }

        float CalibrationValue { get; set; }

        float CalibrationBlocksize { get; set; }

        float CalibrationSampleFrequency { get; set; }

        DateTime MasterCalDate { get; set; }

        DateTime MasterCalDue { get; set; }

        float MasterCalSensitivity { get; set; }

        string MasterCalComment { get; set; }

        string CalibrationComment { get; set; }

        string DatabaseId { get; set; }

        string VirtualDatabaseName { get; set; }

        string Translate(long t, Type propType);

        int Translate(string t, Type propType);
    }

    /// <summary>
    /// Trigger collection; beyond the shared shape it can look up a trigger by channel number and
    /// add a default trigger when one is missing.
    /// </summary>
    [Guid("47c9c9c5-650d-459b-809c-fd03b16a3e4d"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTriggers
    {
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        int Count();

        IEnumerator GetEnumerator();

        INetTrigger Item(ref object Index);

        [IndexerName("_Default")]
        INetTrigger this[object Index] { get; set; }

        void Remove(ref object Index);

        bool IsReadOnly { get; }

        bool Contains(INetTrigger BusinessObject);

        void CopyTo(INetTrigger[] BusinessObject, int index);

        void Clear();

        bool RaiseListChangedEvent { get; set; }

        void Reduce(int count);


        int FindIndex(string databaseId);


        /// <summary>
        /// FirstOrDefault here is an interface method taking a channel number, not LINQ's extension
        /// method.
        /// </summary>
        INetTrigger FirstOrDefault(int channel);

        void AddDefaultTriggerIfMissing();
    }

    /// <summary>
    /// Trigger settings: mode, channel, level, pretrigger, hysteresis and unit; unlike the tacho
    /// channel and transducer it adds IsTranslate, which takes a member name as a string.
    /// </summary>
    [Guid("0cac8fa2-b224-4a87-b5e2-54580e9cabdc"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTrigger : INetBusinessObjectBase
    {
        string[] Properties { get; }

        INetProperty Property(object index);

        bool IsTranslate(string strMember);
        string Translate(long t, Type propType);
        int Translate(string t, Type propType);

        bool Copy(INetTrigger input);

        INetTrigger Clone();

        bool Equals(INetTrigger other);

        TriggerMode Mode { get; set; }

        int Channel { get; set; }

        float Level { get; set; }

        float Pretrigger { get; set; }

        float Hysteresis { get; set; }

        string Unit { get; set; }

        string DatabaseId { get; set; }

        string VirtualDatabaseName { get; set; }
    }

    /// <summary>
    /// Triggering status with settable counters and frequency; ToXML returns it as a string.
    /// </summary>
    [Guid("F88D0B67-4EFE-4f5e-9EE4-4EC04B9D856E"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTriggeringInfo
    {
        eTriggeringStatus Status { get; set; }

        int PreTriggerCounter { get; set; }

        int TriggerCounter { get; set; }

        float Frequency { get; set; }

        string ToXML();
    }

    /// <summary>
    /// Temperature channel: range, thermocouple type, CJC source and value, RTD type,
    /// configuration, Iex source and value, and calibration date, comment and type.
    /// </summary>
    [Guid("BE6198F1-8457-40cd-B8B8-E00784AE19D9"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTempChannel : INetBusinessObjectBase
    {
        string[] Properties { get; }

        INetProperty Property(object Index);

        bool IsTranslate(string strMember);
        string Translate(long t, Type PropType);
        int Translate(string t, Type PropType);

        bool Copy(INetTempChannel Input);

        INetTempChannel Clone();

        bool Equals(INetTempChannel other);

        float MinRange { get; set; }

        float MaxRange { get; set; }

        netThermoCoupleType ThermoCoupleType { get; set; }

        netCJCSource CJCSource { get; set; }

        float CJCValue { get; set; }

        netRTDType RTDType { get; set; }

        float Ro { get; set; }

        netTempConfiguration Configuration { get; set; }

        netIexSource IexSource { get; set; }

        float IexValue { get; set; }

        float A { get; set; }

        float B { get; set; }

        float C { get; set; }

        DateTime CalibrationDate { get; set; }

        string Comment { get; set; }

        string CalibrationType { get; set; }

        string DatabaseId { get; set; }

        string VirtualDatabaseName { get; set; }
    }

    /// <summary>
    /// Unlike the tacho, trigger and strain collections this one has neither RaiseListChangedEvent
    /// nor FindIndex, so callers cannot look up an item by database id here.
    /// </summary>
    [Guid("CAD4F1F9-F8B0-4fa6-97E5-F59EE3E30130"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTempChannels
    {
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        int Count();

        IEnumerator GetEnumerator();

        INetTempChannel Item(ref object Index);

        [IndexerName("_Default")]
        INetTempChannel this[object Index] { get; set; }

        void Remove(ref object Index);

        bool IsReadOnly { get; }

        bool Contains(INetTempChannel BusinessObject);

        void CopyTo(INetTempChannel[] BusinessObject, int index);

        void Clear();

        void Reduce(int count);
    }

    /// <summary>
    /// Strain channel: bridge config, Vex source and value, gage factor, resistances, Poisson
    /// ratio, gain, low-pass filter, offset, calibration details, and SenseLines as a long.
    /// </summary>
    [Guid("1A67F46E-5F29-4f35-BE40-D1308233538C"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetStrainChannel : INetBusinessObjectBase
    {
        string[] Properties { get; }

        INetProperty Property(object Index);

        bool IsTranslate(string strMember);
        string Translate(long t, Type PropType);
        int Translate(string t, Type PropType);

        bool Copy(INetStrainChannel Input);

        INetStrainChannel Clone();

        bool Equals(INetStrainChannel other);

        float MinRange { get; set; }

        float MaxRange { get; set; }

        netStrainGageBridgeType Config { get; set; }

        netStrainVexSourceType VexSource { get; set; }

        float VexValue { get; set; }

        float GageFactor { get; set; }

        float InitBridgeVoltage { get; set; }

        float GageResistance { get; set; }

        float PoissonRatio { get; set; }

        float LeadWireResistance { get; set; }

        float Gain { get; set; }

        float LowPassFilter { get; set; }

        float Offset { get; set; }

        string CalibrationType { get; set; }

        string Comment { get; set; }

        DateTime CalibrationDate { get; set; }

        string DatabaseId { get; set; }

        string VirtualDatabaseName { get; set; }

        long SenseLines { get; set; }
    }

    /// <summary>
    /// Strain collection has FindIndex but no RaiseListChangedEvent.
    /// </summary>
    [Guid("375243B3-6CAB-4995-AA2C-C3FA532E9BB0"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetStrainChannels
    {
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        int Count();

        IEnumerator GetEnumerator();

        INetStrainChannel Item(ref object Index);

        [IndexerName("_Default")]
        INetStrainChannel this[object Index] { get; set; }

        void Remove(ref object Index);

        bool IsReadOnly { get; }

        bool Contains(INetStrainChannel BusinessObject);

        void CopyTo(INetStrainChannel[] BusinessObject, int index);

        void Clear();

        void Reduce(int count);

        int FindIndex(string databaseId);
    }

    /// <summary>
    /// Throughput status with a double recording time; ToXML returns it as a string, as for the
    /// triggering info.
    /// </summary>
    [Guid("4C4AB6C2-BB01-4278-9449-00BE5939225E"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetThroughputInfo
    {
        eThroughputStatus Status { get; set; }

        double RecordingTime { get; set; }

        string ToXML();
    }

    /// <summary>
    /// Time filter: filter type, start and stop frequency, order as a long and ripple.
    /// </summary>
    [Guid("eb15c36e-e27d-4b30-b12c-f7091247b18e"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetTimeFilter : INetBusinessObjectBase
    {
        string[] Properties { get; }

        INetProperty Property(object Index);

        bool IsTranslate(string strMember);
        string Translate(long t, Type PropType);
        int Translate(string t, Type PropType);

        bool Copy(INetTimeFilter Input);

        INetTimeFilter Clone();

        bool Equals(INetTimeFilter other);

        TimeFilter Type { get; set; }

        float StartFrequency { get; set; }

        float StopFrequency { get; set; }

        string DatabaseId { get; set; }

        string VirtualDatabaseName { get; set; }

        long Order { get; set; }

        float Ripple { get; set; }
    }

    /// <summary>
    /// Throughput settings: file name with an auto-increment flag, length as double, activation,
    /// period and interval as ints, a sequencing flag, location and a Fake flag.
    /// </summary>
    [Guid("60854E8F-AB7E-4f93-9CEC-60E404602C8E"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetThroughput : INetBusinessObjectBase
    {
        string[] Properties { get; }

        INetProperty Property(object Index);

        bool IsTranslate(string strMember);
        string Translate(long t, Type PropType);
        int Translate(string t, Type PropType);

        bool Copy(INetThroughput Input);

        INetThroughput Clone();

        bool Equals(INetThroughput other);

        string Filename { get; set; }

        bool AutoIncrement { get; set; }

        double Length { get; set; }

        bool Activated { get; set; }

        int Period { get; set; }

        int Interval { get; set; }

        bool SequencingActivated { get; set; }

        netLocation Location { get; set; }

        bool Fake { get; set; }

        string DatabaseId { get; set; }

        string VirtualDatabaseName { get; set; }
    }

    public delegate void RefreshMostRecentFilesDelegate(netMenuItemType menuItemType);

    /// <summary>
    /// Page created and closed handlers take the source plus a typed args interface rather than
    /// EventArgs.
    /// </summary>
    public delegate void NetPageViewerPageCreatedEvent(object source, INetPageViewerPageCreatedEventsArgs args);

    public delegate void NetPageViewerPageClosedEvent(object source, INetPageViewerPageClosedEventsArgs args);

    /// <summary>
    /// ComVisible without InterfaceType gives the COM default, a dual interface, so callers can
    /// bind either through the vtable or by name.
    /// </summary>
    [Guid("5f69ea16-c219-441c-9e7e-94b322cb28a5"), ComVisible(true)]
    public interface INodeControlStatusChange
    {
        void HandleNodeControlStatusChange(object sender, IIntegerEventArgs args);
    }

    [Guid("2814be98-b44a-4b5f-be5e-51b2b1220421"), ComVisible(true)]
    public interface IRpmChanged
    {
        void CurrentRpmsChanged(object sender, IFloatEventArgs e);
    }

    /// <summary>
    /// XML reader surface for COM callers using XmlReader member names; it extends IDisposable, so
    /// holders should dispose it, for example with using, when done.
    /// </summary>
    [Guid("D3C89232-8654-4F1E-AB21-F5EBC1468208"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOleXmlReader : IDisposable
    {
        string GetAttribute(string name);

        XmlNodeType NodeType { get; }

        void ReadStartElement();

        void ReadStartElement(string name);

        bool IsEmptyElement { get; }

        string Name { get; }

        void ReadEndElement();
    }

    /// <summary>
    /// Read-only flags describing which hardware kinds are reachable and whether simulation mode is
    /// on.
    /// </summary>
    [Guid("9ef2b209-9329-4def-8390-a5ac9bd1a8f2"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IReachableHardwares
    {
        bool IsDummy { get; }

        bool IsAudio { get; }

        bool IsNi { get; }

        bool IsSpectrumAcq { get; }

        bool IsVibPilot { get; }

        bool IsSimulationMode { get; }
    }

    [Guid("4a437acc-9a25-4418-9ed0-b9acf3bec335"), ComVisible(true)]
    public interface ISetupAutomation
    {
        /// <summary>
        /// LockForUpdate hands back an IDisposable, so callers scope it with using and dispose it
        /// after their changes.
        /// </summary>
        IDisposable LockForUpdate();

        IParametersAutomation Parameters { get; }

        bool SetSineSource(int sourceChannel, float frequency, float amplitude);
        float GetSineFrequency(int sourceChannel);
        bool SetScopeModeEnabled(bool scopemodeEnabled);
        /// <summary>
        /// SetSampling sets rate, blocksize and block count in one call, while SetSampleRate
        /// changes only the rate; the getters read rate and blocksize back.
        /// </summary>
        bool SetSampling(float sampleFreq, int blocksize, int numBlocks);

        bool SetSampleRate(float sampleFreq);

        float GetSampleRate();

        int GetBlocksize();

        /// <summary>
        /// setupId is optional on SetChannels and SetResponseChannels.
        /// </summary>
        bool SetChannels(int maxChannelCount, string setupId = "");

        int GetChannels();

        bool SetResponseChannels(int nrOfResponseChannels, string setupId = "");

        bool SetChannelSensitivity(int channelNumber, float sensitivty);
        /// <summary>
        /// ConfigureChannel takes usage as a plain int rather than the netChannelUsage enum used by
        /// INetTachoChannel.Usage, so callers supply the numeric value.
        /// </summary>
        bool ConfigureChannel(int channelNumber,
                              int usage,
                              string channeName,
                              float sensitivity,
                              string calibrationType,
                              string unit);
    }

    [Guid("e5bf7696-1983-48cf-8ba8-40e73a2d0a98"), ComVisible(true)]
    public interface IParametersAutomation
    {
        void Clear();

        /// <summary>
        /// Add takes a whole List of name/value parameters in one call.
        /// </summary>
        void Add(List<IParameterAutomation> parameters);
    }

    [Guid("76f1a5d2-5526-47cf-be2b-e098bb83992d"), ComVisible(true)]
    public interface IParameterAutomation
    {
        string Name { get; set; }

        string Value { get; set; }
    }

    /// <summary>
    /// Every property is get-only; SetCurrentWarningLevel is the only member through which a
    /// handler can change anything, and only the warning level.
    /// </summary>
    public interface IUpdateEventArgs
    {
        Control Control { get; }
        int UpdatePoint { get; }
        bool Cancel { get; }
        CallLevel CallLevel { get; }
        bool Flag { get; } 

        WarningLevel WarningLevel { get; }

        string WarningMessage { get; }

        bool ReplaceWaringMessage { get; }

        void SetCurrentWarningLevel(WarningLevel _warningLevel);
    }

    /// <summary>
    /// Properties are read-only, so Init is the only way through this interface to set them; it
    /// takes the start and stop points and defaults to no control, noDelay true and runUpdate true.
    /// </summary>
    public interface IUpdateControlItem
    {
        int UStart { get; }
        int UStop { get; }
        Control Control { get; }
        bool NoDelay { get; }
        bool RunUpdate { get; }
        bool Flag { get; }
        void Init(int uStart, int uStop, Control control = null, bool noDelay = true, bool runUpdate = true);
    }

    /// <summary>
    /// All properties are settable, so any handler holding these args can overwrite level, message,
    /// update point or exception details.
    /// </summary>
    public interface IWarningEventArgs
    {
        WarningLevel WarningLevel { get; set; }
        int UpdatePoint { get; set; }
        string WarningMessage { get; set; }
        bool ReplaceWaringMessage { get; set; }
        Exception Exception { get; set; }
        Type ExceptionType { get; set; }
    }
}
