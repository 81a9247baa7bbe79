/*
 * Holds the settings of one XML element in three parts: named attribute values, named element
 * values of several kinds, and a collection of nested storages. Callers fill it with
 * WriteAttribute and WriteElement, then call Serialize, which builds an XElement named by the top
 * element id and picks a writing method for each value by its runtime kind. Deserialize works the
 * other way: it rebuilds the attribute and element lists from an XElement, handing child elements
 * to Storages.Deserialize and keeping the rejected ones as raw XElement items. ReadAttribute and
 * the two ReadElement overloads then return values from those lists, or push saved state back into
 * an ActiveX control. Values change form on a round trip: attributes come back as strings, and raw
 * children come back as XElements.
 */
#region ************************************************************
#region CNetStorage Class
using System;
using System.Linq;
using System.Runtime.InteropServices;

using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Serialization;

using System.Reflection;

using System.Windows.Forms;

using ELSAVIO.Common.Logging;

namespace syraRio
{ 
    /// <summary>
    /// Exposed to COM with an automatically generated dual class interface under a fixed GUID, so
    /// COM clients can bind directly to its public members.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F4CD0C1C-C1D1-4EFE-9F68-74E45E2C7597")]
    [ComVisible(true)]
    [Serializable]
    public class CNetStorage : zalteNia.INetStorage
    {
        #region ************************************************************
        /// <summary>
        /// Child storages: Serialize writes them after all element items, and Deserialize rebuilds
        /// them from child elements that Storages.Deserialize accepts.
        /// </summary>
        private CNetStorages _Storages;
        /// <summary>
        /// Attribute items; ReadAttribute finds them through the collection's Contains and name
        /// indexer rather than by a linear scan here.
        /// </summary>
        private CNetAttributes _Attributes;
        /// <summary>
        /// Element items in insertion order, including eBinary items created from serialized_binary
        /// children; both ReadElement overloads scan it from the start.
        /// </summary>
        private CNetElements _Elements;
        /// <summary>
        /// Name of the element this storage writes; while it is empty, Serialize returns null and
        /// ReadElement(object) restores nothing.
        /// </summary>
        private string _XmlTopElementId = string.Empty;
        /// <summary>
        /// The element name for an ActiveX control's state; it is written without the item's name,
        /// so a storage holds only one such entry meaningfully.
        /// </summary>
        private const string _cstrSerializedBinary = "serialized_binary";
        /// <summary>
        /// One stored entry: its kind, its name and its value. The value can be any object when
        /// written, and after Deserialize it is a string for attributes and binary entries, or an
        /// XElement for raw child elements.
        /// </summary>
        [Serializable]
        public class CNetStorageItem : zalteNia.INetStorageItem
        {
            /// <summary>
            /// Serialize and the Read methods compare this with the expected kind, so an item of
            /// the wrong kind is skipped even if its name matches.
            /// </summary>
            private ELSAVIO.Common.Enums.eStorageItemType _Type;
            private string _Name = string.Empty;
            private object _Value;

            public CNetStorageItem() { }
            public ELSAVIO.Common.Enums.eStorageItemType Type
            {
                get { return _Type; }
                set { _Type = value; }
            }
            public string Name
            {
                get { return _Name; }
                set { _Name = value; }
            }
            public object Value
            {
                get { return _Value; }
                set { _Value = value; }
            }
            #region ************************************************************
            /// <summary>
            /// Matches only the exact XElement type and returns false for null, so a class derived
            /// from XElement is not treated as one.
            /// </summary>
            private bool IsXElement(object obj)
            {
                bool bXElement = false;

                if (obj != null)
                {
                    Type bObjType = obj.GetType();
                    if (bObjType != null)
                    {
                        if (bObjType == typeof(XElement)) bXElement = true;
                    }
                }
                return bXElement;
            }
            #endregion ************************************************************


