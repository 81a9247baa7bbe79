using System;
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using CALDAZA.SOLROTOR.Data.Recording.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  /// <summary>The different informations for the sound measurements are stored in this section<para>
  ///</para></summary>
  internal class SectionSound : ParentAndReader, ISectionSound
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
    /// <summary>enabled when Sound Section is used; else not defined<para>
    ///</para></summary>
    public bool Activated { get; protected set; }
    /// <summary>Name of the section<para>
    ///</para></summary>
    public string Name { get; protected set; }
    /// <summary>The sound intensity<para>
    ///</para></summary>
    public int SoundIntensity { get; protected set; }
    /// <summary>The sound power radiated by the source<para>
    ///</para></summary>
    public int SoundPower { get; protected set; }
    /// <summary>Transmission loss of the sound through the box walls<para>
    ///</para></summary>
    public int SoundTransmissionLoss { get; protected set; }
    /// <summary>Density in kg/m3 - used to convert the power in watts to db<para>
    ///</para></summary>
    public float Density { get; protected set; }
    /// <summary>Distance in meter between the microphone and the source (required for the ISO3744)<para>
    ///</para></summary>
    public float Distance { get; protected set; }
    /// <summary>Segment height in meters<para>
    ///</para></summary>
    public float SegmentHeight { get; protected set; }
    /// <summary>Segment width in meters<para>
    ///</para></summary>
    public float SegmentWidth { get; protected set; }
    /// <summary>Sound Pression Level in dB<para>
    ///</para></summary>
    public float[] SoundPressureLevel { get; protected set; }
    /// <summary>Standard ISO_3744, ISO_3745,...<para>
    ///</para></summary>
    public ISO_374x Standard { get; protected set; }
    /// <summary>Measurement surface, please use one of the constant description (SURFACE_*)<para>
    ///</para></summary>
    public int Surface { get; protected set; }
    /// <summary>For room only - Number of reflecting planes in the hemi-anechoic room<para>
    ///</para></summary>
    public int ReflectingPlanes { get; protected set; }
    /// <summary>Radius in normalized units<para>
    ///</para></summary>
    public float Radius { get; protected set; }
    /// <summary>Length of the enveloping parrallelepiped<para>
    ///</para></summary>
    public float Length { get; protected set; }
    /// <summary>Width of the enveloping parrallelepiped<para>
    ///</para></summary>
    public float Width { get; protected set; }
    /// <summary>Height of the enveloping parrallelepiped<para>
    ///</para></summary>
    public float Height { get; protected set; }
    /// <summary>Segments included in the measurement<para>
    ///</para></summary>
    public SectionSoundStruct.Segment[] Segments { get; protected set; }
    /// <summary>Number of microphones<para>
    ///</para></summary>
    public int Mikes { get; protected set; }
    /// <summary>Position of the microphones<para>
    ///</para></summary>
    public int MikePos { get; protected set; }
    /// <summary>Indication of a moving measurementŸan ISO 3745 test<para>
    ///</para></summary>
    public int Roving { get; protected set; }

    /// <summary>
    /// Reads the struct, registers and logs it, then chains to the next section; the log level is
    /// lowered after the chain returns.
    /// </summary>
    public void Get(long aStreamPosition)
    {
      // Used only for the log entry.
      int dataSize = Marshal.SizeOf(typeof(SectionSoundStruct));
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionSoundStruct>());

      Parent.AddSection(aStreamPosition, this.SectionType, this.SectionName, this);

      Parent.DoLog(GetType().Name, ToString(), aStreamPosition, dataSize);

      // Now we can get next section. Try to use Offset definied in structure first (if no version history is known). Use calculated Offset if needed.
			Logger.Warn(String.Format("Offset read and required: Try to use a calculated offset; {0}/{1}", Offset, BR.BaseStream.Position));
      // Offset is always 0 after Set, so the next reader gets position 0.
      Parent.NextOperation(this.SectionType).Get(Offset);

			Parent.DecrLogLevel();

      // return to original position
      BR.BaseStream.Position = aStreamPosition;
    }

    /// <summary>
    /// Reads and fills the properties only, with no registration, log or chain.
    /// </summary>
    public void GetData(long aStreamPosition)
    {
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionSoundStruct>());
    }

    /// <summary>
    /// Does the same work as Get but without AddSection.
    /// </summary>
    public void GetOriginal(long aStreamPosition)
    {
      int dataSize = Marshal.SizeOf(typeof(SectionSoundStruct));
      BR.BaseStream.Position = aStreamPosition;

      this.Set(Parent.GetFromBinaryReader<SectionSoundStruct>());

      Parent.DoLog(GetType().Name, ToString(), aStreamPosition, dataSize);

      // Now we can get next section. Try to use Offset definied in structure first (if no version history is known). Use calculated Offset if needed.
      Parent.NextOperation(this.SectionType).Get(Offset);

			Parent.DecrLogLevel();

      // return to original position
      BR.BaseStream.Position = aStreamPosition;
    }

    /// <summary>
    /// Copies the struct fields, including SoundPressureLevel and Segments, into the properties.
    /// </summary>
    private void Set(SectionSoundStruct sectionSoundStruct)
    {
      Version = sectionSoundStruct.version;
      SectionName = Enums.SectionName.SectionSound.ToString();
      SectionId = -1;
      Offset = 0;
      Size = 0;
      HeaderOffset = 0;
      HeaderSize = 0;
      DataOffset = 0;
      Type = null;

      Activated = sectionSoundStruct.activated != 0;
      Name = SOT.ToString(sectionSoundStruct.name);
      SoundIntensity = sectionSoundStruct.soundIntensity;
      SoundPower = sectionSoundStruct.soundPower;
      SoundTransmissionLoss = sectionSoundStruct.soundTransmissionLoss;
      Density = sectionSoundStruct.density;
      Distance = sectionSoundStruct.distance;
      SegmentHeight = sectionSoundStruct.segmentHeight;
      SegmentWidth = sectionSoundStruct.segmentWidth;
      SoundPressureLevel = sectionSoundStruct.soundPressureLevel;

      // Standard is copied straight from the file as the enum, with no check that the value is
      // defined.
      Standard = sectionSoundStruct.standard;
      Surface = sectionSoundStruct.surface;
      ReflectingPlanes = sectionSoundStruct.reflectingPlanes;
      Radius = sectionSoundStruct.radius;
      Length = sectionSoundStruct.length;
      Width = sectionSoundStruct.width;
      Height = sectionSoundStruct.height;
      Segments = sectionSoundStruct.segments;

      Mikes = sectionSoundStruct.mikes;
      MikePos = sectionSoundStruct.mikePos;
      Roving = sectionSoundStruct.roving;
    }

    public override string ToString()
    {
      // The array properties go into the log through their default ToString, so the log shows no
      // element values.
      return string.Format("{0}: Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; Activated {7}; Name {8}; SoundIntensity {9}; SoundPower {10}; SoundTransmissionLoss {11}; Density {12}; Distance {13}; SegmentHeight {14}; SegmentWidth {15}; SoundPressureLevel {16}; Standard {17}; Surface {18}; ReflectingPlanes {19}; Radius {20}; Length {21}; Width {22}; Height {23}; Segments {24}; Mikes {25}; MikePos {26}; Roving {27}.", GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size, Activated, Name, SoundIntensity, SoundPower, SoundTransmissionLoss, Density, Distance, SegmentHeight, SegmentWidth, SoundPressureLevel, Standard, Surface, ReflectingPlanes, Radius, Length, Width, Height, Segments, Mikes, MikePos, Roving);
    }

    #region constructors

    public SectionSound(SOT parent)
      : base(parent)
    {
      this.SectionType = Enums.SectionName.SectionSound;
    }

    #endregion
  }
}
