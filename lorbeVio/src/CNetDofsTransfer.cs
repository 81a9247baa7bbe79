/*
 * Passes two lists of dof/channel-name pairs, excitations and responses, between processes through
 * a named memory-mapped file. Write turns both lists into a UTF-16 XML document via WriteToXml and
 * stores it after a 4-byte length prefix. Read reads that prefix, then the payload, and rebuilds
 * the lists via ReadFromXml. The writing instance keeps its map handle open until the next Write
 * or Dispose, and a named non-persisted map lasts only while some handle is open. Failures are
 * logged and returned as false rather than thrown.
 */
using System;
using System.Data;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO.MemoryMappedFiles;


using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;


using zalteNia;
using lorbeVio.Extensions;

namespace lorbeVio
{
    public class CNetDofsTransfer : IDisposable
    {

        #region Fields

        /// <summary>
        /// Handle of the map created by the last successful Write; held open so the named map stays
        /// readable, and released by CloseSharedMemory.
        /// </summary>
        MemoryMappedFile transferSharedMemory = null;

        bool disposed = false;


        #region Constants

        // Increment this value to save multiple versions:
        const int VERSION_ID = 20230329;

        /// <summary>
        /// Used as the map name by both Write and Read, so every writer and reader of this class
        /// meets on the same block.
        /// </summary>
        const string connectionString = "f241ad42-600b-49fc-a7b7-cb702a86bf47";

        #endregion // Constants

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Releases the map if Dispose was never called; the disposed flag turns any later Dispose
        /// call into a no-op.
        /// </summary>
        ~CNetDofsTransfer()
        {
            Dispose();
        }
        #endregion // Constructors

        #region Methods

        /// <summary>
        /// Writes the given excitations and responses to the shared memory.
        /// </summary>
        /// <returns>True on success, False otherwise.</returns>
        public bool Write(INetDofsList excitations, INetDofsList responses)
        {
            bool ret = false;

            try
            {
                // A null buffer means WriteToXml caught and logged an exception; in that case, or
                // for an empty buffer, nothing is written to the map.
                byte[] dofsArray = WriteToXml(excitations, responses);
                if (dofsArray == null)
                {
                    return false;
                }
                if (dofsArray.Length == 0)
                {
                    return false;
                }

                // Releases the handle from a previous Write before creating the new map, so the
                // field never holds two maps at once.
                CloseSharedMemory();

                int byteCount = dofsArray.Length;
                // The length prefix is the payload size as a 4-byte Int32 in machine byte order,
                // which Read decodes with BitConverter.ToInt32.
                byte[] requiredSizeField = BitConverter.GetBytes(byteCount);

                // Example: a 200-byte XML payload gives a 204-byte map, with the size at offset 0
                // and the XML from offset 4. CreateOrOpen opens an existing map of the same name
                // instead of creating a new one.
                transferSharedMemory = MemoryMappedFile.CreateOrOpen(connectionString, byteCount + requiredSizeField.Length);

                using (var va = transferSharedMemory.CreateViewAccessor(0, byteCount + requiredSizeField.Length))
                {
                    va.WriteArray(0, requiredSizeField, 0, requiredSizeField.Length);
                    va.WriteArray(requiredSizeField.Length, dofsArray, 0, dofsArray.Length);
                    va.Flush();
                }


                ret = true;

            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("CNetDofsTransfer: Write => {0}", ex));
            }
            return ret;
        }

