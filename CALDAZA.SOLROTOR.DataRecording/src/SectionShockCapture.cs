using System;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using CALDAZA.SOLROTOR.Data.Recording.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  /// <summary>information of section SHOCKCAPTURE of MPA file<para>
  ///</para></summary>
  internal class SectionShockCapture : ParentAndReader, ISectionShockCapture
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
    /// <summary>Section enabled?<para>
    ///</para></summary>
    public bool Activated { get; protected set; }
    /// <summary>Name of the section<para>
    ///</para></summary>
    public string Name { get; protected set; }
    /// <summary>Pulse peak<para>
    ///</para></summary>
    public float PulsePeak { get; protected set; }
    /// <summary>Pulse duration<para>
    ///</para></summary>
    public float PulseDuration { get; protected set; }
    /// <summary>Number of different upper limits defined in the current section.<para>
    ///</para></summary>
    public int UpperLimitsCount { get; protected set; }
    /// <summary>Number of different lower limits defined in the current section.<para>
    ///</para></summary>
    public int LowerLimitsCount { get; protected set; }
    /// <summary>Upper limits values (one value by channel)<para>
    ///</para></summary>
    public float[] UpperLimits { get; protected set; }
    /// <summary>Lower limits values (one value by channel)<para>
    ///</para></summary>
    public float[] LowerLimits { get; protected set; }
    /// <summary>Type of reference<para>
    ///</para></summary>
    public int RefType { get; protected set; }
    /// <summary>Low pass filter value on exccitation channels (-1 if deactivated)<para>
    ///</para></summary>
    public float LowPassExc { get; protected set; }
    /// <summary>Low pass filter value on response channels (-1 if deactivated)<para>
    ///</para></summary>
    public float LowPassResp { get; protected set; }

    /// <summary>
    /// Unlike the tacho section, DecrLogLevel runs after the next section reader returns, so every
    /// following section logs one level deeper.
    /// </summary>
    public void Get(long aStreamPosition)
    {
      // Used only for the log entry.
      int dataSize = Marshal.SizeOf(typeof(SectionShockCaptureStruct));
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionShockCaptureStruct>());

      Parent.AddSection(aStreamPosition, this.SectionType, this.SectionName, this);

      Parent.DoLog(GetType().Name, ToString(), aStreamPosition, dataSize);

      // Now we can get next section. Try to use Offset definied in structure first (if no version history is known). Use calculated Offset if needed.
			Logger.Warn(String.Format("Offset read and required: Try to use a calculated offset; {0}/{1}", Offset, BR.BaseStream.Position));
      // Offset is always 0 after Set, so the next reader gets the stream position after this record.
      Parent.NextOperation(this.SectionType).Get(BR.BaseStream.Position);

			Parent.DecrLogLevel();

      // return to original position
      BR.BaseStream.Position = aStreamPosition;
    }

    /// <summary>
    /// Reads and fills the properties only: nothing is registered, logged or chained, and the
    /// stream is left after the struct.
    /// </summary>
    public void GetData(long aStreamPosition)
    {
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionShockCaptureStruct>());
    }

    /// <summary>
    /// Does the same work as Get but without AddSection.
    /// </summary>
    public void GetOriginal(long aStreamPosition)
    {
      int dataSize = Marshal.SizeOf(typeof(SectionShockCaptureStruct));
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionShockCaptureStruct>());

      Parent.DoLog(GetType().Name, ToString(), aStreamPosition, dataSize);

      // Now we can get next section. Try to use Offset definied in structure first (if no version history is known). Use calculated Offset if needed.
      Parent.NextOperation(this.SectionType).Get(BR.BaseStream.Position);

			Parent.DecrLogLevel();

      // return to original position
      BR.BaseStream.Position = aStreamPosition;
    }

    private void Set(SectionShockCaptureStruct sectionShockCaptureStruct)
    {
      Version = sectionShockCaptureStruct.version;
      SectionName = Enums.SectionName.SectionShockCapture.ToString();
      SectionId = -1;
      Offset = 0;
      Size = 0;
      HeaderOffset = 0;
      HeaderSize = 0;
      DataOffset = 0;
      Type = null;

      Activated = sectionShockCaptureStruct.activated !=0;
      Name = SOT.ToString(sectionShockCaptureStruct.name);
      // PulsePeak is taken from pulseDuration, the same source as PulseDuration.
      PulsePeak = sectionShockCaptureStruct.pulseDuration;
      PulseDuration = sectionShockCaptureStruct.pulseDuration;
      UpperLimitsCount = sectionShockCaptureStruct.upperLimitsCount;
      LowerLimitsCount = sectionShockCaptureStruct.lowerLimitsCount;
      // The arrays are assigned directly from the struct fields; the counts are copied separately
      // and are not checked against the array lengths.
      UpperLimits = sectionShockCaptureStruct.upperLimits;
      LowerLimits = sectionShockCaptureStruct.lowerLimits;
      RefType = sectionShockCaptureStruct.refType;
      LowPassExc = sectionShockCaptureStruct.lowPassExc;
      LowPassResp = sectionShockCaptureStruct.lowPassResp;
    }

    public override string ToString()
    {
      // The arrays go into the log through their default ToString, so they show as a type name,
      // not as values.
      return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; Activated {7}; Name {8}; PulsePeak {9}; PulseDuration {10}; UpperLimitsCount {11}; LowerLimitsCount {12}; UpperLimits {13}; LowerLimits {14}; RefType {15}; LowPassExc {16}; LowPassResp {17}.", GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, Activated, Name, PulsePeak, PulseDuration, UpperLimitsCount, LowerLimitsCount, UpperLimits, LowerLimits, RefType, LowPassExc, LowPassResp);
    }

    #region constructors

    public SectionShockCapture(SOT parent)
      : base(parent)
    {
      this.SectionType = Enums.SectionName.SectionShockCapture;
    }

    #endregion
  }
}