            #region ************************************************************
            /// <summary>
            /// Returns a reader already positioned on the element's start tag, or null unless the
            /// value is an XElement and the item has a name.
            /// </summary>
            public XmlReader ToXmlReader
            {
                get
                {
                    XElement xResult = null;
                    XmlReader bReader = null;

                    // An item with no name yields no reader, even when it holds an XElement.
                    if (string.IsNullOrEmpty(_Name)) return bReader;
                    if (_Value == null) return bReader;
                    if (!IsXElement(_Value)) return bReader;
                    xResult = _Value as XElement;
                    if (xResult == null) return bReader;

                    // The reader is not disposed here, so the caller owns it and reads the item's
                    // XElement as it currently stands.
                    bReader = xResult.CreateReader();
                    if(bReader != null)
                    {
                        // MoveToContent skips to the first content node so callers can read the
                        // element directly.
                        bReader.MoveToContent();
                    }
                    return bReader;
                }
            }
            /// <summary>
            /// Same as ToXmlReader but wrapped for COM clients; the wrapper owns and disposes the
            /// reader.
            /// </summary>
            public zalteNia.IOleXmlReader ToOleXmlReader
            {
                get
                {
                    COleXmlReader bReader = null;
                    XElement xResult = null;
                    XmlReader bNetReader = null;

                    // Runs the same guard sequence as ToXmlReader, so both properties return null
                    // in exactly the same cases.
                    if (string.IsNullOrEmpty(_Name)) return bReader;
                    if (_Value == null) return bReader;
                    if (!IsXElement(_Value)) return bReader;
                    xResult = _Value as XElement;
                    if (xResult == null) return bReader;

                    bNetReader = xResult.CreateReader();
                    if (bNetReader != null)
                    {
                        bNetReader.MoveToContent();
                    }
                    bReader = new COleXmlReader(bNetReader);
                    return bReader;
                }
            }
            #endregion ************************************************************
        }
        #endregion ************************************************************


        #region ************************************************************
        /// <summary>
        /// The id is used as the element name written by Serialize and as the key passed to
        /// CNetCOMStorage.Deserialize; all three collections start empty.
        /// </summary>
        public CNetStorage(string XmlTopElementId)
        {
            _XmlTopElementId = XmlTopElementId;
            _Storages = new CNetStorages();
            _Attributes = new CNetAttributes();
            _Elements = new CNetElements();
        }
        /// <summary>
        /// Only non-null values whose type is primitive or lives in the System namespace are
        /// stored, because they become XML attribute text. Duplicate names are appended, not
        /// replaced.
        /// </summary>
        public bool WriteAttribute(string Name, object Value)
        {
            bool bWritten = false;

            CNetStorageItem bStorageItem = new CNetStorageItem();

            // For example, WriteAttribute("Width", 300) stores an Int32 that Serialize later
            // writes as Width="300", while a value of a class from the application's own namespace
            // is refused with false.
            if (!string.IsNullOrEmpty(Name) && Value != null && IsPrimitiveType(Value.GetType()))
            {
                bStorageItem.Type = ELSAVIO.Common.Enums.eStorageItemType.eAttribute;
                bStorageItem.Name = Name;
                bStorageItem.Value = Value;
                _Attributes.Add(bStorageItem);
                bWritten = true;
            }
            return bWritten;
        }
        /// <summary>
        /// Only the exact namespace System passes, so string, DateTime and decimal qualify, while a
        /// non-primitive type from System.Drawing does not.
        /// </summary>
        private static bool IsPrimitiveType(Type fieldType)
        {
            // Namespace is null for types declared outside any namespace, so Equals would throw
            // for such a value.
            return fieldType.IsPrimitive || fieldType.Namespace.Equals("System");
        }
        /// <summary>
        /// Any non-null value is accepted here; how it is written is decided by its kind when
        /// Serialize runs.
        /// </summary>
        public bool WriteElement(string Name, object Value)
        {
            bool bWritten = false;

            CNetStorageItem bStorageItem = new CNetStorageItem();

            // An empty name or a null value is refused, and nothing is added.
            if (!string.IsNullOrEmpty(Name) && Value != null)
            {
                if (!string.IsNullOrEmpty(Name))
                {
                    bStorageItem.Type = ELSAVIO.Common.Enums.eStorageItemType.eElement;
                    bStorageItem.Name = Name;
                    bStorageItem.Value = Value;
                    // Duplicate names are appended, and ReadElement(string) returns the first
                    // match, so a later write under the same name is not what that method reads
                    // back.
                    _Elements.Add(bStorageItem);
                    bWritten = true;
                }
            }
            return bWritten;
        }
        /// <summary>
        /// For an ActiveX control, restores its state from each serialized_binary entry into the
        /// passed control. Returns true for any non-null value that is not IXmlSerializable, even
        /// when nothing is restored.
        /// </summary>
        public bool ReadElement(object Value)
        {
            bool bRead = false;

            if (Value != null)
            {
                // An IXmlSerializable value returns false before the ActiveX test runs, which
                // matches the priority Serialize gives to that interface.
                if (!IsSerializable(Value))
                {
                    if (IsActiveX(Value))
                    {
                        if (!string.IsNullOrEmpty(_XmlTopElementId))
                        {
                            string bSerialized = string.Empty;

                            // Each serialized_binary item is passed to the control in turn. Items
                            // with this name are created by Deserialize, which always stores their
                            // text as a string.
                            foreach (CNetStorageItem xResult in _Elements)
                            {
                                if (xResult.Name == _cstrSerializedBinary)
                                {
                                    bSerialized = (string)xResult.Value;
                                    if (!string.IsNullOrEmpty(bSerialized))
                                    {
                                        // The storage's own element id goes with the text; the as
                                        // cast cannot give null here, because IsActiveX has
                                        // already matched AxHost as the base type.
                                        CNetCOMStorage.Deserialize(bSerialized, _XmlTopElementId, Value as AxHost);
                                    }
                                }
                            }
                        }
                    }
                    bRead = true;
                }
            }
            return bRead;
        }
        /// <summary>
        /// Looks among elements and returns the value of the first item with the given name whose
        /// type is eElement.
        /// </summary>
        public object ReadElement(string Name)
        {
            object bResult = null;
            zalteNia.INetStorageItem bItem = null;

