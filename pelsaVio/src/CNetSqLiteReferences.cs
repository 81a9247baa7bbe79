/*
 * Manages the reference database, an SQLite file whose path comes from
 * RegistryItem.ReferenceDatabaseFile and whose Projects table lists project database files.
 * Connect opens it and attaches each listed project file to the same connection under an alias,
 * DbPrj1, DbPrj2 and so on; Create instead deletes and recreates the file and builds the Projects,
 * Workspaces and Measurements tables in one transaction. GetVirtualProjectsInfo reads the alias
 * map and caches it, serving it from memory once every file is attached, and
 * GetVirtualWorkspacesInfo derives a workspace-to-alias map from it. Close disposes the connection
 * and runs Initialize again, which replaces the four child table objects and clears both caches,
 * so Connect or Create must follow before further use.
 */
using System;
using System.Runtime.InteropServices;
using System.Data.SQLite;
using System.IO;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using System.Collections.Generic;
using System.Linq;

namespace pelsaVio
{
    /// <summary>
    /// Net Assembly used to access and manage SqLite based projects
    /// </summary>

    [ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("53D39C02-1462-45bd-ABA6-B68DE702511E")]
	[ComVisible(true)]
    public class CNetSqLiteReferences
    {
        #region variables
        /// <summary>
        /// Connection to the reference file; null until Connect or Create opens it, and again after
        /// Close.
        /// </summary>
        private SQLiteConnection _session = null;

        /// <summary>
        /// Transaction opened by BeginTransaction; null when none is open.
        /// </summary>
        private SQLiteTransaction _Transaction = null;
        private CNetSqLiteReferenceMeasurements _Measurements = null;
        private CNetSqLiteReferenceWorkspaces _Workspaces = null;
        private CNetSqLiteReferenceProjects _Projects = null;
        private CNetSqLiteReferenceSetups _Setups = null;
        private CNetSqLiteDatabase _Database = null;
        /// <summary>
        /// Cached alias map keyed by alias; treated as valid only while every entry is Activated,
        /// otherwise GetVirtualProjectsInfo rebuilds it.
        /// </summary>
        private Dictionary<string, CNetSqLiteProjectInfo> _cVirtualProjects = null;
        /// <summary>
        /// Cached workspace map keyed by workspace Id; once set it is returned unchanged until
        /// Close clears it.
        /// </summary>
        private Dictionary<string, CNetSqLiteWorkspaceInfo> _cVirtualWorkspaces = null;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructors used to setup the class up.
        /// The Database property must be set before calling Connect() 
        /// or Create().
        /// </summary>
        public CNetSqLiteReferences(CNetSqLiteDatabase Database)
        {
            // Database is stored so that Close can later reinitialize with it.
            this.Initialize(Database);
        }
        /// <summary>
        /// Finalizer closes the connection if the object is collected without an explicit Close.
        /// </summary>
        ~CNetSqLiteReferences()
        {
            this.Close();
        }
        /// <summary>
        /// Creates fresh child objects and clears session, transaction and caches without closing
        /// anything; a null Database returns false and leaves every field as it was.
        /// </summary>
        public bool Initialize(CNetSqLiteDatabase Database)
        {
            bool bInitialized = false;

            if (Database != null)
            {
                // Save the combined and separate Databases
                _Database = Database;
                // Instantiate the References in the database
                _Measurements = new CNetSqLiteReferenceMeasurements();
                if (_Measurements != null)
                {
                    _Workspaces = new CNetSqLiteReferenceWorkspaces();
                    if (_Workspaces != null)
                    {
                        _Projects = new CNetSqLiteReferenceProjects();
                        if (_Projects != null)
                        {
                            _Setups = new CNetSqLiteReferenceSetups();
                            if (_Setups != null)
                            {
                                _session = null;
                                _Transaction = null;
                                _cVirtualProjects = null;
                                _cVirtualWorkspaces = null;
                                bInitialized = true;
                            }
                        }
                    }
                }
            }
            return bInitialized;
        }
        #endregion constructor

