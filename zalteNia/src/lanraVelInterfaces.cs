/*
 * Defines the contracts shared by the host application, its add-ins and viewers, and the
 * acquisition layer, most of them exported to COM under fixed GUIDs so unmanaged and late-bound
 * clients can reach them. Acquisition is split into layers: INetAcquisitionFunctions exposes an
 * INetAcquisitionWrapper and the current INetSetup, while INetAcquisitionAutomation exposes
 * hardware information, start, record, finish and measurement lookup. Business objects derive from
 * INetBusinessObjectBase, and several kinds have a companion collection interface with the same
 * Add, Item, indexer, Remove and Clear shape. INetHardwareInfo gathers the frontend, channel and
 * transducer collections, while call order and shared state are left to the implementing classes.
 */
namespace zalteNia
{
    using System;
    using System.Runtime.InteropServices;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
    using XtremeCommandBars;
    using XtremeDockingPane;
    using System.Collections.Generic;
    using ELSAVIO.Common.Enums;
    using ELSAVIO.Common.Hardware;
    using System.Xml;

    #region "Supporting Interfaces"
    /// <summary>
    /// No InterfaceType is given, so COM exports this as a dual interface, reachable through both
    /// the vtable and IDispatch. The explicit Guid keeps its interface ID fixed across builds.
    /// </summary>
    [ComVisible(true),
    Guid("5cabdc90-a36e-4eae-a365-dcc1aedf8fb5")]
    public interface IFloatEventArgs
    {
        /// <summary>
        /// The setter lets the whole list be replaced. List&lt;float&gt; is a reference type, so
        /// any handler that reads the list can also change its contents in place.
        /// </summary>
        List<float> FloatValues { get; set; }
    }

    [ComVisible(true),
    Guid("3c818ee4-1f2d-4ac3-9b08-4630b7b9c8e7")]
    public interface IIntegerEventArgs
    {
        int Status { get; set; }
    }
    #endregion

