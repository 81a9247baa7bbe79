#region ************************************************************
#region COleXmlWriter Class
using System;

using System.Runtime.InteropServices;

using System.Xml;

namespace syraRio
{
    /// <summary>
    /// Exposes a subset of an XmlWriter to COM clients. The writer stays owned by the caller,
    /// which closes it after WriteXml returns.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("445FB4C4-8373-49E5-B5BB-CA35F8EA3110")]
    [ComVisible(true)]
    public class COleXmlWriter : IOleXmlWriter
    {
        #region ************************************************************
        private XmlWriter _Writer;

        public COleXmlWriter(XmlWriter Writer)
        {
            _Writer = Writer;
        }
        public void WriteStartElement(string localName)
        {
            _Writer.WriteStartElement(localName);
        }
        public void WriteEndElement()
        {
            _Writer.WriteEndElement();
        }
        public void WriteAttributeString(string localName, string value)
        {
            _Writer.WriteAttributeString(localName, value);
        }
        #endregion ************************************************************
    }
}
#endregion COleXmlWriter Class
#endregion ************************************************************
