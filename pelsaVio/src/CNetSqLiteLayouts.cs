/*
 * Stores XML layout files as blobs in a SQLite "Layouts" table, restores them to disk, and exposes
 * this to COM. A caller must set Database first, because every table operation reads its Session.
 * Query building and result reading switch to the references database's session when
 * ReferencesDatabaseUsed is set. Adding flows from AddLayout through a CManagedSqLiteLayout built
 * from a file path, then PrepareInsertUpdateStatementLayout, which serializes that file, into
 * CNetSqLiteWrapper.AddSqLite. Reading flows from BuildSqlQueries to GetSqLiteResults, then
 * WriteDatToXML for each result row, which maps named columns back onto a layout and writes the
 * Data blob out as an XML file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.CompilerServices;

using System.Data.SQLite;
using System.Data.Common;
using System.Xml;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;


namespace pelsaVio
{
    [Guid("3BA269D4-BF02-4EC3-8C17-02718A785D28")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetSqLiteLayouts
    {
        /// <summary>
        /// Connection holder for every operation; it stays null until the Database setter runs, and
        /// most methods dereference it without a check.
        /// </summary>
        private CNetSqLiteDatabase _database = null;

        private const string _strTableName = "Layouts";

        /// <summary>
        /// Column names without the underscore prefix. WriteDatToXML looks these up in query
        /// results, and the prepare methods pass them to the wrapper. The stored schema columns
        /// carry a leading "_", as the Column attributes and the CREATE TABLE rewrites show.
        /// </summary>
        private const string _cstrColVersionNumber = "VersionNumber";
        private const string _cstrColId = "Id";
        private const string _cstrColProjectId = "ProjectId";
        private const string _cstrColData = "Data";
        private const string _cstrColName = "Name";
        private const string _cstrColNameId = "NameId";
        private const string _cstrColFlags = "Flags";

        public String DatabaseFilename
        {
            get
            {
                // Yields an empty string rather than null when there is no database or no open
                // session, so COM callers can test the length.
                if (_database == null)
                {
                    return "";
                }
                else if (_database.Session == null)
                {
                    return "";
                }
                else
                {
                    return _database.Session.FileName;
                }
            }
        }

        public CNetSqLiteLayouts()
        {
        }

        /// <summary>
        /// Does no work; the class needs only Database to be set before use.
        /// </summary>
        public bool Inititalize()
        {
            return true;
        }

        public CNetSqLiteDatabase Database
        {
            get
            {
                return _database;
            }
            set
            {
                _database = value;
            }
        }

        public string TableName
        {
            get
            {
                return _strTableName;
            }
        }

        /// <summary>
        /// Creates the Layouts table when it is missing, using columns derived from
        /// CManagedSqLiteLayout's properties. It returns true if the table already exists or was
        /// created, and false if no field list came back or an ArgumentNullException was caught.
        /// </summary>
        public bool CreateTables()
        {
            bool bTernaryRetVal = false;
            try
            {
                SQLiteCommand sqLiteCommand = null;
                string cmdText = string.Empty;
                string strFields = string.Empty;
                CNetReflection<CManagedSqLiteLayout> layoutReflection = null;

                // Returning early makes repeated calls harmless; an existing table keeps its
                // current schema even if the class gained properties.
                if (CNetSqLiteWrapper.IsTableExists(Database.Session, TableName))
                {
                    return true;
                }

                // The reflection helper supplies parallel PropertyNames and PropertyTypes lists,
                // from which the wrapper builds the column definitions.
                object oLayout = Database.GetObjectSetters(typeof(CManagedSqLiteLayout));
                layoutReflection = (dynamic)oLayout;
                cmdText = "CREATE TABLE " + TableName + " (";
                strFields = CNetSqLiteWrapper.GetFields(layoutReflection.PropertyNames, layoutReflection.PropertyTypes, TableName, false);
                if (!string.IsNullOrEmpty(strFields))
                {
                    // These rewrites match only if GetFields emits definitions such as "_Id TEXT".
                    // "_ProjectId TEXT" does not contain "_Id TEXT", so the first rewrite touches
                    // only the key column. "_Name TEXT" likewise leaves "_NameId INT64" alone.
                    strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                    // Rows are tied to the Projects table, so deleting or re-keying a project
                    // cascades to its layouts.
                    strFields = strFields.Replace("_ProjectId TEXT", @"_ProjectId TEXT REFERENCES [Projects]([_Id]) ON DELETE CASCADE ON UPDATE CASCADE MATCH FULL");
                    // These DEFAULT values match what CManagedSqLiteLayout.Clear assigns (Name
                    // "None", NameId 5), so rows inserted without those columns look like a
                    // freshly cleared object.
                    strFields = strFields.Replace("_Name TEXT", "_Name TEXT NOT NULL DEFAULT None");
                    strFields = strFields.Replace("_NameId INT64", "_NameId INT64 NOT NULL DEFAULT " + 5.ToString());
                    cmdText = cmdText + strFields + ")";
                    sqLiteCommand = new SQLiteCommand(cmdText, Database.Session);
                    if (sqLiteCommand != null)
                    {
                        sqLiteCommand.ExecuteNonQuery();
                        sqLiteCommand.Dispose();
                        sqLiteCommand = null;
                        bTernaryRetVal = true;
                    }
                }
                // Reached with a live command only if ExecuteNonQuery threw. That can happen only
                // for ArgumentNullException, since other exceptions leave the method.
                if (sqLiteCommand != null)
                {
                    sqLiteCommand.Dispose();
                    sqLiteCommand = null;
                }

            }
            catch (System.ArgumentNullException argEx)
            {
                Logger.Error(argEx, 192, "CreateTables");
                bTernaryRetVal = false;
            }
            return bTernaryRetVal;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public bool DeleteSqLiteLayouts()
        {
            bool bRetVal = false;
            List<string> listCommands = new List<string>();
            string sqLiteCommand = string.Empty;
            if (Database != null)
            {
                if (Database.Session != null)
                {
                    if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(TableName, "", "", ref sqLiteCommand))
                    {
                        listCommands.Add(sqLiteCommand);
                        bRetVal = CNetSqLiteWrapper.ExecuteTransactionsList(Database.Session, listCommands);
                    }

                }
            }
            return bRetVal;
        }

        [System.Runtime.InteropServices.ComVisible(false)]
        public CNetSqLiteQueries BuildSqlQueries(
                                                            List<string> databaseNames
                                                          , List<string> fieldNames
                                                          , List<string> queryKeys
                                                          , List<string> queryValues
                                                        )
        {
            CNetSqLiteQueries queries = new CNetSqLiteQueries();
            string strSQLCmd = string.Empty;
            string strWhere = string.Empty;
            StringBuilder query = null;


            List<string> listFields = new List<string>();
            bool bIsReferencesDatabaseUsed = false;
            Dictionary<string, CNetSqLiteProjectInfo> virtualProjectsInfo = null;
            // The session chosen here is read only in the single-query branch, to key the
            // one-entry project map.
            var session = this.Database.Session;
            string strDbFrom = string.Empty;
            if (this.Database.ReferencesDatabaseUsed)
            {
                session = this._database.References.Session;
            }

            if(Database.ReferencesDatabaseUsed)
            {
                virtualProjectsInfo = Database.References.GetVirtualProjectsInfo(databaseNames);
                // Virtual projects turn on the per-project branch only when the references lookup
                // returns at least one entry; an empty map falls back to the single
                // default-database query.
                if(virtualProjectsInfo.Count > 0)
                {
                    bIsReferencesDatabaseUsed = true;
                }
            }

                if (fieldNames.Count > 0)
            {
                foreach (var strFieldName in fieldNames)
                {
                    listFields.Add(strFieldName);
                }
            }
            else
            {
                // Reads the real column list when the caller asked for none; if the table has no
                // columns, nothing is built and HeaderOnly keeps its initial value.
                listFields = Database.GetTableFieldNames(TableName);
            }

            if (listFields.Count > 0)
            {
                    if (!bIsReferencesDatabaseUsed)
                {
                        query = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), 
                                                            TableName, queryKeys, queryValues, listFields, TableName,
                                                                CNetSqLiteWrapper.DefaultDatabaseName(), null);
                        if (query != null)
                        {
                            strSQLCmd = query.ToString();
                            queries.Add(strSQLCmd, 1);
                            virtualProjectsInfo = new Dictionary<string, CNetSqLiteProjectInfo>();
                            virtualProjectsInfo.Add(session.Database, new CNetSqLiteProjectInfo());
                        }
                        else
                        {
                            // A null query ends building at once, returning whatever was added so
                            // far with HeaderOnly not set to false.
                            return queries;
                        }
                    }
                else
                {
                    foreach (var virtualProject in virtualProjectsInfo)
                    {
                                // For a project key "p1" this yields " from p1.Layouts,
                                // main.Layouts where main.Layouts._Id  = p1.Layouts._Id", so only
                                // layouts present in both databases are returned.
                                strDbFrom = string.Format(" from {0}.{1}, main.{2} where main.{3}._Id  = {4}.{5}._Id", virtualProject.Key, TableName, TableName, TableName, virtualProject.Key, TableName);
                                query = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(), 
                                                                    TableName, queryKeys, queryValues, listFields, TableName,
                                                                        virtualProject.Key, strDbFrom);

                                if (query != null)
                        {
                                    strSQLCmd = query.ToString();
                                    queries.Add(strSQLCmd, 1);
                        }
                                else
                                {
                                    return queries;
                                } 
                            }
                }
                // Set only once at least one field was available and every query built
                // successfully.
                queries.HeaderOnly = false;
            }
            return queries;
        }

        /// <summary>
        /// Runs the prepared queries on the main session, or on the references session when that is
        /// in use, and fills a new result set. It returns an empty result set when there is no
        /// database, session or query.
        /// </summary>
        public CNetSqLiteQueryResults GetSqLiteResults(CNetSqLiteQueries queries)
        {
            CNetSqLiteQueryResults queryResults = new CNetSqLiteQueryResults();

            SQLiteConnection session = null;
            if (this._database != null)
            {
                session = this._database.Session;
                if (this._database.ReferencesDatabaseUsed)
                {
                    session = this._database.References.Session;
                    }

                if ((session != null) && queries != null  && (queries.Count > 0) && (queryResults != null))
                    {
                    // Every run refreshes the virtual project map from the references database,
                    // passing null as the name filter, so the wrapper sees the current set of
                    // attached projects.
                    queries.VirtualProjects = this._database.References.GetVirtualProjectsInfo(null);
                    CNetSqLiteWrapper.GetSqLiteQueryResults<CManagedSqLiteLayout>(session, queries, queryResults);
                    }
            }
            return queryResults;
        }

        /// <summary>
        /// Turns one result row into a CManagedSqLiteLayout and writes the row's Data blob to
        /// strFile as XML. Columns missing from the row keep the defaults from Clear. The returned
        /// object's Data property stays null, because the blob goes only to the file.
        /// </summary>
        public CManagedSqLiteLayout WriteDatToXML(CNetSqLiteQueryResult queryResult, string strFile)
        {
            CManagedSqLiteLayout retVal = null;

            var session = this.Database.Session;

            if(this._database.ReferencesDatabaseUsed)
            {
                session = this.Database.References.Session;
            }

            // The session is checked here but not used further in this method; a missing session
            // still aborts before any file is touched.
            if (session == null)
            {
                throw new ArgumentNullException();
            }

            retVal = new CManagedSqLiteLayout();
            if (retVal != null)
            {
                int fieldNameIndex = -1;

                fieldNameIndex = queryResult.Contains(_cstrColVersionNumber);
                if (fieldNameIndex != -1)
                {
                    // SQLite returns the integer column as Int64; the casts below assume that type.
                    retVal.VersionNumber = Convert.ToInt32(queryResult.FieldValues(fieldNameIndex));
                }

                fieldNameIndex = queryResult.Contains(_cstrColId);
                if (fieldNameIndex != -1)
                {
                    // These direct casts expect TEXT columns as string and integer columns as
                    // Int64. A database NULL in these columns makes the cast fail rather than
                    // yield a default.
                    retVal.Id = (string)queryResult.FieldValues(fieldNameIndex);
                }

                fieldNameIndex = queryResult.Contains(_cstrColProjectId);
                if (fieldNameIndex != -1)
                {
                    retVal.ProjectId = (string)queryResult.FieldValues(fieldNameIndex);
                }

                fieldNameIndex = queryResult.Contains(_cstrColName);
                if (fieldNameIndex != -1)
                {
                    retVal.Name = (string)queryResult.FieldValues(fieldNameIndex);
                }

                fieldNameIndex = queryResult.Contains(_cstrColNameId);
                if (fieldNameIndex != -1)
                {
                    retVal.NameId = (Int64)queryResult.FieldValues(fieldNameIndex);
                }

                fieldNameIndex = queryResult.Contains(_cstrColFlags);
                if (fieldNameIndex != -1)
                {
                    retVal.Flags = (Int64)queryResult.FieldValues(fieldNameIndex);
                }

                fieldNameIndex = queryResult.Contains(_cstrColData);
                if (fieldNameIndex != -1)
                {
                    Object val = queryResult.FieldValues(fieldNameIndex);
                    if (val != null)
                    {
                        // Only a byte-array value is written out. A NULL or non-blob Data value
                        // leaves strFile untouched, and DeserializeData's return value is ignored.
                        if (val.GetType() == typeof(Byte[]))
                        {
                            byte[] arrBytes = (Byte[])val;
                            if (arrBytes != null)
                            {
                                this.DeserializeData(arrBytes, strFile);
                            }
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Fills parallel name and value lists for an insert. Position matters, because
        /// AddSqLiteLayout reads values[1] as the row Id. The Data value is the serialized XML of
        /// OriginalFileName, or null when that file does not exist.
        /// </summary>
        private bool PrepareInsertUpdateStatementLayout(CManagedSqLiteLayout layout, ref List<string> names,
                                                                                            ref List<object> values)
        {

            names = new List<string>();
            values = new List<object>();

            names.Add(_cstrColVersionNumber);
            values.Add(layout.VersionNumber);

            names.Add(_cstrColId);
            values.Add(layout.Id);

            names.Add(_cstrColProjectId);
            values.Add(layout.ProjectId);

            names.Add(_cstrColName);
            values.Add(layout.Name);

            names.Add(_cstrColData);
            values.Add(SerializeData(layout.OriginalFileName));

            names.Add(_cstrColNameId);
            values.Add(layout.NameId);

            names.Add(_cstrColFlags);
            values.Add(layout.Flags);

            return true;
        }
        /// <summary>
        /// Builds a one-column list holding just the re-serialized Data, so an update replaces only
        /// the stored XML.
        /// </summary>
        private bool PrepareLayoutDataUpdateStatement(CManagedSqLiteLayout layout, ref List<string> names,
                                                                                    ref List<object> values)
        {

            names = new List<string>();
            values = new List<object>();
            names.Add(_cstrColData);
            values.Add(SerializeData(layout.OriginalFileName));
            return true;
        }

        /// <summary>
        /// Replaces the Data blob of every row whose _Name equals layout.Name and returns the
        /// number of rows changed. BuildUpdateRequest places its parameter values into this
        /// command's Parameters before the text is assigned. Exceptions propagate after the command
        /// is disposed.
        /// </summary>
        public int UpdateSqLiteLayoutData(CNetSqLiteLayouts.CManagedSqLiteLayout layout)
        {
            int nRetVal = 0;
            SQLiteCommand sqLiteCommand = null;

            try
            {
                List<string> names = null;
                List<object> values = null;

                sqLiteCommand = new SQLiteCommand(Database.Session);
                PrepareLayoutDataUpdateStatement(layout, ref names, ref values);

                string fieldNameInWhere = "_Name";
                string fielValueInWhere = layout.Name;


                string strSqLiteCommand
                                = CNetSqLiteWrapper.BuildUpdateRequest(
                                                    TableName,
                                                    names,
                                                    values,
                                                    fieldNameInWhere,
                                                    fielValueInWhere,
                                                    sqLiteCommand.Parameters).ToString();

                sqLiteCommand.CommandText = strSqLiteCommand;
                nRetVal = sqLiteCommand.ExecuteNonQuery();
            }
            finally
            {
                if (sqLiteCommand != null)
                {
                    sqLiteCommand.Dispose();
                    sqLiteCommand = null;
                }
            }

            return nRetVal;
        }

        /// <summary>
        /// Inserts the layout and returns its generated Id, or an empty string when the wrapper
        /// reports failure.
        /// </summary>
        public string AddSqLiteLayout(CManagedSqLiteLayout layout)
        {
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            PrepareInsertUpdateStatementLayout(layout, ref names, ref values);
            bool bRetVal = CNetSqLiteWrapper.AddSqLite(_database.Session,
                                                       TableName,
                                                       names,
                                                       values,
                                                       _cstrColName, false);
            if (!bRetVal)
                return string.Empty;

            // Index 1 is the Id, because PrepareInsertUpdateStatementLayout adds VersionNumber
            // first and Id second.
            return (string)values[1];
        }

        /// <summary>
        /// Loads the file as XML and rewrites it into a UTF-8 byte array, so malformed XML throws
        /// here rather than being stored. It returns null when the file does not exist, and that
        /// null becomes the stored Data value.
        /// </summary>
        public byte[] SerializeData(string xmlFile)
        {
            byte[] bytes = null;
            String data = string.Empty;
            string strXMLFilename = xmlFile;
            if (!File.Exists(strXMLFilename))
            {
                return null;
            }

            MemoryStream memoryStream = new MemoryStream();
            var xmlDocument = XDocument.Load(strXMLFilename);

            using (XmlTextWriter writer = new XmlTextWriter(memoryStream, Encoding.UTF8))
            {
                xmlDocument.WriteTo(writer);
                writer.Flush();
                memoryStream.Position = 0L;
                // ToArray copies the whole buffer regardless of Position.
                bytes = memoryStream.ToArray();
            }
            memoryStream.Dispose();
            return bytes;

        }

        /// <summary>
        /// Parses the bytes as XML and saves them to xmlFile, replacing any existing file. Null or
        /// empty input returns false without touching the file.
        /// </summary>
        public bool DeserializeData(byte[] arrBytes, string xmlFile)
        {
            if (arrBytes == null)
            {
                return false;
            }

            if (arrBytes.Length == 0)
            {
                return false;
            }

            MemoryStream memoryStream = new MemoryStream(arrBytes);
            string strFile = xmlFile;
            // The old file is removed before parsing; if the bytes are not valid XML, Load throws
            // and the target is left absent.
            if (File.Exists(strFile))
            {
                File.Delete(strFile);
            }
            var xmlDocument = XDocument.Load(memoryStream);
            xmlDocument.Save(strFile);

            memoryStream.Dispose();
            return true;
        }

        /// <summary>
        /// Adds the file at layoutFilename as a new layout in project projID. With an empty name,
        /// "layouts/Main.xml" gives the name "Main". It returns the new Id or an empty string.
        /// </summary>
        public string AddLayout(string layoutFilename, string projID, string layoutName)
        {
            if (string.IsNullOrEmpty(layoutName))
            {
                layoutName = Path.GetFileNameWithoutExtension(layoutFilename);
            }
            CManagedSqLiteLayout NewLayout = new CManagedSqLiteLayout(projID, layoutFilename, layoutName);
            return AddSqLiteLayout(NewLayout);
        }

        /// <summary>
        /// Replaces the stored XML of the layouts named layoutName with the content of
        /// layoutFilename. The temporary layout gets a fresh Id and the given projID, but the
        /// update matches on name only, so neither value reaches the database. It returns true when
        /// at least one row changed.
        /// </summary>
        public bool UpdateLayoutDataByName(string layoutFilename, string projID, string layoutName)
        {
            if (string.IsNullOrEmpty(layoutName))
            {
                layoutName = Path.GetFileNameWithoutExtension(layoutFilename);
            }
            CManagedSqLiteLayout tmpLayoutToUpdate = new CManagedSqLiteLayout(projID, layoutFilename, layoutName);
            int rowsAffected = UpdateSqLiteLayoutData(tmpLayoutToUpdate);
            if (rowsAffected == 0)
                return false;

            return true;
        }

        /// <summary>
        /// Deletes every row whose _Name equals name inside its own transaction and returns the
        /// count. It returns -1 when there is no database or session.
        /// </summary>
        public int DeleteSqLiteLayoutByName(string name)
        {
            if (Database == null)
                return -1;

            if (Database.Session == null)
                return -1;

            int nRowsAffected = 0;

            using (SQLiteTransaction transaction = Database.Session.BeginTransaction())
            {
                using (SQLiteCommand command = new SQLiteCommand(string.Format("delete from {0} where _Name = @name", _strTableName), Database.Session))
                {
                    // A null name is bound as an empty string, so it matches only rows with an
                    // empty name rather than none or all.
                    command.Parameters.AddWithValue("@name", name ?? string.Empty);
                    nRowsAffected = command.ExecuteNonQuery();
                }

                // If ExecuteNonQuery throws, Commit is skipped and disposing the transaction rolls
                // the delete back.
                transaction.Commit();
            }

            return nRowsAffected;
        }

        /// <summary>
        /// Row model for the Layouts table. Column attributes map properties to the
        /// underscore-prefixed columns, and CreateTables derives the schema from these properties.
        /// </summary>
        [Table(Name = "Layouts")]
        public class CManagedSqLiteLayout
        {
            private const Int32 _VERSION1 = 20140114;

            public CManagedSqLiteLayout()
            {
                this.Clear();
            }

            /// <summary>
            /// Builds a layout ready to insert. It starts from Clear's defaults, then assigns a new
            /// Id and the project, source file and name.
            /// </summary>
            public CManagedSqLiteLayout(string strProjectId,
                        string strOriginalFileName,
                        string strName)
            {
                this.Clear();

                Id = DBHelper.CreateNewId();
                ProjectId = strProjectId;
                OriginalFileName = strOriginalFileName;
                Flags = ProjectBrowserHelper.FlagsDefaultValue;

                Name = strName;
                // This exact name also sets the bit with value 8 in Flags, on top of the default
                // flags.
                if (Name == "this_is_the_current_layout")
                {
                    Flags = Flags | 8L;
                }
            }

            [Column(Name = "_VersionNumber")]
            public Int32 VersionNumber { get; set; }
            [Column(Name = "_Id")]
            public String Id { get; set; }
            [Column(Name = "_ProjectId")]
            public String ProjectId { get; set; }
            [Column(Name = "_Name")]
            public String Name { get; set; }
            /// <summary>
            /// Has no Column attribute; it is the source path that SerializeData reads when Data is
            /// prepared for insert or update.
            /// </summary>
            internal String OriginalFileName { get; set; }
            [Column(Name = "_Data")]
            public byte[] Data { get; set; }
            [Column(Name = "_NameId")]
            public Int64 NameId { get; set; }
            [Column(Name = "_Flags")]
            public Int64 Flags { get; set; }

            /// <summary>
            /// Resets every property to its default. The parameterless constructor calls it, so
            /// reading a row starts from these values. Name "None" and NameId 5 match the DEFAULT
            /// clauses in CreateTables.
            /// </summary>
            public void Clear()
            {
                VersionNumber = _VERSION1;
                Id = String.Empty;
                ProjectId = String.Empty;
                Name = "None";
                OriginalFileName = RegistryItem.ConfigDefaultsCurrentLayoutsFile;
                Data = null;
                NameId = 5L;
                Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }
        }
    }
}
