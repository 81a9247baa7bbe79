/*
 * Reads a stepped-sine settings record from the shared binary reader into properties: start, end
 * and increment frequencies, delay, averaging, stepped type and the NMT fields. It then passes
 * control to the next section handler that Parent.NextOperation chooses for SectionSteppedSine.
 * Get registers the instance and logs it, GetOriginal logs without registering, and GetData only
 * reads and copies. After the chained call returns, the reader moves back to the record start so
 * the caller keeps its position.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
	using ELSAVIO.Common.Enums;
	using System;
	using System.Runtime.InteropServices;

	internal class SectionSteppedSine : ParentAndReader, ISectionSteppedSine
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
		public Single FreqStart { get; protected set; }
		public Single FreqEnd { get; protected set; }
		public Single FreqIncr { get; protected set; }
		public Single Delay { get; protected set; }
		public Single Averaging { get; protected set; }
		public SteppedType SteppedType { get; protected set; }
		public Int32 NmtActivated { get; protected set; }
		public Single NmtBandwith { get; protected set; }

		public void Get(Int64 aStreamPosition)
		{
			// This size is only passed to DoLog as the logged length. The position for the next
			// handler comes from Offset instead.
			Int32 sectionSize = Marshal.SizeOf<SectionSteppedSineStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionSteppedSineStruct>());
			// Registration comes after Set so that SectionName is already filled in; before Set
			// runs it is null.
			Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			ELSAVIO.Common.Logging.Logger.Warn($"Offset read and required: Try to use a calculated offset; {Offset}/{BR.BaseStream.Position}");
			Parent.NextOperation(SectionType).Get(Offset);
			// This runs only after the chained Get returns, so any logging by later sections
			// happens first.
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		public void GetData(Int64 aStreamPosition)
		{
			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionSteppedSineStruct>());
		}

		public void GetOriginal(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionSteppedSineStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionSteppedSineStruct>());
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			Parent.NextOperation(SectionType).Get(Offset);
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		private void Set(SectionSteppedSineStruct sectionSteppedSineSineStruct)
		{
			Version = sectionSteppedSineSineStruct.version;
			SectionName = Enums.SectionName.SectionSteppedSine.ToString();
			SectionId = -1;
			Offset = 0;
			Size = 0;
			HeaderOffset = 0;
			HeaderSize = 0;
			DataOffset = 0;
			Type = null;
			// Activated is stored as a number: 0 gives false and any other value gives true.
			Activated = sectionSteppedSineSineStruct.activated != 0;
			Name = SOT.ToString(sectionSteppedSineSineStruct.name);
			FreqStart = sectionSteppedSineSineStruct.freqStart;
			FreqEnd = sectionSteppedSineSineStruct.freqEnd;
			FreqIncr = sectionSteppedSineSineStruct.freqIncr;
			Delay = sectionSteppedSineSineStruct.delay;
			Averaging = sectionSteppedSineSineStruct.averaging;
			SteppedType = sectionSteppedSineSineStruct.SteppedType;
			// Unlike Activated, NmtActivated keeps its raw Int32 value and is not converted to a
			// Boolean.
			NmtActivated = sectionSteppedSineSineStruct.nmtActivated;
			NmtBandwith = sectionSteppedSineSineStruct.nmtBandwith;
		}

		public override String ToString()
		{
			// The SteppedType value is labelled StepType in the output, so log searches must use
			// that text.
			return String.Format(
				"{0}: "
				+ "Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; "
				+ "Activated {7}; Name {8}; FreqStart {9}; FreqEnd {10}; FreqIncr {11}; Delay {12}; "
				+ "Averaging {13}; StepType {14}; NmtActivated {15}; NmtBandwith {16}.",
				GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
				Activated, Name, FreqStart, FreqEnd, FreqIncr, Delay,
				Averaging, SteppedType, NmtActivated, NmtBandwith);
		}

		public SectionSteppedSine(SOT parent)
			:
			base(parent)
		{
			SectionType = Enums.SectionName.SectionSteppedSine;
		}
	}
}
