/*
 * Persists a geometry hierarchy in SQLite: geometries, their components, and each component's
 * nodes, lines and triangles, one table each. CreateTables builds the Geometries table and then
 * the four child tables from the reflected properties of the nested record classes. It adds keys,
 * NOT NULL rules and cascading foreign keys by rewriting the generated column text. The Add
 * methods insert one record each, and DeleteSqLiteGeometry queues a geometry and its children for
 * one transaction. BuildSqlQueries, GetSqLiteResults and the Get methods build searches, run them
 * and turn result rows back into records; all of them go through the Database property, which must
 * be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace pelsaVio
{
    /// <summary>
    /// AutoDual builds a COM class interface from the public members, so COM clients see the table,
    /// insert and query methods. Members marked ComVisible(false), such as DeleteSqLiteGeometry,
    /// BuildSqlQueries and the forbidden-property lists, stay visible to .NET only. The fixed Guid
    /// gives the class a stable COM identity.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("913FFEA7-1B0B-49c7-8452-67D228BCFE40")]
    [ComVisible(true)]
    public class CNetSqLiteGeometries
    {
        #region Members

        /// <summary>
        /// The only per-instance state. The schema, insert and delete methods use its Session,
        /// while the query and read methods switch to References.Session when
        /// ReferencesDatabaseUsed is true.
        /// </summary>
        CNetSqLiteDatabase _Database;
        /// <summary>
        /// Table names go both into CREATE TABLE text and into the schema-qualified join text of
        /// BuildSqlQueries. A rename here changes the schema and every generated query together,
        /// while database files already created keep their old table names.
        /// </summary>
        const string _strGeometryDatabaseName = "Geometries";
        /// <summary>
        /// Components is the parent table named in the foreign keys of Nodes, Lines and Triangles,
        /// which is why CreateTables must create it before them.
        /// </summary>
        const string _strComponentDatabaseName = "Components";
        /// <summary>
        /// Nodes, Lines and Triangles each reference both Geometries and Components by _Id.
        /// </summary>
        const string _strNodeDatabaseName = "Nodes";
        const string _strLineDatabaseName = "Lines";
        const string _strTriangleDatabaseName = "Triangles";
        /// <summary>
        /// Names that other code must not treat as stored properties of a geometry. The list is
        /// static and mutable, so a change made through the accessor affects every user.
        /// </summary>
        [ComVisible(false)]
        static List<string> _ForbiddenGeometryProperties =
            new List<string>() { "Database", "DatabaseActivity", "DatabaseId", "Modified", "Components", "Parent", "Properties", "Prefix", "UniqueId" };
        /// <summary>
        /// Components also exclude their child collections: Nodes, Triangles and Lines.
        /// </summary>
        [ComVisible(false)]
        static List<string> _ForbiddenComponentProperties =
            new List<string>() { "Database", "DatabaseActivity", "DatabaseId", "Modified", "Parent", "Properties", "Prefix", "UniqueId", "Nodes", "Triangles", "Lines" };
        /// <summary>
        /// Nodes, lines and triangles share the same eight names. Unlike the component list, they
        /// hold no child-collection names, because these records have no collection properties.
        /// </summary>
        [ComVisible(false)]
        static List<string> _ForbiddenNodeProperties =
            new List<string>() { "Database", "DatabaseActivity", "DatabaseId", "Modified", "Parent", "Properties", "Prefix", "UniqueId" };
        /// <summary>
        /// Same eight names as the node list, but a separate instance, so changing one list leaves
        /// the others as they are.
        /// </summary>
        [ComVisible(false)]
        static List<string> _ForbiddenLineProperties =
            new List<string>() { "Database", "DatabaseActivity", "DatabaseId", "Modified", "Parent", "Properties", "Prefix", "UniqueId" };
        [ComVisible(false)]
        static List<string> _ForbiddenTriangleProperties =
            new List<string>() { "Database", "DatabaseActivity", "DatabaseId", "Modified", "Parent", "Properties", "Prefix", "UniqueId" };
        #endregion
        #region Constructions
        /// <summary>
        /// Leaves the Database property null, so no table or query call does anything useful until
        /// it is set.
        /// </summary>
        public CNetSqLiteGeometries()
        { }
        /// <summary>
        /// Always succeeds. The tables are created separately by CreateTables.
        /// </summary>
        public bool Inititalize()
        {
            return true;
        }
        #endregion
        #region Public accessoirs
        /// <summary>
        /// Every operation checks this for null and fails quietly, returning false, null or empty
        /// results, when it is unset.
        /// </summary>
        public CNetSqLiteDatabase Database
        {
            get { return _Database; }
            // Assigning a new database affects the next call. The class keeps nothing else from
            // the previous database, such as field lists or commands.
            set { _Database = value; }
        }
        #endregion
        #region Tables Management
        /// <summary>
        /// Version stamps written into _VersionNumber. _VERSION picks the one given to new
        /// geometries.
        /// </summary>
        private static readonly int _VERSION1 = 20140113;
        /// <summary>
        /// Static field initialisers run in textual order, so _VERSION, declared after this line,
        /// reads 20191106 and not the default 0. Moving _VERSION above _VERSION2 would change that.
        /// </summary>
        private static readonly int _VERSION2 = 20191106;
        private static readonly int _VERSION = _VERSION2;
        /// <summary>
        /// Only this record carries LINQ to SQL mapping attributes. The other records map columns
        /// by reflection on their property names.
        /// </summary>
        [Table(Name = "Geometries")]
        public class CManagedSqLiteGeometry
        {
            #region Members
            /// <summary>
            /// Backing fields of the five mapped properties plus Flags and NameId. Clear gives each
            /// a value, so none of the strings is null on a new record.
            /// </summary>
            int _lVersionNumber;
            string _szId;
            string _szProjectId;
            string _szName;
            int _CoordinateType;
            long _Flags;
            long _NameId;
            #endregion

            #region Constructions
            /// <summary>
            /// Calling Clear here makes a new record and a cleared one identical, so the defaults
            /// are defined in one place.
            /// </summary>
            public CManagedSqLiteGeometry()
            {
                Clear();
            }
            #endregion

            #region Columns management
            /// <summary>
            /// The LINQ to SQL Column names carry the leading underscore of the table columns, e.g.
            /// VersionNumber maps to _VersionNumber. This is the same spelling CreateTables builds
            /// from the property names.
            /// </summary>
            [Column(Name = "_VersionNumber")]
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set
                {
                    _lVersionNumber = value;
                }
            }
            /// <summary>
            /// The static Version properties let callers compare a record's VersionNumber with the
            /// stamps without reaching the private outer fields. A record stamped 20140113 equals
            /// Version1, and a new geometry equals both Version and Version2.
            /// </summary>
            public static int Version1
            {
                get { return _VERSION1; }
            }
            public static int Version2
            { get { return _VERSION2; } }
            public static int Version
            { get { return _VERSION; } }
            /// <summary>
            /// Primary key of Geometries, NOT NULL. Clear sets it to an empty string, so it has to
            /// be assigned before AddSqLiteGeometry, or two unassigned geometries collide on the
            /// key.
            /// </summary>
            [Column(Name = "_Id")]
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            /// <summary>
            /// Must match a Projects _Id row. Deleting or re-keying that project cascades to this
            /// geometry and, through the Components foreign key, further down the hierarchy.
            /// </summary>
            [Column(Name = "_ProjectId")]
            public string ProjectId
            {
                get { return _szProjectId; }
                set { _szProjectId = value; }
            }
            [Column(Name = "_Name")]
            public string Name
            {
                get { return _szName; }
                set { _szName = value; }
            }
            /// <summary>
            /// Persisted by AddSqLiteGeometry and read back by GetSqLiteGeometry with a direct int
            /// unboxing.
            /// </summary>
            [Column(Name = "_CoordinateType")]
            public int CoordinateType
            {
                get { return _CoordinateType; }
                set { _CoordinateType = value; }
            }
            /// <summary>
            /// Flags is neither written by AddSqLiteGeometry nor read by GetSqLiteGeometry, so
            /// within this class it only lives in memory.
            /// </summary>
            [Column(Name = "_Flags")]
            public long Flags
            {
                get { return _Flags; }
            set{ _Flags=value; }
            }
            /// <summary>
            /// The insert leaves the NameId column to its declared default, and GetSqLiteGeometry
            /// does not read it, so a record from GetSqLiteGeometry holds Clear's value here.
            /// </summary>
            [Column(Name = "_NameId")]
            public long NameId
            {
                get { return _NameId; }
                set { _NameId = value; }
            }
            #endregion

            #region Public methods
            /// <summary>
            /// Used by the constructor. Calling it on a record read from the database discards
            /// every value, including the version stamp, which goes back to _VERSION.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szProjectId = "";
                _szName = "";
                // Every record type starts with CoordinateType 1401.
                _CoordinateType = 1401;
                // New geometries get the current version (_VERSION2). The other record types still
                // start at their own _VERSION1.
                _lVersionNumber = _VERSION;
                // ProjectBrowserHelper.FlagsDefaultValue is shared by all five record types, so
                // they start with the same flags.
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
                _NameId = 3;// 3 is ""
            }
            #endregion
        }
        /// <summary>
        /// Properties map one to one onto columns named with a leading underscore, e.g. GeometryId
        /// becomes _GeometryId, as the Replace calls in the create methods expect.
        /// </summary>
        public class CManagedSqLiteComponent
        {
            #region Members
            /// <summary>
            /// A compile-time copy of the outer _VERSION1 value. The two are not linked, so
            /// changing one leaves the other as it is. The node, line and triangle records each
            /// hold another copy.
            /// </summary>
            const int _VERSION1 = 20140113;
            int _lVersionNumber;
            string _szId;
            /// <summary>
            /// Ties the component to its geometry row. The Components table declares the column NOT
            /// NULL with a cascading foreign key to Geometries._Id.
            /// </summary>
            string _szGeometryId;
            string _szName;
            bool _bVisibility;
            int _ColorIndex;
            bool _bHighlight;
            bool _bDrawSolid;
            bool _bShowLabel;
            /// <summary>
            /// Position and rotation are kept as float. Both the insert and the read path go
            /// through float, so the values keep single precision.
            /// </summary>
            float _fX;
            float _fY;
            float _fZ;
            float _fRotX;
            float _fRotY;
            float _fRotZ;
            int _CoordinateType;
            /// <summary>
            /// Flags is the only field that AddSqLiteComponent does not write and
            /// GetSqLiteComponent does not read.
            /// </summary>
            long _Flags;
            #endregion

            #region Constructions
            /// <summary>
            /// Same pattern as the geometry record: construction goes through Clear.
            /// </summary>
            public CManagedSqLiteComponent()
            {
                Clear();
            }
            #endregion

            #region Columns management
            /// <summary>
            /// Component properties have no Column attributes; each column name is the property
            /// name with an underscore prefixed. Renaming a property changes the column
            /// CreateTables generates, while the Add and Get methods keep using the old name as a
            /// string literal.
            /// </summary>
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set
                {
                    _lVersionNumber = value;
                }
            }
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            public string GeometryId
            {
                get { return _szGeometryId; }
                set { _szGeometryId = value; }
            }
            public string Name
            {
                get { return _szName; }
                set { _szName = value; }
            }
            public bool Visibility
            {
                get { return _bVisibility; }
                set { _bVisibility = value; }
            }
            public int ColorIndex
            {
                get { return _ColorIndex; }
                set { _ColorIndex = value; }
            }
            public bool Highlight
            {
                get { return _bHighlight; }
                set { _bHighlight = value; }
            }
            public bool DrawSolid
            {
                get { return _bDrawSolid; }
                set { _bDrawSolid = value; }
            }
            public bool ShowLabel
            {
                get { return _bShowLabel; }
                set { _bShowLabel = value; }
            }
            public float X
            {
                get { return _fX; }
                set { _fX = value; }
            }
            public float Y
            {
                get { return _fY; }
                set { _fY = value; }
            }
            public float Z
            {
                get { return _fZ; }
                set { _fZ = value; }
            }
            public float RotX
            {
                get { return _fRotX; }
                set { _fRotX = value; }
            }
            public float RotY
            {
                get { return _fRotY; }
                set { _fRotY = value; }
            }
            public float RotZ
            {
                get { return _fRotZ; }
                set { _fRotZ = value; }
            }
            public int CoordinateType
            {
                get { return _CoordinateType; }
                set { _CoordinateType = value; }
            }
            public long Flags
            {
                get { return _Flags; }
                set { _Flags = value; }
            }
            #endregion

            #region Public methods
            /// <summary>
            /// A component read from a result that lacks some columns keeps these values, so the
            /// missing flags report false, the missing numbers zero and the missing strings empty.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szGeometryId = "";
                _szName = "";
                _bVisibility = false;
                _ColorIndex = 0;
                _bHighlight = false;
                _bDrawSolid = false;
                _bShowLabel = false;
                _fX = 0;
                _fY = 0;
                _fZ = 0;
                _fRotX = 0;
                _fRotY = 0;
                _fRotZ = 0;
                _CoordinateType = 1401;
                _lVersionNumber = _VERSION1;
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }
            #endregion
        }
        /// <summary>
        /// One row of the Nodes table. Unlike a component, a node carries both parent ids, and
        /// AddSqLiteNode writes them as given without checking that the component belongs to that
        /// geometry.
        /// </summary>
        public class CManagedSqLiteNode
        {
            #region Members
            const int _VERSION1 = 20140113;
            int _lVersionNumber;
            string _szId;
            string _szGeometryId;
            string _szComponentId;
            string _szName;
            float _fX;
            float _fY;
            float _fZ;
            float _fRotX;
            float _fRotY;
            float _fRotZ;
            int _ColorIndex;
            bool _bHighlight;
            /// <summary>
            /// The slave flag and the two master ids are plain columns. The Nodes table has foreign
            /// keys only on the geometry and component ids, so the database neither checks the
            /// master ids nor changes them when another node is removed.
            /// </summary>
            bool _bSlavenode;
            string _szMasterNode1;
            string _szMasterNode2;
            long _Flags;
            #endregion

            #region Constructions
            public CManagedSqLiteNode()
            {
                Clear();
            }
            #endregion

            #region Columns management
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set
                {
                    _lVersionNumber = value;
                }
            }
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            public string GeometryId
            {
                get { return _szGeometryId; }
                set { _szGeometryId = value; }
            }
            public string ComponentId
            {
                get { return _szComponentId; }
                set { _szComponentId = value; }
            }
            public string Name
            {
                get { return _szName; }
                set { _szName = value; }
            }
            public float X
            {
                get { return _fX; }
                set { _fX = value; }
            }
            public float Y
            {
                get { return _fY; }
                set { _fY = value; }
            }
            public float Z
            {
                get { return _fZ; }
                set { _fZ = value; }
            }
            public float RotX
            {
                get { return _fRotX; }
                set { _fRotX = value; }
            }
            public float RotY
            {
                get { return _fRotY; }
                set { _fRotY = value; }
            }
            public float RotZ
            {
                get { return _fRotZ; }
                set { _fRotZ = value; }
            }
            public int ColorIndex
            {
                get { return _ColorIndex; }
                set { _ColorIndex = value; }
            }
            public bool Highlight
            {
                get { return _bHighlight; }
                set { _bHighlight = value; }
            }
            public bool Slavenode
            {
                get { return _bSlavenode; }
                set { _bSlavenode = value; }
            }
            public string MasterNode1
            {
                get { return _szMasterNode1; }
                set { _szMasterNode1 = value; }
            }
            public string MasterNode2
            {
                get { return _szMasterNode2; }
                set { _szMasterNode2 = value; }
            }
            public long Flags
            {
                get { return _Flags; }
                set { _Flags = value; }
            }
            #endregion

            #region Public methods
            /// <summary>
            /// Empty master ids and a false slave flag are what a node keeps when the read result
            /// lacks those columns.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szGeometryId = "";
                _szComponentId = "";
                _szName = "";
                _fX = 0;
                _fY = 0;
                _fZ = 0;
                _fRotX = 0;
                _fRotY = 0;
                _fRotZ = 0;
                _ColorIndex = 0;
                _bHighlight = false;
                _bSlavenode = false;
                _szMasterNode1 = "";
                _szMasterNode2 = "";
                _lVersionNumber = _VERSION1;
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }
            #endregion
        }
        /// <summary>
        /// One row of the Lines table, joining two node ids. Node1 and Node2 are plain text columns
        /// with no foreign key, so nothing in the schema requires them to name nodes of the same
        /// component.
        /// </summary>
        public class CManagedSqLiteLine
        {
            #region Members
            const int _VERSION1 = 20140113;
            int _lVersionNumber;
            string _szId;
            string _szGeometryId;
            string _szComponentId;
            string _szNode1;
            string _szNode2;
            bool _bVisibility;
            int _ColorIndex;
            long _Flags;
            #endregion

            #region Constructions
            public CManagedSqLiteLine()
            {
                Clear();
            }
            #endregion

            #region Columns management
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set
                {
                    _lVersionNumber = value;
                }
            }
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            public string GeometryId
            {
                get { return _szGeometryId; }
                set { _szGeometryId = value; }
            }
            public string ComponentId
            {
                get { return _szComponentId; }
                set { _szComponentId = value; }
            }
            public string Node1
            {
                get { return _szNode1; }
                set { _szNode1 = value; }
            }
            public string Node2
            {
                get { return _szNode2; }
                set { _szNode2 = value; }
            }
            public bool Visibility
            {
                get { return _bVisibility; }
                set { _bVisibility = value; }
            }
            public int ColorIndex
            {
                get { return _ColorIndex; }
                set { _ColorIndex = value; }
            }
            public long Flags
            {
                get { return _Flags; }
                set { _Flags = value; }
            }
            #endregion

            #region Public methods
            /// <summary>
            /// A line read from a result that lacks Visibility comes back hidden, because this sets
            /// it to false.
            /// </summary>
            public void Clear()
            {
                _szId = "";
                _szGeometryId = "";
                _szComponentId = "";
                _szNode1 = "";
                _szNode2 = "";
                _bVisibility = false;
                _ColorIndex = 0;
                _lVersionNumber = _VERSION1;
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }
            #endregion
        }
        /// <summary>
        /// Same layout as a line with a third node id. The three node ids are likewise unchecked by
        /// the schema.
        /// </summary>
        public class CManagedSqLiteTriangle
        {
            #region Members
            const int _VERSION1 = 20140113;
            int _lVersionNumber;
            string _szId;
            string _szGeometryId;
            string _szComponentId;
            string _szNode1;
            string _szNode2;
            string _szNode3;
            bool _bVisibility;
            int _ColorIndex;
            long _Flags;
            #endregion

            #region Constructions
            public CManagedSqLiteTriangle()
            {
                Clear();
            }
            #endregion

            #region Columns management
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set
                {
                    _lVersionNumber = value;
                }
            }
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            public string GeometryId
            {
                get { return _szGeometryId; }
                set { _szGeometryId = value; }
            }
            public string ComponentId
            {
                get { return _szComponentId; }
                set { _szComponentId = value; }
            }
            public string Node1
            {
                get { return _szNode1; }
                set { _szNode1 = value; }
            }
            public string Node2
            {
                get { return _szNode2; }
                set { _szNode2 = value; }
            }
            public string Node3
            {
                get { return _szNode3; }
                set { _szNode3 = value; }
            }
            public bool Visibility
            {
                get { return _bVisibility; }
                set { _bVisibility = value; }
            }
            public int ColorIndex
            {
                get { return _ColorIndex; }
                set { _ColorIndex = value; }
            }
            public long Flags
            {
                get { return _Flags; }
                set { _Flags = value; }
            }
            #endregion

            #region Public methods
            public void Clear()
            {
                _szId = "";
                _szGeometryId = "";
                _szComponentId = "";
                _szNode1 = "";
                _szNode2 = "";
                _szNode3 = "";
                _bVisibility = false;
                _ColorIndex = 0;
                _lVersionNumber = _VERSION1;
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }
            #endregion
        }

        /// <summary>
        /// Builds the Components table from the reflected properties of CManagedSqLiteComponent and
        /// returns true once the CREATE TABLE has run. It does not test whether the table exists;
        /// SQLite refuses CREATE TABLE for an existing name, and System.Data.SQLite raises that as
        /// an exception. It is called from CreateTables right after Geometries is created. A
        /// missing session, reflection result or column list returns false.
        /// </summary>
        private bool CreateComponentTables()
        {
            bool bRet = false;
            string szFieldType = string.Empty;
            SQLiteCommand swCommand = null;
            string szCommand = string.Empty;
            CNetReflection<CManagedSqLiteComponent> SqLiteComponentAttributes = null;
            string szFields = string.Empty;
            if (_Database != null && _Database.Session != null)
            {
                // GetObjectSetters supplies parallel PropertyNames and PropertyTypes lists.
                // GetFields turns these into the column-definition text that the Replace calls
                // below rewrite.
                var Setters = _Database.GetObjectSetters(typeof(CManagedSqLiteComponent));
                SqLiteComponentAttributes = Setters;
                if (SqLiteComponentAttributes != null)
                {
                    szCommand = "CREATE TABLE " + _strComponentDatabaseName + " (";
                    szFields = CNetSqLiteWrapper.GetFields(SqLiteComponentAttributes.PropertyNames, SqLiteComponentAttributes.PropertyTypes, _strComponentDatabaseName);
                    if (!string.IsNullOrEmpty(szFields))
                    {
                        // "_Id TEXT" does not occur inside "_GeometryId TEXT", because the
                        // character before "Id" there is "y" and not "_". Only the component's own
                        // key becomes the primary key.
                        szFields = szFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                        // The cascades declared here act only when SQLite foreign-key enforcement
                        // is switched on for the session. The constraints are part of the schema
                        // either way.
                        szFields = szFields.Replace("_GeometryId TEXT", "_GeometryId TEXT NOT NULL");
                        // Deleting or re-keying a geometry cascades to its components through this
                        // foreign key.
                        szFields += string.Format(", FOREIGN KEY (_GeometryId) REFERENCES {0}(_Id) ON DELETE CASCADE ON UPDATE CASCADE", _strGeometryDatabaseName);
                        // The closing parenthesis is appended here after the foreign key. The
                        // node, line and triangle methods put it at the end of their format string
                        // instead.
                        szCommand += (szFields + ")");
                        swCommand = new SQLiteCommand(szCommand, _Database.Session);
                        // If ExecuteNonQuery throws, nothing here catches it. The exception
                        // reaches the caller, and the && chain in CreateTables stops there.
                        if (swCommand != null)
                        {
                            swCommand.ExecuteNonQuery();
                            swCommand.Dispose();
                            swCommand = null;
                            bRet = true;
                        }
                    }
                }
            }
            // On the success path the command was already disposed and cleared above. This check
            // only acts when a command exists that was not run.
            if (swCommand != null)
            {
                swCommand.Dispose();
                swCommand = null;
            }
            return bRet;
        }
        /// <summary>
        /// Creates the Nodes table the same way. Both parent columns become NOT NULL and each gets
        /// a cascading foreign key, so Geometries and Components must be created first, which
        /// CreateTables does.
        /// </summary>
        private bool CreateNodeTables()
        {
            bool bRet = false;
            string szFieldType = string.Empty;
            SQLiteCommand swCommand = null;
            string szCommand = string.Empty;
            string szFieldName = string.Empty;
            string szFields = string.Empty;
            StringBuilder stCommand = null;
            CNetReflection<CManagedSqLiteNode> SqLiteNodeAttributes = null;
            if (_Database != null && _Database.Session != null)
            {
                var Setters = _Database.GetObjectSetters(typeof(CManagedSqLiteNode));
                SqLiteNodeAttributes = Setters;
                if (SqLiteNodeAttributes != null)
                {
                    stCommand = new StringBuilder();
                    if (stCommand != null)
                    {
                        stCommand.Append("CREATE TABLE " + _strNodeDatabaseName + " (");
                        szFields = CNetSqLiteWrapper.GetFields(SqLiteNodeAttributes.PropertyNames, SqLiteNodeAttributes.PropertyTypes, _strNodeDatabaseName);
                        if (!string.IsNullOrEmpty(szFields))
                        {
                            szFields = szFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                            // NOT NULL on both parent ids means an insert that passes null for
                            // either is rejected. The empty strings Clear puts there pass this
                            // check but not an enforced foreign key.
                            szFields = szFields.Replace("_ComponentId TEXT", "_ComponentId TEXT NOT NULL");
                            szFields = szFields.Replace("_GeometryId TEXT", "_GeometryId TEXT NOT NULL");
                            stCommand.Append(szFields);
                            // Nodes hang from both a geometry and a component, so removing either
                            // parent cascades down to the node.
                            stCommand.Append(string.Format(", FOREIGN KEY (_GeometryId) REFERENCES {0}(_Id) ON DELETE CASCADE ON UPDATE CASCADE, FOREIGN KEY (_ComponentId) REFERENCES {1}(_Id) ON DELETE CASCADE ON UPDATE CASCADE)", _strGeometryDatabaseName, _strComponentDatabaseName));
                            szCommand = stCommand.ToString();
                            swCommand = new SQLiteCommand(szCommand, _Database.Session);
                            if (swCommand != null)
                            {
                                swCommand.ExecuteNonQuery();
                                swCommand.Dispose();
                                swCommand = null;
                                bRet = true;
                            }
                        }
                    }
                }
            }
            if (swCommand != null)
            {
                swCommand.Dispose();
                swCommand = null;
            }
            return bRet;
        }
        /// <summary>
        /// Creates the Lines table with the same two NOT NULL parent columns and cascading foreign
        /// keys as Nodes. The node ids of a line get no constraint.
        /// </summary>
        private bool CreateLineTables()
        {
            bool bRet = false;
            string szFieldType = string.Empty;
            SQLiteCommand swCommand = null;
            string szCommand = string.Empty;
            string szFieldName = string.Empty;
            string szFields = string.Empty;
            StringBuilder stCommand = null;
            CNetReflection<CManagedSqLiteLine> SqLiteLineAttributes = null;
            if (_Database != null && _Database.Session != null)
            {
                var Setters = _Database.GetObjectSetters(typeof(CManagedSqLiteLine));
                SqLiteLineAttributes = Setters;
                if (SqLiteLineAttributes != null)
                {
                    stCommand = new StringBuilder();
                    if (stCommand != null)
                    {
                        stCommand.Append("CREATE TABLE " + _strLineDatabaseName + " (");
                        szFields = CNetSqLiteWrapper.GetFields(SqLiteLineAttributes.PropertyNames, SqLiteLineAttributes.PropertyTypes, _strLineDatabaseName);
                        if (!string.IsNullOrEmpty(szFields))
                        {
                            szFields = szFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                            szFields = szFields.Replace("_ComponentId TEXT", "_ComponentId TEXT NOT NULL");
                            szFields = szFields.Replace("_GeometryId TEXT", "_GeometryId TEXT NOT NULL");
                            szFields = szFields.Replace("_NameId INT64", "_NameId INT64 NOT NULL DEFAULT " + 3.ToString());
                            stCommand.Append(szFields);
                            stCommand.Append(string.Format(", FOREIGN KEY (_GeometryId) REFERENCES {0}(_Id) ON DELETE CASCADE ON UPDATE CASCADE, FOREIGN KEY (_ComponentId) REFERENCES {1}(_Id) ON DELETE CASCADE ON UPDATE CASCADE)", _strGeometryDatabaseName, _strComponentDatabaseName));
                            szCommand = stCommand.ToString();
                            swCommand = new SQLiteCommand(szCommand, _Database.Session);
                            if (swCommand != null)
                            {
                                swCommand.ExecuteNonQuery();
                                swCommand.Dispose();
                                swCommand = null;
                                bRet = true;
                            }
                        }
                    }
                }
            }
            if (swCommand != null)
            {
                swCommand.Dispose();
                swCommand = null;
            }
            return bRet;
        }
        /// <summary>
        /// Creates the Triangles table exactly as Lines, with three unconstrained node-id columns
        /// instead of two.
        /// </summary>
        private bool CreateTriangleTables()
        {
            bool bRet = false;
            string szFieldType = string.Empty;
            SQLiteCommand swCommand = null;
            string szCommand = string.Empty;
            string szFieldName = string.Empty;
            string szFields = string.Empty;
            StringBuilder stCommand = null;
            CNetReflection<CManagedSqLiteTriangle> SqLiteTriangleAttributes = null;
            if (_Database != null && _Database.Session != null)
            {
                var Setters = _Database.GetObjectSetters(typeof(CManagedSqLiteTriangle));
                SqLiteTriangleAttributes = Setters;
                if (SqLiteTriangleAttributes != null)
                {
                    stCommand = new StringBuilder();
                    if (stCommand != null)
                    {
                        stCommand.Append("CREATE TABLE " + _strTriangleDatabaseName + " (");
                        szFields = CNetSqLiteWrapper.GetFields(SqLiteTriangleAttributes.PropertyNames, SqLiteTriangleAttributes.PropertyTypes, _strTriangleDatabaseName);
                        if (!string.IsNullOrEmpty(szFields))
                        {
                            szFields = szFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                            szFields = szFields.Replace("_ComponentId TEXT", "_ComponentId TEXT NOT NULL");
                            szFields = szFields.Replace("_GeometryId TEXT", "_GeometryId TEXT NOT NULL");
                            stCommand.Append(szFields);
                            stCommand.Append(string.Format(", FOREIGN KEY (_GeometryId) REFERENCES {0}(_Id) ON DELETE CASCADE ON UPDATE CASCADE, FOREIGN KEY (_ComponentId) REFERENCES {1}(_Id) ON DELETE CASCADE ON UPDATE CASCADE)", _strGeometryDatabaseName, _strComponentDatabaseName));
                            szCommand = stCommand.ToString();
                            swCommand = new SQLiteCommand(szCommand, _Database.Session);
                            if (swCommand != null)
                            {
                                swCommand.ExecuteNonQuery();
                                swCommand.Dispose();
                                swCommand = null;
                                bRet = true;
                            }
                        }
                    }
                }
            }
            if (swCommand != null)
            {
                swCommand.Dispose();
                swCommand = null;
            }
            return bRet;
        }

        /// <summary>
        /// Read-only views of the table-name constants. BuildSqlQueries uses them when it writes
        /// the schema-qualified join text.
        /// </summary>
        public string GeometriesTableName
        { get { return _strGeometryDatabaseName; } }

        public string ComponentsTableName
        { get { return _strComponentDatabaseName; } }
        public string NodesTableName
        { get { return _strNodeDatabaseName; } }
        public string LinesTableName
        { get { return _strLineDatabaseName; } }
        public string TrianglesTableName
        { get { return _strTriangleDatabaseName; } }
        #endregion

        #region Overrides
        /// <summary>
        /// ComVisible(false) keeps these List&lt;string&gt; properties out of the AutoDual COM
        /// interface. .NET callers get the shared static lists themselves, not copies.
        /// </summary>
        [ComVisible(false)]
        public static List<string> ForbiddenGeometryProperties
        {
            get { return _ForbiddenGeometryProperties; }
        }
        [ComVisible(false)]
        public static List<string> ForbiddenComponentProperties
        {
            get { return _ForbiddenComponentProperties; }
        }
        [ComVisible(false)]
        public static List<string> ForbiddenNodeProperties
        {
            get { return _ForbiddenNodeProperties; }
        }
        [ComVisible(false)]
        public static List<string> ForbiddenLineProperties
        {
            get { return _ForbiddenLineProperties; }
        }
        [ComVisible(false)]
        public static List<string> ForbiddenTriangleProperties
        {
            get { return _ForbiddenTriangleProperties; }
        }

        /// <summary>
        /// Builds the whole geometry schema. Returns true when Geometries already exists, or when
        /// it and all four child tables are created in this call. A missing session, reflection
        /// result or empty column list returns false.
        /// </summary>
        public bool CreateTables()
        {
            bool bRet = false;
            string szFieldType = string.Empty;
            SQLiteCommand swCommand = null;
            string szCommand = string.Empty;
            CNetReflection<CManagedSqLiteGeometry> SqLiteGeometryAttributes = null;
            string szFields = string.Empty;
            if (_Database != null && _Database.Session != null)
            {
                // Only Geometries is checked. Its presence alone returns true without creating or
                // inspecting Components, Nodes, Lines or Triangles.
                if (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strGeometryDatabaseName))
                {
                    bRet = true;
                }
                else
                {
                    // The columns of the geometry table come from the reflected properties of the
                    // geometry record, the same way as for the child tables.
                    var Setters = _Database.GetObjectSetters(typeof(CManagedSqLiteGeometry));
                    SqLiteGeometryAttributes = Setters;
                    if (SqLiteGeometryAttributes != null)
                    {
                        szCommand = "CREATE TABLE "+_strGeometryDatabaseName+" (";
                        szFields = CNetSqLiteWrapper.GetFields(SqLiteGeometryAttributes.PropertyNames, SqLiteGeometryAttributes.PropertyTypes, _strGeometryDatabaseName);
                        if (!string.IsNullOrEmpty(szFields))
                        {
                            // The column list comes from reflection, so the key and NOT NULL rules
                            // are added by rewriting the text. If a property is renamed, the
                            // matching Replace silently stops applying.
                            szFields = szFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                            szFields = szFields.Replace("_ProjectId TEXT", "_ProjectId TEXT NOT NULL");
                            // A row inserted without _NameId gets 3, the same value Clear puts on
                            // a new record.
                            szFields = szFields.Replace("_NameId INT64", "_NameId INT64 NOT NULL DEFAULT " + 3.ToString());
                            szCommand += szFields;
                            // Geometries rows depend on a Projects table, so that table must
                            // already exist in this database for the foreign key to hold.
                            szCommand += ", FOREIGN KEY (_ProjectId) REFERENCES Projects(_Id) on delete cascade on update cascade)";
                            // An exception from ExecuteNonQuery leaves this method before any
                            // child table is attempted.
                            swCommand = new SQLiteCommand(szCommand, _Database.Session);
                            swCommand.ExecuteNonQuery();
                            swCommand.Dispose();
                            swCommand = null;
                            // Order matters: Components must exist before Nodes, Lines and
                            // Triangles, because their foreign keys name it. The && chain stops at
                            // the first failure, and the Geometries table created above is left in
                            // place.
                            if (CreateComponentTables()
                                && CreateNodeTables()
                                && CreateLineTables()
                                && CreateTriangleTables())
                            {
                                bRet = true;
                            }
                        }
                    }
                }
            }
            if (swCommand != null)
            {
                swCommand.Dispose();
                swCommand = null;
            }
            return bRet;
        }
        #endregion
        #region Public sqLite methods
        /// <summary>
        /// Add sqlite Transaction for deleting the geometries having the following ids : 
        /// </summary>
        [ComVisible(false)]
        public bool DeleteSqLiteGeometry(List<string> cGeometryIds)
        {
            bool bRet = false;
            List<string> cRequests = new List<string>();
            string szRequest = string.Empty;
            // A null or empty id list, or a missing session, returns false without building or
            // running anything.
            if (_Database != null
                && _Database.Session != null
                && cGeometryIds != null
                && cGeometryIds.Count > 0)
            {
                // For each id the geometry delete is queued first, then components, nodes, lines
                // and triangles. With ids A and B, the list holds A's five deletes followed by
                // B's.
                for (int i = 0; i < cGeometryIds.Count; ++i)
                {
                    // The field is named without its column underscore, as in the Add methods. The
                    // child tables are matched on GeometryId instead.
                    string szFieldName = "Id";
                    string szGeometryId = cGeometryIds[i];

                    // All deletes are only collected here and run later as one list, so a build
                    // failure for any id leaves the database untouched and returns false.
                    if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strGeometryDatabaseName, szFieldName, szGeometryId, ref szRequest))
                    {
                        goto the_end;
                    }
                    // szRequest is passed by ref and overwritten by each build, so every request
                    // is stored in the list straight after it is built.
                    cRequests.Add(szRequest);
                    // Child rows are also deleted explicitly, by GeometryId, even though the
                    // foreign keys cascade. Each id adds five statements, so two ids queue ten.
                    if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strComponentDatabaseName, "GeometryId", szGeometryId, ref szRequest))
                    {
                        goto the_end;
                    }
                    cRequests.Add(szRequest);
                    // Deleting by GeometryId in the node, line and triangle tables also removes
                    // those rows when foreign-key enforcement is off on the session, where no
                    // cascade would run.
                    if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strNodeDatabaseName, "GeometryId", szGeometryId, ref szRequest))
                    {
                        goto the_end;
                    }
                    cRequests.Add(szRequest);
                    if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strLineDatabaseName, "GeometryId", szGeometryId, ref szRequest))
                    {
                        goto the_end;
                    }
                    cRequests.Add(szRequest);
                    if (!CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strTriangleDatabaseName, "GeometryId", szGeometryId, ref szRequest))
                    {
                        goto the_end;
                    }
                    cRequests.Add(szRequest);
                }
                // Runs only when every request was built. Its result is the method's result.
                bRet = CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, cRequests);
            }
        the_end:
            return bRet;
        }
        /// <summary>
        /// Geometry is passed by ref but never reassigned. Returns false for an empty table name or
        /// a missing session.
        /// </summary>
        public bool AddSqLiteGeometry(ref CManagedSqLiteGeometry Geometry, string strTable)
        {
            bool bRet = false;
            // Names and values are parallel lists: index i of one belongs to index i of the other,
            // which is how AddSqLite receives them.
            List<string> szFieldNames = new List<string>();
            List<Object> szFieldValues = new List<Object>();
            // strTable is passed through unchecked, so the caller chooses the table. The five
            // field names below must exist as columns there.
            if (!string.IsNullOrEmpty(strTable)
                && _Database != null
                && _Database.Session != null)
            {
                // Only these five fields are written. Flags and NameId are left to the column
                // defaults, so _NameId becomes 3.
                szFieldNames.Add("VersionNumber");
                // Geometry is read without a null check, so passing null throws
                // NullReferenceException once the guard above passes.
                szFieldValues.Add(Geometry.VersionNumber);
                szFieldNames.Add("Id");
                szFieldValues.Add(Geometry.Id);
                szFieldNames.Add("ProjectId");
                // ProjectId is NOT NULL with a foreign key to Projects._Id. An empty string
                // satisfies NOT NULL but not an enforced foreign key.
                szFieldValues.Add(Geometry.ProjectId);
                szFieldNames.Add("Name");
                szFieldValues.Add(Geometry.Name);
                szFieldNames.Add("CoordinateType");
                szFieldValues.Add(Geometry.CoordinateType);
                // The last two arguments go to AddSqLite unchanged, as the "Name" field and false.
                bRet = CNetSqLiteWrapper.AddSqLite(_Database.Session, strTable, szFieldNames, szFieldValues,"Name",false);
            }
            return bRet;
        }
        /// <summary>
        /// Inserts one component row through one parameterised command. Sixteen of the seventeen
        /// properties are written, and Flags is left to the column. Returns true only after
        /// ExecuteNonQuery returns. An empty table name or missing session returns false, and a
        /// database error from ExecuteNonQuery throws.
        /// </summary>
        public bool AddSqLiteComponent(ref CManagedSqLiteComponent Component, string strTable)
        {
            bool bRet = false;
            SQLiteCommand cCommand = null;
            List<string> szFieldNames = new List<string>();
            List<Object> szFieldValues = new List<Object>();
            if (!string.IsNullOrEmpty(strTable)
                && _Database != null
                && _Database.Session != null)
            {
                // The command is created before the lists because BuildInsertRequest adds its
                // parameters to cCommand.Parameters. The SQL text must then run on this same
                // command for those parameters to apply.
                cCommand = new SQLiteCommand(_Database.Session);
                if (cCommand != null)
                {
                    szFieldNames.Add("VersionNumber");
                    szFieldValues.Add(Component.VersionNumber);
                    szFieldNames.Add("Id");
                    szFieldValues.Add(Component.Id);
                    szFieldNames.Add("GeometryId");
                    // GeometryId is NOT NULL, so the database refuses only a null value here. The
                    // default empty string is passed on.
                    szFieldValues.Add(Component.GeometryId);
                    szFieldNames.Add("Name");
                    szFieldValues.Add(Component.Name);
                    szFieldNames.Add("Visibility");
                    // Booleans are stored as the text "1" or "0", and the Get methods read them
                    // back with GetAsBool.
                    szFieldValues.Add(Component.Visibility ? "1" : "0");
                    szFieldNames.Add("ColorIndex");
                    szFieldValues.Add(Component.ColorIndex);
                    szFieldNames.Add("Highlight");
                    szFieldValues.Add(Component.Highlight ? "1" : "0");
                    szFieldNames.Add("DrawSolid");
                    szFieldValues.Add(Component.DrawSolid ? "1" : "0");
                    szFieldNames.Add("ShowLabel");
                    szFieldValues.Add(Component.ShowLabel ? "1" : "0");
                    szFieldNames.Add("X");
                    // The coordinates are boxed as float and handed to BuildInsertRequest as they
                    // are.
                    szFieldValues.Add(Component.X);
                    szFieldNames.Add("Y");
                    szFieldValues.Add(Component.Y);
                    szFieldNames.Add("Z");
                    szFieldValues.Add(Component.Z);
                    szFieldNames.Add("RotX");
                    szFieldValues.Add(Component.RotX);
                    szFieldNames.Add("RotY");
                    szFieldValues.Add(Component.RotY);
                    szFieldNames.Add("RotZ");
                    szFieldValues.Add(Component.RotZ);
                    szFieldNames.Add("CoordinateType");
                    szFieldValues.Add(Component.CoordinateType);
                    // The values are bound as parameters on cCommand. A null result means nothing
                    // is executed and the method returns false.
                    var szCommand = CNetSqLiteWrapper.BuildInsertRequest(strTable, szFieldNames, szFieldValues, cCommand.Parameters);
                    if (szCommand != null)
                    {
                        var cString = szCommand.ToString();
                        cCommand.CommandText = cString;
                        // If ExecuteNonQuery throws, the exception leaves the method before either
                        // Dispose call runs.
                        cCommand.ExecuteNonQuery();
                        cCommand.Dispose();
                        cCommand = null;
                        bRet = true;
                    }
                }
            }
            // Disposes the command on every path where it was not already disposed after
            // execution.
            if (cCommand != null)
            {
                cCommand.Dispose();
                cCommand = null;
            }
            return bRet;
        }
        /// <summary>
        /// Inserts one node row the same way as AddSqLiteComponent, writing sixteen fields:
        /// version, id, both parent ids, name, position, rotation, colour, highlight, the slave
        /// flag and both master ids. Flags is not written.
        /// </summary>
        public bool AddSqLiteNode(ref CManagedSqLiteNode Node, string strTable)
        {
            bool bRet = false;
            SQLiteCommand cCommand = null;
            List<string> szFieldNames = new List<string>();
            List<Object> szFieldValues = new List<Object>();
            if (!string.IsNullOrEmpty(strTable)
                && _Database != null
                && _Database.Session != null)
            {
                cCommand = new SQLiteCommand(_Database.Session);
                if (cCommand != null)
                {
                    szFieldNames.Add("VersionNumber");
                    szFieldValues.Add(Node.VersionNumber);
                    szFieldNames.Add("Id");
                    szFieldValues.Add(Node.Id);
                    szFieldNames.Add("GeometryId");
                    // Both GeometryId and ComponentId are NOT NULL. Nothing here checks that the
                    // component belongs to the given geometry.
                    szFieldValues.Add(Node.GeometryId);
                    szFieldNames.Add("ComponentId");
                    szFieldValues.Add(Node.ComponentId);
                    szFieldNames.Add("Name");
                    szFieldValues.Add(Node.Name);
                    szFieldNames.Add("X");
                    szFieldValues.Add(Node.X);
                    szFieldNames.Add("Y");
                    szFieldValues.Add(Node.Y);
                    szFieldNames.Add("Z");
                    szFieldValues.Add(Node.Z);
                    szFieldNames.Add("RotX");
                    szFieldValues.Add(Node.RotX);
                    szFieldNames.Add("RotY");
                    szFieldValues.Add(Node.RotY);
                    szFieldNames.Add("RotZ");
                    szFieldValues.Add(Node.RotZ);
                    szFieldNames.Add("ColorIndex");
                    szFieldValues.Add(Node.ColorIndex);
                    szFieldNames.Add("Highlight");
                    szFieldValues.Add(Node.Highlight ? "1" : "0");
                    szFieldNames.Add("SlaveNode");
                    szFieldValues.Add(Node.Slavenode ? "1" : "0");
                    szFieldNames.Add("MasterNode1");
                    // The master ids are written as given, including empty strings, and the schema
                    // attaches no constraint to them.
                    szFieldValues.Add(Node.MasterNode1);
                    szFieldNames.Add("MasterNode2");
                    szFieldValues.Add(Node.MasterNode2);
                    var szCommand = CNetSqLiteWrapper.BuildInsertRequest(strTable, szFieldNames, szFieldValues, cCommand.Parameters);
                    if (szCommand != null)
                    {
                        var cString = szCommand.ToString();
                        cCommand.CommandText = cString;
                        cCommand.ExecuteNonQuery();
                        cCommand.Dispose();
                        cCommand = null;
                        bRet = true;
                    }
                }
            }
            if (cCommand != null)
            {
                cCommand.Dispose();
                cCommand = null;
            }
            return bRet;
        }
        /// <summary>
        /// Inserts one line row with eight fields: version, id, both parent ids, the two node ids,
        /// visibility and colour. Flags is left out. It uses the same command and disposal pattern
        /// as AddSqLiteComponent.
        /// </summary>
        public bool AddSqLiteLine(ref CManagedSqLiteLine Line, string strTable)
        {
            bool bRet = false;
            SQLiteCommand cCommand = null;
            List<string> szFieldNames = new List<string>();
            List<Object> szFieldValues = new List<Object>();
            if (!string.IsNullOrEmpty(strTable)
                && _Database != null
                && _Database.Session != null)
            {
                cCommand = new SQLiteCommand(_Database.Session);
                if (cCommand != null)
                {
                    szFieldNames.Add("VersionNumber");
                    szFieldValues.Add(Line.VersionNumber);
                    szFieldNames.Add("Id");
                    szFieldValues.Add(Line.Id);
                    szFieldNames.Add("GeometryId");
                    szFieldValues.Add(Line.GeometryId);
                    szFieldNames.Add("ComponentId");
                    szFieldValues.Add(Line.ComponentId);
                    szFieldNames.Add("Node1");
                    // Node ids are stored unchecked, so a line can name node ids that match no row
                    // in Nodes.
                    szFieldValues.Add(Line.Node1);
                    szFieldNames.Add("Node2");
                    szFieldValues.Add(Line.Node2);
                    szFieldNames.Add("Visibility");
                    szFieldValues.Add(Line.Visibility ? "1" : "0");
                    szFieldNames.Add("ColorIndex");
                    szFieldValues.Add(Line.ColorIndex);
                    var szCommand = CNetSqLiteWrapper.BuildInsertRequest(strTable, szFieldNames, szFieldValues, cCommand.Parameters);
                    if (szCommand != null)
                    {
                        var cString = szCommand.ToString();
                        cCommand.CommandText = cString;
                        cCommand.ExecuteNonQuery();
                        cCommand.Dispose();
                        cCommand = null;
                        bRet = true;
                    }
                }
            }
            if (cCommand != null)
            {
                cCommand.Dispose();
                cCommand = null;
            }
            return bRet;
        }
        /// <summary>
        /// Same as AddSqLiteLine with a third node id, nine fields in all.
        /// </summary>
        public bool AddSqLiteTriangle(ref CManagedSqLiteTriangle Triangle, string strTable)
        {
            bool bRet = false;
            SQLiteCommand cCommand = null;
            List<string> szFieldNames = new List<string>();
            List<Object> szFieldValues = new List<Object>();
            if (!string.IsNullOrEmpty(strTable)
                && _Database != null
                && _Database.Session != null)
            {
                cCommand = new SQLiteCommand(_Database.Session);
                if (cCommand != null)
                {
                    szFieldNames.Add("VersionNumber");
                    szFieldValues.Add(Triangle.VersionNumber);
                    szFieldNames.Add("Id");
                    szFieldValues.Add(Triangle.Id);
                    szFieldNames.Add("GeometryId");
                    szFieldValues.Add(Triangle.GeometryId);
                    szFieldNames.Add("ComponentId");
                    szFieldValues.Add(Triangle.ComponentId);
                    szFieldNames.Add("Node1");
                    szFieldValues.Add(Triangle.Node1);
                    szFieldNames.Add("Node2");
                    szFieldValues.Add(Triangle.Node2);
                    szFieldNames.Add("Node3");
                    szFieldValues.Add(Triangle.Node3);
                    szFieldNames.Add("Visibility");
                    szFieldValues.Add(Triangle.Visibility ? "1" : "0");
                    szFieldNames.Add("ColorIndex");
                    szFieldValues.Add(Triangle.ColorIndex);
                    var szCommand = CNetSqLiteWrapper.BuildInsertRequest(strTable, szFieldNames, szFieldValues, cCommand.Parameters);
                    if (szCommand != null)
                    {
                        var cString = szCommand.ToString();
                        cCommand.CommandText = cString;
                        cCommand.ExecuteNonQuery();
                        cCommand.Dispose();
                        cCommand = null;
                        bRet = true;
                    }
                }
            }
            if (cCommand != null)
            {
                cCommand.Dispose();
                cCommand = null;
            }
            return bRet;
        }

        /// <summary>
        /// Builds, without running them, the SELECT texts for a geometry search, each tagged by
        /// result type. Every query is filtered by the same key/value pairs applied to Geometries,
        /// and the child queries select whole rows of their own table. With references in use and
        /// project databases found, one set is made per attached database and joined to
        /// main.Geometries; otherwise one set runs against the default database. Null lists or
        /// unequal key and value counts return an empty CNetSqLiteQueries.
        /// </summary>
        [ComVisible(false)]
        public CNetSqLiteQueries BuildSqlQueries(List<string> cDatabaseNames, List<string> cFieldNames, List<string> cQueryKeys, List<string> cQueryValues, bool bHeaderOnly)
        {
            CNetSqLiteQueries Queries = new CNetSqLiteQueries();
            string szQueryValue = string.Empty;
            string szFixedRequest = string.Empty;
            string szTableName = string.Empty;
            List<string> szFieldNames = new List<string>();
            List<string> szSubQueryKeys = null;
            string szSubJoin = string.Empty;
            StringBuilder stRequest = null;
            bool bMultiDatabases = false;
            Dictionary<string, CNetSqLiteProjectInfo> cProjectIds = null;
            // Searches run on the references session when one is in use, so the attached project
            // databases can be reached by name.
            SQLiteConnection Connection = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                // The same switch appears in GetSqLiteResults and the Get methods, so queries are
                // built for the connection they later run on.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Connection = _Database.References.Session;
                }
                // Keys and values are paired by index. For example, keys {a, b} with values {1}
                // fail the count test, and nothing is built.
                if (Connection != null && cFieldNames != null && cQueryKeys != null && cQueryValues != null && cQueryKeys.Count == cQueryValues.Count)
                {
                    if (_Database.ReferencesDatabaseUsed)
                    {
                        // With references in use, each entry names an attached project database. A
                        // non-empty result switches to one set of queries per database.
                        cProjectIds = _Database.References.GetVirtualProjectsInfo(cDatabaseNames);
                        if (cProjectIds.Count > 0)
                        {
                            bMultiDatabases = true;
                        }
                    }
                    // An empty field list means every column of the Geometries table.
                    if (cFieldNames.Count > 0)
                    {
                        // The caller's names are copied one by one, so the Clear and reassignment
                        // of szFieldNames later in the loop leave cFieldNames untouched.
                        foreach (var cString in cFieldNames)
                        {
                            szFieldNames.Add(cString);
                        }
                    }
                    else
                    {
                        // If GetTableFieldNames returns an empty list for Geometries, the block
                        // below is skipped and the result holds no queries.
                        szFieldNames = _Database.GetTableFieldNames(_strGeometryDatabaseName);
                    }
                    if (szFieldNames.Count > 0)
                    {
                        if (!bMultiDatabases)
                        {
                            // Single-database path: one geometry query against the default
                            // database, then a one-entry map keyed by the connection's database
                            // name. This makes the loop below run exactly once.
                            stRequest = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), GeometriesTableName, cQueryKeys, cQueryValues, szFieldNames, GeometriesTableName, CNetSqLiteWrapper.DefaultDatabaseName(), null);
                            if (stRequest != null)
                            {
                                szQueryValue = stRequest.ToString();
                                Queries.Add(szQueryValue, ELSAVIO.Common.SQLiteQueryResult.eResultType.eGeometry);
                                // A new map is built here even when references were in use but
                                // returned no projects, replacing that empty result. Its key
                                // becomes the schema prefix in the child join text below.
                                cProjectIds = new Dictionary<string, CNetSqLiteProjectInfo>();
                                cProjectIds.Add(Connection.Database, new CNetSqLiteProjectInfo());
                            }
                            else goto the_end;
                        }
                        // For each project database the queries are added in this order: geometry,
                        // then component, node, line and triangle. Results are tagged by type, so
                        // the order only matters to readers that walk the list.
                        List<string> cGeometryFieldNames = new List<string>(szFieldNames);
                        foreach (var cItem in cProjectIds)
                        {
                            if (bMultiDatabases)
                            {
                                // The geometry rows of an attached database are matched to rows in
                                // main by _Id. For a key P this gives " from P.Geometries,
                                // main.Geometries where main.Geometries._Id = P.Geometries._Id".
                                szSubJoin = string.Format(" from {0}.{1}, main.{2} where main.{3}._Id  = {4}.{5}._Id", cItem.Key, GeometriesTableName, GeometriesTableName, GeometriesTableName, cItem.Key, GeometriesTableName);
                                // In this path the geometry query is built per database with the
                                // join text. In the single-database path it was built once before
                                // the loop with a null join.
                                stRequest = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), GeometriesTableName, cQueryKeys, cQueryValues, cGeometryFieldNames, GeometriesTableName, cItem.Key, szSubJoin);
                                if (stRequest != null)
                                {
                                    szSubJoin = stRequest.ToString();
                                    Queries.Add(szSubJoin, ELSAVIO.Common.SQLiteQueryResult.eResultType.eGeometry);
                                }
                                else goto the_end;
                            }
                            // With bHeaderOnly set, only geometry queries are produced and no
                            // child queries.
                            if (!bHeaderOnly)
                            {
                                // A fresh key list is made for each database pass and shared by
                                // its four child queries.
                                szSubQueryKeys = new List<string>();
                                // The keys are copied one by one, so later changes to
                                // szSubQueryKeys do not touch cQueryKeys.
                                foreach (var szQueryKey in cQueryKeys)
                                {
                                    szSubQueryKeys.Add(string.Format("{0}", szQueryKey));
                                }
                                // Both field lists made earlier are copies, so this Clear cannot
                                // empty cFieldNames or cGeometryFieldNames.
                                szFieldNames.Clear();
                                // Each child query selects all columns of its own table. The
                                // caller's field list applies only to geometries.
                                szFieldNames = _Database.GetTableFieldNames(_strComponentDatabaseName);
                                if (bMultiDatabases)
                                {
                                    // For key P this reads " from P.Components, P.Geometries,
                                    // main.Geometries where P.Components.<col> = P.Geometries._Id
                                    // and P.Geometries._Id = main.Geometries._Id", where <col> is
                                    // the component's geometry-id column name.
                                    szSubJoin = string.Format(" from {0}.{1}, {2}.{3}, main.{4} where {5}.{6}.{12} = {7}.{8}._Id and {9}.{10}._Id = main.{11}._Id", cItem.Key, ComponentsTableName, cItem.Key,
                                        GeometriesTableName, GeometriesTableName, cItem.Key,
                                       ComponentsTableName, cItem.Key, GeometriesTableName, cItem.Key, GeometriesTableName, GeometriesTableName,
                                       ELSAVIO.Common.Database.ComponentsColumns._GeometryId.ToString());
                                }
                                else
                                {
                                    // {8} is the component's geometry-id column name. For key P
                                    // this reads " from P.Components, P.Geometries where
                                    // P.Components.<col> = P.Geometries._Id".
                                    szSubJoin = string.Format(" from {0}.{1}, {2}.{3} where {4}.{5}.{8} = {6}.{7}._Id", cItem.Key, ComponentsTableName, cItem.Key, GeometriesTableName,
                                      cItem.Key, ComponentsTableName, cItem.Key, GeometriesTableName,
                                      ELSAVIO.Common.Database.ComponentsColumns._GeometryId.ToString());
                                }
                                // Geometries is given as the filter table and Components as the
                                // selected one. The search keys keep applying to the geometry row,
                                // while whole component rows come back.
                                stRequest = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), GeometriesTableName, szSubQueryKeys, cQueryValues, szFieldNames,
                                    ComponentsTableName, cItem.Key, szSubJoin);
                                if (stRequest != null)
                                {
                                    szQueryValue = stRequest.ToString();
                                    Queries.Add(szQueryValue, ELSAVIO.Common.SQLiteQueryResult.eResultType.eComponent);
                                }
                                else goto the_end;
                                szFieldNames.Clear();
                                szFieldNames = _Database.GetTableFieldNames(_strNodeDatabaseName);
                                if (bMultiDatabases)
                                {
                                    // Nodes reach their geometry through their component:
                                    // node._ComponentId = component._Id, and component geometry id
                                    // = geometry._Id. The multi-database form also joins
                                    // main.Geometries on _Id.
                                    szSubJoin = string.Format(" from {0}.{1}, {2}.{3}, {4}.{5}, main.{6} where {7}.{8}._ComponentId = {9}.{10}._Id and {11}.{12}.{15} = {13}.{14}._Id and {13}.{14}._Id = main.{6}._Id", cItem.Key, NodesTableName, cItem.Key,
                                        ComponentsTableName, cItem.Key, GeometriesTableName, GeometriesTableName, cItem.Key, NodesTableName, cItem.Key,
                                       ComponentsTableName, cItem.Key, ComponentsTableName, cItem.Key, GeometriesTableName, ELSAVIO.Common.Database.ComponentsColumns._GeometryId.ToString());
                                }
                                else
                                {
                                    // For key P this reads " from P.Nodes, P.Components ,
                                    // P.Geometries where P.Nodes._ComponentId = P.Components._Id
                                    // and P.Components.<col> = P.Geometries._Id". The node's own
                                    // geometry-id column is not used in the join.
                                    szSubJoin = string.Format(" from {0}.{1}, {2}.{3} , {4}.{5} where {6}.{7}._ComponentId = {8}.{9}._Id and {10}.{11}.{14} = {12}.{13}._Id", cItem.Key, NodesTableName, cItem.Key,
                                         ComponentsTableName, cItem.Key, GeometriesTableName, cItem.Key, NodesTableName, cItem.Key,
                                      ComponentsTableName, cItem.Key, ComponentsTableName, cItem.Key, GeometriesTableName, ELSAVIO.Common.Database.ComponentsColumns._GeometryId.ToString());
                                }
                                stRequest = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), GeometriesTableName, szSubQueryKeys, cQueryValues, szFieldNames, NodesTableName, cItem.Key, szSubJoin);
                                if (stRequest != null)
                                {
                                    szQueryValue = stRequest.ToString();
                                    Queries.Add(szQueryValue, ELSAVIO.Common.SQLiteQueryResult.eResultType.eNode);
                                }
                                else goto the_end;
                                szFieldNames.Clear();
                                szFieldNames = _Database.GetTableFieldNames(_strLineDatabaseName);
                                if (bMultiDatabases)
                                {
                                    // Lines use the same three-step join as nodes: line to
                                    // component by _ComponentId, component to geometry, and
                                    // geometry to main.Geometries by _Id.
                                    szSubJoin = string.Format(" from {0}.{1}, {2}.{3}, {4}.{5}, main.{6} where {7}.{8}._ComponentId = {9}.{10}._Id and {11}.{12}.{15} = {13}.{14}._Id and {13}.{14}._Id = main.{6}._Id", cItem.Key, LinesTableName, cItem.Key,
                                        ComponentsTableName, cItem.Key, GeometriesTableName, GeometriesTableName, cItem.Key, LinesTableName, cItem.Key,
                                       ComponentsTableName, cItem.Key, ComponentsTableName, cItem.Key, GeometriesTableName, ELSAVIO.Common.Database.ComponentsColumns._GeometryId.ToString());
                                }
                                else
                                {
                                    // Single-database form for lines: " from P.Lines,
                                    // P.Components, P.Geometries where P.Lines._ComponentId =
                                    // P.Components._Id and P.Components.<col> = P.Geometries._Id".
                                    szSubJoin = string.Format(" from {0}.{1}, {2}.{3}, {4}.{5} where {6}.{7}._ComponentId = {8}.{9}._Id and {10}.{11}.{14} = {12}.{13}._Id", cItem.Key, LinesTableName, cItem.Key,
                                         ComponentsTableName, cItem.Key, GeometriesTableName, cItem.Key, LinesTableName, cItem.Key,
                                      ComponentsTableName, cItem.Key, ComponentsTableName, cItem.Key, GeometriesTableName, ELSAVIO.Common.Database.ComponentsColumns._GeometryId.ToString());
                                }
                                stRequest = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), GeometriesTableName, szSubQueryKeys, cQueryValues, szFieldNames, LinesTableName, cItem.Key,
                                    szSubJoin);
                                if (stRequest != null)
                                {
                                    szQueryValue = stRequest.ToString();
                                    Queries.Add(szQueryValue, ELSAVIO.Common.SQLiteQueryResult.eResultType.eLine);
                                }
                                else goto the_end;
                                szFieldNames.Clear();
                                szFieldNames = _Database.GetTableFieldNames(_strTriangleDatabaseName);
                                if (bMultiDatabases)
                                {
                                    // Triangles join exactly like nodes and lines, with the
                                    // Triangles table as the selected one.
                                    szSubJoin = string.Format(" from {0}.{1}, {2}.{3}, {4}.{5}, main.{6} where {7}.{8}._ComponentId = {9}.{10}._Id and {11}.{12}.{15} = {13}.{14}._Id and {13}.{14}._Id = main.{6}._Id", cItem.Key, TrianglesTableName, cItem.Key,
                                        ComponentsTableName, cItem.Key, GeometriesTableName, GeometriesTableName, cItem.Key, TrianglesTableName, cItem.Key,
                                       ComponentsTableName, cItem.Key, ComponentsTableName, cItem.Key, GeometriesTableName, ELSAVIO.Common.Database.ComponentsColumns._GeometryId.ToString());
                                }
                                else
                                {
                                    szSubJoin = string.Format(" from {0}.{1}, {2}.{3}, {4}.{5} where {6}.{7}._ComponentId = {8}.{9}._Id and {10}.{11}.{14} = {12}.{13}._Id", cItem.Key, TrianglesTableName, cItem.Key,
                                         ComponentsTableName, cItem.Key, GeometriesTableName, cItem.Key, TrianglesTableName, cItem.Key,
                                      ComponentsTableName, cItem.Key, ComponentsTableName, cItem.Key, GeometriesTableName, ELSAVIO.Common.Database.ComponentsColumns._GeometryId.ToString());
                                }
                                stRequest = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), GeometriesTableName, szSubQueryKeys, cQueryValues, szFieldNames,
                                    TrianglesTableName, cItem.Key, szSubJoin);
                                if (stRequest != null)
                                {
                                    szQueryValue = stRequest.ToString();
                                    Queries.Add(szQueryValue, ELSAVIO.Common.SQLiteQueryResult.eResultType.eTriangle);
                                }
                                else goto the_end;
                            }//end if(!bHeaderOnly)
                        }//end foreach
                        Queries.HeaderOnly = bHeaderOnly;
                    }
                }
            }
        // If any query fails to build, the queries gathered so far are returned and HeaderOnly
        // keeps its default.
        the_end:
            return Queries;

        }
        /// <summary>
        /// Runs the queries from BuildSqlQueries and returns the filled CNetSqLiteQueryResults. The
        /// result is a new empty object when no database, connection or query is available. The
        /// references session is used when ReferencesDatabaseUsed is true, matching the connection
        /// the queries were built for.
        /// </summary>
        public CNetSqLiteQueryResults GetSqLiteResults(CNetSqLiteQueries cQueries)
        {
            CNetSqLiteQueryResults QueryResults = new CNetSqLiteQueryResults();
            SQLiteConnection Connection = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Connection = _Database.References.Session;
                }
                if (Connection != null && cQueries != null && cQueries.Count > 0 && QueryResults != null)
                {
                    // The virtual project and workspace info is loaded from References, so this
                    // needs _Database.References even when ReferencesDatabaseUsed is false.
                    cQueries.VirtualProjects = _Database.References.GetVirtualProjectsInfo();
                    cQueries.VirtualWorkspaces = _Database.References.GetVirtualWorkspacesInfo();
                    // The stopwatch starts after the virtual project and workspace info is loaded,
                    // so only the query run itself is timed.
                    Stopwatch stWatch = new Stopwatch();
                    stWatch.Start();
                    // The elapsed time is written to debug output only when the results were read
                    // successfully.
                    if (CNetSqLiteWrapper.GetSqLiteQueryResults<CManagedSqLiteGeometry>(Connection, cQueries, QueryResults))
                    {
                        stWatch.Stop();
                        System.Diagnostics.Debug.WriteLine("Query execution time database has been executed in ms: " + stWatch.Elapsed.TotalMilliseconds.ToString());
                    }
                }
            }
            return QueryResults;
        }
        /// <summary>
        /// Empty string when there is no database or session, otherwise the session's database
        /// name.
        /// </summary>
        public string DatabaseFilename
        {
            get
            {
                if (_Database == null)
                {
                    return "";
                }
                else if (_Database.Session == null)
                {
                    return "";
                }
                // FileName is the file path of the main session, even when queries run on the
                // references session.
                return _Database.Session.FileName;
            }
        }
        /// <summary>
        /// Returns null when no connection is available. Columns missing from the result keep the
        /// defaults set by Clear.
        /// </summary>
        public CManagedSqLiteGeometry GetSqLiteGeometry(CNetSqLiteQueryResult cQueryResult)
        {
            // Turns one result row into a geometry record, reading VersionNumber, Id, ProjectId,
            // Name and CoordinateType by name; Flags and NameId keep Clear's values. The
            // connection is only tested for null, never queried, and cQueryResult is used without
            // a null check.
            CManagedSqLiteGeometry cGeometry = null;
            SQLiteConnection Connection = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Connection = _Database.References.Session;
                }
                if (Connection != null)
                {
                    cGeometry = new CManagedSqLiteGeometry();
                    if (cGeometry != null)
                    {
                        // Contains gives the position of a field name, or -1 when it is absent.
                        // Each lookup uses the property name, the same name the Add methods use
                        // for the field.
                        int iIndex = -1;
                        // The (int) and (string) casts unbox directly, so the stored value must
                        // already be exactly that type. A long or a string here throws
                        // InvalidCastException.
                        iIndex = cQueryResult.Contains("VersionNumber");
                        if (iIndex != -1)
                        {
                            cGeometry.VersionNumber = (int)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Id");
                        if (iIndex != -1)
                        {
                            cGeometry.Id = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("ProjectId");
                        if (iIndex != -1)
                        {
                            cGeometry.ProjectId = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Name");
                        if (iIndex != -1)
                        {
                            cGeometry.Name = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("CoordinateType");
                        if (iIndex != -1)
                        {
                            cGeometry.CoordinateType = (int)cQueryResult.FieldValues(iIndex);
                        }
                    }
                }
            }
            return cGeometry;
        }
        /// <summary>
        /// Reads up to sixteen fields of one result row into a new component. A field absent from
        /// the result keeps Clear's value, so a row with only Id comes back hidden, at the origin
        /// and with colour index 0.
        /// </summary>
        public CManagedSqLiteComponent GetSqLiteComponent(CNetSqLiteQueryResult cQueryResult)
        {
            CManagedSqLiteComponent cComponent = null;
            SQLiteConnection Connection = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Connection = _Database.References.Session;
                }
                if (Connection != null)
                {
                    cComponent = new CManagedSqLiteComponent();
                    if (cComponent != null)
                    {
                        int iIndex = -1;
                        iIndex = cQueryResult.Contains("VersionNumber");
                        if (iIndex != -1)
                        {
                            cComponent.VersionNumber = (int)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Id");
                        if (iIndex != -1)
                        {
                            cComponent.Id = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("GeometryId");
                        if (iIndex != -1)
                        {
                            cComponent.GeometryId = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Name");
                        if (iIndex != -1)
                        {
                            cComponent.Name = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Visibility");
                        if (iIndex != -1)
                        {
                            // Booleans are written as the strings "1" and "0" by the Add methods,
                            // so they are read back through GetAsBool rather than cast.
                            cComponent.Visibility = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("ColorIndex");
                        if (iIndex != -1)
                        {
                            // ColorIndex is unboxed with (int), so it must arrive as an int. Only
                            // the float fields go through a conversion.
                            cComponent.ColorIndex = (int)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Highlight");
                        if (iIndex != -1)
                        {
                            cComponent.Highlight = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("DrawSolid");
                        if (iIndex != -1)
                            cComponent.DrawSolid = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iIndex));

                        iIndex = cQueryResult.Contains("ShowLabel");
                        if (iIndex != -1)
                        {
                            cComponent.ShowLabel = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("X");
                        if (iIndex != -1)
                        {
                            // Convert.ToSingle accepts any numeric type the reader returns, such
                            // as a double, unlike the direct casts used for int fields.
                            cComponent.X = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("Y");
                        if (iIndex != -1)
                        {
                            cComponent.Y = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("Z");
                        if (iIndex != -1)
                        {
                            cComponent.Z = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("RotX");
                        if (iIndex != -1)
                        {
                            cComponent.RotX = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("RotY");
                        if (iIndex != -1)
                        {
                            cComponent.RotY = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("RotZ");
                        if (iIndex != -1)
                        {
                            cComponent.RotZ = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("CoordinateType");
                        if (iIndex != -1)
                        {
                            cComponent.CoordinateType = (int)cQueryResult.FieldValues(iIndex);
                        }
                    }
                }
            }
            return cComponent;
        }
        /// <summary>
        /// Reads one result row into a new node the same way, covering the parent ids, name,
        /// position, rotation, colour, highlight, slave flag and master ids. Flags keeps Clear's
        /// value.
        /// </summary>
        public CManagedSqLiteNode GetSqLiteNode(CNetSqLiteQueryResult cQueryResult)
        {
            CManagedSqLiteNode cNode = null;
            SQLiteConnection Connection = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Connection = _Database.References.Session;
                }
                if (Connection != null)
                {
                    cNode = new CManagedSqLiteNode();
                    if (cNode != null)
                    {
                        int iIndex = -1;
                        iIndex = cQueryResult.Contains("VersionNumber");
                        if (iIndex != -1)
                        {
                            cNode.VersionNumber = (int)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Id");
                        if (iIndex != -1)
                        {
                            cNode.Id = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("GeometryId");
                        if (iIndex != -1)
                        {
                            cNode.GeometryId = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("ComponentId");
                        if (iIndex != -1)
                        {
                            cNode.ComponentId = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Name");
                        if (iIndex != -1)
                        {
                            cNode.Name = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("X");
                        if (iIndex != -1)
                        {
                            cNode.X = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("Y");
                        if (iIndex != -1)
                        {
                            cNode.Y = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("Z");
                        if (iIndex != -1)
                        {
                            cNode.Z = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("RotX");
                        if (iIndex != -1)
                        {
                            cNode.RotX = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("RotY");
                        if (iIndex != -1)
                        {
                            cNode.RotY = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("RotZ");
                        if (iIndex != -1)
                        {
                            cNode.RotZ = (float)Convert.ToSingle(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("ColorIndex");
                        if (iIndex != -1)
                        {
                            cNode.ColorIndex = (int)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Highlight");
                        if (iIndex != -1)
                        {
                            cNode.Highlight = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iIndex));
                        }
                        // Looked up as "Slavenode", while AddSqLiteNode writes the field name
                        // "SlaveNode".
                        iIndex = cQueryResult.Contains("Slavenode");
                        if (iIndex != -1)
                        {
                            cNode.Slavenode = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iIndex));
                        }
                        // The master ids are cast straight to string, and a missing column leaves
                        // them empty.
                        iIndex = cQueryResult.Contains("MasterNode1");
                        if (iIndex != -1)
                        {
                            cNode.MasterNode1 = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("MasterNode2");
                        if (iIndex != -1)
                        {
                            cNode.MasterNode2 = (string)cQueryResult.FieldValues(iIndex);
                        }
                    }
                }
            }
            return cNode;
        }

        /// <summary>
        /// Reads a result row into a line: version, id, parent ids, both node ids, visibility and
        /// colour index. Like the other readers, it returns null when there is no database or
        /// connection.
        /// </summary>
        public CManagedSqLiteLine GetSqLiteLine(CNetSqLiteQueryResult cQueryResult)
        {
            CManagedSqLiteLine cLine = null;
            SQLiteConnection Connection = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Connection = _Database.References.Session;
                }
                if (Connection != null)
                {
                    cLine = new CManagedSqLiteLine();
                    if (cLine != null)
                    {
                        int iIndex = -1;
                        iIndex = cQueryResult.Contains("VersionNumber");
                        if (iIndex != -1)
                        {
                            cLine.VersionNumber = (int)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Id");
                        if (iIndex != -1)
                        {
                            cLine.Id = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("GeometryId");
                        if (iIndex != -1)
                        {
                            cLine.GeometryId = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("ComponentId");
                        if (iIndex != -1)
                        {
                            cLine.ComponentId = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Node1");
                        if (iIndex != -1)
                        {
                            cLine.Node1 = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Node2");
                        if (iIndex != -1)
                        {
                            cLine.Node2 = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Visibility");
                        if (iIndex != -1)
                        {
                            cLine.Visibility = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("ColorIndex");
                        if (iIndex != -1)
                        {
                            cLine.ColorIndex = (int)cQueryResult.FieldValues(iIndex);
                        }
                    }
                }
            }
            return cLine;
        }
        /// <summary>
        /// Same as GetSqLiteLine with Node3 added. The node ids are returned as stored, with no
        /// check that they name existing nodes.
        /// </summary>
        public CManagedSqLiteTriangle GetSqLiteTriangle(CNetSqLiteQueryResult cQueryResult)
        {
            CManagedSqLiteTriangle cTriangle = null;
            SQLiteConnection Connection = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Connection = _Database.References.Session;
                }
                if (Connection != null)
                {
                    cTriangle = new CManagedSqLiteTriangle();
                    if (cTriangle != null)
                    {
                        int iIndex = -1;
                        iIndex = cQueryResult.Contains("VersionNumber");
                        if (iIndex != -1)
                        {
                            cTriangle.VersionNumber = (int)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Id");
                        if (iIndex != -1)
                        {
                            cTriangle.Id = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("GeometryId");
                        if (iIndex != -1)
                        {
                            cTriangle.GeometryId = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("ComponentId");
                        if (iIndex != -1)
                        {
                            cTriangle.ComponentId = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Node1");
                        if (iIndex != -1)
                        {
                            cTriangle.Node1 = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Node2");
                        if (iIndex != -1)
                        {
                            cTriangle.Node2 = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Node3");
                        if (iIndex != -1)
                        {
                            cTriangle.Node3 = (string)cQueryResult.FieldValues(iIndex);
                        }
                        iIndex = cQueryResult.Contains("Visibility");
                        if (iIndex != -1)
                        {
                            cTriangle.Visibility = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iIndex));
                        }
                        iIndex = cQueryResult.Contains("ColorIndex");
                        if (iIndex != -1)
                        {
                            cTriangle.ColorIndex = (int)cQueryResult.FieldValues(iIndex);
                        }
                    }
                }
            }
            return cTriangle;
        }

        #endregion


    }
}
