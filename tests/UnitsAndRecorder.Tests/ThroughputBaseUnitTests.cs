using System;
using System.Linq;
using caldaza.SotUtils;
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Enums;
using Xunit;

namespace UnitsAndRecorder.Tests
{
    // In the recorder file tests' class, whose tests run one at a time: two throughput readers
    // creating their servers at once make Mono's CreateObject fail.
    public partial class RecorderFileTests
    {
        [Fact]
        public void SamplesReadWithoutTheEngineeringUnitComeBackInTheBaseUnitOfTheirDimension()
        {
            // One scan, one block of 512 float samples per channel (g, Pa and mm): sample i of channel c holds c + i.
            float[] samples = Enumerable.Range(0, 3 * 512).Select(k => k / 512 + 1f + k % 512).ToArray();
            byte[] data = new byte[samples.Length * sizeof(float)];
            Buffer.BlockCopy(samples, 0, data, 0, data.Length);
            string path = RecorderFile.Write(20150715,
                Tuple.Create(SectionName.INPUT_SECTION, "Input 3", new RecorderFile.Record("SectionInputChannelStruct")
                    .Set("name", "Disp Z").Set("usage", (int)InputUsage.INPUT_RESPONSE).Set("unit", "mm").Bytes),
                Tuple.Create(SectionName.RECORDER_HEADER_SECTION, "Recorder", new RecorderFile.Record("SectionRecorderInputStruct")
                    .Set("enabled", 1).Set("dataSize", 2).Set("scalingFactor", 1f).Bytes.Concat(new RecorderFile.Record("TOC").Bytes).ToArray()),
                Tuple.Create(SectionName.RECORDER_INPUT_SECTION, "Data", data));
            Install.Register(typeof(obvoTec.Automation));
            Install.Register(typeof(mm_office.server_unittable));

            using (var reader = new SotReader())
            {
                reader.Open(path);
                SotInputChannel acc = reader.ReadInputChannel(1, 10, 3, false), disp = reader.ReadInputChannel(3, 10, 3, false);
                Assert.Equal("Acceleration", acc.Unit);
                Assert.Equal(new[] { 11f, 12f, 13f }.Select(g => g * 9.80665f), acc.Y);
                Assert.Equal("Length", disp.Unit);
                Assert.Equal(new[] { 13f, 14f, 15f }.Select(mm => mm * 0.001f), disp.Y);
            }
        }
    }
}
