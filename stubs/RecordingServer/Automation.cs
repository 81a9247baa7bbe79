// Stand-in for the recording server "obvoTec.Automation", the outside program through which caldaza's
// SotReader reads a throughput recording (.sot). The file is read with the project's own
// recorder-file reader (CALDAZA.SOLROTOR.Data.Recording.SOT), as the recorder-link stand-in does:
// channels, sample frequency and block size from its configuration; the samples from the recorder
// input section that the reader's walk of the table of contents registers, in the data size and
// scaling factor of the recorder header (integer samples are scaled, float samples are kept), scan
// after scan, each scan holding one block per input channel in channel order. Channel numbers are
// the channels' positions (from 1); a channel's dimension is the one its unit belongs to in the
// project's unit table (CALDAZA.Common). Tacho channels are not read, so none is reported.
using System;
using System.Data;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using CALDAZA.Common.Services.UnitTableSvc;
using CALDAZA.Common.UnitTableLibrary;
using CALDAZA.SOLROTOR.Data.Recording;
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Database;
using LibSotInterface;
using LibWorkspace;
using Usage = ELSAVIO.Common.Enums.InputUsage;

namespace obvoTec
{
    [ComVisible(true)]
    [Guid("DF98685D-F37E-4404-9C02-7CEF136C249E")]
    [ProgId("obvoTec.Automation")]
    public class Automation : IAutomation
    {
        private SOT file;
        private string filename;
        private DataRow recorder;
        private DataTable channels;
        private Type sampleType;
        private float scalingFactor;
        private long dataOffset, dataSize;
        private readonly UnitTable unitTable = new UnitTableService().UnitTable();

        public bool IsOpened => file != null;

        public int TotalInputChannels => channels.Rows.Count;

        public int TotalRpmChannels => 0;

        public int TotalUsedInputChannels => channels.Rows.Cast<DataRow>().Count(row => Used(row) != InputUsage.INACTIVE_INPUT);

        public int TotalUsedRpmChannels => 0;

        public void Open(string filename)
        {
            Close();
            DataTable recorders = Table<RecordersColumns>();
            channels = Table<RecorderChannelsColumns>();
            var sot = new SOT(filename);
            try
            {
                sot.ReadConfiguration();
                sot.GetRecorders(recorders, string.Empty);
                sot.GetRecorderChannels(channels, string.Empty);
                object header = Section(sot, SectionName.SectionInfoRecorder), data = Section(sot, SectionName.RECORDER_INPUT_SECTION);
                sampleType = Value<Type>(header, "Type");
                scalingFactor = Value<float>(header, "ScalingFactor");
                dataOffset = Value<long>(data, "Offset");
                dataSize = Value<long>(data, "Size");
            }
            catch
            {
                sot.Dispose();
                throw;
            }
            file = sot;
            this.filename = filename;
            recorder = recorders.Rows[0];
        }

        public void Close()
        {
            file?.Dispose();
            file = null;
        }

        public object ReadSetup()
        {
            var setup = new Setup
            {
                Name = (string)recorder[RecordersColumns._Name.ToString()],
                Blocksize = Blocksize,
                SampleFrequency = 1 / Convert.ToSingle(channels.Rows[0][RecorderChannelsColumns._XIncrement.ToString()])
            };
            object missing = Missing.Value;
            foreach (DataRow row in channels.Rows)
            {
                setup.InputChannels.Add(row[RecorderChannelsColumns._Name.ToString()], ref missing, ref missing, ref missing);
                setup.Transducers.Add(row[RecorderChannelsColumns._UnitY.ToString()], ref missing, ref missing, ref missing);
            }
            return setup;
        }

        public void GetMaxScans(out int maxScans)
        {
            maxScans = (int)(dataSize / (Marshal.SizeOf(sampleType) * channels.Rows.Count * Blocksize));
        }

        public bool InputChannelInfo(int channelIndex, ref InputUsage usage, ref string name, ref string dimension,
            ref string unit, ref int number, ref DateTime dateTime)
        {
            DataRow row = channels.Rows[channelIndex];
            usage = Used(row);
            name = (string)row[RecorderChannelsColumns._Name.ToString()];
            unit = (string)row[RecorderChannelsColumns._UnitY.ToString()];
            dimension = unitTable.Dimensions.GetDimensionByUnitName(unit)?.Name;
            number = channelIndex + 1;
            dateTime = (DateTime)row[RecorderChannelsColumns._MeasurementTime.ToString()];
            return true;
        }

        public bool TachoChannelInfo(int channelIndex, ref TachoUsage usage, ref string name, ref string dimension,
            ref string unit, ref int number)
        {
            return false;
        }

        /// <summary>Writes the samples, in the channel's own unit, as floats into the named shared memory.</summary>
        public bool ReadRecorderInputChannel(int channelNumber, string unit, long start, long count, string sharedMemoryName)
        {
            int size = Marshal.SizeOf(sampleType), blocksize = Blocksize, scan = channels.Rows.Count * blocksize;
            var samples = new float[count];
            using (var reader = new BinaryReader(new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                for (long i = 0, sample = start; i < count; i++, sample++)
                {
                    reader.BaseStream.Position = dataOffset + (sample / blocksize * scan + (channelNumber - 1) * blocksize + sample % blocksize) * size;
                    samples[i] = sampleType == typeof(float) ? reader.ReadSingle()
                        : (sampleType == typeof(int) ? reader.ReadInt32() : sampleType == typeof(short) ? reader.ReadInt16() : reader.ReadByte()) * scalingFactor;
                }
            }
            using (var memory = MemoryMappedFile.OpenExisting(sharedMemoryName))
            using (var view = memory.CreateViewAccessor(0, count * sizeof(float)))
            {
                view.WriteArray(0, samples, 0, samples.Length);
            }
            return true;
        }

        public bool ReadRecorderTachoChannel(int channelNumber, string unit, long start, long count, string sharedMemoryName)
        {
            return false;
        }

        private int Blocksize => Convert.ToInt32(recorder[RecordersColumns._BlockSizeOfMeasurement.ToString()]);

        private static InputUsage Used(DataRow row)
        {
            var usage = (Usage)Convert.ToInt32(row[RecorderChannelsColumns._Usage.ToString()]);
            return usage == Usage.INPUT_INACTIVE ? InputUsage.INACTIVE_INPUT
                : usage == Usage.INPUT_EXCITATION ? InputUsage.EXCITATION_INPUT : InputUsage.RESPONSE_INPUT;
        }

        private static DataTable Table<TColumns>()
        {
            var table = new DataTable(typeof(TColumns).Name);
            foreach (TColumns column in Enum.GetValues(typeof(TColumns)))
                table.Columns.Add(column.ToString(), typeof(object));
            return table;
        }

        /// <summary>A section as the reader registered it on its walk (the reader keeps its sections to itself).</summary>
        private static object Section(SOT sot, SectionName name)
        {
            return typeof(SOT).GetMethod("GetSection", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sot, new object[] { name });
        }

        private static T Value<T>(object section, string property)
        {
            return (T)section.GetType().GetProperty(property).GetValue(section);
        }

        private class Setup : ISetup, CAcquisition
        {
            public string Name { get; set; }
            public CTransducers Transducers { get; } = new Channels();
            public CInputChannels InputChannels { get; } = new Channels();
            public CAcquisition Acquisition => this;
            public float SampleFrequency { get; set; }
            public int Blocksize { get; set; }
        }

        private class Channels : WorkspaceCollection, CTransducers, CInputChannels
        {
        }
    }
}