    #region "IFormRpm"
    /// <summary>
    /// This is an IDispatch-only COM interface, so late-bound clients find members by name at run
    /// time. Renaming a member breaks those callers, while reordering members does not.
    /// </summary>
    [ComVisible(true),
    Guid("C96D5DFC-D52B-4027-A72A-B0535263E4E8"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFormRpm
    {
        /// <summary>
        /// InvokeRequired, Invoke, Close, IsHandleCreated, Handle and Visible have the same
        /// signatures as the Windows Forms Control and Form members. A Form subclass therefore
        /// satisfies them with its inherited public members and needs no extra code.
        /// </summary>
        bool InvokeRequired { get; }

        /// <summary>
        /// A caller on a thread other than the window's checks InvokeRequired and then goes through
        /// Invoke. When this is backed by Control.Invoke, the call blocks until the delegate has
        /// run on the window's thread and then returns the delegate's result.
        /// </summary>
        object Invoke(Delegate method, params object[] args);

        void Close();

        bool IsHandleCreated { get; }

        IntPtr Handle { get; }

        bool Visible { get; set; }

        /// <summary>
        /// The Pane parameter comes from the XtremeDockingPane library imported above, so every
        /// implementer of this interface depends on that docking framework.
        /// </summary>
        void Initialize(INetSetup setup, Pane pnRpmWnd);

        bool IsStatusBarItem { get; set; }

        RpmStyle Mode { get; set; }

        /// <summary>
        /// This overloads Control.Update(), which takes no arguments, rather than replacing it, so
        /// a Form that implements the interface keeps both methods. Current values and channel
        /// names arrive as two separate lists, and the target, the previous target and the setup
        /// are passed alongside them.
        /// </summary>
        void Update(
                        List<float> rpmCurrents,
                        List<string> CurrentChanneal,
                        float RPMTarget,
                        float RPMPreviousTarget,
                        INetSetup Setup);

        bool DoOnFloatingAction(IntPtr WndHandle);

        bool DoOnDockedAction(IntPtr WndHandle);
        ViewerMode Orientation { get; set; }
    }

    #endregion

    #region "INetApplicationHoster"

    /// <summary>
    /// No InterfaceType is set, so this is exported as a dual COM interface. Each factory method
    /// takes an INetManager and returns an interface rather than a concrete class.
    /// </summary>
    [ComVisible(true), Guid("2dfcd0a0-192c-4345-95e2-912f0cad0732")]
    public interface INetApplicationHoster
    {
        int Pid { get; }
        /// <summary>
        /// The returned INetAddInExtendeded inherits INetAddInInterface, whose OnLoad takes the
        /// same kind of INetManager that is passed here together with the skipOnLoad flag.
        /// </summary>
        INetAddInExtendeded CreateAddinInstance(string filename, string className, INetManager manager, bool skipOnLoad);
        /// <summary>
        /// CreateComponentInstance and CreateTabbedComponentInstance share the ProgID, name, file,
        /// class and manager arguments. Only the first of the two also takes a visible flag.
        /// </summary>
        IComponentInterface CreateComponentInstance(string componentProgId, string componentName, string filename, string className, INetManager manager, bool visible);
        IComponentInterface CreateTabbedComponentInstance(string componentProgId, string componentName, string filename, string className, INetManager manager);

    }
    #endregion

    #region "IGPSViewerComponentInterface"

    /// <summary>
    /// Used to provide specific GPS viewer addin functionality
    /// </summary>
    [ComVisible(false)]
    public interface IGPSViewerComponentInterface: IViewerComponentInterface
    {
        /// <summary>
        /// This interface is hidden from COM, so only managed code can use it, even though it
        /// extends IViewerComponentInterface.
        /// </summary>
        bool OnlineMode { get; set; }
        /// <summary>
        /// The default value of an optional parameter is compiled into each calling assembly.
        /// Changing it here has no effect on callers until they are rebuilt.
        /// </summary>
        bool LoadFormat(eControlType controlType, string strFileName = "");
        bool InitGPS(eControlType controlType);
        bool RedrawGpsTrack(string databaseFilename, string trackId);
        bool ShowGpsTrack(INetSqLiteCollection channels, ChannelType channelType);

    }


    #endregion

    #region "IGlobalInterfaceTable"
    /// <summary>
    /// Provides support for accessing external interface pointers globally via the GIT
    /// </summary>
    [ComImport(), Guid("00000146-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IGlobalInterfaceTable
    {
        /// <summary>
        /// Member order must match the native IGlobalInterfaceTable vtable exactly, because
        /// InterfaceIsIUnknown binds by slot position and not by name. Under default signature
        /// handling, the native out cookie becomes this int return value, and a failing HRESULT is
        /// thrown as an exception.
        /// </summary>
        int RegisterInterfaceInGlobal([MarshalAs(UnmanagedType.IUnknown)] object pUnk, [In()] ref Guid riid);

        /// <summary>
        /// Revoking releases the table's hold on the registered interface. After that, the cookie
        /// can no longer be passed to GetInterfaceFromGlobal.
        /// </summary>
        void RevokeInterfaceFromGlobal(int dwCookie);

        /// <summary>
        /// This returns the interface registered under the cookie, usable from the calling
        /// apartment. riid is passed by reference because the native method takes a pointer to the
        /// interface ID.
        /// </summary>
        [return: MarshalAs(UnmanagedType.IUnknown)]
        object GetInterfaceFromGlobal(int dwCookie, [In()] ref Guid riid);
    }
    #endregion

    #region "IIndexer_T"
    /// <summary>
    /// Defines methods to support use of indexer methods by generic classes
    /// </summary>
    [ComVisible(false)]
    public interface IIndexer<TIndex, TValue>
    {
        /// <summary>
        /// Generic interfaces cannot be exported to COM, which is why this one is marked
        /// ComVisible(false).
        /// </summary>
        TValue this[TIndex index] { get; set; }
    }
    #endregion

    #region "INetAcquisition"

    /// <summary>
    /// Holds properties that can be set through the acquisition automation.
    /// </summary>
    /// <remarks>
    /// Certain properties needs to set or store data while they are not belonging to waveform, so they became part of the acquisition object rather than the waveform
    /// </remarks>
    [ComVisible(true),
   Guid("4A8036F5-ADFA-4084-BF0B-7EC79655FA69"),
   InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetAcquisition : INetBusinessObjectBase
    {
        /// <summary>
        /// Properties gives the list of names, and Property(object) fetches one INetProperty.
        /// Whether the object index is a name or a position is up to the implementer.
        /// </summary>
        string[] Properties { get; }

        INetProperty Property(object Index);

        bool IsTranslate(string strMember);

        /// <summary>
        /// By signature the two Translate overloads run in opposite directions: one takes a long
        /// and returns a string, the other takes a string and returns an int, and both take a Type
        /// argument. On a COM interface, overloads are exported under decorated names, so
        /// late-bound clients see them as separate members.
        /// </summary>
        string Translate(long t, Type PropType);

        int Translate(string t, Type PropType);

        /// <summary>
        /// Copy takes an existing instance and returns a bool, while Clone returns a new
        /// INetAcquisition.
        /// </summary>
        bool Copy(INetAcquisition Input);

        INetAcquisition Clone();

        /// <summary>
        /// Equals(INetAcquisition) overloads object.Equals rather than overriding it. It is chosen
        /// only when the argument's static type is INetAcquisition, so collections and dictionaries
        /// that call object.Equals never reach it.
        /// </summary>
        bool Equals(INetAcquisition other);

        /// <summary>
        /// Gets or sets the sample frequency. maximum frequency for ADCs when deciamtion is 1
        /// </summary>
        /// <value>The sample frequency.</value>
        float SampleFrequency { get; set; }

        float CenterFrequency { get; set; }

        TriggerMode TriggerMode { get; set; }

        int TriggerChannel { get; set; }

        float TriggerLevel { get; set; }

        float TriggerDelay { get; set; }

        float AutoRangePercent { get; set; }

        /// <summary>
        /// Blocksize, ComputationBlocksize and AcquisitionBlocksize are three independent int
        /// properties. Nothing in the interface ties their values together.
        /// </summary>
        int Blocksize { get; set; }

        ArmMode ArmMode { get; set; }

        bool GapFree { get; set; }

        int ComputationBlocksize { get; set; }

        bool DigitalAC { get; set; }

        int AcquisitionBlocksize { get; set; }

        DataFormat DataFormat { get; set; }

        /// <summary>
        /// DatabaseId and VirtualDatabaseName also appear on INetCanDevice, INetCanSignal,
        /// INetFrontend and INetGPSSetting, so those business objects share this pair of string
        /// properties.
        /// </summary>
        string DatabaseId { get; set; }

        string VirtualDatabaseName { get; set; }

    }
    #endregion

    #region "INetAcquisitionAutomation"

    /// <summary>
    /// Running and IsRunning are separate members, as are CurrentHardwareInfo and HardwareInfo. The
    /// interface does not state whether each pair returns the same value.
    /// </summary>
    [ComVisible(true),
    Guid("CFAC1508-7034-4EE0-AFC1-7E97BC3E07B4")]
    public interface INetAcquisitionAutomation
    {
        bool LoadHardwareInfo();

        INetHardwareInfo CurrentHardwareInfo { get; }

        INetManager Manager { get; set; }

        bool Running { get; }

        bool IsRunning { get; }

        bool Init();

        bool IsReady { get; }

        /// <summary>
        /// Both parameters are optional, and their defaults are compiled into callers. A null
        /// Requests is therefore a legal argument, and its effect is decided by the implementer.
        /// </summary>
        bool Start(INetRequests Requests =null, bool UpdateViewers=true);

        bool Finish();

        bool Record();

        /// <summary>
        /// Measurements can be reached three ways: by an INetRequest, all at once, or by a
        /// functionType string with response and reference ints. That last form uses the same three
        /// arguments that PostRequest takes.
        /// </summary>
        LibWorkspace.IMeasurement GetMeasurement(INetRequest Request);

        LibWorkspace.IMeasurements GetMeasurements();

        LibWorkspace.IMeasurement Measurement(string functionType, int response, int reference);

        bool UnlockSnapShot();

        bool LoadSetupFile(string setupFilename);

        string CreateBlankProjectDatabase(string strDatabaseSetupFilename);

        INetHardwareInfo HardwareInfo { get; }

        float UpdateSource(int channel, int action, float value);

        bool UpdateUI();

        bool PostRequest(string functionType, int response, int reference);

        bool IsSnapShotAvailable { get; }

        /// <summary>
        /// Digital channels are addressed with long, which is 64-bit in C#, while UpdateSource
        /// takes its channel as int.
        /// </summary>
        bool SetDigitalOutput(long digitalOutputChannel, bool digitalOutValue);

        bool GetDigitalOutput(long digitalOutputChannel);

        bool GetDigitalInput(long digitalInputChannel);

        bool CleanCurrentAcquiredDataSet();

        bool SetSineSourceFrequency(long channel, float frequency);

        float GetSineSourceFrequency(long channel);
    }
    #endregion

    #region "INetAcquisitionFunctions"
    [ComVisible(true),
    Guid("7EAB5C23-D871-4165-803E-3FD018E08D20"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetAcquisitionFunctions
    {
        bool CloseConnection();

        INetAcquisitionWrapper AcquisitionWrapper { get; }

        netAcqRunMode RunningStatus { get; }

        void Initialize(INetManager Manager, IComponentInterface Component);

        bool InitializeAcquisitionButtons();

        bool EnabledSaveButton(bool bEnabled);

        bool CloseProcesses(bool CloseApplication = false);

        /// <summary>
        /// Every argument is ref, so values flow in both directions, and C# callers must pass
        /// variables that are definitely assigned. INetAcquisitionWrapper.FrontendInfo has the same
        /// counts and resource string, but takes a float SampleFrequency where this method takes
        /// the INetSetup.
        /// </summary>
        bool LoadHardwareConfiguration(
            ref int iInputCount,
            ref int iOutputCount,
            ref int iTachoCount,
            ref int iModulesCount,
            ref string strResource,
            ref INetSetup netSetup,
            ref int batteriesCount,
            ref int digitalInputCount,
            ref int digitalOutputCount);

        bool InitAcquisition(bool bForceInit=false);

        bool StartAcquisition(INetRequests Requests = null, bool UpdateViewers = true);

        bool StopAcquisition();

        bool EnableRecordButton(bool bEnabled);

        /// <summary>
        /// bEnableRecord is bool? with a null default, so an implementation can tell an omitted
        /// argument apart from an explicit false.
        /// </summary>
        bool EnableStartButton(bool bEnableStart, bool? bEnableRecord = null);

        bool StartRecord();

        bool ThroughputPrepared { get; }

        bool Open2dComponent();

        bool MakeRequestedViewerFunctions();

        INetSetup CurrentSetup { get; set; }

        /// <summary>
        /// Loads measurements previously saved in temporary shared memory
        /// </summary>
        string RetrieveSavedMeasurements();
    }
    /// <summary>
    /// Interface that will be implemented using the new DispatchWrapper interface and event implementation methods.
    /// Any 4 byte data types can be sent back and forth, but still will be limited to a number of member functions and events.
    /// This interface does not have to be designed using the old mixed indirect dispatch methods and vtables.
    /// </summary>
    [ComVisible(true)]
    [Guid("18EF292D-B0B8-4E40-8A29-445861ED4FFB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetAcquisitionWrapper
    {
        void Disconnect();

        /// <summary>
        /// Snapshot requests are keyed by a client ID string. CleanClientViewerRequests takes the
        /// same kind of ID plus a viewer ID.
        /// </summary>
        bool PostSnapShotRequests(string clientId);

        bool UpdateDofs(INetDofsList Excitations, INetDofsList Responses);

        bool ImpactSave();

        bool FreeSaveBuffer();

        bool Pause();

        bool ResetAvgBuffer();

        bool Resume();

        bool GetIsOverload();

        bool GetIsDoubleHit();

        bool Undo(INetManager manager);

        bool RejectAll(INetManager manager);

        /// <summary>
        /// Sensitivity is updated one channel at a time as an int and a float, whereas offsets
        /// arrive all together as one XML string through UpdateOffset.
        /// </summary>
        void UpdateSensitivity(int channel, float sensitivity);

        bool GetTEDSInfo(string strXmlTransducersFile, string strXmlTedsFile);

        void UpdateOffset(string XmlOffsets);

        float HardwareSetting(int Setting, float Requested);

        bool IsRecording { get; }

        bool StartRecord();

        bool IsRunning { get; }

        /// <summary>
        /// ArmMode has only a setter, so the value cannot be read back through this interface.
        /// INetAcquisition exposes a readable ArmMode of the same type.
        /// </summary>
        ArmMode ArmMode { set; }

        bool FrontendInfo(
            ref int iInputCount,
            ref int iOutputCount,
            ref int iTachoCount,
            ref int iModulesCount,
            ref string strResource,
            ref float SampleFrequency,
            ref int batteriesCount,
            ref int digitalInputCount,
            ref int digitalOutputCount);

        float GetNearestSampleFrequency(float sampleFrequency, bool steppedSine);
        void ForceToSaveSnapshot(bool forceToSave);

        bool CleanClientViewerRequests(String clientId, String viewerId);
    }

    #endregion

    #region "INetActionStatusInfo"
    [ComVisible(true),
    Guid("68B2B0CB-74BE-4414-B171-26B59C407676"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetActionStatusInfo
    {
        eActionStatus Status { get; set; }

        string ToXML();

        INetActionStatusInfo Clone();

        /// <summary>
        /// The method is named Equal, not Equals, so it neither overloads nor overrides
        /// object.Equals. Code that compares through object.Equals or through collections never
        /// calls it.
        /// </summary>
        bool Equal(INetActionStatusInfo other);

        string Identifier { get; set; }
    }
    #endregion

    #region "INetAddInExtendeded"
    [ComVisible(true),
    Guid("a6c1b608-9e0c-48c4-a1d7-1ce93261d2d4"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetAddInExtendeded : INetAddInInterface
    {
        event OnClosed OnClosed;
        bool isClosed { get; }
        bool OnClose();

        bool CanMultiInstance { get; }

        Int32 Handle { get; }

    }
    #endregion

    #region "INetAddInInterface"
    [ComVisible(true),
    Guid("3BE1661F-122F-41cd-B033-5078F1FEE2AA"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetAddInInterface
    {
        /// <summary>
        /// This is the base add-in contract. INetAddInExtendeded adds the closed event, the close
        /// call, the multi-instance flag and a handle on top of it.
        /// </summary>
        bool OnLoad(INetManager manager);
    }
    #endregion

    #region "INetAttributes"

    [ComVisible(true), Guid("5DE72056-43DD-4402-9B84-E2CF2F7BDE0A"),
   InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetAttributes
    {
        /// <summary>
        /// INetAttributes and INetElements share the same read-only shape. Neither implements
        /// IEnumerable, but a public GetEnumerator method of this kind is still enough for C#
        /// foreach.
        /// </summary>
        INetStorageItem this[object Index] { get; }

        int Count();

        IEnumerator GetEnumerator();
    }
    #endregion

    #region "INetAudioControlWnd"

    [ComVisible(true),
   Guid("B543688F-6C56-42d1-9125-991CD08C271B"),
   InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetAudioControlWnd
    {
        bool Create();

        bool IsHandleCreated { get; }

        bool Close();

        int Handle { get; }

        bool Visible { get; set; }

        bool Initialization();

        bool Update();
    }
    #endregion

    #region "INetAveragesInfo"
    [ComVisible(true), Guid("A860CE3F-029B-43e1-8CAC-6110ADDEA9C8"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetAveragesInfo
    {
        /// <summary>
        /// Each count is paired with a maximum, FrameCount with MaxFrameCount and AvgCount with
        /// MaxAvgCount, all as long. Nothing in the interface keeps a count at or below its
        /// maximum.
        /// </summary>
        eAveragesStatus Status { get; set; }

        long FrameCount { get; set; }
        long MaxFrameCount { get; set; }

        long AvgCount { get; set; }
        long MaxAvgCount { get; set; }

        /// <summary>
        /// RpmCurrents and DispChannelInfo have only getters, but they return List objects, so
        /// callers can still add, remove or replace items through the returned reference.
        /// </summary>
        List<float> RpmCurrents { get; }

        float RPMTarget { get; set; }

        List<string> DispChannelInfo { get; }
        string ToXML();

    }
    #endregion

    #region "INetBackgroundNoiseCorrection"
    [ComVisible(true),
    Guid("C89D9A53-FA00-4639-A46D-8F13B80D6C45"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetBackgroundNoiseCorrection
    {
        bool Modified { get; set; }

        int VersionNumber { get; set; }

        int Rows { get; }

        int Cols { get; }

        /// <summary>
        /// Rows and Cols are read-only, and the indexer takes a single int, so elements are reached
        /// through one flat index. How that index maps onto rows and columns is up to the
        /// implementation.
        /// </summary>
        float this[int index] { get; set; }

        void Clear();

        /// <summary>
        /// Read takes an shmId string and returns a bool, and Write returns a string, so data moves
        /// in and out of this object as strings.
        /// </summary>
        bool Read(string shmId);

        string Write();
    }
    #endregion

    #region "INetBusinessObjectBase"
    [ComVisible(true),
    Guid("20B06B77-291E-4544-A78C-25C3D1512F35"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetBusinessObjectBase
    {
        /// <summary>
        /// Every interface below that extends this one carries these four members. Parent links
        /// each object to another INetBusinessObjectBase.
        /// </summary>
        string UniqueId { get; set; }

        string Prefix { get; set; }

        string Id { get; set; }

        INetBusinessObjectBase Parent { get; set; }
    }
    #endregion

    #region "INetBusinessObjectCollection"
    [ComVisible(true),
    Guid("9C9CA254-9D68-4fca-80C9-91410AEF610F"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetBusinessObjectCollection : IEnumerable
    {
        /// <summary>
        /// ToList is hidden from COM because List&lt;T&gt; is generic and cannot be exported, while
        /// the rest of the interface stays COM-visible.
        /// </summary>
        [ComVisible(false)]
        List<INetBusinessObjectBase> ToList();

        /// <summary>
        /// Key, Before and After are ref object marked [Optional], so COM callers may leave them
        /// out. Because they are passed by reference, an implementation can write back into the
        /// caller's variables.
        /// </summary>
        void Add(
                    ref object BusinessObject,
                    [Optional] ref object Key,
                    [Optional] ref object Before,
                    [Optional] ref object After);

        int Count();

        INetBusinessObjectBase Item(ref object Index);

        /// <summary>
        /// IndexerName renames the indexer property from its default name Item to _Default. This
        /// avoids a clash with the Item method declared above.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        INetBusinessObjectBase this[object Index] { get; set; }

        void Remove(ref object Index);

        INetBusinessObjectBase Parent { get; }

        bool IsReadOnly { get; }

        bool Contains(INetBusinessObjectBase BusinessObject);

        /// <summary>
        /// CopyTo follows the ICollection pattern of a destination array and a start index, without
        /// inheriting ICollection.
        /// </summary>
        void CopyTo(INetBusinessObjectBase[] BusinessObject, int index);

        void Clear();
    }
    #endregion

    #region "INetCanDevice"
    [ComVisible(true),
    Guid("3263437e-86c2-4413-b7ad-f1ba6310bcf0"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetCanDevice : INetBusinessObjectBase
    {
        string[] Properties { get; }

        INetProperty Property(object index);

        bool IsTranslate(string strMember);
        string Translate(long t, Type propType);
        int Translate(string t, Type propType);

        bool Copy(INetCanDevice input);

        INetCanDevice Clone();

        bool Equals(INetCanDevice other);

        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }

        int BusNumber { get; set; }
        string DbPath { get; set; }
        CanDeviceBaudRate BaudRate { get; set; }
        string CANDevice { get; set; }
        CanDeviceMode Mode { get; set; }
        bool CanFD { get; set; }
        string FDConfigString { get; set; }
    }
    #endregion

    #region "INetCanDevices"
    [ComVisible(true),
    Guid("087bb025-7fdf-4410-a5bd-7c309fad3611"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetCanDevices
    {
        /// <summary>
        /// Unlike INetBusinessObjectCollection, this collection does not inherit IEnumerable. It
        /// declares GetEnumerator directly, which still satisfies C# foreach.
        /// </summary>
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        int Count();

        IEnumerator GetEnumerator();

        INetCanDevice Item(ref object Index);

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        INetCanDevice this[object Index] { get; set; }

        void Remove(ref object Index);

        bool IsReadOnly { get; }

        bool Contains(INetCanDevice BusinessObject);

        void CopyTo(INetCanDevice[] BusinessObject, int index);

        void Clear();

        /// <summary>
        /// Reduce, FindIndex and RaiseListChangedEvent do not appear on INetDofs or INetFrontends.
        /// INetCanSignals declares the same three.
        /// </summary>
        void Reduce(int count);

        /// <summary>
        /// FindIndex takes a databaseId string and returns an int position. Its string matches the
        /// type of the DatabaseId property on each INetCanDevice.
        /// </summary>
        int FindIndex(string databaseId);

        bool RaiseListChangedEvent { get; set; }
    }
    #endregion

    #region "INetCanSignal"
    [ComVisible(true),
    Guid("ecd4aabe-e25b-4754-aca3-1e1a7814de9d"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetCanSignal : INetBusinessObjectBase
    {
        string[] Properties { get; }

        INetProperty Property(object index);

        bool IsTranslate(string strMember);
        string Translate(long t, Type propType);
        int Translate(string t, Type propType);

        bool Copy(INetCanSignal input);

        INetCanSignal Clone();

        bool Equals(INetCanSignal other);

        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }

        int BusNumber { get; set; }

        string MessageName { get; set; }
        long MessageID { get; set; }
        string ChannelName { get; set; }

        string DisplayName { get; set; }
        CanSignalInterpolation Interpolation { get; set; }

        string UnitDBC { get; set; }

        string Unit { get; set; }

        /// <summary>
        /// StartBit and LengthBits locate the signal as ints. The multiplexer has its own start
        /// bit, length, endianness and value type, each set independently of the signal's.
        /// </summary>
        int StartBit { get; set; }
        int LengthBits { get; set; }
        CanSignalEndianess Endianess { get; set; }
        CanSignalValueType ValueType { get; set; }
        /// <summary>
        /// UnitFactor and UnitOffset are double, while UpdateRate is float. The interface stores
        /// these numbers but does not fix how they are applied.
        /// </summary>
        double UnitFactor { get; set; }
        double UnitOffset { get; set; }
        float UpdateRate { get; set; }
        CanSignalMessageFormat MessageFormat { get; set; }
        int MultiplexerLengthBits { get; set; }
        int MultiplexerStartBit { get; set; }
        CanSignalEndianess MultiplexerEndianess { get; set; }
        CanSignalValueType MultiplexerValueType { get; set; }
        int MultiplexerValue { get; set; }
    }
    #endregion

    #region "INetCanSignals"
    [ComVisible(true),
    Guid("86b767ac-2324-4921-8ed0-fd3d9a6df7ee"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetCanSignals
    {
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);

        int Count();

        IEnumerator GetEnumerator();

        INetCanSignal Item(ref object Index);

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        INetCanSignal this[object Index] { get; set; }

        void Remove(ref object Index);

        bool IsReadOnly { get; }

        bool Contains(INetCanSignal BusinessObject);

        void CopyTo(INetCanSignal[] BusinessObject, int index);

        void Clear();

        void Reduce(int count);

        int FindIndex(string databaseId);

        bool RaiseListChangedEvent { get; set; }
    }
    #endregion

    #region "INetChannelsSelectorWnd"

    [ComVisible(true),
   Guid("63E91F88-5881-480E-8920-1864080FFC65"),
   InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetChannelsSelectorWnd
    {
        bool Create();

        bool IsHandleCreated { get; }

        bool Close();

        int Handle { get; }

        bool Visible { get; set; }

        bool Initialization();

        bool Update();
    }
    #endregion

    #region "INetDatabaseBusinessObjects"
    /// <summary>
    /// Neither this interface nor INetDatabaseRowBusinessObject has a ComVisible or Guid attribute.
    /// Their COM visibility therefore follows the assembly-level setting, and any exported
    /// interface ID is generated rather than fixed.
    /// </summary>
    public interface INetDatabaseBusinessObjects
    {
        /// <summary>
        /// headerOnly defaults to false, and that default is compiled into callers. parent is
        /// passed explicitly instead of being read from the object's own Parent property.
        /// </summary>
        bool CommitToDatabase(eCommitType commitType, string projectFilename, INetBusinessObjectBase parent, bool headerOnly = false);
    }
    #endregion

    #region "INetDatabaseRowBusinessObject"
    public interface INetDatabaseRowBusinessObject
    {
        bool CommitToDatabase(eCommitType commitType, string projectFilename);
        /// <summary>
        /// DataRow is a reference type, so ToDataRow can fill the caller's row in place. The bool
        /// return is its only reported outcome.
        /// </summary>
        bool ToDataRow(System.Data.DataRow dr, eCommitType commitType);
    }
    #endregion

    #region "INetDof"
    [ComVisible(true),
    Guid("62861677-D98A-46ce-9733-D86D9E8EA6DB"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetDof : INetBusinessObjectBase
    {
        /// <summary>
        /// Unlike INetAcquisition and the CAN interfaces, INetDof has no IsTranslate or Translate
        /// members and no DatabaseId.
        /// </summary>
        bool Copy(INetDof Input);

        INetDof Clone();

        bool Equals(INetDof other);

        string[] Properties { get; }

        INetProperty Property(object Index);

        string Name { get; set; }
    }
    #endregion

    #region "INetDofInfo"
    [ComVisible(true), 
    Guid("C3472EAC-E5E6-4774-9546-843E6B400B59"), 
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetDofInfo
    {
        eDofStatus Status { get; set; }
        eAccelInfoUpdateTypes UpdateType { get; set; }
        string ToXML();

    }
    #endregion

    #region "INetDofs"
    [ComVisible(true),
    Guid("32E0A83A-8979-44e1-93B3-DB9D37A3DAAE"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetDofs
    {
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);
        int Count();
        System.Collections.IEnumerator GetEnumerator();
        INetDof Item(ref object Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        INetDof this[object Index] { get; set; }
        void Remove(ref object Index);
        bool IsReadOnly { get; }
        bool Contains(INetDof BusinessObject);
        void CopyTo(INetDof[] BusinessObject, int index);
        void Clear();
    }
    #endregion

    #region "INetDofsList"
    [ComVisible(true),
    Guid("82C09C27-7898-4E90-8C49-23BD272F2755"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetDofsList
    {
        int Count { get; }
        /// <summary>
        /// channelName is optional, with a default compiled into callers. GetAt returns the two
        /// strings for a position as one tuple, while the indexer returns a single string.
        /// </summary>
        void Add(string item, string channelName = "");
        void Clear();
        System.Collections.IEnumerator GetEnumerator();
        string this[object Index] { get; }
        (string, string) GetAt(int index);
    }
    #endregion

    #region "INetElements"
    [ComVisible(true),
    Guid("4037D285-5328-4ED6-8D5C-FBD72E9FC601"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetElements
    {
        INetStorageItem this[object Index] { get; }

        Int32 Count();

        IEnumerator GetEnumerator();

    }
    #endregion

    #region "INetFrontend"
    [ComVisible(true),
   Guid("14D36371-16E8-430e-947C-1BFF7797EDB6"),
   InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFrontend : INetBusinessObjectBase
    {
        bool IsTranslate(string strMember);
        string Translate(long t, Type PropType);
        int Translate(string t, Type PropType);

        bool Copy(INetFrontend Input);

        INetFrontend Clone();

        bool Equals(INetFrontend other);

        string[] Properties { get; }

        INetProperty Property(object Index);

        netFrontendType Type { get; set; }
        int Model { get; set; }
        string Module { get; set; }
        string LogicalAddress { get; set; }
        int Slot { get; set; }
        int Cage { get; set; }

        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }
    }
    #endregion

    #region "INetFrontends"
    [ComVisible(true), Guid("C75C14D0-B396-4d88-AB30-B80646911B88"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetFrontends
    {
        void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After);
        int Count();
        IEnumerator GetEnumerator();
        INetFrontend Item(ref object Index);
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        INetFrontend this[object Index] { get; set; }
        void Remove(ref object Index);
        bool IsReadOnly { get; }
        bool Contains(INetFrontend BusinessObject);
        void CopyTo(INetFrontend[] BusinessObject, int index);
        void Clear();
    }
    #endregion

    #region "INetGPSSetting"
    [ComVisible(true),
    Guid("dd2c30de-ef6f-480e-81fd-5df622cb143a"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetGPSSetting : INetBusinessObjectBase
    {
        string[] Properties { get; }

        INetProperty Property(object index);

        bool IsTranslate(string strMember);
        string Translate(long t, Type propType);
        int Translate(string t, Type propType);

        bool Copy(INetGPSSetting input);

        INetGPSSetting Clone();

        bool Equals(INetGPSSetting other);

        /// <summary>
        /// Each Store flag is an independent bool. Nothing in the interface makes the per-quantity
        /// flags depend on StoreTrack or StoreAllMessages.
        /// </summary>
        bool StoreInMetadata { get; set; }
        bool StoreTrack { get; set; }
        bool StoreAllMessages { get; set; }

        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }
        bool StoreLatitudeOverTime { get; set; }
        bool StoreLongitudeOverTime { get; set; }
        bool StoreVelocityOverTime { get; set; }
        bool StoreAltitudeOverTime { get; set; }
        bool StoreHeadingOverTime { get; set; }
    }

    #endregion

    #region "INetGPSTrack"
    [ComVisible(true),
    Guid("e447fd2b-6452-46ab-8e61-48f28538bb1a"),
    InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetGPSTrack
    {
        string WorkspaceId { get; }

        string Track { get; }
    }
    #endregion

    #region "INetHardwareInfo"
    [ComVisible(true),
   Guid("D8A30FE4-375F-4f3d-82BB-731826B8320E")]
    public interface INetHardwareInfo
    {
        /// <summary>
        /// Every member except SampleFrequency is read-only, so the sample frequency is the only
        /// value callers can change through this interface.
        /// </summary>
        bool Load();
        INetFrontends Frontends { get; }
        INetInputChannels InputChannels { get; }
        INetTransducers Transducers { get; }
        INetSourceChannels SourceChannels { get; }
        INetTempChannels TempChannels { get; }
        INetStrainChannels StrainChannels { get; }

        int OutputCount { get; }
        int TachoCount { get; }
        int ModuleCount { get; }

        float SampleFrequency { get; set; }

        /// <summary>
        /// InputChannelsCount, TachoChannelsCount and SourceChannelsCount sit beside their matching
        /// collections. The interface does not require a count to equal that collection's Count().
        /// </summary>
        int InputChannelsCount { get; }
        string Resource { get; }

        Hardware.HardwareType Type { get; }

        int BatteriesCount { get; }

        INetTachoChannels TachoChannels { get; }

        int TachoChannelsCount { get; }

        int DigitalInputCount { get; }
        int DigitalOutputCount { get; }
        IReachableHardwares ReachableHardwares { get; }

        int SourceChannelsCount { get; }
    }
    #endregion
}
