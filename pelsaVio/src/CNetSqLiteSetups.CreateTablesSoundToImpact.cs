/*
 * Creates the SQLite tables that hang off a setup, one per managed record type: Sounds, SinReds,
 * ShockCaptures, Rpms, Resamplings, PostAutomations, Processings, PostProcessings, Octaves,
 * InputChannels, TachoChannels and Impacts. It also checks whether the PostAutomations,
 * TachoChannels or GPSSettings table already exists. Every Create method follows the same path. It
 * reads the property names and types of its managed class through _Database.GetObjectSetters and
 * turns them into column definitions with CNetSqLiteWrapper.GetFields. It then makes _Id the
 * primary key and _SetupId a required foreign key to the setup table, and runs a single CREATE
 * TABLE on the shared _Database.Session. All methods rely on that session and on the table-name
 * fields of the class, and each reports its outcome as a bool.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using lorbeVio;

namespace pelsaVio
{
    public partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Creates the Sounds table from the properties of CManagedSqLiteSound and returns true
        /// only after the CREATE statement has run. It returns false without touching the database
        /// when no wrapper or session is open, when no setters come back for the type, or when
        /// GetFields yields a null or empty column list.
        /// </summary>
        private bool CreateSoundTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteSound> oSetters = null;
            var strFields = string.Empty;

            // Both the wrapper and its open session are required, because the session is the
            // connection the command runs on.
            if (_Database != null && _Database.Session != null)
            {
                // The setters expose the managed class's property names and types, so the columns
                // follow that class: a property added to it becomes a column the next time the
                // table is created.
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteSound));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE Sounds (";

                    // The replacements below expect GetFields to write each column as its name, a
                    // space and its SQL type, for example "_Id TEXT". The third argument is the
                    // table-name field that belongs to this record type.
                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strSoundDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        // The key column is promoted by plain text replacement. "_SetupId TEXT" is
                        // not matched here, because the character before "Id" in it is "p" and not
                        // an underscore, so the two replacements can run in either order.
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // The table-level foreign key ties each sound to a row of the setup table
                        // named by _strSetupDatabaseName, so deleting or re-keying a setup deletes
                        // or re-keys its sounds. SQLite applies these cascade actions only while
                        // foreign key enforcement is on for the connection.
                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        // Example: if GetFields returned "_Id TEXT, _SetupId TEXT, _Name TEXT",
                        // the command becomes "CREATE TABLE Sounds (_Id TEXT NOT NULL PRIMARY KEY,
                        // _SetupId TEXT NOT NULL, _Name TEXT, FOREIGN KEY (_SetupId) REFERENCES
                        // <setup table>(_Id) on delete cascade on update cascade)".
                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            // The statement has no IF NOT EXISTS clause, so running it when Sounds
                            // already exists makes SQLite raise an error, and that exception
                            // leaves the method rather than producing a false result.
                            scmdThis.ExecuteNonQuery();

                            // The command is released as soon as it has run, and nulling the
                            // variable keeps the block below from disposing it a second time.
                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            // True means the table was created by this call. False means one of the preconditions
            // above was not met.
            return boResult;
        }

        /// <summary>
        /// Creates the SinReds table from CManagedSqLiteSineRed using the same steps as the Sounds
        /// method. The table name comes from the literal in the command text and not from the class
        /// name, which is why the two are spelled differently.
        /// </summary>
        private bool CreateSinRedTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteSineRed> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteSineRed));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE SinReds (";

                    // The columns come from CManagedSqLiteSineRed, and _strSinRedDatabaseName is
                    // what this method passes as the third GetFields argument.
                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strSinRedDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // Each SinReds row must point at an existing setup id, and its rows
                        // disappear with that setup when a delete cascades.
                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the ShockCaptures table for CManagedSqLiteShockCapture. It has the same primary
        /// key, required setup id and cascading link to the setup table as the other child tables
        /// here.
        /// </summary>
        private bool CreateShockCaptureTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteShockCapture> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteShockCapture));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE ShockCaptures (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strShockCaptureDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        // With NOT NULL on _SetupId, an insert that leaves the setup id empty
                        // fails the constraint instead of storing an orphan capture.
                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            // Any SQLite error, such as one from an existing table or a malformed
                            // column list, propagates to the caller. The true result is set only
                            // after this call returns.
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the Rpms table for CManagedSqLiteRpm. It returns false when the database, the
        /// session or the setters are missing, or when no columns can be produced.
        /// </summary>
        private bool CreateRpmTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteRpm> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteRpm));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE Rpms (";

                    // An empty column string from GetFields stops the method before any SQL is
                    // built, because "CREATE TABLE Rpms ()" would not be valid.
                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strRpmDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // The leading comma appends the constraint after the last column
                        // definition inside the same parenthesised list.
                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the Resamplings table for CManagedSqLiteResampling. The command text is
        /// assembled in three parts: the fixed prefix, the adjusted column list with its foreign
        /// key, and the closing parenthesis.
        /// </summary>
        private bool CreateResamplingTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteResampling> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteResampling));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    // The opening parenthesis is written here, and the closing one is added only
                    // after the foreign key clause is appended, so both stay balanced.
                    strCommand = "CREATE TABLE Resamplings (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strResamplingDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            // Creating a table returns no rows, so ExecuteNonQuery is used and its
                            // affected-row count is ignored.
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Asks SQLite's schema table sqlite_master whether a table named PostAutomations exists,
        /// so a caller can tell whether CreatePostAutomationTables would collide with an existing
        /// table. It returns false when no wrapper or session is available.
        /// </summary>
        private bool IsPostAutomationTableExists()
        {
            var boResult = false;

            if (_Database != null)
            {
                var scmThis = _Database.Session;

                if (scmThis != null)
                {
                    // The type filter keeps views, indexes and triggers out, so only a real table
                    // with this exact name counts.
                    var strSQL = $"SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'PostAutomations';";

                    // QueryMultiple and Read are Dapper calls on the session, and Read consumes
                    // the first result set as a sequence of rows, one for each matching table.
                    var rsdResult = scmThis.QueryMultiple(strSQL);

                    if (rsdResult != null)
                    {
                        var dapperRows = rsdResult.Read();
                        // A schema holds at most one table with a given name, so the count is zero
                        // or one, and a null row set leaves the result false.
                        if (dapperRows != null) { boResult = dapperRows.Count() > 0; }
                    }
                }
            }

            return boResult;
        }

        /// <summary>
        /// Returns true when sqlite_master lists a table named TachoChannels, the table built by
        /// CreateTachoChannelTables. It returns false when the wrapper or session is missing or no
        /// row matches.
        /// </summary>
        private bool IsTachoChannelTableExists()
        {
            var boResult = false;

            if (_Database != null)
            {
                var scmThis = _Database.Session;

                if (scmThis != null)
                {
                    var strSQL = $"SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'TachoChannels';";

                    var rsdResult = scmThis.QueryMultiple(strSQL);

                    if (rsdResult != null)
                    {
                        var dapperRows = rsdResult.Read();
                        // Any row at all means the table is present; the returned name itself is
                        // not inspected.
                        if (dapperRows != null) { boResult = dapperRows.Count() > 0; }
                    }
                }
            }

            return boResult;
        }

        /// <summary>
        /// Returns true when sqlite_master lists a table named GPSSettings. It follows the same
        /// query and counting steps as the other existence checks, and returns false without
        /// querying when no session is open.
        /// </summary>
        private bool IsGPSSettingTableExists()
        {
            var boResult = false;

            if (_Database != null)
            {
                var scmThis = _Database.Session;

                if (scmThis != null)
                {
                    var strSQL = $"SELECT name FROM sqlite_master WHERE type = 'table' AND name = 'GPSSettings';";

                    var rsdResult = scmThis.QueryMultiple(strSQL);

                    if (rsdResult != null)
                    {
                        var dapperRows = rsdResult.Read();
                        if (dapperRows != null) { boResult = dapperRows.Count() > 0; }
                    }
                }
            }

            return boResult;
        }

        /// <summary>
        /// Creates the PostAutomations table for CManagedSqLitePostAutomation. Because the
        /// statement fails on an existing table, IsPostAutomationTableExists can be used beforehand
        /// to learn whether the table is already present.
        /// </summary>
        private bool CreatePostAutomationTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLitePostAutomation> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLitePostAutomation));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE PostAutomations (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strPostAutomationDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // PostAutomations rows follow their setup through deletes and key updates
                        // by way of this cascading foreign key.
                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the Processings table for CManagedSqLiteProcessing. Its columns mirror that
        /// class's properties, with _Id made the primary key and _SetupId required and linked to
        /// the setup table.
        /// </summary>
        private bool CreateProcessingTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteProcessing> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteProcessing));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE Processings (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strProcessingDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        // The setup link column is typed TEXT, matching the TEXT _Id key that the
                        // setup table is expected to hold.
                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the PostProcessings table for CManagedSqLitePostProcessing. The table name comes
        /// from the command literal, and the column list comes from GetFields with
        /// _strPostProcessingDatabaseName as its third argument.
        /// </summary>
        private bool CreatePostProcessingTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLitePostProcessing> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLitePostProcessing));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE PostProcessings (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strPostProcessingDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            // The setter lookup, column generation and this execution all use the
                            // same _Database wrapper and session that the earlier checks tested.
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the Octaves table for CManagedSqLiteOctave, with the same primary key, NOT NULL
        /// setup id and cascading link to the setup table as the other child tables here.
        /// </summary>
        private bool CreateOctaveTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteOctave> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteOctave));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE Octaves (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strOctaveDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // The referenced column is always _Id in the table named by
                        // _strSetupDatabaseName; only the child table differs between these
                        // methods.
                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the InputChannels table for CManagedSqLiteInputChannel. It returns true after
        /// execution, and false when any precondition fails before the SQL is built.
        /// </summary>
        private bool CreateInputChannelTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteInputChannel> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteInputChannel));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE InputChannels (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strInputChannelDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        // Only the exact text "_SetupId TEXT" is rewritten, so a setup column of
                        // another SQL type would keep no NOT NULL constraint.
                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the TachoChannels table for CManagedSqLiteTachoChannel.
        /// IsTachoChannelTableExists queries for this same table name.
        /// </summary>
        private bool CreateTachoChannelTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteTachoChannel> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteTachoChannel));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE TachoChannels (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strTachoChannelDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        // The finished statement is a single CREATE TABLE whose last entry is the
                        // foreign key clause.
                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            return boResult;
        }

        /// <summary>
        /// Creates the Impacts table for CManagedSqLiteImpact in the same way as the other
        /// creators: columns from the class, _Id as primary key, and _SetupId required and
        /// cascading from the setup table.
        /// </summary>
        private bool CreateImpactTables()
        {
            var boResult = false;

            SQLiteCommand scmdThis = null;

            var strCommand = string.Empty;
            CNetReflection<CManagedSqLiteImpact> oSetters = null;
            var strFields = string.Empty;

            if (_Database != null && _Database.Session != null)
            {
                var objSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteImpact));
                oSetters = (objSetters);

                if (oSetters != null)
                {
                    strCommand = "CREATE TABLE Impacts (";

                    strFields = CNetSqLiteWrapper.GetFields(oSetters.PropertyNames, oSetters.PropertyTypes,
                        _strImpactDatabaseName);

                    if (string.IsNullOrEmpty(strFields) == false)
                    {
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // Deleting a setup removes its impacts through this clause whenever
                        // foreign key enforcement is active.
                        strFields = strFields + $", FOREIGN KEY (_SetupId) REFERENCES {_strSetupDatabaseName}(_Id) " +
                                    "on delete cascade on update cascade";

                        strCommand = strCommand + strFields + ")";

                        scmdThis = new SQLiteCommand(strCommand, _Database.Session);

                        if (scmdThis != null)
                        {
                            scmdThis.ExecuteNonQuery();

                            scmdThis.Dispose();

                            scmdThis = null;

                            boResult = true;
                        }
                    }
                }
            }

            if (scmdThis != null)
            {
                scmdThis.Dispose();
                scmdThis = null;
            }

            // A true result means the Impacts table now exists on this session.
            return boResult;
        }
    }
}
