using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using caldaza.SotUtils;
using CALDAZA.SOLROTOR.Data.Recording;
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using Microsoft.Win32;
using Xunit;

namespace UnitsAndRecorder.Tests
{
    public class RecorderFileTests
    {
        private static readonly DateTime Recorded = new DateTime(2024, 5, 6, 7, 8, 9);

        /// <summary>One record of the file, laid out by the reader's own struct (found by name).</summary>
        private sealed class Record
        {
            private readonly Type type;
            public readonly byte[] Bytes;

            public Record(string structName)
            {
                type = typeof(SOT).Assembly.GetType("CALDAZA.SOLROTOR.Data.Recording." + structName, true);
                Bytes = new byte[Marshal.SizeOf(type)];
            }

            public Record Set(string field, object value)
            {
                byte[] raw = value is string s ? Encoding.ASCII.GetBytes(s)
                    : value is int i ? BitConverter.GetBytes(i)
                    : value is short h ? BitConverter.GetBytes(h)
                    : value is long l ? BitConverter.GetBytes(l)
                    : value is float f ? BitConverter.GetBytes(f)
                    : BitConverter.GetBytes((double)value);
                Buffer.BlockCopy(raw, 0, Bytes, (int)Marshal.OffsetOf(type, field), raw.Length);
                return this;
            }
        }

        /// <summary>
        /// Writes a TOC of the given version whose entries point at a setup (followed by its own,
        /// empty TOC), two input channels, an acquisition and a processing record, then the given ones.
        /// </summary>
        private static string WriteRecorderFile(int tocVersion, params Tuple<SectionName, string, byte[]>[] more)
        {
            var records = new List<Tuple<SectionName, string, byte[]>>
            {
                Tuple.Create(SectionName.SETUP_SECTION, "Setup", new Record("SectionSetupStruct").Set("name", "Run-up").Bytes
                    .Concat(new Record("TOC").Bytes).ToArray()),
                Tuple.Create(SectionName.INPUT_SECTION, "Input 1", new Record("SectionInputChannelStruct")
                    .Set("name", "Acc X").Set("usage", (int)InputUsage.INPUT_RESPONSE).Set("unit", "g").Set("weighting", (int)InputWeighting.WEIGHTING_NONE)
                    .Set("dateTime", Recorded.ToOADate()).Set("respChannel", (short)3).Set("respLabel", "Resp 3").Bytes),
                Tuple.Create(SectionName.INPUT_SECTION, "Input 2", new Record("SectionInputChannelStruct")
                    .Set("name", "Mic").Set("usage", (int)InputUsage.INPUT_RESPONSE).Set("unit", "Pa").Set("weighting", (int)InputWeighting.EXT_WEIGHTING_A)
                    .Set("dateTime", Recorded.ToOADate()).Set("respChannel", (short)4).Bytes),
                Tuple.Create(SectionName.ACQUISITION_SECTION, "Acquisition", new Record("SectionAcquisitionStruct").Set("xIncrement", 0.0005f).Bytes),
                Tuple.Create(SectionName.PROCESSING_SECTION, "Processing", new Record("SectionProcessingStruct")
                    .Set("function", 1001).Set("averageNumber", 4).Set("measurementSize", 2048).Set("measurementBlocksize", 512).Bytes),
            };
            records.AddRange(more);

            var file = new MemoryStream();
            byte[] toc = new Record("TOC").Set("version", tocVersion).Set("numberOfDefinedSections", records.Count).Bytes;
            file.Write(toc, 0, toc.Length);
            long offset = file.Length + records.Count * new Record("TOCS").Bytes.Length;
            foreach (var record in records)
            {
                byte[] entry = new Record("TOCS").Set("version", tocVersion).Set("type", (int)record.Item1).Set("name", record.Item2)
                    .Set("offset", offset).Set("size", (long)record.Item3.Length).Bytes;
                file.Write(entry, 0, entry.Length);
                offset += record.Item3.Length;
            }
            foreach (var record in records)
                file.Write(record.Item3, 0, record.Item3.Length);
            file.Write(new byte[4096], 0, 4096);

            string path = Path.Combine(Install.CommonUserPath, Guid.NewGuid().ToString("N") + ".sot");
            File.WriteAllBytes(path, file.ToArray());
            return path;
        }

        private static DataTable TableOf<TColumns>()
        {
            var table = new DataTable(typeof(TColumns).Name);
            foreach (TColumns column in Enum.GetValues(typeof(TColumns)))
                table.Columns.Add(column.ToString(), typeof(object));
            return table;
        }

