/*
 * Maps a setup record onto read-only properties and continues the section chain. The record holds
 * name, creator, layout and workspace strings, grouping flags, a master and a data source. Get
 * registers and logs from the current property values and forwards to the record start plus its
 * size, without reading. GetData seeks and reads. GetOriginal reads, logs and forwards from the
 * position after the read, then restores the stream.
 */
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal class SectionSetup : ParentAndReader, ISectionSetup
    {
        #region Properties and Members with initializer

        #region ISectionBasics implementation
        public int Version { get; protected set; }
        public SectionName SectionType { get; protected set; }
        public int SectionId { get; protected set; }
        public String SectionName { get; protected set; }
        public Int64 Offset { get; protected set; }
        public Int64 Size { get; protected set; }
        public Int64 HeaderOffset { get; protected set; }
        public Int64 HeaderSize { get; protected set; }
        public Int64 DataOffset { get; protected set; }
        public System.Type Type { get; protected set; }
        #endregion

        public bool IsDefault { get; protected set; }
        public String Name { get; protected set; }
        public bool IsGroupDataInSameWs { get; protected set; }
        public bool IsGroupChannels { get; protected set; }
        public string WorkspacePrefixName { get; protected set; }
        public string ParametersLayout { get; protected set; }
        public string Creator { get; protected set; }
        public bool IsGroupFunctions { get; protected set; }
        public bool IsGeometry { get; protected set; }
        public bool IsAutoMetadata { get; protected set; }
        public SetupMaster Master { get; protected set; }
        public DataSource DataSource { get; protected set; }


        #endregion
        /// <summary>
        /// Nothing is read here, and only Set assigns SectionName, so AddSection receives null
        /// unless GetData or GetOriginal already ran.
        /// </summary>
        public void Get(Int64 aStreamPosition)
        {
            var sectionTypeSize = Marshal.SizeOf<SectionSetupStruct>();
            Parent.AddSection(aStreamPosition, SectionType, SectionName, this);
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            // The follower's start is computed: a start of 500 and a 300-byte struct give 800,
            // whatever BR's position is.
            Parent.NextOperation(SectionType).Get(aStreamPosition + sectionTypeSize);
            Parent.DecrLogLevel();
        }
        public void GetData(Int64 aStreamPosition)
        {
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionSetupStruct>());
        }
        /// <summary>
        /// The follower begins where the read stopped, which matches Get's computed start only if
        /// the read consumes exactly Marshal.SizeOf bytes.
        /// </summary>
        public void GetOriginal(Int64 aStreamPosition)
        {
            var sectionTypeSize = Marshal.SizeOf<SectionSetupStruct>();
            BR.BaseStream.Position = aStreamPosition;
            Set(Parent.GetFromBinaryReader<SectionSetupStruct>());
            Parent.DoLog(GetType().Name, ToString(), aStreamPosition, sectionTypeSize);
            Parent.NextOperation(SectionType).Get(BR.BaseStream.Position);
            Parent.DecrLogLevel();
            // Returns the shared reader to the caller's position after the follower chain has run.
            BR.BaseStream.Position = aStreamPosition;
        }
        /// <summary>
        /// Unlike the other readers, which use a constant enum name, this takes SectionName from
        /// the record's name field, the same text as Name.
        /// </summary>
        private void Set(SectionSetupStruct sectionSetupStruct)
        {
            Version = sectionSetupStruct.version;
            SectionName = SOT.ToString(sectionSetupStruct.name);
            SectionId = -1;
            Offset = 0;
            Size = 0;
            HeaderOffset = 0;
            HeaderSize = 0;
            DataOffset = 0;
            Type = null;
            // Each flag is true for any nonzero value, for example 3, and false only for 0.
            IsDefault = sectionSetupStruct.isDefault != 0 ? true : false;
            Name = SOT.ToString(sectionSetupStruct.name);
            IsGroupDataInSameWs = sectionSetupStruct.isGroupDataInSameWs != 0 ? true : false;
            IsGroupChannels = sectionSetupStruct.isGroupChannels != 0 ? true : false;
            WorkspacePrefixName = SOT.ToString(sectionSetupStruct.workspacePrefixName);
            ParametersLayout = SOT.ToString(sectionSetupStruct.parametersLayout);
            Creator = SOT.ToString(sectionSetupStruct.creator);
            IsGroupFunctions = sectionSetupStruct.isGroupFunctions != 0 ? true : false;
            IsGeometry = sectionSetupStruct.isGeometry != 0 ? true : false;
            IsAutoMetadata = sectionSetupStruct.isAutoMetadata != 0 ? true : false;
            // Master and DataSource are assigned straight from the record's fields with no mapping
            // step.
            Master = sectionSetupStruct.aMaster;
            DataSource = sectionSetupStruct.aDataSource;
        }

        /// <summary>
        /// Unlike the other readers' text, this leaves out SectionType, SectionName, SectionId,
        /// Offset and Size; indices 0 to 13 must line up with the arguments.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0}: Version {1}; IsDefault {2}; Name {3}; IsGroupDataInSameWs {4}; IsGroupChannels {5};"
        + " WorkspacePrefixName {6}; ParametersLayout {7}; Creator {8}; IsGroupFunctions {9}; IsGeometry {10}; IsAutoMetadata {11};"
        + " Master {12}; DataSource {13}",
                GetType().Name, Version,
                IsDefault, Name, IsGroupDataInSameWs, IsGroupChannels, WorkspacePrefixName, ParametersLayout,
                Creator, IsGroupFunctions, IsGeometry, IsAutoMetadata, Master, DataSource);
        }

        /// <summary>
        /// SectionType is SectionSetupData, the key that AddSection and NextOperation receive, and
        /// Set never changes it.
        /// </summary>
        public SectionSetup(SOT parent) : base(parent)
        {
            SectionType = Enums.SectionName.SectionSetupData;
        }
    }
}
