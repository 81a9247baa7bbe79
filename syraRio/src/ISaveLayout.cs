#region ************************************************************
#region ISaveLayout Interface
using System;

using System.Runtime.InteropServices;

namespace syraRio
{
    /// <summary>
    /// An object that writes its own layout settings below the element CNetStorage opens for it,
    /// and reads them back from the reader handed out by the storage item.
    /// </summary>
    [ComVisible(true)]
    [Guid("ED7D7749-E163-4E33-93B5-1185FB45D14C"),
        InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISaveLayout
    {
        void ReadXml(zalteNia.IOleXmlReader reader);
        void WriteXml(IOleXmlWriter writer, int nGraphIndex = -1);
    }

    /// <summary>
    /// The writer subset offered to COM clients; the twin of zalteNia.IOleXmlReader.
    /// </summary>
    [ComVisible(true)]
    [Guid("57F3FCC6-C6FA-42F6-ACCE-DC074E5F1548"),
        InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IOleXmlWriter
    {
        void WriteStartElement(string localName);
        void WriteEndElement();
        void WriteAttributeString(string localName, string value);
    }
}
#endregion ISaveLayout Interface
#endregion ************************************************************
