namespace CALDAZA.SOLROTOR.Data.Recording
{
  #region libraries
  using CALDAZA.SOLROTOR.Data.Recording;
  using CALDAZA.SOLROTOR.Data.Recording.Enums;
  using ELSAVIO.Common;
  using ELSAVIO.Common.Database;
  using ELSAVIO.Common.Enums;
  using ELSAVIO.Common.Logging;
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Diagnostics;
  using System.IO;
  using System.Linq;
  using System.Runtime.InteropServices;
  using System.Text;

  #endregion

  /// <summary>
  /// 
  /// </summary>
  public partial class SOT : IDisposable
  {
    #region fields

    /// <summary>
    /// 
    /// </summary>
    private Stopwatch sw = new Stopwatch();


    /// <summary>
    /// 
    /// </summary>
    internal SortedDictionary<long, KeyValuePair<long, string>> SortedContent = new SortedDictionary<long, KeyValuePair<long, string>>();


    /// <summary>
    /// 
    /// </summary>
    internal Dictionary<SectionName, IGetTableOfContentOrSection> SectionUsesStruct;

    /// <summary>
    /// 
    /// </summary>
    internal ILookup<SectionName, KeyValuePair<ISectionBasics, long>> LookupSections;
    #endregion

    #region properties

    /// <summary>
    /// Gets or sets the recorder file full name.
    /// </summary>
    /// <value>
    /// The recorder file full name.
    /// </value>
    private string RecorderFullPathName { get; set; }


    /// <summary>
    /// Gets or sets the overview file full name.
    /// </summary>
    /// <value>
    /// The overview file full name.
    /// </value>
    private string OverviewFullPathName { get; set; }


    /// <summary>
    /// 
    /// </summary>
    private float RecorderFileSize { get; set; }


    /// <summary>
    /// 
    /// </summary>
    private float OverviewFileSize { get; set; }


    /// <summary>
    /// 
    /// </summary>
    protected FileStream FileStream { get; set; }


    /// <summary>
    /// 
    /// </summary>
    protected internal BinaryReader BinaryReader { get; set; }


    /// <summary>
    /// 
    /// </summary>
    private SectionInputChannel SectionInputChannel { get; set; }


    /// <summary>
    /// 
    /// </summary>
    private SectionProcessing SectionProcessing { get; set; }


    /// <summary>
    /// 
    /// </summary>
    private SectionAcquisition SectionAcquisition { get; set; }

    #endregion

    #region methods

    /// <summary>
    /// Nexts the operation.
    /// </summary>
    /// <param name="aSectionType">Type of the a section.</param>
    /// <returns></returns>
    internal IGetTableOfContentOrSection NextOperation(SectionName aSectionType)
    {
      // Falls back to a NoOperation for any section type without an entry in SectionUsesStruct, so
      // an unknown type in the table of contents yields an object rather than a
      // KeyNotFoundException. SectionUsesStruct is set only by Init, so this must run after
      // ReadConfiguration has called Init.
      SectionName secion = aSectionType;

      if (this.SectionUsesStruct.ContainsKey(secion))
      {
        return this.SectionUsesStruct[secion];
      }
      else
      {
        return new NoOperation(this);
      }
    }

    /// <summary>
    /// 
    /// </summary>
    internal long BytesRead { get; set; }


    /// <summary>
    /// 
    /// </summary>
    internal Dictionary<Int64, Tuple<SectionName, string, ISectionBasics, Int64>> Sections { get; set; }


    /// <summary>
    /// Records the actual target.
    /// <para>Only needed for project of the solution</para>
    /// <para>in the productiv application it is no longer in use</para>
    /// </summary>
    /// <param name="className">Name of the actual class.</param>
    /// <param name="message">The Message to log.</param>
    /// <param name="position">The actual position.</param>
    /// <param name="bytesRead">The bytes read.</param>
    protected internal void DoLog(string className, string message, Int64 position, Int64 bytesRead)
    {
      // Reads of zero or fewer bytes leave both the byte counter and the range log unchanged.
      if (bytesRead > 0)
      {
        // The count grows before the duplicate check, so a second read at an already logged
        // position still adds to BytesRead even though its range is not recorded.
        this.BytesRead += bytesRead;

        if (this.SortedContent.ContainsKey(position))
        {
          // The first class logged at a position keeps that entry; later reads at the same start
          // offset are reported and dropped.
          Logger.Error(string.Format("Position {0} already in dictionary. Should not happen.", position));
          return;
        }

        // Keyed by start offset, so the sorted dictionary lists ranges in file order. Each value
        // holds the length and the reading class, for example position 128 with 64 bytes covers
        // bytes 128 to 191.
        this.SortedContent[position] = new KeyValuePair<long, string>(bytesRead, className);
      }

    }

