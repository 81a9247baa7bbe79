/*
 * Copies project and setup data between SQLite project databases and loads setup files into a
 * database. Most methods create their own CNetSqLiteDatabase, connect it to the file they are
 * given, and close it in a finally block. MasterCurrentOrSelectedIds reads the current or selected
 * ids from the reference database named by RegistryItem.ReferenceDatabaseFile, and the copy
 * routines use those ids to choose and re-parent rows. ImportExportSOP5Net copies workspaces,
 * measurements, modes, geometry and recorders, and on import passes the setup rows to
 * LoadSaveSOS5NetFromDatabase. LoadSaveSOS5Net wraps that same routine in its own transaction.
 * LoadSetupFile chooses between an unmanaged wrapper and LoadSaveSOS5Net by file extension.
 */
using System;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using zalteNia;
using pelsaVio;
using ELSAVIO.Common.Logging;

namespace ELSAVIO.Project
{
    /// <summary>
    /// Holds only static members. Each database method opens its own CNetSqLiteDatabase, except
    /// LoadSaveSOS5NetFromDatabase, which works on the two connections passed in.
    /// </summary>
    public class CNetFileAddins
    {
        #region Variables
        /// <summary>
        /// Compared with the lowercased result of Path.GetExtension in LoadSetupFile, so it must
        /// stay lowercase and keep the leading dot. It is exposed read-only through
        /// SOS5LowerExtCheck.
        /// </summary>
        private static string _cstrSOS5LowerExtCheck = ".sos5";
        /// <summary>
        /// Matched only by exact equality after lowercasing, so "x.SOS" takes this branch while
        /// "x.sos5" does not.
        /// </summary>
        private const string _cstrSetupLowerExtCheck = ".sos";

        #endregion

        #region Private Functions

        /// <summary>
        /// Returns its argument unchanged. LoadSetupFile wraps its error message formats in it
        /// before String.Format fills in the file name.
        /// </summary>
        private static string TT(string strText)
        {
            return (strText);
        }

        #endregion



        #region Properties

        /// <summary>
        /// Gives other code read-only access to the ".sos5" extension that LoadSetupFile uses to
        /// pick its copy branch.
        /// </summary>
        public static string SOS5LowerExtCheck
        {
            get { return (_cstrSOS5LowerExtCheck); }
        }
        #endregion

        #region Private Functions

        /// <summary>
        /// Opens strDBFile, finds the rows of Workspaces or Setups whose _Id equals strId, and
        /// returns the Name of the last one, since each matching row overwrites strValue. It
        /// returns an empty string when the connection fails, when no row matches, or when eTable
        /// is any other table. Only Column.Name is supported; another column throws
        /// NotImplementedException, but only once a row has matched.
        /// </summary>
        internal static string GetById(string strDBFile, string strId, Table eTable = Table.Workspaces, Column eCol = Column.Name)
        {
            CNetSqLiteDatabase SqLiteDatabase = null;
            // Stays empty unless a matching row is read, and that empty string is what callers get
            // for any miss.
            string strValue = string.Empty;

            try
            {
                SqLiteDatabase = new CNetSqLiteDatabase();
                SqLiteDatabase.Initialize();
                SqLiteDatabase.Connect(strDBFile);
                // A failed connection raises no error here; the method simply returns the empty
                // default.
                if (SqLiteDatabase.IsConnected)
                {
                    if (eTable == Table.Workspaces)
                    {
                        var colList = new System.Collections.Generic.List<string>();
                        var valueList = new System.Collections.Generic.List<string>();

                        // The filter is built as a column list and a value list with one entry
                        // each: the _Id column and strId.
                        colList.Add(ColumnsCommonlyUsed._Id.ToString());
                        valueList.Add(strId);
                        // Two empty lists come first and the _Id filter pair second. The workspace
                        // call passes no final flag, while the setup call below adds true.
                        CNetSqLiteQueries Queries = SqLiteDatabase.Workspaces.BuildSqlQueries(new System.Collections.Generic.List<string>(), new System.Collections.Generic.List<string>(), colList, valueList);
                        CNetSqLiteQueryResults Results = SqLiteDatabase.Workspaces.GetSqLiteResults(Queries);
                        foreach (CNetSqLiteQueryResult Result in Results)
                        {
                            var tempWorkspace = SqLiteDatabase.Workspaces.GetSqLiteWorkspace(Result);
                            // A row that cannot be turned into a workspace object is treated as an
                            // error; the finally block still closes the connection.
                            if (tempWorkspace == null)
                                throw (new pelsaVioException("Couldn't GetSqLiteWorkspace"));
                            // Example: strId "7" with eCol Column.Name returns that workspace's
                            // Name. With eCol set to any other column the method throws, but only
                            // when a row exists.
                            if (eCol == Column.Name)
                                strValue = tempWorkspace.Name;
                            else
                                throw (new NotImplementedException());
                        }
                    }
                    else if (eTable == Table.Setups)
                    {
                        var colList = new System.Collections.Generic.List<string>();
                        var valueList = new System.Collections.Generic.List<string>();

                        colList.Add(ColumnsCommonlyUsed._Id.ToString());
                        valueList.Add(strId);
                        // Same filter as for workspaces, with a trailing true argument passed to
                        // the setup query builder. LoadSaveSOS5NetFromDatabase passes false to
                        // this builder.
                        CNetSqLiteQueries Queries = SqLiteDatabase.Setups.BuildSqlQueries(new System.Collections.Generic.List<string>(), new System.Collections.Generic.List<string>(), colList, valueList, true);
                        CNetSqLiteQueryResults Results = SqLiteDatabase.Setups.GetSqLiteResults(Queries);
                        foreach (CNetSqLiteQueryResult Result in Results)
                        {
                            var tempSetup = SqLiteDatabase.Setups.GetSqLiteSetup(Result);
                            if (tempSetup == null)
                                throw (new pelsaVioException("Couldn't GetSqLiteSetups"));
                            if (eCol == Column.Name)
                                strValue = tempSetup.Name;
                            else
                                throw (new NotImplementedException());
                        }
                    }
                    else
                    {
                        // Other tables are only logged, and the method returns an empty string
                        // instead of throwing.
                        Logger.Info("Not implemented");
                    }
                }
            }
            finally
            {
                // Runs whether the lookup returned normally or threw, so the connection is never
                // left open by this method.
                if (SqLiteDatabase != null)
                {
                    SqLiteDatabase.Close();
                    SqLiteDatabase = null;
                }
            }
            return (strValue);
        }


