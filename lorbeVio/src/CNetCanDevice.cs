/*
 * Holds the settings of one CAN device (bus number, database path, baud rate, device string, mode,
 * CAN FD flag and FD configuration) in a private struct and exposes them as COM-visible
 * properties. A device starts either from the Init defaults or from a DataRow whose columns
 * overwrite those defaults. ToDataRow writes the same columns back under the parent setup's id.
 * Every property setter sets the base class's Modified flag, which only Init clears in this class.
 * Reflection builds a lazily cached name-to-PropertyInfo map, minus a forbidden list, so callers
 * can walk properties by position or by name.
 */
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using zalteNia;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Security.Principal;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("7c989831-f692-42f1-9bd6-b770a66bcb47")]
    [ComVisible(true)]
    public class CNetCanDevice : CNetBusinessObjectBase, INetCanDevice
    {
        #region Constants
            /// <summary>
            /// ToDataRow writes this value as the _VersionNumber of every row, whatever version was
            /// read in, and Init uses it as the starting lVersionNumber.
            /// </summary>
            public const int STORAGE_CANDEVICE_VERSION1 = 20210429;
        #endregion

        #region fields
            /// <summary>
            /// These names are hidden from Properties and Property() and are skipped by Equals;
            /// they must match property names exactly, case included, because Contains uses the
            /// default string comparison.
            /// </summary>
            private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" };
            /// <summary>
            /// Entries are kept in lower case because IsTranslate lowercases its argument before
            /// the lookup, so "BaudRate" matches.
            /// </summary>
            private List<string> _TranslateProperties = new List<string>() { "baudrate" };

            /// <summary>
            /// struct to hold the CAN device data
            /// </summary>
            private struct stCanDevice
            {
                [MarshalAs(UnmanagedType.I4)]
                public int lVersionNumber;
                [MarshalAs(UnmanagedType.I4)]
                public int busNumber;
                [MarshalAs(UnmanagedType.BStr)]
                public string dbPath;
                public CanDeviceBaudRate baudRate;
                [MarshalAs(UnmanagedType.BStr)]
                public string canDeviceString;
                [MarshalAs(UnmanagedType.I4)]
                public CanDeviceMode Mode;
                [MarshalAs(UnmanagedType.Bool)]
                public bool canFD;
                [MarshalAs(UnmanagedType.BStr)]
                public string fdConfigString;
                [MarshalAs(UnmanagedType.BStr)]
                public string DatabaseId;
                [MarshalAs(UnmanagedType.BStr)]
                public string VirtualDatabaseName;
            }

            //store local values
            private stCanDevice _CanDevice = new stCanDevice();
            /// <summary>
            /// InitializeProperties builds this map on the first Properties or Property call, and
            /// the instance reuses it after that.
            /// </summary>
            private Dictionary<string, PropertyInfo> _Properties = null;
            /// <summary>
            /// Every Init copies this into fdConfigString; because it is a public static, changing
            /// it alters the default only for devices initialised afterwards.
            /// </summary>
            public static string defaultFdConfigString = "f_clock_mhz=20, nom_brp=5, nom_tseg1=2, nom_tseg2=1, nom_sjw=1, data_brp=2, data_tseg1=3, data_tseg2=1, data_sjw=1";
        #endregion

        #region ctors
            /// <summary>
            /// The DataRow constructor keeps its row here, and GetDataRowFieldValue reads this
            /// field rather than a parameter.
            /// </summary>
            private System.Data.DataRow _dr = null;
            public CNetCanDevice()
            {
                Init();
            }
            public CNetCanDevice(System.Data.DataRow dr)
            {
                // This must be assigned before InitDataRow, because every column read there goes
                // through _dr.
                _dr = dr;
                InitDataRow(dr);
            }
            private void InitDataRow(System.Data.DataRow dr)
            {
				// Init runs first so the defaults exist as fallbacks for missing columns; it also
				// creates a fresh DatabaseId, which the _Id column then replaces. Values go
				// straight into the struct, not through the setters, so a freshly loaded device
				// keeps Modified false.
				Init();
				_CanDevice.DatabaseId           = Convert.ToString( GetDataRowFieldValue(CanDevicesColumns._Id.ToString(), _CanDevice.DatabaseId));
				_CanDevice.lVersionNumber		= Convert.ToInt32( GetDataRowFieldValue(CanDevicesColumns._VersionNumber.ToString(), _CanDevice.lVersionNumber));
                // Bus number, database path and device string get no fallback: a missing column
                // yields null, which Convert turns into 0 or an empty string. A DBNull value in an
                // integer column makes Convert.ToInt32 throw, and nothing here catches it.
                _CanDevice.busNumber			= Convert.ToInt32( GetDataRowFieldValue(CanDevicesColumns._BusNumber.ToString()));
                _CanDevice.dbPath				= Convert.ToString( GetDataRowFieldValue(CanDevicesColumns._DbPath.ToString()));
                // The boxed enum default converts through Convert.ToInt32, so a missing _BaudRate
                // column gives BR500k again; a stored integer is cast back to the enum as it is.
                _CanDevice.baudRate				= (CanDeviceBaudRate)Convert.ToInt32( GetDataRowFieldValue(CanDevicesColumns._BaudRate.ToString(), _CanDevice.baudRate));
                _CanDevice.canDeviceString		= Convert.ToString( GetDataRowFieldValue(CanDevicesColumns._CanDevice.ToString()));
				_CanDevice.fdConfigString		= Convert.ToString( GetDataRowFieldValue(CanDevicesColumns._FdConfigString.ToString(), _CanDevice.fdConfigString));
                _CanDevice.Mode					= (CanDeviceMode)Convert.ToInt32( GetDataRowFieldValue(CanDevicesColumns._Mode.ToString(), _CanDevice.Mode));
				// This column is read through DatabaseWrapper directly rather than the local
				// helper, so it has no Init fallback and no local logging.
				_CanDevice.canFD				= Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr,CanDevicesColumns._CanFD.ToString()));
			}
            /// <summary>
            /// Copies each persisted field into dr, tagging the row with parentId as its setup id.
            /// If any write throws, the error is logged and false is returned, and the columns
            /// written before the failure stay in dr. VirtualDatabaseName and lVersionNumber are
            /// not taken from the struct.
            /// </summary>
            public bool ToDataRow(System.Data.DataRow dr, eCommitType commitType, string parentId, string databaseId = "")
            {
                try
                {
                    // A non-empty databaseId replaces the device's own id in the struct, not only
                    // in the row, and does not set Modified.
                    if(!string.IsNullOrEmpty(databaseId)) _CanDevice.DatabaseId = databaseId;
                    DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._VersionNumber.ToString(), STORAGE_CANDEVICE_VERSION1.ToString());
                    DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._Id.ToString(), _CanDevice.DatabaseId);
                    DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._SetupId.ToString(), parentId);
                    DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._BusNumber.ToString(), Convert.ToInt32(_CanDevice.busNumber));
                    DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._DbPath.ToString(), _CanDevice.dbPath);
                    DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._CanDevice.ToString(), _CanDevice.canDeviceString);
					DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._FdConfigString.ToString(), _CanDevice.fdConfigString);
					DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._Mode.ToString(), Convert.ToInt32(_CanDevice.Mode));
				                                                              
                    DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._CanFD.ToString(), _CanDevice.canFD);
                    DatabaseWrapper.SetDataRowFieldValue(dr, CanDevicesColumns._BaudRate.ToString(), Convert.ToInt32(_CanDevice.baudRate));
                    return true;
                }
                catch (Exception e)
                {
                    Logger.Error(e,122, "ToDataRow");
                }
                return false;
            }

            /// <summary>
            /// Returns the column value from _dr, or defValue when no row is held or the lookup
            /// throws, for example for a column the table lacks; a thrown lookup is logged as an
            /// error.
            /// </summary>
            private object GetDataRowFieldValue(string propertyName, object defValue = null)
            {
                try
                {
                    if (_dr == null) return defValue;
                    return _dr[propertyName];
                }
                catch (Exception e)
                {
                    Logger.Error(e, 139,"GetDataRowFieldValue");
                    return defValue;
                }
            }

            /// <summary>
            /// Resets every struct field to its default and clears Modified. Each call draws a new
            /// DatabaseId, so calling it again on a loaded device detaches it from its stored id.
            /// </summary>
            private void Init()
            {
                Modified = false;
                _CanDevice = new stCanDevice();

                _CanDevice.lVersionNumber = STORAGE_CANDEVICE_VERSION1;
                _CanDevice.busNumber = 0;
                _CanDevice.dbPath = "";
                _CanDevice.baudRate = CanDeviceBaudRate.BR500k; 
                _CanDevice.canDeviceString = "";                     
                _CanDevice.Mode = CanDeviceMode.CAN;
                _CanDevice.canFD = false;
                _CanDevice.fdConfigString = defaultFdConfigString;

                _CanDevice.DatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
                _CanDevice.VirtualDatabaseName = "";
            }

            public bool Copy(INetCanDevice CanDevice)
            {
                return true;
            }
            public new bool Equals(INetCanDevice other)
            {
                if (other == null) return false;
                // Compares the public properties of both objects, skipping the forbidden list and
                // DatabaseId. Two devices with different Ids but the same settings compare equal.
                return Globals.IsEqual(this, other,_ForbiddenPublicProperties.Concat(new[] { nameof(DatabaseId) }).ToArray());
            }
            public new INetCanDevice Clone()
            {
                return Clone<CNetCanDevice>();
            }
        #endregion

        #region properties
            /// <summary>
            /// Gives the names of all public properties not in the forbidden list, in the same
            /// order that Property uses for integer positions.
            /// </summary>
            public string[] Properties
            {
                get
                {
                    InitializeProperties();
                    return _Properties.Keys.ToArray();
                }
            }
            /// <summary>
            /// Looks a property up by Int32 position or by string name and wraps it, together with
            /// this device, in a CNetProperty. A null index, an out-of-range position or any other
            /// index type, for example a boxed Int16 or Int64, yields null. An unknown or forbidden
            /// string name throws KeyNotFoundException from the dictionary indexer.
            /// </summary>
            public INetProperty Property(object Index)
            {
                CNetProperty retval = null;
                int iIndex = 0;
                string szIndex = "";
                Type typeInt = typeof(System.Int32);
                Type typeStr = typeof(System.String);
                PropertyInfo property = null;
                Type type = null;

                InitializeProperties();
                if (_Properties == null) return null;

                if (Index != null)
                {
                    type = Index.GetType();
                    if (type.Equals(typeInt))
                    {
                        iIndex = Convert.ToInt32(Index);
                        if (iIndex >= 0 && iIndex < _Properties.Count)
                        {
                            property = _Properties.Values.ElementAt(iIndex);
                            retval = new CNetProperty(property, this);
                        }
                    }
                    else if (type.Equals(typeStr))
                    {
                        szIndex = (string)Index;
                        property = _Properties[szIndex];
                        retval = new CNetProperty(property, this);
                    }
                }
                return retval;
            }
            /// <summary>
            /// load up PropertyN objects
            /// </summary>
            private void InitializeProperties()
            {
                PropertyInfo[] Properties = null;
                if (_Properties != null) return;
                Properties = typeof(CNetCanDevice).GetProperties();
                if (Properties == null) return;
                _Properties = new Dictionary<string, PropertyInfo>();
                foreach (PropertyInfo propInfo in Properties)
                {
                    if (!_ForbiddenPublicProperties.Contains(propInfo.Name)) 
                    {
                        _Properties.Add(propInfo.Name, propInfo);
                    }
                }
            }

            /// <summary>
            /// DatabaseId is not in the forbidden list, so it appears in Properties, but Equals
            /// leaves it out.
            /// </summary>
            public string DatabaseId
            {
                set
                {
                    _CanDevice.DatabaseId = value;
                    Modified = true;
                }
                get
                {
                    return _CanDevice.DatabaseId;
                }
            }
            /// <summary>
            /// This property is forbidden from the property list and is neither loaded by
            /// InitDataRow nor written by ToDataRow, so it exists only in memory.
            /// </summary>
            public string VirtualDatabaseName
            {
                set
                {
                    _CanDevice.VirtualDatabaseName = value;
                    Modified = true;
                }
                get
                {
                    return _CanDevice.VirtualDatabaseName;
                }
            }

            /// <summary>
            /// Checks the member name against the translate list without regard to case; a null
            /// strMember throws NullReferenceException from ToLower.
            /// </summary>
            public bool IsTranslate(string strMember)
            {
                string strVar = strMember.ToLower();
                return _TranslateProperties.Contains(strVar);
            }
            /// <summary>
            /// Converts an enum value to text for the given enum type; the string overload below
            /// converts in the other direction and narrows the result to int.
            /// </summary>
            public string Translate(long t, Type PropType)
            {
                return EnumTranslate.Translate(t, PropType);
            }
            public int Translate(string t, Type PropType)
            {
                return (int)EnumTranslate.Translate(t, PropType);
            }
            /// <summary>
            /// Like every setter in this class, it stores the value and sets Modified even when the
            /// value is unchanged, and it checks no range.
            /// </summary>
            public int BusNumber
            {
                set
                {
                    _CanDevice.busNumber = value;
                    Modified = true;
                }
                get
                {
                    return _CanDevice.busNumber;
                }
            }
            public string DbPath
            {
                set
                {
                    _CanDevice.dbPath = value;
                    Modified = true;
                }
                get
                {
                    return _CanDevice.dbPath;
                }
            }
            public CanDeviceBaudRate BaudRate
            {
                set
                {
                    _CanDevice.baudRate = value;
                    Modified = true;
                }
                get
                {
                    return _CanDevice.baudRate;
                }
            }
            public string CANDevice
            {
                set
                {
                    _CanDevice.canDeviceString = value;
                    Modified = true;
                }
                get
                {
                    return _CanDevice.canDeviceString;
                }
            }
            public CanDeviceMode Mode
            {
                set
                {
                    _CanDevice.Mode = value;
                    Modified = true;
                }
                get
                {
                    return _CanDevice.Mode;
                }
            }

            /// <summary>
            /// The FD flag and FDConfigString are independent: the configuration string is kept and
            /// persisted even while CanFD is false.
            /// </summary>
            public bool CanFD
            {
				set 
				{
					_CanDevice.canFD = value;
					Modified = true;
				}
				get
				{
					return _CanDevice.canFD;
				}
			}

			public string FDConfigString
            {
                set
                {
                    _CanDevice.fdConfigString = value;
                    Modified = true;
                }
                get
                {
                    return _CanDevice.fdConfigString;
                }
            }
        #endregion
    }
}