        /// <summary>
        /// Reads the excitations and responses from the shared memory.
        /// </summary>
        /// <param name="excitations">The read excitations.</param>
        /// <param name="responses">The read responses.</param>
        /// <returns>True on success, False otherwise.</returns>
        public bool Read(out INetDofsList excitations, out INetDofsList responses)
        {
            bool ret = false;

            // The out lists are always assigned fresh lists first, so callers get non-null, empty
            // lists when Read returns false early.
            excitations = new CNetDofsList();
            responses = new CNetDofsList();

            try
            {
                int specSize = 0;
                int byteCount = 0;
                byte[] fileSizeArray = null;

                // specSize only serves to produce a 4-byte array; that array's length is the
                // header size used for both views.
                byte[] requiredSizeField = BitConverter.GetBytes(specSize);

                // This first pass maps only the 4-byte header to learn the payload size before
                // mapping the whole block.
                using (var mmf = MemoryMappedFile.OpenExisting(connectionString))
                {
                    if (mmf != null)
                    {
                        using (var va = mmf.CreateViewAccessor(0, requiredSizeField.Length))
                        {
                            fileSizeArray = new byte[requiredSizeField.Length];
                            va.ReadArray(0, fileSizeArray, 0, fileSizeArray.Length);

                            byteCount = BitConverter.ToInt32(fileSizeArray, 0);
                        }
                    }
                }

                // A zero or negative size means there is no usable payload, so no second view is
                // created.
                if (byteCount <= 0)
                {
                    return false;
                }

                // The second pass maps header plus payload and copies only the payload, starting
                // after the header; fileSizeArray is reused as the payload buffer.
                using (var mmf = MemoryMappedFile.OpenExisting(connectionString))
                {
                    if (mmf != null)
                    {
                        using (var va = mmf.CreateViewAccessor(0, requiredSizeField.Length + byteCount))
                        {
                            fileSizeArray = new byte[byteCount];
                            va.ReadArray(requiredSizeField.Length, fileSizeArray, 0, fileSizeArray.Length);
                        }
                    }
                }

                ret = ReadFromXml(fileSizeArray, excitations, responses);

            }
            catch (FileNotFoundException ex)
            {
                Logger.Warn(string.Format("CNetDofsTransfer: Read => {0}", ex));
            }
            catch (Exception ex)
            {
                Logger.Error(string.Format("CNetDofsTransfer: Read => {0}", ex));
            }
            return ret;
        }

        /// <summary>
        /// Implementation of IDisposable interface Dispose method.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                // Clean shared memory
                CloseSharedMemory();