        /// <summary>
        /// Always returns a list with at least one entry, so callers can read [0]. Workspaces give
        /// the checked current id and Projects give the selected master id. Setups give all
        /// selected ids, or a single "" when none are selected. Any other table, or an unconnected
        /// References object, yields [""]. It throws pelsaVioException when the reference database
        /// cannot be connected.
        /// </summary>
        public static System.Collections.Generic.List<string> MasterCurrentOrSelectedIds(Table eTable)
        {
            // If we don't have a specific file name we will use the project returned
            // from the references object (this way we are independent of Workspaces/Browser state)
            System.Collections.Generic.List<string> strIds = new System.Collections.Generic.List<string>();
            // Placeholder entry, so the assignments to strIds[0] below have a slot and the list is
            // never empty.
            strIds.Add("");
            CNetSqLiteDatabase SqLiteDatabase = null;
            CNetSqLiteReferences Refs = null;
            // The path comes from the registry, not from the caller, so the result does not depend
            // on which project file the caller is working with.
            string strDBFile = RegistryItem.ReferenceDatabaseFile;

            try
            {
                SqLiteDatabase = new CNetSqLiteDatabase();
                SqLiteDatabase.Initialize();
                SqLiteDatabase.Connect(strDBFile);
                if (SqLiteDatabase.IsConnected)
                {
                    Refs = SqLiteDatabase.References;
                    // When References is not connected the list stays [""] and no error is raised.
                    if (Refs.IsConnected)
                    {
                        if (eTable == Table.Workspaces)
                            strIds[0] = Refs.Workspaces.CheckedCurrentId;
                        if (eTable == Table.Projects)
                            strIds[0] = Refs.Projects.SelectedMasterId;
                        if (eTable == Table.Setups)
                        {
                            // Replaces the placeholder list. An empty selection gets a single ""
                            // so the non-empty rule still holds.
                            strIds = Refs.Setups.SelectedIds;
                            if (strIds.Count == 0)
                                strIds.Add("");
                        }
                    }
                    // Closes on the normal path. Setting the variable to null stops the finally
                    // block from closing it a second time.
                    SqLiteDatabase.Close();
                    SqLiteDatabase = null;
                }
                else
                {
                    // Thrown inside the try, so the finally block still closes the object that
                    // failed to connect.
                    throw (new pelsaVioException(String.Format("MasterCurrentOrSelectedIds: Couldn't connect to {0}", strDBFile)));
                }
            }
            finally
            {
                if (SqLiteDatabase != null)
                {
                    SqLiteDatabase.Close();
                    SqLiteDatabase = null;
                }
            }
            return (strIds);
        }

        /// <summary>
        /// Reads the "NameId" value of the default setup in the given database and converts it to
        /// int. It then maps it with ConvertSetupNameIdToCreatorType and casts the result to
        /// DBH.CreatorType. No Initialize or Connect is called here; the database path goes
        /// straight to GetDefaultSetup.
        /// </summary>
        public static DBH.CreatorType GetDefaultSetupCreatorType(string database)
        {
            var SqLiteDatabase = new CNetSqLiteDatabase();
            string strIdN = SqLiteDatabase.GetDefaultSetup("NameId", database);
            int from = 0;
            // Convert.ToInt32 returns 0 for a null string and throws FormatException for
            // non-numeric text. On a throw, the Close below is not reached.
            var ret = (DBH.CreatorType)SqLiteDatabase.ConvertSetupNameIdToCreatorType(from, Convert.ToInt32(strIdN));
            SqLiteDatabase.Close(); // We have to close because not closed until out of scope, to which gets ugly
            return (ret);
        }

