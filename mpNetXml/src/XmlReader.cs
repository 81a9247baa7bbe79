/*
 * Wraps LINQ to XML in COM-visible classes so XML can be read and written through simple index-
 * and name-based calls. NetXmlReader parses a file or a string into a single XDocument, and
 * GetElements returns a NetXmlElements list of matching nodes. From that list, GetElement yields
 * NetXmlElement wrappers, which expose child names and values, attributes as NetXmlAttributes, and
 * further NetXmlElements lists. These wrappers copy element or attribute lists but keep referring
 * to the reader's nodes. NetXmlWriter builds a UTF-8 document in memory: WriteStartDocument, then
 * element and attribute calls, then WriteEndDocument to get the text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common;

namespace mpNetXml
{
    /// <summary>
    /// Index-based view of one element's attributes, as returned by NetXmlElement.GetAttributes.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("E2C476E1-8FC0-43a0-A2E4-223D2E1CF007"), ComVisible(true)]
    public class NetXmlAttributes
    {
        private List<XAttribute> _Attributes;

        public NetXmlAttributes(List<XAttribute> Attributes)
        {
            // Copies the list so later changes to the caller's list do not shift indexes here; the
            // List constructor throws on a null argument.
            _Attributes = new List<XAttribute>(Attributes);
        }


        public int Count
        {
            get
            {
                if (_Attributes == null) { return 0; }
                return _Attributes.Count();
            }
        }

        public string GetName(int Index)
        {
            return _Attributes[Index].Name.ToString();
        }

        public string GetValue(int Index)
        {
            return _Attributes[Index].Value;
        }

        /// <summary>
        /// Returns the value of the first attribute whose full name equals Name, compared exactly
        /// and case-sensitively; on false, Value is left as the caller passed it.
        /// </summary>
        public bool GetValueByName(string Name, ref string Value)
        {
            if (_Attributes == null) { return false; }
            // Name.ToString() includes a namespace in braces, so a namespaced attribute only
            // matches when Name is written as "{namespace}local".
            IEnumerable<XAttribute> attrList = _Attributes.Where(attr => attr.Name.ToString() == Name);
            if (attrList == null) { return false; }
            if (attrList.Count() <= 0) { return false; }
            XAttribute attr = attrList.ElementAt(0);
            if (attr == null) { return false; }
            Value = attr.Value;
            return true;
        }

    }


    /// <summary>
    /// Wraps one XElement; most members read its direct children, but GetElements and
    /// GetSubElements search every depth below it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("0008E680-4551-422c-B164-4D0FD9EA996B"), ComVisible(true)]
    public class NetXmlElement
    {
        private XElement _Element;

        public NetXmlElement(XElement Element)
        {
            _Element = Element;
        }

        public int NamesCount
        {
            get
            {
                int Count = 0;
                if (_Element == null) { return Count; }
                Count = _Element.Elements().Count();
                return Count;
            }
        }

        /// <summary>
        /// Returns the local name of the Index-th direct child in document order, or "" when the
        /// element is null, has no children or Index is out of range.
        /// </summary>
        public string GetName(int Index)
        {
            string Name = "";
            //
            if (_Element == null) { return Name; }
            if (_Element.Elements().Count() <= 0) { return Name; }
            if (Index < 0) { return Name; }
            if (Index >= _Element.Elements().Count()) { return Name; }
            // LocalName drops any namespace, so two children from different namespaces can report
            // the same name.
            Name = _Element.Elements().ElementAt(Index).Name.LocalName;
            return Name;
        }

        /// <summary>
        /// Gives the text of the first direct child with this name, or "" if there is none.
        /// </summary>
        public string GetValue(string Name)
        {
            string Value = "";
            if (_Element.Elements(Name).Any())
            {
                // Value concatenates all text inside the child, including text nested in its own
                // children, so <a><b>1</b><c>2</c></a> gives "12".
                Value = _Element.Element(Name).Value.ToString();
            }
             return Value;
        }

        /// <summary>
        /// Returns the first attribute whose full name equals AttributeName, or "" when nothing
        /// matches; an attribute that exists but is empty also gives "", so the two cases look the
        /// same.
        /// </summary>
        public string GetAttribute(string AttributeName)
        {
            string Value = "";
            if (!_Element.HasAttributes)
            {
                return Value;
            }
            //
            for (int i = 0; i < _Element.Attributes().Count(); i++)
            {
                XAttribute attr = _Element.Attributes().ElementAt(i);
                if (attr == null) { return Value; }
                if (attr.Name.ToString() == AttributeName)
                {
                    Value = attr.Value;
                    return Value;
                }
            }
            //
            return Value;
        }

        /// <summary>
        /// Collects matching descendants at every depth, not only direct children, in document
        /// order.
        /// </summary>
        public NetXmlElements GetElements(string Name)
        {
            NetXmlElements mpElements = null;
            var xElements = from iElement in _Element.Descendants(Name) select iElement;
            if (xElements == null) { return mpElements; }
            mpElements = new NetXmlElements(xElements.ToList());
            return mpElements;
        }

        /// <summary>
        /// Returns every descendant element in document order, so a grandchild comes right after
        /// its parent; for example, &lt;r&gt;&lt;a&gt;&lt;b/&gt;&lt;/a&gt;&lt;c/&gt;&lt;/r&gt;
        /// gives a, b, c.
        /// </summary>
        public NetXmlElements GetSubElements()
        {
            NetXmlElements mpElements = null;
            if (_Element == null) { return mpElements; }
            mpElements = new NetXmlElements(_Element.Descendants().ToList());
            return mpElements;
        }

        /// <summary>
        /// Builds a new snapshot wrapper on each read, so attributes added afterwards are not seen
        /// through an earlier result.
        /// </summary>
        public NetXmlAttributes GetAttributes
        {
            get
            {
                return new NetXmlAttributes(_Element.Attributes().ToList());
            }
        }

    }


    /// <summary>
    /// Ordered list of elements from a search; indexes follow document order.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("41E27A03-0A81-4b41-8472-528E0F421734"), ComVisible(true)]
    public class NetXmlElements
    {
        private List<XElement> _Elements;

        public NetXmlElements(List<XElement> Elements)
        {
            _Elements = new List<XElement>(Elements);
        }

        public int Count
        {
            get
            {
                if (_Elements == null) { return 0; }
                return _Elements.Count();
            }
        }

        /// <summary>
        /// Out-of-range indexes give null instead of throwing, so COM callers must test the result.
        /// </summary>
        public NetXmlElement GetElement(int Index)
        {
            NetXmlElement mpElement = null;
            if (Index < 0) { return mpElement; }
            if (Index > _Elements.Count - 1) { return mpElement; }
            mpElement = new NetXmlElement(_Elements[Index]);
            return mpElement;
        }

        /// <summary>
        /// Finds the first element in the list whose full name matches Name ignoring case, and
        /// returns its concatenated text in Value.
        /// </summary>
        public bool GetValueByName(string Name, ref string Value)
        {
            bool success = false;
            //
            if (_Elements == null) { return success; }
            //
            foreach(XElement Element in _Elements)
            {
                if (Element == null) { continue; }
                if (!Element.Name.ToString().Equals(Name, StringComparison.OrdinalIgnoreCase)) { continue; }
                // success is set before the value is read, so a matching element with no text
                // still returns true with Value set to "".
                success = true;
                Value = "";
                if (Element.Value == null) { break; }
                Value = Convert.ToString(Element.Value);
                //
                break;
            }
            //
            return success;
        }

    }


    /*
    * Replacement for NetXmlReader.dll
    * Purpose: 
    *      + Create standalone .dll
    *      + Permit BOM removal
    *      + Permit verification of "pure" XML content
    * Notes: Parsing of assigned string might be dependent on Preamble structure
    */
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("91A31178-75C9-4c8b-B504-9FC0CD1D8C82"), ComVisible(true)]
    public class NetXmlReader
    {
        // ======================================
        private XDocument _Xml;

        //
        public NetXmlReader()
        {
        }
        
        //
        ~NetXmlReader()
        {
            Close();
        }

        // Open assuming provided value is an xml file
        public bool Load(string XmlFilename)
        {
            bool success = false;
            if (string.IsNullOrEmpty(XmlFilename)) { return success; }
            // A missing file returns false without touching _Xml, so a document opened earlier
            // stays open.
            if (!File.Exists(XmlFilename)) { return success; }
            try
            {
                // A parse or I/O failure is caught below, so the caller only sees false; the
                // reason is logged.
                _Xml = XDocument.Load(XmlFilename);
            } catch(Exception e)
            {
                Logger.Error(string.Format("NetXmlReader: Load(...) => {0}", e.Message.ToString()));
                _Xml = null;
            }
            //
            if(_Xml == null) { return success; }
            return true;
        }

        private static bool IsASCII(string value)
        {
            // UTF-8 uses one byte only for characters below 0x80, so the counts match only for
            // pure ASCII; "é" gives 2 bytes for 1 char.
            return Encoding.UTF8.GetByteCount(value) == value.Length;
        }

        private static bool IsUnicode(string input)
        {
            // Returns false as soon as any single character needs exactly two bytes in GB18030,
            // otherwise true.
            var str = input;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                string charStr = Convert.ToString(c);
                //Check if this character is composed of 2 bytes
                if (Encoding.GetEncoding("GB18030").GetByteCount(charStr) == 2)
                {
                    return false;
                }
            }

            return true;
        }

        /*
        * Brief: Determine whether or not valid XML content is
        * assigned to Value
        */
        private static bool IsValidXml(string Value)
        {
            // Checks whether the text contains "<?xml" at the first '<' it finds; a document
            // without an XML declaration is rejected here even if it would parse.
            bool isValid = false;
            int i = 0;
            byte[] bValue = null;
            string xmlLine = "<?xml";
            byte[] xmlLineBytes = null;
            //
            xmlLineBytes = Encoding.Unicode.GetBytes(xmlLine);
            // Fast path: pure ASCII text that begins with the declaration is accepted without the
            // byte scan.
            if ((IsASCII(Value)) && (Value.StartsWith(xmlLine)))
            {
                return true;
            }
            //
            bValue = Encoding.Unicode.GetBytes(Value);
            if (bValue != null)
            {
                /* Find first byte in bValue that equals first byte of xmlLineBytes */
                isValid = false;
                // Only the first 0x3C byte is tried; for "  <?xml", the spaces take bytes 0 to 3
                // and the match starts at byte 4.
                for (i = 0; i < bValue.Length; i++)
                {
                    if (bValue[i] != xmlLineBytes[0]) { continue; }
                    isValid = true;
                    break;
                }
                //
                if (isValid == true)
                {
                    int j = i;
                    /* Can bValue really fit string of xmlLine? */
                    isValid = false;
                    int iExpect = 0;
                    for (i = j; i < bValue.Length; i++)
                    {
                        if (iExpect == xmlLineBytes.Length)
                        {
                            isValid = true;
                            break;
                        }
                        // Any mismatch ends the check; later '<' characters are not tried.
                        if (bValue[i] != xmlLineBytes[iExpect])
                        {
                            break;
                        }
                        iExpect++;
                    }
                }
            }
            //
            return isValid;
        }

        public bool Open(string XmlData)
        {
            string xmlContent = string.Empty;
            if(string.IsNullOrEmpty(XmlData)) { return false; }
            xmlContent = XmlData;
            // The preamble is handled before validation because a leading mark would stop the
            // ASCII fast path from matching.
            xmlContent = CNetPreamble.RemoveIfAny(xmlContent);
            // When validation fails, _Xml is not changed, so a document opened earlier still
            // reports IsOpen.
            if (!IsValidXml(xmlContent)) { return false; }
            try
            {
                _Xml = XDocument.Parse(xmlContent);
            } catch (Exception E)
            {
                // Besides logging, a parse failure shows a blocking dialog with the process id, so
                // this call can stall until a user dismisses it.
                MessageBox.Show(string.Format("PID:{0} - NetXmlReader: Open(...) => {1}", Process.GetCurrentProcess().Id, E.Message.ToString()));
                Logger.Error(E);
                Logger.Text("String causing the issue:", false);
                // The original input, from before the preamble step, is logged.
                Logger.Text(XmlData, false);
                _Xml = null;
            }
            //
            if (_Xml == null) { return false; }
            return true;
        }

        public bool Close()
        {
            if (_Xml != null) { _Xml = null; }
            return true;
        }

        public bool IsOpen
        {
            get
            {
                if (_Xml == null) { return false; }
                return true;
            }
        }

        /// <summary>
        /// Needs a successful Load or Open first, since _Xml is used directly; matches are searched
        /// at every depth of the document.
        /// </summary>
        public NetXmlElements GetElements(string Name)
        {
            NetXmlElements mpElements = null;
            var xElements = from iElement in _Xml.Descendants(Name) select iElement;
            if (xElements == null) { return mpElements; }
            mpElements = new NetXmlElements(xElements.ToList());
            return mpElements;
        }

    }


    /// <summary>
    /// Writes one document at a time into memory; WriteStartDocument must come first, because the
    /// other methods return false or "" until the stream and writer exist.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("E33BE2EF-FD29-473d-82B5-9638DB4B1638"), ComVisible(true)]
    public class NetXmlWriter
    {
        // ======================================================================
        private MemoryStream _memory;
        private XmlTextWriter _writer;

        //
        public NetXmlWriter()
        {
        }

        //
        ~NetXmlWriter()
        {
            Close();
        }

        /* Brief: Close out any existing items and prepare to create */
        public void Close()
        {

            // The writer is disposed before the stream it writes to, so it can still flush into
            // it.
            if (_writer != null)
            {
                _writer.Dispose();
                _writer = null;
            }
            //
            if (_memory != null)
            {
                _memory.Dispose();
                _memory.Close();
                _memory = null;
            }
        }

        public bool WriteStartDocument()
        {
            bool success = false;
            // Starting again throws away any unfinished output from an earlier document.
            Close();
            _memory = new MemoryStream();
            if (_memory != null)
            {
                // Encoding.UTF8 has a byte order mark, so the stream begins with the UTF-8 BOM
                // before the declaration.
                _writer = new XmlTextWriter(_memory, Encoding.UTF8);
                if (_writer != null)
                {
                    _writer.WriteStartDocument();
                    success = true;
                }
            }
            //
            if (success == false)
            {
                Close();
            }
            return success;
        }

        /// <summary>
        /// Element names are not checked here beyond being non-empty; XmlTextWriter decides what it
        /// accepts.
        /// </summary>
        public bool WriteStartElement(string Element)
        {
            bool success = false;
            // Element cannot be null or empty
            if (_memory != null && _writer != null && !string.IsNullOrEmpty(Element))
            {
                _writer.WriteStartElement(Element);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Attributes must follow WriteStartElement and come before any content of that element, or
        /// XmlTextWriter throws.
        /// </summary>
        public bool WriteAttributeString(string Name, string Value)
        {
            bool success = false;
            // Name cannot be null or empty, but Value can contain empty string
            if (_memory != null && _writer != null && !string.IsNullOrEmpty(Name) && Value != null)
            {
                _writer.WriteAttributeString(Name, Value);
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Closes the most recently opened element, so calls must pair with WriteStartElement in
        /// nested order.
        /// </summary>
        public bool WriteEndElement()
        {
            bool success = false;
            if (_memory != null && _writer != null)
            {
                _writer.WriteEndElement();
                success = true;
            }
            return success;
        }

        /// <summary>
        /// Returns the whole document as text, or "" if no document was started; the writer and
        /// stream stay open until Close or the next WriteStartDocument.
        /// </summary>
        public string WriteEndDocument()
        {
            byte[] result = null;
            string xmlValue = string.Empty;
            if (_memory != null && _writer != null)
            {
                // WriteEndDocument closes any elements still open, and Flush pushes buffered text
                // into the stream before it is copied.
                _writer.WriteEndDocument();
                _writer.Flush();
                _memory.Position = 0;
                result = _memory.ToArray();
                if ((result != null) && (result.Length > 0))
                {
                    // GetString keeps the BOM, so the returned string begins with the character
                    // U+FEFF.
                    xmlValue = Encoding.UTF8.GetString(result);
                }
            }
            return xmlValue;
        }
    }

}
