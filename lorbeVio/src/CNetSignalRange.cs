/*
 * Holds one set of signal range statistics (minimum, maximum, overall extremes, mean, RMS,
 * standard deviation, factor, unit offset and range) in a private structure and moves it between
 * three forms. CopyFromNetStructure and CopyToNetStructure copy it field by field, by reflection,
 * from and to another structure object with the same field layout. WriteBlob and ReadBlob store
 * and restore it as XML bytes, and the typed properties read and write the structure directly.
 * Properties and Property list and fetch the public properties by name or position, using a table
 * that InitializeProperties builds once and caches.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using zalteNia; // using directive for the IBusinessObjectBase Interface
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    /// <summary>
    /// This class is an implementation of the .Net INetSignalRange interface.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D4E6E6A9-92D0-443c-9A68-AFE3410113F4")]
    [ComVisible(true)]
    public class CNetSignalRange : CNetBusinessObjectBase, INetSignalRange
    {
        /// <summary>
        /// Written as the Version attribute by WriteBlob; ReadBlob never reads that attribute back,
        /// so stored blobs are parsed the same way whatever version they carry.
        /// </summary>
        const int _VERSION1 = 20131217;
        /// <summary>
        /// Backing store for every typed property below and the source and target of all copy, read
        /// and write methods.
        /// </summary>
        private stNetSignalRange _SignalRange = new stNetSignalRange();
        /// <summary>
        /// Stays null until InitializeProperties first runs; after that it is reused by every call
        /// to Properties and Property.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;
        /// <summary>
        /// Names left out of the property table, so Properties never lists them and Property cannot
        /// reach them by name or position.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "Modified", "UniqueId", "Properties", "Prefix" };

        /// <summary>
        /// Constructs an empty SignalRange object.
        /// </summary>
        public CNetSignalRange()
        {
        }

        /// <summary>
        /// Starts the object from an existing structure instead of the default one.
        /// </summary>
        public CNetSignalRange(stNetSignalRange SignalRange)
        {
            _SignalRange = SignalRange;
        }

        /// <summary>
        /// Copies each field of the given object into _SignalRange by position, so both types must
        /// declare the same number of fields, with the same names, in the same order. A null
        /// argument returns false with no message. A count mismatch shows a message box and returns
        /// false.
        /// </summary>
        public bool CopyFromNetStructure(ref object NetSignalRange)
        {
            bool bRetValue = false;
            System.Reflection.FieldInfo[] f = null;
            System.Reflection.FieldInfo[] fl = null;

            if (NetSignalRange == null) { }
            else
            {
                //Get Fields info for SignalRange Object
                f = _SignalRange.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (f == null) return bRetValue;

                //Get Fields info for NetStructure object
                fl = NetSignalRange.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (fl == null) return bRetValue;

                // The lengths are compared before any field is touched, so on a count mismatch
                // nothing is copied.
                if (f.Count() != fl.Count())
                {
                    MessageBox.Show("stNetSignaleRange structure not matching CNetSignalRange object");
                }
                else
                {
                    // Fields are written through this object reference and the result is assigned
                    // back to _SignalRange only after the loop, so a name mismatch partway through
                    // leaves _SignalRange as it was.
                    object boxedSignalRange = _SignalRange;
                    long i = 0;
                    foreach (FieldInfo n in fl)
                    {
                        // Fields are matched by index, not looked up by name, so a rename or
                        // reorder in either type stops the copy here.
                        if (f[i].Name != n.Name)
                        {
                            MessageBox.Show("stNetSignaleRange structure not same fields order compared to CNetSignalRange object");
                            return bRetValue;
                        }

                        object tmpO = n.GetValue(NetSignalRange);
                        // String values are cut to the SizeConst of the MarshalAs attribute on the
                        // target field, so every string field of _SignalRange must carry that
                        // attribute. For example, with SizeConst 32 a 40-character value keeps its
                        // first 32 characters, while a 10-character value is copied unchanged.
                        if (tmpO.GetType() == typeof(string))
                        {
                            string szString = System.Convert.ToString(tmpO);
                            object[] attrArray = f[i].GetCustomAttributes(typeof(System.Runtime.InteropServices.MarshalAsAttribute), false);
                            MarshalAsAttribute ma = (MarshalAsAttribute)attrArray[0];
                            long lSize = ma.SizeConst;
                            if (lSize < szString.Length)
                                szString = szString.Substring(0, (int)lSize);
                            tmpO = szString;
                        }
                        f[i].SetValue(boxedSignalRange, tmpO);
                        i++;
                    }
                    _SignalRange = (stNetSignalRange)boxedSignalRange;
                    bRetValue = true;
                }
            }
            return bRetValue;
        }

        /// <summary>
        /// Mirror of CopyFromNetStructure: copies _SignalRange field by field into the given
        /// object, with the same count, order and string-length rules, but this time the MarshalAs
        /// size comes from the target object's field.
        /// </summary>
        public bool CopyToNetStructure(ref object NetSignalRange)
        {
            bool bRetValue = false;
            System.Reflection.FieldInfo[] f = null;
            System.Reflection.FieldInfo[] fl = null;

            if (NetSignalRange == null) { }
            else
            {
                //Get Fields info for NetStructure object
                f = NetSignalRange.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (f == null) return bRetValue;

                //Get Fields info for SignalRange Object
                fl = _SignalRange.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (fl == null) return bRetValue;

                if (f.Count() != fl.Count())
                {
                    MessageBox.Show("stNetSignaleRange structure not matching CNetSignalRange object");
                }
                else
                {
                    long i = 0;
                    foreach (FieldInfo n in fl)
                    {
                        // Here the fields are written directly into NetSignalRange, so fields
                        // copied before a name mismatch stay written in the caller's object even
                        // though false is returned.
                        if (f[i].Name != n.Name)
                        {
                            MessageBox.Show("stNetSignaleRange structure not same fields order compared to CNetSignalRange object");
                            return bRetValue;
                        }

                        object tmpO = n.GetValue(_SignalRange);
                        if (tmpO.GetType() == typeof(string))
                        {
                            string szString = System.Convert.ToString(tmpO);
                            object[] attrArray = f[i].GetCustomAttributes(typeof(System.Runtime.InteropServices.MarshalAsAttribute), false);
                            MarshalAsAttribute ma = (MarshalAsAttribute)attrArray[0];
                            long lSize = ma.SizeConst;
                            if (lSize < szString.Length)
                                szString = szString.Substring(0, (int)lSize);
                            tmpO = szString;
                        }
                        f[i].SetValue(NetSignalRange, tmpO);
                        i++;
                    }
                    bRetValue = true;
                }
            }
            return bRetValue;
        }

        /// <summary>
        /// Builds the name-to-PropertyInfo table once; later calls return at the first check. The
        /// table holds every public property of CNetSignalRange, including inherited ones, except
        /// the names in _ForbiddenPublicProperties.
        /// </summary>
        private void InitializeProperties()
        {
            PropertyInfo[] theProperties = null;

            if (_Properties != null) return;

            theProperties = typeof(CNetSignalRange).GetProperties();
            if (theProperties == null) return;

            _Properties = new Dictionary<string, PropertyInfo>();

            foreach (PropertyInfo p in theProperties)
            {
                if (!_ForbiddenPublicProperties.Contains(p.Name))
                {
                    _Properties.Add(p.Name, p);
                }
            }
        }

        /// <summary>
        /// Restores _SignalRange from a stored blob. It returns false for a null or empty blob, and
        /// for any exception, which is logged. Success returns true even when the XML holds no
        /// usable SignalRange element, in which case the current values are kept.
        /// </summary>
        public bool ReadBlob(byte[] signalRangeBlob)
        {
            XDocument xmlDoc = null;
            string xmlString = string.Empty;

            try
            {
                if (signalRangeBlob == null) { return false; }
                if (signalRangeBlob.Length == 0) { return false; }

                // Byte sequences that pass IsAsciiXml are decoded as UTF-8 as they are. Output
                // from WriteBlob is UTF-16, so its bytes fail that test and take the detection
                // branch below.
                if (IsAsciiXml(signalRangeBlob))
                {
                    xmlString = System.Text.Encoding.UTF8.GetString(signalRangeBlob);
                }
                else
                {
                    if (EncodingDetector.DetectUnicodeInByteSampleByHeuristics(signalRangeBlob) == System.Text.Encoding.Unicode)
                        xmlString = System.Text.Encoding.Unicode.GetString(signalRangeBlob);
                    else
                        xmlString = System.Text.Encoding.UTF8.GetString(signalRangeBlob);

                    // Trailing NUL characters and whitespace are removed before parsing, since any
                    // padding after the root element would make XDocument.Parse fail.
                    xmlString = xmlString.TrimEnd('\0').TrimEnd();
                }
                xmlString = CNetPreamble.RemoveIfAny(xmlString);
                string szCNetSignalRange = this.GetType().ToString().ToLower();
                // A blob that holds only the lowercase full type name of this class resets
                // _SignalRange to defaults and counts as success.
                if (xmlString.ToLower() == szCNetSignalRange)
                {
                    Logger.Info("Wrong persistency format for signal range " + xmlString + ".  Continue with default settings");
                    _SignalRange = new stNetSignalRange();
                    return true;
                }
                xmlDoc = XDocument.Parse(xmlString);
                if (xmlDoc == null) { return false; }

                IEnumerable<XElement> signalRanges = from iSignalRange in xmlDoc.Descendants("SignalRange")
                                                     select iSignalRange;

                if (signalRanges == null) { return false; }

                // Every SignalRange element that has attributes overwrites all ten values, so when
                // there are several, the last one wins. Elements without attributes are skipped.
                foreach (var signalRangeXml in signalRanges)
                {
                    if (signalRangeXml.HasAttributes)
                    {
                        // Each attribute must be present: a missing one makes Attribute return
                        // null and throws, so the method returns false, but values assigned before
                        // that point keep their new contents. InvariantCulture matches the format
                        // WriteBlob uses.
                        _SignalRange.fFactor = Convert.ToSingle(signalRangeXml.Attribute("Factor").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fMax = Convert.ToSingle(signalRangeXml.Attribute("Max").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fMean = Convert.ToSingle(signalRangeXml.Attribute("Mean").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fMin = Convert.ToSingle(signalRangeXml.Attribute("Min").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fOverallMax = Convert.ToSingle(signalRangeXml.Attribute("OverallMax").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fOverallMin = Convert.ToSingle(signalRangeXml.Attribute("OverallMin").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fRange = Convert.ToSingle(signalRangeXml.Attribute("Range").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fRms = Convert.ToSingle(signalRangeXml.Attribute("Rms").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fStandardDeviation = Convert.ToSingle(signalRangeXml.Attribute("StandardDeviation").Value, CultureInfo.InvariantCulture);
                        _SignalRange.fUnitOffset = Convert.ToSingle(signalRangeXml.Attribute("UnitOffset").Value, CultureInfo.InvariantCulture);
                    }
                }

                return true;
            }
            catch (Exception Ex)
            {
                Logger.Error(Ex, 265, "ReadBlob");
                return false;
            }
        }

        /// <summary>
        /// Returns false as soon as any character takes exactly two bytes in the GB18030 encoding,
        /// and true otherwise, including for an empty string.
        /// </summary>
        private static bool IsUnicode(string input)
        {
            string source = input;
            for (int i = 0; i < source.Length; i++)
            {
                char target = source[i];
                string unic = target.ToString();
                var encoding =  Encoding.GetEncoding("GB18030");
                if (encoding.GetByteCount(unic) == 2)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks whether the blob contains the five header bytes in a row, starting at the first
        /// occurrence of the header's first byte. Only that first occurrence is tried, so a
        /// different byte after it gives false even if the full header appears later.
        /// </summary>
        public static bool IsAsciiXml(byte[] arrBytes)
        {
            bool bFound = false;
            int iStartIndex = 0;
            int i;
            byte[] header = {
                 0x3C,
                 0x3F,
                 0x78,
                 0x6D,
                 0x6C
        };

            if (arrBytes == null) { }
            else
            {
                if (arrBytes.Length == 0) return bFound;
                // A blob shorter than the header cannot contain it.
                if (arrBytes.Length < header.Length) return bFound;

                bFound = false;
                for (i = 0; i < arrBytes.Length; i++)
                {
                    if (arrBytes[i] == header[0])
                    {
                        bFound = true;
                        break;
                    }
                }
                if (!bFound) return bFound;

                iStartIndex = i;

                bFound = false;
                int iIndexInSignature = 0;
                for (i = iStartIndex; i < arrBytes.Length; i++)
                {
                    // Success is recorded only when the loop comes back with all five bytes
                    // matched, which needs at least one more byte after the header inside the
                    // array.
                    if (iIndexInSignature == header.Length)
                    {
                        bFound = true;
                        break;
                    }
                    if (arrBytes[i] != header[iIndexInSignature]) break;
                    iIndexInSignature++;
                }
            }
            return bFound;
        }
        /// <summary>
        /// Serializes _SignalRange as a SignalRanges root holding one SignalRange element whose
        /// attributes carry the version and the ten values, encoded as UTF-16. The element names
        /// and attribute names must stay in step with what ReadBlob looks up.
        /// </summary>
        public byte[] WriteBlob()
        {
            byte[] bResult = null;
            string szXml = string.Empty;
            MemoryStream memstrm = new MemoryStream();

            if (memstrm == null) { }
            else
            {
                using (var w = new XmlTextWriter(memstrm, Encoding.Unicode))
                {
                    w.WriteStartDocument();

                    w.WriteStartElement("SignalRanges");
                    w.WriteStartElement("SignalRange");

                    w.WriteAttributeString("Version", _VERSION1.ToString());
                    // InvariantCulture keeps the decimal point independent of the machine's
                    // regional settings, so ReadBlob can parse the values back on any system.
                    w.WriteAttributeString("Min", _SignalRange.fMin.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Max", _SignalRange.fMax.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("OverallMin", _SignalRange.fOverallMin.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("OverallMax", _SignalRange.fOverallMax.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Mean", _SignalRange.fMean.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Rms", _SignalRange.fRms.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("StandardDeviation", _SignalRange.fStandardDeviation.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Factor", _SignalRange.fFactor.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("UnitOffset", _SignalRange.fUnitOffset.ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("Range", _SignalRange.fRange.ToString(CultureInfo.InvariantCulture));
                    
                    w.WriteEndElement();
                    w.WriteEndElement();
                    w.WriteEndDocument();

                    // The writer buffers its output, so it must be flushed before ToArray copies
                    // the stream contents.
                    w.Flush();
                    memstrm.Position = 0;
                    bResult = memstrm.ToArray();
                }
            }

            if (memstrm != null)
            {
                memstrm.Close();
                memstrm = null;
            }

            return bResult;
        }

        /// <summary>
        /// Gets a collection of items containing the names of the properties
        /// of the object.
        /// </summary>
        public string[] Properties
        {
            // Builds the property table on first use and returns its names in the table's
            // enumeration order, which is the same order Property uses for integer indexes.
            get
            {
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// Returns a property wrapper looked up by position (an int index) or by name (a string
        /// index). A null index, an int outside the range 0 to count minus 1, or an index of any
        /// other type gives null.
        /// </summary>
        public INetProperty Property(object Index)
        {
            CNetProperty prop = null;
            int iIndex = 0;
            string szIndex = string.Empty;
            Type typeInt = typeof(int);
            Type typeString = typeof(string);

            InitializeProperties();
            if (_Properties == null) { return null; }

            if (Index == null) return prop;

            Type theIndexType = Index.GetType();
            if (theIndexType.Equals(typeInt)) //COM VB client case
            {
                iIndex = Convert.ToInt32(Index);
                // With eight properties in the table, indexes 0 to 7 are valid and 8 returns null.
                if (iIndex < 0 || iIndex >= _Properties.Count) return prop;

                PropertyInfo prop1 = (_Properties.Values.ElementAt(iIndex) as PropertyInfo);
                prop = new CNetProperty(prop1, this);
            }
            else if (theIndexType.Equals(typeString)) //C# client case
            {
                szIndex = (string)Index;
                // The dictionary indexer throws KeyNotFoundException for a name that is not in the
                // table, including the excluded names.
                PropertyInfo prop1 = (_Properties[szIndex] as PropertyInfo);
                prop = new CNetProperty(prop1, this);
            }
            return prop;
        }

        /// <summary>
        /// Minimum value in specific range.
        /// </summary>
        public double Min
        {
            get { return _SignalRange.fMin; }
            set { _SignalRange.fMin = value; }
        }

        /// <summary>
        /// Maximum value in specific range.
        /// </summary>
        public double Max
        {
            get { return _SignalRange.fMax; }
            set { _SignalRange.fMax = value; }
        }

        /// <summary>
        /// Minimum value in entire signal.
        /// </summary>
        public double OverallMin
        {
            get { return _SignalRange.fOverallMin; }
            set { _SignalRange.fOverallMin = value; }
        }

        /// <summary>
        /// Maximum value in entire signal.
        /// </summary>
        public double OverallMax
        {
            get { return _SignalRange.fOverallMax; }
            set { _SignalRange.fOverallMax = value; }
        }

        /// <summary>
        /// Mean value of specific range.
        /// </summary>
        public double Mean
        {
            get { return _SignalRange.fMean; }
            set { _SignalRange.fMean = value; }
        }

        /// <summary>
        /// RMS value of specific range.
        /// </summary>
        public double Rms
        {
            get { return _SignalRange.fRms; }
            set { _SignalRange.fRms = value; }
        }

        /// <summary>
        /// Standard deviation of specific range.
        /// </summary>
        public double StandardDeviation
        {
            get { return _SignalRange.fStandardDeviation; }
            set { _SignalRange.fStandardDeviation = value; }
        }

        public double Factor
        {
            get { return _SignalRange.fFactor; }
            set { _SignalRange.fFactor = value; }
        }

        /// <summary>
        /// Unit off set.
        /// </summary>
        public double UnitOffset
        {
            get { return _SignalRange.fUnitOffset; }
            set { _SignalRange.fUnitOffset = value; }
        }

        /// <summary>
        /// Range between the MIN and the MAX
        /// </summary>
        public float Range
        {
            // Unlike the other values, Range is exposed as a float.
            get { return _SignalRange.fRange; }
            set { _SignalRange.fRange = value; }
        }
    }
}