                disposed = true;
            }
        }

        #endregion // Methods

        #region Internal Methods

        #region Shared memory

        /// <summary>
        /// Releases the shared memory if any.
        /// </summary>
        void CloseSharedMemory()
        {
            if (transferSharedMemory != null)
            {
                transferSharedMemory.Dispose();
                transferSharedMemory = null;
            }
        }

        #endregion // Shared memory

        #region XML Serialization

        /// <summary>
        /// Fills the given lists from the passed XML buffer.
        /// </summary>
        /// <param name="dofsArray">The XML buffer.</param>
        /// <param name="excitations">The excitations to fill.</param>
        /// <param name="responses">The responses to fill.</param>
        /// <returns>True on success, False otherwise.</returns>
        bool ReadFromXml(byte[] dofsArray, INetDofsList excitations, INetDofsList responses)
        {
            bool ret = false;

            // Null or empty buffers are rejected before any decoding.
            if (dofsArray == null)
            {
                return false;
            }
            if (dofsArray.Length == 0)
            {
                return false;
            }

            try
            {
                // The buffer is decoded as UTF-16 to match the Encoding.Unicode used by the writer
                // in WriteToXml.
                string sZipedPath = Encoding.Unicode.GetString(dofsArray);

                // Suppress any trailing white space
                sZipedPath = sZipedPath.TrimEnd();

                // Remove the preamble from the passed buffer if any
                sZipedPath = CNetPreamble.RemoveIfAny(sZipedPath);

                // Parsing comes before the lists are cleared, so malformed XML throws here and
                // leaves the lists untouched.
                XDocument doc = XDocument.Parse(sZipedPath);

                excitations.Clear();
                responses.Clear();

                // The expected shape is Dofs > Excitations > Excitation and Dofs > Responses >
                // Response. The Version and Count attributes written by WriteToXml are not read,
                // and any other elements are ignored.
                foreach (XElement element in doc.Elements("Dofs"))
                {
                    foreach (XElement eExcitations in element.Elements("Excitations"))
                    {
                        foreach (XElement eMember in eExcitations.Elements("Excitation"))
                        {
                            // Elements with no attributes are skipped. If an element lacks only
                            // ChannelName or Dof, Attribute returns null and the access throws
                            // into the catch, so the method returns false with the lists partly
                            // filled.
                            if (eMember.HasAttributes)
                            {
                                string channelName = eMember.Attribute("ChannelName").Value;
                                string dof = eMember.Attribute("Dof").Value;
                                // Add takes the dof first, matching Item1 of the pairs returned by
                                // GetAt in WriteToXml.
                                excitations.Add(dof, channelName);
                            }
                        }
                    }
                    foreach (XElement eResponses in element.Elements("Responses"))
                    {
                        foreach (XElement eMember in eResponses.Elements("Response"))
                        {
                            if (eMember.HasAttributes)
                            {
                                string channelName = eMember.Attribute("ChannelName").Value;
                                string dof = eMember.Attribute("Dof").Value;
                                responses.Add(dof, channelName);
                            }
                        }
                    }
                }
                ret = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return ret;
        }


        /// <summary>
        /// Writes the given excitations and responses to a XML buffer.
        /// </summary>
        /// <param name="excitations">The excitations to serialize.</param>
        /// <param name="responses">The responses to serialize.</param>
        /// <returns>null if serialize fail.</returns>
        byte[] WriteToXml(INetDofsList excitations, INetDofsList responses)
        {
            byte[] ret = null;
            MemoryStream fs = null;

            try
            {
                // Path XML:
                string PathString = string.Empty;

                // Write the XML document in a memory stream:
                fs = new MemoryStream();
                // Encoding.Unicode here must match the decoding in ReadFromXml, or the buffer read
                // back will not parse.
                using (XmlTextWriter writer = new XmlTextWriter(fs, Encoding.Unicode))
                {
                    writer.WriteStartDocument();
                    writer.WriteStartElement("Dofs");
                    writer.WriteAttributeString("Version", VERSION_ID.ToString());

                    // Write excitations
                    writer.WriteStartElement("Excitations");
                    writer.WriteAttributeString("Count", excitations.Count.ToString());
                    for (int i = 0; i < excitations.Count; i++)
                    {
                        // Each entry is a pair whose Item1 is the dof and Item2 the channel name;
                        // both go into attributes of one empty element.
                        var channel = excitations.GetAt(i);
                        string dof = channel.Item1;
                        string name = channel.Item2;

                        writer.WriteStartElement("Excitation");
                        writer.WriteAttributeString("ChannelName", name);
                        writer.WriteAttributeString("Dof", dof);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    // Write responses
                    writer.WriteStartElement("Responses");
                    writer.WriteAttributeString("Count", responses.Count.ToString());
                    for (int i = 0; i < responses.Count; i++)
                    {
                        var channel = responses.GetAt(i);
                        var dof = channel.Item1;
                        var name = channel.Item2;

                        writer.WriteStartElement("Response");
                        writer.WriteAttributeString("ChannelName", name);
                        writer.WriteAttributeString("Dof", dof);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();

                    writer.WriteEndElement();
                    writer.WriteEndDocument();
                    writer.Flush();

                    // Get the buffer from the memory stream:
                    fs.Position = 0;
                    // ToArray copies the entire stream content regardless of Position.
                    ret = fs.ToArray();

                }
            }
            catch (Exception ex)
            {
                // On any exception, such as a null list, ret stays null, which Write treats as
                // failure.
                Logger.Error(ex);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }
            }
            return ret;
        }

        #endregion // XML Serialization

        #endregion // Internal Methods

    }

}
