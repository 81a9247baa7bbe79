/*
 * Creates the SQLite child tables that hang off the Setups table, one per kind of managed setup
 * object. Each Create…Tables method reads property names and types from its managed class through
 * the Database object's GetObjectSetters. It then has CNetSqLiteWrapper.GetFields turn them into a
 * column list and edits that text to add a primary key, a NOT NULL parent column and a cascading
 * foreign key to Setups. Every method runs its statement on the shared Database.Session and
 * reports success as a bool. The Database property must be set to an object with an open Session
 * first, or every create method returns false without touching the file.
 */
using System;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using SQLiteConnection = System.Data.SQLite.SQLiteConnection;
using SQLiteCommand = System.Data.SQLite.SQLiteCommand;

using zalteNia;
using lorbeVio;
using velleNo;

namespace pelsaVio
{
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("F5B60A0F-9B3B-499e-9C05-CC445A77AD99")]
	[ComVisible(true)]
	
	public partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Connection holder shared by every create method; it stays null until the Database setter
        /// is used, and each method checks it and its Session before doing anything.
        /// </summary>
        private CNetSqLiteDatabase _Database = null;

		/// <summary>
		/// Name of the parent table; every child table built below declares a foreign key whose
		/// target is this table's _Id column, so it must match the real parent table name.
		/// </summary>
		private const string _strSetupDatabaseName = "Setups";
		/// <summary>
		/// Table names for each child kind; each is passed to GetFields and must match the literal
		/// table name written in the matching CREATE TABLE text.
		/// </summary>
		private const string _strTransducerDatabaseName = "Transducers";
		private const string _strTimeFilterDatabaseName = "TimeFilters";
		private const string _strThroughputDatabaseName = "Throughputs";
		private const string _strTempChannelDatabaseName = "TempChannels";
		private const string _strStrainChannelDatabaseName = "StrainChannels";
		private const string _strTriggerDatabaseName = "Triggers";
		private const string _strCanDeviceDatabaseName = "CanDevices";
		private const string _strCanSignalDatabaseName = "CanSignals";
		private const string _strGPSSettingDatabaseName = "GPSSettings";
		private const string _strSteppedSineDatabaseName = "SteppedSines";
		private const string _strSrsDatabaseName = "Srss";
		private const string _strSourceChannelDatabaseName = "SourceChannels";
		private const string _strSoundDatabaseName = "Sounds";
		private const string _strSinRedDatabaseName = "SinReds";
		private const string _strShockCaptureDatabaseName = "ShockCaptures";
		private const string _strRpmDatabaseName = "Rpms";
		private const string _strResamplingDatabaseName = "Resamplings";
		private const string _strPostAutomationDatabaseName = "PostAutomations";
		private const string _strProcessingDatabaseName = "Processings";
		private const string _strPostProcessingDatabaseName = "PostProcessings";
		private const string _strOctaveDatabaseName = "Octaves";
		private const string _strInputChannelDatabaseName = "InputChannels";
		private const string _strTachoChannelDatabaseName = "TachoChannels";
		private const string _strImpactDatabaseName = "Impacts";
		private const string _strFrontendDatabaseName = "Frontends";
		private const string _strAcquisitionDatabaseName = "Acquisitions";
		private const string _strSavingDatabaseName = "Savings";
		private const string _strPointsDatabaseName = "Points";
		private const string _strTachoDatabaseName = "Tachos";
		private const string _strGPSTracksDatabaseName = "GPSTracks";


        /// <summary>
        /// Forwards the text to MLS.TT with this class's name as the second argument and an empty
        /// third argument, returning whatever that call returns.
        /// </summary>
        private string TT(string strText)
        {
            return MLS.TT(strText, "CNetSqLiteSetups", "");
        }

        /// <summary>
        /// Static, so callers can get the parent table name "Setups" without an instance.
        /// </summary>
        public static string NameOfTable
        {
            get { return _strSetupDatabaseName; }
        }

        /// <summary>
        /// Does no setup; the Database property must be assigned before any table can be created.
        /// </summary>
        public CNetSqLiteSetups() {}

        /// <summary>
        /// Returns true without any work, so a caller can treat it as always succeeding; readiness
        /// depends only on Database being set.
        /// </summary>
        public bool Inititalize()
        {
            return true;
        }

        /// <summary>
        /// Plain get/set with no checks; assigning null or an object without a Session makes every
        /// create method return false.
        /// </summary>
        public CNetSqLiteDatabase Database
        {
            get { return _Database; }
            set { _Database = value; }
        }

		/// <summary>
		/// Builds the Transducers table from the public shape of CManagedSqLiteTransducer and
		/// returns true only after the CREATE statement has run. A null Database or Session, a null
		/// reflection result or an empty field list all return false with nothing executed. An
		/// error raised by SQLite, for example because the table already exists (the statement has
		/// no IF NOT EXISTS), comes out of the method as an exception rather than as false.
		/// </summary>
		private bool CreateTransducerTables()
		{
			// Stays false unless every step succeeds, so each early exit from the nested ifs
			// reports failure.
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteTransducer> r = null;
            string strFormattedFields = string.Empty;

            // Both the holder and its live connection are needed, because the command below is
            // bound to Session.
            if (_Database != null && _Database.Session != null)
            {
                // The reflection result supplies the parallel PropertyNames and PropertyTypes
                // lists that GetFields turns into column definitions.
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteTransducer));
                if (r != null)
                {
                    // The table name is written out here and again in the constant passed to
                    // GetFields; renaming the table means changing both.
                    strSQL = "CREATE TABLE Transducers (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strTransducerDatabaseName, false);
                    // An empty column list would produce invalid SQL, so the method stops here and
                    // returns false.
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        // String.Replace edits every occurrence, so this relies on "_Id TEXT"
                        // appearing only for the key column. "_SetupId TEXT" does not contain it,
                        // because the text before Id there is "Setup" and not an underscore, so
                        // the two replacements do not interfere. If GetFields emitted no "_Id
                        // TEXT", the text would be left as is and the table would get no primary
                        // key.
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        // Makes each row require a parent setup; the foreign key below can only
                        // point at a setup when this column is filled.
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        // Adds the table constraint after the columns. Deleting or re-keying a row
                        // in Setups then removes or updates its transducers, though SQLite applies
                        // this only when foreign key enforcement is on for the connection. For
                        // example, a field list of "_Id TEXT, _SetupId TEXT, Name TEXT" ends up as
                        // CREATE TABLE Transducers (_Id TEXT NOT NULL PRIMARY KEY, _SetupId TEXT
                        // NOT NULL, Name TEXT, FOREIGN KEY (_SetupId) REFERENCES Setups(_Id) on
                        // delete cascade on update cascade).
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        // The closing parenthesis closes the column list opened in the CREATE
                        // TABLE prefix.
                        strSQL = strSQL + strFormattedFields + ")";

                        // The command runs on the shared session, so the table is created inside
                        // whatever transaction that connection has open.
                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            // The command is disposed and cleared right after running, so the
                            // cleanup block below finds it null on this path.
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            // Reached only after ExecuteNonQuery returns, so true means the CREATE
                            // statement ran without error.
                            bSuccess = true;
                        }
                    }
                }
            }

            // Releases a command that is still held when the method reaches this point; on the
            // normal path it has already been cleared.
            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            // The caller learns only success or failure; no detail of which step stopped the
            // method is returned.
            return bSuccess;
		}

		/// <summary>
		/// Same steps as the transducer method, for CManagedSqLiteTimeFilter into TimeFilters, with
		/// the same primary key, NOT NULL parent column and cascading link to Setups.
		/// </summary>
		private bool CreateTimeFilterTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteTimeFilter> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteTimeFilter));
                if (r != null)
                {
                    // Must match _strTimeFilterDatabaseName, which is what GetFields receives
                    // below.
                    strSQL = "CREATE TABLE TimeFilters (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strTimeFilterDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        // Relies on "_Id TEXT" marking only the key column, as in the transducer
                        // table.
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        // Rows here are removed or re-keyed together with their parent setup row
                        // when enforcement is on.
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            // True only once the statement has run; a SQLite error escapes as an
                            // exception instead.
                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates Throughputs from CManagedSqLiteThroughput, returning false if the session,
		/// reflection data or field list is missing.
		/// </summary>
		private bool CreateThroughputTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteThroughput> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteThroughput));
                if (r != null)
                {
                    // Table name literal paired with _strThroughputDatabaseName; keep both the
                    // same.
                    strSQL = "CREATE TABLE Throughputs (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strThroughputDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        // Every throughput row must carry a setup id so the foreign key can tie it
                        // to a Setups row.
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            // Executes once; rerunning against a file that already has this table
                            // makes SQLite report an error, which leaves the method as an
                            // exception.
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates TempChannels from CManagedSqLiteTempChannel using the same column edits and
		/// parent link to Setups.
		/// </summary>
		private bool CreateTempChannelTables()
		{
			bool bSuccess = false;

            string PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteTempChannel> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteTempChannel));
                if (r != null)
                {
                    // Literal table name; it must agree with _strTempChannelDatabaseName passed to
                    // GetFields.
                    strSQL = "CREATE TABLE TempChannels (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strTempChannelDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        // Turns the _Id column into the non-null primary key; a field list without
                        // that text gives a table with no key.
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        // The cascade means deleting a setup also deletes its temperature channel
                        // rows when enforcement is on.
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates StrainChannels from CManagedSqLiteStrainChannel, returning true only after the
		/// CREATE statement has executed on Session.
		/// </summary>
		private bool CreateStrainChannelTables()
		{
			bool bSuccess = false;

            string PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteStrainChannel> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteStrainChannel));
                if (r != null)
                {
                    // Literal table name; it must agree with _strStrainChannelDatabaseName.
                    strSQL = "CREATE TABLE StrainChannels (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strStrainChannelDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        // The parent column becomes NOT NULL so each strain channel row belongs to
                        // a setup.
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            // Command lifetime follows the other methods: run, dispose, clear, so
                            // the trailing check finds it already null.
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates Triggers from CManagedSqLiteTrigger with the same key, parent column and
		/// cascading foreign key.
		/// </summary>
		private bool CreateTriggerTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteTrigger> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteTrigger));
                if (r != null)
                {
                    // Literal table name; it must agree with _strTriggerDatabaseName.
                    strSQL = "CREATE TABLE Triggers (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strTriggerDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        // References Setups by way of _strSetupDatabaseName, the same value
                        // NameOfTable returns.
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates CanDevices from CManagedSqLiteCanDevice; a missing session or an empty field
		/// list yields false.
		/// </summary>
		private bool CreateCanDeviceTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteCanDevice> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteCanDevice));
                if (r != null)
                {
                    // Literal table name; it must agree with _strCanDeviceDatabaseName.
                    strSQL = "CREATE TABLE CanDevices (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strCanDeviceDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        // As elsewhere, any other column text containing "_Id TEXT" would also be
                        // rewritten by this Replace.
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates CanSignals from CManagedSqLiteCanSignal. Its foreign key points at Setups like
		/// the other tables, not at CanDevices.
		/// </summary>
		private bool CreateCanSignalTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteCanSignal> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteCanSignal));
                if (r != null)
                {
                    // Literal table name; it must agree with _strCanSignalDatabaseName.
                    strSQL = "CREATE TABLE CanSignals (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strCanSignalDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        // Only the Setups link is added here, so rows are tied to a setup and
                        // cascade with it.
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates GPSSettings from CManagedSqLiteGPSSetting using the shared recipe of key, NOT
		/// NULL parent and cascading link.
		/// </summary>
		private bool CreateGPSSettingTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteGPSSetting> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteGPSSetting));
                if (r != null)
                {
                    // Literal table name; it must agree with _strGPSSettingDatabaseName.
                    strSQL = "CREATE TABLE GPSSettings (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strGPSSettingDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            // The CREATE statement runs at this point; success is recorded only if
                            // it returns normally.
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates SteppedSines from CManagedSqLiteSteppedSine; the result is false unless the
		/// statement has executed.
		/// </summary>
		private bool CreateSteppedSineTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteSteppedSine> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteSteppedSine));
                if (r != null)
                {
                    // Literal table name; it must agree with _strSteppedSineDatabaseName.
                    strSQL = "CREATE TABLE SteppedSines (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strSteppedSineDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        // Cascading delete and update keep these rows in step with their parent
                        // setup when enforcement is on.
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates the Srss table from CManagedSqLiteSrs with the same column edits as the other
		/// child tables.
		/// </summary>
		private bool CreateSrsTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteSrs> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteSrs));
                if (r != null)
                {
                    // Literal table name; it must agree with _strSrsDatabaseName.
                    strSQL = "CREATE TABLE Srss (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strSrsDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        // Primary key rewrite depends on GetFields producing the exact text "_Id
                        // TEXT" for the key column.
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return bSuccess;
		}

		/// <summary>
		/// Creates SourceChannels from CManagedSqLiteSourceChannel, linking each row to Setups by
		/// _SetupId with cascading delete and update.
		/// </summary>
		private bool CreateSourceChannelTables()
		{
			bool bSuccess = false;

            var PropertyTuple = string.Empty;
            SQLiteCommand cmd = null;
            string strSQL = string.Empty;
            CNetReflection<CManagedSqLiteSourceChannel> r = null;
            string strFormattedFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                r = _Database.GetObjectSetters(typeof(CManagedSqLiteSourceChannel));
                if (r != null)
                {
                    // Literal table name; it must agree with _strSourceChannelDatabaseName.
                    strSQL = "CREATE TABLE SourceChannels (";

                    strFormattedFields = CNetSqLiteWrapper.GetFields(r.PropertyNames, r.PropertyTypes, _strSourceChannelDatabaseName, false);
                    if (!string.IsNullOrEmpty(strFormattedFields))
                    {
                        strFormattedFields = strFormattedFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY"); //Primary Key
                        // The parent column is made NOT NULL before the foreign key clause is
                        // added after the column list.
                        strFormattedFields = strFormattedFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL"); //Not Null
                        strFormattedFields = strFormattedFields + string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade",
                                                                        _strSetupDatabaseName); //Foreign Keys
                        strSQL = strSQL + strFormattedFields + ")";

                        cmd = new SQLiteCommand(strSQL, _Database.Session);
                        if (cmd != null)
                        {
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                            cmd = null;

                            // True means the table now exists on Session; any failure before this
                            // point returned false or raised an exception.
                            bSuccess = true;
                        }
                    }
                }
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            // Result reflects only this table; a caller creating several tables must check each
            // return value.
            return bSuccess;
		}
    }
}
