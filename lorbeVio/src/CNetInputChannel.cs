/*
 * Holds one measurement input channel's settings in a single private struct and exposes them to
 * COM clients as typed properties. It also loads and saves those settings against a
 * `System.Data.DataRow`. The row constructor keeps the row, resets every field to its default
 * through `Init`, and then overwrites the fields column by column. `ToDataRow` writes the same
 * fields back, together with a storage version stamp and the parent id. Reflection builds a lazily
 * cached name-to-property map that drives `Properties`, `Property` and `Equals`. Static lookup
 * tables turn enum codes into display strings and back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using ELSAVIO.Common;

namespace lorbeVio
{
    /// <summary>
    /// COM-visible channel object with a fixed GUID; `AutoDual` generates a class interface from
    /// the public members, so adding, removing or reordering public members changes that interface
    /// for early-bound COM clients.
    /// </summary>
    [Guid("22EC48FF-2EA5-4f5e-BAF4-2D9107AEA29F")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetInputChannel : CNetBusinessObjectBase, zalteNia.INetInputChannel, zalteNia.INetBusinessObjectBase
    {
        /// <summary>
        /// Storage format stamps kept in the row's first column; `ToDataRow` always writes
        /// `VERSION2`, whatever format the row was read from.
        /// </summary>
        internal const int STORAGE_INPUTCHANNEL_VERSION1 = 20130319;
        internal const int STORAGE_INPUTCHANNEL_VERSION2 = 20150319;

        /// <summary>
        /// Property names hidden from the reflected property map and passed as exclusions to the
        /// equality check, so one list governs both; renaming a public property without updating
        /// this list exposes it again.
        /// </summary>
        private List<string> _ForbiddenPublicProperties =
            new List<string>()
            {
                "Database",
                "DatabaseActivity",
                "VirtualDatabaseName",
                "Modified",
                "Parent",
                "Id",
                "Properties",
                "Prefix",
                "UniqueId"
            };

        /// <summary>
        /// All persisted channel settings live in this one struct. The `MarshalAs` attributes
        /// describe how each field maps to an unmanaged type (BSTR strings, 4-byte bools, ints and
        /// floats) if the struct is marshalled, so field order and types matter for that layout.
        /// </summary>
        private struct stInputchannel
        {
            /// <summary>
            /// The inline default comments on these fields are notes only; the values actually
            /// applied come from `Init`.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)] public string szName;
            [MarshalAs(UnmanagedType.Bool)] public bool bRecorded; // default: false
            [MarshalAs(UnmanagedType.I4)] public ELSAVIO.Common.Enums.InputUsage Usage; // default: Inactive
            [MarshalAs(UnmanagedType.I4)] public ELSAVIO.Common.Enums.Coupling Coupling; // default: AC
            [MarshalAs(UnmanagedType.I4)] public ELSAVIO.Common.Enums.Differential Differential; // default: Grounded
            [MarshalAs(UnmanagedType.R4)] public Single fRange; // default = 10
            [MarshalAs(UnmanagedType.R4)] public Single fPreGain; // default = 1.0f
            [MarshalAs(UnmanagedType.I4)] public ELSAVIO.Common.Enums.InputWeighting InputWeighting; // default: InputWeighting.WEIGHTING_NONE
            [MarshalAs(UnmanagedType.R4)] public Single fOffset; // default=0.0f 
            [MarshalAs(UnmanagedType.R4)] public Single fAcqScaleFactor; // default=1.0f 
            [MarshalAs(UnmanagedType.I4)] public ELSAVIO.Common.Enums.netChannelUsage Tacho; // default: Inactive
            [MarshalAs(UnmanagedType.R4)] public Single fTachoPulses; // default = 1.0f
            [MarshalAs(UnmanagedType.R4)] public Single fTachoLevel; // default = 1.0f
            /// <summary>
            /// Set to 0 by `Init` and not read from or written to the data row by the shown code.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)] public int reservedZone;
            [MarshalAs(UnmanagedType.BStr)] public string szTachoUnit;

            /// <summary>
            /// Row key of this channel, read from and written to column (1); a fresh id from
            /// `DBHelper.CreateNewId` is used until a row supplies one.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)] public string szDatabaseId;
            [MarshalAs(UnmanagedType.BStr)] public string szVirtualDatabaseName;
            // we don't want DatabaseActivity here

            [MarshalAs(UnmanagedType.R4)] public float fBridgeExcitation; // default = 0.0f

            /// <summary>
            /// Fields below were added after the original tacho block; in the row they sit in
            /// columns (18), (19) and (20), after bridge excitation in (17).
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)] public bool TachoMaster; //default = false
            [MarshalAs(UnmanagedType.I4)] public ELSAVIO.Common.Enums.TriggerMode TachoTriggerMode; //default = TriggerMode.POS_SLOPE
            [MarshalAs(UnmanagedType.R4)] public Single fHysteresis; //default = 0.1
        }

        /// <summary>
        /// Value-type storage: assigning a new struct in `Init` resets every field at once, and no
        /// field is shared with any other object.
        /// </summary>
        private stInputchannel _Inputchannel = new stInputchannel();
        /// <summary>
        /// Lazily filled cache of reflected public properties, keyed by name; null until
        /// `InitializeProperties` first runs.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;
        /// <summary>
        /// Source row kept for `GetDataRowFieldValue`; stays null for objects built with the
        /// parameterless constructor.
        /// </summary>
        private System.Data.DataRow _dr = null;

        /// <summary>
        /// Creates a channel with `Init` defaults and a new database id, marked as not modified.
        /// </summary>
        public CNetInputChannel()
        {
            Init();
        }

        /// <summary>
        /// Loads a channel from a row; `_dr` must be assigned before `InitDataRow`, because every
        /// field read goes through `GetDataRowFieldValue`, which returns null when `_dr` is null.
        /// </summary>
        public CNetInputChannel(System.Data.DataRow dr)
        {
            _dr = dr;
            InitDataRow(dr);
        }

        /// <summary>
        /// Starts from the `Init` defaults, then replaces each field with the row value converted
        /// to its field type. A column that cannot be read yields null, and `Convert` turns that
        /// into 0, false or an empty string rather than the `Init` default. For example, an
        /// unreadable column (20) leaves hysteresis at 0, not 0.1.
        /// </summary>
        private void InitDataRow(System.Data.DataRow dr)
        {
            // `Init` also clears `Modified`; the assignments below write to the struct directly
            // rather than through the setters, so a freshly loaded channel stays unmodified.
            Init();
            // Column names come from the numeric value cast to `InputChannelsColumns` and turned
            // into its enum name via `ToString`. Each field must use the same index here and in
            // `ToDataRow`.
            _Inputchannel.szName =
                Convert.ToString(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (3)).ToString()));

            _Inputchannel.bRecorded =
                Convert.ToBoolean(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (4)).ToString()));

            _Inputchannel.Usage =
                (ELSAVIO.Common.Enums.InputUsage) (Convert.ToInt32(
                    GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (5)).ToString())));

            _Inputchannel.Coupling =
                (ELSAVIO.Common.Enums.Coupling) (Convert.ToInt32(
                    GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (6)).ToString())));

            _Inputchannel.Differential =
                (ELSAVIO.Common.Enums.Differential) (Convert.ToInt32(
                    GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (7)).ToString())));

            _Inputchannel.fRange =
                Convert.ToSingle(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (8)).ToString()));

            _Inputchannel.fPreGain =
                Convert.ToSingle(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (9)).ToString()));

            _Inputchannel.InputWeighting =
                (ELSAVIO.Common.Enums.InputWeighting) (Convert.ToInt32(
                    GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (10)).ToString())));

            _Inputchannel.fOffset =
                Convert.ToSingle(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (11)).ToString()));

            _Inputchannel.fAcqScaleFactor =
                Convert.ToSingle(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (12)).ToString()));

            _Inputchannel.Tacho =
                (ELSAVIO.Common.Enums.netChannelUsage) (Convert.ToInt32(
                    GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (13)).ToString())));

            // Fields are read in no required order since each is independent; `TachoMaster` uses
            // column (18), after the older tacho columns (13) to (15).
            _Inputchannel.TachoMaster =
                Convert.ToBoolean(
                    GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (18)).ToString()));

            _Inputchannel.fTachoPulses =
                Convert.ToSingle(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (14)).ToString()));

            _Inputchannel.fHysteresis =
                Convert.ToSingle(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (20)).ToString()));

            _Inputchannel.fTachoLevel =
                Convert.ToSingle(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (15)).ToString()));

            _Inputchannel.TachoTriggerMode =
                (ELSAVIO.Common.Enums.TriggerMode) (Convert.ToInt32(
                    GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (19)).ToString())));

            _Inputchannel.szTachoUnit =
                         Convert.ToString(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (16)).ToString()))
                     ;

            // The row's id replaces the fresh id generated by `Init`. `szVirtualDatabaseName` is
            // not read from the row and stays the empty string set by `Init`.
            _Inputchannel.szDatabaseId =
                         Convert.ToString(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (1)).ToString()))
                     ;

            // Bridge excitation comes from column (17), between the tacho unit (16) and
            // `TachoMaster` (18).
            _Inputchannel.fBridgeExcitation =
                Convert.ToSingle(GetDataRowFieldValue(((ELSAVIO.Common.Database.InputChannelsColumns) (17)).ToString()));
        }

        /// <summary>
        /// Writes every persisted field into the caller's row and reports success as a bool instead
        /// of throwing. If any write throws, the exception is logged and false is returned, and the
        /// columns written before the failure keep their new values.
        /// </summary>
        public bool ToDataRow(System.Data.DataRow dr, ELSAVIO.Common.Enums.eCommitType commitType, String parentId)
        {
            try
            {
                // Column (0) receives the version stamp as a string, here "20150319".
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (0)).ToString(),
                    STORAGE_INPUTCHANNEL_VERSION2.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (1)).ToString(), _Inputchannel.szDatabaseId);
                // Column (2) links the row to its owner and takes the caller's `parentId`, not a
                // value held by this object.
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (2)).ToString(), parentId);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (3)).ToString(), _Inputchannel.szName);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (4)).ToString(), _Inputchannel.bRecorded);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (5)).ToString(),
                    Convert.ToInt32(_Inputchannel.Usage));
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (6)).ToString(),
                    Convert.ToInt32(_Inputchannel.Coupling));
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (7)).ToString(),
                    Convert.ToInt32(_Inputchannel.Differential));
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (8)).ToString(), _Inputchannel.fRange);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (9)).ToString(), _Inputchannel.fPreGain);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (10)).ToString(),
                    Convert.ToInt32(_Inputchannel.InputWeighting));
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (11)).ToString(), _Inputchannel.fOffset);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (12)).ToString(), _Inputchannel.fAcqScaleFactor);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (13)).ToString(),
                    Convert.ToInt32(_Inputchannel.Tacho));
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (18)).ToString(), _Inputchannel.TachoMaster);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (14)).ToString(), _Inputchannel.fTachoPulses);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (15)).ToString(), _Inputchannel.fTachoLevel);
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (20)).ToString(), _Inputchannel.fHysteresis);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (16)).ToString(), _Inputchannel.szTachoUnit);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (17)).ToString(),
                    _Inputchannel.fBridgeExcitation);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    ((ELSAVIO.Common.Database.InputChannelsColumns) (19)).ToString(),
                    Convert.ToInt32(_Inputchannel.TachoTriggerMode));
                // Reached only if all twenty column writes, indices (0) through (20), completed.
                return true;
            }
            catch (Exception e)
            {
                // Swallowed after logging; callers learn of the failure only through the false
                // return.
                ELSAVIO.Common.Logging.Logger.Error(e);
            }

            return false;
        }

        /// <summary>
        /// Reads one column of the stored row by name, falling back to `defValue` (null unless
        /// given) when no row is held or the lookup throws, for example for an unknown column name.
        /// </summary>
        private object GetDataRowFieldValue(string propertyName, object defValue=null)
        {
            try
            {
                // Objects built without a row take this path for every column.
                if (_dr == null)
                    return defValue;
                // Returns the raw cell; a database null arrives as `DBNull.Value`, not as null,
                // and is passed on unchanged for the caller's `Convert` call.
                return _dr[propertyName];
            }
            catch (Exception e)
            {
                // A failing lookup is logged, not rethrown, so loading continues with the fallback
                // value for this column.
                ELSAVIO.Common.Logging.Logger.Error(e);
                return defValue;
            }
        }

        /// <summary>
        /// Resets all settings to defaults by replacing the whole struct, then assigns each default
        /// explicitly, including a newly generated database id.
        /// </summary>
        private void Init()
        {
            // Clears the base class change flag so a newly built or reloaded object starts
            // unmodified.
            Modified = false;
            _Inputchannel = new stInputchannel();
            _Inputchannel.szName = "InputChannel";
            _Inputchannel.bRecorded = false;
            _Inputchannel.Usage = ELSAVIO.Common.Enums.InputUsage.INPUT_INACTIVE;
            _Inputchannel.Coupling = ELSAVIO.Common.Enums.Coupling.COUPLING_AC;
            _Inputchannel.Differential = ELSAVIO.Common.Enums.Differential.ACQ_SINGLE_ENDED;
            _Inputchannel.fRange = 10;
            _Inputchannel.fPreGain = 1.0f;
            _Inputchannel.InputWeighting = ELSAVIO.Common.Enums.InputWeighting.WEIGHTING_NONE;
            _Inputchannel.fOffset = 0;
            _Inputchannel.fBridgeExcitation = 0.0f;
            _Inputchannel.fAcqScaleFactor = 1.0f;
            _Inputchannel.Tacho = ELSAVIO.Common.Enums.netChannelUsage.CHANNEL_INACTIVE;
            _Inputchannel.TachoMaster = false;
            _Inputchannel.fTachoPulses = 1.0f;
            _Inputchannel.fTachoLevel = 1.0f;
            _Inputchannel.fHysteresis = 0.1f;
            _Inputchannel.TachoTriggerMode = ELSAVIO.Common.Enums.TriggerMode.POS_SLOPE;
            _Inputchannel.szTachoUnit = "V";
            // Each call creates a new id, so both constructors assign one; `InitDataRow` later
            // overwrites it from the row.
            _Inputchannel.szDatabaseId = ELSAVIO.Common.DBHelper.CreateNewId();
            // Only initialised here; neither `InitDataRow` nor `ToDataRow` touches it.
            _Inputchannel.szVirtualDatabaseName = "";
            _Inputchannel.reservedZone = 0;
        }

        public bool Copy(zalteNia.INetInputChannel Input)
        {
            bool bSts = true;

            return bSts;
        }

        /// <summary>
        /// Null gives false. Otherwise the comparison is delegated to `Globals.IsEqual` with the
        /// excluded names, so properties in `_ForbiddenPublicProperties` are passed as exceptions
        /// to the comparison.
        /// </summary>
        public Boolean Equals(zalteNia.INetInputChannel other)
        {
            Boolean bSts = false;
            // Returning early avoids handing a null to `Globals.IsEqual`.
            if (other == null)
            {
                return bSts;
            }

            // ATTENTION: Adding exceptions to the compare has to be done carefully
            bSts = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return bSts;

        }

        /// <summary>
        /// Delegates to the base class generic clone and returns the result through the COM
        /// interface type.
        /// </summary>
        public zalteNia.INetInputChannel Clone()
        {
            return base.Clone<CNetInputChannel>();
        }

        /// <summary>
        /// Names of the public properties not in `_ForbiddenPublicProperties`, in the cached
        /// dictionary's enumeration order; `Property(int)` indexes the same dictionary, so position
        /// i here matches index i there.
        /// </summary>
        public string[] Properties
        {
            get
            {
                // Builds the cache on first use so reflection runs once per instance.
                InitializeProperties();
                return _Properties.Keys.ToArray<string>();
            }
        }

        /// <summary>
        /// Looks up one property wrapper by position (an `Int32`) or by name (a `String`). Null,
        /// any other index type, or an out-of-range position returns null. Example: with 20 visible
        /// properties, index 20 or -1 returns null, while 0 to 19 return a wrapper.
        /// </summary>
        public zalteNia.INetProperty Property(object Index)
        {
            CNetProperty retval = null;
            Int32 listIndex = 0;
            String propName = "";

            Type objectType_Int32 = typeof(Int32);
            Type objectType_String = typeof(String);

            // After this call `_Properties` is null only if reflection returned null, which the
            // check below handles.
            InitializeProperties();
            if (_Properties == null)
            {
                return retval;
            }

            if (Index != null)
            {
                var indexType = Index.GetType();
                // The type must be exactly `Int32`; a boxed `Int64` or `Int16` from a COM caller
                // falls through to the string test and returns null.
                if (indexType.Equals(objectType_Int32))
                {
                    listIndex = Convert.ToInt32(Index);
                    // Bounds check before `ElementAt`, which would otherwise throw for positions
                    // outside the map.
                    if ((listIndex >= 0) && (listIndex < _Properties.Count))

                    {
                        // `ElementAt` walks the values sequence up to the position, so the index
                        // follows the same enumeration order as `Properties`.
                        var pi = _Properties.Values.ElementAt(listIndex);
                        retval = new CNetProperty(pi, this);
                    }
                }
                else
                {
                    // The name must match a key exactly, since the dictionary uses the default
                    // case-sensitive comparer; an unknown name makes the dictionary indexer throw
                    // `KeyNotFoundException`.
                    if (indexType.Equals(objectType_String))
                    {
                        propName = (String) (Index);
                        // The wrapper receives both the `PropertyInfo` and this instance, so reads
                        // and writes through it act on this channel.
                        var pi = _Properties[propName];
                        retval = new CNetProperty(pi, this);
                    }
                }
            }

            return retval;
        }

        /// <summary>
        /// Fills the name-to-`PropertyInfo` cache once from the public instance and static
        /// properties of `CNetInputChannel` declared here or inherited, skipping the excluded
        /// names.
        /// </summary>
        private void InitializeProperties()
        {
            PropertyInfo[] pis = null;
            // Already built; the reflection result does not change while the program runs, so
            // later calls reuse it.
            if (_Properties != null)
                return;

            // `typeof(CNetInputChannel)` is used instead of `GetType()`, so a derived type's own
            // extra properties would not appear.
            pis = typeof(CNetInputChannel).GetProperties();
            if (pis == null)
                return;

            _Properties = new Dictionary<string, PropertyInfo>();

            // `Add` would throw on a repeated name, which can happen if a property is hidden with
            // `new` in a class hierarchy, since `GetProperties` may return both.
            foreach (PropertyInfo pi in pis)
            {
                // remove unused properties
                if (!_ForbiddenPublicProperties.Contains(pi.Name))
                {
                    _Properties.Add(pi.Name, pi);
                }
            }
        }


        // Translation tables
        public static Dictionary<long, string> m_InputModeStrings = new Dictionary<long, string>
        {
            {134, "200V Microphone"},
            {138, "Bridge"},
            {132, "Charge"},
            {131, "ICP®"},
            {133, "Microphone"},
            {136, "Strain"},
            {135, "Tacho"},
            {137, "Temperature"},
            {0, ""},
            {130, "Voltage"}
        };

        /// <summary>
        /// Coupling codes mapped to display text; 100 ("AC") is the fallback `Translate(Int64, …)`
        /// uses for unknown codes.
        /// </summary>
        private static Dictionary<long, string> m_CouplingStrings = new Dictionary<long, string>
        {
            {0, ""},
            {100, "AC"},
            {101, "DC"},
            {102, "AC2"} //Formally know as "DIBA_INPUT_COUPLING_CONSTANT_CURRENT_EXCLUSIVE"
        };

        /// <summary>
        /// Weighting codes mapped to display text; 105 ("Off") is the fallback for unknown codes.
        /// </summary>
        private static Dictionary<long, string> m_InputWeightingStrings = new Dictionary<long, string>
        {
            {105, "Off"},
            // no weightning used
            {106, "Ext A-weighting"}, // external A-weighting
            {107, "Ext B-weighting"}, // external B-weighting
            {108, "Ext C-weighting"}, // external C-weighting
            {109, "Ext D-weighting"}, // external D-weighting
            {110, "Ext Z-weighting"}, // external Z-weighting
            {118, "Int A-weighting"}, //  internal A-weighting
            {119, "Int B-weighting"}, //  internal B-weighting
            {120, "Int C-weighting"}, //  internal C-weighting
            {121, "Int D-weighting"}, //  internal D-weighting
            {122, "Int Z-weighting"}, //  internal Z-weighting
            {5121, "FIR C-weighting"},
            {5122, "FIR D-weighting"},
            {5123, "FIR H-weighting"},
            {5124, "FIR K-weighting"},
            {5125, "FIR User-weighting"},
            // Acquired data is digitally integrated as specified (Method1)
            {5126, "1xIntegration"},
            {5127, "2xIntegration"}
        };

        /// <summary>
        /// Tacho usage codes; 200 ("Inactive") is the fallback for unknown codes.
        /// </summary>
        private static Dictionary<long, string> m_ChannelUsageStrings = new Dictionary<long, string>
        {
            {200, "Inactive"},
            {202, "Active"}
        };

        /// <summary>
        /// Input usage codes; 0 ("Inactive") is the fallback for unknown codes.
        /// </summary>
        private static Dictionary<long, string> m_InputUsageStrings = new Dictionary<long, string>
        {
            {0, "Inactive"},
            {2, "Excitation"},
            {1, "Response"}
        };

        /// <summary>
        /// Differential codes; 122 ("Grounded") is the fallback for unknown codes.
        /// </summary>
        private static Dictionary<long, string> m_DifferentialStrings = new Dictionary<long, string>
        {
            {121, "Differential"}, //DIBA_INPUT_DIFFERENTIAL_ON 0x79
            {122, "Grounded"} //DIBA_INPUT_DIFFERENTIAL_OFF 0x7a
        };

        // public properties
        public string Name
        {
            // Turns a null name into "" and stores it back in the struct without setting
            // `Modified`, so the getter can change state but never flags the object as changed.
            get
            {
                if (String.IsNullOrEmpty(_Inputchannel.szName))
                    _Inputchannel.szName = "";
                return _Inputchannel.szName;
            }
            set
            {
                _Inputchannel.szName = value;
                // Every setter below follows the same rule: assign the struct field, then mark the
                // object modified, even when the new value equals the old one.
                Modified = true;
            }
        }

        public Boolean Recorded
        {
            get { return _Inputchannel.bRecorded; }
            set
            {
                _Inputchannel.bRecorded = value;
                Modified = true;
            }
        }

        public ELSAVIO.Common.Enums.InputUsage Usage
        {
            get { return _Inputchannel.Usage; }
            set
            {
                _Inputchannel.Usage = value;
                Modified = true;
            }
        }

        public ELSAVIO.Common.Enums.Coupling Coupling
        {
            get { return _Inputchannel.Coupling; }
            set
            {
                _Inputchannel.Coupling = value;
                Modified = true;
            }
        }

        public ELSAVIO.Common.Enums.Differential Differential
        {
            get { return _Inputchannel.Differential; }
            set
            {
                _Inputchannel.Differential = value;
                Modified = true;
            }
        }

        public Single Range
        {
            get { return _Inputchannel.fRange; }
            set
            {
                _Inputchannel.fRange = value;
                Modified = true;
            }
        }

        public Single PreGain
        {
            get { return _Inputchannel.fPreGain; }
            set
            {
                _Inputchannel.fPreGain = value;
                Modified = true;
            }
        }

        public ELSAVIO.Common.Enums.InputWeighting InputWeighting
        {
            get { return _Inputchannel.InputWeighting; }
            set
            {
                _Inputchannel.InputWeighting = value;
                Modified = true;
            }
        }

        public Single Offset
        {
            get { return _Inputchannel.fOffset; }
            set
            {
                _Inputchannel.fOffset = value;
                Modified = true;
            }
        }

        public Single BridgeExcitation
        {
            get { return _Inputchannel.fBridgeExcitation; }
            set
            {
                _Inputchannel.fBridgeExcitation = value;
                Modified = true;
            }
        }

        public Single AcqScaleFactor
        {
            get { return _Inputchannel.fAcqScaleFactor; }
            set
            {
                _Inputchannel.fAcqScaleFactor = value;
                Modified = true;
            }
        }

        /// <summary>
        /// True when `value` equals one of the declared `netChannelUsage` constants; the sort
        /// before the membership test does not change the result.
        /// </summary>
        private Boolean IsTachoEnumDefined(int value)
        {
            // `Cast<int>` works on the boxed enum values here, which holds only if
            // `netChannelUsage` has an `Int32` underlying type.
            IOrderedEnumerable<int> ll = Enum
                .GetValues(typeof(ELSAVIO.Common.Enums.netChannelUsage))
                .Cast<int>()
                .OrderBy(x => x);

            var bSts = ll.Contains(value);

            return bSts;
        }

        /// <summary>
        /// The only setter in this class that validates its input before storing it.
        /// </summary>
        public ELSAVIO.Common.Enums.netChannelUsage Tacho
        {
            get { return _Inputchannel.Tacho; }
            set
            {
                // An integer cast to the enum that matches no declared constant is stored as
                // `CHANNEL_INACTIVE`. For example, `(netChannelUsage)999` becomes
                // `CHANNEL_INACTIVE`, assuming 999 is not a declared value, while a declared value
                // is kept as given.
                ELSAVIO.Common.Enums.netChannelUsage v =
                    IsTachoEnumDefined((Int32) value) ? value : ELSAVIO.Common.Enums.netChannelUsage.CHANNEL_INACTIVE;
                _Inputchannel.Tacho = v;
                Modified = true;
            }
        }

        public Boolean TachoMaster
        {
            get { return _Inputchannel.TachoMaster; }
            set
            {
                _Inputchannel.TachoMaster = value;
                Modified = true;
            }
        }

        public Single TachoPulses
        {
            get { return _Inputchannel.fTachoPulses; }
            set
            {
                _Inputchannel.fTachoPulses = value;
                Modified = true;
            }
        }

        public Single TachoLevel
        {
            get { return _Inputchannel.fTachoLevel; }
            set
            {
                _Inputchannel.fTachoLevel = value;
                Modified = true;
            }
        }

        public Single Hysteresis
        {
            get { return _Inputchannel.fHysteresis; }
            set
            {
                _Inputchannel.fHysteresis = value;
                Modified = true;
            }
        }

        public ELSAVIO.Common.Enums.TriggerMode TachoTriggerMode
        {
            get { return _Inputchannel.TachoTriggerMode; }
            set
            {
                _Inputchannel.TachoTriggerMode = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Same null-to-empty normalisation as `Name`: a null unit is replaced by "" in the struct
        /// without marking the object modified.
        /// </summary>
        public string TachoUnit
        {
            get
            {
                // An empty string is also reassigned here, which has no visible effect.
                if (String.IsNullOrEmpty(_Inputchannel.szTachoUnit))
                    _Inputchannel.szTachoUnit = "";
                return _Inputchannel.szTachoUnit;
            }
            set
            {
                _Inputchannel.szTachoUnit = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Changing this id changes which row key `ToDataRow` writes into column (1).
        /// </summary>
        public string DatabaseId
        {
            get { return _Inputchannel.szDatabaseId; }
            set
            {
                _Inputchannel.szDatabaseId = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Held only in memory: `Modified` is set, but neither `ToDataRow` nor `InitDataRow` stores
        /// or reads this value.
        /// </summary>
        public string VirtualDatabaseName
        {
            get { return _Inputchannel.szVirtualDatabaseName; }
            set
            {
                _Inputchannel.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Maps a numeric enum code to its display string by picking the table that matches
        /// `PropType`. A code missing from that table yields the table's fallback entry, and an
        /// unlisted `PropType` yields "". Example: `Translate(101, typeof(Coupling))` gives "DC",
        /// while `Translate(999, typeof(Coupling))` gives "AC".
        /// </summary>
        public string Translate(Int64 t, Type PropType)
        {
            string strReturn = "";

            // Types are compared by identity, so only these exact enum types select a table.
            if (PropType == typeof(ELSAVIO.Common.Enums.InputMode))
            {
                // Unknown input modes fall back to key 130, "Voltage"; code 0 is listed and maps
                // to "".
                if (m_InputModeStrings.Keys.Contains(t))
                    strReturn = m_InputModeStrings[t];
                else
                    strReturn = m_InputModeStrings[130];

            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.InputWeighting))
            {
                // Example: `Translate(5126, typeof(InputWeighting))` gives "1xIntegration", while
                // 111, which is not listed, gives "Off".
                if (m_InputWeightingStrings.Keys.Contains(t))
                    strReturn = m_InputWeightingStrings[t];
                else
                    strReturn = m_InputWeightingStrings[105];
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.Coupling))
            {
                if (m_CouplingStrings.Keys.Contains(t))
                    strReturn = m_CouplingStrings[t];
                else
                    strReturn = m_CouplingStrings[100];
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.InputUsage))
            {
                if (m_InputUsageStrings.Keys.Contains(t))
                    strReturn = m_InputUsageStrings[t];
                else
                    strReturn = m_InputUsageStrings[0];
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.netChannelUsage))
            {
                if (m_ChannelUsageStrings.Keys.Contains(t))
                    strReturn = m_ChannelUsageStrings[t];
                else
                    strReturn = m_ChannelUsageStrings[200];
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.Differential))
            {
                if (m_DifferentialStrings.Keys.Contains(t))
                    strReturn = m_DifferentialStrings[t];
                else
                    strReturn = m_DifferentialStrings[122];
            }
            return strReturn;
        }

        /// <summary>
        /// Reverse lookup from a display string to its numeric code for the table that matches
        /// `PropType`, returning -1 when nothing matches. Matching uses `String.Equals`, which is
        /// ordinal and case-sensitive. Example: ("DC", `Coupling`) gives 101, while ("dc",
        /// `Coupling`) or ("Voltage", `Coupling`) gives -1.
        /// </summary>
        public Int32 Translate(String t, Type PropType)
        {
            Int32 lReturn = -1;

            // Null or empty input returns -1 before any table is searched, so "" never resolves to
            // code 0 even though two tables list 0 as "".
            if (String.IsNullOrEmpty(t))
            {
                return lReturn;
            }
            // Each branch below searches one table linearly and stops at the first entry whose
            // string matches. The value in each catch block is used only if that search throws,
            // not when no entry matches.
            if (PropType == typeof(ELSAVIO.Common.Enums.InputMode))
            {
                try
                {
                    foreach (KeyValuePair<long, string> iter in m_InputModeStrings)
                    {
                        // `t` is known to be non-null here, so `Equals` is called on a valid
                        // string; a null table value would simply not match.
                        if (t.Equals(iter.Value))
                        {
                            lReturn = (int) (iter.Key);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Each catch supplies its table's fallback code, the same code
                    // `Translate(Int64, …)` falls back to, so a failed search still returns a
                    // usable default.
                    lReturn = 130;
                }
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.InputWeighting))
            {
                try
                {
                    foreach (KeyValuePair<long, string> iter in m_InputWeightingStrings)
                    {
                        if (t.Equals(iter.Value))
                        {
                            lReturn = (int) (iter.Key);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    lReturn = 105;
                }
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.Coupling))
            {
                try
                {
                    foreach (KeyValuePair<long, string> iter in m_CouplingStrings)
                    {
                        if (t.Equals(iter.Value))
                        {
                            lReturn = (int) (iter.Key);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    lReturn = 100;
                }
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.InputUsage))
            {
                try
                {
                    foreach (KeyValuePair<long, string> iter in m_InputUsageStrings)
                    {
                        if (t.Equals(iter.Value))
                        {
                            lReturn = (int) (iter.Key);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    lReturn = 0;
                }
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.netChannelUsage))
            {
                try
                {
                    foreach (KeyValuePair<long, string> iter in m_ChannelUsageStrings)
                    {
                        if (t.Equals(iter.Value))
                        {
                            lReturn = (int) (iter.Key);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    lReturn = 200;
                }
            }
            else if (PropType == typeof(ELSAVIO.Common.Enums.Differential))
            {
                try
                {
                    foreach (KeyValuePair<long, string> iter in m_DifferentialStrings)
                    {
                        if (t.Equals(iter.Value))
                        {
                            lReturn = (int) (iter.Key);
                            break;
                        }
                    }
                }
                catch (Exception e)
                {
                    lReturn = 122;

                }
            }

            // Returns -1 when `PropType` is none of the six handled enum types or when the text
            // matched no entry.
            return lReturn;
        }
    }
}
