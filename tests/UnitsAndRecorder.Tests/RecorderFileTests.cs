/*
 * Reads recorder files built in memory by RecorderFile.Write through SOT and SotReader, and checks
 * what they hand back: the rows SOT adds to project-shaped tables, the settings of a section,
 * ASCII text round trips, refusal of an outdated table of contents, and throughput samples with
 * their units.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using caldaza.SotUtils;
using CALDAZA.SOLROTOR.Data.Recording;
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using Xunit;

namespace UnitsAndRecorder.Tests
{
    public partial class RecorderFileTests
    {
        /// <summary>
        /// Builds an empty table named after the enum, with one column per enum member's name; the
        /// columns are typed object, so each cell keeps the boxed type the reader stores and the
        /// asserts compare it as is (int 2048, float file size).
        /// </summary>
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
            string path = RecorderFile.Write(20150715);
            DataTable recorders = TableOf<RecordersColumns>();
            DataTable channels = TableOf<RecorderChannelsColumns>();

            // As the project browser's "add recorder" does it.
            using (SOT recorder = new SOT(path))
            {
                // The configuration has to be read first; GetRecorders and GetRecorderChannels
                // fill the tables from it.
                recorder.ReadConfiguration();
                recorder.GetRecorders(recorders, "workspace-1");
                // The channels are tied to the recorder by the _Id that GetRecorders put in its
                // row.
                recorder.GetRecorderChannels(channels, recorders.Rows[0][RecordersColumns._Id.ToString()].ToString());
            }

            DataRow row = recorders.Rows.Cast<DataRow>().Single();
            Assert.Equal("workspace-1", row["_WorkspaceId"]);
            Assert.Equal(Path.GetFileName(path), row["_Name"]);
            Assert.Equal(path, row["_FullPathName"]);
            Assert.Equal(2048, row["_NumberOfMeasurements"]);
            Assert.Equal(512, row["_BlockSizeOfMeasurement"]);
            // Compared to within one millisecond.
            Assert.Equal(RecorderFile.Recorded, (DateTime)row["_TimeOfMeasurement"], TimeSpan.FromMilliseconds(1));
            // The file size is stored as a float.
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
        public void TheSavingSectionHandsBackTheSettingsOfItsRecord()
        {
            // The saving section holds one SectionSavingStruct record followed by a TOC record.
            string path = RecorderFile.Write(20150715,
                Tuple.Create(SectionName.SAVING_SECTION, "Saving", new RecorderFile.Record("SectionSavingStruct")
                    .Set("saveToDisk", 1).Set("delayTime", 250).Set("percentile", 95f).Set("envHigh", 2000f).Bytes
                    .Concat(new RecorderFile.Record("TOC").Bytes).ToArray()));

            using (SOT recorder = new SOT(path))
            {
                recorder.ReadConfiguration();
                // GetSection is private, so it is reached by reflection.
                object saving = typeof(SOT).GetMethod("GetSection", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(recorder, new object[] { SectionName.SectionSaving });
                Func<string, object> read = name => saving.GetType().GetProperty(name).GetValue(saving);
                // saveToDisk, written as the int 1, comes back as the bool true.
                Assert.Equal(new object[] { true, 250, 95f, 2000f }, new[] { read("SaveToDisk"), read("DelayTime"), read("Percentile"), read("EnvHigh") });
            }
        }

        [Fact]
        public void TextConvertedToAsciiKeepsItsCharacters()
        {
            // Converting to ASCII and back returns the same text.
            Assert.Equal("Run-up", SOT.ToString(SOT.ToASCII("Run-up")));
        }

        [Fact]
        public void AFileWithAnOutdatedTableOfContentsIsRefused()
        {
            // With this argument to Write, ReadConfiguration throws InvalidOperationException
            // instead of reading the file.
            string path = RecorderFile.Write(20000101);
            using (SOT recorder = new SOT(path))
                Assert.Throws<InvalidOperationException>(() => recorder.ReadConfiguration());
        }

        [Fact]
        public void TheThroughputReaderHandsBackTheChannelsWithTheirUnitsAndSamples()
        {
            // Two scans, each one block of 512 float samples per channel: sample i of channel c holds c * 10000 + i.
            float[] samples = Enumerable.Range(0, 2 * 2 * 512).Select(k => (k / 512 % 2 + 1) * 10000f + k / 1024 * 512 + k % 512).ToArray();
            // The floats' raw bytes, in machine byte order, form the data section.
            byte[] data = new byte[samples.Length * sizeof(float)];
            Buffer.BlockCopy(samples, 0, data, 0, data.Length);
            string path = RecorderFile.Write(20150715,
                Tuple.Create(SectionName.RECORDER_HEADER_SECTION, "Recorder", new RecorderFile.Record("SectionRecorderInputStruct")
                    .Set("enabled", 1).Set("dataSize", 2).Set("scalingFactor", 1f).Bytes.Concat(new RecorderFile.Record("TOC").Bytes).ToArray()),
                Tuple.Create(SectionName.RECORDER_INPUT_SECTION, "Data", data));
            // Registers the automation server's ProgId and class key as its installer would leave
            // them.
            Install.Register(typeof(obvoTec.Automation));

            using (var reader = new SotReader())
            {
                reader.Open(path);
                Assert.Equal(new[] { "Acc X", "Mic" }, reader.InputChannelNames);
                // Two scans of one 512-sample block each give 1024 samples per channel.
                Assert.Equal(1024, reader.NumberOfSamples);
                // Channel 2, 24 samples from index 500. Sample 500 of channel 2 sits at k = 512 +
                // 500 = 1012 in the first scan, which gives 2 * 10000 + 0 + 500 = 20500. Index 517
                // would sit at k = 1024 + 512 + 5 in the second scan, which gives 20000 + 512 + 5
                // = 20517.
                SotInputChannel mic = reader.ReadInputChannel(2, 500, 24);
                Assert.Equal("Pa", mic.Unit);
                // The expected values are 20500 through 20523.
                Assert.Equal(Enumerable.Range(500, 24).Select(i => 20000f + i), mic.Y);
            }
        }
    }
}
