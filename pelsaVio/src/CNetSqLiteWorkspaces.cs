/*
 * Stores workspace records in the Workspaces table of an SQLite project database and reads them
 * back, through a COM-visible class. The nested CManagedSqLiteWorkspace is the row type:
 * CreateTables builds the table from its reflected properties, and GetSqLiteWorkspace and
 * PrepareInsertUpdateStatement copy its fields to and from query results and column lists. The
 * Database property must be set before use; without it or its session the methods return false, an
 * empty query set or result, or null. Reading goes BuildSqlQueries, then GetSqLiteResults, then
 * GetSqLiteWorkspace per result row, and switches to the references database session when
 * ReferencesDatabaseUsed is set. Writing goes through AddSqLiteWorkspace or UpdateSqLiteWorkspace
 * on the main session.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq.Mapping;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using System.Text;

namespace pelsaVio
{
    // COM-visible wrapper around workspace create & database management
    [ClassInterface(ClassInterfaceType.AutoDual), Guid("05FBC077-BDD9-4f6a-940C-E48196F5C74A")]
    [ComVisible(true)]
    public class CNetSqLiteWorkspaces
    {
        #region Data Structures

        /// <summary>
        /// The table name comes from the outer class's _strDatabaseName, so the mapped table and
        /// TableName always match.
        /// </summary>
        [Table(Name = _strDatabaseName)]
        public class CManagedSqLiteWorkspace
        {
            /// <summary>
            /// Both version fields hold the same value from ELSAVIO.Common.DBH.VersionWorkspace,
            /// and Clear stamps every new instance with it.
            /// </summary>
            private static readonly int _VERSION1 = ELSAVIO.Common.DBH.VersionWorkspace;
            private static readonly int _VERSION = _VERSION1;
            private int _lVersionNumber = 0;
            private string _szId = "";
            private string _szProjectId = "";
            private string _szName = "";
            private string _szFullPathName = "";
            private string _szOriginFile = "";
            private string _szOriginTime = "";
            private bool _bDefault = false;
            private long _Flags = 0;
            private long _GroupBy = 0;
            private DateTime _CreationTimeUtc = DateTime.Now;

            /// <summary>
            /// Calling Clear here overrides the field initializers, so a new workspace gets the
            /// current version, the default Flags value and the current time.
            /// </summary>
            public CManagedSqLiteWorkspace() { Clear(); }

            public static int Version1 { get { return _VERSION1; } }
            public static int Version { get { return _VERSION; } }

            /// <summary>
            /// CreateTables patches the generated DDL by matching text such as "_Id TEXT", so the
            /// field list it generates must use these underscored column names.
            /// </summary>
            [Column(Name = "_VersionNumber")]
            public int VersionNumber { get { return _lVersionNumber; } set { _lVersionNumber = value; } }
            [Column(Name = "_Id")]
            public string Id { get { return _szId; } set { _szId = value; } }
            [Column(Name = "_ProjectId")]
            public string ProjectId { get { return _szProjectId; } set { _szProjectId = value; } }
            [Column(Name = "_Name")]
            public string Name { get { return _szName; } set { _szName = value; } }
            [Column(Name = "_FullPathName")]
            public string FullPathName { get { return _szFullPathName; } set { _szFullPathName = value; } }
            [Column(Name = "_OriginFile")]
            public string OriginFile { get { return _szOriginFile; } set { _szOriginFile = value; } }
            [Column(Name = "_OriginTime")]
            public string OriginTime { get { return _szOriginTime; } set { _szOriginTime = value; } }
            [Column(Name = "_Default")]
            public bool Default { get { return _bDefault; } set { _bDefault = value; } }
            [Column(Name = "_Flags")]
            public long Flags { get { return _Flags; } set { _Flags = value; } }
            [Column(Name = "_GroupBy")]
            public long GroupBy { get { return _GroupBy; } set { _GroupBy = value; } }
            [Column(Name = "_CreationTimeUtc")]
            public DateTime CreationTimeUtc { get { return _CreationTimeUtc; } set { _CreationTimeUtc = value; } }

            /// <summary>
            /// Flags is reset to ProjectBrowserHelper.FlagsDefaultValue rather than zero. Every
            /// other field goes back to an empty string, false or 0.
            /// </summary>
            public void Clear()
            {
                _lVersionNumber = _VERSION;
                _szId = "";
                _szProjectId = "";
                _szName = "";
                _szFullPathName = "";
                _szOriginFile = "";
                _szOriginTime = "";
                _bDefault = false;
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
                _GroupBy = 0;
                _CreationTimeUtc = System.DateTime.Now;
            }
        }

        #endregion Data Structures

        /// <summary>
        /// Stays null until the Database setter runs, and each method checks it before touching a
        /// session.
        /// </summary>
        private CNetSqLiteDatabase _Database = null;
        // Workspaces
        private const string _strDatabaseName = "Workspaces";

        public CNetSqLiteWorkspaces()
        {

        }

        /// <summary>
        /// Does no setup and returns true in every case.
        /// </summary>
        public bool Inititalize()
        {
            return true;
        }

        #region Database Tables Management

        // Database object
        public CNetSqLiteDatabase Database
        {
            get { return _Database; }
            set { _Database = value; }
        }

        // Database file name of the current session
        public string DatabaseFilename
        {
            get
            {
                // A missing database or session gives an empty file name rather than null.
                if (_Database == null)
                {
                    return "";
                }
                if (_Database.Session == null)
                {
                    return "";
                }
                return _Database.Session.FileName;
            }
        }

        // table name
        public string TableName
        {
            get { return _strDatabaseName; }
        }

        /// <summary>
        /// Static, so callers can get the table name without creating an instance.
        /// </summary>
        public static string NameOfTable
        {
            get { return _strDatabaseName; }
        }

        // Create default database and default table
        public bool CreateTables()
        {
            bool rc = false;
            string strTable = string.Empty;
            SQLiteCommand Command = null;
            string strExec = string.Empty;
            string strFields = string.Empty;
            CNetReflection<CManagedSqLiteWorkspace> ManagedSqLite = null;

            if (_Database != null && _Database.Session != null)
            {
                // An existing table is left as it is, whatever its columns, and counts as success.
                if (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strDatabaseName))
                {
                    rc = true;
                }
                else
                {
                    // Reflects the workspace class to get the property names and types that become
                    // the column list.
                    ManagedSqLite = _Database.GetObjectSetters(typeof(CManagedSqLiteWorkspace));

                    if (ManagedSqLite != null)
                    {
                        strTable = _strDatabaseName;

                        strExec = "CREATE TABLE " + strTable + " (";
                        strFields = CNetSqLiteWrapper.GetFields(ManagedSqLite.PropertyNames,
                                     ManagedSqLite.PropertyTypes,
                                     strTable,
                                     false);

                        // An empty field list leaves rc false, and no table is created.
                        if (!string.IsNullOrEmpty(strFields))
                        {
                            // Each Replace adds constraints only when the generated text matches
                            // exactly; if it does not match, that column keeps its plain
                            // definition. For example "_Id TEXT" becomes "_Id TEXT NOT NULL
                            // PRIMARY KEY", so Id is the row key.
                            strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                            strFields = strFields.Replace("_ProjectId TEXT", "_ProjectId TEXT NOT NULL");
                            strFields = strFields.Replace("_GroupBy INTEGER", "_GroupBy INTEGER NOT NULL ON CONFLICT FAIL DEFAULT 0 ");
                            // The creation time column is changed from TEXT to DateTime and
                            // defaults to CURRENT_TIMESTAMP when an insert omits it.
                            strFields = strFields.Replace("_CreationTimeUtc TEXT", "_CreationTimeUtc DateTime NOT NULL ON CONFLICT FAIL DEFAULT CURRENT_TIMESTAMP ");
                            // Changes the column default of _Default from 0 to 1. This happens
                            // only when the generated text is exactly "BOOL(1,1) NOT NULL DEFAULT
                            // 0".
                            strFields = strFields.Replace("_Default BOOL(1,1) NOT NULL DEFAULT 0", "_Default BOOL(1,1) NOT NULL ON CONFLICT FAIL DEFAULT 1 ");
                            strExec += strFields;
                            // Ties each workspace to a Projects row, so deleting or re-keying a
                            // project deletes or re-keys its workspaces. SQLite enforces this only
                            // when foreign key checks are enabled on the connection.
                            strExec += ", FOREIGN KEY (_ProjectId) REFERENCES Projects(_Id) on delete cascade on update cascade)";

                            Command = new SQLiteCommand(strExec, _Database.Session);
                            if (Command != null)
                            {
                                Command.ExecuteNonQuery();
                                Command.Dispose();
                                Command = null;

                                rc = true;
                            }
                        }
                    }
                }
            }
            
            if (Command != null)
            {
                Command.Dispose();
                Command = null;
            }

            return rc;
        }


        #endregion Database Tables Management


        #region Basic Database methods

        // Build SQL Queries according to passed filter
        // Crossing projects
        [ComVisible(false)]
        public CNetSqLiteQueries BuildSqlQueries(List<string> cDatabaseNames,
            List<string> cFieldNames,
            List<string> cQueryKeys,
            List<string> cQueryValues)
        {
            // On any failure the caller gets this empty query set, not null.
            CNetSqLiteQueries Queries = new CNetSqLiteQueries();
            string strQuery = string.Empty;
            string strExtraStatement = string.Empty;
            StringBuilder SqlQuery = null;
            List<string> cLocalFieldNames = new List<string>();
            bool rc = false;
            Dictionary<string, CNetSqLiteProjectInfo>
                ListOfVirtualProjects = null;
            // Defaults to the main session. The block below swaps in the references session when
            // that database is in use.
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // Keys and values are paired by index. A count mismatch or a null list returns the
                // empty query set.
                if (Session != null &&
                   cFieldNames != null &&
                   cQueryKeys != null && 
                   cQueryValues != null &&
                   cQueryKeys.Count == cQueryValues.Count)
                {
                    if (_Database.ReferencesDatabaseUsed)
                    {
                        // Here rc means at least one virtual project was found. It selects the
                        // per-project branch below and does not signal success.
                        ListOfVirtualProjects = _Database.References.GetVirtualProjectsInfo(cDatabaseNames);
                        if (ListOfVirtualProjects.Count > 0)
                        {
                            rc = true;
                        }
                    }

                    // The caller's field list is copied. An empty list means every column of the
                    // table, read through GetTableFieldNames.
                    if (cFieldNames.Count > 0)
                    {
                        foreach (string strField in cFieldNames)
                        {
                            cLocalFieldNames.Add(strField);
                        }
                    }
                    else
                    {
                        cLocalFieldNames = _Database.GetTableFieldNames(TableName);
                    }

                    if (cLocalFieldNames.Count > 0)
                    {
                        // Without virtual projects, one query is built against the default
                        // database only.
                        if (!rc)
                        {
                            SqlQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(),
                                                           TableName,
                                                           cQueryKeys,
                                                           cQueryValues,
                                                           cLocalFieldNames,
                                                           TableName,
                                                           CNetSqLiteWrapper.DefaultDatabaseName(),
                                                           null);

                            if (SqlQuery == null) { return Queries; }

                            strQuery = SqlQuery.ToString();

                            Queries.Add(strQuery, 1);

                            ListOfVirtualProjects = new Dictionary<string, CNetSqLiteProjectInfo>();
                            ListOfVirtualProjects.Add(Session.Database, new CNetSqLiteProjectInfo());
                        }
                        else
                        {
                            foreach (KeyValuePair<string, CNetSqLiteProjectInfo> pair in ListOfVirtualProjects)
                            {
                                // For a project key p1 this yields " from p1.Workspaces,
                                // main.Workspaces where main.Workspaces._Id  = p1.Workspaces._Id",
                                // which joins the attached project's table to the main one on _Id.
                                strExtraStatement = string.Format(" from {0}.{1}, main.{2} where main.{3}._Id  = {4}.{5}._Id",
                                    pair.Key,
                                    TableName,
                                    TableName,
                                    TableName,
                                    pair.Key,
                                    TableName);

                                SqlQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(),
                                                           TableName,
                                                           cQueryKeys,
                                                           cQueryValues,
                                                           cLocalFieldNames,
                                                           TableName,
                                                           pair.Key,
                                                           strExtraStatement);

                                // A failed build returns the queries already added for earlier
                                // projects, and HeaderOnly keeps its previous value.
                                if (SqlQuery == null) { return Queries; }

                                strQuery = SqlQuery.ToString();

                                Queries.Add(strQuery, 1);
                            }
                        }

                        // Set only when at least one field name was available to select.
                        Queries.HeaderOnly = false;
                    }
                }
            }

            return Queries;
        }

        // Get SQLite results after a SELECT query on queries
        // Be sure the request queries has been created by BuildSqlQueries
        // Crossing projects
        public CNetSqLiteQueryResults GetSqLiteResults(CNetSqLiteQueries cQueries)
        {
            CNetSqLiteQueryResults cResults = new CNetSqLiteQueryResults();
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }
                if (Session != null && cQueries != null && cQueries.Count > 0 && cResults != null)
                {
                    // Virtual project and workspace info are attached to the query set before
                    // execution, and the rows are read as CManagedSqLiteWorkspace.
                    cQueries.VirtualProjects = _Database.References.GetVirtualProjectsInfo(null);
                    cQueries.VirtualWorkspaces = _Database.References.GetVirtualWorkspacesInfo();
                    CNetSqLiteWrapper.GetSqLiteQueryResults<CManagedSqLiteWorkspace>(Session,
                                        cQueries,
                                        cResults);
                }
            }

            return cResults;
        }

        // Get SQLite Workspace from Query Result
        public CManagedSqLiteWorkspace GetSqLiteWorkspace(CNetSqLiteQueryResult cQueryResult)
        {
            // Stays null when there is no database or usable session.
            CManagedSqLiteWorkspace ProjectPreference = null;
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }
                if (Session != null)
                {
                    ProjectPreference = new CManagedSqLiteWorkspace();
                    if (ProjectPreference != null)
                    {
                        int nPos = -1;

                        // Contains returns the field's position or -1. Any field missing from the
                        // result keeps the value Clear gave it.
                        nPos = cQueryResult.Contains("VersionNumber");
                        if (nPos != -1)
                        {
                            // These are unboxing casts, so the stored value must be exactly int,
                            // string, long or DateTime for its field, or an InvalidCastException
                            // is thrown.
                            ProjectPreference.VersionNumber = (int)cQueryResult.FieldValues(nPos);
                        }

                        nPos = cQueryResult.Contains("Id");
                        if (nPos != -1)
                        {
                            ProjectPreference.Id = (string)cQueryResult.FieldValues(nPos);
                        }

                        nPos = cQueryResult.Contains("ProjectId");
                        if (nPos != -1)
                        {
                            ProjectPreference.ProjectId = (string)cQueryResult.FieldValues(nPos);
                        }

                        nPos = cQueryResult.Contains("Name");
                        if (nPos != -1)
                        {
                            ProjectPreference.Name = (string)cQueryResult.FieldValues(nPos);
                        }

                        nPos = cQueryResult.Contains("FullPathName");
                        if (nPos != -1)
                        {
                            ProjectPreference.FullPathName = (string)cQueryResult.FieldValues(nPos);
                        }


                        nPos = cQueryResult.Contains("OriginFile");
                        if (nPos != -1)
                        {
                            ProjectPreference.OriginFile = (string)cQueryResult.FieldValues(nPos);
                        }

                        nPos = cQueryResult.Contains("OriginTime");
                        if (nPos != -1)
                        {
                            ProjectPreference.OriginTime = (string)cQueryResult.FieldValues(nPos);
                        }

                        nPos = cQueryResult.Contains("Default");
                        if (nPos != -1)
                        {
                            // Default is the only field converted through GetAsBool instead of a
                            // direct cast.
                            ProjectPreference.Default = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nPos));
                        }

                        nPos = cQueryResult.Contains("Flags");
                        if (nPos != -1)
                        {
                            ProjectPreference.Flags = (long)cQueryResult.FieldValues(nPos);
                        }

                        nPos = cQueryResult.Contains("GroupBy");
                        if (nPos != -1)
                        {
                            ProjectPreference.GroupBy = (long)cQueryResult.FieldValues(nPos);
                        }

                        nPos = cQueryResult.Contains("CreationTimeUtc");
                        if (nPos != -1)
                        {
                            ProjectPreference.CreationTimeUtc = (DateTime)cQueryResult.FieldValues(nPos);
                        }
                    }
                }
            }

            return ProjectPreference;
        }

        // Build the field names and values to insert or update a Workspace
        private bool PrepareInsertUpdateStatement(CManagedSqLiteWorkspace Workspace, ref List<string> cNames, ref List<object> cValues)
        {
            // Any lists the caller passed are replaced with new ones.
            cNames = new List<string>();
            cValues = new List<object>();

            // Always first field
            cNames.Add("VersionNumber");
            // Names and values are added in pairs, so index i of cNames always describes index i
            // of cValues. That makes eleven pairs in total, and the method returns true in every
            // case.
            cValues.Add(Workspace.VersionNumber);

            cNames.Add("Id");
            cValues.Add(Workspace.Id);
            cNames.Add("ProjectId");
            cValues.Add(Workspace.ProjectId);
            cNames.Add("Name");
            cValues.Add(Workspace.Name);
            cNames.Add("FullPathName");
            cValues.Add(Workspace.FullPathName);
            cNames.Add("OriginFile");
            cValues.Add(Workspace.OriginFile);
            cNames.Add("OriginTime");
            cValues.Add(Workspace.OriginTime);
            cNames.Add("Default");
            cValues.Add(Workspace.Default);
            cNames.Add("Flags");
            cValues.Add(Workspace.Flags);
            cNames.Add("GroupBy");
            cValues.Add(Workspace.GroupBy);
            cNames.Add("CreationTimeUtc");
            cValues.Add(Workspace.CreationTimeUtc);

            return true;
        }

        // Update SQLite Workspaces
        public bool UpdateSqLiteWorkspace(CManagedSqLiteWorkspace Workspace, string strTable)
        {
            bool rc = false;
            SQLiteCommand Command = null;
            List<string> cNames = null;
            List<object> cValues = null;
            string strRequest = string.Empty;

            // The table name is taken from the caller, so any non-empty name is written to, not
            // only Workspaces.
            if (!string.IsNullOrEmpty(strTable) &&
                _Database != null &&
                _Database.Session != null)
            {
                // The command exists before the request is built because BuildUpdateRequest puts
                // its parameters into Command.Parameters.
                Command = new SQLiteCommand(_Database.Session);
                if (Command != null)
                {
                    if (PrepareInsertUpdateStatement(Workspace, ref cNames, ref cValues))
                    {
                        // The row to update is matched on the _Id column against Workspace.Id, and
                        // Id is also among the columns written.
                        StringBuilder SqlBuilder = CNetSqLiteWrapper.BuildUpdateRequest(strTable,
                                                                             cNames,
                                                                             cValues,
                                                                             ELSAVIO.Common.Database.ColumnsCommonlyUsed._Id.ToString(),
                                                                             Workspace.Id,
                                                                             Command.Parameters);
                        if (SqlBuilder != null)
                        {
                            strRequest = SqlBuilder.ToString();

                            Command.CommandText = strRequest;
                            Command.ExecuteNonQuery();
                            Command.Dispose();
                            Command = null;

                            rc = true;
                        }
                    }
                }
            }

            if (Command != null)
            {
                Command.Dispose();
                Command = null;
            }

            return rc;
        }

        // Add SQLite Workspace in the database
        public bool AddSqLiteWorkspace(CManagedSqLiteWorkspace Workspace, string strTable)
        {
            bool rc = false;
            // These lists are replaced inside PrepareInsertUpdateStatement, so only its new lists
            // reach AddSqLite.
            List<string> cNames = new List<string>();
            List<object> cValues = new List<object>();

            if (!string.IsNullOrEmpty(strTable) &&
                _Database != null &&
                _Database.Session != null)
            {
                if(PrepareInsertUpdateStatement(Workspace, ref cNames, ref cValues))
                {
                    // The insert runs on the main session even when the references database is in
                    // use for reading. The result is whatever AddSqLite reports.
                    rc = CNetSqLiteWrapper.AddSqLite(_Database.Session,
                        strTable,
                        cNames,
                        cValues,
                        "Name",
                        true);
                }
            }

            return rc;
        }


        #endregion Basic Database methods
    }
}
