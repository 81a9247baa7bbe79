/*
 * Holds plain settings records for saving, measurement points and GPS tracks, and fills a
 * saving-function list from an XML byte buffer. Deserialize decodes the bytes as UTF-8 or UTF-16,
 * parses them and appends one entry to Items for each SavingFunction child that has attributes.
 * Every constructor of the three record classes calls Clear first, so defaults and the version
 * stamp are in place before the Id-generating overloads assign a new Id and the owning setup or
 * workspace id. The function and DOF lists are created once per object and only emptied in place,
 * so references taken from their getters stay tied to the object.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Data.Linq.Mapping;
using System.Xml.Serialization;

using ELSAVIO.Common;
using System.Data;

namespace pelsaVio
{
    public partial class CNetSqLiteSetups
    {
        #region Saving


        public partial class CManagedSqLiteSavingFunctions
        {
            /// <summary>
            /// Returns false for null or empty input and true after parsing, even when no
            /// SavingFunctions element or no entry was found. Entries are appended without clearing
            /// Items first, so a second call on the same instance adds duplicates. Malformed XML
            /// throws from XDocument.Parse, and a non-numeric Version throws from int.Parse, rather
            /// than returning false.
            /// </summary>
            public bool Deserialize(byte[] arrBytes)
            {
                XDocument cDocument = null;

                if (arrBytes == null)
                {
                    return false;
                }

                if (arrBytes.Length == 0)
                {
                    return false;
                }

                string szInputString = string.Empty;
                // When the helper reports ASCII or UTF-8 XML the bytes decode as UTF-8; any other
                // buffer is read as little-endian UTF-16, which is what Encoding.Unicode decodes.
                if (DBH.IsAsciiOrUtf8Xml(arrBytes) == true)
                {
                    szInputString = System.Text.Encoding.UTF8.GetString(arrBytes);
                }
                else
                {
                    szInputString = System.Text.Encoding.Unicode.GetString(arrBytes);
                    // Trailing NUL characters left by a zero-padded buffer are stripped before
                    // parsing.
                    szInputString = szInputString.TrimEnd(new char[] { '\0' });
                }

                // The decoded text is passed through CNetPreamble.RemoveIfAny, and only its result
                // reaches the XML parser.
                szInputString = CNetPreamble.RemoveIfAny(szInputString);

                cDocument = XDocument.Parse(szInputString);
                if (cDocument == null)
                {
                    return false;
                }

                // Elements on the document returns only top-level elements, so this loop matches
                // the root alone and runs at most once.
                foreach (XElement cElement in cDocument.Elements("SavingFunctions"))
                {
                    // An element that has attributes but no Version attribute makes Attribute
                    // return null, and reading Value then throws a NullReferenceException. For
                    // example, a root with Version set to 5 sets VersionNumber to 5.
                    if (cElement.HasAttributes == true)
                    {
                        VersionNumber = int.Parse(cElement.Attribute("Version").Value);
                    }

                    // SavingFunction children with no attributes are skipped silently. Those with
                    // attributes need both Version and Name, so Version set to 1 and Name set to X
                    // add one entry with VersionNumber 1 and Function X.
                    foreach (XElement cSubElement in cElement.Elements("SavingFunction"))
                    {
                        if (cSubElement.HasAttributes == true)
                        {
                            CManagedSqLiteSavingFunction cSavingFunction = new CManagedSqLiteSavingFunction();

                            cSavingFunction.VersionNumber = int.Parse(cSubElement.Attribute("Version").Value);
                            cSavingFunction.Function = cSubElement.Attribute("Name").Value;

                            // Items keeps document order, because each entry is appended as its
                            // element is reached.
                            Items.Add(cSavingFunction);
                        }
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Saving settings for one setup, made of output flags, numeric parameters and two lists of
        /// saving functions, with defaults set by Clear.
        /// </summary>
        public class CManagedSqLiteSaving
        {
            /// <summary>
            /// Clear writes this stamp into VersionNumber. The property stays settable, so a record
            /// filled from elsewhere can carry another value until the next Clear.
            /// </summary>
            const int _VERSION1 = 20140117;

            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName;
            private string _szSetupId;
            private bool _bSaveToDisk;
            private bool _bEveryAverages;
            private int _DelayTime;

            /// <summary>
            /// Both lists are created here and have no setters, so Clear empties them in place. A
            /// caller holding the reference from MeasFunctions or TimeHistoryFunctions sees the
            /// cleared contents rather than a detached list.
            /// </summary>
            private CManagedSqLiteSavingFunctions _cMeasFunctions = new CManagedSqLiteSavingFunctions();
            private CManagedSqLiteSavingFunctions _cTimeHistoryFunctions = new CManagedSqLiteSavingFunctions();

            private bool _bCreateTimeHistory;
            private bool _bSaveTimeHistoryToDisk;
            private bool _bSaveTimeHistoryToWorkspace;
            private bool _bSaveBlockDataToWorkspace;
            private bool _bSaveBlockDataToDisk;

            private float _fPercentile;
            private int _iMaximumOrder;

            private float _fEnvHigh;
            private float _fEnvLow;

            private int _FrfMode;

            /// <summary>
            /// This overload leaves Id and SetupId empty; only the overload taking setupId
            /// generates an Id.
            /// </summary>
            public CManagedSqLiteSaving()
            {
                this.Clear();
            }

            #region Public Constructors

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="setupId">setupId to initialzie from</param>
            public CManagedSqLiteSaving(string setupId)
            {
                // Clear must run before the assignments below, because it resets Id and SetupId to
                // empty strings.
                this.Clear();
                // Each construction through this overload asks DBHelper for a fresh Id, so two
                // objects built for the same setup get different Ids.
                this.Id = DBHelper.CreateNewId();
                this.SetupId = setupId;
            }
            #endregion
            #region Public Properties

            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }
            public string Id
            {
                get { return _szId; }

                set { _szId = value; }
            }
            public string VirtualDatabaseName
            {
                get { return _szVirtualDatabaseName; }
                set { _szVirtualDatabaseName = value; }
            }
            public string SetupId
            {
                get { return _szSetupId; }
                set { _szSetupId = value; }
            }

            public bool SaveToDisk
            {
                get
                    {
                        return _bSaveToDisk;
                    }
                set
                    {
                        _bSaveToDisk = value;
                    }
            }
            public bool EveryAverages
            {
                get
                    {
                        return _bEveryAverages;
                    }
                set
                    {
                        _bEveryAverages = value;
                    }
            }
            public int DelayTime
            {
                get 
                    {
                        return _DelayTime;
                    }
                set
                    {
                        _DelayTime = value;
                    }
            }

            /// <summary>
            /// There is no setter, so contents change only through the list's Items and the
            /// instance stays the one created with the object.
            /// </summary>
            public CManagedSqLiteSavingFunctions MeasFunctions
            {
                get
                {
                    return _cMeasFunctions;
                }
            }

            public CManagedSqLiteSavingFunctions TimeHistoryFunctions
            {
                get
                {
                    return _cTimeHistoryFunctions;
                }
            }

            public bool CreateTimeHistory
            {
                get
                    {
                        return _bCreateTimeHistory;
                    }
                set
                    {
                        _bCreateTimeHistory = value;
                    }
            }
            public bool SaveTimeHistoryToDisk
            {
                get
                    {
                        return _bSaveTimeHistoryToDisk;
                    }
                set
                    {
                        _bSaveTimeHistoryToDisk = value;
                    }
            }
            public bool SaveTimeHistoryToWorkspace
            {
                get
                    {
                        return _bSaveTimeHistoryToWorkspace;
                    }
                set
                    {
                        _bSaveTimeHistoryToWorkspace = value;
                    }
            }
            public bool SaveBlockDataToWorkspace
            {
                get
                    {
                        return _bSaveBlockDataToWorkspace;
                    }
                set
                    {
                        _bSaveBlockDataToWorkspace = value;
                    }
            }
            public bool SaveBlockDataToDisk
            {
                get
                    {
                        return _bSaveBlockDataToDisk;
                    }
                set
                    {
                        _bSaveBlockDataToDisk = value;
                    }
            }

            public float Percentile
            {
                get
                    {
                        return _fPercentile;
                    }
                set
                    {
                        _fPercentile = value;
                    }
            }

            public int MaximumOrder
            {
                get
                    {
                        return _iMaximumOrder;
                    }
                set
                    {
                        _iMaximumOrder = value;
                    }
            }

            public float EnvHigh
            {
                get
                    {
                        return _fEnvHigh;
                    }
                set
                    {
                        _fEnvHigh = value;
                    }
            }
            public float EnvLow
            {
                get
                    {
                        return _fEnvLow;
                    }
                set 
                    {
                        _fEnvLow = value;
                    }
            }
            public int FrfMode
            {
                get
                    {
                        return _FrfMode;
                    }
                set
                    {
                        _FrfMode = value;
                    }
            }
            #endregion
            #region Public Methods

            /// <summary>
            /// Restores the defaults. DelayTime becomes 15, Percentile 70, MaximumOrder 2, EnvLow 0
            /// and EnvHigh 20000. Strings become empty and FrfMode becomes 0. Every flag becomes
            /// false except SaveBlockDataToWorkspace, which becomes true. A newly constructed
            /// object therefore equals a cleared one, apart from the Id and SetupId set by the
            /// overload.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _bSaveToDisk = false;
                _bEveryAverages = false;
                _DelayTime = 15;

                _bCreateTimeHistory = false;
                _bSaveTimeHistoryToDisk = false;
                _bSaveTimeHistoryToWorkspace = false;
                // This is the only flag whose default is true.
                _bSaveBlockDataToWorkspace = true;
                _bSaveBlockDataToDisk = false;

                _fPercentile = 70.0f;
                _iMaximumOrder = 2;

                _fEnvLow = 0.0f;
                _fEnvHigh = 20000.0f;

                _FrfMode = 0;

                // The existing list instances are emptied rather than replaced, so outside
                // references to them keep working.
                _cMeasFunctions.Items.Clear();
                _cTimeHistoryFunctions.Items.Clear();

                // Any VersionNumber loaded or set earlier is overwritten with this class's stamp.
                _lVersionNumber = _VERSION1;
            }
            #endregion
        }

        /// <summary>
        /// A measurement point that belongs to a setup, with a name and its own DOF collection. It
        /// follows the same pattern as the saving record: Clear sets the defaults, and the setupId
        /// overload then adds a new Id.
        /// </summary>
        public class CManagedSqLitePoint
        {
            const int _VERSION1 = 20170125;

            private int _lVersionNumber;

            private string _szId;
            private string _szVirtualDatabaseName;
            private string _name;
            private string _szSetupId;
            /// <summary>
            /// The collection is created once and has no setter; Clear only empties its Items.
            /// </summary>
            private CManagedSqLiteDofs _cDofs = new CManagedSqLiteDofs();

            public CManagedSqLitePoint()
            {
                this.Clear();
            }

            #region Public Constructors

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="setupId">setupId to initialzie from</param>
            public CManagedSqLitePoint(string setupId)
            {
                // Clear runs first so that the Id and SetupId assigned next survive.
                this.Clear();
                this.Id = DBHelper.CreateNewId();
                this.SetupId = setupId;
            }
            #endregion
            #region Public Properties

            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }
            public string Id
            {
                get { return _szId; }

                set { _szId = value; }
            }
            public string VirtualDatabaseName
            {
                get { return _szVirtualDatabaseName; }
                set { _szVirtualDatabaseName = value; }
            }
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            public string SetupId
            {
                get { return _szSetupId; }
                set { _szSetupId = value; }
            }
            public CManagedSqLiteDofs Dofs
            {
                get { return _cDofs; }
            }
            #endregion
            #region Public Methods

            /// <summary>
            /// Resets every field to empty or default, empties the DOF list in place and restores
            /// the version stamp.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _name = String.Empty;
                _cDofs.Items.Clear();
                _lVersionNumber = _VERSION1;
            }
            #endregion
        }
        #endregion

        /// <summary>
        /// A GPS track record that belongs to a workspace rather than a setup. It holds the track
        /// as a raw byte array next to a position count, plus flags and a name id.
        /// </summary>
        public class CManagedSqLiteGPSTrack
        {
            const int _VERSION1 = 20200804;

            private int _lVersionNumber;
            private string _szId;
            private string _szWorkspaceId;
            private long _trackPositions;
            private string _name;
            /// <summary>
            /// Clear does not touch this field, so a new object has a null Track and a cleared one
            /// keeps its previous array. The setter stores the caller's array reference, so later
            /// changes to that array show through Track.
            /// </summary>
            private byte[] _track;
            private long _Flags;
            private long _NameId;

            public CManagedSqLiteGPSTrack()
            {
                this.Clear();
            }

            #region Public Constructors

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="workspaceId">workspaceId to initialzie from</param>
            public CManagedSqLiteGPSTrack(string workspaceId)
            {
                // Clear runs first so that the new Id and WorkspaceId are not reset.
                this.Clear();
                this.Id = DBHelper.CreateNewId();
                this.WorkspaceId = workspaceId;
            }
            #endregion
            #region Public Properties

            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }
            public string Id
            {
                get { return _szId; }

                set { _szId = value; }
            }
            public string Name
            {
                get { return _name; }
                set { _name = value; }
            }
            public string WorkspaceId
            {
                get { return _szWorkspaceId; }
                set { _szWorkspaceId = value; }
            }
            public long TrackPositions
            {
                get { return _trackPositions; }
                set { _trackPositions = value; }
            }

            public byte[] Track
            {
                get
                {
                    return _track;
                }
                set
                {
                    _track = value;
                }
            }

            public long Flags
            {
                get 
                    {
                        return _Flags;
                    }
                set 
                    {
                        _Flags = value;
                    }
            }

            public long NameId
            {
                get
                {
                    return _NameId;
                }
                set
                {
                    _NameId = value;
                }
            }
            #endregion
            #region Public Methods

            /// <summary>
            /// Id, WorkspaceId, Name and TrackPositions are reset through their setters, which only
            /// assign fields, so the effect is the same as writing the fields directly. Track is
            /// left unchanged.
            /// </summary>
            public void Clear()
            {
                Id = "";
                WorkspaceId = "";
                Name = String.Empty;
                TrackPositions = 0;
                _lVersionNumber = _VERSION1;
                // The default flags value comes from ProjectBrowserHelper instead of zero.
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;

                // NameId is reset to 10, not 0, so a cleared track does not carry a zero name id.
                _NameId = 10;

            }
            #endregion
        }
    }
}