        /// <summary>
        /// Copies one SQLite project database into another, either as an export into a freshly
        /// created file or as an import into an existing one. On export only the current workspace
        /// and the rows tied to it are copied. On import every workspace, measurement, mode,
        /// geometry and recorder row is copied, and the setups are then merged in as well. All
        /// target writes share one transaction, and a failure reported as pelsaVioException
        /// rolls it back before the exception is rethrown.
        /// </summary>
        public static void ImportExportSOP5Net(string strFileSource, string strFileTarget, string strOriginalFilename, bool bIsExport, bool bHandleGeo = true)
        {
            // The target database, written to inside one transaction. Both it and the source are
            // closed in the outer finally block.
            CNetSqLiteDatabase SqLiteDatabase = null;
            CNetSqLiteDatabase SqLiteDatabaseSource = null;

            try
            {
                SqLiteDatabase = new CNetSqLiteDatabase();
                SqLiteDatabaseSource = new CNetSqLiteDatabase();

                // Each source step must succeed before the target is touched. A failure throws,
                // and the finally block closes whatever was created.
                if (!SqLiteDatabaseSource.Initialize())
                    throw (new pelsaVioException("SqLiteDatabaseSource.Initialize"));
                if (!SqLiteDatabaseSource.Connect(strFileSource))
                    throw (new pelsaVioException(String.Format("SqLiteDatabaseSource.Connect: {0}", strFileSource)));
                // An export first creates a new target file. An import expects strFileTarget to
                // exist already and only connects to it.
                if (bIsExport)
                {
                    if (!SqLiteDatabase.Create(strFileTarget))
                        throw (new pelsaVioException(String.Format("SqLiteDatabase.Create: {0}", strFileTarget)));
                }
                // The target follows the same Initialize-then-Connect order as the source.
                if (!SqLiteDatabase.Initialize())
                    throw (new pelsaVioException("SqLiteDatabase.Initialize"));
                if (!SqLiteDatabase.Connect(strFileTarget))
                    throw (new pelsaVioException(String.Format("SqLiteDatabase.Connect: {0}", strFileTarget)));

                // Queries
                var colList = new System.Collections.Generic.List<string>();
                var valueList = new System.Collections.Generic.List<string>();
                var colListNoWS = new System.Collections.Generic.List<string>();
                var valueListNoWS = new System.Collections.Generic.List<string>();
                CNetSqLiteQueries Queries = null;
                CNetSqLiteQueryResults Results = null;

                // If either connection reports not connected without Connect having failed,
                // nothing is copied and no error is raised.
                if (SqLiteDatabaseSource.IsConnected && SqLiteDatabase.IsConnected)
                {


                    // The selected master project id comes from the reference database, through
                    // its own separate connection outside the target transaction. It becomes the
                    // owner of copied workspaces and geometries, and on export it is also the id
                    // of the new project row.
                    string projId = MasterCurrentOrSelectedIds(Table.Projects)[0]; ;

                    // The transaction is opened only after both connections succeed. The catch
                    // below handles only pelsaVioException, so any other exception type leaves
                    // without a rollback or a commit.
                    SqLiteDatabase.BeginTransaction();
                    try
                    {
                        #region Project
                        // Only an export writes a project row, recording projId and the path of
                        // the new target file. An import adds its rows under projId without adding
                        // a project row.
                        if (bIsExport)
                        {
                            var tempProj = new CNetSqLiteProjects.CManagedSqLiteProject();
                            tempProj.Id = projId;
                            tempProj.FullPathName = strFileTarget;
                            if (!SqLiteDatabase.Projects.AddSqLiteProject(tempProj, SqLiteDatabase.Projects.TableName))
                                throw (new pelsaVioException("AddSqLiteProject"));
                        }
                        #endregion

                        #region Workspace
                        // Stays "" on import, where no workspace filter is applied and every
                        // source workspace is copied.
                        string wsId = "";
                        if (bIsExport)
                        {   // Only the Current
                            // The export keeps only the workspace checked as current in the
                            // reference database, filtered by _Id. If none is checked, the id is
                            // "", and that is the value used in the filter.
                            wsId = MasterCurrentOrSelectedIds(Table.Workspaces)[0];
                            colList.Add(ColumnsCommonlyUsed._Id.ToString());
                            valueList.Add(wsId);
                        }
                        Queries = SqLiteDatabaseSource.Workspaces.BuildSqlQueries(colListNoWS, valueListNoWS, colList, valueList);
                        Results = SqLiteDatabaseSource.Workspaces.GetSqLiteResults(Queries);
                        foreach (CNetSqLiteQueryResult Result in Results)
                        {
                            var tempWS = SqLiteDatabaseSource.Workspaces.GetSqLiteWorkspace(Result);
                            // Every copied workspace is re-parented to projId. On import,
                            // OriginFile also records strOriginalFilename so the row keeps where
                            // it came from.
                            tempWS.ProjectId = projId;
                            if (!bIsExport)
                                tempWS.OriginFile = strOriginalFilename;
                            if (!SqLiteDatabase.Workspaces.AddSqLiteWorkspace(tempWS, SqLiteDatabase.Workspaces.TableName))
                                throw (new pelsaVioException("AddSqLiteWorkspace"));
                        }
                        #endregion
                        #region Measurement
                        // From here on the export filter moves from _Id to _WorkspaceId, so only
                        // rows belonging to the exported workspace are read.
                        colListNoWS.Clear();
                        valueListNoWS.Clear();

                        colList.Clear();
                        valueList.Clear();
                        if (bIsExport)
                        {
                            colList.Add("_WorkspaceId");
                            valueList.Add(wsId);
                        }
                        // On import both filter lists are empty, so every measurement in the
                        // source is copied.
                        Queries = SqLiteDatabaseSource.Measurements.BuildSqlQueries(colListNoWS, valueListNoWS, colList, valueList, false);
                        Results = SqLiteDatabaseSource.Measurements.GetSqLiteResults(Queries);
                        foreach (CNetSqLiteQueryResult Result in Results)
                        {
                            var tempMeas = SqLiteDatabaseSource.Measurements.GetSqLiteMeasurement(Result);
                            if (!SqLiteDatabase.Measurements.AddSqLiteMeasurement(tempMeas, SqLiteDatabase.Measurements.TableName))
                                throw (new pelsaVioException("AddSqLiteMeasurement"));
                        }
                        #endregion
                        #region Mode
                        colListNoWS.Clear();
                        valueListNoWS.Clear();
                        colList.Clear();
                        valueList.Clear();
                        if (bIsExport)
                        {
                            colList.Add("_WorkspaceId");
                            valueList.Add(wsId);
                        }
                        Queries = SqLiteDatabaseSource.Modes.BuildSqlQueries(colListNoWS, valueListNoWS, colList, valueList, false);
                        Results = SqLiteDatabaseSource.Modes.GetSqLiteResults(Queries);
                        foreach (CNetSqLiteQueryResult Result in Results)
                        {
                            // Result.IsType routes each row. Type 1 goes to the modes table as a
                            // mode, and types 2 to 5 go as coefficients to one of four tables.
                            if (Result.IsType == 1)
                            {
                                var tempMode = SqLiteDatabaseSource.Modes.GetSqLiteMode(Result);
                                if (!SqLiteDatabase.Modes.AddSqLiteMode(ref tempMode, SqLiteDatabase.Modes.ModesTableName))
                                    throw (new pelsaVioException("AddSqLiteMode"));
                            }
                            else
                            {
                                // Example: IsType 2 selects OriginParticipationsTableName, 3
                                // ParticipationsTableName, 4 OriginShapesTableName and 5
                                // ShapesTableName.
                                string strTableName = (Result.IsType == 2) ? SqLiteDatabase.Modes.OriginParticipationsTableName :
                                    (Result.IsType == 3) ? SqLiteDatabase.Modes.ParticipationsTableName :
                                    (Result.IsType == 4) ? SqLiteDatabase.Modes.OriginShapesTableName :
                                    (Result.IsType == 5) ? SqLiteDatabase.Modes.ShapesTableName : "";
                                var tempModeCoeff = SqLiteDatabaseSource.Modes.GetSqLiteModeCoeff(Result);
                                if (!SqLiteDatabase.Modes.AddSqLiteModeCoeff(ref tempModeCoeff, strTableName))
                                    throw (new pelsaVioException("AddSqLiteModeCoeff"));
                            }
                        }
                        #endregion
                        #region Geometry

                        // With bHandleGeo false the whole geometry section is skipped. When it
                        // runs, the query carries no workspace filter, so an export also reads
                        // every geometry row in the source.
                        if (bHandleGeo)
                        {
                            colListNoWS.Clear();
                            valueListNoWS.Clear();
                            colList.Clear();
                            valueList.Clear();
                            Queries = SqLiteDatabaseSource.Geometries.BuildSqlQueries(colListNoWS, valueListNoWS, colList, valueList, false);
                            Results = SqLiteDatabaseSource.Geometries.GetSqLiteResults(Queries);
                            foreach (CNetSqLiteQueryResult Result in Results)
                            {
                                // The switch has no default, so an IsType outside 1 to 5 is
                                // skipped without an error.
                                switch (Result.IsType)
                                {
                                    case 1:
                                        var tempGeom = SqLiteDatabaseSource.Geometries.GetSqLiteGeometry(Result);
                                        // Only top-level geometry rows (type 1) are re-parented to
                                        // projId. Components, nodes, lines and triangles are added
                                        // as read.
                                        tempGeom.ProjectId = projId;
                                        if (!SqLiteDatabase.Geometries.AddSqLiteGeometry(ref tempGeom, SqLiteDatabase.Geometries.GeometriesTableName))
                                            throw (new pelsaVioException("AddSqLiteGeometry"));
                                        break;
                                    case 2:
                                        var tempComp = SqLiteDatabaseSource.Geometries.GetSqLiteComponent(Result);
                                        if (!SqLiteDatabase.Geometries.AddSqLiteComponent(ref tempComp, SqLiteDatabase.Geometries.ComponentsTableName))
                                            throw (new pelsaVioException("AddSqLiteComponent"));
                                        break;
                                    case 3:
                                        var tempNode = SqLiteDatabaseSource.Geometries.GetSqLiteNode(Result);
                                        if (!SqLiteDatabase.Geometries.AddSqLiteNode(ref tempNode, SqLiteDatabase.Geometries.NodesTableName))
                                            throw (new pelsaVioException("AddSqLiteNode"));
                                        break;
                                    case 4:
                                        var tempLine = SqLiteDatabaseSource.Geometries.GetSqLiteLine(Result);
                                        if (!SqLiteDatabase.Geometries.AddSqLiteLine(ref tempLine, SqLiteDatabase.Geometries.LinesTableName))
                                            throw (new pelsaVioException("AddSqLiteLine"));
                                        break;
                                    case 5:
                                        var tempTri = SqLiteDatabaseSource.Geometries.GetSqLiteTriangle(Result);
                                        if (!SqLiteDatabase.Geometries.AddSqLiteTriangle(ref tempTri, SqLiteDatabase.Geometries.TrianglesTableName))
                                            throw (new pelsaVioException("AddSqLiteTriangle"));
                                        break;
                                }
                            }
                        }
                        #endregion
                        #region Recorders
                        colListNoWS.Clear();
                        valueListNoWS.Clear();
                        colList.Clear();
                        valueList.Clear();
                        if (bIsExport)
                        {
                            colList.Add("_WorkspaceId");
                            valueList.Add(wsId);
                        }
                        Queries = SqLiteDatabaseSource.Recorder.BuildSqlQueries(colListNoWS, valueListNoWS, colList, valueList, false);
                        Results = SqLiteDatabaseSource.Recorder.GetSqLiteResults(Queries);
                        foreach (CNetSqLiteQueryResult Result in Results)
                        {
                            // Type 1 rows are recorders and type 2 rows are recorder channels. The
                            // rows come from the Recorder query, but channels are converted
                            // through the RecorderChannel accessor, and the target table names
                            // come from the Table enum names.
                            switch (Result.IsType)
                            {
                                case 1:
                                    var tempRec = SqLiteDatabaseSource.Recorder.GetRecorder(Result);
                                    if (!SqLiteDatabase.Recorder.AddRecorder(tempRec, Table.Recorders.ToString()))
                                        throw (new pelsaVioException("AddSqLiteRecorder"));
                                    break;
                                case 2:
                                    var tempRecChan = SqLiteDatabaseSource.RecorderChannel.GetRecorderChannel(Result);
                                    if (!SqLiteDatabase.RecorderChannel.AddRecorderChannel(tempRecChan, Table.RecorderChannels.ToString()))
                                        throw (new pelsaVioException("AddSqLiteRecorderChannel"));
                                    break;
                            }
                        }
                        #endregion

                        // Only an import copies setups. It calls the setup copy with bAll true,
                        // bIsUserDefault false and no setup id or new name, on the same target
                        // object, so those rows fall into the open transaction.
                        if (!bIsExport)
                            LoadSaveSOS5NetFromDatabase(SqLiteDatabaseSource, SqLiteDatabase, projId, bIsExport, true, false, "", "");
                    }
                    catch (pelsaVioException ex)
                    {
                        // Rollback covers every section above, including the setup copy run on
                        // import.
                        Logger.Error(ex);
                        SqLiteDatabase.RollbackTransaction();
                        throw (ex);
                    }
                    // Commit runs only after every section has finished. A failed commit is
                    // reported as a pelsaVioException from outside the inner catch.
                    if (!SqLiteDatabase.CommitTransaction())
                        throw (new pelsaVioException("SqLiteDatabase.CommitTransaction"));
                }
            }
            finally
            {
                // The source is closed before the target, on success and on failure alike.
                if (SqLiteDatabaseSource != null)
                    SqLiteDatabaseSource.Close();
                if (SqLiteDatabase != null)
                    SqLiteDatabase.Close();

            }
        }

