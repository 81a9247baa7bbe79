/*
 * Maps rows of the Recorders table to the nested Recorder type and back, through the
 * CNetSqLiteDatabase held in Database, which must be set before any other call. BuildSqlQueries
 * produces numbered SQL strings. Level 1 selects recorder rows and level 2, unless only headers
 * are wanted, selects their RecorderChannels rows, with one pair per attached project when the
 * references database lists any. GetSqLiteResults runs such a query set. GetRecorder turns one
 * result row into a Recorder and keeps defaults for absent fields. AddRecorder goes the other way,
 * flattening a Recorder into parallel name and value lists for an insert.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Data.SQLite;

namespace pelsaVio
{
    [Guid("A6AB5C3E-E44A-4A43-9DFC-87692F37063B"),
    ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]

    public class Recorders
    {

        // fields

        #region "fields"

        private CNetSqLiteDatabase _Database = null;

        #endregion

        // properties

        #region "properties"

        [Table(Name = "Recorders")]
        public class Recorder
        {
            /// <summary>
            /// Static readonly fields initialize in textual order, so _VERSION1 must stay declared
            /// before _VERSION. If the two were swapped, _VERSION would read 0.
            /// </summary>
            private static readonly Int32 _VERSION1 = 20150715;

            /// <summary>
            /// This is the value Clear stamps into VersionNumber and Version returns, and it equals
            /// _VERSION1.
            /// </summary>
            private static readonly Int32 _VERSION = _VERSION1;

            /// <summary>
            /// Each Column attribute ties a property to a column named with a leading underscore.
            /// The joins in BuildSqlQueries use _Id here and _RecorderId in RecorderChannels.
            /// </summary>
            [Column(Name = "_Id")]
            public string Id { get; set; }

            [Column(Name = "_WorkspaceId")]
            public string WorkspaceId { get; set; }

            [Column(Name = "_Name")]
            public string Name { get; set; }

            [Column(Name = "_FullPathName")]
            public string FullPathName { get; set; }

            [Column(Name = "_NumberOfMeasurements")]
            public Int64 NumberOfMeasurements { get; set; }

            [Column(Name = "_BlockSizeOfMeasurement")]
            public Int64 BlockSizeOfMeasurement { get; set; }

            [Column(Name = "_TimeOfMeasurement")]
            public System.DateTime TimeOfMeasurement { get; set; }

            [Column(Name = "_FileSize")]
            public Int64 FileSize { get; set; }

            [Column(Name = "_OverviewFileSize")]
            public Int64 OverviewFileSize { get; set; }

            [Column(Name = "_VersionNumber")]
            public Int32 VersionNumber { get; set; }

            [Column(Name = "_NameId")]
            public Int64 NameId { get; set; }

            [Column(Name = "_Flags")]
            public Int64 Flags { get; set; }

            static public Int32 Version { get { return _VERSION;  } }

            /// <summary>
            /// Resets every property. Strings become empty rather than null, sizes become zero,
            /// TimeOfMeasurement becomes the current local time and VersionNumber becomes Version.
            /// NameId and Flags get fixed defaults.
            /// </summary>
            public void Clear()
            {
                Id = string.Empty;

                WorkspaceId = string.Empty;

                Name = string.Empty;

                FullPathName = string.Empty;

                NumberOfMeasurements = 0;

                BlockSizeOfMeasurement = 0;

                TimeOfMeasurement = DateTime.Now;

                FileSize = 0;

                OverviewFileSize = 0;

                VersionNumber = _VERSION;

                NameId = 9;

                Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }

            /// <summary>
            /// Running Clear gives each new Recorder the defaults that GetRecorder later overwrites
            /// field by field.
            /// </summary>
            public Recorder()
            {
                Clear();
            }
        }

        /// <summary>
        /// This fixed table name is used for every query built here and matches the Table attribute
        /// on Recorder.
        /// </summary>
        public static string TableName { get { return "Recorders";  } }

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
        /// Plain holder for the connection wrapper. Nothing here opens or closes it, and every
        /// method reads it.
        /// </summary>
        public CNetSqLiteDatabase Database
        {
            get { return _Database; }
            set { _Database = value; }
        }

        #endregion

        // construction / destruction

        #region "construction / destruction"

        public bool CreateTables()
        {
            // Runs the helper's create statement on Database.Session, which is not null-checked
            // here. It returns true only when ExecuteNonQuery reports 0 affected rows, and false
            // for any other count. Exceptions from the command reach the caller.
            using (SQLiteCommand sqlCreateCommand = new SQLiteCommand(ProjectBrowserHelper.RecordersTableCreate, this.Database.Session))
            {
                if (sqlCreateCommand.ExecuteNonQuery() == 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// An empty query set comes back when Database is null, no connection is found, any of the
        /// three lists is null, or the key and value counts differ. Without references and with
        /// bHeaderOnly false, the result is one level-1 query plus one level-2 query. With
        /// references listing projects A and B, it is A's pair and then B's pair, 4 queries in all,
        /// or 2 queries if bHeaderOnly is true.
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

                        // Only a non-empty project list switches to the multi-database joins. An
                        // empty list falls back to the single-database path on the chosen
                        // connection.
                        if (cVirtualProjects.Count > 0)
                        {
                            bMultipleDatabasesUsed = true;
                        }
                    }

                    // The caller's field names are copied. An empty list means every column the
                    // database reports for the Recorders table.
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
                        #region virtual
                        if (!bMultipleDatabasesUsed)
                        {
                            // On the single-database path, one level-1 query runs over the default
                            // database with no join clause.
                            sbQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), TableName, cQueryKeys, cQueryValues, cSubFieldNames, TableName, CNetSqLiteWrapper.DefaultDatabaseName(), null);
                            if (sbQuery == null)
                            {
                                // A null builder result ends the method early. The caller gets
                                // whatever was already added, and HeaderOnly is not set.
                                return cQueries;
                            }

                            strQuery = sbQuery.ToString();
                            cQueries.Add(strQuery, 1);

                            // A one-entry map keyed by the connection's Database name lets the
                            // loop below run once with the same per-project code.
                            cVirtualProjects = new Dictionary<string, CNetSqLiteProjectInfo>();
                            cVirtualProjects.Add(database.Database, new CNetSqLiteProjectInfo());
                        }
                        #endregion
                        #region virtual combined and add to list
                        foreach (KeyValuePair<string, CNetSqLiteProjectInfo> cVirtualProject in cVirtualProjects)
                        {
                            if (bMultipleDatabasesUsed)
                            {
                                // For project key A this gives " from A.Recorders, main.Recorders
                                // where main.Recorders._Id  = A.Recorders._Id". The inner join
                                // keeps only recorders whose _Id also exists in main.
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

                                // A fresh copy of the keys is built for each project and is passed
                                // with the unchanged cQueryValues, so keys and values stay paired
                                // by index.
                                cSubQueryKeys = new List<string>();
                                foreach (string strQueryKeyName in cQueryKeys)
                                {
                                    cSubQueryKeys.Add(string.Format("{0}", strQueryKeyName));
                                }

                                // The channel table's columns are kept in their own list so the
                                // recorder table's field list stays intact for the next project.
                                List<string> cChannelFieldNames = this._Database.GetTableFieldNames(RecorderChannels.TableName);

                                if (bMultipleDatabasesUsed)
                                {
                                    // Channels of project A link to A's recorders by _RecorderId,
                                    // and those recorders must also exist in main with the same
                                    // _Id.
                                    strSubWhere2 = string.Format(" from {0}.{1}, {2}.{3}, main.{4} where {5}.{6}._RecorderId = {7}.{8}._Id and {9}.{10}._Id = main.{11}._Id", cVirtualProject.Key, RecorderChannels.TableName, cVirtualProject.Key, TableName, TableName, cVirtualProject.Key, RecorderChannels.TableName, cVirtualProject.Key, TableName, cVirtualProject.Key, TableName, TableName);
                                }
                                else
                                {
                                    strSubWhere2 = string.Format(" from {0}.{1}, {2}.{3} where {4}.{5}._RecorderId = {6}.{7}._Id", cVirtualProject.Key, RecorderChannels.TableName, cVirtualProject.Key, TableName, cVirtualProject.Key, RecorderChannels.TableName, cVirtualProject.Key, TableName);
                                }

                                sbQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), TableName, cSubQueryKeys, cQueryValues, cChannelFieldNames, RecorderChannels.TableName, cVirtualProject.Key, strSubWhere2);
                                if (sbQuery == null)
                                {
                                    return cQueries;
                                }

                                strQuery = sbQuery.ToString();
                                // Within each project, the level-1 query is added before the
                                // level-2 query.
                                cQueries.Add(strQuery, 2);

                                #endregion
                            }
                            #endregion
                        }
                        #endregion

                        // HeaderOnly is set only after all queries were built, because the early
                        // returns skip this line.
                        cQueries.HeaderOnly = bHeaderOnly;
                    }
                }
            }

            return cQueries;
        }

        #endregion

        #region queries

        /// <summary>
        /// Returns null when Database is null or no connection is found. The chosen connection is
        /// only tested, never used. Otherwise it starts from a default Recorder and copies each
        /// field found by name in the row. Contains yields -1 for an absent name, so that field
        /// keeps its default. The casts assume each stored value already has the property's type,
        /// for example Int32 for VersionNumber and Int64 for FileSize. cQueryResult must be
        /// non-null.
        /// </summary>
        public Recorder GetRecorder(CNetSqLiteQueryResult cQueryResult)
        {
            Recorder cRecorder = null;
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

            cRecorder = new Recorder();

            int iPos = -1;

            // version number

            iPos = cQueryResult.Contains("VersionNumber");
            if (iPos != -1)
            {
                cRecorder.VersionNumber = (int)(cQueryResult.FieldValues(iPos));
            }

            // id

            iPos = cQueryResult.Contains("Id");
            if (iPos != -1)
            {
                cRecorder.Id = (string)(cQueryResult.FieldValues(iPos));
            }

            // id of workspace

            iPos = cQueryResult.Contains("WorkspaceId");
            if (iPos != -1)
            {
                cRecorder.WorkspaceId = (string)(cQueryResult.FieldValues(iPos));
            }

            // name

            iPos = cQueryResult.Contains("Name");
            if (iPos != -1)
            {
                cRecorder.Name = (string)(cQueryResult.FieldValues(iPos));
            }

            // full path name

            iPos = cQueryResult.Contains("FullPathName");
            if (iPos != -1)
            {
                cRecorder.FullPathName = (string)(cQueryResult.FieldValues(iPos));
            }

            // NumberOfMeasurements

            iPos = cQueryResult.Contains("NumberOfMeasurements");
            if (iPos != -1)
            {
                cRecorder.NumberOfMeasurements = (Int64)(cQueryResult.FieldValues(iPos));
            }

            // BlockSizeOfMeasurement

            iPos = cQueryResult.Contains("BlockSizeOfMeasurement");
            if (iPos != -1)
            {
                cRecorder.BlockSizeOfMeasurement = (Int64)(cQueryResult.FieldValues(iPos));
            }

            // TimeOfMeasurement

            iPos = cQueryResult.Contains("TimeOfMeasurement");
            if (iPos != -1)
            {
                cRecorder.TimeOfMeasurement = (DateTime)(cQueryResult.FieldValues(iPos));
            }

            // FileSize

            iPos = cQueryResult.Contains("FileSize");
            if (iPos != -1)
            {
                cRecorder.FileSize = (Int64)(cQueryResult.FieldValues(iPos));
            }

            // OverviewFileSize

            iPos = cQueryResult.Contains("OverviewFileSize");
            if (iPos != -1)
            {
                cRecorder.OverviewFileSize = (Int64)(cQueryResult.FieldValues(iPos));
            }

            // NameId

            iPos = cQueryResult.Contains("NameId");
            if (iPos != -1)
            {
                cRecorder.NameId = (Int64)(cQueryResult.FieldValues(iPos));
            }

            // Flags

            iPos = cQueryResult.Contains("Flags");
            if (iPos != -1)
            {
                cRecorder.Flags = (Int64)(cQueryResult.FieldValues(iPos));
            }


            return cRecorder;

        }

        /// <summary>
        /// A results object always comes back, and it is empty when Database, the connection or the
        /// queries are missing. Before running, the project and workspace info of
        /// Database.References is attached to the query set. The generic wrapper then maps the rows
        /// onto Recorder and fills cResults.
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
                        CNetSqLiteWrapper.GetSqLiteQueryResults<Recorder>(database, cQueries, cResults);
                    }
                }
            }

            return cResults;
        }
        #endregion

        #region manipulations

        /// <summary>
        /// Replaces both lists passed by ref with twelve parallel entries, where name i matches
        /// value i. The names are property names without the underscore column prefix.
        /// </summary>
        bool PrepareInsertUpdateStatement(Recorder recorder, ref List<string> cNames, ref List<object> cValues)
        {
            cNames = new List<string>();
            cValues = new List<object>();

            cNames.Add("VersionNumber");
            cValues.Add(recorder.VersionNumber);

            cNames.Add("Id");
            cValues.Add(recorder.Id);

            cNames.Add("WorkspaceId");
            cValues.Add(recorder.WorkspaceId);

            cNames.Add("Name");
            cValues.Add(recorder.Name);

            cNames.Add("FullPathName");
            cValues.Add(recorder.FullPathName);

            cNames.Add("NumberOfMeasurements");
            cValues.Add(recorder.NumberOfMeasurements);

            cNames.Add("BlockSizeOfMeasurement");
            cValues.Add(recorder.BlockSizeOfMeasurement);

            cNames.Add("TimeOfMeasurement");
            cValues.Add(recorder.TimeOfMeasurement);

            cNames.Add("FileSize");
            cValues.Add(recorder.FileSize);

            cNames.Add("OverviewFileSize");
            cValues.Add(recorder.OverviewFileSize);

            cNames.Add("NameId");
            cValues.Add(recorder.NameId);

            cNames.Add("Flags");
            cValues.Add(recorder.Flags);

            return true;
        }

        /// <summary>
        /// Returns false for an empty table name, a null Database or a null Session, and otherwise
        /// returns the wrapper's result. Unlike the read methods, it always writes to
        /// Database.Session and not to the references session. The caller picks the target table
        /// through strTable, and recorder must be non-null.
        /// </summary>
        public bool AddRecorder(Recorder recorder, string strTable)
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

            // adding recorder to database

            if (!PrepareInsertUpdateStatement(recorder, ref cNames, ref cValues))
            {
                return false;
            }

            return CNetSqLiteWrapper.AddSqLite(this._Database.Session, strTable, cNames, cValues, null, false);
        }

        #endregion

        /// <summary>
        /// With bHeaderOnly it returns Recorder's property names from the reflection helper that
        /// Database supplies. Otherwise it returns the Recorders table's columns as the database
        /// reports them. The list is empty when Database is null or no helper exists.
        /// </summary>
        [ComVisible(false)]
        public List<string> GetRecorderTableFieldNames(bool bHeaderOnly)
        {
            List<string> cFieldNames = new List<string>();
            CNetReflection<Recorder> cReflection = null;
            dynamic pSetters = null;

            if (this._Database != null)
            {
                pSetters = this._Database.GetObjectSetters(typeof(Recorder));
                if (pSetters != null)
                {
                    // pSetters is dynamic, so this conversion to CNetReflection<Recorder> is
                    // checked only at run time.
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
                        return this._Database.GetTableFieldNames(Recorders.TableName);
                    }
                }
            }

            return cFieldNames;
        }
    }
}
