/*
 * Handles the table of project roots, whose RootOfProject rows hold only an id, a name and flags,
 * through the CNetSqLiteDatabase held in Database, which must be set first. CreateTableWithContent
 * creates the table and inserts its starting row in one step. BuildSqlQueries emits a level-1
 * query over RootOfProjects per database or attached project. Unless only headers are wanted, it
 * also emits a level-2 query that reads RecorderChannels columns joined to those rows.
 * GetSqLiteResults runs the queries, GeRootOfProjectr turns one result row into a RootOfProject,
 * and AddRootOfProject writes one back.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ELSAVIO.Common.Database;
using System.Data.SQLite;

namespace pelsaVio
{
    [Guid("2411F054-60C5-4750-9C4D-14AAB4F9C8F0"),
    ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]

    public class RootOfProjects
    {

        // fields

        #region "fields"

        private CNetSqLiteDatabase _Database = null;

        #endregion

        // properties

        #region "properties"

        [Table(Name = "RootOfProjects")]
        public class RootOfProject
        {
            [Column(Name = "_Id")]
            public Int64 Id { get; set; }

            [Column(Name = "_Name")]
            public string Name { get; set; }

            [Column(Name = "_Flags")]
            public Int64 Flags { get; set; }

            /// <summary>
            /// Clear gives every new RootOfProject this fixed id of 0.
            /// </summary>
            public static Int64 RootOfProjectsId { get { return 0;  } }

            /// <summary>
            /// Resets the Id to 0, the name to an empty string rather than null, and the flags to
            /// the helper's default.
            /// </summary>
            public void Clear()
            {
                Id = RootOfProjectsId; ;

                Name = string.Empty;

                Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }

            public RootOfProject()
            {
                Clear();
            }
        }

        /// <summary>
        /// The table name is taken from the text of Table.RootOfProjects and is used in every query
        /// built here.
        /// </summary>
        public static string TableName { get { return Table.RootOfProjects.ToString(); } }

        /// <summary>
        /// File name of the database attached to Session. Empty when Database or its Session is null.
        /// </summary>
        public string DatabaseFilename
        {
            get
            {
                if ((this.Database != null) && (this.Database.Session != null))
                {
                    return (this.Database.Session.FileName);
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Plain holder for the connection wrapper, and every method reads it.
        /// </summary>
        public CNetSqLiteDatabase Database
        {
            get { return _Database; }
            set { _Database = value; }
        }

        #endregion
        // construction / destruction

        #region "construction / destruction"

        public bool CreateTableWithContent()
        {
            // Database.Session is not null-checked here. The insert runs only when the create
            // statement reports 0 affected rows. True needs exactly 1 inserted row, so a zero
            // count, or a create that reports any other count, gives false. Exceptions reach the
            // caller.
            using (SQLiteCommand sqlCreateCommand = new SQLiteCommand(ProjectBrowserHelper.RootOfProjectsTableCreate, this.Database.Session))
            {
                if (sqlCreateCommand.ExecuteNonQuery() == 0)
                {
                    using (SQLiteCommand sqlInsertCommand = new SQLiteCommand(ProjectBrowserHelper.RootOfProjectsInsert, this.Database.Session))
                    {
                        if (sqlInsertCommand.ExecuteNonQuery() == 1)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// An empty query set comes back when Database is null, no connection is found, any list is
        /// null, or the key and value counts differ. Without references and with bHeaderOnly false,
        /// the result is two queries, level 1 then level 2. With references listing two projects,
        /// each project adds its own pair.
        /// </summary>
        [ComVisible(false)]
        public CNetSqLiteQueries BuildSqlQueries(List<string> cDatabaseNames, List<string> cFieldNames, List<string> cQueryKeys, List<string> cQueryValues, bool bHeaderOnly)
        {
            CNetSqLiteQueries cQueries = new CNetSqLiteQueries();

            string strQuery = string.Empty;
            string strUnion = string.Empty;
            string strWhere = string.Empty;
            List<string> cSubFieldNames = new List<string>();
            List<string> cSubQueryKeys = null;
            string strSubWhere2 = string.Empty;
            StringBuilder sbQuery = null;
            bool bMultipleDatabasesUsed = false;

            Dictionary<string, CNetSqLiteProjectInfo> cVirtualProjects = null;

            // Reads use the references session when ReferencesDatabaseUsed is set, otherwise
            // Database.Session.
            SQLiteConnection database = (this._Database != null) ? this._Database.Session : null;

            if (this._Database != null)
            {
                if (this._Database.ReferencesDatabaseUsed)
                {
                    database = this._Database.References.Session;
                }

                if ((database != null) && (cFieldNames != null) && (cQueryKeys != null) && (cQueryValues != null) && (cQueryKeys.Count == cQueryValues.Count))
                {
                    if (this._Database.ReferencesDatabaseUsed)
                    {
                        cVirtualProjects = this._Database.References.GetVirtualProjectsInfo(cDatabaseNames);

                        // An empty project list keeps the single-database path.
                        if (cVirtualProjects.Count > 0)
                        {
                            bMultipleDatabasesUsed = true;
                        }
                    }

                    // The caller's field names are copied, and an empty list means every column
                    // the database reports for this table.
                    if (cFieldNames.Count > 0)
                    {
                        foreach (string strFieldName in cFieldNames)
                        {
                            cSubFieldNames.Add(strFieldName);
                        }
                    }
                    else
                    {
                        cSubFieldNames = this._Database.GetTableFieldNames(TableName);
                    }

                    if (cSubFieldNames.Count > 0)
                    {
                        if (!bMultipleDatabasesUsed)
                        {
                            // On the single-database path, one level-1 query runs over the default
                            // database with no join clause.
                            sbQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), TableName, cQueryKeys, cQueryValues, cSubFieldNames, TableName, CNetSqLiteWrapper.DefaultDatabaseName(), null);
                            if (sbQuery == null)
                            {
                                // A null builder result returns early with the queries built so
                                // far, and HeaderOnly is left unset.
                                return cQueries;
                            }

                            strQuery = sbQuery.ToString();
                            cQueries.Add(strQuery, 1);

                            // The one-entry map keyed by the connection's Database name lets the
                            // loop run once with the shared per-project code.
                            cVirtualProjects = new Dictionary<string, CNetSqLiteProjectInfo>();
                            cVirtualProjects.Add(database.Database, new CNetSqLiteProjectInfo());
                        }
                        #region virtual combined and add to list
                        foreach (KeyValuePair<string, CNetSqLiteProjectInfo> cVirtualProject in cVirtualProjects)
                        {
                            if (bMultipleDatabasesUsed)
                            {
                                // For project key A the join keeps rows of A.RootOfProjects whose
                                // _Id also appears in main.RootOfProjects.
                                strUnion = string.Format(" from {0}.{1}, main.{2} where main.{3}._Id  = {4}.{5}._Id", cVirtualProject.Key, TableName, TableName, TableName, cVirtualProject.Key, TableName);

                                sbQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), TableName, cQueryKeys, cQueryValues, cSubFieldNames, TableName, cVirtualProject.Key, strUnion);
                                if (sbQuery == null)
                                {
                                    return cQueries;
                                }

                                strUnion = sbQuery.ToString();
                                cQueries.Add(strUnion, 1);
                            }

                            #region header and channels
                            if (!bHeaderOnly)
                            {
                                #region recorders

                                // The keys are copied for each project and paired by index with
                                // the unchanged cQueryValues.
                                cSubQueryKeys = new List<string>();
                                foreach (string strQueryKeyName in cQueryKeys)
                                {
                                    cSubQueryKeys.Add(string.Format("{0}", strQueryKeyName));
                                }

                                // The channel table's columns are kept in their own list so the
                                // root table's field list stays intact for the next project.
                                List<string> cChannelFieldNames = this._Database.GetTableFieldNames(RecorderChannels.TableName);

                                if (bMultipleDatabasesUsed)
                                {
                                    // Channels of project A are matched by _RecorderId to A's
                                    // RootOfProjects _Id, and that _Id must also exist in main.
                                    strSubWhere2 = string.Format(" from {0}.{1}, {2}.{3}, main.{4} where {5}.{6}._RecorderId = {7}.{8}._Id and {9}.{10}._Id = main.{11}._Id", cVirtualProject.Key, RecorderChannels.TableName, cVirtualProject.Key, TableName, TableName, cVirtualProject.Key, RecorderChannels.TableName, cVirtualProject.Key, TableName, cVirtualProject.Key, TableName, TableName);
                                }
                                else
                                {
                                    // In one database, channels are matched by _RecorderId to
                                    // RootOfProjects _Id.
                                    strSubWhere2 = string.Format(" from {0}.{1}, {2}.{3} where {4}.{5}._RecorderId = {6}.{7}._Id", cVirtualProject.Key, RecorderChannels.TableName, cVirtualProject.Key, TableName, cVirtualProject.Key, RecorderChannels.TableName, cVirtualProject.Key, TableName);
                                }

                                sbQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), TableName, cSubQueryKeys, cQueryValues, cChannelFieldNames, RecorderChannels.TableName, cVirtualProject.Key, strSubWhere2);
                                if (sbQuery == null)
                                {
                                    return cQueries;
                                }

                                strQuery = sbQuery.ToString();
                                // Each project's level-2 query follows its level-1 query.
                                cQueries.Add(strQuery, 2);
                                #endregion
                            }
                            #endregion
                        }
                        #endregion

                        // HeaderOnly is set only after all queries were built successfully.
                        cQueries.HeaderOnly = bHeaderOnly;
                    }
                }
            }

            return cQueries;
        }

        #endregion

        #region queries

        /// <summary>
        /// Returns null when Database is null or no connection is found, and the chosen connection
        /// is only tested. Otherwise it starts from a default RootOfProject, with id 0, and copies
        /// Id, Name and Flags where the row has them. A -1 from Contains keeps the default. The
        /// casts assume Int64 for Id and Flags, and cQueryResult must be non-null.
        /// </summary>
        public RootOfProject GeRootOfProjectr(CNetSqLiteQueryResult cQueryResult)
        {
            RootOfProject cRootOfProject = null;
            SQLiteConnection database = (this._Database != null) ? this._Database.Session : null;

            if (this._Database == null)
            {
                return null;
            }
            if (this._Database.ReferencesDatabaseUsed)
            {
                database = this._Database.References.Session;
            }
            if (database == null)
            {
                return null;
            }

            cRootOfProject = new RootOfProject();

            // id

            int iPos = -1;

            iPos = cQueryResult.Contains("Id");
            if (iPos != -1)
            {
                cRootOfProject.Id = (Int64)(cQueryResult.FieldValues(iPos));
            }

            // name

            iPos = cQueryResult.Contains("Name");
            if (iPos != -1)
            {
                cRootOfProject.Name = (string)(cQueryResult.FieldValues(iPos));
            }

            // flags

            iPos = cQueryResult.Contains("Flags");
            if (iPos != -1)
            {
                cRootOfProject.Flags = (Int64)(cQueryResult.FieldValues(iPos));
            }

            return cRootOfProject;

        }

        /// <summary>
        /// The results object is empty when Database, the connection or the queries are missing.
        /// Otherwise the references' project and workspace info is attached to the queries, and
        /// rows are mapped onto RootOfProject.
        /// </summary>
        public CNetSqLiteQueryResults GetSqLiteResults(CNetSqLiteQueries cQueries)
        {
            CNetSqLiteQueryResults cResults = new CNetSqLiteQueryResults();
            SQLiteConnection database = (this._Database != null) ? this._Database.Session : null;

            if (this._Database != null)
            {
                if (this._Database.ReferencesDatabaseUsed)
                {
                    database = this._Database.References.Session;
                }

                if (database != null)
                {
                    if ((cQueries != null) && (cQueries.Count > 0) && (cResults != null))
                    {
                        cQueries.VirtualProjects = this._Database.References.GetVirtualProjectsInfo(null);
                        cQueries.VirtualWorkspaces = this._Database.References.GetVirtualWorkspacesInfo();

                        CNetSqLiteWrapper.GetSqLiteQueryResults<RootOfProject>(database, cQueries, cResults);
                    }
                }
            }

            return cResults;
        }
        #endregion

        #region manipulations

        /// <summary>
        /// Replaces both ref lists with three parallel entries, Id, Name and Flags, where name i
        /// matches value i.
        /// </summary>
        bool PrepareInsertUpdateStatement(RootOfProject rootOfProject, ref List<string> cNames, ref List<object> cValues)
        {
            cNames = new List<string>();
            cValues = new List<object>();

            cNames.Add("Id");
            cValues.Add(rootOfProject.Id);

            cNames.Add("Name");
            cValues.Add(rootOfProject.Name);

            cNames.Add("Flags");
            cValues.Add(rootOfProject.Flags);

            return true;
        }

        /// <summary>
        /// Returns false for an empty table name, a null Database or a null Session, and otherwise
        /// returns the wrapper's result. It always writes through Database.Session, into the table
        /// the caller names.
        /// </summary>
        public bool AddRootOfProject(RootOfProject rootOfProjects, string strTable)
        {
            List<string> cNames = new List<string>();
            List<object> cValues = new List<object>();
            string strDatabaseFilename = string.Empty;


            if (string.IsNullOrEmpty(strTable))
            {
                return false;
            }

            if (this._Database == null)
            {
                return false;
            }

            if (this._Database.Session == null)
            {
                return false;
            }


            // adding header file to database

            if (!PrepareInsertUpdateStatement(rootOfProjects, ref cNames, ref cValues))
            {
                return false;
            }

            return CNetSqLiteWrapper.AddSqLite(this._Database.Session, strTable, cNames, cValues, null, false);
        }

        #endregion

        /// <summary>
        /// With bHeaderOnly it returns the property names from the reflection helper for
        /// RootOfProject. Otherwise it returns the table's columns from the database. The list is
        /// empty when Database or the helper is null.
        /// </summary>
        [ComVisible(false)]
        public List<string> GetRootOfProjectTableFieldNames(bool bHeaderOnly)
        {
            List<string> cFieldNames = new List<string>();
            CNetReflection<RootOfProject> cReflection = null;
            dynamic pSetters = null;

            if (this._Database != null)
            {
                pSetters = this._Database.GetObjectSetters(typeof(RootOfProject));
                if (pSetters != null)
                {
                    // pSetters is dynamic, so this conversion is checked only at run time.
                    cReflection = pSetters;
                    if (bHeaderOnly)
                    {
                        foreach (PropertyInfo cPropertyInfo in cReflection.PropertyInfos)
                        {
                            string strPropertyName = cPropertyInfo.Name;
                            cFieldNames.Add(strPropertyName);
                        }
                    }
                    else
                    {
                        return this._Database.GetTableFieldNames(RootOfProjects.TableName);
                    }
                }
            }

            return cFieldNames;
        }
    }
}