        [Fact]
        public void ReadsTheRecorderAndItsInputChannelsIntoTheProjectTables()
        {
            string path = WriteRecorderFile(20150715);
            DataTable recorders = TableOf<RecordersColumns>();
            DataTable channels = TableOf<RecorderChannelsColumns>();

            // As the project browser's "add recorder" does it.
            using (SOT recorder = new SOT(path))
            {
                recorder.ReadConfiguration();
                recorder.GetRecorders(recorders, "workspace-1");
                recorder.GetRecorderChannels(channels, recorders.Rows[0][RecordersColumns._Id.ToString()].ToString());
            }

            DataRow row = recorders.Rows.Cast<DataRow>().Single();
            Assert.Equal("workspace-1", row["_WorkspaceId"]);
            Assert.Equal(Path.GetFileName(path), row["_Name"]);
            Assert.Equal(path, row["_FullPathName"]);
            Assert.Equal(2048, row["_NumberOfMeasurements"]);
            Assert.Equal(512, row["_BlockSizeOfMeasurement"]);
            Assert.Equal(Recorded, (DateTime)row["_TimeOfMeasurement"], TimeSpan.FromMilliseconds(1));
            Assert.Equal((float)new FileInfo(path).Length, row["_FileSize"]);

            Assert.Equal(2, channels.Rows.Count);
            DataRow acc = channels.Rows[0], mic = channels.Rows[1];
            Assert.Equal(new object[] { "Acc X", "Mic" }, new[] { acc["_Name"], mic["_Name"] });
            Assert.Equal(new object[] { row["_Id"], row["_Id"] }, new[] { acc["_RecorderId"], mic["_RecorderId"] });
            Assert.NotEqual(acc["_Id"], mic["_Id"]);
            Assert.Equal(new object[] { "g", "Pa" }, new[] { acc["_UnitY"], mic["_UnitY"] });
            Assert.Equal(new object[] { "Off", "EXT_WEIGHTING_A" }, new[] { acc["_AcousticWeighting"], mic["_AcousticWeighting"] });
            // A channel without a response label gets -1 and its own name as the response.
            Assert.Equal(new object[] { 3, -1 }, new[] { acc["_ResponseChannel"], mic["_ResponseChannel"] });
            Assert.Equal(new object[] { "Resp 3", "Mic" }, new[] { acc["_Response"], mic["_Response"] });
            Assert.Equal(0.0005f, mic["_XIncrement"]);
            Assert.Equal(1001, mic["_FunctionType"]);
            Assert.Equal(2048, mic["_Size"]);
        }

        [Fact]
        public void AFileWithAnOutdatedTableOfContentsIsRefused()
        {
            string path = WriteRecorderFile(20000101);
            using (SOT recorder = new SOT(path))
                Assert.Throws<InvalidOperationException>(() => recorder.ReadConfiguration());
        }

        [Fact]
        public void TheThroughputReaderHandsBackTheChannelsWithTheirUnitsAndSamples()
        {
            // Two scans, each one block of 512 float samples per channel: sample i of channel c holds c * 10000 + i.
            float[] samples = Enumerable.Range(0, 2 * 2 * 512).Select(k => (k / 512 % 2 + 1) * 10000f + k / 1024 * 512 + k % 512).ToArray();
            byte[] data = new byte[samples.Length * sizeof(float)];
            Buffer.BlockCopy(samples, 0, data, 0, data.Length);
            string path = WriteRecorderFile(20150715,
                Tuple.Create(SectionName.RECORDER_HEADER_SECTION, "Recorder", new Record("SectionRecorderInputStruct")
                    .Set("enabled", 1).Set("dataSize", 2).Set("scalingFactor", 1f).Bytes.Concat(new Record("TOC").Bytes).ToArray()),
                Tuple.Create(SectionName.RECORDER_INPUT_SECTION, "Data", data));
            // The recording server's registration as its installer leaves it.
            string clsid = typeof(obvoTec.Automation).GUID.ToString("B");
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"obvoTec.Automation\CLSID"))
                key.SetValue("", clsid);
            Registry.ClassesRoot.CreateSubKey(@"CLSID\" + clsid).Close();

            using (var reader = new zenteLor())
            {
                reader.Open(path);
                Assert.Equal(new[] { "Acc X", "Mic" }, reader.InputChannelNames);
                Assert.Equal(1024, reader.NumberOfSamples);
                SotInputChannel mic = reader.ReadInputChannel(2, 500, 24);
                Assert.Equal("Pa", mic.Unit);
                Assert.Equal(Enumerable.Range(500, 24).Select(i => 20000f + i), mic.Y);
            }
        }
    }
}
