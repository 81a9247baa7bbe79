/*
 * Serialises a list of (database file, id) pairs into a UTF-16 XML document and publishes it in a
 * named memory-mapped block, so it can be opened by the name that Generate returns. Each Generate
 * call first runs Close, which disposes the previous block and draws a new GUID name. A name
 * handed out earlier therefore stops pointing at live data once Generate or Close runs again. The
 * block holds a 4-byte length followed by the encoded text. The mapped file stays open in a field,
 * so the block outlives the call.
 */
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using System.Xml;

namespace pelsaVio
{
    public class MeasurementLinksSharedMemory
    {
        /// <summary>
        /// Random name for the block. Close replaces it, so each successful Generate publishes
        /// under a name this instance has not used before.
        /// </summary>
        private string measurementsShmName = System.Guid.NewGuid().ToString();
        private MemoryMappedFile measurementsMappedFile = null;

        public enum measurementType
        {
            msChartMeasurementType,
            msChartRecorderType
        }

        /// <summary>
        /// Element names per measurement type. The root element appends "s" to these, giving
        /// Measurements or RecorderChannels.
        /// </summary>
        private static Dictionary<measurementType, string> measurementTypeStrings = new Dictionary<measurementType, string>()
        {
            { measurementType.msChartMeasurementType, "Measurement" },
            { measurementType.msChartRecorderType, "RecorderChannel" }
        };

        /// <summary>
        /// Releases the mapped block if Close was never called explicitly.
        /// </summary>
        ~MeasurementLinksSharedMemory()
        {
            Close();
        }

        public void Close()
        {
            try
            {
                if (measurementsMappedFile != null)
                {
                    measurementsMappedFile.Dispose();
                }

                measurementsMappedFile = null;
                // The fresh name keeps the next CreateOrOpen from reopening a block that another
                // process may still hold open under the old name.
                measurementsShmName = System.Guid.NewGuid().ToString();
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
        }

        public bool Generate(zalteNia.INetSqLiteCollection measurements, measurementType measType, out string sharedMemoryName)
        {
            bool res = false;
            sharedMemoryName = string.Empty;

            try
            {
                var mList = new List<(string, string)>();
                // Count() is evaluated on every pass. Item fills db and measId through ref, and
                // each pair is copied into the list before the list-based overload writes the
                // block.
                for (int i=0;i<measurements.Count();i++)
                {
                    string db = string.Empty, measId = string.Empty;
                    measurements.Item(i, ref db, ref measId);
                    mList.Add((db, measId));
                }

                res = Generate(mList, measType, out sharedMemoryName);
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }

            return res;
        }

        public bool Generate(List<(string, string)> measurementLinks, measurementType measType, out string sharedMemoryName)
        {
            bool res = false;
            sharedMemoryName = string.Empty;


            try
            {
                // Close the previous mapped file
                Close();

                // Create XML
                string idString = (measType == measurementType.msChartMeasurementType) ? "MeasurementId" : "Id";
                
                using (StringWriter txtWriter = new StringWriter())
                {
                    using (var writer = new XmlTextWriter(txtWriter))
                    {
                        writer.WriteStartDocument();
                        writer.WriteStartElement(measurementTypeStrings[measType] + "s");
                        for (int i = 0; i<measurementLinks.Count(); i++)
                        {
                            writer.WriteStartElement(measurementTypeStrings[measType]);
                            writer.WriteElementString("DatabaseFilename", measurementLinks[i].Item1);
                            writer.WriteElementString(idString, measurementLinks[i].Item2);
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                        writer.WriteEndDocument();

                        using (MemoryStream msUnicode = new MemoryStream())
                        {
                            using (StreamWriter swUnicode = new StreamWriter(msUnicode, Encoding.Unicode))
                            {
                                // Encoding.Unicode is UTF-16 little-endian, and the StreamWriter
                                // emits its 2-byte byte-order mark first. The text is followed by
                                // a newline and two NUL characters, which add four zero bytes at
                                // the end of the payload.
                                swUnicode.WriteLine(txtWriter.ToString());
                                swUnicode.Write('\0');
                                swUnicode.Write('\0');
                                swUnicode.Flush();
                                // After the flush, Position is the byte count. Example: 48
                                // characters of XML, a two-character newline and two NULs make 52
                                // characters, or 104 bytes; adding the 2-byte mark gives len 106.
                                int len = (int)msUnicode.Position;

                                msUnicode.SetLength(len);
                                msUnicode.Seek(0, SeekOrigin.Begin);

                                // GetBuffer returns the stream's internal array, which can be
                                // longer than len, so only currentSize bytes of it are copied.
                                byte[] bMem = msUnicode.GetBuffer();
                                int asize = bMem.Length;
                                if (asize < len)
                                {
                                    len = asize;
                                }
                                int currentSize = len;
                                // Four extra bytes hold the length prefix, so with len 106 the
                                // block is 110 bytes.
                                long capacity = currentSize + 4; //-V2008

                                measurementsMappedFile = MemoryMappedFile.CreateOrOpen(measurementsShmName, capacity);

                                using (MemoryMappedViewAccessor accessor = measurementsMappedFile.CreateViewAccessor(0, capacity))
                                {
                                    // Write the data size first
                                    Byte[] bytes = BitConverter.GetBytes(currentSize);
                                    // The length is written in machine byte order at offset 0, and
                                    // the payload starts at offset 4.
                                    int offset = 4;
                                    accessor.WriteArray(0, bytes, 0, bytes.Length);

                                    // from offset to write our actual data
                                    accessor.WriteArray(offset, bMem, 0, currentSize);
                                    accessor.Flush();

                                    sharedMemoryName = measurementsShmName;
                                    res = true;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc);
            }
            finally
            {
                // Any failure disposes a partly built block and rotates the name, so
                // sharedMemoryName stays empty and no block is left from this call.
                if (!res)
                    Close();
            }
            return res;
        }
    }
}