    /// <summary>
    /// 
    /// </summary>
    protected internal void DecrLogLevel()
    {

    }


    /// <summary>
    /// Reads the configuration.
    /// <para> Walkes through the file top down and reads the configured sections. Stores the positions of the sections in a dictionary for later use (acces from any position in file).</para>
    /// </summary>
    public void ReadConfiguration()
    {
      // The reader must exist before Init, because the section objects built there read through
      // this.BinaryReader. This opens the file and throws if the recorder file is missing or
      // cannot be opened for read and write.
      this.GetBinaryReader();

      // Init has to run before the table of contents is walked, because NextOperation looks up
      // SectionUsesStruct, which is null until this point.
      this.Init();

      Logger.Info(string.Format("--- Begin: Recorder '{0}' ---", Path.GetFileName(RecorderFullPathName)));

      this.sw.Restart();

      TableOfContent aTableOfContent = new TableOfContent(this);
      // The walk starts at offset 0. Each section it reaches registers itself through AddSection
      // and records its byte range through DoLog.
      aTableOfContent.Get(0);

      this.sw.Stop();

      Logger.Info(string.Format("--- End  : Recorder '{0}' ---", Path.GetFileName(RecorderFullPathName)));

      // The missing figure is the file size minus the bytes counted by DoLog. It can be negative
      // if overlapping or repeated reads were counted twice.
      Logger.Info(string.Format("--- {0} of {1} bytes read ({2} bytes missing). Duration {3:ss\\.fff} seconds.",
        this.BytesRead, this.RecorderFileSize, this.RecorderFileSize - BytesRead, this.sw.Elapsed
        ));

      foreach (var item in this.SortedContent)
      {
        // Prints each range as first byte, last byte, length and class; the last byte is the start
        // plus the length minus 1.
        Logger.Info(string.Format("{0,10} - {1,10}: {2,10} ({3})", item.Key, item.Key + item.Value.Key - 1, item.Value.Key, item.Value.Value));
      }


      // Depends on the walk above having filled Sections, so it must stay the last step.
      this.PrepareFor();
    }


    /// <summary>
    /// Prepares for accessing file in any order.
    /// </summary>
    internal void PrepareFor()
    {
      // Sorting by stream position makes First() below return the section that comes earliest in
      // the file for each type.
      var tmp = from a in this.Sections
                orderby a.Key
                select a;

      this.LookupSections =
        tmp.ToLookup(
          x => x.Value.Item1,
          x => new KeyValuePair<ISectionBasics, long>(x.Value.Item3, x.Value.Item4));


      // First() throws InvalidOperationException if the walk found no section of one of these
      // three types. These lookups are keyed by the SectionInputChannel, SectionProcessing and
      // SectionAcquisition names, not by INPUT_SECTION and the other upper-case names.
      KeyValuePair<ISectionBasics, Int64> inputChannel = this.LookupSections[SectionName.SectionInputChannel].First();
      KeyValuePair<ISectionBasics, Int64> processing = this.LookupSections[SectionName.SectionProcessing].First();
      KeyValuePair<ISectionBasics, Int64> acquisition = this.LookupSections[SectionName.SectionAcquisition].First();

      // Each section reads its data at the stored position, which lets the file be accessed in any
      // order after the walk.
      inputChannel.Key.GetData(inputChannel.Value);
      processing.Key.GetData(processing.Value);
      acquisition.Key.GetData(acquisition.Value);

      // The `as` casts give null if a differently typed instance was registered under that name,
      // and GetRecorders and GetRecorderChannel would then throw on first use.
      this.SectionInputChannel = inputChannel.Key as SectionInputChannel;
      this.SectionProcessing = processing.Key as SectionProcessing;
      this.SectionAcquisition = acquisition.Key as SectionAcquisition;
    }

