/*
 * Reads a time filter's settings record from the shared binary reader into properties (filter
 * type, start and stop frequency, order and ripple) and hands control to the handler that
 * Parent.NextOperation picks for SectionTimeFilter. Get registers the instance with
 * Parent.AddSection and logs it, GetOriginal logs without registering, and GetData only reads and
 * copies. Both chaining paths restore the reader to the record start.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
	using System;
	using System.Runtime.InteropServices;
	using ELSAVIO.Common.Enums;

	internal class SectionTimeFilter : ParentAndReader, ISectionTimeFilter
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
		public TimeFilter TypeTimeFilter { get; protected set; }
		public Single StartFrequency { get; protected set; }
		public Single StopFrequency { get; protected set; }
		public Int64 Order { get; protected set; }
		public Single Ripple { get; protected set; }

		public void Get(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionTimeFilterStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionTimeFilterStruct>());
			// AddSection receives the record start rather than the reader position after the read,
			// so the registered position points at the struct itself.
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
			Set(Parent.GetFromBinaryReader<SectionTimeFilterStruct>());
		}

		public void GetOriginal(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionTimeFilterStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionTimeFilterStruct>());
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			Parent.NextOperation(SectionType).Get(Offset);
			// This is called after the chained Get returns, so sections further down the chain
			// finish their logging first.
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		private void Set(SectionTimeFilterStruct sectionTimeFilterStruct)
		{
			Version = sectionTimeFilterStruct.version;
			SectionName = Enums.SectionName.SectionTimeFilter.ToString();
			SectionId = -1;
			Offset = 0;
			Size = 0;
			HeaderOffset = 0;
			HeaderSize = 0;
			DataOffset = 0;
			Type = null;
			// The stored filter type is used directly as a TimeFilter value with no range check,
			// so an unknown number stays as an enum value with no name.
			TypeTimeFilter = sectionTimeFilterStruct.type;
			StartFrequency = sectionTimeFilterStruct.startFrequency;
			StopFrequency = sectionTimeFilterStruct.stopFrequency;
			Ripple = sectionTimeFilterStruct.ripple;
			Order = sectionTimeFilterStruct.order;
		}

		public override String ToString()
		{
			// The current culture formats the Single frequencies and the ripple, so a decimal
			// comma may appear.
			return String.Format(
				"{0}: "
				+ "Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; "
				+ "TypeTimeFilter {7}; StartFrequency {8}; StopFrequency {9}; Ripple {10}; "
				+ "Order {11}.",
				GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
				TypeTimeFilter, StartFrequency, StopFrequency, Ripple,
				Order);
		}

		public SectionTimeFilter(SOT parent)
			:
			base(parent)
		{
			// Set never changes this value, so an instance always reports SectionTimeFilter.
			SectionType = Enums.SectionName.SectionTimeFilter;
		}
	}
}
