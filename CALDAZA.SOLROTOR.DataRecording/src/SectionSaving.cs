/*
 * Holds the saving settings record of a recording. GetData and GetOriginal read the fixed-size
 * struct from the shared reader at a given position and copy each field into a property, turning
 * nonzero flags into true. Get reads nothing: it registers and logs the instance with whatever
 * values its properties hold at that moment, then passes the position just past the record to the
 * handler that Parent.NextOperation picks for SectionSaving. GetOriginal logs and chains but does
 * not register, and afterwards it restores the stream to the record start.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
	using System;
	using System.Runtime.InteropServices;
	using ELSAVIO.Common.Enums;

	internal class SectionSaving : ParentAndReader, ISectionSaving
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
		public Boolean SaveToDisk { get; protected set; }
		public Boolean EveryAverages { get; protected set; }
		public Int32 DelayTime { get; protected set; }
		public Boolean CreateTimeHistory { get; protected set; }
		public Boolean SaveTimeHistoryToDisk { get; protected set; }
		public Boolean SaveTimeHistoryToWorkspace { get; protected set; }
		public Boolean SaveBlockDataToWorkspace { get; protected set; }
		public Boolean SaveBlockDataToDisk { get; protected set; }
		public Single Percentile { get; protected set; }
		public FrfMode Frf { get; protected set; }
		public Single EnvLow { get; protected set; }
		public Single EnvHigh { get; protected set; }

		public void Get(Int64 aStreamPosition)
		{
			// Unmanaged struct size. The next section is taken to start this many bytes after
			// aStreamPosition, so a size of 64 at position 200 gives 264.
			Int32 sectionSize = Marshal.SizeOf<SectionSavingStruct>();

			// Nothing is read before this call, so the registered instance carries values from an
			// earlier GetData or GetOriginal, or the defaults if neither has run.
			Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			Parent.NextOperation(SectionType).Get(aStreamPosition+sectionSize);
			Parent.DecrLogLevel();
		}

		public void GetData(Int64 aStreamPosition)
		{
			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionSavingStruct>());
		}

		public void GetOriginal(Int64 aStreamPosition)
		{
			Int32 sectionSize = Marshal.SizeOf<SectionSavingStruct>();

			BR.BaseStream.Position = aStreamPosition;
			Set(Parent.GetFromBinaryReader<SectionSavingStruct>());
			Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionSize);
			// The next handler starts wherever the struct read left the reader, not at a computed
			// aStreamPosition + sectionSize.
			Parent.NextOperation(SectionType).Get(BR.BaseStream.Position);
			Parent.DecrLogLevel();
			BR.BaseStream.Position = aStreamPosition;
		}

		private void Set(SectionSavingStruct sectionSavingStruct)
		{
			Version = sectionSavingStruct.version;
			SectionName = Enums.SectionName.SectionSaving.ToString();
			SectionId = -1;
			Offset = 0;
			Size = 0;
			HeaderOffset = 0;
			HeaderSize = 0;
			DataOffset = 0;
			Type = null;
			// Each flag is stored as a number, and any nonzero value becomes true.
			SaveToDisk = sectionSavingStruct.saveToDisk != 0;
			EveryAverages = sectionSavingStruct.everyAverages != 0;
			DelayTime = sectionSavingStruct.delayTime;
			CreateTimeHistory = sectionSavingStruct.createTimeHistory != 0;
			SaveTimeHistoryToDisk = sectionSavingStruct.saveTimeHistoryToDisk != 0;
			SaveTimeHistoryToWorkspace = sectionSavingStruct.saveTimeHistoryToWorkspace != 0;
			SaveBlockDataToWorkspace = sectionSavingStruct.saveBlockDataToWorkspace != 0;
			SaveBlockDataToDisk = sectionSavingStruct.saveBlockDataToDisk != 0;
			Percentile = sectionSavingStruct.percentile;
			Frf = sectionSavingStruct.frf;
			EnvLow = sectionSavingStruct.envLow;
			EnvHigh = sectionSavingStruct.envHigh;
		}

		public override String ToString()
		{
			return String.Format(
				"{0}: "
				+ "Version {1}; SectionType {2}; SectionName {3}; SectionId {4}; Offset {5}; Size {6}; SaveToDisk {7}; EveryAverages {8}; "
				+ "DelayTime {9}; CreateTimeHistory {10}; SaveTimeHistoryToDisk {11}; SaveTimeHistoryToWorkspace {12}; SaveBlockDataToWorkspace {13}; "
				+ "SaveBlockDataToDisk {14}; Percentile {15}; Frf {16}; EnvLow {17}; EnvHigh {18}",
				GetType().Name, Version, SectionType, SectionName, SectionId, Offset, Size,
				SaveToDisk, EveryAverages, DelayTime, CreateTimeHistory, SaveTimeHistoryToDisk, SaveTimeHistoryToWorkspace, SaveBlockDataToWorkspace,
				SaveBlockDataToDisk, Percentile, Frf, EnvLow, EnvHigh);
		}

		public SectionSaving(SOT parent)
			:
			base(parent)
		{
			// SectionType is fixed here and Set never changes it. Get uses it to register the
			// section and to choose the next handler.
			SectionType = Enums.SectionName.SectionSaving;
		}
	}
}
