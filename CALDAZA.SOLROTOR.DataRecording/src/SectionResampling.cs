/*
 * Reads a fixed-size resampling settings record from the shared binary reader, copies its fields
 * into properties, and then hands control to the next section handler that Parent.NextOperation
 * picks for this section type. Get also registers the instance with Parent.AddSection and logs it.
 * GetOriginal logs and chains but does not register, and GetData only reads and copies. Both
 * chaining paths move the stream back to the record's start afterwards, so the caller's position
 * is the same when they return.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
	using System;
	using System.Runtime.InteropServices;

	internal class SectionResampling : ParentAndReader, ISectionResampling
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
		public Boolean Active { get; protected set; }
		public Single SampleFrequency { get; protected set; }
		public Int32 Blocksize { get; protected set; }

		public void Get(Int64 aStreamPosition)
		{
			// Unmanaged size of the record struct, used as the logged length and to find where the
			// next section starts: a record at 1000 with a size of 16 puts the next section at
			// 1016.
			Int32 sectionSize = Marshal.SizeOf<SectionResamplingStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionResamplingStruct>());
			Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			ELSAVIO.Common.Logging.Logger.Warn($"Offset read and required: Try to use a calculated offset; {Offset}/{BR.BaseStream.Position}");
			// Offset has just been reset to 0 by Set, so the next section's Get starts right
			// after this struct.
			Parent.NextOperation(SectionType).Get(aStreamPosition + sectionSize);
			Parent.DecrLogLevel();
			// The chained Get moved the reader, so it is put back at the record start and callers
			// can go on from their own position.
			BR.BaseStream.Position = aStreamPosition;
		}

		public void GetData(Int64 aStreamPosition)
		{
			// This path only reads and copies. It does not register, log or chain, and the stream
			// stays wherever the struct read leaves it.
			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionResamplingStruct>());
		}

		public void GetOriginal(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionResamplingStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionResamplingStruct>());
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			Parent.NextOperation(SectionType).Get(aStreamPosition + sectionSize);
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		private void Set(SectionResamplingStruct sectionResamplingStruct)
		{
			Version = sectionResamplingStruct.version;
			SectionName = Enums.SectionName.SectionResampling.ToString();
			SectionId = -1;
			Offset = 0;
			Size = 0;
			HeaderOffset = 0;
			HeaderSize = 0;
			DataOffset = 0;
			Type = null;
			// Any nonzero stored value maps to true, so a stored 2 gives Active = true.
			Active = sectionResamplingStruct.active != 0;
			SampleFrequency = sectionResamplingStruct.sampleFrequency;
			Blocksize = sectionResamplingStruct.blocksize;
		}

		public override String ToString()
		{
			return String.Format(
				"{0}: "
				+ "Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; "
				+ "Active {7}; SampleFrequency {8}; Blocksize {9}",
				GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
				Active, SampleFrequency, Blocksize);
		}

		public SectionResampling(SOT parent)
			:
			base(parent)
		{
			SectionType = Enums.SectionName.SectionResampling;
		}
	}
}