    /// <summary>
    /// Adds the specified section.
    /// </summary>
    /// <param name="aStreamPosition">Position of the a-stream.</param>
    /// <param name="sectionType">Type of the section.</param>
    /// <param name="sectionName">Name of the section.</param>
    /// <param name="sectionInstance">The section instance.</param>
    internal void AddSection(long aStreamPosition, SectionName sectionType, string sectionName, ISectionBasics sectionInstance)
    {
      // Keyed by stream position, so a second section at the same offset replaces the first rather
      // than adding a duplicate.
      this.Sections[aStreamPosition] = new Tuple<SectionName, string, ISectionBasics, long>(
          sectionType, sectionName, sectionInstance, aStreamPosition
          );
    }

    /// <summary>
    /// Gets the section.
    /// </summary>
    /// <param name="sectionType">Type of the section.</param>
    /// <returns></returns>
    internal ISectionBasics GetSection(SectionName sectionType)
    {
      List<KeyValuePair<ISectionBasics, long>> list = (
        from x in this.Sections.Values
        where x.Item1 == sectionType
        select new KeyValuePair<ISectionBasics, long>(x.Item3, x.Item4)).ToList();

      // Zero or several matches both return null, so callers must check for null. This lookup
      // scans Sections directly and does not need PrepareFor to have run.
      if (list.Count == 0 || list.Count > 1)
      {
        Logger.Error(string.Format("Section '{0}' must exits only once; count = {1}", sectionType, list.Count));
        return null;
      }

      KeyValuePair<ISectionBasics, long> section = list.First();
      // Reads the section data before returning, so the caller gets a populated instance.
      section.Key.GetData(section.Value);

      return section.Key;
    }

    /// <summary>
    /// 
    /// </summary>
    public void Read()
    {

    }


    /// <summary>
    /// Gets the recorders.
    /// </summary>
    /// <param name="dataTableRecorders">The data table recorders.</param>
    /// <param name="workspaceId">The workspace id.</param>
    public void GetRecorders(DataTable dataTableRecorders, string workspaceId)
    {
      // Needs ReadConfiguration to have run; before that, SectionProcessing and
      // SectionInputChannel are null. Adds exactly one row to the table for each call.
      DataRow newRecordersRow = dataTableRecorders.NewRow();
      newRecordersRow[RecordersColumns._Id.ToString()] = DBHelper.CreateNewId();
      newRecordersRow[RecordersColumns._WorkspaceId.ToString()] = workspaceId;
      newRecordersRow[RecordersColumns._Name.ToString()] = Path.GetFileName(this.RecorderFullPathName);
      newRecordersRow[RecordersColumns._FullPathName.ToString()] = this.RecorderFullPathName;
      newRecordersRow[RecordersColumns._NumberOfMeasurements.ToString()] = this.SectionProcessing.MeasurementSize;
      newRecordersRow[RecordersColumns._BlockSizeOfMeasurement.ToString()] = this.SectionProcessing.MeasurementBlocksize;
      // The stored DateTime is an OLE Automation date: a double counting days since 1899-12-30,
      // with the fraction giving the time of day. For example, 1.5 is noon on 1899-12-31.
      newRecordersRow[RecordersColumns._TimeOfMeasurement.ToString()] = DateTime.FromOADate(this.SectionInputChannel.DateTime);
      // RecorderFileSize and OverviewFileSize are 0 when the file was missing at construction.
      newRecordersRow[RecordersColumns._FileSize.ToString()] = this.RecorderFileSize;
      newRecordersRow[RecordersColumns._OverviewFileSize.ToString()] = this.OverviewFileSize;

      dataTableRecorders.Rows.Add(newRecordersRow);
    }


    /// <summary>
    /// Gets the recorder channels.
    /// </summary>
    /// <param name="dataTableRecorderChannels">The data table recorder channels.</param>
    /// <param name="recorderId">The recorder id.</param>
    public void GetRecorderChannels(DataTable dataTableRecorderChannels, string recorderId)
    {
      // Adds one row for each input-channel section, in file order.
      foreach (KeyValuePair<ISectionBasics, long> keyValuePairSectionInputChannel
        in this.LookupSections[SectionName.SectionInputChannel])
      {
        DataRow newRecorderChannelsRows = dataTableRecorderChannels.NewRow();

        this.GetRecorderChannel(keyValuePairSectionInputChannel.Key as SectionInputChannel, keyValuePairSectionInputChannel.Value, newRecorderChannelsRows, recorderId);

        dataTableRecorderChannels.Rows.Add(newRecorderChannelsRows);
      }
    }

