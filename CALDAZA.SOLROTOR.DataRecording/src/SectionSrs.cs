/*
 * Reads a fixed-size SRS settings record from the shared binary reader into properties, including
 * a name string and a Limits array, and passes control to the handler that Parent.NextOperation
 * returns for SectionSRS. Get registers the instance with Parent.AddSection before it logs and
 * chains. GetOriginal logs and chains without registering, and GetData only reads. Both chaining
 * paths put the reader back at the record start when the next handler returns.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
	using System;
	using System.Runtime.InteropServices;
	using ELSAVIO.Common.Enums;

	internal class SectionSRS : ParentAndReader, ISectionSRS
	{
		public Int32 Version { get; protected set; }
		public Enums.SectionName SectionType { get; protected set; }
		public Int32 SectionId { get; protected set; }
		public String SectionName { get; protected set; }
		public Int64 Offset { get; protected set; }
		public Int64 Size { get; protected set; }
		public Int64 HeaderOffset { get; protected set; }
		public Int64 HeaderSize { get; protected set; }
		public Int64 DataOffset { get; protected set; }
		public Type Type { get; protected set; }
		public Boolean Activated { get; protected set; }
		public String Name { get; protected set; }
		public Single FreqMin { get; protected set; }
		public Single FreqMax { get; protected set; }
		public Single OctaveSpacing { get; protected set; }
		public Single SdofDamping { get; protected set; }
		public Boolean DcOffset { get; protected set; }
		public Boolean Drift { get; protected set; }
		public Single[] Limits { get; protected set; }

		public void Get(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionSrsStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionSrsStruct>());
			Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			// The warning shows Offset next to the reader position after the struct read, so the
			// two can be compared in the log.
			ELSAVIO.Common.Logging.Logger.Warn($"Offset read and required: Try to use a calculated offset; {Offset}/{BR.BaseStream.Position}");
			Parent.NextOperation(SectionType).Get(Offset);
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		public void GetData(Int64 aStreamPosition)
		{
			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionSrsStruct>());
		}

		public void GetOriginal(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionSrsStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionSrsStruct>());
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			Parent.NextOperation(SectionType).Get(Offset);
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		private void Set(SectionSrsStruct sectionSrsStruct)
		{
			Version = sectionSrsStruct.version;
			SectionName = Enums.SectionName.SectionSRS.ToString();
			SectionId = -1;
			Offset = 0;
			Size = 0;
			HeaderOffset = 0;
			HeaderSize = 0;
			DataOffset = 0;
			Type = null;
			Activated = sectionSrsStruct.activated != 0;
			// The raw name field is turned into a string with SOT.ToString. The other scalar
			// fields are copied unchanged.
			Name = SOT.ToString(sectionSrsStruct.name);
			FreqMin = sectionSrsStruct.freqMin;
			FreqMax = sectionSrsStruct.freqMax;
			OctaveSpacing = sectionSrsStruct.octaveSpacing;
			SdofDamping = sectionSrsStruct.sdofDamping;
			DcOffset = sectionSrsStruct.dcOffset != 0;
			Drift = sectionSrsStruct.drift != 0;
			// Assigning an array copies only the reference, so the property and the struct field
			// point to the same array.
			Limits = sectionSrsStruct.limits;
		}

		public override String ToString()
		{
			// String.Format with no format provider uses the current culture, so Single values
			// such as FreqMin may print with a decimal comma.
			return String.Format(
				"{0}: "
				+ "Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; "
				+ "Activated {7}; Name {8}; FreqMin {9}; FreqMax {10}; OctaveSpacing {11}; SdofDamping {12}; "
				+ "DcOffset {13}; Drift {14}; Limits {15}.",
				GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
				Activated, Name, FreqMin, FreqMax, OctaveSpacing, SdofDamping,
				DcOffset, Drift, Limits);
		}

		public SectionSRS(SOT parent)
			:
			base(parent)
		{
			// SectionType is set once here and Set leaves it alone. Get uses it for AddSection and
			// NextOperation.
			SectionType = Enums.SectionName.SectionSRS;
		}
	}
}