        public SQLiteConnection Session
        {
            get
            {
                return _session;
            }
        }
        /// <summary>
        /// Connect to the Database, which must already exist.
        /// </summary>
        /// <returns>true if success</returns>
        public bool Connect()
        {
            bool bConnected;
            string szFullPathname;
            string szConnectionString;

            bConnected = false;

            // With no configured path the method returns false without touching the current
            // connection.
            szFullPathname = RegistryItem.ReferenceDatabaseFile;
            if (!string.IsNullOrEmpty(szFullPathname))
            {
                // Closing first replaces the child objects, which is why their Database links are
                // set again below once the open succeeds.
                this.Close();
                if (File.Exists(szFullPathname))
                {
                    // Page and cache sizes are fixed in the connection string; Create uses the
                    // same string.
                    szConnectionString = string.Format("Data Source={0};Version=3; Page Size=4096; Cache Size=10000;", szFullPathname);
                    try
                    {
                        _session = new SQLiteConnection(szConnectionString, true);
                        _session.Open();
                        // Links each child table object back to this instance.
                        this.Projects.Database = this;
                        this.Workspaces.Database = this;
                        this.Measurements.Database = this;
                        this.Setups.Database = this;
                        // Connect's result is the attach result: an open reference file with no
                        // project rows, or with any file that failed to attach, returns false
                        // while the session stays open.
                        bConnected = AttachRawDatabases();
                    }
                    catch (Exception ex)
                    {
                        // Any failure while opening or attaching is logged and leaves the object
                        // closed and reinitialized.
                        Logger.Error(ex);
                        this.Close();
                        _session = null;
                    }
                }
            }
            return bConnected;
        }
        /// <summary>
        /// True only with a session whose state is Open.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                if (_session == null)
                {
                    return false;
                }
                if (_session.State != System.Data.ConnectionState.Open)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Create a new Project Database.
        /// </summary>
        /// <returns>true if success</returns>
        public bool Create()
        {
            bool bCreated = false;
            string szFullPathname;
            string szConnectionString;

            // Any current connection is closed and an existing file at that path is deleted, so
            // its previous contents are lost.
            szFullPathname = RegistryItem.ReferenceDatabaseFile;

            this.Close();

            if (!string.IsNullOrEmpty(szFullPathname))
            {
                if (File.Exists(szFullPathname))
                {
                    File.Delete(szFullPathname);
                }

                // CreateFile writes an empty database file; the existence check that follows
                // guards the open.
                SQLiteConnection.CreateFile(szFullPathname);

                if (File.Exists(szFullPathname))
                {
                    szConnectionString = string.Format("Data Source={0};Version=3; Page Size=4096; Cache Size=10000;", szFullPathname);
                    try
                    {
                        _session = new SQLiteConnection(szConnectionString, true);
                        _session.Open();
                        bCreated = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                        this.Close();
                        _session = null;
                    }

                    if (bCreated)
                    {
                        // Each CreateTable call after the first receives the name of the table
                        // created just before it, so this order of calls matters.
                        bCreated = false;
                        this.Projects.Database = this;
                        this.Workspaces.Database = this;
                        this.Measurements.Database = this;
                        // All tables are created inside one transaction committed at the end;
                        // exceptions from the table calls are not caught here.
                        BeginTransaction();
                        // Create the tables
                        this.Projects.CreateTable();
                        this.Workspaces.CreateTable(this.Projects.TableName);
                        this.Measurements.CreateTable(this.Workspaces.TableName);
                        CommitTransaction();
                        bCreated = true;
                    }
                }
            }
            return bCreated;
        }
        /// <summary>
        /// Begin a transaction.  Transactions should be started before
        /// extended database operations.  
        /// </summary>
        /// <returns>true if success</returns>
        public bool BeginTransaction()
        {
            // Any earlier transaction is disposed without being committed before a new one starts;
            // returns false when no session is open.
            bool bStartedTransaction = false;

            // End any previous transaction
            if (_session != null)
            {
                if (_Transaction != null)
                {
                    _Transaction.Dispose();
                    _Transaction = null;
                }
                // Start a new transaction
                _Transaction = _session.BeginTransaction();
                if (_Transaction != null)
                {
                    bStartedTransaction = true;
                }
            }
            return bStartedTransaction;
        }
        /// <summary>
        /// Commit a transaction when all operations are completed.
        /// </summary>
        /// <returns></returns>
        public bool CommitTransaction()
        {
            bool bCommitted = false;

            if (_session != null)
            {
                if (_Transaction != null)
                {
                    // Commits and releases the open transaction; with a session but no transaction
                    // the method still returns true.
                    _Transaction.Commit();
                    _Transaction.Dispose();
                    _Transaction = null;
                }
                bCommitted = true;
            }
            return bCommitted;

        }