        /// <summary>
        /// Chooses its path by extension. ".sos" is loaded through the unmanaged wrapper, with a
        /// blank database created first if the file is missing. ".sos5" is copied to a temporary
        /// file, validated and upgraded there, then imported with LoadSaveSOS5Net. Any other
        /// extension throws mpNetProjectException. Example: "Rig.SOS5" takes the ".sos5" path, and
        /// unless bIsUserDefault is true the imported setups are renamed "Rig".
        /// </summary>
        public static void LoadSetupFile(string setupFilename, string database, string strProjID,
                                         IUnManagedSetupSqLiteWrapper unManagedSetupSqLiteWrapper, bool bIsUserDefault = false)
        {
            string tempFile = string.Empty;
            CNetSqLiteDatabase SqLiteDatabase = null;
            try
            {
                Logger.Info(String.Format("Setup {0}", setupFilename));
                // Path.GetExtension keeps the leading dot, and lowercasing makes the comparisons
                // below case-insensitive.
                string setupExt = System.IO.Path.GetExtension(setupFilename);
                setupExt = setupExt.ToLower();
                if (setupExt == _cstrSetupLowerExtCheck)
                {
                    // A missing database is created blank first, so the wrapper has a file to
                    // open.
                    if (!System.IO.File.Exists(database))
                        CreateBlankDatabase(database);
                    bool bLoaded = false;
                    unManagedSetupSqLiteWrapper.Open(database);
                    if (unManagedSetupSqLiteWrapper.IsOpen)
                    {
                        // SqLiteDatabase is assigned only when the wrapper opened. The null check
                        // below uses that to switch the trigger off only if it was switched on.
                        SqLiteDatabase = new CNetSqLiteDatabase();
                        // The new-default trigger is on only while the wrapper loads. If the
                        // wrapper fails to open, nothing is loaded and an error is raised once
                        // the trigger is switched off again.
                        SqLiteDatabase.EnableTriggerSetNewIsDefault(true, database);
                        unManagedSetupSqLiteWrapper.BeginTransaction();
                        // A failed load is rolled back, and an error is raised below.
                        if (unManagedSetupSqLiteWrapper.LoadSetupFileToDatabase(setupFilename, strProjID))
                        {
                            // bLoaded is set only after the wrapper transaction commits, so a
                            // commit that throws still leaves the load counted as failed.
                            unManagedSetupSqLiteWrapper.Commit();
                            bLoaded = true;
                        }
                        else
                            unManagedSetupSqLiteWrapper.Rollback();
                    }
                    if (SqLiteDatabase != null)
                        SqLiteDatabase.EnableTriggerSetNewIsDefault(false, database);
                    if (!bLoaded)
                        throw new mpNetProjectException(String.Format(TT("Setup file couldn't be loaded! {0}"), setupFilename));
                }
                else if (setupExt == _cstrSOS5LowerExtCheck)
                {
                    // Validation and UpdateSetupTablesIfRequired run on this copy, so the given
                    // setup file is only read. Path.GetTempFileName creates an empty file, which
                    // is why the copy must overwrite.
                    tempFile = System.IO.Path.GetTempFileName();
                    System.IO.File.Copy(setupFilename, tempFile, true);
                    DBH.ValidateProjectDatabase(tempFile, null);
                    ProjectBrowserHelper.UpdateSetupTablesIfRequired(tempFile);
                    // Imports all setups (bIsExport false, bAll true) with no setup id. The new
                    // name comes from the original file name, not from the temporary file's
                    // meaningless name.
                    LoadSaveSOS5Net(tempFile, database, strProjID, false, true, bIsUserDefault, "",
                            System.IO.Path.GetFileNameWithoutExtension(setupFilename));
                }
                else
                {
                    throw new mpNetProjectException(String.Format(TT("Not an appropriate setup file type! {0}"), setupFilename));
                }
                // Logged only when neither branch threw.
                Logger.Info(String.Format("Setup {0} succeeded", setupFilename));
            }
            finally
            {
                // Cleanup runs on success and failure. tempFile stays empty on the ".sos" path, so
                // a temporary file is deleted only when one was made.
                if (SqLiteDatabase != null)
                    SqLiteDatabase.Close();
                if (!String.IsNullOrEmpty(tempFile))
                {
                    if (System.IO.File.Exists(tempFile))
                        System.IO.File.Delete(tempFile);
                }
            }
        }

