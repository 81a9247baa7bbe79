/*
 * Keeps a list of name/value parameters for a measurement or setup and converts it to and from
 * several external forms. Every collection member forwards to one wrapped business-object
 * collection. WriteBlob turns the list into UTF-16 XML with a Parameters root and Parameter
 * children. ReadBlob parses that XML, or a single-byte variant, back and replaces the current
 * contents. Query loads such a blob from the first matching row of the setups table in a SQLite
 * project file. WriteShm publishes the WriteBlob bytes in a named memory-mapped file behind a
 * 4-byte length and returns the name, which ReadShm needs. ToBytes builds a separate flat
 * NUL-separated layout, and only for a parent that is a measurement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using Dto = zalteNia;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using System.IO;
using System.IO.MemoryMappedFiles;

namespace lorbeVio
{
    [Guid("6BED9B7D-B890-4612-9588-35A57B9D9C89")]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Serializable]
    public class CNetParameters : CNetBusinessObjectBase, Dto.INetParameters
    {
        #region Private Variables

        /// <summary>
        /// Every collection member below forwards to this object. It is created once in a
        /// constructor and never replaced.
        /// </summary>
        private readonly CNetBusinessObjectCollection<Dto.INetParameter> _Collection;
        #region Shm
        /// <summary>
        /// Written as the Version attribute of the Parameters root in WriteBlob. ReadBlob never
        /// reads it back.
        /// </summary>
        private const int _VERSION1 = 20131224;
        /// <summary>
        /// Empty until WriteShm generates a name. CloseSharedMemory resets it to empty, so each
        /// write gets a fresh name.
        /// </summary>
        private string _strTransferShmName = string.Empty;
        /// <summary>
        /// Not serialised because the handle is only meaningful in this process. It stays open
        /// after WriteShm returns so that other processes can still open the mapping by name.
        /// </summary>
        [NonSerialized] private MemoryMappedFile _TransferSharedMemory = null;
        #endregion
        #endregion // #Region Private Variables

        #region Constructors
        /// <summary>
        /// Query and Clone pass null here, which gives a collection with no parent.
        /// </summary>
        public CNetParameters(Dto.INetBusinessObjectBase Parent)
        {
            _Collection = new CNetBusinessObjectCollection<Dto.INetParameter>(Parent, false);
        }
        /// <summary>
        /// Forwards a read-only flag and a setup parent to the backing collection.
        /// </summary>
        public CNetParameters(bool bIsReadOnly, Dto.INetSetup Parent)
        {
            _Collection = new CNetBusinessObjectCollection<Dto.INetParameter>(bIsReadOnly, Parent, false);
           
        }
        #endregion //Constructors
        #region Public Methods

        #region Collection Methods
        [ComVisible(false)]
        public List<Dto.INetParameter> ToList()
        {
            return _Collection.ToList();
        }

        /// <summary>
        /// Key, Before and After are ignored, and the object is always appended to the backing
        /// collection.
        /// </summary>
        public void Add(ref object BusinessObject,[Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            _Collection.Add(ref BusinessObject);
        }

        public int Count()
        {
            return _Collection.Count();
        }

        public IEnumerator GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        public Dto.INetParameter Item(ref object Index)
        {
            return _Collection.Item(ref Index);
        }

        /// <summary>
        /// Gives the indexer the compiled name _Default instead of the default Item, which would
        /// clash with the Item method above.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public Dto.INetParameter this[object Index]
        {
            get
            {
                return _Collection[Index];
            }
            set
            {
                _Collection[Index] = value;
            }
        }


        public void Remove(ref object Index)
        {
            _Collection.Remove(ref Index);
        }


        public bool IsReadOnly
        {
            get
            {
                return _Collection.IsReadOnly;
            }
        }

        public bool Contains(Dto.INetParameter BusinessObject)
        {
            return _Collection.Contains(BusinessObject);
        }

        public void CopyTo(Dto.INetParameter[] BusinessObject, int index)
        {
            _Collection.CopyTo(BusinessObject, index);
        }

        public void Clear()
        {
            _Collection.Clear();
        }

        #region Query methods
        /// <summary>
        /// Reads the parameter blob of a setups row from a SQLite project file. The setupId text is
        /// inserted as the whole WHERE condition, so callers must pass a complete condition and not
        /// a bare id. The result is an empty collection when no row matches or an exception occurs.
        /// It is null when the blob is missing or empty or when ReadBlob returns false, so callers
        /// must handle both outcomes.
        /// </summary>
        public static Dto.INetParameters Query(string ProjectFilename, string setupId)
        {
            Dto.INetParameters o = new CNetParameters(null);

            object objMissing = Type.Missing;

            try
            {
                DataTable ds = null;

                string szConn =
                    DatabaseWrapper.CreateSqliteConnectionString(ProjectFilename, true, true, 4096);
                string szId = setupId;
                string szSQL = string.Empty;

                szSQL = string.Format("SELECT * FROM {0} WHERE {1}",
                    Table.Setups, szId);

                ds = DatabaseWrapper.GetDataTable(szSQL, szConn);
                if (ds == null || ds.Rows == null || ds.Rows.Count == 0)
                {

                    Logger.Info(string.Format("Parameters table in working db ({0}) is empty.", ProjectFilename));
                    return o;
                }
                // When several rows match, only the first is used.
                DataRow dr = ds.Rows[0];
                byte[] parametersBlob = DatabaseWrapper.ObjectToByteArray(DatabaseWrapper.GetDataRowFieldValue(dr,
                    Convert.ToString(SetupsColumns._Parameters), null));
                // A null or zero-length blob returns null, not the empty collection that the
                // no-row case returns.
                if (parametersBlob == null || parametersBlob.Length == 0)
                {
                    Logger.Info(string.Format("Parameters table in working db ({0}) is not valid format.", ProjectFilename));
                    return null;
                }
                if (o.ReadBlob(parametersBlob) == false)
                {
                    Logger.Info(string.Format("Parameters table in working db ({0}) is not correctly converted.", ProjectFilename));
                    return null;
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return o;
            }

            return o;
        }
        #endregion Query methods

        #endregion // Collection Methods
        #region Destructors
        /// <summary>
        /// Releases any mapping that WriteShm left open. Until this runs or another write replaces
        /// it, the named mapping stays available to readers.
        /// </summary>
        ~CNetParameters()
        {
            CloseSharedMemory();
        }

        /// <summary>
        /// Disposes the mapping if one exists and clears the name. Because of this, the next
        /// WriteShm generates a new name. Always returns true.
        /// </summary>
        private bool CloseSharedMemory()
        {
            if (_TransferSharedMemory != null)
            {
                _TransferSharedMemory.Dispose();
                _TransferSharedMemory = null;
            }

            _strTransferShmName = String.Empty;
            return true;


        }
        #endregion Destructors
        /// <summary>
        /// True only if the runtime type of the object lists INetMeasurement among its interfaces.
        /// A null object gives false.
        /// </summary>
        private bool IsParentMeasurement(Dto.INetBusinessObjectBase obj)
        {
            if ((Object)obj == null) return false;

            Type t = ((object)obj).GetType();
            if (t == null) return false;
            System.Type[] interfaces = t.GetInterfaces();
            if (interfaces == null) return false;
            if (interfaces.Length == 0) return false;
            foreach (var interfac in interfaces)
            {
                if (interfac == typeof(Dto.INetMeasurement)) return true;
            }
            return false;
        }
        /// <summary>
        /// Makes two passes over the collection. The first pass adds up the ASCII length of each
        /// name and value plus one terminator byte each. The second pass copies them into a buffer
        /// of exactly that size, so each pair becomes name, 0, value, 0. For example, Name "A" and
        /// Value "12" give 5 bytes: 'A', 0, '1', '2', 0. Characters outside ASCII are encoded as
        /// '?'. Returns null if there is no parent, the parent is not a measurement, or the
        /// collection is empty.
        /// </summary>
        public byte[] ToBytes()
        {
            byte[] buffer = null;
            long lTotalByteLength = 0;
            byte[] _ParamNameArray = null;
            byte[] _ParamValueArray = null;
            
            int iOffset = 0;
            string param_name = string.Empty;
            string param_value = string.Empty;
            int iParametersCount = 0;
            Dto.INetParameter cur_crit = null;
            if (this.Parent == null) return null; //It works only for parameters owned by a measurement
            if (IsParentMeasurement(this.Parent) == false) return null;
            if (!(this.Count() > 0)) return null;
            iParametersCount = 0;

            // The size pass counts every non-null entry, including its two terminator bytes.
            for (iParametersCount = 0; iParametersCount < this.Count(); iParametersCount++)
            {
                cur_crit = this[iParametersCount];
                if (cur_crit == null) continue;
                param_name = cur_crit.Name;
                param_value = cur_crit.Value;
                
                _ParamNameArray = System.Text.Encoding.ASCII.GetBytes(param_name); // +Terminated Byte
                _ParamValueArray = System.Text.Encoding.ASCII.GetBytes(param_value); // +Terminated Byte

                lTotalByteLength += (_ParamNameArray.Length + 1);
                lTotalByteLength += (_ParamValueArray.Length + 1);
            }
            buffer = new byte[lTotalByteLength];
            if (buffer == null) return null;
            for (iParametersCount = 0; iParametersCount < this.Count(); iParametersCount++)
            {
                cur_crit = this[iParametersCount];
                if (cur_crit == null) continue;
                param_name = cur_crit.Name;
                param_value = cur_crit.Value;

                _ParamNameArray = System.Text.Encoding.ASCII.GetBytes(param_name); // +Terminated Byte
                _ParamValueArray = System.Text.Encoding.ASCII.GetBytes(param_value); // +Terminated Byte
                // Entries with an empty name are not copied in this pass.
                if ((_ParamNameArray != null) && (_ParamNameArray.Length > 0) &&
                    (_ParamValueArray != null))
                {
                    Buffer.BlockCopy(_ParamNameArray, 0, buffer, iOffset, _ParamNameArray.Length);
                    // Nothing is written for the terminator byte. It stays zero because a new byte
                    // array starts zero-filled, and only the offset skips over it.
                    iOffset = iOffset + _ParamNameArray.Length + 1; // +Terminated Byte
                    Buffer.BlockCopy(_ParamValueArray, 0, buffer, iOffset, _ParamValueArray.Length);
                    iOffset = iOffset + _ParamValueArray.Length + 1; // +Terminated Byte
                }
            }
            return buffer;
        }
        /// <summary>
        /// Writes a 4-byte length in machine byte order and then the WriteBlob bytes. For example,
        /// a 300-byte blob gives a 304-byte mapping that starts with the Int32 value 300, which is
        /// the layout ReadShm expects. Returns the mapping name on success. Returns an empty string
        /// if the blob is null or empty, no name is produced, or the mapping fails.
        /// </summary>
        public string WriteShm()
        {
            string strResult = string.Empty;
            MemoryMappedViewAccessor acc = null;
            int iSizeMappingFile = 0;
            byte[] data1 = null;
            data1 = WriteBlob();
            if (data1 == null)
            {
                return strResult;
            } 
            // An empty blob jumps to END before CloseSharedMemory runs, so the previous mapping
            // and its name stay open.
            if (data1.Length == 0) goto END;

            // Closing first clears the stored name. As a result, every successful call publishes
            // under a new name, and this instance releases the previous mapping.
            CloseSharedMemory();

            _strTransferShmName = GetSharedMemoryWriterName();
            if (string.IsNullOrEmpty(_strTransferShmName)) goto END;

            try
            {
                iSizeMappingFile = data1.Length;
                Byte[] data2 = BitConverter.GetBytes(iSizeMappingFile);
                // The mapping is sized for the length header plus the payload.
                this._TransferSharedMemory = MemoryMappedFile.CreateOrOpen(_strTransferShmName,
                    iSizeMappingFile + data2.Length);

                acc = _TransferSharedMemory.CreateViewAccessor(0, iSizeMappingFile + data2.Length);

                acc.WriteArray<byte>(0, data2, 0, data2.Length);
                acc.WriteArray<byte>(data2.Length, data1, 0, data1.Length);

                acc.Flush();
                strResult = _strTransferShmName;
            }
            catch (Exception ex)
            {
                Logger.Error(String.Format("CNetLimits: Write => {0}", ex));
            }
        // Reached on success, failure and the empty-blob path. Only the view is disposed;
        // _TransferSharedMemory stays open so readers can still use it.
        END:
            if (acc != null)
            {
                acc.Flush();
                acc.Dispose();
                acc = null;
            }
            return strResult;
        }
        /// <summary>
        /// Reads the layout that WriteShm produces in two steps. It first maps only the 4-byte
        /// header to get the length, then reopens the mapping over header plus payload and copies
        /// the payload out for ReadBlob. Returns false for an empty id or for a length of zero or
        /// less. If no mapping has this name, OpenExisting throws, and this method does not catch
        /// that exception.
        /// </summary>
        public Boolean ReadShm(string ShmId)
        {
            byte[] arrBytes = null;
            int iLength = 0;
            int iLengthOffset = 0;
            if (String.IsNullOrEmpty(ShmId)) return false;

            // Used only for its size: an Int32 gives 4 bytes, which matches the header that
            // WriteShm wrote.
            Byte[] data2 = BitConverter.GetBytes(iLength);
            iLengthOffset = data2.Length;

            using (MemoryMappedFile file = MemoryMappedFile.OpenExisting(ShmId))
            {
                if (file != null)
                {
                    using (MemoryMappedViewAccessor acc = file.CreateViewAccessor(0, iLengthOffset))
                    {
                        arrBytes = new byte[data2.Length];
                        acc.ReadArray<byte>(0, arrBytes, 0, arrBytes.Length);
                        iLength = BitConverter.ToInt32(arrBytes, 0);
                    }
                }
            }
            if (iLength <= 0)
                return false;
            using (MemoryMappedFile file = MemoryMappedFile.OpenExisting(ShmId))
            {
                if (file != null)
                {
                    // This view covers header plus payload, and reading starts after the header.
                    using (MemoryMappedViewAccessor acc = file.CreateViewAccessor(0, iLengthOffset + iLength))
                    {
                        arrBytes = new byte[iLength];
                        acc.ReadArray<byte>(iLengthOffset, arrBytes, 0, arrBytes.Length);
                    }
                }
            }

            if (arrBytes == null)
                return false;
            if (arrBytes.Length == 0)
                return false;

            return this.ReadBlob(arrBytes);

        }
        #region ReadWrite

        /// <summary>
        /// If IsAsciiXml accepts the bytes, they are decoded as UTF-8. Otherwise they are decoded
        /// as UTF-16 little-endian, the encoding WriteBlob uses, and trailing whitespace is
        /// trimmed. The text is then parsed as XML. Malformed XML throws from Parse before Clear
        /// runs, which leaves the current contents untouched. The Version and Count attributes are
        /// ignored.
        /// </summary>
        public bool ReadBlob(byte[] parametersBlob)
        {
            XDocument xDoc = null;
            

            object objMissing = Type.Missing;

            string xmlString = string.Empty;
            if (parametersBlob == null) return false;
            if ((parametersBlob.Length) == 0) return false;


            if (IsAsciiXml(parametersBlob))
            {
                xmlString = Encoding.UTF8.GetString(parametersBlob);
            }
            else
            {
                xmlString = Encoding.Unicode.GetString(parametersBlob);
                xmlString = xmlString.TrimEnd();
            }
            xmlString = CNetPreamble.RemoveIfAny(xmlString);
            xDoc = XDocument.Parse(xmlString);

            if (xDoc == null) return false;

            // Existing entries are dropped only after a successful parse.
            Clear();
            foreach (XElement projectsElt in xDoc.Elements("Parameters"))
            {
                foreach (XElement projectElt in projectsElt.Elements("Parameter"))
                {
                    // Only Parameter elements under a root Parameters element that have at least
                    // one attribute are added. Each such element must have both Name and Value
                    // attributes, or the Value lookup throws.
                    if (projectElt.HasAttributes)
                    {
                        CNetParameter o = new CNetParameter();
                        o.Name = projectElt.Attribute("Name").Value;
                        o.Value = projectElt.Attribute("Value").Value;
                        object objCritNominal = (Object)o;
                        this.Add(ref objCritNominal, ref objMissing, ref objMissing, ref objMissing);
                    }
                }
            }
            return true;
        }
        private static bool IsAsciiXml(byte[] arrBytes)
        {
            return CALDAZA.SOLROTOR.Common.XML.XML.IsAsciiXml(arrBytes);
        }
        /// <summary>
        /// Uses XmlTextWriter to write UTF-16 XML: a declaration, then a Parameters root with
        /// Version and Count attributes, then one Parameter element per entry with Name and Value
        /// attributes. Every entry must be a CNetParameter, because the casts below throw for any
        /// other INetParameter implementation.
        /// </summary>
        public byte[] WriteBlob()
        {
            byte[] parametersBlob = null;
            string strXml = string.Empty;
            MemoryStream ptrMemoryStream = new MemoryStream();

            if (ptrMemoryStream == null)
            {
                return null;
            }

            using (var ptrXmlTextWriter = new XmlTextWriter(ptrMemoryStream, Encoding.Unicode))
            {
                ptrXmlTextWriter.WriteStartDocument();
                ptrXmlTextWriter.WriteStartElement("Parameters");
                ptrXmlTextWriter.WriteAttributeString("Version", _VERSION1.ToString());

                ptrXmlTextWriter.WriteAttributeString("Count", Count().ToString());

                foreach (var param in this._Collection)
                {
                    ptrXmlTextWriter.WriteStartElement("Parameter");
                    ptrXmlTextWriter.WriteAttributeString("Name", ((CNetParameter)param).Name);
                    ptrXmlTextWriter.WriteAttributeString("Value", ((CNetParameter)param).Value);
                    ptrXmlTextWriter.WriteEndElement();
                }
               
                ptrXmlTextWriter.WriteEndElement();
                ptrXmlTextWriter.WriteEndDocument();
                ptrXmlTextWriter.Flush();

                ptrMemoryStream.Position = 0;

                // ToArray copies every written byte, whatever the value of Position.
                parametersBlob = ptrMemoryStream.ToArray();

            }
            

            ptrMemoryStream?.Close();
            ptrMemoryStream = null;


            return parametersBlob;
        }
        #endregion ReadWrite
        #region Helper functions
        /// <summary>
        /// Builds a name only when none is stored. The name is a fixed prefix, a new GUID, and the
        /// local time formatted as yyyyMMdd_HHmmss. Since WriteShm clears the stored name
        /// beforehand, each of its calls gets a new one.
        /// </summary>
        private string GetSharedMemoryWriterName()
        {
            if (string.IsNullOrEmpty(_strTransferShmName))
            {
                string date_time_part_string = "";
                DateTime dt = default(DateTime);
                dt = DateTime.Now;
                date_time_part_string = string.Format("{0:yyyyMMdd_HHmmss}", dt);

                Guid myuuid = Guid.NewGuid();
                _strTransferShmName = "Parameters_Shm_" + myuuid.ToString() + "_" + date_time_part_string;
            }
            return _strTransferShmName;
        }
        #endregion Helper functions
        #endregion // Public Methods
        #region INetARMethods
            /// <summary>
            /// Searches linearly with a case-insensitive ordinal comparison on Name. Any exception
            /// during the search is logged and reported as not found.
            /// </summary>
            public bool ContainsMetaDataName(string name)
        {
            try
            {
                foreach (var crit in this._Collection)
                {
                    if (string.Equals(crit.Name, name, StringComparison.OrdinalIgnoreCase))
                        return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Removes only the first entry whose name matches without regard to case, using its
        /// zero-based position as the index. If no name matches, nothing happens.
        /// </summary>
        public void RemoveParameter(string name)
        {
            try
            {
                for (int iCritCount = 0; iCritCount < this._Collection.Count(); iCritCount++)
                {
                    if (string.Equals(_Collection[iCritCount].Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        // Boxed because the collection's Remove takes the index as a ref object.
                        object objBusinessObject = iCritCount;
                        this._Collection.Remove(ref objBusinessObject);
                        return;
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns the value of the first case-insensitive match. Returns an empty string when
        /// nothing matches or an error occurs, so a missing name looks the same as an empty value.
        /// </summary>
        public string GetValueForMetaDataName(string name)
        {
            try
            {
                foreach (var crit in this._Collection)
                {
                    if (string.Equals(crit.Name, name, StringComparison.OrdinalIgnoreCase))
                        return crit.Value;
                }

                return string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Updates the first case-insensitive match in place, or appends a new CNetParameter if
        /// none exists. Setting "Gain" after "gain" therefore changes the existing entry instead of
        /// adding a second one.
        /// </summary>
        public void SetValueForMetaDataName(string name, string value)
        {
            try
            {
                foreach (var crit in this._Collection)
                {
                    if (string.Equals(crit.Name, name, StringComparison.OrdinalIgnoreCase))
                    {
                        crit.Value = value;
                        return;
                    }
                }
                Dto.INetParameter netParameter = new CNetParameter(name, value);
                object obj = netParameter;
                this._Collection.Add(ref obj);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Builds a new collection with no parent, filled with each entry's own Clone result.
        /// Because the copy has no parent, ToBytes returns null for it.
        /// </summary>
        public Dto.INetParameters Clone()
        {
            object objMissing = Type.Missing;

            Dto.INetParameters criterions = new CNetParameters(null);
            foreach (var crit in this._Collection)
            {
                Dto.INetParameter cloned_crit = crit.Clone();
                object obj = cloned_crit;
                criterions.Add(ref obj, ref objMissing, ref objMissing, ref objMissing);
            }

            return criterions;
        }
        #endregion
                
    }
    
}
