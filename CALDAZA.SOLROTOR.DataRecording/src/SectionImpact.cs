using System;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using CALDAZA.SOLROTOR.Data.Recording.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  /// <summary>information of section IMPACT of MPA file<para>
  ///</para></summary>
  internal class SectionImpact : ParentAndReader, ISectionImpact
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

    /// <summary>
    /// Reads the struct, registers and logs it, then chains to the next section; the log level is
    /// lowered only after the chain returns.
    /// </summary>
    public void Get(long aStreamPosition)
    {
      // Used only for the log entry.
      int dataSize = Marshal.SizeOf(typeof(SectionImpactStruct));
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionImpactStruct>());

      Parent.AddSection(aStreamPosition, this.SectionType, this.SectionName, this);

      Parent.DoLog(GetType().Name, ToString(), aStreamPosition, dataSize);

      // Now we can get next section. Try to use Offset definied in structure first (if no version history is known). Use calculated Offset if needed.
			Logger.Warn(String.Format("Offset read and required: Try to use a calculated offset; {0}/{1}", Offset, BR.BaseStream.Position));
      // Offset holds the calculated position right after the struct.
      Parent.NextOperation(this.SectionType).Get(Offset);

			Parent.DecrLogLevel();

      // return to original position
      BR.BaseStream.Position = aStreamPosition;
    }

    /// <summary>
    /// Reads and fills the properties only, with no registration, log or chain; the stream stays
    /// after the struct.
    /// </summary>
    public void GetData(long aStreamPosition)
    {
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionImpactStruct>());
    }

    /// <summary>
    /// Does the same work as Get but without AddSection.
    /// </summary>
    public void GetOriginal(long aStreamPosition)
    {
      int dataSize = Marshal.SizeOf(typeof(SectionImpactStruct));
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionImpactStruct>());

      Parent.DoLog(GetType().Name, ToString(), aStreamPosition, dataSize);

      // Now we can get next section. Try to use Offset definied in structure first (if no version history is known). Use calculated Offset if needed.
      Parent.NextOperation(this.SectionType).Get(Offset);

			Parent.DecrLogLevel();

      // return to original position
      BR.BaseStream.Position = aStreamPosition;
    }

    private void Set(SectionImpactStruct sectionImpactStruct)
    {
      Version = sectionImpactStruct.version;
      SectionName = Enums.SectionName.SectionImpact.ToString();
      SectionId = -1;
      Offset = BR.BaseStream.Position;
      Size = 0;
      HeaderOffset = 0;
      HeaderSize = 0;
      DataOffset = 0;
      Type = null;

      // Only the activated flag is read from this struct; a non-zero value counts as true.
      Activated = sectionImpactStruct.activated != 0;
    }

    public override string ToString()
    {
      return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; Activated {7}.", GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, Activated);
    }

    #region constructors

    public SectionImpact(SOT parent)
      : base(parent)
    {
      this.SectionType = Enums.SectionName.SectionImpact;
    }

    #endregion
  }
}