        /// <summary>
        /// Connects the source, and on export creates the target with CreateSOS5. It upgrades the
        /// target's setup tables before connecting, then runs LoadSaveSOS5NetFromDatabase inside
        /// one target transaction. A pelsaVioException from any step is logged, rolled back and
        /// rethrown. The finally block switches the new-default trigger off under the same
        /// condition that switched it on, then closes both connections.
        /// </summary>
        public static void LoadSaveSOS5Net(string strFileSource, string strFileTarget, string strProjectIdT,
                                           bool bIsExport, bool bAll, bool bIsUserDefault = false, string strSetupId = "",
                                           string strNewSetupName = "")
        {
            CNetSqLiteDatabase SqLiteDatabase = null;
            CNetSqLiteDatabase SqLiteDatabaseSource = null;

            try
            {
                SqLiteDatabase = new CNetSqLiteDatabase();
                SqLiteDatabaseSource = new CNetSqLiteDatabase();

                if (!SqLiteDatabaseSource.Initialize())
                    throw (new pelsaVioException("SqLiteDatabaseSource.Initialize"));
                if (!SqLiteDatabaseSource.Connect(strFileSource))
                    throw (new pelsaVioException(String.Format("SqLiteDatabaseSource.Connect: {0}", strFileSource)));
                if (bIsExport)
                {
                    if (!SqLiteDatabase.CreateSOS5(strFileTarget))
                        throw (new pelsaVioException(String.Format("SqLiteDatabase.Create: {0}", strFileTarget)));
                }
                if (!SqLiteDatabase.Initialize())
                    throw (new pelsaVioException("SqLiteDatabase.Initialize"));
                // Runs after the target is created on export and before it is connected, so the
                // copy writes into tables that are already upgraded.
                ProjectBrowserHelper.UpdateSetupTablesIfRequired(strFileTarget);
                if (!SqLiteDatabase.Connect(strFileTarget))
                    throw (new pelsaVioException(String.Format("SqLiteDatabase.Connect: {0}", strFileTarget)));

                if (SqLiteDatabaseSource.IsConnected && SqLiteDatabase.IsConnected)
                {
                    // The new-default trigger is switched on only for an import that is not a user
                    // default.
                    if (!bIsExport)
                    {
                        if (!bIsUserDefault)
                        {
                             // With signal analyzer, importing to a database, only one setup should be set as default.
                            SqLiteDatabase.EnableTriggerSetNewIsDefault(true, "");
                        }
                    }
                    // The transaction opens after the trigger is set, so every setup row written
                    // below commits or rolls back together.
                    SqLiteDatabase.BeginTransaction();
                    LoadSaveSOS5NetFromDatabase(SqLiteDatabaseSource, SqLiteDatabase, strProjectIdT, bIsExport, bAll, bIsUserDefault, strSetupId, strNewSetupName);
                    if (!SqLiteDatabase.CommitTransaction())
                        throw (new pelsaVioException("SqLiteDatabase.CommitTransaction"));
                }
            }
            catch (pelsaVioException ex)
            {
                // This catch spans the whole method, so it also handles Initialize, Create and
                // Connect failures raised before BeginTransaction ran.
                Logger.Error(ex);
                SqLiteDatabase.RollbackTransaction();
                throw (ex);
            }
            finally
            {
                // Mirrors the condition that switched the trigger on, so it is switched off again
                // whether the copy succeeded or threw.
                if (!bIsExport)
                {
                    if (!bIsUserDefault)
                    {
                        SqLiteDatabase.EnableTriggerSetNewIsDefault(false, "");
                    }
                }
                if (SqLiteDatabaseSource != null)
                    SqLiteDatabaseSource.Close();
                if (SqLiteDatabase != null)
                    SqLiteDatabase.Close();
            }
        }
        /// <summary>
        /// Copies setup rows from source to target on connections the caller already opened. It
        /// begins no transaction and commits none, so the caller owns both. It throws
        /// pelsaVioException if either side is not connected. When bAll or bIsUserDefault is set
        /// every setup is read; otherwise only one is. Each result row is sent by IsType to a
        /// matching Get and Add pair, and any failed add throws pelsaVioException.
        /// </summary>
        public static void LoadSaveSOS5NetFromDatabase(CNetSqLiteDatabase sqLiteDatabaseSource, CNetSqLiteDatabase sqLiteDatabase, string strProjectIdT,
                                           bool bIsExport, bool bAll, bool bIsUserDefault, string strSetupId = "",
                                           string strNewSetupName = "")
        {
            if (!sqLiteDatabaseSource.IsConnected)
                throw (new pelsaVioException("Source database not connected"));
            if (!sqLiteDatabase.IsConnected)
                throw (new pelsaVioException("Target database not connected"));

            var colListNoWS = new System.Collections.Generic.List<string>();
            var valueListNoWS = new System.Collections.Generic.List<string>();
            var colList = new System.Collections.Generic.List<string>();
            var valueList = new System.Collections.Generic.List<string>();

            // Starts empty so the single-setup branch can append to it, while the other branch
            // replaces it with the builder's own result.
            var Queries = new CNetSqLiteQueries();
            CNetSqLiteQueryResults Results = null;
            colListNoWS.Clear();
            valueListNoWS.Clear();
            colList.Clear();
            valueList.Clear();
            // Example: with bAll false, bIsUserDefault false and strSetupId "", the source's
            // default setup Id is used as the only _Id filter.
            if (!bAll && !bIsUserDefault)
            {   // Only the Current
                string setupId = string.IsNullOrEmpty(strSetupId) ? sqLiteDatabaseSource.GetDefaultSetup("Id") : strSetupId;
                colList.Add(ColumnsCommonlyUsed._Id.ToString());
                valueList.Add(setupId);
                CNetSqLiteQueries tempQueries = sqLiteDatabaseSource.Setups.BuildSqlQueries(colListNoWS, valueListNoWS, colList, valueList, false);
                // Each query is copied into Queries together with its result type, which the
                // dispatch below relies on through Result.IsType.
                for (int i = 0; i < tempQueries.Count; i++)
                    Queries.Add(tempQueries.GetQuery(i), tempQueries.GetResultType(i));
            }
            else
            {
                // With every list empty the builder gets no filter, and every setup and its
                // related rows are read.
                Queries = sqLiteDatabaseSource.Setups.BuildSqlQueries(colListNoWS, valueListNoWS, colList, valueList, false);
            }
            Results = sqLiteDatabaseSource.Setups.GetSqLiteResults(Queries);

            foreach (CNetSqLiteQueryResult Result in Results)
            {
                // IsType values that match no case are skipped without an error.
                switch (Result.IsType)
                {
                    #region Setup

                    case 1:
                        var tempSetup = sqLiteDatabaseSource.Setups.GetSqLiteSetup(Result);
                        // Change the owning project
                        tempSetup.ProjectId = strProjectIdT;

                        // On export or for a user default, the setup keeps its IsDefault and
                        // IsCreatorDefault flags and its name. Only the owning project changes.
                        if (!bIsExport && !bIsUserDefault)
                        {
                            // Take away defaults and change the name to avoid a conflict
                            tempSetup.IsDefault = false;
                            tempSetup.IsCreatorDefault = false;
                            if (!String.IsNullOrEmpty(strNewSetupName))
                                tempSetup.Name = strNewSetupName;
                        }                                              
                        
                        if (!sqLiteDatabase.Setups.AddSqLiteSetup(ref tempSetup, sqLiteDatabase.Setups.SetupsTableName))
                            throw (new pelsaVioException("AddSqLiteSetup"));
                        break;
                    #endregion
                    #region Acquisition
                    // Rows are copied in the order Results returns them, not in the order of these
                    // cases.
                    case 21:
                        var tempAcqn = sqLiteDatabaseSource.Setups.GetSqLiteAcquisition(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteAcquisition(ref tempAcqn, sqLiteDatabase.Setups.AcquisitionsTableName))
                            throw (new pelsaVioException("AddSqLiteAcquisition"));
                        break;
                    #endregion
                    #region Frontend
                    case 20:
                        var tempFront = sqLiteDatabaseSource.Setups.GetSqLiteFrontend(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteFrontend(ref tempFront, sqLiteDatabase.Setups.FrontendsTableName))
                            throw (new pelsaVioException("AddSqLiteFrontend"));
                        break;
                    #endregion
                    #region Impact
                    case 19:
                        var tempImp = sqLiteDatabaseSource.Setups.GetSqLiteImpact(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteImpact(ref tempImp, sqLiteDatabase.Setups.ImpactsTableName))
                            throw (new pelsaVioException("AddSqLiteImpact"));
                        break;
                    #endregion
                    #region InputChannel
                    case 18:
                        var tempInpCh = sqLiteDatabaseSource.Setups.GetSqLiteInputChannel(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteInputChannel(ref tempInpCh, sqLiteDatabase.Setups.InputChannelsTableName))
                            throw (new pelsaVioException("AddSqLiteInputChannel"));
                        break;
                    #endregion
                    #region TachoChannel
                    case 24:
                        var tempTachoCh = sqLiteDatabaseSource.Setups.GetSqLiteTachoChannel(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteTachoChannel(ref tempTachoCh, sqLiteDatabase.Setups.TachoChannelsTableName))
                            throw (new pelsaVioException("AddSqLiteTachoChannel"));
                        break;
                    #endregion
                    #region Octave
                    case 17:
                        var tempOct = sqLiteDatabaseSource.Setups.GetSqLiteOctave(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteOctave(ref tempOct, sqLiteDatabase.Setups.OctavesTableName))
                            throw (new pelsaVioException("AddSqLiteOctave"));
                        break;
                    #endregion
                    #region PostProcessing
                    case 16:
                        var tempPostProc = sqLiteDatabaseSource.Setups.GetSqLitePostProcessing(Result);
                        if (!sqLiteDatabase.Setups.AddSqLitePostProcessing(ref tempPostProc, sqLiteDatabase.Setups.PostProcessingsTableName))
                            throw (new pelsaVioException("AddSqLitePostProcessing"));
                        break;
                    #endregion
                    #region Processing
                    case 15:
                        var tempProc = sqLiteDatabaseSource.Setups.GetSqLiteProcessing(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteProcessing(ref tempProc, sqLiteDatabase.Setups.ProcessingsTableName))
                            throw (new pelsaVioException("AddSqLiteProcessing"));
                        break;
                    #endregion
                    #region Resampling
                    case 14:
                        var tempRes = sqLiteDatabaseSource.Setups.GetSqLiteResampling(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteResampling(ref tempRes, sqLiteDatabase.Setups.ResamplingsTableName))
                            throw (new pelsaVioException("AddSqLiteResampling"));
                        break;
                    #endregion
                    #region PostAutomation
                    case 25:
                        var tempPa = sqLiteDatabaseSource.Setups.GetSqLitePostAutomation(Result);
                        if (!sqLiteDatabase.Setups.AddSqLitePostAutomation(ref tempPa, sqLiteDatabase.Setups.PostAutomationsTableName))
                            throw (new pelsaVioException("AddSqLitePostAutomation"));
                        break;
                    #endregion
                    #region Rpm
                    case 13:
                        var tempRpm = sqLiteDatabaseSource.Setups.GetSqLiteRpm(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteRpm(ref tempRpm, sqLiteDatabase.Setups.RpmsTableName))
                            throw (new pelsaVioException("AddSqLiteRpm"));
                        break;
                    #endregion
                    #region Saving
                    case 22:
                        var tempSave = sqLiteDatabaseSource.Setups.GetSqLiteSaving(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteSaving(ref tempSave, sqLiteDatabase.Setups.SavingsTableName))
                            throw (new pelsaVioException("AddSqLiteSaving"));
                        break;
                    #endregion
                    #region ShockCapture
                    case 12:
                        var tempShock = sqLiteDatabaseSource.Setups.GetSqLiteShockCapture(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteShockCapture(ref tempShock, sqLiteDatabase.Setups.ShockCapturesTableName))
                            throw (new pelsaVioException("AddSqLiteShockCapture"));
                        break;
                    #endregion
                    #region SineRed
                    case 11:
                        var tempSine = sqLiteDatabaseSource.Setups.GetSqLiteSinRed(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteSineRed(ref tempSine, sqLiteDatabase.Setups.SinRedsTableName))
                            throw (new pelsaVioException("AddSqLiteSineRed"));
                        break;
                    #endregion
                    #region Sound
                    case 10:
                        var tempSound = sqLiteDatabaseSource.Setups.GetSqLiteSound(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteSound(ref tempSound, sqLiteDatabase.Setups.SoundsTableName))
                            throw (new pelsaVioException("AddSqLiteSound"));
                        break;
                    #endregion
                    #region SourceChannel
                    case 9:
                        var tempSoChan = sqLiteDatabaseSource.Setups.GetSqLiteSourceChannel(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteSourceChannel(ref tempSoChan, sqLiteDatabase.Setups.SourceChannelsTableName))
                            throw (new pelsaVioException("AddSqLiteSourceChannel"));
                        break;
                    #endregion
                    #region Srs
                    case 8:
                        var tempSrs = sqLiteDatabaseSource.Setups.GetSqLiteSrs(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteSrs(ref tempSrs, sqLiteDatabase.Setups.SrssTableName))
                            throw (new pelsaVioException("AddSqLiteSrs"));
                        break;
                    #endregion
                    #region SteppedSine
                    case 7:
                        var tempStepped = sqLiteDatabaseSource.Setups.GetSqLiteSteppedSine(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteSteppedSine(ref tempStepped, sqLiteDatabase.Setups.SteppedSinesTableName))
                            throw (new pelsaVioException("AddSqLiteSteppedSine"));
                        break;
                    #endregion
                    #region Trigger
                    case 26:
                        var tempTrigger = sqLiteDatabaseSource.Setups.GetSqLiteTrigger(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteTrigger(ref tempTrigger, sqLiteDatabase.Setups.TriggersTableName))
                            throw (new pelsaVioException("AddSqLiteTrigger"));
                        break;
                    // Cases 28, 29 and 27 sit in the Trigger region but write to the CanDevices,
                    // CanSignals and GPSSettings tables.
                    case 28:
                        var tempCanDevice = sqLiteDatabaseSource.Setups.GetSqLiteCanDevice(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteCanDevice(ref tempCanDevice, sqLiteDatabase.Setups.CanDevicesTableName))
                            throw (new pelsaVioException("AddSqLiteCanDevice"));
                        break;
                    case 29:
                        var tempCanSignal = sqLiteDatabaseSource.Setups.GetSqLiteCanSignal(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteCanSignal(ref tempCanSignal, sqLiteDatabase.Setups.CanSignalsTableName))
                            throw (new pelsaVioException("AddSqLiteCanSignal"));
                        break;
                    case 27:
                        var tempGPSSetting = sqLiteDatabaseSource.Setups.GetSqLiteGPSSetting(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteGPSSetting(ref tempGPSSetting, sqLiteDatabase.Setups.GPSSettingsTableName))
                            throw (new pelsaVioException("AddSqLiteGPSSetting"));
                        break;
                    #endregion
                    #region StrainChannel
                    case 6:
                        var tempStraCh = sqLiteDatabaseSource.Setups.GetSqLiteStrainChannel(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteStrainChannel(ref tempStraCh, sqLiteDatabase.Setups.StrainChannelsTableName))
                            throw (new pelsaVioException("AddSqLiteStrainChannel"));
                        break;
                    #endregion
                    #region TempChannel
                    case 5:
                        var tempTempCh = sqLiteDatabaseSource.Setups.GetSqLiteTempChannel(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteTempChannel(ref tempTempCh, sqLiteDatabase.Setups.TempChannelsTableName))
                            throw (new pelsaVioException("AddSqLiteTempChannel"));
                        break;
                    #endregion
                    #region Throughput
                    case 4:
                        var tempThru = sqLiteDatabaseSource.Setups.GetSqLiteThroughput(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteThroughput(ref tempThru, sqLiteDatabase.Setups.ThroughputsTableName))
                            throw (new pelsaVioException("AddSqLiteThroughput"));
                        break;
                    #endregion
                    #region TimeFilter
                    case 3:
                        var tempTimo = sqLiteDatabaseSource.Setups.GetSqLiteTimeFilter(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteTimeFilter(ref tempTimo, sqLiteDatabase.Setups.TimeFiltersTableName))
                            throw (new pelsaVioException("AddSqLiteTimeFilter"));
                        break;
                    #endregion
                    #region Transducer
                    case 2:
                        var tempTran = sqLiteDatabaseSource.Setups.GetSqLiteTransducer(Result);
                        if (!sqLiteDatabase.Setups.AddSqLiteTransducer(ref tempTran, sqLiteDatabase.Setups.TransducersTableName))
                            throw (new pelsaVioException("AddSqLiteTransducer"));
                        break;
                    #endregion
                    #region Point
                    // Point rows go to PointsTableName in the same way as every other child row
                    // type.
                    case 23:
                        var tempPt = sqLiteDatabaseSource.Setups.GetSqLitePoint(Result);
                        if (!sqLiteDatabase.Setups.AddSqLitePoint(ref tempPt, sqLiteDatabase.Setups.PointsTableName))
                            throw (new pelsaVioException("AddSqLitePoint"));
                        break;
                    #endregion
                }
            }
        }

        /// <summary>
        /// Initializes a new CNetSqLiteDatabase and creates databaseFilename with it, throwing
        /// pelsaVioException if either step fails. It returns true otherwise and never returns
        /// false. LoadSetupFile calls it when the target database file does not exist.
        /// </summary>
        public static bool CreateBlankDatabase(string databaseFilename)
        {
            var SqLiteDatabase = new CNetSqLiteDatabase();
            if (!SqLiteDatabase.Initialize())
                throw (new pelsaVioException("SqLiteDatabase.Initialize"));
            if (!SqLiteDatabase.Create(databaseFilename))
                throw (new pelsaVioException(String.Format("SqLiteDatabase.Create: {0}", databaseFilename)));
            SqLiteDatabase.Close(); // We have to close because not closed until out of scope, to which gets ugly
            return (true);
        }
        #endregion
    }
}