            if (!string.IsNullOrEmpty(Name))
            {
                // Names are matched exactly.
                foreach (CNetStorageItem xItem in _Elements)
                {
                    // The type test excludes eBinary items, so serialized_binary entries are never
                    // returned by this overload.
                    if (xItem.Name == Name && xItem.Type == ELSAVIO.Common.Enums.eStorageItemType.eElement) { bItem = xItem; break; }
                }
                if (bItem != null && bItem.Type == ELSAVIO.Common.Enums.eStorageItemType.eElement)
                {
                    bResult = bItem.Value;
                }
            }
            return bResult;
        }
        #endregion ************************************************************
        #region ************************************************************
        /// <summary>
        /// Returns the live collection, so items added or removed through it are exactly what
        /// Serialize writes.
        /// </summary>
        public zalteNia.INetAttributes Attributes
        {
            get { return _Attributes; }
        }
        public zalteNia.INetElements Elements
        {
            get { return _Elements; }
        }
        /// <summary>
        /// Which item wins among duplicate names depends on the attribute collection's indexer.
        /// After Deserialize, the value is a string even if a number was originally written.
        /// </summary>
        public object ReadAttribute(string Name)
        {
            object bResult = null;
            zalteNia.INetStorageItem bItem = null;

            if (!string.IsNullOrEmpty(Name))
            {
                // Contains is checked first, so an unknown name gives null without depending on
                // how the indexer handles a missing key.
                if (_Attributes.Contains(Name)) bItem = _Attributes[Name];
                if (bItem != null && bItem.Type == ELSAVIO.Common.Enums.eStorageItemType.eAttribute)
                {
                    bResult = bItem.Value;
                }
            }
            return bResult;
        }
        public zalteNia.INetStorages Storages
        {
            get { return _Storages;}
        }
        #endregion ************************************************************
        #region ************************************************************
        /// <summary>
        /// Writes attributes first, then element items, then nested storages. Returns null when the
        /// element name is empty. An exception while writing an element item is logged and
        /// rethrown.
        /// </summary>
        public XElement Serialize(int nSettingsIndex = -1)
        {
            // nSettingsIndex is passed unchanged to ISaveLayout.WriteXml, and to a reflected
            // WriteXml when it is not -1; nested storages are serialized without it.
            XAttribute xAttr = null;

            XElement xResult = null;
            object oResult = null;
            Type tResult = null;

            // With no id there is nothing to name the element, so nothing is written, not even the
            // nested storages.
            if (string.IsNullOrEmpty(_XmlTopElementId)) return xResult;
            xResult = new XElement(_XmlTopElementId);

            if (xResult == null) return xResult;

            #region ************************************************************
            // XAttribute converts the stored object to text, so 300 becomes "300" and true becomes
            // "true". Two items with the same name make Add throw, and this loop has no catch, so
            // that exception reaches the caller.
            foreach (zalteNia.INetStorageItem bItem in _Attributes)
            {
                if (bItem != null)
                {
                    oResult = bItem.Value;
                    if (oResult != null && bItem.Type == ELSAVIO.Common.Enums.eStorageItemType.eAttribute)
                    {
                        xAttr = new XAttribute(bItem.Name, oResult);
                        if (xAttr != null) xResult.Add(xAttr);
                    }
                }
            }
            #endregion ************************************************************
            #region ************************************************************
            // Only eElement items are written, and their kinds are tested in this order: XElement,
            // IXmlSerializable, ActiveX, ISaveLayout, string, then COM or plain objects. The first
            // match decides the format, and a value that matches none of them is left out without
            // any error.
            foreach (zalteNia.INetStorageItem bItem in _Elements)
            {
                oResult = bItem.Value;

                if (oResult != null)
                {
                    try
                    {
                        if (bItem.Type == ELSAVIO.Common.Enums.eStorageItemType.eElement)
                        {
                            if (oResult is XElement)
                            {
                                // Writing a renamed copy leaves the stored XElement unchanged, so
                                // the item can be serialized again under the same name.
                                XElement xElement = new XElement((XElement)oResult);
                                xElement.Name = bItem.Name;
                                xResult.Add(xElement);
                            }
                            else if (IsSerializable(oResult))
                            {
                                // A temporary parent lets the writer emit a wrapper "root"
                                // element, which is then renamed to the item name and moved into
                                // the result.
                                XElement xStorage = new XElement(bItem.Name + "s");
                                IXmlSerializable xSerializableValue = (IXmlSerializable)oResult;

                                using (XmlWriter bWriter = xStorage.CreateWriter())
                                {
                                    if (bWriter != null)
                                    {
                                        bWriter.WriteStartElement("root");
                                        xSerializableValue.WriteXml(bWriter);
                                        bWriter.WriteEndElement();
                                        bWriter.Flush();
                                    }
                                }

                                // Element("root") finds the wrapper written just above, and
                                // whatever the value's WriteXml wrote becomes its content.
                                XElement xElement = xStorage.Element("root");
                                xElement.Name = bItem.Name;
                                xResult.Add(xElement);
                            }
                            else if (IsActiveX(oResult))
                            {
                                string bSerialized = String.Empty;
                                // For example, an ActiveX item named Grid produces
                                // <serialized_binary>text</serialized_binary>; the name Grid is
                                // passed only to CNetCOMStorage.Serialize.
                                bSerialized = CNetCOMStorage.Serialize((System.Windows.Forms.AxHost)oResult, bItem.Name);
                                XElement xElement = new XElement(_cstrSerializedBinary, bSerialized);
                                xResult.Add(xElement);
                            }
                            else if (oResult is syraRio.ISaveLayout)
                            {
                                XElement xStorage = new XElement(bItem.Name + "s");
                                // ISaveLayout implementers receive a COleXmlWriter over the same
                                // XmlWriter, together with the settings index as given, including
                                // -1.
                                ISaveLayout xActualTypeValue = (ISaveLayout)oResult;

                                using (XmlWriter bWriter = xStorage.CreateWriter())
                                {
                                    if (bWriter != null)
                                    {
                                        bWriter.WriteStartElement("root");
                                        COleXmlWriter bOleWriter = new COleXmlWriter(bWriter);
                                        xActualTypeValue.WriteXml(bOleWriter, nSettingsIndex);
                                        bWriter.WriteEndElement();
                                        bWriter.Flush();
                                    }
                                }

                                XElement xElement = xStorage.Element("root");
                                xElement.Name = bItem.Name;
                                xResult.Add(xElement);
                            }
                            else if (oResult is string)
                            {
                                // A string becomes element text, so an item named Title holding
                                // "Main" is written as <Title>Main</Title>.
                                xResult.Add(new XElement(bItem.Name, oResult));
                            }
                            else if(IsComObject(oResult) || IsObject(oResult))
                            {
                                XElement xStorage = new XElement(bItem.Name + "s");

                                using (XmlWriter bWriter = xStorage.CreateWriter())
                                {
                                    if (bWriter != null)
                                    {
                                        bWriter.WriteStartElement("root");
                                        // Late binding lets any COM object or plain class that has
                                        // a public WriteXml method be written without a shared
                                        // interface. If no WriteXml matches the argument count,
                                        // InvokeMember throws, and the catch below logs and
                                        // rethrows.
                                        tResult = oResult.GetType();
                                        if (tResult != null)
                                        {
                                            COleXmlWriter bOleWriter = new COleXmlWriter(bWriter);
                                            Logger.Debug(oResult.ToString());
                                            // The settings index is passed only when one was
                                            // given, so the invoked WriteXml must have the
                                            // matching parameter count.
                                            if (nSettingsIndex != -1)
                                            {
                                                tResult.InvokeMember("WriteXml", BindingFlags.InvokeMethod, null, oResult, new object[] { bOleWriter, nSettingsIndex });
                                            }
                                            else
                                            {
                                                tResult.InvokeMember("WriteXml", BindingFlags.InvokeMethod, null, oResult, new object[] { bOleWriter });
                                            }
                                        }
                                        bWriter.WriteEndElement();
                                        bWriter.Flush();
                                    }
                                }
                                XElement xElement = xStorage.Element("root");
                                xElement.Name = bItem.Name;
                                xResult.Add(xElement);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e);
                        // Rethrowing ends the whole Serialize call, so one failing item means no
                        // element at all is returned from this call.
                        throw;
                    }
                }
            }
            #endregion ************************************************************
            #region ************************************************************
            // Nested storages are written after the element items, so on reading they appear in
            // document order among the elements.
            if (this.Storages.Count() > 0)
            {
                XElement xStorages = this.Storages.Serialize();

                if (xStorages != null)
                {
                    xResult.Add(xStorages);
                }
            }
            #endregion ************************************************************
            return xResult;
        }
        /// <summary>
        /// Replaces all attributes and elements; nested storages are not cleared here, but
        /// Storages.Deserialize clears them when it runs. Returns false only for null input.
        /// </summary>
        public bool Deserialize(XElement xSettings)
        {
            bool bFound = false;
            CNetStorageItem xStorageItem = null;

            if (xSettings != null)
            {
                // Clearing first means each call replaces the earlier content, even when xSettings
                // has no attributes or no children.
                _Attributes.Clear();
                _Elements.Clear();
                #region ************************************************************
                if (xSettings.HasAttributes)
                {
                    foreach (XAttribute xResult in xSettings.Attributes())
                    {
                        xStorageItem = new CNetStorageItem();
                        xStorageItem.Type = ELSAVIO.Common.Enums.eStorageItemType.eAttribute;
                        // XName.ToString puts any namespace in braces before the local name, such
                        // as {urn:x}Width, so ReadAttribute must then be given that full form.
                        xStorageItem.Name = xResult.Name.ToString();
                        // Attribute values come back as strings whatever type was written.
                        xStorageItem.Value = xResult.Value;
                        _Attributes.Add(xStorageItem);
                    }
                }
                #endregion ************************************************************
                #region ************************************************************
                if (xSettings.HasElements)
                {
                    bool bFindTopElement = true;
                    foreach (XElement xResult in xSettings.Elements())
                    {
                        if (bFindTopElement)
                        {
                            // The first child element's name is taken as the nested storages'
                            // plural name; each later child is tried as nested storages in turn.
                            this.Storages.TopElement = xResult.Name.ToString();
                            bFindTopElement = false;
                        }
                        // Comparing with a string converts the string to a name with no namespace,
                        // so only an unqualified serialized_binary child is taken as binary.
                        if (xResult.Name != _cstrSerializedBinary)
                        {
                            // A child with no matching grandchild elements is not a storage list,
                            // so it is kept as a raw XElement item and the top name is reset.
                            if (!this.Storages.Deserialize(xResult))
                            {
                                this.Storages.TopElement = "";
                                xStorageItem = new CNetStorageItem();
                                xStorageItem.Type = ELSAVIO.Common.Enums.eStorageItemType.eElement;
                                xStorageItem.Name = xResult.Name.ToString();
                                xStorageItem.Value = xResult;
                                _Elements.Add(xStorageItem);
                            }
                        }
                        else
                        {
                            // Clearing TopElement here, as in the raw-element branch, leaves it
                            // empty for later children, because only the first child ever sets it
                            // in this method.
                            this.Storages.TopElement = "";
                            xStorageItem = new CNetStorageItem();
                            // The binary text is kept as a string item so ReadElement can pass it
                            // back to an ActiveX control.
                            xStorageItem.Type = ELSAVIO.Common.Enums.eStorageItemType.eBinary;
                            xStorageItem.Name = xResult.Name.ToString();
                            string sSerBin = string.Empty;
                            // An empty element is stored as an empty string, not null, and
                            // ReadElement(object) skips empty text.
                            if (!string.IsNullOrEmpty(xResult.Value))
                            {
                                sSerBin = xResult.Value;
                            }
                            xStorageItem.Value = sSerBin;
                            _Elements.Add(xStorageItem);
                        }
                    }
                }
                #endregion ************************************************************
                // True is returned even for an element with no attributes and no children, in
                // which case the storage is left empty.
                bFound = true;
            }
            return bFound;
        }
        #endregion ************************************************************

        #region ************************************************************
        private static bool IsComObject(object obj)
        {
            if (obj == null) return false;
            Type objType = obj.GetType();
            if (objType == null) return false;
            // Runtime callable wrappers without type information report this type name.
            if (objType.ToString().ToLower() == "system.__comobject") return true;
            return false;
        }
        private static bool IsObject(object obj)
        {
            if (obj == null) return false;
            // Only the immediate base type is checked, so classes deriving from another class do
            // not match.
            Type objType = obj.GetType().BaseType;
            if (objType == null) return false;
            if(objType == typeof(object)) return true;
            return false;
        }
        /// <summary>
        /// Like IsObject, this tests only the direct base type, so a wrapper class deriving
        /// straight from AxHost matches, but a class derived from such a wrapper does not.
        /// </summary>
        private static bool IsActiveX(object obj)
        {
            if (obj == null) return false;
            Type objType = obj.GetType().BaseType;
            if (objType == null) return false;
            if (objType == typeof(AxHost))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True when the value's type implements IXmlSerializable; this is tested before the
        /// ActiveX and other branches, so it takes priority.
        /// </summary>
        private static bool IsSerializable(object obj)
        {
            if (obj == null) return false;
            Type objType = obj.GetType();
            if (objType == null) return false;
            // GetInterfaces also returns interfaces inherited from base types, so a subclass of an
            // IXmlSerializable class qualifies as well.
            Type[] objInterfaces = objType.GetInterfaces();
            if (objInterfaces == null) return false;
            if (objInterfaces.Count() <= 0) return false;
            foreach (Type iResults in objInterfaces)
            {
                if (iResults == typeof(IXmlSerializable)) return true;
            }
            return false;
        }
        #endregion ************************************************************
    }
}
#endregion CNetStorage Class
#endregion ************************************************************