        /// <summary>
        /// Close Database that is already open
        /// </summary>
        /// <returns>true if success</returns>
        public bool Close()
        {

            // Can be called repeatedly: with no session it only reinitializes.
            if (_session != null)
            {
                _session.Close();
                _session.Dispose();
                _session = null;
            }
            // Reinitializing drops the project and workspace caches and replaces the child
            // objects, so aliases from the closed connection are not reused.
            this.Initialize(_Database);
            return true;
        }

        public CNetSqLiteReferenceMeasurements Measurements
        {
            get
            {
                return _Measurements;
            }
        }

        public CNetSqLiteReferenceWorkspaces Workspaces
        {
            get
            {
                return _Workspaces;
            }
        }
        public CNetSqLiteReferenceProjects Projects
        {
            get
            {
                return _Projects;
            }
        }
        public CNetSqLiteReferenceSetups Setups
        {
            get
            {
                return _Setups;
            }
        }
        /// <summary>
        /// Attaches each project file listed in the reference database to Session under its alias
        /// and marks it Activated. Returns true only when at least one project exists and all of
        /// them ended up attached.
        /// </summary>
        private bool AttachRawDatabases()
        {
            bool bSucceeded = false;

            string szCommand = String.Empty;
            string szFilename = String.Empty;
            Dictionary<string, CNetSqLiteProjectInfo> cVirtualProjects;

            

            // CACHE Virtualproject
            if ((Session != null) && (IsConnected == true) && (Projects != null))
            {
                // The map returned is the cached dictionary itself, so the Activated flags set
                // below are seen by later cache checks.
                cVirtualProjects = GetVirtualProjectsInfo(null);
                if ((cVirtualProjects != null) && (cVirtualProjects.Count > 0))
                {
                    foreach(var cVirtualProject in cVirtualProjects)
                    {
                        CNetSqLiteProjectInfo cVirtualProject2 = cVirtualProject.Value;
                        try
                        {
                            bSucceeded = true;

                            bool bAttach = false;
                            // Entries already Activated are skipped, so a repeated call does not
                            // attach the same alias twice.
                            if (cVirtualProject2.Activated == true)
                            {
                                bAttach = true;
                            }


                            if (bAttach == false)
                            {

                                // Single quotes in the path are doubled to fit inside the quoted
                                // SQL literal, so a file named it's.db becomes 'it''s.db'; the
                                // alias is inserted as generated, such as 'DbPrj1'.
                                using (SQLiteCommand attachDatabaseCommand = new SQLiteCommand(
                                    String.Format("ATTACH '{0}' as '{1}'", cVirtualProject2.Filename.Replace("'", "''"), cVirtualProject2.DatabaseName), Session
                                ))
                                {
                                    attachDatabaseCommand.ExecuteNonQuery();
                                }

                                // Set only after ATTACH succeeds; a failed entry stays false.
                                cVirtualProject2.Activated = true;
                            }

                        }
                        catch (Exception ex)
                        {
                            // A failed attachment is logged and the loop moves on to the next
                            // file.
                            Logger.Error(ex);
                            bSucceeded = false;

                        }
                    }

                    // The final verdict covers every entry regardless of loop order: one entry
                    // still not Activated makes the result false.
                    if (IsAllDatabasesAttached(cVirtualProjects) == false)
                    {
                        bSucceeded = false;
                    }


                    if (bSucceeded == true)
                    {
                        // Fills the workspace cache now that every project alias is available.
                        GetVirtualWorkspacesInfo();
                    }
                }
            }

            return bSucceeded;
        }

