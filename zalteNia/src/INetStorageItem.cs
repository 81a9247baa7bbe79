/*
 * Declares a COM dispatch item with a kind, a name and an object value, readable as an XmlReader
 * or as an IOleXmlReader.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace zalteNia
{
    [Guid("98835FD8-789B-455E-881E-1956295AB0B7")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetStorageItem
    {
        eStorageItemType Type { get; set; }
        string Name { get; set; }
        object Value { get; set; }
        XmlReader ToXmlReader { get; }

        IOleXmlReader ToOleXmlReader { get; }

    }
}
