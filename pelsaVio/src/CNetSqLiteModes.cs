/*
 * Stores vibration modes and four kinds of per-mode coefficient rows in SQLite and reads them back
 * as managed row objects. CreateTables builds the Modes table and then the four coefficient tables
 * keyed to it, AddSqLiteMode and AddSqLiteModeCoeff insert single rows, and DeleteSqLiteMode
 * removes modes together with their coefficients in one transaction list. Reading takes three
 * steps: BuildSqlQueries produces tagged query texts, GetSqLiteResults runs them, and
 * GetSqLiteMode or GetSqLiteModeCoeff turns each result row back into an object. Every method
 * works through the shared Database holder, which must be set first. Without it, or without a
 * session, methods return false, null or an empty result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using zalteNia;
using lorbeVio;
using velleNo;
using System.Data.SQLite;
using System.Diagnostics;

namespace pelsaVio
{
    /// <summary>
    /// AutoDual exposes every public member of the class to COM through a dual interface. The fixed
    /// Guid is the class identity that COM registrations point to, so changing it leaves already
    /// registered clients unable to create the class.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual),
    Guid("3F3D1BE1-0154-4ea8-8B46-12B24B6BCA3E"),
    ComVisible(true)]
    public class CNetSqLiteModes
    {
        /// <summary>
        /// This version is written into every new mode and coefficient through Clear. It is stored
        /// in the VersionNumber column, so changing it changes what new rows record.
        /// </summary>
        private static readonly int _VERSION1 = 20140113;
        /// <summary>
        /// Version and Version1 both return this value, but Clear assigns _VERSION1 directly.
        /// Pointing _VERSION at another constant therefore changes what the Version properties
        /// report and leaves the VersionNumber of new rows as it was.
        /// </summary>
        private static readonly int _VERSION = _VERSION1;

        /// <summary>
        /// The connection holder shared by every method. It stays null until a caller sets
        /// Database, and each method checks it, together with its Session, before touching SQL.
        /// </summary>
        private CNetSqLiteDatabase _Database;

        /// <summary>
        /// These names are listed for exclusion from the mode properties. Besides the general
        /// object members, the list holds the four coefficient collections, which are stored in
        /// their own tables and not as Modes columns.
        /// </summary>
        private static List<string> _ForbiddenModeProperties = new List<string>() { "Database",
                                                                                    "DatabaseActivity",
                                                                                    "DatabaseId",
                                                                                    "Modified",
                                                                                    "Components",
                                                                                    "Parent",
                                                                                    "Id",
                                                                                    "Properties",
                                                                                    "Prefix",
                                                                                    "UniqueId",
                                                                                    "OriginParticipation",
                                                                                    "OriginShape",
                                                                                    "Participation",
                                                                                    "Shape"
        };
        /// <summary>
        /// This is the same general list as for modes, without the coefficient collections, because
        /// a coefficient has none.
        /// </summary>
        private static List<string> _ForbiddenModeCoeffsProperties = new List<string>() { "Database",
                                                                                    "DatabaseActivity",
                                                                                    "DatabaseId",
                                                                                    "Modified",
                                                                                    "Components",
                                                                                    "Parent",
                                                                                    "Id",
                                                                                    "Properties",
                                                                                    "Prefix",
                                                                                    "UniqueId"
        };

        /// <summary>
        /// These names are concatenated unquoted into CREATE, DELETE and SELECT text. They must
        /// stay plain identifiers, and a rename changes every statement this class builds.
        /// </summary>
        private const string _strModeDatabaseName                = "Modes";
        private const string _strOriginParticipationsDatabaseName = "OriginParticipations";
        private const string _strParticipationsDatabaseName       = "Participations";
        private const string _strOriginShapesDatabaseName         = "OriginShapes";
        private const string _strShapesDatabaseName               = "Shapes";

        /// <summary>
        /// The constructor does no setup and leaves _Database null. Until Database is assigned,
        /// CreateTables and the Add and Delete methods return false, and the Get methods return
        /// null or empty results.
        /// </summary>
        public CNetSqLiteModes()
        {
        
        }

        /// <summary>
        /// Always returns true and changes no state, so calling it is not a precondition for
        /// anything else in the class.
        /// </summary>
        public bool Inititalize()
        {
            return true;
        }


        /// <summary>
        /// The setter only swaps the reference. Nothing is reopened, and table existence is not
        /// re-checked, so CreateTables must be called again for a new database if its tables may be
        /// missing.
        /// </summary>
        public CNetSqLiteDatabase Database
        {
            get { return _Database; }
            set { _Database = value; }
        }


        /// <summary>
        /// The table-name properties return the constants unchanged. BuildSqlQueries uses these
        /// properties rather than the fields, so both always give the same text.
        /// </summary>
        public string ModesTableName
        {
            get { return _strModeDatabaseName; }
        }
        public string OriginParticipationsTableName
        {
            get { return _strOriginParticipationsDatabaseName; }
        }
        public string ParticipationsTableName
        {
            get { return _strParticipationsDatabaseName; }
        }
        public string OriginShapesTableName
        {
            get { return _strOriginShapesDatabaseName; }
        }
        public string ShapesTableName
        {
            get { return _strShapesDatabaseName; }
        }

        /// <summary>
        /// Returns the static list object itself rather than a copy. A caller that adds or removes
        /// a name changes the list for every user of this class in the process.
        /// </summary>
        public static List<string> ForbiddenModeProperties
        {
            get { return _ForbiddenModeProperties; }
        }
        /// <summary>
        /// Shares the same instance-wide behaviour as ForbiddenModeProperties: the returned list is
        /// the static field, not a copy.
        /// </summary>
        public static List<string> ForbiddenModeCoeffProperties
        {
            get { return _ForbiddenModeCoeffsProperties; }
        }






        /// <summary>
        /// Holds one row of the Modes table. Property names map to columns with a leading
        /// underscore, as the foreign key clauses in CreateTables show for Id, WorkspaceId, NameId
        /// and GroupName.
        /// </summary>
        public class CManagedSqLiteMode
        {
            /// <summary>
            /// Each backing field is reset by Clear. A field that a query result does not contain
            /// keeps the value Clear gave it, so these defaults show up in objects read through
            /// GetSqLiteMode.
            /// </summary>
            private int _lVersionNumber;
            private string _szId;
            private string _szWorkspaceId;
            private string _szName;
            private string _szDescription;
            private float _fFrequency;
            private float _fDamping;
            private int _Type;
            private int _Method;
            private float _fModalPhaseCollinearity;
            private float _fMeanPhaseDeviation;
            private float _fModeOvercomplexityValue;
            private float _fMif;
            private float _fModalAreal;
            private float _fModalAimag;

            private string _szSoftwareRevision;
            private string _szMeasTime;
            private string _szOriginWorkspace;
            private int _lSetNumber;

            /// <summary>
            /// Flags and NameId are 64-bit to match the INT64 column type that CreateTables
            /// rewrites for _NameId. GroupName is typed object so it can hold DBNull.Value as well
            /// as a text value.
            /// </summary>
            private Int64 _Flags;
            private Int64 _NameId;
            private object _GroupName;


            /// <summary>
            /// Static, so both values can be read without creating a row. Both currently return the
            /// same constant.
            /// </summary>
            public static int Version1
            {
                get { return _VERSION1; }
            }

            public static int Version
            {
                get { return _VERSION; }
            }

            /// <summary>
            /// Calling Clear here gives a fresh object the same defaults as one that has been
            /// explicitly cleared.
            /// </summary>
            public CManagedSqLiteMode()
            {
                this.Clear();
            }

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
            public string WorkspaceId
            {
                get { return _szWorkspaceId; }
                set { _szWorkspaceId = value; }
            }
            public string Name
            {
                get { return _szName; }
                set { _szName = value; }
            }
            public string Description
            {
                get { return _szDescription; }
                set { _szDescription = value; }
            }
            public float Frequency
            {
                get { return _fFrequency; }
                set { _fFrequency = value; }
            }
            public float Damping
            {
                get { return _fDamping; }
                set { _fDamping = value; }
            }
            /// <summary>
            /// Type and Method are stored as plain ints. Clear initialises them from mpeModeType
            /// and mpeModeMethod values, but any int can be assigned.
            /// </summary>
            public int Type
            {
                get { return _Type; }
                set { _Type = value; }
            }
            public int Method
            {
                get { return _Method; }
                set { _Method = value; }
            }
            public float ModalPhaseCollinearity
            {
                get { return _fModalPhaseCollinearity; }
                set { _fModalPhaseCollinearity = value; }
            }
            public float MeanPhaseDeviation
            {
                get { return _fMeanPhaseDeviation; }
                set { _fMeanPhaseDeviation = value; }
            }
            public float ModeOvercomplexityValue
            {
                get { return _fModeOvercomplexityValue; }
                set { _fModeOvercomplexityValue = value; }
            }
            public float Mif
            {
                get { return _fMif; }
                set { _fMif = value; }
            }
            public float ModalAreal
            {
                get { return _fModalAreal; }
                set { _fModalAreal = value; }
            }
            public float ModalAimag
            {
                get { return _fModalAimag; }
                set { _fModalAimag = value; }
            }
            public string SoftwareRevision
            {
                get { return _szSoftwareRevision; }
                set { _szSoftwareRevision = value; }
            }
            public string MeasTime
            {
                get { return _szMeasTime; }
                set { _szMeasTime = value; }
            }
            public string OriginWorkspace
            {
                get { return _szOriginWorkspace; }
                set { _szOriginWorkspace = value; }
            }
            public int SetNumber
            {
                get { return _lSetNumber; }
                set { _lSetNumber = value; }
            }

            /// <summary>
            /// Flags is not among the fields that AddSqLiteMode writes, so a value set here is not
            /// stored by that method.
            /// </summary>
            public Int64 Flags
            {
                get { return _Flags; }
                set { _Flags = value; }
            }
            public Int64 NameId
            {
                get { return _NameId; }
                set { _NameId = value; }
            }
            /// <summary>
            /// Holds DBNull.Value after Clear. Code reading this property must therefore expect
            /// DBNull as well as a string.
            /// </summary>
            public object GroupName
            {
                get { return _GroupName; }
                set { _GroupName = value; }
            }

            /// <summary>
            /// These defaults are what a row gets for any column that a query does not return.
            /// GroupName starts as DBNull so that a mode has no group unless one is set.
            /// </summary>
            public void Clear()
            {
                // Strings are reset to empty rather than null, so an object that was never filled
                // still hands non-null text to AddSqLiteMode.
                _szId = "";
                _szWorkspaceId = "";
                _szName = "";
                _szDescription = "";
                _fFrequency = 0.0f;
                _fDamping = 0.0f;
                _fModalAreal = 0.0f;
                _fModalAimag = 0.0f;
                // The enum values are cast to int because the backing fields and the columns hold
                // plain integers.
                _Type = (int)mpeModeType.mpTYPE_EXPERIMENTAL;
                _Method = (int)mpeModeMethod.mpMETHOD_POLYREFERENCE_LSCE;
                _fModalPhaseCollinearity = 0.0f;
                _fMeanPhaseDeviation = 0.0f;
                _fModeOvercomplexityValue = 0.0f;
                _fMif = 0.0f;
                _szSoftwareRevision = "";
                _szMeasTime = "";
                _szOriginWorkspace = "";
                _lSetNumber = 0;

                _lVersionNumber = _VERSION1;
                // The flags default comes from ProjectBrowserHelper, so it follows whatever that
                // helper defines rather than a constant in this class.
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
                // Keep this in step with the DEFAULT clause for _NameId in CreateTables. Otherwise
                // objects created in memory and rows inserted without NameId disagree.
                _NameId = 2;
                _GroupName = System.DBNull.Value;

            }
        }

        /// <summary>
        /// Holds one row of any of the four coefficient tables. ModeId refers to Modes._Id.
        /// </summary>
        public class CManagedSqLiteModeCoeff
        {
            /// <summary>
            /// A coefficient row has no NameId, Flags or GroupName. Its only link to a mode is
            /// ModeId, which the coefficient tables declare as a foreign key to Modes._Id.
            /// </summary>
            private int _lVersionNumber;
            private string _szId;
            private string _szModeId;
            private string _szComponent;
            private string _szNode;
            private int _Direction;
            private float _fReal;
            private float _fImag;

            public static int Version1
            {
                get { return _VERSION1; }
            }

            public static int Version
            {
                get { return _VERSION; }
            }

            /// <summary>
            /// As with the mode class, Clear supplies the starting values.
            /// </summary>
            public CManagedSqLiteModeCoeff()
            {
                this.Clear();
            }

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
            public string ModeId
            {
                get { return _szModeId; }
                set { _szModeId = value; }
            }
            public string Component
            {
                get { return _szComponent; }
                set { _szComponent = value; }
            }
            public string Node
            {
                get { return _szNode; }
                set { _szNode = value; }
            }
            /// <summary>
            /// Direction is an int column. Clear sets it to 1500, and GetSqLiteModeCoeff overwrites
            /// it only when the result row contains a Direction field.
            /// </summary>
            public int Direction
            {
                get { return _Direction; }
                set { _Direction = value; }
            }
            public float Real
            {
                get { return _fReal; }
                set { _fReal = value; }
            }
            public float Imag
            {
                get { return _fImag; }
                set { _fImag = value; }
            }
            
            /// <summary>
            /// Resets every field. Strings become empty, Real and Imag become zero, and the version
            /// becomes _VERSION1.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szModeId = "";
                _szComponent = "";
                _szNode = "";
                // The starting direction is a fixed number, not an enum value. A coefficient read
                // from a row without a Direction column keeps it.
                _Direction = 1500;
                _fReal = 0.0f;
                _fImag = 0.0f;

                _lVersionNumber = _VERSION1;
            }
        }

        /// <summary>
        /// Returns true when the tables exist or were created, and false when there is no database
        /// or session, or the field list is empty.
        /// </summary>
        public bool CreateTables()
        {
            // Stays false unless one of the branches below sets it. A missing database, a missing
            // session, an empty field text or a failed coefficient table all return false.
            bool bRet = false;

            string szQueryText = string.Empty;
            SQLiteCommand Request = null;
            string szRequest = string.Empty;
            CNetReflection<CManagedSqLiteMode> cManagedModeProperties = null;
            string szManagedModeProperties = string.Empty;

            // Nested checks instead of early returns let every path reach the shared command
            // cleanup before the return.
            if (_Database != null)
            {
                if (_Database.Session != null)
                {
                    // Mode Table
                    if (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strModeDatabaseName))
                    {
                        // Only the Modes table is looked for here. When it already exists, the
                        // four coefficient tables are neither checked nor created by this call.
                        bRet = true;
                    }
                    else
                    {
                        // GetObjectSetters returns a dynamic value, and assigning it to the typed
                        // variable converts it at run time. If the object is not a CNetReflection
                        // of the mode class, that conversion throws a runtime binder exception
                        // rather than yielding null.
                        dynamic aGetters = _Database.GetObjectSetters(typeof(CManagedSqLiteMode));
                        cManagedModeProperties = aGetters;
                        if (cManagedModeProperties != null)
                        {
                            // The opening parenthesis is closed at the very end of the second
                            // FOREIGN KEY clause, so that clause must stay last.
                            szRequest = "CREATE TABLE Modes (";
                            // The Replace calls below look for literal pieces such as "_NameId
                            // INT64" in this text. If GetFields changes its column naming or type
                            // spelling, those constraints are silently not added.
                            szManagedModeProperties = CNetSqLiteWrapper.GetFields(cManagedModeProperties.PropertyNames, cManagedModeProperties.PropertyTypes, _strModeDatabaseName, false);
                            if (!string.IsNullOrEmpty(szManagedModeProperties))
                            {
                                // This rewrites the column text that GetFields produced, so it
                                // only works while that text contains exactly "_Id TEXT". Longer
                                // names such as "_WorkspaceId TEXT" or "_ModeId TEXT" do not
                                // contain that substring, so only the key column becomes the
                                // primary key.
                                szManagedModeProperties = szManagedModeProperties.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                                // A mode row inserted with a null WorkspaceId is rejected by
                                // SQLite, so every mode has to name its workspace.
                                szManagedModeProperties = szManagedModeProperties.Replace("_WorkspaceId TEXT", "_WorkspaceId TEXT NOT NULL");
                                // The default of 2 matches the value that CManagedSqLiteMode.Clear
                                // assigns to NameId. Rows inserted without NameId, as
                                // AddSqLiteMode does, get this default.
                                szManagedModeProperties = szManagedModeProperties.Replace("_NameId INT64", "_NameId INT64 NOT NULL DEFAULT " + 2.ToString());
                                // Gives GroupName an explicit NULL default, so inserts that omit
                                // it, as AddSqLiteMode does, leave the mode without a group.
                                szManagedModeProperties = szManagedModeProperties.Replace("_GroupName TEXT", "_GroupName TEXT DEFAULT NULL");
                                szRequest += szManagedModeProperties;
                                // Deleting or re-keying a workspace cascades to its modes, and
                                // then through the keys in CreateModeCoeff to their coefficient
                                // rows.
                                szRequest += ", FOREIGN KEY (_WorkspaceId) REFERENCES Workspaces(_Id) on delete cascade on update cascade";
                                // This composite key to _Groups uses GroupName, which defaults to
                                // NULL. SQLite does not enforce a composite foreign key while any
                                // of its columns is NULL, so modes without a group need no
                                // matching _Groups row.
                                szRequest += ", FOREIGN KEY (_WorkspaceId, _GroupName, _NameId) REFERENCES _Groups(_WorkspaceId, _Name, _NameId) on delete no action on update no action)";

                                // The CREATE statement runs immediately on the session. Disposing
                                // the command and nulling the variable keeps the cleanup after the
                                // branches from disposing it a second time.
                                Request = new SQLiteCommand(szRequest, _Database.Session);
                                Request.ExecuteNonQuery();
                                Request.Dispose();
                                Request = null;

                                // ModeCoeff: Participations, ShapeCoeffs
                                if (CreateModeCoeff(_strOriginParticipationsDatabaseName) == true && CreateModeCoeff(_strOriginShapesDatabaseName) == true && CreateModeCoeff(_strParticipationsDatabaseName) == true && CreateModeCoeff(_strShapesDatabaseName) == true)
                                {
                                    // The && chain stops at the first coefficient table that
                                    // fails. Later tables are then not created, while Modes stays
                                    // created, so a rerun finds Modes present and returns true
                                    // without retrying them.
                                    bRet = true;
                                }
                            }
                        }
                    }
                }
            }

            // Releases the command when an earlier step stopped before it was disposed.
            if (Request != null)
            {
                Request.Dispose();
                Request = null;
            }


            // True means Modes existed, or that Modes and all four coefficient tables were created
            // in this call.
            return bRet;
        }
        
        /// <summary>
        /// Creates one coefficient table named strTable with the CManagedSqLiteModeCoeff columns.
        /// An existing table counts as success.
        /// </summary>
        bool CreateModeCoeff(string strTableName)
        {
            // Follows the same pattern as CreateTables: false by default, and true on an existing
            // table or a successful CREATE.
            bool bRet = false;

            SQLiteCommand Request = null;
            string szQueryText = string.Empty;
            CNetReflection<CManagedSqLiteModeCoeff> cManagedModeCoeffProperties = null;
            string szManagedModeCoeffProperties = string.Empty;
            StringBuilder szRequest = null;

            // An empty or null table name returns false before the database is touched.
            if (!string.IsNullOrEmpty(strTableName))
            {
                if (_Database != null)
                {
                    if (_Database.Session != null)
                    {
                        if (CNetSqLiteWrapper.IsTableExists(_Database.Session, strTableName))
                        {
                            // An existing table is accepted as it is, without comparing its
                            // columns with the current properties of the coefficient class.
                            bRet = true;
                        }
                        else
                        {
                            // The same run-time conversion as in CreateTables applies, here to the
                            // coefficient class.
                            dynamic aGetters = _Database.GetObjectSetters(typeof(CManagedSqLiteModeCoeff));
                            cManagedModeCoeffProperties = aGetters;
                            if (cManagedModeCoeffProperties != null)
                            {
                                szRequest = new StringBuilder();
                                if (szRequest != null)
                                {
                                    // strTableName goes into the statement text unquoted, so it
                                    // must be a plain identifier such as one of the four
                                    // coefficient table constants.
                                    szRequest.Append("CREATE TABLE " + strTableName + " (");
                                    szManagedModeCoeffProperties = CNetSqLiteWrapper.GetFields(cManagedModeCoeffProperties.PropertyNames, cManagedModeCoeffProperties.PropertyTypes, _strModeDatabaseName, false);
                                    if (!string.IsNullOrEmpty(szManagedModeCoeffProperties))
                                    {
                                        // The primary key on _Id makes inserting a duplicate
                                        // coefficient Id fail inside AddSqLiteModeCoeff, where
                                        // ExecuteNonQuery throws.
                                        szManagedModeCoeffProperties = szManagedModeCoeffProperties.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                                        // Create Table
                                        szRequest.Append(szManagedModeCoeffProperties);

                                        // Foreign Key
                                        szRequest.Append(string.Format(", FOREIGN KEY (_ModeId) REFERENCES {0}(_Id) on delete cascade on update cascade)", _strModeDatabaseName));
                                        // The brace block below has no condition of its own. The
                                        // null check inside it is what guards execution.
                                        Request = new SQLiteCommand(szRequest.ToString(), _Database.Session);
                                        {
                                            if (Request != null)
                                            {
                                                Request.ExecuteNonQuery();
                                                Request.Dispose();
                                                Request = null;

                                                // Success is reported only after ExecuteNonQuery
                                                // returns. If SQLite rejects the statement, the
                                                // exception leaves this method instead of producing
                                                // false.
                                                bRet = true;
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                }
            }

            // Releases the command if an earlier step stopped before disposing it.
            if (Request != null)
            {
                Request.Dispose();
                Request = null;
            }


            return bRet;
        }

        [ComVisible(false)]
        public bool DeleteSqLiteMode(List<string> cModeIds)
        {
            // False unless every delete statement was built and the transaction list ran
            // successfully.
            bool bRet = false;

            // Collects the text of every statement for all ids, so they can all run together in
            // one transaction call.
            List<string> cRequests = new List<string>();
            string szRequest = string.Empty;

            if (_Database != null)
            {
                if (_Database.Session != null)
                {
                    if (cModeIds != null)
                    {
                        // A null or empty id list returns false without touching the database.
                        if (cModeIds.Count > 0)
                        {
                            // All delete statements are built before anything runs. If building
                            // any one fails, the method returns false and nothing is deleted.
                            // Otherwise every statement for every mode runs through
                            // ExecuteTransactionsList in a single call. For 3 ids that is 15
                            // statements: Modes first, then the four coefficient tables.
                            for (int icnt = 0; icnt < cModeIds.Count; icnt++)
                            {
                                // Column names are passed by property name: "Id" for the Modes
                                // table here, and "ModeId" for the coefficient tables below.
                                // BuildRequest_DeleteTableRow receives them in that form.
                                string szColumnName = "Id";
                                string szModeId = cModeIds[icnt];
                                // szRequest is passed by ref and overwritten by each build. It is
                                // added to the list right after each call, so every entry keeps
                                // its own text.
                                if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strModeDatabaseName, szColumnName, szModeId, ref szRequest))
                                {
                                    // Returning here discards the statements already collected, so
                                    // a build failure on the last id still deletes nothing.
                                    return bRet;
                                }
                                cRequests.Add(szRequest);

                                // Delete also from ModeCoeffs tables
                                if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strOriginParticipationsDatabaseName, "ModeId", szModeId, ref szRequest))
                                {
                                    return bRet;
                                }
                                cRequests.Add(szRequest);

                                if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strParticipationsDatabaseName, "ModeId", szModeId, ref szRequest))
                                {
                                    return bRet;
                                }
                                cRequests.Add(szRequest);

                                if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strOriginShapesDatabaseName, "ModeId", szModeId, ref szRequest))
                                {
                                    return bRet;
                                }
                                cRequests.Add(szRequest);

                                if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strShapesDatabaseName, "ModeId", szModeId, ref szRequest))
                                {
                                    return bRet;
                                }
                                cRequests.Add(szRequest);
                            }

                            // Even the coefficient rows of mode ids that match no row are covered
                            // by their own statements; whether the run reports success is decided
                            // by ExecuteTransactionsList.
                            bRet = CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, cRequests);
                        }
                    }
                }
            }

            return bRet;
        }
        /// <summary>
        /// Inserts one mode row into strTable. It returns false when the table name is empty or
        /// there is no session; otherwise the result is whatever AddSqLite reports.
        /// </summary>
        public bool AddSqLiteMode(ref CManagedSqLiteMode Mode, string strTable)
        {
            // False unless AddSqLite is reached and reports success.
            bool bRet = false;

            // The two lists are parallel: the name at each index describes the value at the same
            // index, so an added field needs both lists extended at the same position.
            List<string> cFieldNames = new List<string>();
            List<object> cFieldValues = new List<object>();

            if (!string.IsNullOrEmpty(strTable))
            {
                if (_Database != null)
                {
                    if (_Database.Session != null)
                    {
                        // Flags, NameId and GroupName are not written, so the row takes the column
                        // defaults from CreateTables: NameId 2 and GroupName NULL, whatever the
                        // object holds. Mode is not checked for null, so a null reference throws
                        // here.
                        cFieldNames.Add("VersionNumber");
                        // Value-type properties are boxed into the object list, and int and float
                        // values keep their CLR types when handed to AddSqLite.
                        cFieldValues.Add(Mode.VersionNumber);
                        cFieldNames.Add("Id");
                        cFieldValues.Add(Mode.Id);
                        cFieldNames.Add("WorkspaceId");
                        cFieldValues.Add(Mode.WorkspaceId);
                        cFieldNames.Add("Name");
                        cFieldValues.Add(Mode.Name);
                        cFieldNames.Add("Description");
                        cFieldValues.Add(Mode.Description);
                        cFieldNames.Add("Frequency");
                        cFieldValues.Add(Mode.Frequency);
                        cFieldNames.Add("Damping");
                        cFieldValues.Add(Mode.Damping);
                        cFieldNames.Add("Type");
                        cFieldValues.Add(Mode.Type);
                        cFieldNames.Add("Method");
                        cFieldValues.Add(Mode.Method);
                        cFieldNames.Add("ModalPhaseCollinearity");
                        cFieldValues.Add(Mode.ModalPhaseCollinearity);
                        cFieldNames.Add("MeanPhaseDeviation");
                        cFieldValues.Add(Mode.MeanPhaseDeviation);
                        cFieldNames.Add("ModeOvercomplexityValue");
                        cFieldValues.Add(Mode.ModeOvercomplexityValue);
                        cFieldNames.Add("Mif");
                        cFieldValues.Add(Mode.Mif);
                        cFieldNames.Add("ModalAreal");
                        cFieldValues.Add(Mode.ModalAreal);
                        cFieldNames.Add("ModalAimag");
                        cFieldValues.Add(Mode.ModalAimag);
                        cFieldNames.Add("SoftwareRevision");
                        cFieldValues.Add(Mode.SoftwareRevision);
                        cFieldNames.Add("MeasTime");
                        cFieldValues.Add(Mode.MeasTime);
                        cFieldNames.Add("OriginWorkspace");
                        cFieldValues.Add(Mode.OriginWorkspace);
                        cFieldNames.Add("SetNumber");
                        cFieldValues.Add(Mode.SetNumber);

                        // Mode is passed by ref but only read. The caller's reference is never
                        // replaced, and the object is not changed by this method.
                        bRet = CNetSqLiteWrapper.AddSqLite(_Database.Session, strTable, cFieldNames, cFieldValues, "Name", false);
                    }
                }
            }

            return bRet;
        }

        /// <summary>
        /// Inserts one coefficient row into strTable, which is one of the four coefficient tables.
        /// A null ModeCoeff, empty table name or missing session returns false.
        /// </summary>
        public bool AddSqLiteModeCoeff(ref CManagedSqLiteModeCoeff ModeCoeff, string strTable)
        {
            // False unless the insert command was built and executed without an exception.
            bool bRet = false;

            SQLiteCommand Request = null;
            string szRequest = string.Empty;
            List<string> cFieldNames = new List<string>();
            List<object> cFieldValues = new List<object>();

            // The table name is checked only for being non-empty. It is not compared with the four
            // coefficient table names.
            if (!string.IsNullOrEmpty(strTable))
            {
                if (_Database != null)
                {
                    if (_Database.Session != null)
                    {
                        if (ModeCoeff != null)
                        {
                            //Create Sql Request
                            Request = new SQLiteCommand(_Database.Session);
                            // A freshly constructed command is never null, so this block always
                            // runs once a session and a ModeCoeff exist.
                            if (Request != null)
                            {
                                // The field order here fixes the column order of the generated
                                // INSERT, with the values supplied as command parameters.
                                cFieldNames.Add("VersionNumber");
                                cFieldValues.Add(ModeCoeff.VersionNumber);
                                cFieldNames.Add("Id");
                                cFieldValues.Add(ModeCoeff.Id);
                                cFieldNames.Add("ModeId");
                                cFieldValues.Add(ModeCoeff.ModeId);
                                cFieldNames.Add("Component");
                                cFieldValues.Add(ModeCoeff.Component);
                                cFieldNames.Add("Node");
                                cFieldValues.Add(ModeCoeff.Node);
                                cFieldNames.Add("Direction");
                                cFieldValues.Add(ModeCoeff.Direction);
                                cFieldNames.Add("Real");
                                cFieldValues.Add(ModeCoeff.Real);
                                cFieldNames.Add("Imag");
                                cFieldValues.Add(ModeCoeff.Imag);

                                // BuildInsertRequest fills Request.Parameters with the values, so
                                // Request must be the same command that runs the text. If it
                                // returns null, nothing runs and the method returns false.
                                StringBuilder szInsertQuery = CNetSqLiteWrapper.BuildInsertRequest(strTable, cFieldNames, cFieldValues, Request.Parameters);
                                {
                                    if (szInsertQuery != null)
                                    {
                                        string szQueryText = szInsertQuery.ToString();
                                        // The command text is assigned after the parameters were
                                        // filled, and both stay on the same command object.
                                        Request.CommandText = szQueryText;

                                        Request.ExecuteNonQuery();
                                        Request.Dispose();
                                        Request = null;

                                        // Set only after ExecuteNonQuery returns. A foreign key or
                                        // primary key violation throws out of the method instead
                                        // of returning false.
                                        bRet = true;
                                    }
                                }

                            }
                        }
                    }
                }
            }

            // Disposes the command when the insert text could not be built, so it is released on
            // that path too.
            if (Request != null)
            {
                Request.Dispose();
                Request = null;
            }

            // True means exactly one row was inserted through this command.
            return bRet;
        }

        /// <summary>
        /// Builds the query texts but runs none of them. For each project it yields one Modes query
        /// and, unless bHeaderOnly is set, four more queries: origin participations,
        /// participations, origin shapes and shapes, in that order. Each query is tagged with its
        /// mpeTableTypes value so the results can be told apart. If a key and value count differ,
        /// or an input list is null, an empty query set comes back. A failed build returns the
        /// queries collected so far, and HeaderOnly stays unset.
        /// </summary>
        [ComVisible(false)]
        public CNetSqLiteQueries BuildSqlQueries(List<string> cDatabaseNames, List<string> cFieldNames, List<string> cQueryKeys, List<string> cQueryValues, bool bHeaderOnly)
        {
            // Created before any check, so every exit returns a non-null object, possibly with no
            // queries in it.
            CNetSqLiteQueries Queries = new CNetSqLiteQueries();
            string szQueryText = string.Empty;
            string szQueryCommon = string.Empty;
            string szQueryElements = string.Empty;
            List<string> Fields = new List<string>();
            string szLocalTableName = string.Empty;
            StringBuilder szQueryText2 = null;

            // (Local) Database - Project file used while references
            SQLiteConnection LocalSession = (_Database != null) ? _Database.Session : null;
            // With no database, LocalSession is null too, and only the empty query set is
            // returned.
            if (_Database != null)
            {
                // When a references database is in use, queries run on its connection. There the
                // project files are reached as attached schemas named by the keys of the virtual
                // project map.
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    // From here on LocalSession is only a guard. The query texts are built as
                    // strings and nothing is executed on this connection.
                    LocalSession = _Database.References.Session;
                }

                
                if (LocalSession != null)
                {
                    if (cFieldNames != null)
                    {
                        if (cQueryKeys != null)
                        {
                            if (cQueryValues != null)
                            {
                                // Each key is paired with the value at the same index, so unequal
                                // counts cannot form pairs and nothing is built.
                                if (cQueryKeys.Count == cQueryValues.Count)
                                {
                                    // Stays null unless references are used or the local branch
                                    // below replaces it. The foreach over it relies on one of
                                    // those two paths assigning it.
                                    Dictionary<string, CNetSqLiteProjectInfo> cVirtualProjects = null;
                                    bool bReferencedProjectsUsed = false;
                                    if (_Database.ReferencesDatabaseUsed == true)
                                    {
                                        // Prepare queries - we need the "virtual projects" from the references project
                                        cVirtualProjects = _Database.References.GetVirtualProjectsInfo(cDatabaseNames);
                                        // If none of the requested projects are found in the
                                        // references, the code falls back to a single local query
                                        // as if no references were used.
                                        if (cVirtualProjects.Count > 0)
                                        {
                                            // Marks that the per-project loop should build
                                            // cross-schema joins against main instead of
                                            // single-schema ones.
                                            bReferencedProjectsUsed = true;
                                        }
                                    }


                                    // An empty field list means all columns of the Modes table.
                                    if (cFieldNames.Count > 0)
                                    {
                                        // The names are copied, so the Fields.Clear calls further
                                        // down never empty the caller's cFieldNames list.
                                        foreach (string n in cFieldNames)
                                        {
                                            Fields.Add(n);
                                        }
                                    }
                                    else
                                    {
                                        // Asks the database for all Modes column names. If that
                                        // yields none, the check below skips every query.
                                        Fields = _Database.GetTableFieldNames(this.ModesTableName); // Common Table
                                    }
                                    // With no fields at all, nothing is built and HeaderOnly keeps
                                    // its default.
                                    if (Fields.Count > 0)
                                    {
                                        // Local query at first
                                        if (bReferencedProjectsUsed == false)
                                        {
                                            // The local query targets the default database name
                                            // for both schema arguments and passes no extra
                                            // from-clause, so it reads Modes in one schema only.
                                            StringBuilder szQueryText2Local = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), this.ModesTableName, cQueryKeys, cQueryValues, Fields, this.ModesTableName, CNetSqLiteWrapper.DefaultDatabaseName(), null);
                                            if (szQueryText2Local != null)
                                            {
                                                szQueryText = szQueryText2Local.ToString();
                                                Queries.Add(szQueryText, (int)mpeTableTypes.Modes);

                                                // Add this query also for the queries of the project file
                                                cVirtualProjects = new Dictionary<string, CNetSqLiteProjectInfo>();
                                                // A single map entry keyed by the connection's
                                                // Database name makes the loop below run once, using
                                                // that name as the schema prefix of the coefficient
                                                // joins.
                                                cVirtualProjects.Add(LocalSession.Database, new CNetSqLiteProjectInfo());
                                            }
                                            else
                                            {
                                                // A failed local build returns the still empty query
                                                // set.
                                                return Queries;
                                            }
                                        }

                                        // The mode field list is snapshotted here because Fields
                                        // is cleared and replaced by each coefficient table's
                                        // columns inside the loop.
                                        List<string> cModeFields = new List<string>(Fields);
                                        // One pass per project. With references, every found
                                        // project yields a Modes query and, unless bHeaderOnly is
                                        // set, four coefficient queries.
                                        foreach (var v in cVirtualProjects)
                                        {
                                            if (bReferencedProjectsUsed == true)
                                            {
                                                // For project key P this gives " from P.Modes,
                                                // main.Modes where main.Modes._Id = P.Modes._Id".
                                                // Only modes that also exist in the main schema are
                                                // returned.
                                                szQueryText = string.Format(" from {0}.{1}, main.{2} where main.{3}._Id  = {4}.{5}._Id", v.Key, this.ModesTableName, this.ModesTableName, this.ModesTableName, v.Key, this.ModesTableName);
                                                // The project key serves both as schema argument and
                                                // inside the custom from-text, and the copied mode
                                                // field list is used.
                                                szQueryText2 = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), this.ModesTableName, cQueryKeys, cQueryValues, cModeFields, this.ModesTableName, v.Key, szQueryText);
                                                if (szQueryText2 != null)
                                                {
                                                    szQueryCommon = szQueryText2.ToString();
                                                    Queries.Add(szQueryCommon, (int)mpeTableTypes.Modes);
                                                }
                                                else
                                                {
                                                    return Queries;
                                                }
                                            }

                                            // With bHeaderOnly set, only Modes queries are
                                            // produced, and no coefficient field lists are
                                            // fetched.
                                            if (bHeaderOnly == false)
                                            {
                                                // The keys are copied unchanged into a separate list
                                                // for the coefficient queries, so cQueryKeys itself
                                                // is never handed to them.
                                                List<string> cQueryKeysEls = new List<string>();
                                                foreach (string szQueryKey in cQueryKeys)
                                                {
                                                    // Formatting with "{0}" yields the key text
                                                    // unchanged, so each entry equals the matching entry
                                                    // of cQueryKeys.
                                                    cQueryKeysEls.Add(string.Format("{0}", szQueryKey));
                                                }

                                                // Prepare the return of the origin participations
                                                Fields.Clear();
                                                szLocalTableName = this.OriginParticipationsTableName;
                                                // Fields now holds the OriginParticipations columns.
                                                // The mode snapshot in cModeFields is unaffected.
                                                Fields = _Database.GetTableFieldNames(szLocalTableName); // Origin Participations Table
                                                if (bReferencedProjectsUsed == true)
                                                {
                                                    // A coefficient row is joined to its mode through
                                                    // _ModeId, and the mode is joined to main by _Id.
                                                    // With references, coefficients are returned only
                                                    // for modes present in main.
                                                    szQueryText = string.Format(" from {0}.{1}, {2}.{3}, main.{4} where {5}.{6}._ModeId = {7}.{8}._Id and {9}.{10}._Id = main.{11}._Id", v.Key, this.OriginParticipationsTableName, v.Key, this.ModesTableName, this.ModesTableName, v.Key, this.OriginParticipationsTableName, v.Key, this.ModesTableName, v.Key, this.ModesTableName, this.ModesTableName);
                                                }
                                                else
                                                {
                                                    // Without references the join stays inside one
                                                    // schema: " from P.OriginParticipations, P.Modes
                                                    // where P.OriginParticipations._ModeId =
                                                    // P.Modes._Id".
                                                    szQueryText = string.Format(" from {0}.{1}, {2}.{3} where {4}.{5}._ModeId = {6}.{7}._Id", v.Key, this.OriginParticipationsTableName, v.Key, this.ModesTableName, v.Key, this.OriginParticipationsTableName, v.Key, this.ModesTableName);
                                                }
                                                // For coefficient queries, the Modes table goes in
                                                // the second argument and the coefficient table in
                                                // the sixth. The key/value filter can therefore
                                                // apply to mode columns while the selected fields
                                                // come from the coefficient table.
                                                szQueryText2 = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), this.ModesTableName, cQueryKeysEls, cQueryValues, Fields, szLocalTableName, v.Key, szQueryText);
                                                if (szQueryText2 != null)
                                                {
                                                    szQueryElements = szQueryText2.ToString();
                                                    // The tag tells result handling which converter fits
                                                    // the rows: GetSqLiteModeCoeff for coefficient tags,
                                                    // GetSqLiteMode for the Modes tag.
                                                    Queries.Add(szQueryElements, (int)mpeTableTypes.OriginParticipations);
                                                }
                                                else
                                                {
                                                    return Queries;
                                                }


                                                // Prepare the return of the participations
                                                Fields.Clear();
                                                szLocalTableName = this.ParticipationsTableName;
                                                // Replaces the OriginParticipations field list with
                                                // the Participations columns. The
                                                // OriginParticipations query is already stored as
                                                // text.
                                                Fields = _Database.GetTableFieldNames(szLocalTableName); // Participations Table
                                                if (bReferencedProjectsUsed == true)
                                                {
                                                    // For project P this gives " from P.Participations,
                                                    // P.Modes, main.Modes where P.Participations._ModeId
                                                    // = P.Modes._Id and P.Modes._Id = main.Modes._Id".
                                                    szQueryText = string.Format(" from {0}.{1}, {2}.{3}, main.{4} where {5}.{6}._ModeId = {7}.{8}._Id and {9}.{10}._Id = main.{11}._Id", v.Key, this.ParticipationsTableName, v.Key, this.ModesTableName, this.ModesTableName, v.Key, this.ParticipationsTableName, v.Key, this.ModesTableName, v.Key, this.ModesTableName, this.ModesTableName);
                                                }
                                                else
                                                {
                                                    // The single-schema variant keeps every table
                                                    // reference in schema P.
                                                    szQueryText = string.Format(" from {0}.{1}, {2}.{3} where {4}.{5}._ModeId = {6}.{7}._Id", v.Key, this.ParticipationsTableName, v.Key, this.ModesTableName, v.Key, this.ParticipationsTableName, v.Key, this.ModesTableName);
                                                }
                                                szQueryText2 = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), this.ModesTableName, cQueryKeysEls, cQueryValues, Fields, szLocalTableName, v.Key, szQueryText);
                                                if (szQueryText2 != null)
                                                {
                                                    szQueryElements = szQueryText2.ToString();
                                                    // Appended after the OriginParticipations query of
                                                    // the same project, so the order within each project
                                                    // stays fixed.
                                                    Queries.Add(szQueryElements, (int)mpeTableTypes.Participations);
                                                }
                                                else
                                                {
                                                    return Queries;
                                                }


                                                // Prepare the return of the modal scaling origin
                                                Fields.Clear();
                                                szLocalTableName = this.OriginShapesTableName;
                                                // Despite the trailing remark, the columns fetched
                                                // here belong to the OriginShapes table.
                                                Fields = _Database.GetTableFieldNames(szLocalTableName); // Modal Scalings Table
                                                if (bReferencedProjectsUsed == true)
                                                {
                                                    // Has the same three-table shape as the
                                                    // participation joins, with OriginShapes as the
                                                    // coefficient table.
                                                    szQueryText = string.Format(" from {0}.{1}, {2}.{3}, main.{4} where {5}.{6}._ModeId = {7}.{8}._Id and {9}.{10}._Id = main.{11}._Id", v.Key, this.OriginShapesTableName, v.Key, this.ModesTableName, this.ModesTableName, v.Key, this.OriginShapesTableName, v.Key, this.ModesTableName, v.Key, this.ModesTableName, this.ModesTableName);
                                                }
                                                else
                                                {
                                                    szQueryText = string.Format(" from {0}.{1}, {2}.{3} where {4}.{5}._ModeId = {6}.{7}._Id", v.Key, this.OriginShapesTableName, v.Key, this.ModesTableName, v.Key, this.OriginShapesTableName, v.Key, this.ModesTableName);
                                                }
                                                szQueryText2 = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), this.ModesTableName, cQueryKeysEls, cQueryValues, Fields, szLocalTableName, v.Key, szQueryText);
                                                if (szQueryText2 != null)
                                                {
                                                    szQueryElements = szQueryText2.ToString();
                                                    // A null build result at this point returns the
                                                    // queries collected so far, including the
                                                    // participation queries of this project.
                                                    Queries.Add(szQueryElements, (int)mpeTableTypes.OriginShapes);
                                                }
                                                else
                                                {
                                                    return Queries;
                                                }

                                                // Prepare the return of the modal scaling
                                                Fields.Clear();
                                                szLocalTableName = this.ShapesTableName;
                                                // Fetches the Shapes columns. This is the last
                                                // coefficient table per project.
                                                Fields = _Database.GetTableFieldNames(szLocalTableName); // Modal Scalings Table
                                                if (bReferencedProjectsUsed == true)
                                                {
                                                    szQueryText = string.Format(" from {0}.{1}, {2}.{3}, main.{4} where {5}.{6}._ModeId = {7}.{8}._Id and {9}.{10}._Id = main.{11}._Id", v.Key, this.ShapesTableName, v.Key, this.ModesTableName, this.ModesTableName, v.Key, this.ShapesTableName, v.Key, this.ModesTableName, v.Key, this.ModesTableName, this.ModesTableName);
                                                }
                                                else
                                                {
                                                    szQueryText = string.Format(" from {0}.{1}, {2}.{3} where {4}.{5}._ModeId = {6}.{7}._Id", v.Key, this.ShapesTableName, v.Key, this.ModesTableName, v.Key, this.ShapesTableName, v.Key, this.ModesTableName);
                                                }
                                                szQueryText2 = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), this.ModesTableName, cQueryKeysEls, cQueryValues, Fields, szLocalTableName, v.Key, szQueryText);
                                                if (szQueryText2 != null)
                                                {
                                                    szQueryElements = szQueryText2.ToString();
                                                    // After this add, a project contributes five queries
                                                    // in the order Modes, OriginParticipations,
                                                    // Participations, OriginShapes, Shapes, or one Modes
                                                    // query when bHeaderOnly is set.
                                                    Queries.Add(szQueryElements, (int)mpeTableTypes.Shapes);
                                                }
                                                else
                                                {
                                                    return Queries;
                                                }
                                            }
                                        }

                                        // HeaderOnly is recorded only when every query was built
                                        // and at least one field was found.
                                        Queries.HeaderOnly = bHeaderOnly;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The caller receives the queries even when the build stopped part-way, and HeaderOnly
            // then keeps its default.
            return Queries;
        }
        
        /// <summary>
        /// Returns SqLite Query Results for all Tables
        /// </summary>
        /// <returns>Queries object including the Request input and Response results</returns>
        public CNetSqLiteQueryResults GetSqLiteResults(CNetSqLiteQueries cQueries)
        {
            // Created before any check, so the caller always gets a results object, empty when
            // nothing ran.
            CNetSqLiteQueryResults Results = new CNetSqLiteQueryResults();

            // (Local) Database - Project file used while references
            SQLiteConnection LocalSession = (_Database != null) ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    // Queries run on the references connection when one is in use, which matches
                    // the schemas named in the texts from BuildSqlQueries.
                    LocalSession = _Database.References.Session;
                }

                if (LocalSession != null)
                {
                    if (cQueries != null)
                    {
                        // An empty query set returns the empty results without touching the
                        // references.
                        if (cQueries.Count > 0)
                        {
                            // Results was just constructed, so this check always passes.
                            if (Results != null)
                            {
                                // Get all projects data within current project - reference used
                                cQueries.VirtualProjects = _Database.References.GetVirtualProjectsInfo(null);
                                // Both maps are stored on the passed-in queries object, so the
                                // caller's queries are changed by this call. The project map is
                                // requested with null instead of a name list.
                                cQueries.VirtualWorkspaces = _Database.References.GetVirtualWorkspacesInfo();

                                // Execute Queries and returns the Results
                                Stopwatch stopWatch = new Stopwatch();
                                stopWatch.Start();

                                // Rows are read as CManagedSqLiteMode; the results object is
                                // filled in place.
                                if (CNetSqLiteWrapper.GetSqLiteQueryResults<CManagedSqLiteMode>(LocalSession, cQueries, Results) == true)
                                {
                                    // The stopwatch is stopped only on success, and its elapsed
                                    // time is not read here.
                                    stopWatch.Stop();
                                }
                            }
                        }
                    }
                }
            }


            // The return value alone does not show whether execution reported success or simply
            // found no rows.
            return Results;
        }

        /// <summary>
        /// Returns an empty string when there is no database or session, so callers never get null.
        /// </summary>
        public string DatabaseFilename
        {
            get
            {
                // Each check returns an empty string, so a caller can test for "" instead of
                // catching a null reference.
                if (_Database == null) return "";
                if (_Database.Session == null) return "";
                // FileName comes from the SQLiteConnection, so the main session's file is returned
                // even when queries use the references connection.
                return _Database.Session.FileName;
            }
        }


        /// <summary>
        /// Returns Mode for a single Query Result
        /// </summary>
        public CManagedSqLiteMode GetSqLiteMode(CNetSqLiteQueryResult cQueryResult)
        {
            // Stays null when there is no database or connection. cQueryResult itself is not
            // checked, so a null result throws at the first Contains call.
            CManagedSqLiteMode ManagedSqLiteMode = null;

            // (Local) Database - Project file used while references
            SQLiteConnection LocalSession = (_Database != null) ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    LocalSession = _Database.References.Session;
                }

                if (LocalSession != null)
                {
                    //Query SqLite Data
                    ManagedSqLiteMode = new CManagedSqLiteMode();
                    // The object was just constructed, so this check always passes.
                    if (ManagedSqLiteMode != null)
                    {
                        // Contains returns the column index, or -1 when the row has no such field.
                        // Each property is set only for fields present, and the others keep their
                        // Clear defaults.
                        int nIndex = -1;

                        nIndex = cQueryResult.Contains("VersionNumber");
                        // A direct (int) cast unboxes, so it throws unless the stored value is
                        // boxed exactly as an int. The float columns go through Convert.ToSingle,
                        // which also accepts a double read from a REAL column.
                        if (nIndex != -1) ManagedSqLiteMode.VersionNumber = (int)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Id");
                        // A (string) cast accepts a null reference but throws for any other
                        // non-string value held in the field.
                        if (nIndex != -1) ManagedSqLiteMode.Id = (string)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("WorkspaceId");
                        if (nIndex != -1) ManagedSqLiteMode.WorkspaceId = (string)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Name");
                        if (nIndex != -1) ManagedSqLiteMode.Name = (string)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Description");
                        if (nIndex != -1) ManagedSqLiteMode.Description = (string)cQueryResult.FieldValues(nIndex);

                        nIndex = cQueryResult.Contains("Frequency");
                        // Convert.ToSingle narrows a stored double to float, so these values may
                        // lose precision compared with the column value.
                        if (nIndex != -1) ManagedSqLiteMode.Frequency = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                        nIndex = cQueryResult.Contains("Damping");
                        if (nIndex != -1) ManagedSqLiteMode.Damping = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                        nIndex = cQueryResult.Contains("Type");
                        // Type and Method use the same direct int cast as VersionNumber, so a
                        // value boxed as long throws here.
                        if (nIndex != -1) ManagedSqLiteMode.Type = (int)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Method");
                        if (nIndex != -1) ManagedSqLiteMode.Method = (int)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("ModalPhaseCollinearity");
                        if (nIndex != -1) ManagedSqLiteMode.ModalPhaseCollinearity = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                        nIndex = cQueryResult.Contains("MeanPhaseDeviation");
                        if (nIndex != -1) ManagedSqLiteMode.MeanPhaseDeviation = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                        nIndex = cQueryResult.Contains("ModeOvercomplexityValue");
                        if (nIndex != -1) ManagedSqLiteMode.ModeOvercomplexityValue = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                        nIndex = cQueryResult.Contains("Mif");
                        if (nIndex != -1) ManagedSqLiteMode.Mif = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                        nIndex = cQueryResult.Contains("ModalAreal");
                        if (nIndex != -1) ManagedSqLiteMode.ModalAreal = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                        nIndex = cQueryResult.Contains("ModalAimag");
                        if (nIndex != -1) ManagedSqLiteMode.ModalAimag = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));

                        nIndex = cQueryResult.Contains("SoftwareRevision");
                        if (nIndex != -1) ManagedSqLiteMode.SoftwareRevision = (string)cQueryResult.FieldValues(nIndex);

                        nIndex = cQueryResult.Contains("MeasTime");
                        if (nIndex != -1)
                        {
                            // MeasTime is copied as text and never parsed, so whatever format the
                            // row holds is kept as is.
                            string time = (string)cQueryResult.FieldValues(nIndex);
                            ManagedSqLiteMode.MeasTime = time;
                        }
                        nIndex = cQueryResult.Contains("OriginWorkspace");
                        if (nIndex != -1) ManagedSqLiteMode.OriginWorkspace = (string)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("SetNumber");
                        // SetNumber is unboxed directly to int, like the other integer fields.
                        if (nIndex != -1) ManagedSqLiteMode.SetNumber = (int)cQueryResult.FieldValues(nIndex);
                    }
                }
            }

            // The returned mode has only the fields found in the row overwritten. Flags, NameId
            // and GroupName are never read and keep their Clear values.
            return ManagedSqLiteMode;
        }

        /// <summary>
        /// Returns ModeCoeff for a single Query Result
        /// </summary>
        public CManagedSqLiteModeCoeff GetSqLiteModeCoeff(CNetSqLiteQueryResult cQueryResult)
        {
            // Null when there is no usable connection. The connection is only a guard; no SQL runs
            // here.
            CManagedSqLiteModeCoeff ManagedSqLiteModeCoeff = null;

            // (Local) Database - Project file used while references
            SQLiteConnection LocalSession = (_Database != null) ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    LocalSession = _Database.References.Session;
                }

                if (LocalSession != null)
                {
                    //Query SqLite Data
                    ManagedSqLiteModeCoeff = new CManagedSqLiteModeCoeff();
                    // The object was just constructed, so this check always passes.
                    if (ManagedSqLiteModeCoeff != null)
                    {
                        int nIndex = -1;

                        nIndex = cQueryResult.Contains("VersionNumber");
                        // The direct int cast throws unless the version is stored boxed as int,
                        // just as in GetSqLiteMode.
                        if (nIndex != -1) ManagedSqLiteModeCoeff.VersionNumber = (int)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Id");
                        if (nIndex != -1) ManagedSqLiteModeCoeff.Id = (string)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("ModeId");
                        // ModeId links the coefficient back to its mode's Id and can be matched
                        // against the Id of a mode read from the Modes query.
                        if (nIndex != -1) ManagedSqLiteModeCoeff.ModeId = (string)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Component");
                        if (nIndex != -1) ManagedSqLiteModeCoeff.Component = (string)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Node");
                        if (nIndex != -1) ManagedSqLiteModeCoeff.Node = (string)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Direction");
                        // A missing Direction field leaves 1500 from Clear. A present one must be
                        // boxed as int or the cast throws.
                        if (nIndex != -1) ManagedSqLiteModeCoeff.Direction = (int)cQueryResult.FieldValues(nIndex);
                        nIndex = cQueryResult.Contains("Real");
                        // Real and Imag go through Convert.ToSingle, so a double from a REAL
                        // column is narrowed to float.
                        if (nIndex != -1) ManagedSqLiteModeCoeff.Real = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                        nIndex = cQueryResult.Contains("Imag");
                        if (nIndex != -1) ManagedSqLiteModeCoeff.Imag = (float)(Convert.ToSingle(cQueryResult.FieldValues(nIndex)));
                    }
                }
            }

            // Like GetSqLiteMode, this returns null only when the database or connection is
            // missing.
            return ManagedSqLiteModeCoeff;
        }

    }
}
