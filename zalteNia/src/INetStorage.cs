using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace zalteNia
{
    /// <summary>
    /// Provides services for writing and reading data in Setup objects
    /// </summary>
    [Guid("26010F5A-A2C9-4A9B-9679-F9E435C46438")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetStorage
    {
        /// <summary>
        /// Writes an attribute item in the storage
        /// </summary>
        /// <param name="Name">Unique name of the attribute item to be written</param>
        /// <param name="Value">Value to be written</param>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        bool WriteAttribute(string Name, object Value);

        /// <summary>
        /// Writes an element item in the storage
        /// </summary>
        /// <param name="Name">Unique name of the element item to be written</param>
        /// <param name="Value">Value to be written</param>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        bool WriteElement(string Name, object Value);

        /// <summary>
        /// Reads an element item from the storage. The name of the element is the type.
        /// This function should be used to write the currently read element back into the
        /// storage for later use.
        /// </summary>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        bool ReadElement(object Value);

        /// <summary>
        /// Reads an element item from the storage.
        /// </summary>
        /// <param name="Name">Name of the element item to be read.
        /// If an empty string is specified, the streaming engine will attempt to identify the first element
        /// in the storage and read it</param>
        /// <returns>Value of the element read from the storage</returns>
        dynamic ReadElement(string Name);

        /// <summary>
        /// Holds all the attributes in the storage
        /// </summary>
        /// <returns>INetAttributes collection of attribute objects</returns>
        INetAttributes Attributes { get; }

        /// <summary>
        /// Holds all the elements in the storage
        /// </summary>
        /// <returns>INetElements collection of element objects</returns>
        INetElements Elements { get; }

        /// <summary>
        /// Reads an attribute item from the storage.
        /// </summary>
        /// <param name="Name">Name of the attribute item to be read.
        /// If an empty string is specified, the streaming engine will attempt to identify the first attribute
        /// in the storage and read it</param>
        /// <returns>Value of the attribute read from the storage</returns>
        dynamic ReadAttribute(string Name);

        /// <summary>
        /// Nested storages, which let a setup section store child sections.
        /// </summary>
        INetStorages Storages { get; }

        /// <summary>
        /// Serialize to xml format stored as XElement, new style or old style
        /// </summary>
        /// <param name="nSettingsIndex">Supported indexes: master setting=0, slave setting=1, all others are ignored</param>
        XElement Serialize(int nSettingsIndex = -1);
        /// <summary>
        /// Deserialize is the counterpart of Serialize and takes the XElement that Serialize
        /// produces. It returns false instead of throwing on failure.
        /// </summary>
        bool Deserialize(XElement xSettings);
    }
}