    /// <summary>
    /// Gets the recorder channel.
    /// </summary>
    /// <param name="sectionInputChannel">The section input channel.</param>
    /// <param name="sectionInputChannelStreamPosition">Position of the section input channel stream.</param>
    /// <param name="aDataRow">A data row.</param>
    /// <param name="recorderId">The recorder id.</param>
    private void GetRecorderChannel(SectionInputChannel sectionInputChannel, long sectionInputChannelStreamPosition, DataRow aDataRow, string recorderId)
    {
      // Loads the channel's data into the shared this.SectionInputChannel instance at this
      // position, not into the passed-in sectionInputChannel, so every field read below comes from
      // this call. Because the instance is shared, this method is not reentrant.
      this.SectionInputChannel.GetData(sectionInputChannelStreamPosition);

      {
        aDataRow[RecorderChannelsColumns._Id.ToString()] = DBHelper.CreateNewId();
        aDataRow[RecorderChannelsColumns._RecorderId.ToString()] = recorderId;
        aDataRow[RecorderChannelsColumns._Name.ToString()] = this.SectionInputChannel.Name;
        aDataRow[RecorderChannelsColumns._FunctionType.ToString()] = this.SectionProcessing.Function;

        // hier sind die Aufnahmekanäle sequentiell
        aDataRow[RecorderChannelsColumns._ResponseChannel.ToString()] = string.IsNullOrEmpty(this.SectionInputChannel.RespLabel) ? -1 : this.SectionInputChannel.RespChannel;
        // A channel without a response label gets -1 as its number and falls back to the channel
        // name as its label. The reference fields below follow the same rule.
        aDataRow[RecorderChannelsColumns._Response.ToString()] = string.IsNullOrEmpty(this.SectionInputChannel.RespLabel) ? this.SectionInputChannel.Name : this.SectionInputChannel.RespLabel;
        aDataRow[RecorderChannelsColumns._ReferenceChannel.ToString()] = string.IsNullOrEmpty(this.SectionInputChannel.RefLabel) ? -1 : this.SectionInputChannel.RefChannel;
        aDataRow[RecorderChannelsColumns._Reference.ToString()] = string.IsNullOrEmpty(this.SectionInputChannel.RefLabel) ? this.SectionInputChannel.Name : this.SectionInputChannel.RefLabel;

        aDataRow[RecorderChannelsColumns._XIncrement.ToString()] = this.SectionAcquisition.XIncrement;
        aDataRow[RecorderChannelsColumns._UnitX.ToString()] = "s";
        aDataRow[RecorderChannelsColumns._StorageUnitX.ToString()] = "s";
        // _Size takes the measurement size from the processing section, so every channel
        // gets the same value.
        aDataRow[RecorderChannelsColumns._Size.ToString()] = this.SectionProcessing.MeasurementSize;
        aDataRow[RecorderChannelsColumns._UnitY.ToString()] = this.SectionInputChannel.Unit;
        aDataRow[RecorderChannelsColumns._StorageUnitY.ToString()] = this.SectionInputChannel.Unit;
        aDataRow[RecorderChannelsColumns._AverageType.ToString()] = this.SectionProcessing.AverageType;
        aDataRow[RecorderChannelsColumns._AveragingParameter.ToString()] = this.SectionProcessing.AverageParameter;
        aDataRow[RecorderChannelsColumns._Averages.ToString()] = this.SectionProcessing.AverageNumber;
        aDataRow[RecorderChannelsColumns._Overlap.ToString()] = this.SectionProcessing.OverlapPercent;
        aDataRow[RecorderChannelsColumns._MeasurementTime.ToString()] = DateTime.FromOADate(this.SectionInputChannel.DateTime);
        // InputWeighting.WEIGHTING_NONE is written as "Off"; any other weighting is written as its enum
        // name.
        aDataRow[RecorderChannelsColumns._AcousticWeighting.ToString()] = this.SectionInputChannel.Weighting == InputWeighting.WEIGHTING_NONE ? "Off" : this.SectionInputChannel.Weighting.ToString();
        aDataRow[RecorderChannelsColumns._Usage.ToString()] = this.SectionInputChannel.Usage;
      }
    }

