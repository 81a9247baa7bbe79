/*
 * Stores project records in a table named Projects inside the SQLite database reached through the
 * Database property, and reads them back. CreateTables builds the table from the properties of
 * CManagedSqLiteProject, and AddSqLiteProject and UpdateSqLiteProject turn a project into parallel
 * name and value lists that CNetSqLiteWrapper writes. Reading takes three steps: BuildSqlQueries
 * produces one SELECT per database to search, GetSqLiteResults runs them, and GetSqLiteProject
 * turns each returned row into a project object. When the database reports that the references
 * database is used, queries run on that session and across every project file attached to it;
 * otherwise they run on the main session. Database must be assigned first, since each data method
 * returns false, empty or null while it or its session is missing.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Text;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using System.Linq;

namespace pelsaVio
{

    /// <summary>
    /// Exposed to COM with an automatically generated dual interface; BuildSqlQueries is hidden
    /// from COM because it takes generic lists.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("664A369B-87EC-4e5a-B4F2-64E6A8148781")]
	[ComVisible(true)]
    public  class CNetSqLiteProjects
    {
        #region Private variables
        /// <summary>
        /// Gives access to the main session and to the references object; null until the Database
        /// property is set, and each data method checks it first.
        /// </summary>
        private CNetSqLiteDatabase _Database = null;
        /// <summary>
        /// Table name used in the generated CREATE TABLE statement and in every query; the Table
        /// attribute on CManagedSqLiteProject names the same table.
        /// </summary>
        private const string _strDatabaseName = "Projects";

        #endregion

        #region Public nested classes
        /// <summary>
        /// One row of the Projects table; each Column attribute gives the underscore-prefixed
        /// column name that a property maps to.
        /// </summary>
        [Table(Name = "Projects")]
        public class CManagedSqLiteProject
        {

            /// <summary>
            /// Successive record format numbers; only the last one, through _VERSION, is stamped
            /// onto new objects, and the others are only exposed through the static properties
            /// below.
            /// </summary>
            private static readonly int _VERSION1 = 20140114;
            private static readonly int _VERSION2 = 20150422;
            private static readonly int _VERSION3 = 20151119;
            private static readonly int _VERSION4 = 20170322;
            private static readonly int _VERSION5 = 20171101;
            private static readonly int _VERSION6 = 20171115;
            private static readonly int _VERSION7 = 20180514;
            private static readonly int _VERSION8 = 20180620;
            private static readonly int _VERSION9 = 20190917;
            /// <summary>
            /// Current format number; Clear writes it into VersionNumber, so a new object, or one
            /// filled from a row that lacks the field, carries this value.
            /// </summary>
            private static readonly int _VERSION = _VERSION9;

            public static int Version1 
            { 
                get { return _VERSION1; } 
            }
            
            public static int Version2 
            { 
                get { return _VERSION2; } 
            }
            
            public static int Version3 
            { 
                get { return _VERSION3; } 
            }
            public static int Version4
            {
                get { return _VERSION4; }
            }
            public static int Version5
            {
                get { return _VERSION5; }
            }

            public static int Version6
            {
                get { return _VERSION6; }
            }
            public static int Version7
            {
                get { return _VERSION7; }
            }
            public static int Version8
            {
                get { return _VERSION8; }
            }
            public static int Version9
            {
                get { return _VERSION9; }
            }
            
            public static int Version 
            { 
                get { return _VERSION; } 
            }

            public CManagedSqLiteProject()
            {
                // setup default constructor
                this.Clear();
                // Must follow Clear, which blanks Id; every new object therefore gets a fresh Id,
                // including one later filled from a query row that has no Id field.
                this.Id = DBHelper.CreateNewId();
            }

            private int _lVersionNumber;

            [Column(Name = "_VersionNumber")]
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }

            private string _szId;
            [Column(Name = "_Id")]
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }

            private string _szName;
            [Column(Name = "_Name")]
            public string Name
            {
                get { return _szName; }
                set { _szName = value; }
            }

            private string _szFullPathName;
            [Column(Name = "_FullPathName")]
            public string FullPathName
            {
                get { return _szFullPathName; }
                set { _szFullPathName = value; }
            }

            /// <summary>
            /// Read-only and always 0, so every insert and update writes 0 into the column that
            /// CreateTables declares as a foreign key to RootOfProjects.
            /// </summary>
            [Column(Name = "_RootOfProjectsId")]
            public long RootOfProjectsId
            {
                get { return 0; }
            }

            private long _Flags;

            /// <summary>
            /// Stored as a 64-bit integer; after Clear it holds
            /// ProjectBrowserHelper.FlagsDefaultValue.
            /// </summary>
            [Column(Name = "_Flags")]
            public long Flags
            {
                get { return (_Flags); }
                set { _Flags = value; }
            }

            /// <summary>
            /// Resets every field to its empty or default state, including Id, which becomes an
            /// empty string; the constructor relies on this before assigning a new Id.
            /// </summary>
            public void Clear()
            {
                _lVersionNumber = _VERSION;
                _szId = "";
                _szName = "";
                _szFullPathName = "";
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }

        }

        #endregion

        #region Public properties
        /// <summary>
        /// Static counterpart of TableName, usable without an instance; both return Projects.
        /// </summary>
        public static string NameOfTable
        {
            get
            {
                return _strDatabaseName;
            }
        }

        /// <summary>
        /// File name of the main session, or an empty string when no database or session is set;
        /// the references session is not consulted here.
        /// </summary>
        public string DatabaseFilename
        {
            get
            {
                if (_Database == null)
                {
                    return String.Empty;
                }
                if (_Database.Session == null)
                {
                    return String.Empty;
                }
                return _Database.Session.FileName;
            }
        }
        #endregion Public properties

        #region Public Methods
        /// <summary>
        /// Constructor Method
        /// </summary>
        public CNetSqLiteProjects()
        {

        }
        /// <summary>
        /// Initializes this class when it is created
        /// </summary>
        /// <returns>true if nothing happens</returns>
        public bool Inititalize()
        {
            
            // Performs no setup and always reports success.
            return true;
        }
        /// <summary>
        /// Must be set before any table or record method is called; this class only holds the
        /// reference and neither creates nor closes the database.
        /// </summary>
        public CNetSqLiteDatabase Database
        {
            get
            {
                return _Database;
            }
            set
            {
                _Database = value;
            }
        }

        public string TableName
        {
            get
            {
                return _strDatabaseName;
            }
        }

        /// <summary>
        /// Create Projects table
        /// </summary>
        /// <returns>true if success</returns>
        public bool CreateTables()
        {
            bool bSucceeded = false;
            string strTableName = string.Empty;
            SQLiteCommand dbCommand = null;
            string strSqliteCmd = String.Empty;
            string szFieldsToCreate = String.Empty;

            if (_Database != null)
            {
                if (_Database.Session != null)
                {
                    // An existing table counts as success and is left unchanged, even if its
                    // columns differ from the current properties.
                    if (CNetSqLiteWrapper.IsTableExists(_Database.Session,_strDatabaseName))
                    {
                        
                        bSucceeded = true;
                    }
                    else
                    {
                        CNetReflection<CManagedSqLiteProject> NetReflectionSqLiteProject;

                        // Reflection data over CManagedSqLiteProject supplies the property names
                        // and types from which the column list is generated.
                        NetReflectionSqLiteProject = _Database.GetObjectSetters(typeof(CManagedSqLiteProject));
                        
                        if (NetReflectionSqLiteProject != null)
                        {
                            
                            strTableName = _strDatabaseName;
                            strSqliteCmd = "CREATE TABLE " + strTableName + " (";
                            // The returned column text is expected to contain pairs such as _Id
                            // TEXT, which the Replace calls below rewrite; empty text ends the
                            // method with false.
                            szFieldsToCreate = CNetSqLiteWrapper.GetFields(NetReflectionSqLiteProject.PropertyNames, NetReflectionSqLiteProject.PropertyTypes, strTableName, false);
                            
                            if (!String.IsNullOrEmpty(szFieldsToCreate))
                            {
                                // _Id becomes the non-null primary key. Each pattern needs an
                                // underscore directly before the column name, so _RootOfProjectsId
                                // and _FullPathName are not matched by the _Id and _Name patterns;
                                // if the generated type text differs, the replacement silently
                                // does nothing.
                                szFieldsToCreate = szFieldsToCreate.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                                // _Name gets NOT NULL with ON CONFLICT FAIL plus a default, so an
                                // insert that supplies a null name fails instead of being stored.
                                szFieldsToCreate = szFieldsToCreate.Replace("_Name TEXT", "_Name TEXT NOT NULL ON CONFLICT FAIL DEFAULT None ");
                                // The INT64 type produced for the long property becomes INTEGER
                                // with a default of 0, matching the constant RootOfProjectsId
                                // value.
                                szFieldsToCreate = szFieldsToCreate.Replace("_RootOfProjectsId INT64", "_RootOfProjectsId INTEGER NOT NULL ON CONFLICT FAIL DEFAULT 0 ");
                                strSqliteCmd += szFieldsToCreate;
                                // Appends the foreign key clause and closes the column list;
                                // deleting or changing a RootOfProjects row cascades to its
                                // projects when SQLite enforces foreign keys.
                                strSqliteCmd += ", FOREIGN KEY (_RootOfProjectsId) REFERENCES RootOfProjects(_Id) on delete cascade on update cascade)";
                                dbCommand = new SQLiteCommand(strSqliteCmd, _Database.Session);
                                
                                if (dbCommand != null)
                                {
                                    // Exceptions from executing the statement are not caught here
                                    // and reach the caller.
                                    dbCommand.ExecuteNonQuery();
                                    dbCommand.Dispose();
                                    dbCommand = null;
                                    bSucceeded = true;
                                }
                            }
                        }
                    }
                }
            }
            if (dbCommand != null)
            {
                dbCommand.Dispose();
                dbCommand = null;
            }
            return bSucceeded;
        }

        [ComVisible(false)] // must be as SAFEARRAY and not translated to VARIANT
        public CNetSqLiteQueries BuildSqlQueries(
            List<string> cDatabaseNames,
            List<string> cFieldNames,
            List<string> cQueryKeys,
            List<string> cQueryValues
        )
        {
            CNetSqLiteQueries cQueries;
            string szQuery;
            string szFromDatabaseQuery = String.Empty;
            StringBuilder szSqlRequest;
            List<string> cFieldCollectedNames;
            bool bUsingReferences;
            SQLiteConnection session;
            Dictionary<string, CNetSqLiteProjectInfo> cVirtualProjects = null;


            cQueries = new CNetSqLiteQueries();
            // The main session is the default; it is replaced by the references session when the
            // database reports that references are used.
            session = _Database != null ? _Database.Session : null;
            szFromDatabaseQuery = String.Empty;

            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    session = _Database.References.Session;
                }
                if (session != null)
                {
                    // Null field, key or value lists, or key and value lists of different lengths,
                    // give back an empty query collection; keys and values must pair up one to
                    // one.
                    if ((cFieldNames != null) && (cQueryKeys != null) && (cQueryValues != null))
                    {
                        if (cQueryKeys.Count == cQueryValues.Count)
                        {
                            bUsingReferences = false;

                            if (_Database.ReferencesDatabaseUsed == true)
                            {
                                // Once all project files are attached, cDatabaseNames narrows the
                                // map to those aliases; a null or empty list, or one matching no
                                // alias, yields every attached project database.
                                cVirtualProjects = _Database.References.GetVirtualProjectsInfo(cDatabaseNames);
                                // With no project rows in the reference database, the single
                                // default-database form below is used instead.
                                if (cVirtualProjects.Count > 0)
                                {
                                    bUsingReferences = true;
                                }
                            }

                            cFieldCollectedNames = new List<string>();
                            // A non-empty field list is copied; an empty one selects every column
                            // that GetTableFieldNames reports for the Projects table.
                            if (cFieldNames.Count > 0)
                            {
                                foreach (string szFieldName in cFieldNames)
                                {
                                    cFieldCollectedNames.Add(szFieldName);
                                }
                            }
                            else
                            {
                                cFieldCollectedNames = _Database.GetTableFieldNames(TableName);
                            }
                            // If no field names result, no query is built and HeaderOnly keeps its
                            // initial value.
                            if (cFieldCollectedNames.Count > 0)
                            {
                                if (bUsingReferences == false)
                                {
                                    // One query against the default database with no custom FROM
                                    // clause, tagged with the _ProjectId column index.
                                    szSqlRequest = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), TableName, cQueryKeys, cQueryValues, cFieldCollectedNames, TableName, CNetSqLiteWrapper.DefaultDatabaseName(), null);
                                    if (szSqlRequest != null)
                                    {
                                        szQuery = szSqlRequest.ToString();
                                        cQueries.Add(szQuery, (int)ELSAVIO.Common.Database.ColumnsCommonlyUsed._ProjectId);
                                        cVirtualProjects = new Dictionary<string, CNetSqLiteProjectInfo>();
                                        cVirtualProjects.Add(session.Database, new CNetSqLiteProjectInfo());
                                    }
                                    else
                                    {
                                        // A failed build returns early, so HeaderOnly is not set
                                        // to false.
                                        return cQueries;
                                    }
                                }
                                else
                                {

                                    foreach (var cVirtualProject in cVirtualProjects)
                                    {
                                        // One query per attached project file, joining its
                                        // Projects table to the main one on _Id so only projects
                                        // present in both are returned; for alias DbPrj2 the
                                        // clause reads from DbPrj2.Projects, main.Projects where
                                        // main.Projects._Id  = DbPrj2.Projects._Id.
                                        szFromDatabaseQuery = String.Format(" from {0}.{1}, main.{2} where main.{3}._Id  = {4}.{5}._Id", cVirtualProject.Key, TableName, TableName, TableName, cVirtualProject.Key, TableName);
                                        szSqlRequest = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), TableName, cQueryKeys, cQueryValues, cFieldCollectedNames, TableName, cVirtualProject.Key, szFromDatabaseQuery);
                                        if (szSqlRequest != null)
                                        {
                                            szQuery = szSqlRequest.ToString();
                                            cQueries.Add(szQuery, (int)ELSAVIO.Common.Database.ColumnsCommonlyUsed._ProjectId);
                                        }
                                        else
                                        {
                                            // A failed build stops the loop and returns the
                                            // queries already built for earlier aliases, with
                                            // HeaderOnly unchanged.
                                            return cQueries;
                                        }
                                        
                                    }

                                }

                                // Reached only when every query was built.
                                cQueries.HeaderOnly = false;
                            }
                        }
                    }
                }
            }
            return cQueries;
        }
        public CNetSqLiteQueryResults GetSqLiteResults(CNetSqLiteQueries cQueries)
        {
            CNetSqLiteQueryResults cQueryResults;
            SQLiteConnection session = _Database != null ? _Database.Session : null;

            cQueryResults = new CNetSqLiteQueryResults();

            if (_Database != null)
            {
                // Queries run on the references session when references are used, because ATTACH
                // is per connection and the project aliases were attached there.
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    session = _Database.References.Session;
                }
                if (session != null)
                {
                    if ((cQueries != null) && (cQueries.Count > 0))
                    {
                        if (cQueryResults != null)
                        {
                            // The current project and workspace alias maps are handed to the query
                            // set before it runs; both come from the references object's caches
                            // once all files are attached.
                            cQueries.VirtualProjects = _Database.References.GetVirtualProjectsInfo(null);
                            
                            cQueries.VirtualWorkspaces = _Database.References.GetVirtualWorkspacesInfo();
                            
                            // The wrapper reads the rows into cQueryResults, typed against
                            // CManagedSqLiteProject; with no database, session or queries the
                            // result set stays empty.
                            CNetSqLiteWrapper.GetSqLiteQueryResults<CManagedSqLiteProject>(session,cQueries, cQueryResults);

                        }
                    }
                }
            }

            return cQueryResults;
        }
        /// <summary>
        /// Turns one result row into a project, or returns null when no database or session is
        /// available.
        /// </summary>
        public CManagedSqLiteProject GetSqLiteProject(CNetSqLiteQueryResult cQueryResult)
        {

            CManagedSqLiteProject cProject;
            SQLiteConnection session = _Database != null ? _Database.Session : null;

            cProject = null;

            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    session = _Database.References.Session;
                }

                if (session != null)
                {
                    // Starts from constructor defaults, so any field absent from the row keeps its
                    // default; a missing Id leaves the freshly generated one in place.
                    cProject = new CManagedSqLiteProject();
                    if (cProject != null)
                    {
                        int nItemIndex = -1;

                        
                        nItemIndex = cQueryResult.Contains("VersionNumber");
                        if (nItemIndex != -1)
                        {
                            // A direct unboxing cast, so the stored value must be a boxed int,
                            // unlike Flags below, which goes through Convert.ToInt64 and accepts
                            // any numeric type.
                            cProject.VersionNumber = (int)cQueryResult.FieldValues(nItemIndex);
                        }

                
                        nItemIndex = cQueryResult.Contains("Id");
                        if (nItemIndex != -1)
                        {
                            cProject.Id = (string)cQueryResult.FieldValues(nItemIndex);
                        }

                  
                        nItemIndex = cQueryResult.Contains("FullPathName");
                        if (nItemIndex != -1)
                        {
                            cProject.FullPathName = (string)cQueryResult.FieldValues(nItemIndex);
                        }


                     
                        nItemIndex = cQueryResult.Contains("Name");
                        if (nItemIndex != -1)
                        {
                            cProject.Name = (string)cQueryResult.FieldValues(nItemIndex);
                        }

                        nItemIndex = cQueryResult.Contains("Flags");
                        if (nItemIndex != -1)
                        {
                            cProject.Flags = Convert.ToInt64(cQueryResult.FieldValues(nItemIndex));
                        }
                    }
                }
            }
            return cProject;
        }

        /// <summary>
        /// Fills two parallel lists in a fixed order, name and value matched by index; the incoming
        /// lists are replaced, not appended to. Names are the property names without the column
        /// underscore, and the method always returns true.
        /// </summary>
        bool PrepareInsertUpdateStatement(CManagedSqLiteProject Project, ref List<string> cNames, ref List<object> cValues)
        {

            cNames = new List<string>();
            cValues = new List<object>();

            // Create Sql Insert Statement
            cNames.Add("VersionNumber");
            cValues.Add(Project.VersionNumber);

       
            cNames.Add("Id");
            cValues.Add(Project.Id);

       
            cNames.Add("FullPathName");
            cValues.Add(Project.FullPathName);

      
            cNames.Add("Name");
            cValues.Add(Project.Name);
      
            // Always 0, taken from the read-only property.
            cNames.Add("RootOfProjectsId");
            cValues.Add(Project.RootOfProjectsId);

            cNames.Add("Flags");
            cValues.Add(Project.Flags);


            return true;
        }
        

        /// <summary>
        /// Updates the row in strTable whose _Id column equals Project.Id, writing every field that
        /// PrepareInsertUpdateStatement lists.
        /// </summary>
        public bool UpdateSqLiteProject(CManagedSqLiteProject Project, string strTable)
        {
            bool bSucceeded = false;
            SQLiteCommand dbCommand = null;
            List<string> cNames = null;
            List<object> cValues = null;
            StringBuilder cInsertStatement;
            string strInsertStatement = String.Empty;

            if (!String.IsNullOrEmpty(strTable))
            {
                if (_Database != null)
                {
                    if (_Database.Session != null)
                    {
                        // The command exists before the statement is built so the wrapper can add
                        // the value parameters to its Parameters collection.
                        dbCommand = new SQLiteCommand(_Database.Session);
                        if (dbCommand != null)
                        {
                            if (PrepareInsertUpdateStatement(Project, ref cNames, ref cValues) == true)
                            {
                                // The key column name is the name of the _Id enum member and its
                                // value is Project.Id.
                                cInsertStatement = CNetSqLiteWrapper.BuildUpdateRequest(strTable, cNames, cValues, ELSAVIO.Common.Database.ColumnsCommonlyUsed._Id.ToString(), Project.Id, dbCommand.Parameters);
                                if (cInsertStatement != null)
                                {
                                    strInsertStatement = cInsertStatement.ToString();
                                    dbCommand.CommandText = strInsertStatement;
                                    dbCommand.ExecuteNonQuery();
                                    dbCommand.Dispose();
                                    dbCommand = null;
                                    // True whenever the statement runs, whether or not a row had
                                    // that Id, since the affected-row count is ignored.
                                    bSucceeded = true;
                                }
                            }
                        }
                    }
                }
            }
            if (dbCommand != null)
            {
                dbCommand.Dispose();
                dbCommand = null;
            }
            return bSucceeded;

        }

        /// <summary>
        /// Returns the Id of the first row that the main session's Projects table yields, with no
        /// ordering, or an empty string when the table is empty or unavailable; the references
        /// session is never used here.
        /// </summary>
        public string GetProjectId()
        {
            string strProjectId = String.Empty;
            SQLiteConnection session = _Database != null ? _Database.Session : null;

            string strQueryStatemenemt = String.Format("select _Id from Projects");

            CNetSqLiteMapper.GridReader gridReader = null;

            if (_Database != null)
            {
                session = _Database.Session;
                if (session != null)
                {
                    gridReader = CNetSqLiteMapper.QueryMultiple(session, strQueryStatemenemt);
                    if (gridReader != null)
                    {
                        IEnumerable<CNetSqLiteMapper.DapperRow> resultRead = gridReader.Read();
                        if (resultRead != null)
                        {
                            if (resultRead.AsEnumerable() != null)
                            {
                                foreach (var row in resultRead)
                                {
                                    // The first row that has an Id field ends the loop.
                                    int nProjectIndex = row.GetFields.IndexOf("Id");
                                    if (nProjectIndex >= 0)
                                    {
                                        strProjectId = row.GetValues[nProjectIndex].ToString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return strProjectId;
        }

        /// <summary>
        /// Inserts a new row into strTable; the result is whatever CNetSqLiteWrapper.AddSqLite
        /// reports, or false when the table name, database or session is missing.
        /// </summary>
        public bool AddSqLiteProject(CManagedSqLiteProject Project, string strTable)
        {
            bool bSucceeded = false;
            List<string> cNames = new List<string>();
            List<object> cValues = new List<object>();



            if (!String.IsNullOrEmpty(strTable))
            {
                if (_Database != null)
                {
                    if (_Database.Session != null)
                    {
                        if (PrepareInsertUpdateStatement(Project, ref cNames, ref cValues) == true)
                        {
                            bSucceeded = CNetSqLiteWrapper.AddSqLite(_Database.Session, strTable, cNames, cValues);
                        }
                    }
                }
            }
            return bSucceeded;
        }

       #endregion Public Methods
    }
}
