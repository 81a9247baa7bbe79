/*
 * Reads a temperature channel's settings record from the shared binary reader into properties:
 * ranges, thermocouple and RTD settings, the CJC and Iex values, A, B and C, and the calibration
 * type, date and comment. Get registers the instance and logs it, then calls the next handler that
 * Parent.NextOperation gives for SectionTempChannel. GetOriginal does the same without
 * registering, and GetData only reads and copies. Both chaining paths put the reader back at the
 * record start once the next handler returns.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
	using System;
	using System.Runtime.InteropServices;
	using ELSAVIO.Common.Enums;

	internal class SectionTempChannel : ParentAndReader, ISectionTempChannel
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
		public Int32 ThermoCoupleType { get; protected set; }
		public Int32 CJCSource { get; protected set; }
		public Single CJCValue { get; protected set; }
		public Int32 RTDType { get; protected set; }
		public Single Ro { get; protected set; }
		public Int32 Configuration { get; protected set; }
		public Int32 IexSource { get; protected set; }
		public Single IexValue { get; protected set; }
		public Single A { get; protected set; }
		public Single B { get; protected set; }
		public Single C { get; protected set; }
		public String CalibrationType { get; protected set; }
		public Double CalibrationDate { get; protected set; }
		public String Comment { get; protected set; }

		public void Get(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionTempChannelStruct>();

			// The reader is moved to the record start before the struct is read, because other
			// sections share it and may have left it elsewhere.
			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionTempChannelStruct>());
			Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			ELSAVIO.Common.Logging.Logger.Warn($"Offset read and required: Try to use a calculated offset; {Offset}/{BR.BaseStream.Position}");
			Parent.NextOperation(SectionType).Get(Offset);
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		public void GetData(Int64 aStreamPosition)
		{
			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionTempChannelStruct>());
		}

		public void GetOriginal(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionTempChannelStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionTempChannelStruct>());
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			Parent.NextOperation(SectionType).Get(Offset);
			Parent.DecrLogLevel();
			// Putting the position back lets the caller read the record again or carry on from the
			// same place.
			BR.BaseStream.Position = aStreamPosition;
		}

		private void Set(SectionTempChannelStruct sectionTempChannelStruct)
		{
			Version = sectionTempChannelStruct.version;
			SectionName = Enums.SectionName.SectionTempChannel.ToString();
			SectionId = -1;
			Offset = 0;
			Size = 0;
			HeaderOffset = 0;
			HeaderSize = 0;
			DataOffset = 0;
			Type = null;
			MinRange = sectionTempChannelStruct.minRange;
			MaxRange = sectionTempChannelStruct.maxRange;
			ThermoCoupleType = sectionTempChannelStruct.thermoCoupleType;
			// Struct fields with an "a" prefix map to properties without it, and their values are
			// copied unchanged.
			CJCSource = sectionTempChannelStruct.aCJCSource;
			CJCValue = sectionTempChannelStruct.aCJCValue;
			RTDType = sectionTempChannelStruct.aRTDType;
			Ro = sectionTempChannelStruct.ro;
			Configuration = sectionTempChannelStruct.configuration;
			IexSource = sectionTempChannelStruct.iexSource;
			IexValue = sectionTempChannelStruct.iexValue;
			A = sectionTempChannelStruct.a;
			B = sectionTempChannelStruct.b;
			C = sectionTempChannelStruct.c;
			// CalibrationType and Comment are text fields converted with SOT.ToString; the other
			// fields are plain numeric copies.
			CalibrationType = SOT.ToString(sectionTempChannelStruct.calibrationType);
			CalibrationDate = sectionTempChannelStruct.calibrationDate;
			Comment = SOT.ToString(sectionTempChannelStruct.comment);
		}

		public override String ToString()
		{
			// String.Format uses the current culture for the Single values and for the DateTime
			// from DateTime.FromOADate, so the text can differ between machines. An out-of-range
			// CalibrationDate makes FromOADate throw ArgumentException.
			return String.Format(
				"{0}: "
				+ "Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; "
				+ "MinRange {7}; MaxRange {8}; ThermoCoupleType {9}; CJCSource {10}; CJCValue {11}; "
				+ "RTDType {12}; Ro {13}; Configuration {14}; IexSource {15}; IexValue {16}; A {17}; "
				+ "B {18}; C {19}; CalibrationType {20}; CalibrationDate {21}; Comment {22}.",
				GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
				MinRange, MaxRange, ThermoCoupleType, CJCSource, CJCValue,
				RTDType, Ro, Configuration, IexSource, IexValue, A,
				B, C, CalibrationType, DateTime.FromOADate(CalibrationDate), Comment);
		}

		public SectionTempChannel(SOT parent)
			:
			base(parent)
		{
			// The constructor sets only SectionType. All other properties keep their defaults (0,
			// false or null) until Set runs.
			SectionType = Enums.SectionName.SectionTempChannel;
		}
	}
}
