/*
 * Builds a recorder file in memory and writes it to a randomly named .sot file under the common
 * user folder. The file is a TOC record, then one TOCS entry for each section, then the section
 * bodies in the same order, then 4096 zero bytes. Record sizes each buffer and places each field
 * using the reader's own structs, found by reflection, so the layout follows whatever marshalling
 * those structs declare. Callers can append extra sections after the five default ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using CALDAZA.SOLROTOR.Data.Recording;
using CALDAZA.SOLROTOR.Data.Recording.Enums;
using ELSAVIO.Common.Enums;

/// <summary>Recorder files as the recorder writes them, read by CALDAZA.SOLROTOR.DataRecording's reader, for the test projects that reference it.</summary>
internal static class RecorderFile
{
    /// <summary>
    /// Stored in both input channels' dateTime fields as an OLE Automation date, so tests can
    /// compare against it.
    /// </summary>
    public static readonly DateTime Recorded = new DateTime(2024, 5, 6, 7, 8, 9);

    /// <summary>One record of the file, laid out by the reader's own struct (found by name).</summary>
    internal sealed class Record
    {
        private readonly Type type;
        public readonly byte[] Bytes;

        public Record(string structName)
        {
            // The final true makes an unknown struct name throw at once, instead of leaving type
            // null.
            type = typeof(SOT).Assembly.GetType("CALDAZA.SOLROTOR.Data.Recording." + structName, true);
            // The buffer starts zero-filled, so every field not Set stays zero; this is what
            // leaves the setup's trailing TOC empty.
            Bytes = new byte[Marshal.SizeOf(type)];
        }

        public Record Set(string field, object value)
        {
            // Strings are written as ASCII with no terminator added, relying on the zeroed buffer
            // after them. Numbers use BitConverter in the machine's byte order. Any value of
            // another type is unboxed as a double, which throws InvalidCastException unless it
            // really is one.
            byte[] raw = value is string s ? Encoding.ASCII.GetBytes(s)
                : value is int i ? BitConverter.GetBytes(i)
                : value is short h ? BitConverter.GetBytes(h)
                : value is long l ? BitConverter.GetBytes(l)
                : value is float f ? BitConverter.GetBytes(f)
                : BitConverter.GetBytes((double)value);
            // Copies the bytes at the field's marshalled offset; a string longer than its field
            // runs into the fields after it, and BlockCopy throws if it passes the buffer's end.
            Buffer.BlockCopy(raw, 0, Bytes, (int)Marshal.OffsetOf(type, field), raw.Length);
            return this;
        }
    }

    /// <summary>
    /// Writes a TOC of the given version whose entries point at a setup (followed by its own,
    /// empty TOC), two input channels, an acquisition and a processing record, then the given ones.
    /// </summary>
    public static string Write(int tocVersion, params Tuple<SectionName, string, byte[]>[] more)
    {
        // Five default sections: a setup body followed by an empty TOC, two input channels, an
        // acquisition record and a processing record.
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
        // Extra sections follow the defaults, so a caller's third input becomes the sixth entry.
        records.AddRange(more);

        var file = new MemoryStream();
        // The count covers defaults and extras alike; with three extras it is 5 + 3 = 8.
        byte[] toc = new Record("TOC").Set("version", tocVersion).Set("numberOfDefinedSections", records.Count).Bytes;
        file.Write(toc, 0, toc.Length);
        // The first body starts after the TOC and all the entries. For example, were the TOC 16
        // bytes and each entry 32, five sections would put it at 16 + 5 × 32 = 176.
        long offset = file.Length + records.Count * new Record("TOCS").Bytes.Length;
        foreach (var record in records)
        {
            byte[] entry = new Record("TOCS").Set("version", tocVersion).Set("type", (int)record.Item1).Set("name", record.Item2)
                .Set("offset", offset).Set("size", (long)record.Item3.Length).Bytes;
            file.Write(entry, 0, entry.Length);
            // Advancing by each body's length gives contiguous absolute offsets. This holds only
            // because the next loop writes the bodies in the same list order.
            offset += record.Item3.Length;
        }
        foreach (var record in records)
            file.Write(record.Item3, 0, record.Item3.Length);
        // Zero bytes trail the last body, so the file runs on past its final section.
        file.Write(new byte[4096], 0, 4096);

        // Reading CommonUserPath lays out the install if it isn't there yet; the folder is deleted
        // at process exit, and the files in it with it.
        string path = Path.Combine(Install.CommonUserPath, Guid.NewGuid().ToString("N") + ".sot");
        File.WriteAllBytes(path, file.ToArray());
        return path;
    }
}