    /// <summary>
    /// Gets the binary reader.
    /// </summary>
    /// <returns></returns>
    private BinaryReader GetBinaryReader()
    {
      if (BinaryReader == null)
      {
        // ASCII encoding applies to character reads through this reader. The `false` flag means
        // the stream is closed when the reader is disposed.
        this.BinaryReader = new BinaryReader(this.GetFileStream(), Encoding.ASCII, false);
      }

      return BinaryReader;
    }


    /// <summary>
    /// Gets the file stream.
    /// </summary>
    /// <returns></returns>
    private FileStream GetFileStream()
    {
      if (FileStream == null)
      {
        // Opens with ReadWrite access, so a read-only file or one locked by another writer will
        // fail to open here.
        this.FileStream = new FileStream(this.RecorderFullPathName, FileMode.Open, FileAccess.ReadWrite);
      }

      return FileStream;
    }

    #endregion

    #region marshal helpers

    /// <summary>
    /// Convert Array To String
    /// </summary>
    /// <param name="source">string</param>
    /// <returns>char[]</returns>
    public static string ToString(char[] source)
    {
      // Trims trailing NUL padding from fixed-size fields first, then any surrounding whitespace.
      return (new string(source)).Trim('\0').Trim();
    }

    /// <summary>
    /// Convert Array To ASCII String
    /// </summary>
    /// <param name="source">byte[]</param>
    /// <returns>char[]</returns>
    public static string ToString(byte[] source)
    {
      // Bytes above 0x7F decode as '?' under ASCII.
      char[] chars = new char[Encoding.ASCII.GetCharCount(source, 0, source.Length)];
      Encoding.ASCII.GetChars(source, 0, source.Length, chars, 0);
      return ToString(chars);
    }

    /// <summary>
    /// Convert String To ASCII
    /// </summary>
    /// <param name="source">string source</param>
    /// <returns>char[]</returns>
    public static char[] ToASCII(string source)
    {
      // Converts the text to ASCII, where non-ASCII characters become '?'.
      byte[] tmp = System.Text.Encoding.Convert(System.Text.Encoding.Unicode, System.Text.Encoding.ASCII, System.Text.Encoding.Unicode.GetBytes(source));
      // Returns the converted text as an array of ASCII characters.
      return System.Text.Encoding.ASCII.GetChars(tmp, 0, tmp.Length);
    }

    /// <summary>
    /// Gets from binary reader.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetFromBinaryReader<T>()
    {
      // Reads exactly Marshal.SizeOf(T) bytes. T must be a struct with a marshalable layout
      // matching the file. Near the end of the file, ReadBytes returns fewer bytes, so the missing
      // bytes of the struct are left as zero.
      int size = Marshal.SizeOf(typeof(T));
      byte[] buffer = new byte[size];
      byte[] read = this.BinaryReader.ReadBytes(size);
      Array.Copy(read, buffer, read.Length);
      GCHandle pinnedPacket = GCHandle.Alloc(buffer, GCHandleType.Pinned);
      T mystruct = (T)Marshal.PtrToStructure(pinnedPacket.AddrOfPinnedObject(), typeof(T));
      // The pin is released only on success; if PtrToStructure throws, the handle stays allocated.
      pinnedPacket.Free();
      return mystruct;
    }
    #endregion

    #region IDisposable Support

    /// <summary>
    /// The disposed
    /// </summary>
    private bool disposed = false;

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources.
    /// </summary>
    /// <param name="disposing">
    /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
    /// </param>
    protected virtual void Dispose(bool disposing)
    {
      if (this.disposed)
        return;

      if (disposing)
      {
        // Disposing the reader also closes FileStream, because the reader was created with
        // leaveOpen false. Disposing the stream a second time has no effect.
        if (this.BinaryReader != null)
          this.BinaryReader.Dispose();

        if (this.FileStream != null)
          this.FileStream.Dispose();
      }

      this.disposed = true;
    }

    /// <summary>
    /// Pass on Dispose
    /// </summary>
    public void Dispose()
    {
      this.Dispose(true);
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
