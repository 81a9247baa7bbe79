/*
 * Models the payload of a drag across windows: a CNetDragCollection holds elements, each a project
 * file name plus a list of items with a type, name and id. ToXml writes them as a
 * Drag/Collection/Element tree, which CNetDrag sends as text. CNetDragElement turns a NetDragItem
 * value into its stored name when an item is added, and its static helpers turn such names back
 * into NetDragItem values on the receiving side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;

namespace mpNetDragDrop
{
    public class CNetDragCollection
    {
        public CNetDragCollection()
        {
        }

        [XmlElement("Element")]
        public List<CNetDragElement> Elements = new List<CNetDragElement>();
        
        /// <summary>
        /// Writes the XML element by element, so the XmlElement attribute on Elements does not
        /// shape it. One element with one item gives Drag &gt; Collection &gt; Element &gt;
        /// (Filename, Item &gt; (Name, Type, Id)). Because the writer wraps a StringWriter, the XML
        /// declaration names UTF-16 encoding.
        /// </summary>
        public string ToXml()
        {
            string sToXml = String.Empty;

            using (StringWriter sw = new StringWriter())
            using (XmlTextWriter w = new XmlTextWriter(sw))
            {
                w.WriteStartDocument();
                w.WriteStartElement("Drag");
                w.WriteStartElement("Collection");

                foreach (CNetDragElement o in Elements)
                {
                    w.WriteStartElement("Element");
                    w.WriteElementString("Filename", o.ProjectFile);
                   
                    for (int i = 0; i < o.ItemCount; i++)
                    {
                        w.WriteStartElement("Item");
                        CNetDragItem oItem = o.Item(i);

                        w.WriteElementString("Name", oItem.Name);
                        w.WriteElementString("Type", oItem.Type);
                        w.WriteElementString("Id", oItem.Id);
                        
                        w.WriteEndElement();
                    }

                    w.WriteEndElement();
                }

                w.WriteEndElement();
                w.WriteEndElement();
                w.WriteEndDocument();
            
                // The text is read inside the using blocks, after WriteEndDocument has closed
                // every open element.
                sToXml = sw.ToString();
            }

            return sToXml;
        }
    }

    /// <summary>
    /// The drag-drop item to send across windows.
    /// </summary>
    public class CNetDragElement
    {
        public CNetDragElement()
        { }

        private string _ProjectFile = String.Empty;
        private List<CNetDragItem> _cItems = new List<CNetDragItem>();
        /// <summary>
        /// Maps six NetDragItem values to their names. AddItem looks types up here, so any other
        /// value, such as None, throws KeyNotFoundException.
        /// </summary>
        private Dictionary<long, string> m_DragItemStrings = new Dictionary<long, string>() { { (long)NetDragItem.Measurements, NetDragItem.Measurements.ToString()},
                                                                                      { (long)NetDragItem.Geometries, NetDragItem.Geometries.ToString()},
                                                                                      { (long)NetDragItem.Modes, NetDragItem.Modes.ToString() },
                                                                                      { (long)NetDragItem.Recorders, NetDragItem.Recorders.ToString()},
                                                                                      { (long)NetDragItem.RecorderChannels, NetDragItem.RecorderChannels.ToString()},
                                                                                      { (long)NetDragItem.GPSTracks, NetDragItem.GPSTracks.ToString()} };

        public string ProjectFile
        {
            get
            {
                return _ProjectFile;
            }
            set
            {
                _ProjectFile = value;
            }
        }
        public void AddItem(NetDragItem Type, string Name, string Id)
        {
            var cItem = new CNetDragItem(m_DragItemStrings[(long)Type], Name, Id);
            _cItems.Add(cItem);
        }
        public int ItemCount
        {
            get
            {
                return _cItems.Count;
            }
        }
        public void ClearItems()
        {
            _cItems.Clear();
        }
        public CNetDragItem Item(int Index)
        {
            // An Index outside 0 to ItemCount - 1 throws ArgumentOutOfRangeException.
            return _cItems.ElementAt(Index);
        }
        public static bool IsValidDragItemType(string aDragItemType)
        {
            // Enum.IsDefined with a string matches member names exactly and case-sensitively, so
            // "modes" or "2" give false, and "None" is turned away by the check below.
            if (Enum.IsDefined(typeof(NetDragItem), aDragItemType))
            {
                return aDragItemType != NetDragItem.None.ToString();
            }
            else return false;
        }

        public static NetDragItem GetDragItemType(string aDragItemType)
        {
            // The parse is case-sensitive, and any input that fails to parse yields None, so a
            // caller cannot tell "None" from bad input by the result alone.
            bool isValidDragType = Enum.TryParse<NetDragItem>(aDragItemType, false, out NetDragItem dragValue);
            return isValidDragType ? dragValue : NetDragItem.None;
        }
    }
   
}