        /// <summary>
        /// Position of key in the dictionary's enumeration order, or -1; callers pair it with
        /// Values.ElementAt, relying on Keys and Values enumerating in the same order.
        /// </summary>
        int GetIndex(Dictionary<string, CNetSqLiteProjectInfo> dictionary, string key)
        {
            for (int nIndex = 0; nIndex < dictionary.Count; nIndex++)
            {
                if (dictionary.Keys.ElementAt(nIndex) == key)
                {
                    return nIndex;
                }
            }
            return -1;
        }

        /// <summary>
        /// Scans the values for the entry whose project Id equals key and returns its alias, or an
        /// empty string when none matches.
        /// </summary>
        string GetVirtualDabaseName(Dictionary<string, CNetSqLiteProjectInfo> dictionary, string key)
        {
            string szDatabaseName = String.Empty;

            for (int nIndex = 0; nIndex < dictionary.Count; nIndex++)
            {
                var cProject = dictionary.Values.ElementAt(nIndex);

                if (cProject != null)
                {
                    if (cProject.Id == key)
                    {
                        szDatabaseName = cProject.DatabaseName;
                        return szDatabaseName;
                    }
                }
            }
            return szDatabaseName;
        }

        /// <summary>
        /// True when every entry is Activated, which includes an empty dictionary.
        /// </summary>
        bool IsAllDatabasesAttached(Dictionary<string, CNetSqLiteProjectInfo> dictionary)
        {
            foreach (var xProject in dictionary)
            {
                if (xProject.Value.Activated == false)
                {
                    return false;
                }
            }
            return true;

        }
        /// <summary>
        /// Returns a Dictionary mapping GUID Ids with Database Name
        /// </summary>
        /// <returns></returns>
        [ComVisible(false)] // must be as SAFEARRAY and not translated to VARIANT
        public Dictionary<string,CNetSqLiteWorkspaceInfo> GetVirtualWorkspacesInfo(
        )
        {
            // Builds a map from workspace Id to the alias of the project file holding it. Until
            // the project cache exists with every file attached, nothing is built and an empty map
            // is returned.
            Dictionary<string, CNetSqLiteWorkspaceInfo> cVirtualWorkspacesDatabaseNames = new Dictionary<string, CNetSqLiteWorkspaceInfo>();
            SQLiteConnection session = Session;

            CNetSqLiteMapper.GridReader gridReader = null;
            CNetSqLiteWorkspaceInfo cWorkspaceInfo = null;
            string strQueryStatemenemt = String.Format("select * from Workspaces");

            int nFoundIndex = -1;
            string szWorspaceId = String.Empty;
            string szProjectId = String.Empty;
            string szVirtualProject = String.Empty;

            if ((_cVirtualProjects != null) && (IsAllDatabasesAttached(_cVirtualProjects) == true))
            {
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    session = _Database.References.Session;
                }
                if (session != null)
                {
                    // A cached map is returned as it stands; only Close clears it.
                    if (_cVirtualWorkspaces != null)
                    {
                        return _cVirtualWorkspaces;
                    }
                    // Reads every row of the Workspaces table on the reference session.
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
                                    nFoundIndex = row.GetFields.IndexOf("Id");
                                    if (nFoundIndex >= 0)
                                    {
                                        szWorspaceId = row.GetValues[nFoundIndex].ToString();
                                    }
                                    nFoundIndex = row.GetFields.IndexOf("ProjectId");
                                    if (nFoundIndex >= 0)
                                    {
                                        szProjectId = row.GetValues[nFoundIndex].ToString();
                                    }
                                    if (!String.IsNullOrEmpty(szWorspaceId) &&
                                        !String.IsNullOrEmpty(szProjectId))
                                    {
                                        // A workspace whose project has no alias, for example
                                        // because that project row had no path, is left out of the
                                        // map.
                                        szVirtualProject = GetVirtualDabaseName(_cVirtualProjects, szProjectId);
                                        if (!String.IsNullOrEmpty(szVirtualProject))
                                        {
                                            cWorkspaceInfo = new CNetSqLiteWorkspaceInfo();
                                            cWorkspaceInfo.Id = szWorspaceId;
                                            cWorkspaceInfo.ProjectId = szProjectId;
                                            cWorkspaceInfo.DatabaseName = szVirtualProject;
                                            // Dictionary.Add throws when a workspace Id appears
                                            // twice.
                                            cVirtualWorkspacesDatabaseNames.Add(cWorkspaceInfo.Id, cWorkspaceInfo);

                                        }
                                    }
                                }
                                // Cached only after the rows are read; if the reader or its rows
                                // are missing, an empty map is returned and not cached.
                                _cVirtualWorkspaces = cVirtualWorkspacesDatabaseNames;
                            }
                        }
                    }
                    
                }
            }
            return cVirtualWorkspacesDatabaseNames;
        }
        /// <summary>
        /// Returns a Dictionary mapping GUID Ids with Database Name
        /// </summary>
        /// <param name="cDatabaseNames"></param>
        /// <returns></returns>
        [ComVisible(false)] // must be as SAFEARRAY and not translated to VARIANT
        public Dictionary<string,CNetSqLiteProjectInfo> GetVirtualProjectsInfo(
            List<string> cDatabaseNames = null
        )
        {
            // Returns the alias map for project files listed in the reference database. While the
            // cache is valid it is served from memory, optionally narrowed by cDatabaseNames;
            // otherwise the Projects table is read again and a new cache is built with every entry
            // not yet Activated.
            Dictionary<string, CNetSqLiteProjectInfo> cVirtualProjectsDatabaseNames = new Dictionary<string, CNetSqLiteProjectInfo>();
            SQLiteConnection session = Session;

            CNetSqLiteMapper.GridReader gridReader = null;
            string szId = String.Empty;
            string szFullPathName = String.Empty;
            string szDatabaseName = String.Empty;
            CNetSqLiteProjectInfo cProjectInfo = null;
            Dictionary<string, string> cAlreadyAttachedDatabases = new Dictionary<string, string>();
            string strQueryStatemenemt = String.Empty;
            int nFoundIndex = -1;

            // The references object's session replaces this one when the database says so; with no
            // session at all an empty map is returned and the cache is left alone.
            if (_Database.ReferencesDatabaseUsed == true)
            {
                session = _Database.References.Session;
            }

            if (session == null)
            {
                return cVirtualProjectsDatabaseNames;
            }

            // CACHE Virtualproject
            if ((_cVirtualProjects != null) && (IsAllDatabasesAttached(_cVirtualProjects) == true))
            {
                // Cache hit: a null or empty cDatabaseNames returns the whole cache.
                if (cDatabaseNames == null)
                {
                    return _cVirtualProjects;

                }
                if (cDatabaseNames.Count <= 0)
                {
                    return _cVirtualProjects;
                }

                // Names that are not aliases in the cache are ignored; for DbPrj2 and an unknown
                // name X the result holds only DbPrj2.
                foreach (var db in cDatabaseNames)
                {
                    if (_cVirtualProjects.Keys.Contains(db))
                    {
                        nFoundIndex = GetIndex(_cVirtualProjects, db);
                        if (nFoundIndex != -1)
                        {
                            cProjectInfo = _cVirtualProjects.Values.ElementAt(nFoundIndex);
                            cVirtualProjectsDatabaseNames.Add(db, cProjectInfo);
                        }
                    }
                }

                // If nothing matched, the full cache is returned rather than an empty map.
                if (cVirtualProjectsDatabaseNames.Count > 0)
                {
                    return cVirtualProjectsDatabaseNames;
                }

                return _cVirtualProjects;
            }

            // Cache miss: the map is rebuilt from the Projects rows.
            strQueryStatemenemt = String.Format("select * from Projects");
            gridReader = CNetSqLiteMapper.QueryMultiple(session, strQueryStatemenemt);
            if (gridReader == null)
            {
                return cVirtualProjectsDatabaseNames;
            }
            IEnumerable<CNetSqLiteMapper.DapperRow> resultRead = gridReader.Read();

            if (resultRead == null)
            {
                return cVirtualProjectsDatabaseNames;
            }
            if (resultRead.AsEnumerable() == null)
            {
                return cVirtualProjectsDatabaseNames;
            }
            foreach (var row in resultRead)
            {
                nFoundIndex = row.GetFields.IndexOf("Id");
                if (nFoundIndex >= 0)
                {
                    szId = row.GetValues[nFoundIndex].ToString();
                }
                nFoundIndex = row.GetFields.IndexOf("FullPathName");
                if (nFoundIndex >= 0)
                {
                    szFullPathName = row.GetValues[nFoundIndex].ToString();
                }

                if (!String.IsNullOrEmpty(szId) && !String.IsNullOrEmpty(szFullPathName))
                {
                    cProjectInfo = new CNetSqLiteProjectInfo();
                    // Aliases are numbered in insertion order, so the first qualifying row gets
                    // DbPrj1 and the second DbPrj2; rows lacking an Id or a path take no number,
                    // so adding or removing rows can shift later aliases.
                    cProjectInfo.DatabaseName = String.Format("DbPrj{0}", cVirtualProjectsDatabaseNames.Count + 1);
                    cProjectInfo.Filename = szFullPathName;
                    cProjectInfo.Id = szId;
                    // New entries start unattached; AttachRawDatabases sets the flag after its
                    // ATTACH succeeds.
                    cProjectInfo.Activated = false;
                    cVirtualProjectsDatabaseNames.Add(cProjectInfo.DatabaseName, cProjectInfo);
                }
            }

            // Cach Virtual Projects already attached
            if (cAlreadyAttachedDatabases.Count > 0)
            {
                strQueryStatemenemt = String.Format("PRAGMA database_list");
                gridReader = CNetSqLiteMapper.QueryMultiple(session, strQueryStatemenemt);
                if (gridReader == null)
                {
                    return cVirtualProjectsDatabaseNames;
                }
                resultRead = gridReader.Read();

                if (resultRead == null)
                {
                    return cVirtualProjectsDatabaseNames;
                }
                if (resultRead.AsEnumerable() == null)
                {
                    return cVirtualProjectsDatabaseNames;
                }

                cVirtualProjectsDatabaseNames = new Dictionary<string, CNetSqLiteProjectInfo>();

                if (cVirtualProjectsDatabaseNames == null)
                {
                    return cVirtualProjectsDatabaseNames;
                }

                foreach (var row in resultRead)
                {
                    szDatabaseName = row.GetValues[1].ToString();
                    szFullPathName = row.GetValues[2].ToString();
                    if ((!String.IsNullOrEmpty(szDatabaseName)) && (!String.IsNullOrEmpty(szFullPathName)))
                    {
                        if (cVirtualProjectsDatabaseNames.ContainsKey(szDatabaseName))
                        {
                            nFoundIndex = GetIndex(cVirtualProjectsDatabaseNames, szDatabaseName);
                            cProjectInfo = cVirtualProjectsDatabaseNames.Values.ElementAt(nFoundIndex);
                            cProjectInfo.Activated = true;
                        }
                    }
                }
            }
            // CACHE Virtual project
            _cVirtualProjects = new Dictionary<string, CNetSqLiteProjectInfo>(cVirtualProjectsDatabaseNames);
            // The cache itself is returned, so Activated flags that callers set on its entries are
            // kept in it.
            return _cVirtualProjects;
        }
    }
}
