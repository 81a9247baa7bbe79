using System;
using System.IO;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using CALDAZA.SOLROTOR.Data.Recording.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  /// <summary>The information of the tacho channel is stored in this section<para>
  /// 
  /// </para><para>
  /// If the tachoChannel is not defined absolutely no storage is performed. 
  /// The other channels do not have any information available regarding 
  /// section tacho channel.
  /// </para></summary>
  internal class SectionTachoChannel : ParentAndReader, ISectionTachoChannel
  {
    /// <summary>Version is 20090930 for Recorder Version >= 2009.2 releases (e.g. 2010.1); else Version is Version of executable in the history<para>
    ///</para></summary>
    public int Version { get; protected set; }
    public Enums.SectionName SectionType { get; protected set; }
    public int SectionId { get; protected set; }
    public string SectionName { get; protected set; }
    public long Offset { get; protected set; }
    public long Size { get; protected set; }
    public long HeaderOffset { get; protected set; }
    public long HeaderSize { get; protected set; }
    public long DataOffset { get; protected set; }
    public Type Type { get; protected set; }

    public SectionTachoChannelRPMChannel RpmChannel { get; protected set; }
    public SectionTachoChannelColaChannel ColaChannel { get; protected set; }

    /// <summary>Time stamp of the recording, always.<para>
    ///</para></summary>
    public double ADateTime { get; protected set; }
    /// <summary>Workspace name on recording.<para>
    ///</para></summary>
    public string OriginWorkspace { get; protected set; }
    /// <summary>enabled when Rmp Channel is used; else not defined<para>
    ///</para></summary>
    public RotateMethod RotateMethod { get; protected set; }

    /// <summary>
    /// Reads this section at the given position, registers it with the parent, logs it, lets the
    /// two sub-channels log, then passes on to the next section reader and finally restores the
    /// stream position.
    /// </summary>
    public void Get(long aStreamPosition)
    {
      // Byte count of the marshalled struct; it is used only for the log entry, and the read
      // itself is done by the parent's generic reader.
      int dataSize = Marshal.SizeOf(typeof(SectionTachoChannelStruct));
      BR.BaseStream.Position = aStreamPosition;

      // Set must run before AddSection and DoLog, because both use SectionName and the ToString
      // output that Set fills in.
      this.Set(Parent.GetFromBinaryReader<SectionTachoChannelStruct>());

      Parent.AddSection(aStreamPosition, this.SectionType, this.SectionName, this);

			Parent.DoLog(GetType().Name, ToString(), aStreamPosition ,dataSize);
			
			// The parent's log level is lowered before the sub-channels log, so their entries sit
			// one level below this section's entry.
			Parent.DecrLogLevel();

			//required by Logic: must be done first to read following section: Channels
      this.RpmChannel.Get(0);
      // Get(0) on a sub-channel only logs it; the values were already copied in by Set, so the
      // position argument is never used.
      this.ColaChannel.Get(0);

      // Now we can get next section. Try to use Offset definied in structure first (if no version history is known). Use calculated Offset if needed.
			Logger.Warn(String.Format("Offset read and required: Try to use a calculated offset; {0}/{1}", Offset, BR.BaseStream.Position));
      // Offset was reset to 0 in Set, so the next reader is always called with position 0 here,
      // not a position read from the file.
      Parent.NextOperation(this.SectionType).Get(Offset);

      // return to original position
      BR.BaseStream.Position = aStreamPosition;
    }

    /// <summary>
    /// Only logs an error; this section reads nothing on demand.
    /// </summary>
    public void GetData(long aStreamPosition)
    {
      Logger.Error("NotImplemented");
    }

    /// <summary>
    /// Does the same work as Get but never calls AddSection, so the section is read and logged
    /// without being registered with the parent.
    /// </summary>
    public void GetOriginal(long aStreamPosition)
    {
      int dataSize = Marshal.SizeOf(typeof(SectionTachoChannelStruct));
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionTachoChannelStruct>());

      Parent.DoLog(GetType().Name, ToString(), aStreamPosition, dataSize);
			
			Parent.DecrLogLevel();

			//required by Logic: must be done first to read following section: Channels
      this.RpmChannel.Get(0);
      this.ColaChannel.Get(0);

      // Now we can get next section. Try to use Offset definied in structure first (if no version history is known). Use calculated Offset if needed.
      Parent.NextOperation(this.SectionType).Get(Offset);

      // return to original position
      BR.BaseStream.Position = aStreamPosition;
    }

    /// <summary>
    /// Copies the marshalled struct into the properties; every position and size field is reset to
    /// 0 and SectionId is set to -1, because none of them comes from the file.
    /// </summary>
    private void Set(SectionTachoChannelStruct sectionTachoChannelStruct)
    {
      Version = sectionTachoChannelStruct.version;

      SectionName = Enums.SectionName.SectionTachoChannel.ToString();
      SectionId = -1;
      Offset = 0;
      Size = 0;
      HeaderOffset = 0;
      HeaderSize = 0;
      DataOffset = 0;
      Type = null;

      // The sub-channels take their values from structs nested in this one, so they are filled
      // without any extra read from the stream.
      RpmChannel.Set(sectionTachoChannelStruct.rpmChannel);
      ColaChannel.Set(sectionTachoChannelStruct.colaChannel);
      ADateTime = sectionTachoChannelStruct.dateTime;
      // Fixed-size character fields are turned into strings through SOT.ToString.
      OriginWorkspace = SOT.ToString(sectionTachoChannelStruct.originWorkspace);
      RotateMethod = sectionTachoChannelStruct.rotateMethod;
    }

    /// <summary>
    /// ADateTime holds an OLE Automation date, so DateTime.FromOADate turns it into a readable
    /// time; for example, 0.0 gives 30 Dec 1899 midnight.
    /// </summary>
    public override string ToString()
    {
      return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; DateTime {7}; OriginWorkspace {8}; RotateMethod {9}.", GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, DateTime.FromOADate(ADateTime), OriginWorkspace, RotateMethod);
    }

    #region constructors

    /// <summary>
    /// The sub-channel objects are created here so that Set can fill them without a null check.
    /// </summary>
    public SectionTachoChannel(SOT parent)
      : base(parent)
    {
      this.SectionType = Enums.SectionName.SectionTachoChannel;
      this.RpmChannel = new SectionTachoChannelRPMChannel(parent);
      this.ColaChannel = new SectionTachoChannelColaChannel(parent);
    }

    #endregion

    #region Structs

    /// <summary>Data RPMCHANNEL from the section SECTIONTACHOCHANNEL<para>
    ///</para></summary>
    internal class SectionTachoChannelRPMChannel : ParentAndReader, ISectionTachoChannelRPMChannel
    {
      /// <summary>Version is always 20000101 for this data<para>
      ///</para></summary>
      public int Version { get; protected set; }
      public Enums.SectionName SectionType { get; protected set; }
      public int SectionId { get; protected set; }
      public string SectionName { get; protected set; }
      public long Offset { get; protected set; }
      public long Size { get; protected set; }
      public long HeaderOffset { get; protected set; }
      public long HeaderSize { get; protected set; }
      public long DataOffset { get; protected set; }
      public Type Type { get; protected set; }

      /// <summary>Name of the channel.<para>
      ///</para></summary>
      public string Name { get; protected set; }
      /// <summary>Channel type MPA_CHANENABLE<para>
      ///</para></summary>
      public int Channel { get; protected set; }
      /// <summary>Nb of pulses - Nb per revolution in case of rpm channel<para>
      ///</para></summary>
      public float NbPulseByRevolution { get; protected set; }
      public float RpmRange { get; protected set; }
      /// <summary>For conditions mode it is the mode used to save. Always mode_rpm in case of order tracking<para>
      ///</para></summary>
      public RpmSaveMode RpmSaveMode { get; protected set; }
      /// <summary>Mode used for saving conditions ( by rpm or by time)<para>
      ///</para></summary>
      public ConditionsMode ConditionsMode { get; protected set; }
      /// <summary>Mode used to compute time interval<para>
      ///</para></summary>
      public RpmMode IntervalMode { get; protected set; }
      /// <summary>Time interval used to save conditions if timeMode<para>
      ///</para></summary>
      public float TimeInterval { get; protected set; }
      /// <summary>Rpm increment used to save per conditions if rpmMode<para>
      ///</para></summary>
      public float RpmIncrement { get; protected set; }
      /// <summary>Mode to stop the monitoring<para>
      ///</para></summary>
      public RpmMode EndMode { get; protected set; }
      /// <summary>Mode to start the monitoring<para>
      ///</para></summary>
      public RpmMode StartMode { get; protected set; }
      /// <summary>RPM level to stop the monitoring if endMode==RPM<para>
      ///</para></summary>
      public float EndRPM { get; protected set; }
      /// <summary>RPM level to start the monitoring if startMode==RPM<para>
      ///</para></summary>
      public float StartRPM { get; protected set; }
      /// <summary>Time to start the monitoring if startMode==Time<para>
      ///</para></summary>
      public float StartTime { get; protected set; }
      /// <summary>Time to stop the monitoring if endMode==Time<para>
      ///</para></summary>
      public float EndTime { get; protected set; }
      /// <summary>determine if range is enable or not<para>
      ///</para></summary>
      public bool RpmRangeEnable { get; protected set; }
      /// <summary>Order resolution of the channel.<para>
      ///</para></summary>
      public float OrderResolution { get; protected set; }
      /// <summary>The validation is confirmed with v1.7a only<para>
      ///</para></summary>
      public int Activated { get; protected set; }

      /// <summary>If no trigger channel is defined only pseudo pulse are generated<para>
      ///</para></summary>
      public bool TriggerChannel { get; protected set; }
      /// <summary>Trigger mode corresponding to ExS_TriggerMode<para>
      ///</para></summary>
      public TriggerMode TriggerMode { get; protected set; }
      /// <summary>Trigger level, it's used only on real trigger<para>
      ///</para></summary>
      public float TriggerLevel { get; protected set; }
      /// <summary>Trigger signal, it's used only on real trigger<para>
      ///</para></summary>
      public TriggerSignal TriggerSignal { get; protected set; }
      /// <summary>Trigger delay, it's used only on real trigger<para>
      ///</para></summary>
      public float TriggerDelay { get; protected set; }

      /// <summary>
      /// Only writes the values Set copied in to the log, then lowers the log level; it reads
      /// nothing and ignores the position.
      /// </summary>
      public void Get(long aStreamPosition)
      {
        Parent.DoLog(GetType().Name, ToString(), 0, 0);
			
        Parent.DecrLogLevel();
      }

      public void GetData(long aStreamPosition)
      {
        Logger.Error("NotImplemented");
      }

      internal void Set(SectionTachoChannelStruct.SectionRPMChannelStruct sectionRPMChannelStruct)
      {
        // The version is fixed rather than read, because the nested struct carries no version
        // field.
        Version = 20000101;
        SectionName = Enums.SectionName.SectionTachoChannelRPMChannel.ToString();
        SectionId = -1;
        Offset = 0;
        Size = 0;
        HeaderOffset = 0;
        HeaderSize = 0;
        DataOffset = 0;
        Type = null;

        Name = SOT.ToString(sectionRPMChannelStruct.name);
        Channel = sectionRPMChannelStruct.channel;
        NbPulseByRevolution = sectionRPMChannelStruct.nbPulseByRevolution;
        RpmRange = sectionRPMChannelStruct.rpmRange;
        RpmSaveMode = sectionRPMChannelStruct.rpmSaveMode;
        ConditionsMode = sectionRPMChannelStruct.conditionsMode;
        IntervalMode = sectionRPMChannelStruct.intervalMode;
        TimeInterval = sectionRPMChannelStruct.timeInterval;
        RpmIncrement = sectionRPMChannelStruct.rpmIncrement;
        EndMode = sectionRPMChannelStruct.endMode;
        StartMode = sectionRPMChannelStruct.startMode;
        EndRPM = sectionRPMChannelStruct.endRPM;
        StartRPM = sectionRPMChannelStruct.startRPM;
        StartTime = sectionRPMChannelStruct.startTime;
        EndTime = sectionRPMChannelStruct.endTime;
        // A non-zero integer from the file counts as true.
        RpmRangeEnable = sectionRPMChannelStruct.rpmRangeEnable != 0;
        OrderResolution = sectionRPMChannelStruct.orderResolution;
        Activated = sectionRPMChannelStruct.activated;
        TriggerChannel = sectionRPMChannelStruct.triggerChannel != 0;
        TriggerMode = sectionRPMChannelStruct.triggerMode;
        TriggerLevel = sectionRPMChannelStruct.triggerLevel;
        TriggerSignal = sectionRPMChannelStruct.triggerSignal;
        TriggerDelay = sectionRPMChannelStruct.triggerDelay;
      }

      public override string ToString()
      {
        return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; Name {7}; Channel {8}; NbPulseByRevolution {9}; RpmRange {10}; RpmSaveMode {11}; ConditionsMode {12}; IntervalMode {13}; TimeInterval {14}; RpmIncrement {15}; EndMode {16}; StartMode {17}; EndRPM {18}; StartRPM {19}; StartTime {20}; EndTime {21}; RpmRangeEnable {22}; OrderResolution {23}; Activated {24}; TriggerChannel {25}; TriggerMode {26}; TriggerLevel {27}; TriggerSignal {28}; TriggerDelay {29}.", GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, Name, Channel, NbPulseByRevolution, RpmRange, RpmSaveMode, ConditionsMode, IntervalMode, TimeInterval, RpmIncrement, EndMode, StartMode, EndRPM, StartRPM, StartTime, EndTime, RpmRangeEnable, OrderResolution, Activated, TriggerChannel, TriggerMode, TriggerLevel, TriggerSignal, TriggerDelay);
      }

      #region constructors

      public SectionTachoChannelRPMChannel(SOT parent)
        : base(parent)
      {
        this.SectionType = Enums.SectionName.SectionTachoChannelRPMChannel;
      }

      #endregion
    }

    /// <summary>Data COLACHANNEL from the section SECTIONTACHOCHANNEL<para>
    ///</para></summary>
    internal class SectionTachoChannelColaChannel : ParentAndReader, ISectionTachoChannelColaChannel
    {
      /// <summary>Version is always 20000101 for this data<para>
      ///</para></summary>
      public int Version { get; protected set; }
      public Enums.SectionName SectionType { get; protected set; }
      public int SectionId { get; protected set; }
      public string SectionName { get; protected set; }
      public long Offset { get; protected set; }
      public long Size { get; protected set; }
      public long HeaderOffset { get; protected set; }
      public long HeaderSize { get; protected set; }
      public long DataOffset { get; protected set; }
      public Type Type { get; protected set; }

      /// <summary>Name of the channel.<para>
      ///</para></summary>
      public string Name { get; protected set; }
      /// <summary>Channel type MPA_CHANENABLE<para>
      ///</para></summary>
      public int Channel { get; protected set; }
      /// <summary>Nb of pulses per revolution in case of rpm channel<para>
      ///</para></summary>
      public float NnbPulseByRevolution { get; protected set; }
      /// <summary>Mode used for saving conditions ( by rpm or by time)<para>
      ///</para></summary>
      public ConditionsMode ConditionsMode { get; protected set; }
      /// <summary>Mode used to compute time(IntervalMode_Time) or angle(IntervalMode_Angle)<para>
      ///</para></summary>
      public RpmMode IntervalMode { get; protected set; }
      /// <summary>Time interval used to save conditions if RpmSaveMode_Time<para>
      ///</para></summary>
      public float TimeInterval { get; protected set; }
      /// <summary>Mode to stop the monitoring<para>
      ///</para></summary>
      public RpmMode EndMode { get; protected set; }
      /// <summary>Mode to start the monitoring<para>
      ///</para></summary>
      public RpmMode StartMode { get; protected set; }
      /// <summary>Time to start the monitoring if startMode==Time<para>
      ///</para></summary>
      public float StartTime { get; protected set; }
      /// <summary>Time to stop the monitoring if endMode==Time<para>
      ///</para></summary>
      public float EndTime { get; protected set; }
      /// <summary>Order resolution of the channel<para>
      ///</para></summary>
      public float OrderResolution { get; protected set; }
      /// <summary>Activated<para>
      ///</para></summary>
      public bool Activated { get; protected set; }
      /// <summary>List of orders separated by ';' if more than 1<para>
      ///</para></summary>
      public string Orders { get; protected set; }

      /// <summary>Start Frequency<para>
      ///</para></summary>
      public float StartFreq { get; protected set; }
      /// <summary>End Frequency<para>
      ///</para></summary>
      public float EndFreq { get; protected set; }
      /// <summary>Frequency step<para>
      ///</para></summary>
      public float FreqStep { get; protected set; }
      /// <summary>List of harmonics separated by ';' if more than 1<para>
      ///</para></summary>
      public string Harmonics { get; protected set; }
      /// <summary>Level trigger value<para>
      ///</para></summary>
      public float TriggerLevel { get; protected set; }
      /// <summary>Number of calculation point per Nomial Period (computed during the storage but may be change if the Base File Format is changed)<para>
      ///</para></summary>
      public float FreqPoints { get; protected set; }
      /// <summary>FreqMode (Linear, Log)<para>
      ///</para></summary>
      public FreqMode FreqMode { get; protected set; }
      /// <summary>WindowBandWidth limits<para>
      ///</para></summary>
      public float WindowBandWidthLimit { get; protected set; }
      /// <summary>Window Type (ws_Rectangular,ws_Hann,ws_Kaiser,ws_Hamming)<para>
      ///</para></summary>
      public WindowType WindowType { get; protected set; }
      /// <summary>Hysteresis enable in percentage (max 100)<para>
      ///</para></summary>
      public float Hysteresis { get; protected set; }

      /// <summary>
      /// Only logs, and ignores the position.
      /// </summary>
      public void Get(long aStreamPosition)
      {
        Parent.DoLog(GetType().Name, ToString(), 0, 0);
			
        Parent.DecrLogLevel();
      }

      public void GetData(long aStreamPosition)
      {
        Logger.Error("NotImplemented");
      }

      /// <summary>
      /// Same pattern as the RPM channel: the version is fixed and every position and size field is
      /// reset; a non-zero activated value counts as true.
      /// </summary>
      internal void Set(SectionTachoChannelStruct.SectionColaChannelStruct sectionColaChannelStruct)
      {
        Version = 20000101;
        SectionName = Enums.SectionName.SectionTachoChannelColaChannel.ToString();
        SectionId = -1;
        Offset = 0;
        Size = 0;
        HeaderOffset = 0;
        HeaderSize = 0;
        DataOffset = 0;
        Type = null;

        Name = SOT.ToString(sectionColaChannelStruct.name);
        Channel = sectionColaChannelStruct.channel;
        NnbPulseByRevolution = sectionColaChannelStruct.nbPulseByRevolution;
        ConditionsMode = sectionColaChannelStruct.conditionsMode;
        IntervalMode = sectionColaChannelStruct.intervalMode;
        TimeInterval = sectionColaChannelStruct.timeInterval;
        EndMode = sectionColaChannelStruct.endMode;
        StartMode = sectionColaChannelStruct.startMode;
        StartTime = sectionColaChannelStruct.startTime;
        EndTime = sectionColaChannelStruct.endTime;
        OrderResolution = sectionColaChannelStruct.orderResolution;
        Activated = sectionColaChannelStruct.activated != 0;
        Orders = SOT.ToString(sectionColaChannelStruct.orders);
        StartFreq = sectionColaChannelStruct.startFreq;
        EndFreq = sectionColaChannelStruct.endFreq;
        FreqStep = sectionColaChannelStruct.freqStep;
        Harmonics = SOT.ToString(sectionColaChannelStruct.harmonics);
        TriggerLevel = sectionColaChannelStruct.triggerLevel;
        FreqPoints = sectionColaChannelStruct.freqPoints;
        FreqMode = sectionColaChannelStruct.freqMode;
        WindowBandWidthLimit = sectionColaChannelStruct.windowBandWidthLimit;
        WindowType = sectionColaChannelStruct.windowType;
        Hysteresis = sectionColaChannelStruct.Hysteresis;
      }

      public override string ToString()
      {
        return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; Name {7}; Channel {8}; NnbPulseByRevolution {9}; ConditionsMode {10}; IntervalMode {11}; TimeInterval {12}; EndMode {13}; StartMode {14}; StartTime {15}; EndTime {16}; OrderResolution {17}; Activated {18}; Orders {19}; StartFreq {20}; EndFreq {21}; FreqStep {22}; Harmonics {23}; TriggerLevel {24}; FreqPoints {25}; FreqMode {26}; WindowBandWidthLimit {27}; WindowType {28}; Hysteresis{29}.", GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, Name, Channel, NnbPulseByRevolution, ConditionsMode, IntervalMode, TimeInterval, EndMode, StartMode, StartTime, EndTime, OrderResolution, Activated, Orders, StartFreq, EndFreq, FreqStep, Harmonics, TriggerLevel, FreqPoints, FreqMode, WindowBandWidthLimit, WindowType, Hysteresis);
      }

      #region constructors

      public SectionTachoChannelColaChannel(SOT parent)
        : base(parent)
      {
        this.SectionType = Enums.SectionName.SectionTachoChannelColaChannel;
      }

      #endregion
    }

    #endregion

  }
}
