/*
 * Wraps one SQLite project database for COM and .NET callers. It opens, creates and closes the
 * connection, keeps one shared transaction, and hands out table wrappers that Connect or Create
 * bind back to this instance. Most public helpers connect on demand: when IsConnected is false
 * they call Initialize and then Connect before passing the work to a wrapper. The copy routines
 * load rows into a DataSet through SQLiteDataAdapter, give them new ids, mark them Added and
 * insert them in a transaction of their own on Session. A second mode sends work through a
 * references database, and in that mode no direct Session is opened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.SQLite;
using System.Data;
using ELSAVIO.Common;
using ELSAVIO.Common.Dialogs;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using System.Runtime.InteropServices;
using static ELSAVIO.Common.Dialogs.DialogsForm;
using System.Diagnostics;
using Dapper;

namespace pelsaVio
{
    /// <summary>
    /// AutoDual gives COM clients a dual class interface over the public members, and members
    /// marked ComVisible(false), such as GetTableFieldNames, are left out of it. The class owns a
    /// SQLiteConnection and has both IDisposable and a finalizer, so callers should call Dispose to
    /// release the database file promptly rather than wait for garbage collection.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("C0720EB8-5095-4c28-8F2F-25A0D617613A")]
    [ComVisible(true)]
    public class CNetSqLiteDatabase : IDisposable
    {
        #region Database ===============================================================================
        /// <summary>
        /// Template for duplicate names: {0} is the original name and {1} the copy number, so
        /// "Base" with 3 gives "Base (3)".
        /// </summary>
        static readonly string FmtNewName = "{0} ({1})";
        /// <summary>
        /// One or more Unicode numeric characters. It is used alone to pull the digits out of a
        /// text that already matched PatternExistingName.
        /// </summary>
        static readonly string PatternExistingNameNumber = @"\p{N}{1,}";
        /// <summary>
        /// Static initializers run in text order, so PatternExistingNameNumber must stay declared
        /// above this field. If it were moved below, null would be interpolated and the pattern
        /// would shrink to \(\), which matches only "()". As written, the pattern matches "(12)"
        /// inside "Base (12)" but not "(x)" or "()".
        /// </summary>
        static readonly string PatternExistingName = $@"\({PatternExistingNameNumber}\)";

        /// <summary>
        /// The direct connection. It is null before Connect or Create, after Close, and while the
        /// references database is in use. Most methods below reach it through Session without a
        /// null check, so they need a direct connection that is open.
        /// </summary>
        private SQLiteConnection _session;
        /// <summary>
        /// The single transaction shared by BeginTransaction, CommitTransaction and
        /// RollbackTransaction. The copy routines do not use it and start their own transaction on
        /// Session.
        /// </summary>
        private SQLiteTransaction _Transaction;
        /// <summary>
        /// Table wrappers are created once in the constructor and live as long as this object.
        /// Connect and Create set their Database back to this instance, so they work through its
        /// Session and its shared transaction.
        /// </summary>
        private CNetSqLiteProjects _NetSqLiteProject;
        private CNetSqLiteWorkspaces _NetSqLiteWorkspace;
        private CNetSqLiteMeasurements _NetSqLiteMeasurement;
        private CNetSqLiteGeometries _NetSqLiteGeometry;
        private CNetSqLiteModes _NetSqLiteMode;
        private CNetSqLiteSetups _NetSqLiteSetup;
        private CNetSqLiteLayouts _NetSqLiteLayout;
        /// <summary>
        /// Given this instance at construction and again through Initialize on every Connect. It
        /// holds the other connection, which IsConnected and Close consult instead of _session
        /// whenever ReferencesDatabaseUsed is true.
        /// </summary>
        private CNetSqLiteReferences _NetSqLiteReferences;
        /// <summary>
        /// Connect only sets Database on these five wrappers. It makes no initialisation call on
        /// them, unlike the seven CNetSqLite wrappers above.
        /// </summary>
        private Recorders _Recorder;
        private RecorderChannels _RecorderChannel;
        private Groups _Group;
        private SubWorkspaces _SubWorkspace;
        private RootOfProjects _RootOfProjects;

        /// <summary>
        /// CNetReflection instances, one per managed row type. CreateSqLiteSetters builds them
        /// lazily and GetObjectSetters looks them up by exact type. Adding a row type means adding
        /// a field here, a block in CreateSqLiteSetters and a branch in GetObjectSetters.
        /// </summary>
        private CNetReflection<CNetSqLiteProjects.CManagedSqLiteProject> _cSqLiteProjectSetter;
        private CNetReflection<CNetSqLiteWorkspaces.CManagedSqLiteWorkspace> _cSqLiteWorkspaceSetter;
        private CNetReflection<CNetSqLiteMeasurements.CManagedSqLiteMeasurement> _cSqLiteMeasurementSetter;
        private CNetReflection<CNetSqLiteMeasurements.CManagedSqLiteSignalRange> _cSqLiteSignalRangeSetter;
        private CNetReflection<CNetSqLiteMeasurements.CManagedSqLiteParameter> _cSqLiteParameterSetter;
        private CNetReflection<CNetSqLiteGeometries.CManagedSqLiteGeometry> _cSqLiteGeometrySetter;
        private CNetReflection<CNetSqLiteGeometries.CManagedSqLiteComponent> _cSqLiteComponentSetter;
        private CNetReflection<CNetSqLiteGeometries.CManagedSqLiteNode> _cSqLiteNodeSetter;
        private CNetReflection<CNetSqLiteGeometries.CManagedSqLiteLine> _cSqLiteLineSetter;
        private CNetReflection<CNetSqLiteGeometries.CManagedSqLiteTriangle> _cSqLiteTriangleSetter;
        private CNetReflection<CNetSqLiteModes.CManagedSqLiteMode> _cSqLiteModeSetter;
        private CNetReflection<CNetSqLiteModes.CManagedSqLiteModeCoeff> _cSqLiteModeCoeffSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteSetup> _cSqLiteSetupSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteTransducer> _cSqLiteTransduceretter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteTimeFilter> _cSqLiteTimeFilteretter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteThroughput> _cSqLiteThroughputetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteTempChannel> _cSqLitTempChannelSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteTrigger> _cSqLiteTriggerSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteCanDevice> _cSqLiteCanDeviceSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteCanSignal> _cSqLiteCanSignalSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteGPSSetting> _cSqLiteGPSSettingSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteResampling> _cSqLiteResamplingSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLitePostAutomation> _cSqLitePostAutomationSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteProcessing> _cSqLiteProcessingSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteSteppedSine> _cSqLiteSteppedSineSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteAcquisition> _cSqLiteAcquisitionSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteSineRed> _cSqLiteSineRedSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteOctave> _cSqLiteOctaveSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteImpact> _cSqLiteImpactSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteSaving> _cSqLiteSavingSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteStrainChannel> _cSqLiteStrainChannelSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteSourceChannel> _cSqLiteSourceChannelSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteShockCapture> _cSqLiteShockCaptureSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteSrs> _cSqLiteSrsSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteRpm> _cSqLiteRpmSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteInputChannel> _cSqLiteInputChannelSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteTachoChannel> _cSqLiteTachoChannelSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteSound> _cSqLiteSoundSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLitePostProcessing> _cSqLitePostProcessingSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteFrontend> _cSqLiteFrontendSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLitePoint> _cSqLitePointSetter;
        private CNetReflection<CNetSqLiteSetups.CManagedSqLiteGPSTrack> _cSqLiteGPSTrackSetter;
        private CNetReflection<CNetSqLiteLayouts.CManagedSqLiteLayout> _cSqLiteLayoutSetter;
        private CNetReflection<Recorders.Recorder> _RecorderSetter;
        private CNetReflection<RecorderChannels.RecorderChannel> _RecorderChannelSetter;

        /// <summary>
        /// Set by Dispose(bool) after its first Close, so that later Dispose calls and the
        /// finalizer skip the close step.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Backing field for ReferencesDatabaseUsed. It is false until Connect finds the references
        /// connection open, and Close and Initialize reset it to false.
        /// </summary>
        private bool _bReferencesDatabaseUsed;

        /// <summary>
        /// No connection is opened here. Callers follow with Connect for an existing file, or with
        /// Create or CreateSOS5 for a new one.
        /// </summary>
        public CNetSqLiteDatabase()
        {
            // Initialize runs before any wrapper exists. It only resets the references flag and
            // builds the reflection helpers, and neither step needs the wrappers.
            Initialize();

            _NetSqLiteMeasurement = new CNetSqLiteMeasurements();
            _NetSqLiteProject = new CNetSqLiteProjects();
            _NetSqLiteWorkspace = new CNetSqLiteWorkspaces();
            _NetSqLiteGeometry = new CNetSqLiteGeometries();
            _NetSqLiteMode = new CNetSqLiteModes();
            _NetSqLiteSetup = new CNetSqLiteSetups();
            _NetSqLiteLayout = new CNetSqLiteLayouts();
            // The references wrapper is the only one that receives this instance at construction.
            // The others receive it in Connect or Create.
            _NetSqLiteReferences = new CNetSqLiteReferences(this);
            _Recorder = new Recorders();
            _RecorderChannel = new RecorderChannels();
            _RootOfProjects = new RootOfProjects();
            _Group = new Groups();
            _SubWorkspace = new SubWorkspaces();
        }

        /// <summary>
        /// Runs only when Dispose was never called, because Dispose(true) suppresses finalization.
        /// It closes the connection through Dispose(false).
        /// </summary>
        ~CNetSqLiteDatabase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Returns the live connection object, which is null when there is no direct connection,
        /// including in references mode.
        /// </summary>
        public SQLiteConnection Session
        {
            get { return _session; }
        }


        /// <summary>
        /// Gives an empty string rather than null when there is no direct connection, so callers
        /// can compare it without a null check.
        /// </summary>
        public string Filename
        {
            get { return _session == null ? "" : _session.FileName; }
        }



        /// <summary>
        /// Always returns true, whatever CreateSqLiteSetters reports, so a failed helper shows only
        /// in the log. The helpers in this class call it right before Connect whenever IsConnected
        /// is false.
        /// </summary>
        public bool Initialize()
        {
            ReferencesDatabaseUsed = false;

            CreateSqLiteSetters();

            return true;
        }

        /// <summary>
        /// Opens either the references database, if strDb names it, or a direct SQLite connection.
        /// It then binds every table wrapper to this instance. It returns false for an empty or
        /// missing file, and on any exception, which also closes the database.
        /// </summary>
        public bool Connect(string strDb)
        {
            // Stays false unless every step inside the try completes. It is the only success
            // signal, because exceptions are caught and logged.
            bool bRtn = false;
            if (!string.IsNullOrEmpty(strDb))
            {
                // Closes any previous connection first, but only once strDb is non-empty, so an
                // empty path leaves the current connection open.
                Close();

                // A missing file returns false, but the Close above has already dropped any
                // earlier connection.
                if (System.IO.File.Exists(strDb))
                {
                    try
                    {
                        // Reset before the attempt, so that a failed references connect falls back
                        // to a direct connection on the same path.
                        ReferencesDatabaseUsed = false;

                        // Binds the references wrapper to this instance again before any
                        // connection is tried.
                        _NetSqLiteReferences.Initialize(this);


                        // The references database is chosen only when strDb equals the configured
                        // reference file path, ignoring case. The same file written as a relative
                        // path, or with other separators, does not match and is opened directly.
                        if (strDb.ToLower() == RegistryItem.ReferenceDatabaseFile.ToLower())
                        {
                            _NetSqLiteReferences.Connect();

                            if (_NetSqLiteReferences.IsConnected)
                            {
                                // ok, connected
                            }
                        }

                        // The flag follows the wrapper's own IsConnected state, not the outcome of
                        // a particular call above.
                        if (_NetSqLiteReferences.IsConnected)
                        {
                            ReferencesDatabaseUsed = true;
                        }


                        // When the references database is in use, _session stays null, so
                        // Session-based members work only in the direct-file case.
                        if (!ReferencesDatabaseUsed)
                        {
                            // The connection string comes from DBH here, while Create and
                            // CreateSOS5 build theirs inline with foreign keys turned on.
                            var conn = DBH.CreateSqliteConnectionString(strDb);

                            // The second argument tells System.Data.SQLite to parse the connection
                            // string with the framework's own parser.
                            _session = new SQLiteConnection(conn, true);

                            _session?.Open();
                        }


                        // Binding comes after the connection step, so each wrapper sees this
                        // instance already connected when its Inititalize runs. An exception in
                        // any wrapper lands in the catch below.
                        _NetSqLiteProject.Database = this;
                        _NetSqLiteProject.Inititalize();

                        _NetSqLiteWorkspace.Database = this;
                        _NetSqLiteWorkspace.Inititalize();

                        _NetSqLiteMeasurement.Database = this;
                        _NetSqLiteMeasurement.Inititalize();

                        _NetSqLiteGeometry.Database = this;
                        _NetSqLiteGeometry.Inititalize();

                        _NetSqLiteMode.Database = this;
                        _NetSqLiteMode.Inititalize();

                        _NetSqLiteSetup.Database = this;
                        _NetSqLiteSetup.Inititalize();

                        _NetSqLiteLayout.Database = this;
                        _NetSqLiteLayout.Inititalize();

                        // These five wrappers only get their Database reference. No initialisation
                        // call is made for them on connect.
                        _Recorder.Database = this;

                        _RecorderChannel.Database = this;

                        _RootOfProjects.Database = this;

                        _Group.Database = this;

                        _SubWorkspace.Database = this;

                        // Reached only when the whole sequence ran without an exception.
                        bRtn = true;
                    }
                    catch (Exception ex)
                    {
                        // Any failure, including one inside a wrapper's initialisation, is logged
                        // and then closes both the direct and the references connection. A false
                        // return therefore never leaves a half-open connection in this object.
                        Logger.Error(ex);
                        Close();
                        _session = null;
                    }
                }
            }

            return bRtn;
        }

        /// <summary>
        /// In references mode only the references connection counts, and otherwise an open _session
        /// is required.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // Helpers such as GetDefaultSetup read this property to decide whether to
                // reconnect, so a false result makes them run Initialize and Connect.
                if (ReferencesDatabaseUsed)
                {
                    if (_NetSqLiteReferences.IsConnected)
                        return true;

                    return false;
                }

                if ((_session == null))
                    return false;


                // A session that was closed or broken outside this class counts as disconnected
                // although _session is still set. Close still disposes it later.
                if ((_session.State != ConnectionState.Open))
                    return false;


                return true;
            }
        }

        /// <summary>
        /// Deletes any existing file at strDb and builds a fresh database holding only the setup
        /// tables.
        /// </summary>
        public bool CreateSOS5(string strDb)
        {
            // Stays false on any failure of the file or connection steps. An exception thrown
            // while the tables are created is not caught and leaves the method without returning.
            bool bRtn = false;

            // Close runs before the path check, so even an empty strDb drops the current
            // connection. Connect, by contrast, keeps the connection when given an empty path.
            Close();

            if (!string.IsNullOrEmpty(strDb))
            {
                if (System.IO.File.Exists(strDb))
                {
                    // The old file is deleted outside the try. An IO error here, such as a file
                    // still held open by another connection, reaches the caller instead of the
                    // log.
                    System.IO.File.Delete(strDb);
                }

                try
                {
                    // CreateFile makes an empty database file, and the existence check that
                    // follows guards the open.
                    SQLiteConnection.CreateFile(strDb);

                    if (System.IO.File.Exists(strDb))
                    {
                        // Foreign keys are enforced on this connection, and the page size and
                        // cache size are set in the same connection string.
                        string sConn = string.Format(
                                "Data Source={0};" +
                                "Version=3;" +
                                "foreign keys=true; " +
                                "Page Size=4096; " +
                                "Cache Size=10000;", strDb);

                        _session = new SQLiteConnection(sConn, true);

                        _session.Open();

                        bRtn = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    Close();
                    _session = null;
                }

                // Table creation sits outside the try, so an exception from it reaches the caller
                // with _Transaction still pending. The next BeginTransaction then disposes that
                // transaction without committing it.
                if (bRtn)
                {
                    bRtn = false;

                    // Only the setup wrapper is bound here. The other wrappers keep whatever
                    // Database they had before.
                    _NetSqLiteSetup.Database = this;

                    BeginTransaction();

                    // The setup wrapper gets false here and true in Create. What the flag selects
                    // is decided inside that wrapper.
                    _NetSqLiteSetup.CreateTables(false);

                    CommitTransaction();

                    bRtn = true;
                }
            }

            return bRtn;
        }

        /// <summary>
        /// Deletes any existing file at strDb and creates a full project database with foreign keys
        /// turned on.
        /// </summary>
        public bool Create(string strDb)
        {
            bool bRtn = false;

            // As in CreateSOS5, the current connection is closed even when strDb is empty, and the
            // method then returns false.
            Close();

            if (!string.IsNullOrEmpty(strDb))
            {
                if (System.IO.File.Exists(strDb))
                {
                    // The existing file is removed without asking. Any data at that path is lost
                    // before the new database is created.
                    System.IO.File.Delete(strDb);
                }

                try
                {
                    SQLiteConnection.CreateFile(strDb);

                    if (System.IO.File.Exists(strDb))
                    {
                        string sConn = string.Format(
                                "Data Source={0};" +
                                "Version=3;" +
                                "foreign keys=true; " +
                                "Page Size=4096; " +
                                "Cache Size=10000;", strDb);

                        _session = new SQLiteConnection(sConn, true);

                        _session.Open();

                        bRtn = true;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    Close();
                    _session = null;
                }

                // Wrappers are bound and tables created only after the new connection opened
                // successfully.
                if (bRtn)
                {
                    bRtn = false;


                    // All twelve wrappers get this instance, but unlike Connect none of them has
                    // Inititalize called. Here they are used only to create their tables.
                    _NetSqLiteProject.Database = this;
                    _NetSqLiteWorkspace.Database = this;
                    _NetSqLiteMeasurement.Database = this;
                    _NetSqLiteGeometry.Database = this;
                    _NetSqLiteMode.Database = this;
                    _NetSqLiteSetup.Database = this;
                    _NetSqLiteLayout.Database = this;
                    _Recorder.Database = this;
                    _RecorderChannel.Database = this;
                    _RootOfProjects.Database = this;
                    _Group.Database = this;
                    _SubWorkspace.Database = this;




                    // Tables are created inside one transaction. The order matters wherever a
                    // table's foreign keys refer to one created earlier.
                    BeginTransaction();

                    // RootOfProjects is created first and also filled with its initial rows, and
                    // the project tables follow it.
                    _RootOfProjects.CreateTableWithContent();
                    _NetSqLiteProject.CreateTables();
                    _NetSqLiteWorkspace.CreateTables();
                    _SubWorkspace.CreateTables();
                    _Group.CreateTables();
                    _NetSqLiteMeasurement.CreateTables();
                    _NetSqLiteGeometry.CreateTables();
                    _NetSqLiteMode.CreateTables();
                    _NetSqLiteSetup.CreateTables(true);
                    _NetSqLiteLayout.CreateTables();
                    _Recorder.CreateTables();
                    _RecorderChannel.CreateTables();

                    // An exception in any CreateTables call reaches the caller with nothing
                    // committed, and it is not logged here.
                    CommitTransaction();

                    // Runs after the commit, on the same session, outside the transaction.
                    ProjectBrowserHelper.Create(_session);

                    bRtn = true;
                }
            }

            return bRtn;
        }

        /// <summary>
        /// Always returns true, and repeated calls are harmless: a null session is skipped, and the
        /// references connection is closed only while the flag is set. Clearing the flag afterwards
        /// makes IsConnected fall back to the session check, which now reports false.
        /// </summary>
        public bool Close()
        {
            if (_session != null)
            {
                _session.Dispose();
                _session = null;
            }

            if (ReferencesDatabaseUsed)
                if (_NetSqLiteReferences.IsConnected)
                    _NetSqLiteReferences.Close();

            ReferencesDatabaseUsed = false;

            return true;
        }

        /// <summary>
        /// These properties return the same wrapper instance for the object's lifetime. They also
        /// do so before Connect, when the wrapper has not yet been bound to this instance.
        /// </summary>
        public CNetSqLiteMeasurements Measurements
        {
            get { return _NetSqLiteMeasurement; }
        }

        public CNetSqLiteProjects Projects
        {
            get { return _NetSqLiteProject; }
        }

        public CNetSqLiteWorkspaces Workspaces
        {
            get { return _NetSqLiteWorkspace; }
        }

        public CNetSqLiteGeometries Geometries
        {
            get { return _NetSqLiteGeometry; }
        }

        public CNetSqLiteModes Modes
        {
            get { return _NetSqLiteMode; }
        }

        public CNetSqLiteSetups Setups
        {
            get { return _NetSqLiteSetup; }
        }


        public CNetSqLiteLayouts Layouts
        {
            get { return _NetSqLiteLayout; }
        }

        public Recorders Recorder
        {
            get { return _Recorder; }
        }

        public RecorderChannels RecorderChannel
        {
            get { return _RecorderChannel; }
        }

        /// <summary>
        /// The references wrapper through which the references database is connected and closed.
        /// </summary>
        public CNetSqLiteReferences References
        {
            get { return _NetSqLiteReferences; }
        }

        /// <summary>
        /// Any earlier pending transaction is disposed without a commit before a new one starts.
        /// Its work is therefore rolled back.
        /// </summary>
        public bool BeginTransaction()
        {
            bool bRtn = false;

            // Without a direct session, as in references mode, no transaction starts and false is
            // returned. The helpers in this class do not check that result.
            if (_session != null)
            {
                if (_Transaction != null)
                {
                    _Transaction.Dispose();
                    _Transaction = null;
                }

                // The new transaction stays in _Transaction until CommitTransaction or
                // RollbackTransaction disposes it.
                _Transaction = _session.BeginTransaction();
                if (_Transaction != null)
                {
                    bRtn = true;
                }
            }
            return bRtn;
        }

        /// <summary>
        /// Returns true whenever a session exists, even when there was no transaction to commit.
        /// </summary>
        public bool CommitTransaction()
        {
            bool bRtn = false;

            if (_session != null)
            {
                // The field is cleared after Dispose, so the next BeginTransaction starts fresh
                // instead of disposing a transaction that already finished.
                if (_Transaction != null)
                {
                    _Transaction.Commit();

                    _Transaction.Dispose();
                    _Transaction = null;
                }


                bRtn = true;
            }
            return bRtn;
        }

        /// <summary>
        /// Works like CommitTransaction but discards the pending work. It returns true whenever a
        /// session exists and false otherwise.
        /// </summary>
        public bool RollbackTransaction()
        {
            bool bRtn = false;

            if (_session != null)
            {
                if (_Transaction != null)
                {
                    _Transaction.Rollback();

                    _Transaction.Dispose();
                    _Transaction = null;
                }

                bRtn = true;
            }
            return bRtn;
        }

        /// <summary>
        /// Builds each reflection helper only once, so it is safe to call Initialize again. Stops
        /// at the first exception, leaving the later helpers null.
        /// </summary>
        private bool CreateSqLiteSetters()
        {
            // Becomes true only after every helper in the list has been built and initialised.
            bool bRtn = false;
            try
            {
                // Each block has the same null check, so a helper already built is reused and its
                // Initialize does not run again.
                if (_cSqLiteProjectSetter == null)
                {
                    _cSqLiteProjectSetter = new CNetReflection<CNetSqLiteProjects.CManagedSqLiteProject>();
                    _cSqLiteProjectSetter.Initialize();
                }

                if (_cSqLiteWorkspaceSetter == null)
                {
                    _cSqLiteWorkspaceSetter = new CNetReflection<CNetSqLiteWorkspaces.CManagedSqLiteWorkspace>();
                    _cSqLiteWorkspaceSetter.Initialize();
                }

                if (_cSqLiteMeasurementSetter == null)
                {
                    _cSqLiteMeasurementSetter = new CNetReflection<CNetSqLiteMeasurements.CManagedSqLiteMeasurement>();
                    _cSqLiteMeasurementSetter.Initialize();
                }

                if (_cSqLiteSignalRangeSetter == null)
                {
                    _cSqLiteSignalRangeSetter = new CNetReflection<CNetSqLiteMeasurements.CManagedSqLiteSignalRange>();
                    _cSqLiteSignalRangeSetter.Initialize();
                }

                if (_cSqLiteParameterSetter == null)
                {
                    _cSqLiteParameterSetter = new CNetReflection<CNetSqLiteMeasurements.CManagedSqLiteParameter>();
                    _cSqLiteParameterSetter.Initialize();
                }

                if (_cSqLiteGeometrySetter == null)
                {
                    _cSqLiteGeometrySetter = new CNetReflection<CNetSqLiteGeometries.CManagedSqLiteGeometry>();
                    _cSqLiteGeometrySetter.Initialize();
                }

                if (_cSqLiteComponentSetter == null)
                {
                    _cSqLiteComponentSetter = new CNetReflection<CNetSqLiteGeometries.CManagedSqLiteComponent>();
                    _cSqLiteComponentSetter.Initialize();
                }

                if (_cSqLiteNodeSetter == null)
                {
                    _cSqLiteNodeSetter = new CNetReflection<CNetSqLiteGeometries.CManagedSqLiteNode>();
                    _cSqLiteNodeSetter.Initialize();
                }

                if (_cSqLiteLineSetter == null)
                {
                    _cSqLiteLineSetter = new CNetReflection<CNetSqLiteGeometries.CManagedSqLiteLine>();
                    _cSqLiteLineSetter.Initialize();
                }

                if (_cSqLiteTriangleSetter == null)
                {
                    _cSqLiteTriangleSetter = new CNetReflection<CNetSqLiteGeometries.CManagedSqLiteTriangle>();
                    _cSqLiteTriangleSetter.Initialize();
                }

                if (_cSqLiteModeSetter == null)
                {
                    _cSqLiteModeSetter = new CNetReflection<CNetSqLiteModes.CManagedSqLiteMode>();
                    _cSqLiteModeSetter.Initialize();
                }

                if (_cSqLiteModeCoeffSetter == null)
                {
                    _cSqLiteModeCoeffSetter = new CNetReflection<CNetSqLiteModes.CManagedSqLiteModeCoeff>();
                    _cSqLiteModeCoeffSetter.Initialize();
                }

                if (_cSqLiteSetupSetter == null)
                {
                    _cSqLiteSetupSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteSetup>();
                    _cSqLiteSetupSetter.Initialize();
                }

                if (_cSqLiteTransduceretter == null)
                {
                    _cSqLiteTransduceretter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteTransducer>();
                    _cSqLiteTransduceretter.Initialize();
                }

                if (_cSqLiteTimeFilteretter == null)
                {
                    _cSqLiteTimeFilteretter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteTimeFilter>();
                    _cSqLiteTimeFilteretter.Initialize();
                }

                if (_cSqLiteThroughputetter == null)
                {
                    _cSqLiteThroughputetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteThroughput>();
                    _cSqLiteThroughputetter.Initialize();
                }

                if (_cSqLitTempChannelSetter == null)
                {
                    _cSqLitTempChannelSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteTempChannel>();
                    _cSqLitTempChannelSetter.Initialize();
                }

                if (_cSqLiteResamplingSetter == null)
                {
                    _cSqLiteResamplingSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteResampling>();
                    _cSqLiteResamplingSetter.Initialize();
                }

                if (_cSqLitePostAutomationSetter == null)
                {
                    _cSqLitePostAutomationSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLitePostAutomation>();
                    _cSqLitePostAutomationSetter.Initialize();
                }

                if (_cSqLiteProcessingSetter == null)
                {
                    _cSqLiteProcessingSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteProcessing>();
                    _cSqLiteProcessingSetter.Initialize();
                }

                if (_cSqLiteSteppedSineSetter == null)
                {
                    _cSqLiteSteppedSineSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteSteppedSine>();
                    _cSqLiteSteppedSineSetter.Initialize();
                }

                if (_cSqLiteAcquisitionSetter == null)
                {
                    _cSqLiteAcquisitionSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteAcquisition>();
                    _cSqLiteAcquisitionSetter.Initialize();
                }

                if (_cSqLiteSineRedSetter == null)
                {
                    _cSqLiteSineRedSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteSineRed>();
                    _cSqLiteSineRedSetter.Initialize();
                }

                if (_cSqLiteOctaveSetter == null)
                {
                    _cSqLiteOctaveSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteOctave>();
                    _cSqLiteOctaveSetter.Initialize();
                }

                if (_cSqLiteImpactSetter == null)
                {
                    _cSqLiteImpactSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteImpact>();
                    _cSqLiteImpactSetter.Initialize();
                }

                if (_cSqLiteSavingSetter == null)
                {
                    _cSqLiteSavingSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteSaving>();
                    _cSqLiteSavingSetter.Initialize();
                }

                if (_cSqLiteStrainChannelSetter == null)
                {
                    _cSqLiteStrainChannelSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteStrainChannel>();
                    _cSqLiteStrainChannelSetter.Initialize();
                }

                if (_cSqLiteSourceChannelSetter == null)
                {
                    _cSqLiteSourceChannelSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteSourceChannel>();
                    _cSqLiteSourceChannelSetter.Initialize();
                }

                if (_cSqLiteShockCaptureSetter == null)
                {
                    _cSqLiteShockCaptureSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteShockCapture>();
                    _cSqLiteShockCaptureSetter.Initialize();
                }

                if (_cSqLiteSrsSetter == null)
                {
                    _cSqLiteSrsSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteSrs>();
                    _cSqLiteSrsSetter.Initialize();
                }

                if (_cSqLiteRpmSetter == null)
                {
                    _cSqLiteRpmSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteRpm>();
                    _cSqLiteRpmSetter.Initialize();
                }

                if (_cSqLiteInputChannelSetter == null)
                {
                    _cSqLiteInputChannelSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteInputChannel>();
                    _cSqLiteInputChannelSetter.Initialize();
                }

                if (_cSqLiteTachoChannelSetter == null)
                {
                    _cSqLiteTachoChannelSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteTachoChannel>();
                    _cSqLiteTachoChannelSetter.Initialize();
                }

                if (_cSqLiteSoundSetter == null)
                {
                    _cSqLiteSoundSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteSound>();
                    _cSqLiteSoundSetter.Initialize();
                }

                if (_cSqLitePostProcessingSetter == null)
                {
                    _cSqLitePostProcessingSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLitePostProcessing>();
                    _cSqLitePostProcessingSetter.Initialize();
                }

                if (_cSqLiteFrontendSetter == null)
                {
                    _cSqLiteFrontendSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteFrontend>();
                    _cSqLiteFrontendSetter.Initialize();
                }

                if (_cSqLiteLayoutSetter == null)
                {
                    _cSqLiteLayoutSetter = new CNetReflection<CNetSqLiteLayouts.CManagedSqLiteLayout>();
                    _cSqLiteLayoutSetter.Initialize();
                }

                if (_RecorderSetter == null)
                {
                    _RecorderSetter = new CNetReflection<Recorders.Recorder>();
                    _RecorderSetter.Initialize();
                }

                if (_RecorderChannelSetter == null)
                {
                    _RecorderChannelSetter = new CNetReflection<RecorderChannels.RecorderChannel>();
                    _RecorderChannelSetter.Initialize();
                }

                // The point, trigger, CAN and GPS helpers are built last, so a failure anywhere
                // earlier in the list leaves them null as well.
                if (_cSqLitePointSetter == null)
                {
                    _cSqLitePointSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLitePoint>();
                    _cSqLitePointSetter.Initialize();
                }

                if (_cSqLiteTriggerSetter == null)
                {
                    _cSqLiteTriggerSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteTrigger>();
                    _cSqLiteTriggerSetter.Initialize();
                }

                if (_cSqLiteCanDeviceSetter == null)
                {
                    _cSqLiteCanDeviceSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteCanDevice>();
                    _cSqLiteCanDeviceSetter.Initialize();
                }

                if (_cSqLiteCanSignalSetter == null)
                {
                    _cSqLiteCanSignalSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteCanSignal>();
                    _cSqLiteCanSignalSetter.Initialize();
                }

                if (_cSqLiteGPSSettingSetter == null)
                {
                    _cSqLiteGPSSettingSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteGPSSetting>();
                    _cSqLiteGPSSettingSetter.Initialize();
                }

                if (_cSqLiteGPSTrackSetter == null)
                {
                    _cSqLiteGPSTrackSetter = new CNetReflection<CNetSqLiteSetups.CManagedSqLiteGPSTrack>();
                    _cSqLiteGPSTrackSetter.Initialize();
                }
                // Reached only when the try ran to its end without an exception.
                bRtn = true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return bRtn;
        }

        /// <summary>
        /// Returns the reflection helper for a managed row type. Unknown types and null give null.
        /// </summary>
        public dynamic GetObjectSetters(Type oType)
        {
            // Types are compared exactly with ==, so a class derived from a managed row type gets
            // null rather than the helper of its base type.
            object oRtn = null;
            if (oType != null)
            {
                // Each of the 45 helper fields has exactly one branch, so the order of the chain
                // does not change which helper is returned.
                if (oType == typeof(CNetSqLiteProjects.CManagedSqLiteProject))
                {
                    oRtn = _cSqLiteProjectSetter;
                }
                else if (oType == typeof(CNetSqLiteWorkspaces.CManagedSqLiteWorkspace))
                {
                    oRtn = _cSqLiteWorkspaceSetter;
                }
                else if (oType == typeof(CNetSqLiteMeasurements.CManagedSqLiteMeasurement))
                {
                    oRtn = _cSqLiteMeasurementSetter;
                }
                else if (oType == typeof(CNetSqLiteMeasurements.CManagedSqLiteSignalRange))
                {
                    oRtn = _cSqLiteSignalRangeSetter;
                }
                else if (oType == typeof(CNetSqLiteMeasurements.CManagedSqLiteParameter))
                {
                    oRtn = _cSqLiteParameterSetter;
                }
                else if (oType == typeof(CNetSqLiteGeometries.CManagedSqLiteGeometry))
                {
                    oRtn = _cSqLiteGeometrySetter;
                }
                else if (oType == typeof(CNetSqLiteGeometries.CManagedSqLiteComponent))
                {
                    oRtn = _cSqLiteComponentSetter;
                }
                else if (oType == typeof(CNetSqLiteGeometries.CManagedSqLiteNode))
                {
                    oRtn = _cSqLiteNodeSetter;
                }
                else if (oType == typeof(CNetSqLiteGeometries.CManagedSqLiteLine))
                {
                    oRtn = _cSqLiteLineSetter;
                }
                else if (oType == typeof(CNetSqLiteGeometries.CManagedSqLiteTriangle))
                {
                    oRtn = _cSqLiteTriangleSetter;
                }
                else if (oType == typeof(CNetSqLiteModes.CManagedSqLiteMode))
                {
                    oRtn = _cSqLiteModeSetter;
                }
                else if (oType == typeof(CNetSqLiteModes.CManagedSqLiteModeCoeff))
                {
                    oRtn = _cSqLiteModeCoeffSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteSetup))
                {
                    oRtn = _cSqLiteSetupSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteTransducer))
                {
                    oRtn = _cSqLiteTransduceretter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteTimeFilter))
                {
                    oRtn = _cSqLiteTimeFilteretter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteThroughput))
                {
                    oRtn = _cSqLiteThroughputetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteTempChannel))
                {
                    oRtn = _cSqLitTempChannelSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteResampling))
                {
                    oRtn = _cSqLiteResamplingSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLitePostAutomation))
                {
                    oRtn = _cSqLitePostAutomationSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteProcessing))
                {
                    oRtn = _cSqLiteProcessingSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteSteppedSine))
                {
                    oRtn = _cSqLiteSteppedSineSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteAcquisition))
                {
                    oRtn = _cSqLiteAcquisitionSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteSineRed))
                {
                    oRtn = _cSqLiteSineRedSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteOctave))
                {
                    oRtn = _cSqLiteOctaveSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteImpact))
                {
                    oRtn = _cSqLiteImpactSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteSaving))
                {
                    oRtn = _cSqLiteSavingSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteStrainChannel))
                {
                    oRtn = _cSqLiteStrainChannelSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteSourceChannel))
                {
                    oRtn = _cSqLiteSourceChannelSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteShockCapture))
                {
                    oRtn = _cSqLiteShockCaptureSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteSrs))
                {
                    oRtn = _cSqLiteSrsSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteRpm))
                {
                    oRtn = _cSqLiteRpmSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteInputChannel))
                {
                    oRtn = _cSqLiteInputChannelSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteTachoChannel))
                {
                    oRtn = _cSqLiteTachoChannelSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteSound))
                {
                    oRtn = _cSqLiteSoundSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLitePostProcessing))
                {
                    oRtn = _cSqLitePostProcessingSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteFrontend))
                {
                    oRtn = _cSqLiteFrontendSetter;
                }
                else if (oType == typeof(CNetSqLiteLayouts.CManagedSqLiteLayout))
                {
                    oRtn = _cSqLiteLayoutSetter;
                }
                else if (oType == typeof(Recorders.Recorder))
                {
                    oRtn = _RecorderSetter;
                }
                else if (oType == typeof(RecorderChannels.RecorderChannel))
                {
                    oRtn = _RecorderChannelSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLitePoint))
                {
                    oRtn = _cSqLitePointSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteTrigger))
                {
                    oRtn = _cSqLiteTriggerSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteCanDevice))
                {
                    oRtn = _cSqLiteCanDeviceSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteCanSignal))
                {
                    oRtn = _cSqLiteCanSignalSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteGPSSetting))
                {
                    oRtn = _cSqLiteGPSSettingSetter;
                }
                else if (oType == typeof(CNetSqLiteSetups.CManagedSqLiteGPSTrack))
                {
                    oRtn = _cSqLiteGPSTrackSetter;
                }
            }
            // Returned as dynamic, so callers bind member calls at run time and a wrong member
            // name fails only then. A helper left null by a failed CreateSqLiteSetters is returned
            // as null too.
            return oRtn;
        }

        #region Dispose =================================

        /// <summary>
        /// Checks only the file system and never touches the connection. A null or empty path gives
        /// false rather than an exception.
        /// </summary>
        public bool IsExists(string strDb)
        {
            bool bResult = false;

            if (!string.IsNullOrEmpty(strDb))
            {
                if (System.IO.File.Exists(strDb))
                {
                    bResult = true;
                }
            }
            return bResult;
        }


        /// <summary>
        /// The setter is public, so changing it from outside switches IsConnected and Close between
        /// the references path and the direct path without opening or closing anything.
        /// </summary>
        public bool ReferencesDatabaseUsed
        {
            get
            {
                return _bReferencesDatabaseUsed;
            }
            set
            {
                _bReferencesDatabaseUsed = value;
            }
        }


        /// <summary>
        /// The restriction array filters the TableColumns schema by table name, which goes in its
        /// third slot. The names are read from Column_Name in the order the schema returns them. A
        /// direct Session is needed.
        /// </summary>
        [ComVisible(false)]
        public List<string> GetTableFieldNames(string strTable)
        {
            return Session
                   .GetSchema("TableColumns", new[] { null, null, strTable, null }).Rows
                   .OfType<DataRow>()
                   .Select(x => (string)x["Column_Name"])
                   .ToList();
        }
        /// <summary>
        /// Accepts "true" or "false" text. Otherwise it reads the first character as a flag that is
        /// false only for '0'. It throws for null, and Convert.ToChar throws for strings longer
        /// than one character.
        /// </summary>
        public static bool GetAsBool(object obj)
        {
            // Examples: true and "True" parse as true. The string "0" gives false, while "1" or
            // "y" give true. The integer 0 is not a string, so it takes the last branch and gives
            // false, and the integer 10 gives true.
            bool bFlag;
            if (Boolean.TryParse(obj.ToString(), out bFlag))
                return bFlag;
            else if (obj is string)
                return !Convert.ToChar(obj).Equals('0');
            else
                return !obj.ToString().Equals("0");
        }
        /// <summary>
        /// Without a connection and without a database path it returns empty at once. With a path
        /// it initialises again and connects to it. An existing connection is used as it is, even
        /// if database names a different file.
        /// </summary>
        public string GetDefaultSetup(string strWhat, string database = "")
        {
            if (!IsConnected)
            {
                if (string.IsNullOrEmpty(database))
                    return string.Empty;

                if (!Initialize())
                    return string.Empty;

                if (!Connect(database))
                    return string.Empty;
            }
            return Setups.GetDefaultSetup(strWhat);
        }
        /// <summary>
        /// Maps a setup name id to creator flags ORed into nCreator. The Output id sets Master, the
        /// Master id sets Local, and any other id leaves the flags unchanged.
        /// </summary>
        public int ConvertSetupNameIdToCreatorType(int nCreator, int nCreatorNameId)
        {
            // Example: nCreator 0 with the Output id gives the Master flag. Passing that result
            // back with the Master id adds the Local flag, so both bits are set. Because the flags
            // are ORed, no id ever clears a bit.
            int nCw = nCreator;
            switch (nCreatorNameId)
            {
                case (int)SetupName.Output:
                    nCw |= (int)SetupCreatorType.Master;
                    break;
                case (int)SetupName.Master:
                    nCw |= (int)SetupCreatorType.Local;
                    break;
                default:
                    break;
            }
            nCreator = nCw;
            return nCreator;
        }
        /// <summary>
        /// Combines the creator flags of all setups in the database. It throws if connecting fails,
        /// and Convert.ToInt32 throws on a non-numeric NameId.
        /// </summary>
        public int CheckForSetupCreators(string database = "")
        {
            // Starts at zero, so an empty Setups table gives 0 and no creator flags.
            int iResult = 0;
            // Unlike GetDefaultSetup, an empty database argument is handed to Connect. Connect
            // then returns false, and this method throws.
            if (!IsConnected)
            {
                if (!Initialize())
                    throw new Exception($"Couldn't Initialize {database}!");

                if (!Connect(database))
                    throw new Exception($"Couldn't connect to {database}!");
            }

            // Reads the name id of every setup row, across all projects in the file.
            string strWhat = string.Format($"SELECT _NameId FROM Setups");
            // The rows come back through CNetSqLiteMapper and are walked below as DapperRow
            // values.
            var dr = CNetSqLiteMapper.QueryMultiple(Session, strWhat).Read(true);
            dr.AsEnumerable<CNetSqLiteMapper.DapperRow>();
            foreach (CNetSqLiteMapper.DapperRow drCaptured in dr)
            {
                // The field is looked up by name on each row. A row without a NameId field is
                // skipped rather than treated as an error.
                int iIndex = drCaptured.GetFields.IndexOf("NameId");
                if (iIndex < 0)
                    continue;

                var oValue = drCaptured.GetValues[iIndex].ToString();
                int iValue = Convert.ToInt32(oValue);
                // Each id is ORed into the running result, so the order of the rows makes no
                // difference.
                iResult = ConvertSetupNameIdToCreatorType(iResult, iValue);
            }
            return iResult;
        }

        /// <summary>
        /// Connects only when needed. An empty database path makes Connect return false, and the
        /// result is then an empty id.
        /// </summary>
        public string GetProjectId(string database)
        {
            if (!IsConnected)
            {
                if (!Initialize())
                    return string.Empty;

                if (!Connect(database))
                    return string.Empty;
            }
            return Projects.GetProjectId();
        }

        public bool EnableTriggerSetNewIsDefault(
                bool bEnable,
                string database = "")
        {
            try
            {
                // With no database path and no connection, this block is skipped and the
                // IsConnected check below fails, so the method returns false without trying to
                // connect.
                if (!string.IsNullOrEmpty(database))
                    if (!IsConnected)
                    {
                        if (!Initialize())
                            return false;

                        if (!Connect(database))
                            return false;
                    }

                if (IsConnected)
                {
                    // The name appears in brackets in the create statement and without them in the
                    // drop statement. Both refer to the same trigger.
                    string strTriggerTestPoint = "TriggerSetupSetNewIsDefault";


                    // Trigger that, after each insert into Setups, clears _IsDefault on all setups
                    // and marks the new row as default and creator default. It affects every later
                    // insert, including the copy routines.
                    string qry1 = $"create trigger if not exists [{strTriggerTestPoint}] " +
                        $"after insert " +
                        $"on [{Table.Setups.ToString()}] " +
                        $"BEGIN " +
                        $"update Setups set {SetupsColumns._IsDefault.ToString()} = 0; " +
                        $"update Setups set {SetupsColumns._IsDefault.ToString()} = 1, {SetupsColumns._IsCreatorDefault.ToString()} = 1 where {SetupsColumns._Id.ToString()} = new.{SetupsColumns._Id.ToString()}; " +
                        $"END";


                    // The trigger is always dropped first, so a false bEnable turns it off and a
                    // true bEnable recreates it with the current definition.
                    using (SQLiteCommand sqCmd = new SQLiteCommand($"drop trigger if exists {strTriggerTestPoint}", Session))
                    {
                        sqCmd?.ExecuteNonQuery();
                        
                        // When disabling, only the drop above runs, which removes any earlier
                        // definition of the trigger.
                        if (bEnable)
                        {
                            using (SQLiteCommand sqCmdTrigger = new SQLiteCommand(qry1, Session))
                            {
                                sqCmdTrigger?.ExecuteNonQuery();
                            }
                        }
                    }
                    // True means the drop, and the create when enabling, both ran without an
                    // exception.
                    return true;
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
            // Reached only when no connection exists after the connect attempt, or when none was
            // tried.
            return false;
        }
        /// <summary>
        /// Creates a copy in the same project under a proposed "name (n)" name. It connects through
        /// the reference database file when not yet connected, and returns the new id or an empty
        /// string.
        /// </summary>
        public string Duplicate(Table table,
                                string strIdWhat,
                                string name)
        {
            // The database path comes from the reference database rather than from a parameter, so
            // Duplicate always connects to the file registered there.
            if (!IsConnected)
            {
                var dbFileName = DBH.GetDatabaseFilenameFromReferenceDB();

                if (string.IsNullOrEmpty(dbFileName))
                    return string.Empty;

                if (!Initialize())
                    return string.Empty;

                if (!Connect(dbFileName))
                    return string.Empty;
            }
            // The name is proposed before any copying, from the project of the source row. An
            // unknown id makes the proposal throw, and that exception is not caught in Duplicate.
            string proposal = GetProposalForNameOfDuplicate(
                    table,
                    name,
                    strIdWhat);

            string nId = string.Empty;

            // Only Geometries, Setups and Layouts are copied. Any other table returns an empty id
            // without an error.
            switch (table)
            {
                case Table.Geometries:
                    nId = CopyGeometry(strIdWhat, proposal);
                    break;
                case Table.Setups:
                    nId = CopySetups(strIdWhat, proposal);
                    break;
                case Table.Layouts:
                    nId = CopyLayout(strIdWhat, proposal);
                    break;
                default:
                    break;
            }
            return nId;
        }
        /// <summary>
        /// Proposes a copy name as "name (n)", where n is one more than the largest number already
        /// used in parentheses after that name in the same project. Example: with "Base (2)" and
        /// "Base (5)" present, the proposal is "Base (6)". With no numbered copies it starts at
        /// "Base (2)", so the original counts as number one.
        /// </summary>
        private string GetProposalForNameOfDuplicate(
            Table aTable,
            string aNameColumnValue,
            string aIdColumnValue)
        {
            // Stays at 0 only until the branch below. Both branches set it to 2 or higher.
            long nameNumber = 0;
            // Single() throws unless exactly one row has this id, so an unknown id ends the
            // duplicate with an exception rather than an empty result.
            string projectId = Session.Query<string>($"select {ColumnsCommonlyUsed._ProjectId} from {aTable} where {ColumnsCommonlyUsed._Id} == @id", new { id = aIdColumnValue }).Single();
            // The LIKE filter also lets through names such as "Base (x)" and "Base (2) extra". The
            // regex keeps only names holding a parenthesised run of digits, and the number is
            // taken from the first such group. \p{N} also matches non-ASCII numerals that
            // long.Parse may reject, and a run too long for a long overflows in Parse.
            List<long> layoutNames = Session
                .Query<string>($"select {ColumnsCommonlyUsed._Name} from {aTable} where {ColumnsCommonlyUsed._ProjectId} == @projectId and {ColumnsCommonlyUsed._Name} like @name", new { projectId = projectId, name = $"{aNameColumnValue} (%)" })
                .ToList()
                .FindAll(x => Regex.Match(x, PatternExistingName, RegexOptions.Singleline).Value.Any())
                .Select(x => Regex.Match(Regex.Match(x, PatternExistingName, RegexOptions.Singleline).Value, PatternExistingNameNumber, RegexOptions.Singleline).Value)
                .ToList()
                .ConvertAll(x => long.Parse(x));
            // The LIKE filter in SQLite ignores ASCII case, so copies of "base (4)" also count for
            // "Base". A % or _ in the name acts as a wildcard, so "A_B" also counts numbered
            // copies of "AxB".
            if (!layoutNames.Any())
            {
                nameNumber = 2;
            }
            else
            {
                // Example: "Base (3)" and "Base (10)" parse to 3 and 10. Max compares them as
                // numbers, not as text, so it gives 10 and the proposal is "Base (11)".
                nameNumber = layoutNames.Max() + 1;
            }

            // nameNumber is always at least 2 at this point, so the plain name below is never
            // returned.
            if (nameNumber != 0)
            {
                return  string.Format(FmtNewName, aNameColumnValue, nameNumber); ;
            }

            return aNameColumnValue;
        }

        /// <summary>
        /// Asks the user for a name, then copies the item from the master project into the current
        /// database.
        /// </summary>
        public void CopyReadOnlyPasteMaster(
            NameIds nameId,
            string strIdWhat,
            string name,
            string projectId)
        {
            // Connects through the reference database, as Duplicate does. projectId plays no part
            // here and only chooses the master file inside the copy routines.
            if (!IsConnected)
            {
                var dbFileName = DBH.GetDatabaseFilenameFromReferenceDB();

                if (string.IsNullOrEmpty(dbFileName))
                    return;

                if (!Initialize())
                    return;

                if (!Connect(dbFileName))
                    return;
            }

            // result.Item2 is passed on as the new name. An empty or blank name keeps the name
            // from the master; a cancelled dialog copies nothing.
            var result = DialogsForm.Get(
                Dialog.TextBoxDialog,
                title: $"{name}_Copy",
                onValidating: VerifySetupNameDialogInput);
            if (result.Item1 != System.Windows.Forms.DialogResult.OK)
                return;

            // Any NameIds value other than Setups, Geometries and Layouts does nothing after the
            // dialog closed with OK. The copy routines return nothing, so the caller cannot tell
            // success from a failure that was only logged.
            switch (nameId)
            {
                case NameIds.Setups:
                    CopyReadOnlySetupPasteMaster(strIdWhat, result.Item2, projectId);
                    break;
                case NameIds.Geometries:
                    CopyReadOnlyGeometryPasteMaster(strIdWhat, result.Item2, projectId);
                    break;
                case NameIds.Layouts:
                    CopyReadOnlyLayoutPasteMaster(strIdWhat, result.Item2, projectId);
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Validation callback for the dialog. It returns InvalidInput for text that InputValidator
        /// rejects and Success otherwise.
        /// </summary>
        private static DialogValidationResult VerifySetupNameDialogInput(string aNewNameColumnValue)
        {
            if (!InputValidator.IsTextValid(aNewNameColumnValue))
                return DialogValidationResult.InvalidInput;

            return DialogValidationResult.Success;
        }

        /// <summary>
        /// The layout is added under the project id that Projects reports for the connected
        /// database. An empty string means the connection or the insert failed.
        /// </summary>
        public string AddLayout(string layoutFileName, string layoutName, string database)
        {
            if (!IsConnected)
            {
                if (!Initialize())
                    return string.Empty;

                if (!Connect(database))
                    return string.Empty;
            }

            // The result of BeginTransaction is not checked. Without a direct session no
            // transaction exists, and the commit below finds none.
            BeginTransaction();
            string lId = Layouts.AddLayout(layoutFileName, Projects.GetProjectId(), layoutName);
            // On an empty id the transaction stays open. It is only disposed when the next
            // BeginTransaction starts, and it is then rolled back.
            if (lId != string.Empty)
                CommitTransaction();
            return lId;
        }

        /// <summary>
        /// Returns true once connected, whether the layout was updated or added, and it commits in
        /// both cases.
        /// </summary>
        public bool UpdateLayoutData(string layoutFileName, string layoutName, string database)
        {
            if (!IsConnected)
            {
                if (!Initialize())
                    return false;

                if (!Connect(database))
                    return false;
            }

            BeginTransaction();
            // The project id is read inside the transaction and is used for both the update and
            // the fallback add.
            string project_Id = Projects.GetProjectId();
            // Updates the layout by name, or adds it if no layout of that name exists.
            if (!Layouts.UpdateLayoutDataByName(layoutFileName, project_Id, layoutName))
                Layouts.AddLayout(layoutFileName, project_Id, layoutName);

            CommitTransaction();
            return true;
        }

        public bool SystemPostProcessSetup(string database, bool bIsCreatorDefault)
        {
            if (!IsConnected)
            {
                if (!Initialize())
                    return false;

                if (!Connect(database))
                    return false;
            }

            // An empty project id returns false before a transaction starts or anything is
            // written.
            string project_Id = Projects.GetProjectId();
            if (string.IsNullOrEmpty(project_Id))
                return false;

            // The fallback setup is written in one transaction, and the commit follows without
            // checking the outcome.
            BeginTransaction();
            Setups.AddFallbackSetupPostProcessing(project_Id, bIsCreatorDefault);
            CommitTransaction();
            return true;
        }

        public bool SystemMeasureSetup(
            string database,
            long inputNumber,
            long sourceNumber,
            long tachoNumber,
            bool bIsCreatorDefault)
        {
            if (!IsConnected)
            {
                if (!Initialize())
                    return false;

                if (!Connect(database))
                    return false;
            }

            // As in SystemPostProcessSetup, a missing project id stops the method before any
            // write.
            var project_Id = Projects.GetProjectId();
            if (string.IsNullOrEmpty(project_Id))
                return false;

            BeginTransaction();
            // The three counts are passed on unchanged. Their ranges are not checked here.
            Setups.AddFallbackSetupStandard(
                project_Id,
                inputNumber,
                sourceNumber,
                tachoNumber,
                bIsCreatorDefault);
            
            CommitTransaction();
            return true;
        }
        /// <summary>
        /// Opens its own connection, independent of this instance. It returns true as soon as one
        /// geometry row exists.
        /// </summary>
        public static bool CheckForExistingGeometries(string database)
        {
            // Static, so it works without an instance or an open connection. The query has no
            // limit, but the reader below stops at the first row.
            string strCmd = $"SELECT {GeometriesColumns._Id.ToString()} FROM {Table.Geometries.ToString()} ";
            string strSessionTest = DBH.CreateSqliteConnectionString(database);

            using (SQLiteConnection sessionTest = new SQLiteConnection(strSessionTest, true))
            {
                // Exceptions from Open or from the query reach the caller. Only a state other than
                // Open returns false, after a debug message.
                sessionTest.Open();

                if (sessionTest.State != ConnectionState.Open)
                {
                    Logger.Debug($"-----------> ReferenceDatabase: Failed to open: No project file name available.");
                    return false;
                }

                using (SQLiteCommand sqCmd = new SQLiteCommand(strCmd, sessionTest))
                {
                    using (SQLiteDataReader sqDataReader = sqCmd.ExecuteReader())
                    {
                        // The loop body returns at once, so it acts as an if: any row gives true,
                        // and an empty table falls through to false.
                        while (sqDataReader.Read())
                        {
                            return true;
                        }
                    }
                }

            }
            return false;
        }
        /// <summary>
        /// -1 means the connection failed. Any other value comes straight from the layout wrapper's
        /// delete by name.
        /// </summary>
        public int DeleteLayout(string layoutName, string database)
        {
            if (!IsConnected)
            {
                if (!Initialize())
                    return -1;

                if (!Connect(database))
                    return -1;
            }
            return Layouts.DeleteSqLiteLayoutByName(layoutName);
        }

        /// <summary>
        /// Copies one setup and every row in tables holding a foreign key to Setups, giving each
        /// copy a new id. Returns the new setup id, or an empty string on any failure, and the
        /// whole write is one transaction.
        /// </summary>
        private string CopySetups(string strIdWhat, string setupName)
        {
            List<string> tableNames = new List<string>()
            {
                Table.Setups.ToString()
            };

            // Column 14 of the ForeignKeys schema row is the referenced table and column 5 is the
            // referencing table. Only tables that point straight at Setups are copied, not their
            // own children.
            tableNames.AddRange(
                Session.GetSchema("ForeignKeys").Rows
                .OfType<DataRow>()
                .Where(x => (string)x[14] == tableNames[0])
                .Select(x => (string)x[5])
                .ToList());

            // Stays empty when no setup row matches strIdWhat. Nothing is inserted in that case,
            // and the empty string is returned.
            var strSetupId = string.Empty;
            DataSet ds = new DataSet();

            // Both templates put the table in {0} and the key column in {2}. The id is bound as
            // @id and never formatted into the text. Example: Setups with _Id gives "select * from
            // Setups where _Id = @id".
            string strWherePlural = "select * from {0} where {2} = @id";
            string strWhereSingular = "select * from {0} where {2} = @id";

            // The adapters are kept per table because each one is needed again for its Update, and
            // the finally block disposes all of them.
            var dAdapters = new Dictionary<string, SQLiteDataAdapter>();
            try
            {
                foreach (var item in tableNames)
                {
                    // Setups is filtered on its own _Id and every child table on _SetupId, so only
                    // the rows of this one setup are loaded.
                    var dataAdapter = new SQLiteDataAdapter(
                    string.Format(
                        item == Table.Setups.ToString() ? strWherePlural : strWhereSingular,
                        item,
                        strIdWhat,
                        item == Table.Setups.ToString() ? ColumnsCommonlyUsed._Id.ToString() : ColumnsCommonlyUsed._SetupId.ToString())
                        , Session);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                    // The command builder runs the select, so @id is bound before it.
                    dataAdapter.AddNonSelectStmts();

                    // Makes Update mark the inserted rows as Unchanged once they are written.
                    dataAdapter.AcceptChangesDuringUpdate = true;
                    // Each table is filled into ds under its own name, and the lookups by name
                    // below depend on that.
                    dataAdapter.Fill(ds, item);

                    dAdapters[item] = dataAdapter;
                }


                // The child rows are cut loose from their old keys by AcceptChanges and then
                // SetAdded, so Update inserts them as new rows instead of updating the originals.
                foreach (DataRow setupRow in ds.Tables[Table.Setups.ToString()].Rows)
                {
                    // The old id is read before the row changes, because the child rows are
                    // matched against it.
                    var idOld = (string)setupRow[SetupsColumns._Id.ToString()];
                    var setupNew = DBHelper.CreateNewId();

                    foreach (var item in tableNames)
                    {
                        if (item == Table.Setups.ToString())
                            continue;

                        // Every child row loaded already carries the old setup id, since the fill
                        // filtered on it. The match here repeats that test for each setup row.
                        var dataRowLists = ds.Tables[item].Rows
                            .OfType<DataRow>()
                            .Where(x => (string)x[ColumnsCommonlyUsed._SetupId.ToString()] == idOld)
                            .ToList();

                        // Each child row gets a fresh id, and its setup link is moved to the new
                        // setup id so the foreign keys stay valid in the copy.
                        dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._Id.ToString()] = DBHelper.CreateNewId(); });
                        dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._SetupId.ToString()] = setupNew; });

                        // AcceptChanges first makes the edited values the rows' original values.
                        // SetAdded only accepts an Unchanged row, which is why the two calls come
                        // in this order.
                        dataRowLists.ForEach(x => x.AcceptChanges());
                        dataRowLists.ForEach(x => x.SetAdded());
                    }

                    // The copy is never the default, whatever the source was.
                    setupRow[SetupsColumns._IsDefault.ToString()] = false;
                    // The new id is set only after the children were re-pointed, because idOld was
                    // captured above.
                    setupRow[SetupsColumns._Id.ToString()] = setupNew;
                    strSetupId = setupNew;

                    // A blank name keeps the source setup's name, so the copy may then share its
                    // name with the original.
                    if (!string.IsNullOrWhiteSpace(setupName))
                    {
                        setupRow[SetupsColumns._Name.ToString()] = setupName;
                    }

                    // Same AcceptChanges and SetAdded pair as for the children, so Update inserts
                    // the setup row instead of updating the original.
                    setupRow.AcceptChanges();
                    setupRow.SetAdded();
                }

                // This uses its own transaction on Session and not _Transaction, so nothing must
                // hold an open BeginTransaction on this connection when it runs. Adapters are
                // filled in table order so that Setups is written before its children, which
                // satisfies the foreign keys.
                using (var tr = Session.BeginTransaction())
                {
                    foreach (var item in tableNames)
                        dAdapters[item].Update(ds.Tables[item]);

                    // Reached only when every Update succeeded. An exception before it leaves the
                    // using block, which disposes the transaction uncommitted and so rolls back
                    // all inserts.
                    tr.Commit();
                }
                return strSetupId;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return string.Empty;
            }
            finally
            {
                // Runs on both success and failure, so no adapter outlives the call.
                foreach (var da in dAdapters.Values)
                {
                    da.Dispose();
                }
                dAdapters.Clear();
            }
        }
        /// <summary>
        /// Same copy as CopySetups, but it reads from the master project file and writes into the
        /// current Session under the target project id. Errors are only logged, so the caller gets
        /// no result.
        /// </summary>
        private void CopyReadOnlySetupPasteMaster(
            string strIdWhat,
            string setupName,
            string projectId)
        {
            try
            {
                // projectId is used only to look up the master project's file. The target project
                // id comes from the reference database on the next line.
                var masterProjectFileName = DBH.GetDatabaseFilenameFromReferenceDB(projectId);

                var targetProjectId = DBH.GetDatabaseProjectIdFromReferenceDB();

                // The master connection is opened separately and disposed at the end of the using.
                // It is only read from.
                using (var masterSession = new SQLiteConnection(DBH.CreateSqliteConnectionString(masterProjectFileName), true))
                {
                    masterSession.Open();

                    DataSet ds = new DataSet();


                    // The table list comes from the master's schema, so the current file needs the
                    // same child tables, or an Update below fails.
                    List<string> tableNames = new List<string>() { Table.Setups.ToString() };
                    tableNames.AddRange(
                        masterSession.GetSchema("ForeignKeys").Rows
                        .OfType<DataRow>()
                        .Where(x => (string)x[14] == tableNames[0])
                        .Select(x => (string)x[5])
                        .ToList());

                    string strWherePlural = "select * from {0} where {2} = @id";
                    string strWhereSingular = "select * from {0} where {2} = @id";

                    foreach (var item in tableNames)
                    {
                        var dataAdapter = new SQLiteDataAdapter(
                        string.Format(
                            item == Table.Setups.ToString() ? strWherePlural : strWhereSingular,
                            item,
                            strIdWhat,
                            item == Table.Setups.ToString() ? ColumnsCommonlyUsed._Id.ToString() : ColumnsCommonlyUsed._SetupId.ToString())
                            , masterSession);
                        dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                        dataAdapter.AddNonSelectStmts();
                        dataAdapter.AcceptChangesDuringUpdate = true;
                        // Fills the DataSet from the master file. The ids in these rows are the
                        // master's ids until the loop below replaces them.
                        dataAdapter.Fill(ds, item);
                    }

                    foreach (DataRow setupRow in ds.Tables[Table.Setups.ToString()].Rows)
                    {
                        // The old id is read before it is replaced, because the child rows are
                        // matched against it.
                        var idOld = (string)setupRow[SetupsColumns._Id.ToString()];
                        var setupNew = DBHelper.CreateNewId();

                        foreach (var item in tableNames)
                        {
                            if (item == Table.Setups.ToString())
                                continue;

                            var dataRowLists = ds.Tables[item].Rows
                                .OfType<DataRow>()
                                .Where(x => (string)x[ColumnsCommonlyUsed._SetupId.ToString()] == idOld)
                                .ToList();

                            // set new Ids for corresponding setup table row
                            dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._Id.ToString()] = DBHelper.CreateNewId(); });
                            dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._SetupId.ToString()] = setupNew; });

                            // set Project_Id to project
                            dataRowLists
                                .Where(x => x.Table.Columns.Contains(ColumnsCommonlyUsed._ProjectId.ToString()))
                                .ToList()
                                .ForEach(x => { x[ColumnsCommonlyUsed._ProjectId.ToString()] = targetProjectId; });

                            // apply changes
                            dataRowLists.ForEach(x => x.AcceptChanges());
                            dataRowLists.ForEach(x => x.SetAdded());
                        }

                        // Unlike CopySetups, this leaves _IsReadOnly as it was in the master.
                        setupRow[SetupsColumns._IsDefault.ToString()] = false;
                        setupRow[SetupsColumns._Id.ToString()] = setupNew;
                        // Moves the copy into the target project, so it no longer refers to the
                        // master project's id.
                        setupRow[SetupsColumns._ProjectId.ToString()] = targetProjectId;
                        if (!string.IsNullOrWhiteSpace(setupName))
                        {
                            setupRow[SetupsColumns._Name.ToString()] = setupName;
                        }

                        setupRow.AcceptChanges();
                        setupRow.SetAdded();
                    }

                    // Fresh adapters bound to Session are needed, because the fill adapters were
                    // bound to the master connection, which must not receive the inserts.
                    using (var tr = Session.BeginTransaction())
                    {
                        // Setups comes first in the list, so its row already exists when child
                        // rows that refer to it are inserted.
                        foreach (var item in tableNames)
                        {
                            using (var dataAdapter = new SQLiteDataAdapter(
                                string.Format(
                                    item == Table.Setups.ToString() ? strWherePlural : strWhereSingular,
                                    item,
                                    strIdWhat,
                                    item == Table.Setups.ToString() ? ColumnsCommonlyUsed._Id.ToString() : ColumnsCommonlyUsed._SetupId.ToString())
                                    , Session))
                            {
                                // strIdWhat is the master's id. On these adapters the select text
                                // only lets the command builder derive the insert command, and no
                                // fill takes place.
                                dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                                dataAdapter.AddNonSelectStmts();
                                dataAdapter.Update(ds.Tables[item]);
                            }
                        }
                        tr.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, such as a master file that fails to open or a foreign-key violation, go
                // only to the log. A transaction open at that point was disposed uncommitted by
                // its using block.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Copies a geometry, its components, and the rows in tables that point at Geometries,
        /// re-keyed per component. It returns the new geometry id, or an empty string on failure.
        /// Throws if no table is named as Components.
        /// </summary>
        private string CopyGeometry(string strIdWhat, string name)
        {
            // Tables that point at Geometries are found through the schema. Components must be
            // among them, because the loop below looks up ds by that table name.
            List<string> tableNames = new List<string>()
            {
                Table.Geometries.ToString()
            };

            tableNames.AddRange(
                Session.GetSchema("ForeignKeys").Rows
                .OfType<DataRow>()
                .Where(x => (string)x[14] == tableNames[0])
                .Select(x => (string)x[5])
                .ToList());

            DataSet ds = new DataSet();

            // Same template scheme as CopySetups: the table in {0}, the key column in {2}, and the
            // id bound as @id.
            string strWherePlural = "select * from {0} where {2} = @id";
            string strWhereSingular = "select * from {0} where {2} = @id";

            // create geo.
            var dAdapters = new Dictionary<string, SQLiteDataAdapter>();
            var strId = string.Empty;
            try
            {
                foreach (var item in tableNames)
                {
                    // Geometries is filtered on its own _Id, and every child table, Components
                    // included, on _GeometryId.
                    var dataAdapter = new SQLiteDataAdapter(
                        string.Format(
                            item == Table.Geometries.ToString() ? strWherePlural : strWhereSingular,
                            item,
                            strIdWhat,
                            item == Table.Geometries.ToString() ? ColumnsCommonlyUsed._Id.ToString() : ColumnsCommonlyUsed._GeometryId.ToString())
                        , Session);
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                    dataAdapter.AddNonSelectStmts();
                    dataAdapter.AcceptChangesDuringUpdate = true;
                    dataAdapter.Fill(ds, item);

                   
                    dAdapters[item] = dataAdapter;

                }

                // Only one geometry row is expected, since the fill used its id. Components and
                // their children are re-keyed inside this loop.
                foreach (DataRow geometryRow in ds.Tables[Table.Geometries.ToString()].Rows)
                {
                    var idOld = (string)geometryRow[GeometriesColumns._Id.ToString()];
                    var geometryId = DBHelper.CreateNewId();

                    // Every filled component row belongs to the single source geometry, because
                    // the fill filtered by strIdWhat. The component ids must therefore be remapped
                    // before child rows are matched on their old component id.
                    foreach (DataRow componentRow in ds.Tables[Table.Components.ToString()].Rows)
                    {
                        // Example: a geometry with components C1 and C2 gets two new component
                        // ids. Child rows whose _ComponentId is C1 get the first new id, and rows
                        // of C2 get the second.
                        var idComponentOld = (string)componentRow[ComponentsColumns._Id.ToString()];
                        var componentId = DBHelper.CreateNewId();

                        componentRow[ComponentsColumns._Id.ToString()] = componentId;
                        componentRow[ComponentsColumns._GeometryId.ToString()] = geometryId;
                        // AcceptChanges and then SetAdded, so that Update inserts the component as
                        // a new row.
                        componentRow.AcceptChanges();
                        componentRow.SetAdded();

                        foreach (var item in tableNames)
                        {
                            if (item == Table.Geometries.ToString())
                                continue;
                            if (item == Table.Components.ToString())
                                continue;

                            // Rows are matched on both old geometry and old component id. Rows
                            // whose component id is null match no component and so are not
                            // re-keyed, and they keep their Unchanged state, so Update does not
                            // insert them.
                            var dataRowLists = ds.Tables[item].Rows
                                .OfType<DataRow>()
                                .Where(x => (string)x[ColumnsCommonlyUsed._GeometryId.ToString()] == idOld &&
                                            x[ColumnsCommonlyUsed._ComponentId.ToString()] as string == idComponentOld)
                                .ToList();

                            // set new Ids for corresponding geometry table row
                            dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._Id.ToString()] = DBHelper.CreateNewId(); });
                            dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._GeometryId.ToString()] = geometryId; });
                            dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._ComponentId.ToString()] = componentId; });


                            // apply changes
                            dataRowLists.ForEach(x => x.AcceptChanges());
                            dataRowLists.ForEach(x => x.SetAdded());
                        }
                    }

                    // The geometry keeps its project id, so the copy stays in the source project.
                    geometryRow[GeometriesColumns._Id.ToString()] = geometryId;
                    strId = geometryId;

                    // A blank name keeps the source geometry's name.
                    if (!string.IsNullOrWhiteSpace(name))
                    {
                        geometryRow[GeometriesColumns._Name.ToString()] = name;
                    }

                    geometryRow.AcceptChanges();
                    geometryRow.SetAdded();
                }

                // Geometries is written first, so later inserts find their parent geometry. An
                // exception rolls back all inserts when the uncommitted transaction is disposed.
                using (var tr = Session.BeginTransaction())
                {
                    foreach (var item in tableNames)
                    {
                        dAdapters[item].Update(ds.Tables[item]);
                    }

                    tr.Commit();
                }
                // The new geometry id. It stays empty only if no geometry row was loaded.
                return strId;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return string.Empty;
            }
            finally
            {
                // Runs on both success and failure, so every adapter is disposed.
                foreach (var da in dAdapters.Values)
                {
                    da.Dispose();
                }
                dAdapters.Clear();
            }
        }

        /// <summary>
        /// Master-project variant of CopyGeometry. It rewrites project ids to the target project
        /// and writes through adapters bound to Session.
        /// </summary>
        private void CopyReadOnlyGeometryPasteMaster(
            string strIdWhat,
            string name,
            string projectId)
        {
            try
            {
                // The master file is found through projectId, and the target project id comes from
                // the reference database.
                var masterProjectFileName = DBH.GetDatabaseFilenameFromReferenceDB(projectId);
                var targetProjectId = DBH.GetDatabaseProjectIdFromReferenceDB();

                using (var masterSession = new SQLiteConnection(DBH.CreateSqliteConnectionString(masterProjectFileName), true))
                {

                    masterSession.Open();

                    DataSet ds = new DataSet();

                    List<string> tableNames = new List<string>() { Table.Geometries.ToString() };
                    tableNames.AddRange(
                        masterSession.GetSchema("ForeignKeys").Rows
                        .OfType<DataRow>()
                        .Where(x => (string)x[14] == tableNames[0])
                        .Select(x => (string)x[5])
                        .ToList());

                    string strWherePlural = "select * from {0} where {2} = @id";
                    string strWhereSingular = "select * from {0} where {2} = @id";

                    // create geo.
                    foreach (var item in tableNames)
                    {
                        // These fill adapters are disposed right after each Fill. The rows stay in
                        // ds for re-keying.
                        using (var dataAdapter = new SQLiteDataAdapter(
                            string.Format(
                                item == Table.Geometries.ToString() ? strWherePlural : strWhereSingular,
                                item,
                                strIdWhat,
                                item == Table.Geometries.ToString() ? ColumnsCommonlyUsed._Id.ToString() : ColumnsCommonlyUsed._GeometryId.ToString())
                            , masterSession))
                        {
                            dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                            dataAdapter.AddNonSelectStmts();
                            dataAdapter.AcceptChangesDuringUpdate = true;
                            dataAdapter.Fill(ds, item);
                        }
                    }

                    foreach (DataRow geometryRow in ds.Tables[Table.Geometries.ToString()].Rows)
                    {
                        var idOld = (string)geometryRow[GeometriesColumns._Id.ToString()];
                        var geometryId = DBHelper.CreateNewId();

                        // Every component row loaded belongs to the source geometry, so each one
                        // is re-keyed and moved to the new geometry id.
                        foreach (DataRow componentRow in ds.Tables[Table.Components.ToString()].Rows)
                        {
                            var idComponentOld = (string)componentRow[ComponentsColumns._Id.ToString()];
                            var componentId = DBHelper.CreateNewId();

                            componentRow[ComponentsColumns._Id.ToString()] = componentId;
                            componentRow[ComponentsColumns._GeometryId.ToString()] = geometryId;
                            componentRow.AcceptChanges();
                            componentRow.SetAdded();

                            foreach (var item in tableNames)
                            {
                                if (item == Table.Geometries.ToString())
                                    continue;
                                if (item == Table.Components.ToString())
                                    continue;

                                var dataRowLists = ds.Tables[item].Rows
                                    .OfType<DataRow>()
                                    .Where(x => (string)x[ColumnsCommonlyUsed._GeometryId.ToString()] == idOld &&
                                                x[ColumnsCommonlyUsed._ComponentId.ToString()] as string == idComponentOld)
                                    .ToList();

                                // set new Ids for corresponding geometry table row
                                dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._Id.ToString()] = DBHelper.CreateNewId(); });
                                dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._GeometryId.ToString()] = geometryId; });
                                dataRowLists.ForEach(x => { x[ColumnsCommonlyUsed._ComponentId.ToString()] = componentId; });

                                // set Project_Id to project
                                dataRowLists
                                    .Where(x => x.Table.Columns.Contains(ColumnsCommonlyUsed._ProjectId.ToString()))
                                    .ToList()
                                    .ForEach(x => { x[ColumnsCommonlyUsed._ProjectId.ToString()] = targetProjectId; });

                                // apply changes
                                dataRowLists.ForEach(x => x.AcceptChanges());
                                dataRowLists.ForEach(x => x.SetAdded());
                            }
                        }

                        geometryRow[GeometriesColumns._Id.ToString()] = geometryId;
                        // The geometry moves to the target project, and its name is replaced only
                        // when the new one is not blank.
                        geometryRow[GeometriesColumns._ProjectId.ToString()] = targetProjectId;

                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            geometryRow[GeometriesColumns._Name.ToString()] = name;
                        }

                        geometryRow.AcceptChanges();
                        geometryRow.SetAdded();
                    }


                    using (var tr = Session.BeginTransaction())
                    {
                        foreach (var item in tableNames)
                        {
                            // strIdWhat is the master's id. Here the select text only serves to
                            // derive the insert command for Session.
                            using (var dataAdapter = new SQLiteDataAdapter(
                                string.Format(
                                    item == Table.Geometries.ToString() ? strWherePlural : strWhereSingular,
                                    item,
                                    strIdWhat,
                                    item == Table.Geometries.ToString() ? ColumnsCommonlyUsed._Id.ToString() : ColumnsCommonlyUsed._GeometryId.ToString())
                                    , Session))
                            {
                                dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                                dataAdapter.AddNonSelectStmts();
                                dataAdapter.Update(ds.Tables[item]);
                            }
                        }
                        tr.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors go only to the log, and the caller receives no result either way.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Copies one layout row inside the current project. It returns the new id, or an empty
        /// string on failure or when no row matches.
        /// </summary>
        private string CopyLayout(string strIdWhat, string name)
        {
            // Holds the id of the last copied row. When no row matches it stays empty, and Update
            // then inserts nothing.
            var id = string.Empty;
            try
            {
                DataSet ds = new DataSet();

                // Filters Layouts on its own _Id, and the id is bound as @id.
                string strWhere = "select * from {0} where {2} = @id";

                using (var dataAdapter = new SQLiteDataAdapter(
                    string.Format(strWhere,
                    Table.Layouts.ToString(),
                    strIdWhat,
                    ColumnsCommonlyUsed._Id.ToString())
                    , Session))
                {
                    dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                    dataAdapter.AddNonSelectStmts();
                    dataAdapter.AcceptChangesDuringUpdate = true;
                    dataAdapter.Fill(ds, Table.Layouts.ToString());

                    foreach (DataRow layoutRow in ds.Tables[Table.Layouts.ToString()].Rows)
                    {
                        // The id is kept for the return value. A failure later in the try resets
                        // it to empty.
                        id = DBHelper.CreateNewId();
                        layoutRow[LayoutsColumns._Id.ToString()] = id;

                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            layoutRow[LayoutsColumns._Name.ToString()] = name;
                        }

                        // AcceptChanges and then SetAdded, so that Update inserts a new row
                        // instead of changing the original.
                        layoutRow.AcceptChanges();
                        layoutRow.SetAdded();
                    }

                    // The adapter that filled the table also writes the copy, because it is bound
                    // to Session, the same database the row came from.
                    using (var tr = Session.BeginTransaction())
                    {
                        dataAdapter.Update(ds.Tables[Table.Layouts.ToString()]);
                        tr.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // An id created before a failed Update is discarded, so callers never receive the
                // id of a row that was not inserted.
                id = string.Empty;
            }
            return id;
        }
        /// <summary>
        /// Copies a layout from the master project file into the current project under the target
        /// project id. Failures are logged only.
        /// </summary>
        private void CopyReadOnlyLayoutPasteMaster(
            string strIdWhat,
            string name,
            string projectId)
        {
            try
            {
                var masterProjectFileName = DBH.GetDatabaseFilenameFromReferenceDB(projectId);

                var targetProjectId = DBH.GetDatabaseProjectIdFromReferenceDB();

                // The master connection is only read from and is closed when the using block ends.
                using (var masterSession = new SQLiteConnection(DBH.CreateSqliteConnectionString(masterProjectFileName), true))
                {
                    masterSession.Open();

                    DataSet ds = new DataSet();


                    string strWhere = "select * from {0} where {2} = @id";

                    using (var dataAdapter = new SQLiteDataAdapter(
                        string.Format(strWhere,
                        Table.Layouts.ToString(),
                        strIdWhat,
                        ColumnsCommonlyUsed._Id.ToString())
                        , masterSession))
                    {
                        dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                        dataAdapter.AddNonSelectStmts();
                        dataAdapter.AcceptChangesDuringUpdate = true;
                        dataAdapter.Fill(ds, Table.Layouts.ToString());
                    }

                    // Each row gets a new id and the target project id. Unlike CopyLayout, the new
                    // id is not returned.
                    foreach (DataRow layoutRow in ds.Tables[Table.Layouts.ToString()].Rows)
                    {
                        layoutRow[LayoutsColumns._Id.ToString()] = DBHelper.CreateNewId();
                        layoutRow[LayoutsColumns._ProjectId.ToString()] = targetProjectId;

                        if (!string.IsNullOrWhiteSpace(name))
                        {
                            layoutRow[LayoutsColumns._Name.ToString()] = name;
                        }

                        layoutRow.AcceptChanges();
                        layoutRow.SetAdded();
                    }


                    // A fresh adapter on Session does the insert, because the fill adapter
                    // belonged to the master connection.
                    using (var tr = Session.BeginTransaction())
                    {
                        using (var dataAdapter = new SQLiteDataAdapter(
                                string.Format(strWhere,
                                Table.Layouts.ToString(),
                                strIdWhat,
                                ColumnsCommonlyUsed._Id.ToString())
                            , Session))
                        {
                            dataAdapter.SelectCommand.Parameters.AddWithValue("@id", strIdWhat);
                            dataAdapter.AddNonSelectStmts();
                            dataAdapter.Update(ds.Tables[Table.Layouts.ToString()]);
                        }
                        tr.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures go only to the log, so the caller cannot tell whether the layout was
                // copied.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Returns an empty string when it cannot connect. Otherwise the id comes from the setup
        /// wrapper.
        /// </summary>
        public string NewSetupId(string database)
        {
            string id = string.Empty;
            if (!IsConnected)
            {
                if (!Initialize())
                    return id;

                if (!Connect(database))
                    return id;
            }
            id = Setups.NewSetupId();
            return id;
        }
        /// <summary>
        /// Close runs once. The finalizer path skips SuppressFinalize.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!this._disposed)
            {
                // Close tolerates a second call after Dispose() has already closed the connection,
                // because it checks for a null session.
                this.Close();
                this._disposed = true;
            }
            if (disposing)
            {
                GC.SuppressFinalize(this);
            }
        }
        /// <summary>
        /// Closes the connection first when connected, then finishes through Dispose(true).
        /// Exceptions from closing are logged rather than raised.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (IsConnected)
                {
                    Close();
                }
                Dispose(true); // call the first Dispose(bool disposing)
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion Dispose ============================================================================
        #endregion Database ============================================================================
    }
}
