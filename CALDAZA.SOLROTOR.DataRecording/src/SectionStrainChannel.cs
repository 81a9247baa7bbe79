/*
 * Reads a strain channel's settings record from the shared binary reader into properties: ranges,
 * excitation, gage and bridge values, gain, filter, an offset value, and the calibration type and
 * date. Get registers the instance with Parent.AddSection and logs it before it calls the next
 * handler from Parent.NextOperation. GetOriginal skips registration, and GetData only reads. The
 * record's own offset value goes into OffsetData, while the Offset property stays 0 from Set. Both
 * chaining paths put the reader back at the record start when they finish.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
	using System;
	using System.Runtime.InteropServices;
	using ELSAVIO.Common.Enums;

	internal class SectionStrainChannel : ParentAndReader, ISectionStrainChannel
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
		public Single MinRange { get; protected set; }
		public Single MaxRange { get; protected set; }
		public Int32 Config { get; protected set; }
		public Int32 VexSource { get; protected set; }
		public Single VexValue { get; protected set; }
		public Single GageFactor { get; protected set; }
		public Single InitBridgeVoltage { get; protected set; }
		public Single GageResistance { get; protected set; }
		public Single PoissonRatio { get; protected set; }
		public Single LeadWireResistance { get; protected set; }
		public Single Gain { get; protected set; }
		public Single LowPassFilter { get; protected set; }
		public Single OffsetData { get; protected set; }
		public String CalibrationType { get; protected set; }
		public Double CalibrationDate { get; protected set; }

		public void Get(Int64 aStreamPosition)
		{
			// Marshal.SizeOf gives the size of the struct's unmanaged layout, including any
			// padding. Here it is used only for the log entry.
			Int32 sectionSize = Marshal.SizeOf<SectionStrainChannelStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionStrainChannelStruct>());
			Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			// This warning is logged on every call and shows Offset next to the reader position
			// after the struct read.
			ELSAVIO.Common.Logging.Logger.Warn($"Offset read and required: Try to use a calculated offset; {Offset}/{BR.BaseStream.Position}");
			Parent.NextOperation(SectionType).Get(Offset);
			Parent.DecrLogLevel();
			// The chained Get moved the reader, so this puts it back and the caller continues from
			// the record start.
			BR.BaseStream.Position = aStreamPosition;
		}

		public void GetData(Int64 aStreamPosition)
		{
			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionStrainChannelStruct>());
		}

		public void GetOriginal(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionStrainChannelStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionStrainChannelStruct>());
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			Parent.NextOperation(SectionType).Get(Offset);
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		private void Set(SectionStrainChannelStruct sectionStrainChannelStruct)
		{
			Version = sectionStrainChannelStruct.version;
			SectionName = Enums.SectionName.SectionStrainChannel.ToString();
			SectionId = -1;
			Offset = 0;
			Size = 0;
			HeaderOffset = 0;
			HeaderSize = 0;
			DataOffset = 0;
			Type = null;
			MinRange = sectionStrainChannelStruct.minRange;
			MaxRange = sectionStrainChannelStruct.maxRange;
			Config = sectionStrainChannelStruct.config;
			VexSource = sectionStrainChannelStruct.vexSource;
			VexValue = sectionStrainChannelStruct.vexValue;
			GageFactor = sectionStrainChannelStruct.gageFactor;
			InitBridgeVoltage = sectionStrainChannelStruct.initBridgeVoltage;
			GageResistance = sectionStrainChannelStruct.gageResistance;
			PoissonRatio = sectionStrainChannelStruct.poissonRatio;
			LeadWireResistance = sectionStrainChannelStruct.leadWireResistance;
			Gain = sectionStrainChannelStruct.gain;
			LowPassFilter = sectionStrainChannelStruct.lowPassFilter;
			// The struct's offset field goes into OffsetData so it does not clash with the section
			// Offset, which Set has just set to 0.
			OffsetData = sectionStrainChannelStruct.offset;
			CalibrationType = SOT.ToString(sectionStrainChannelStruct.calibrationType);
			// Kept as the raw Double; it is converted to a date only in ToString.
			CalibrationDate = sectionStrainChannelStruct.calibrationDate;
		}

		public override String ToString()
		{
			// DateTime.FromOADate turns CalibrationDate into a DateTime: the whole part counts
			// days and the fraction is the time of day, so 0.5 is noon on the base day. A value
			// outside the OLE Automation range makes it throw ArgumentException, and then ToString
			// fails.
			return String.Format(
				"{0}: "
				+ "Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; "
				+ "MinRange {7}; MaxRange {8}; Config {9}; VexSource {10}; VexValue {11}; "
				+ "GageFactor {12}; InitBridgeVoltage {13}; GageResistance {14}; PoissonRatio {15}; "
				+ "LeadWireResistance {16}; Gain {17}; LowPassFilter {18}; OffsetData {19}; "
				+ "CalibrationType {20}; CalibrationDate {21}.",
				GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
				MinRange, MaxRange, Config, VexSource, VexValue,
				GageFactor, InitBridgeVoltage, GageResistance, PoissonRatio,
				LeadWireResistance, Gain, LowPassFilter, OffsetData,
				CalibrationType, DateTime.FromOADate(CalibrationDate));
		}

		public SectionStrainChannel(SOT parent)
			:
			base(parent)
		{
			SectionType = Enums.SectionName.SectionStrainChannel;
		}
	}
}
