// Stand-in for the outside x86 COM persistence server "mpPersistStorage.Interface" that
// syraRio.CNetCOMStorage creates by ProgId to save and load an ActiveX control's state through a
// named shared-memory block (a 4-byte little-endian length followed by the state bytes).
// The state kept here is the control object's public read/write properties of simple types
// (primitives, strings, enums), as XML under the object name.
using System;
using System.Globalization;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace mpPersistStorage
{
    /// <summary>
    /// Save serializes the control's readable and writable public properties of primitive, enum,
    /// string and decimal type. It writes them into a freshly created shared-memory block and keeps
    /// that block alive until CloseSharedMemory or the next Save. Load reads the length-prefixed
    /// block by name, rejects it when the root element does not match the encoded object name, and
    /// sets each property that has a matching element.
    /// </summary>
    [ComVisible(true)]
    [Guid("450AB125-3BA3-4070-8D7A-189E8BEDE118")]
    [ProgId("mpPersistStorage.Interface")]
    public class Interface
    {
        // Held until CloseSharedMemory so the caller can open the block by name after Save.
        private MemoryMappedFile _SharedMemory;

        public bool Save(object Control, string ObjectName, string SharedMemoryName)
        {
            if (Control == null || string.IsNullOrEmpty(ObjectName) || string.IsNullOrEmpty(SharedMemoryName)) return false;
            XElement xState = new XElement(XmlConvert.EncodeLocalName(ObjectName));
            foreach (PropertyInfo oProperty in StateProperties(Control))
            {
                object oValue = oProperty.GetValue(Control, null);
                if (oValue != null)
                    xState.Add(new XElement(oProperty.Name, Convert.ToString(oValue, CultureInfo.InvariantCulture)));
            }
            byte[] bState = Encoding.UTF8.GetBytes(xState.ToString(SaveOptions.DisableFormatting));
            CloseSharedMemory();
            _SharedMemory = MemoryMappedFile.CreateNew(SharedMemoryName, bState.Length + sizeof(int));
            using (MemoryMappedViewAccessor oView = _SharedMemory.CreateViewAccessor())
            {
                oView.WriteArray<byte>(0, BitConverter.GetBytes(bState.Length), 0, sizeof(int));
                oView.WriteArray<byte>(sizeof(int), bState, 0, bState.Length);
            }
            return true;
        }

        public bool Load(object Control, string ObjectName, string SharedMemoryName)
        {
            if (Control == null || string.IsNullOrEmpty(ObjectName) || string.IsNullOrEmpty(SharedMemoryName)) return false;
            byte[] bState;
            try
            {
                using (MemoryMappedFile oMemFile = MemoryMappedFile.OpenExisting(SharedMemoryName))
                using (MemoryMappedViewAccessor oView = oMemFile.CreateViewAccessor())
                {
                    byte[] bSize = new byte[sizeof(int)];
                    oView.ReadArray<byte>(0, bSize, 0, bSize.Length);
                    bState = new byte[BitConverter.ToInt32(bSize, 0)];
                    oView.ReadArray<byte>(sizeof(int), bState, 0, bState.Length);
                }
            }
            catch (IOException)
            {
                return false;
            }
            XElement xState = XElement.Parse(Encoding.UTF8.GetString(bState));
            if (xState.Name.LocalName != XmlConvert.EncodeLocalName(ObjectName)) return false;
            foreach (PropertyInfo oProperty in StateProperties(Control))
            {
                XElement xValue = xState.Element(oProperty.Name);
                if (xValue == null) continue;
                Type tValue = oProperty.PropertyType;
                oProperty.SetValue(Control, tValue.IsEnum ? Enum.Parse(tValue, xValue.Value)
                                                          : Convert.ChangeType(xValue.Value, tValue, CultureInfo.InvariantCulture), null);
            }
            return true;
        }

        public void CloseSharedMemory()
        {
            if (_SharedMemory != null) _SharedMemory.Dispose();
            _SharedMemory = null;
        }

        private static System.Collections.Generic.IEnumerable<PropertyInfo> StateProperties(object Control)
        {
            foreach (PropertyInfo oProperty in Control.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type tValue = oProperty.PropertyType;
                if (oProperty.CanRead && oProperty.CanWrite && oProperty.GetIndexParameters().Length == 0 &&
                    (tValue.IsPrimitive || tValue.IsEnum || tValue == typeof(string) || tValue == typeof(decimal)))
                    yield return oProperty;
            }
        }
    }
}
