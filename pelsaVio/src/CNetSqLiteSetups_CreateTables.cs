/*
 * Creates the Setups table and its dependent configuration tables in the open SQLite session, and
 * inserts rows for setups and several kinds of setup-owned settings. Each table creator reads a
 * managed type's property names and types through the database's setter reflection, turns them
 * into column text with CNetSqLiteWrapper.GetFields, then patches that text with string
 * replacements to add primary key, NOT NULL, default and foreign key clauses before running CREATE
 * TABLE. CreateTables is the entry point: it builds Setups only when the setup table is missing,
 * then calls the child creators in one short-circuiting chain. The insert methods fill a key list
 * and a value list in matching order and pass both to the wrapper, which writes the row itself or
 * builds a parameterised INSERT on a command tied to the session. Every method returns false
 * without touching the database when _Database or its Session is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Windows.Forms;
using zalteNia;
using lorbeVio;
using ELSAVIO.Common.Logging;

namespace pelsaVio
{
    partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Builds the Points table from the properties of CManagedSqLitePoint. Returns true only
        /// after CREATE TABLE has run. Returns false when there is no session, no reflection data
        /// or no columns. ExecuteNonQuery is not wrapped in a try, so an SQLite error escapes to
        /// the caller instead of giving false. One such error is the table already existing, since
        /// the statement has no IF NOT EXISTS.
        /// </summary>
        bool CreatePointsTables()
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            string strRequest = string.Empty;

            // The dynamic result of GetObjectSetters is assigned to this typed variable. C#
            // resolves that conversion at run time, so a null result becomes null, but an object
            // of another type throws instead of giving null.
            CNetReflection<CManagedSqLitePoint> pRefSetup = null;
            string strFields = string.Empty;

            // Without an open session nothing is built, and the method falls through to return
            // false.
            if ((_Database != null) && (_Database.Session != null))
            {
                // Gets the list of field setup for the object
                dynamic lpCOMSetups = _Database.GetObjectSetters(typeof(CManagedSqLitePoint));

                // Build a structure for all members on which we can directly access
                pRefSetup = lpCOMSetups;

                if (pRefSetup != null)
                {
                    strRequest = "CREATE TABLE Points (";
                    // GetFields turns the parallel PropertyNames and PropertyTypes lists into
                    // column definition text. The Replace calls below match against that exact
                    // text, so spellings such as '_Id TEXT' must agree with what GetFields emits.
                    strFields = CNetSqLiteWrapper.GetFields(pRefSetup.PropertyNames, pRefSetup.PropertyTypes, _strPointsDatabaseName, false);

                    // Empty column text would give 'CREATE TABLE Points ()', so nothing runs and
                    // false is returned. The Replace below rewrites every occurrence of '_Id
                    // TEXT'. A column like '_SetupId TEXT' is not hit, because the character
                    // before 'Id' there is 'p', not '_'.
                    if (!string.IsNullOrEmpty(strFields))
                    {
                        // Replace the _Id field with Primary Key version
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        // With columns '_Id TEXT NOT NULL PRIMARY KEY, <rest>' the statement
                        // becomes 'CREATE TABLE Points (_Id TEXT NOT NULL PRIMARY KEY, <rest>)'.
                        strRequest += strFields + ")";

                        // The command uses the shared session connection. It is disposed right
                        // after execution and the variable cleared, so the guard at the end does
                        // not dispose it a second time.
                        sqCommand = new SQLiteCommand(strRequest, _Database.Session);
                        if (sqCommand != null)
                        {
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                    }
                }
            }

            // Final release guard. On success the command was already disposed and cleared above.
            // An exception from ExecuteNonQuery leaves the method before reaching this point.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }

            return bResult;
        }

        /// <summary>
        /// Builds the GPSTracks table from CManagedSqLiteGPSTrack in the same way as Points, with
        /// two extra clauses: a fixed default for _NameId and a foreign key from _WorkspaceId to
        /// the literal Workspaces table. Returns true only after the statement executed. An SQLite
        /// error propagates to the caller.
        /// </summary>
        bool CreateGPSTracksTables()
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            string strRequest = string.Empty;

            CNetReflection<CManagedSqLiteGPSTrack> pRefSetup = null;
            string strFields = string.Empty;

            // Without an open session no statement is built and false is returned.
            if ((_Database != null) && (_Database.Session != null))
            {
                // Gets the list of field setup for the object
                dynamic lpCOMSetups = _Database.GetObjectSetters(typeof(CManagedSqLiteGPSTrack));

                // Build a structure for all members on which we can directly access
                pRefSetup = lpCOMSetups;

                if (pRefSetup != null)
                {
                    strRequest = "CREATE TABLE GPSTracks (";
                    // The column text must contain '_NameId INT64' and '_WorkspaceId' for the
                    // clauses added below to fit. If '_NameId INT64' is absent, that Replace
                    // silently changes nothing.
                    strFields = CNetSqLiteWrapper.GetFields(pRefSetup.PropertyNames, pRefSetup.PropertyTypes, _strGPSTracksDatabaseName, false);

                    // The _NameId default is the integer of NameIds.GPSTracks, written as literal
                    // text into the SQL. A track row inserted without a name id therefore takes
                    // that value.
                    if (!string.IsNullOrEmpty(strFields))
                    {
                        // Replace the _Id field with Primary Key version
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");

                        // Replace the _NameId field with default SPECTRUM value version
                        strFields = strFields.Replace("_NameId INT64", "_NameId INT64 NOT NULL DEFAULT " + ((int)ELSAVIO.Common.Database.NameIds.GPSTracks).ToString());

                        // Add forign key on Workspace table
                        strFields += ", FOREIGN KEY (_WorkspaceId) REFERENCES Workspaces(_Id) on delete cascade on update cascade";

                        // The statement now reads 'CREATE TABLE GPSTracks (<columns>, FOREIGN KEY
                        // (_WorkspaceId) REFERENCES Workspaces(_Id) on delete cascade on update
                        // cascade)'. Deleting or re-keying a workspace row then carries over to
                        // its tracks wherever SQLite enforces foreign keys.
                        strRequest += strFields + ")";

                        // Same execute, dispose and clear sequence as the other creators. No try
                        // here, so a failed CREATE throws out of this method and out of
                        // CreateTables.
                        sqCommand = new SQLiteCommand(strRequest, _Database.Session);
                        if (sqCommand != null)
                        {
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                    }
                }
            }

            // Only a command that was created and not yet cleared would still be held here; on the
            // normal path it is already null.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }

            return bResult;
        }

        /// <summary>
        /// Builds the Frontends table from CManagedSqLiteFrontend. Each frontend row is tied to one
        /// setup row through _SetupId. Returns true only after CREATE TABLE ran, false when the
        /// session, reflection data or columns are missing.
        /// </summary>
        bool CreateFrontendTables()
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            string strRequest = string.Empty;

            CNetReflection<CManagedSqLiteFrontend> pRefSetup = null;
            string strFields = string.Empty;

            if ((_Database != null) && (_Database.Session != null))
            {
                // Gets the list of field setup for the object
                dynamic lpCOMSetups = _Database.GetObjectSetters(typeof(CManagedSqLiteFrontend));

                // Build a structure for all members on which we can directly access
                pRefSetup = lpCOMSetups;

                if (pRefSetup != null)
                {
                    strRequest = "CREATE TABLE Frontends (";
                    // The column text for the frontend type; the replacements below need both '_Id
                    // TEXT' and '_SetupId TEXT' in it.
                    strFields = CNetSqLiteWrapper.GetFields(pRefSetup.PropertyNames, pRefSetup.PropertyTypes, _strFrontendDatabaseName, false);

                    if (!string.IsNullOrEmpty(strFields))
                    {
                        // Replace the _Id field with Primary Key version
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                        // Making _SetupId NOT NULL means every frontend row must name its owning
                        // setup. The foreign key's cascade only removes or re-keys rows that
                        // actually carry a setup id.
                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // Add forign key on Setup table
                        strFields += string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade", _strSetupDatabaseName);

                        // The foreign key targets the table named by _strSetupDatabaseName, not a
                        // literal. Its cascade rules delete a setup's frontends along with the
                        // setup and follow changes to the setup's _Id.
                        strRequest += strFields + ")";

                        // An SQLite error from this execute is not caught here and reaches the
                        // caller.
                        sqCommand = new SQLiteCommand(strRequest, _Database.Session);
                        if (sqCommand != null)
                        {
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                    }
                }
            }

            // Final release guard; the command is normally already disposed and cleared.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }

            return bResult;
        }

        /// <summary>
        /// Builds the Acquisitions table from CManagedSqLiteAcquisition. It uses the same primary
        /// key, NOT NULL _SetupId and cascading setup foreign key pattern as Frontends. Returns
        /// false when there is no session, no reflection data or no columns.
        /// </summary>
        bool CreateAcquisitionTables()
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            string strRequest = string.Empty;

            CNetReflection<CManagedSqLiteAcquisition> pRefSetup = null;
            string strFields = string.Empty;

            if ((_Database != null) && (_Database.Session != null))
            {
                // Gets the list of field setup for the object
                dynamic lpCOMSetups = _Database.GetObjectSetters(typeof(CManagedSqLiteAcquisition));

                // Build a structure for all members on which we can directly access
                pRefSetup = lpCOMSetups;

                if (pRefSetup != null)
                {
                    strRequest = "CREATE TABLE Acquisitions (";
                    // Column text for the acquisition type; the replacements below depend on its
                    // exact '_Id TEXT' and '_SetupId TEXT' spellings.
                    strFields = CNetSqLiteWrapper.GetFields(pRefSetup.PropertyNames, pRefSetup.PropertyTypes, _strAcquisitionDatabaseName, false);

                    if (!string.IsNullOrEmpty(strFields))
                    {
                        // Replace the _Id field with Primary Key version
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                        // NOT NULL on _SetupId, together with the foreign key below, keeps every
                        // acquisition attached to a setup row that exists.
                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // Add forign key on Setup table
                        strFields += string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade", _strSetupDatabaseName);

                        // Example shape: 'CREATE TABLE Acquisitions (<columns>, FOREIGN KEY
                        // (_SetupId) REFERENCES <setup table>(_Id) on delete cascade on update
                        // cascade)'.
                        strRequest += strFields + ")";

                        sqCommand = new SQLiteCommand(strRequest, _Database.Session);
                        if (sqCommand != null)
                        {
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                    }
                }
            }

            // Final release guard; the command is normally already disposed and cleared.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }

            return bResult;
        }

        /// <summary>
        /// Builds the Savings table from CManagedSqLiteSaving, with a primary key on _Id and a NOT
        /// NULL _SetupId. A cascading foreign key points to the setup table. Returns true only
        /// after the statement executed.
        /// </summary>
        bool CreateSavingTables()
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            string strRequest = string.Empty;

            CNetReflection<CManagedSqLiteSaving> pRefSetup = null;
            string strFields = string.Empty;

            if ((_Database != null) && (_Database.Session != null))
            {
                // Gets the list of field setup for the object
                dynamic lpCOMSetups = _Database.GetObjectSetters(typeof(CManagedSqLiteSaving));

                // Build a structure for all members on which we can directly access
                pRefSetup = lpCOMSetups;

                if (pRefSetup != null)
                {
                    strRequest = "CREATE TABLE Savings (";
                    // The column text comes from the saving type's reflected names and types. The
                    // replacements below must match its '_Id TEXT' and '_SetupId TEXT' spellings.
                    strFields = CNetSqLiteWrapper.GetFields(pRefSetup.PropertyNames, pRefSetup.PropertyTypes, _strAcquisitionDatabaseName, false);

                    if (!string.IsNullOrEmpty(strFields))
                    {
                        // Replace the _Id field with Primary Key version
                        strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                        // Only the exact text '_SetupId TEXT' is made NOT NULL. If GetFields
                        // emitted another type name for this column, the column would stay
                        // nullable while the foreign key is still appended.
                        strFields = strFields.Replace("_SetupId TEXT", "_SetupId TEXT NOT NULL");

                        // Add forign key on Setup table
                        strFields += string.Format(", FOREIGN KEY (_SetupId) REFERENCES {0}(_Id) on delete cascade on update cascade", _strSetupDatabaseName);

                        // The statement ends with the setup foreign key clause and a closing
                        // parenthesis appended to the columns.
                        strRequest += strFields + ")";

                        sqCommand = new SQLiteCommand(strRequest, _Database.Session);
                        if (sqCommand != null)
                        {
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                    }
                }
            }

            // Final release guard; the command is normally already disposed and cleared.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }

            return bResult;
        }

        /// <summary>
        /// Entry point that creates the whole setup schema. If the setup table already exists it
        /// returns true at once and neither checks nor creates any child table. Otherwise it
        /// creates Setups, then the child tables. The result is true only when every creator in the
        /// chain returns true. bChildProject decides whether Setups gets a foreign key to Projects.
        /// </summary>
        public bool CreateTables(bool bChildProject = true)
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            string strRequest = string.Empty;

            CNetReflection<CManagedSqLiteSetup>    pRefSetup = null;
            string strFields = string.Empty;

            // Without an open session nothing is checked or created and false is returned.
            if ((_Database != null) && (_Database.Session != null))
            {

                // The existence test uses _strSetupDatabaseName. A database that already has this
                // table is treated as fully set up.
                if (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSetupDatabaseName))
                {
                    bResult = true;
                }
                else
                {
                    // Gets the list of field setup for the object
                    dynamic lpCOMSetups = _Database.GetObjectSetters(typeof(CManagedSqLiteSetup));

                    // Build a structure for all members on which we can directly access
                    pRefSetup = lpCOMSetups;

                    if (pRefSetup != null)
                    {
                        strRequest = "CREATE TABLE Setups (";
                        // The Setups columns come from the reflected CManagedSqLiteSetup
                        // properties, using the setup table name.
                        strFields = CNetSqLiteWrapper.GetFields(pRefSetup.PropertyNames, pRefSetup.PropertyTypes, _strSetupDatabaseName, false);

                        if (!string.IsNullOrEmpty(strFields))
                        {
                            // Replace the _Id field with Primary Key version
                            strFields = strFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                            // _ProjectId becomes NOT NULL whatever bChildProject is, so even
                            // without the Projects foreign key each setup row needs a project id.
                            // The _NameId default on the next line is the integer of
                            // NameIds.Setups, which AddSqLiteSetup compares against later.
                            strFields = strFields.Replace("_ProjectId TEXT", "_ProjectId TEXT NOT NULL");

                            // Replace the _NameId field with default CREATOR value version
                            strFields = strFields.Replace("_NameId INT64", "_NameId INT64 NOT NULL DEFAULT " + ((int)ELSAVIO.Common.Database.NameIds.Setups).ToString());

                            // The columns are appended without a closing parenthesis, because the
                            // next line supplies it together with the optional foreign key.
                            strRequest += strFields;
                            // With bChildProject true the statement ends '<columns>, FOREIGN KEY
                            // (_ProjectId) REFERENCES Projects(_Id) on delete cascade on update
                            // cascade)'. With false it ends '<columns> )', leaving Setups without
                            // a parent link.
                            strRequest += bChildProject ? ", FOREIGN KEY (_ProjectId) REFERENCES Projects(_Id) on delete cascade on update cascade)" : " )";

                            sqCommand = new SQLiteCommand(strRequest, _Database.Session);
                            if (sqCommand != null)
                            {
                                // Unlike the child creators, a failed Setups CREATE is caught and
                                // logged with code 10869. Execution still continues into the child
                                // chain, so the return value reflects only the child creators.
                                try
                                {
                                    sqCommand.ExecuteNonQuery();
                                }
                                catch (Exception exc)
                                {
                                    Logger.Error(exc, 10869, "CreateTables");
                                }

                                sqCommand.Dispose();
                                sqCommand = null;
                                // The && chain short-circuits: the first creator that returns
                                // false stops it, later tables are not created, and the method
                                // returns false. An exception from a creator with no try, such as
                                // CreatePointsTables, propagates out of CreateTables.
                                if (CreateTransducerTables() &&
                                    CreateTimeFilterTables() &&
                                    CreateThroughputTables() &&
                                    CreateTempChannelTables() &&
                                    CreateTriggerTables() &&
                                    CreateCanDeviceTables() &&
                                    CreateCanSignalTables() &&
                                    CreateGPSSettingTables() &&
                                    CreateStrainChannelTables() &&
                                    CreateSteppedSineTables() &&
                                    CreateSrsTables() &&
                                    CreateSourceChannelTables() &&
                                    CreateSoundTables() &&
                                    CreateSinRedTables() &&
                                    CreateShockCaptureTables() &&
                                    CreateRpmTables() &&
                                    CreateResamplingTables() &&
                                    CreatePostAutomationTables() &&
                                    CreateProcessingTables() &&
                                    CreatePostProcessingTables() &&
                                    CreateOctaveTables() &&
                                    CreateInputChannelTables() &&
                                    CreateTachoChannelTables() &&
                                    CreateImpactTables() &&
                                    CreateFrontendTables() &&
                                    CreateAcquisitionTables() &&
                                    CreateSavingTables() &&
                                    CreatePointsTables() && 
                                    CreateGPSTracksTables()
                                    )
                                {
                                    bResult = true;
                                }
                            }
                        }
                    }
                }
            }

            // The Setups command was already disposed and cleared before the chain ran. This guard
            // only matters if that sequence is changed.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }

            return bResult;
        }

        /// <summary>
        /// Inserts one setup row through CNetSqLiteWrapper.AddSqLite and returns its result. Keys
        /// and values go into two lists at matching positions, so each lstKeys.Add must stay next
        /// to its lstValues.Add; dropping one shifts every later pair. The setup passed by ref is
        /// changed in place, because Creator is converted and NameId may be replaced, and the
        /// caller sees both. No exception handling is done here.
        /// </summary>
        public bool AddSqLiteSetup(ref CManagedSqLiteSetup Setup, string strTable)
        {
            bool bResult = false;
            List<string> lstKeys = new List<string>();
            List<object> lstValues = new List<object>();

            // An empty table name or a missing session skips the insert and returns false.
            if (!string.IsNullOrEmpty(strTable) && (_Database != null) && (_Database.Session != null))
            {

                // The keys carry no leading underscore, unlike the column names the create methods
                // patch; they go to the wrapper unchanged.
                lstKeys.Add("VersionNumber");
                lstValues.Add(Setup.VersionNumber);
                lstKeys.Add("Id");
                lstValues.Add(Setup.Id);
                lstKeys.Add("ProjectId");
                lstValues.Add(Setup.ProjectId);
                lstKeys.Add("Name");
                lstValues.Add(Setup.Name);
                lstKeys.Add("Creator");

                //Fix during transition from S4 to S5
                Setup.Creator = ProjectBrowserHelper.GetSOS5Creator(Setup.Creator);
                // The converted creator is written back into Setup before being listed. The stored
                // row and the caller's object therefore agree, and the NameId lookup below sees
                // the converted value.
                lstValues.Add(Setup.Creator);
                lstKeys.Add("WorkspacePrefixName");
                lstValues.Add(Setup.WorkspacePrefixName);
                lstKeys.Add("ParametersLayout");
                lstValues.Add(Setup.ParametersLayout);
                lstKeys.Add("GroupDataInSameWs");
                lstValues.Add(Setup.GroupDataInSameWs);
                lstKeys.Add("GroupChannels");
                lstValues.Add(Setup.GroupChannels);
                lstKeys.Add("GroupFunctions");
                lstValues.Add(Setup.GroupFunctions);
                lstKeys.Add("Geometry");
                lstValues.Add(Setup.Geometry);
                lstKeys.Add("AutoMetadata");
                lstValues.Add(Setup.AutoMetadata);
                lstKeys.Add("Master");
                lstValues.Add(Setup.Master);
                lstKeys.Add("DataSource");
                lstValues.Add(Setup.DataSource);
                lstKeys.Add("DataMode");
                lstValues.Add(Setup.DataMode);
                lstKeys.Add("Parameters");
                // Parameters is stored as the text returned by its Serialize method, not as the
                // object. A null Parameters throws a NullReferenceException here.
                lstValues.Add(Setup.Parameters.Serialize());
                lstKeys.Add("IsCreatorDefault");
                lstValues.Add(Setup.IsCreatorDefault);
                lstKeys.Add("IsDefault");
                lstValues.Add(Setup.IsDefault);
                lstKeys.Add("NameId");
                // A NameId still equal to the NameIds.Setups value, which is also the column
                // default, is replaced by one derived from the creator. It uses the Creator
                // converted above, so that conversion must run first. Any other NameId is kept as
                // given.
                if (Setup.NameId == (long)ELSAVIO.Common.Database.NameIds.Setups)
                    Setup.NameId = ProjectBrowserHelper.GetNameIdFromCreator(Setup.Creator);
                lstValues.Add(Setup.NameId);

                // The session, table and paired lists go to AddSqLite together with 'Name' and
                // false. This method returns whatever AddSqLite reports.
                bResult = CNetSqLiteWrapper.AddSqLite(_Database.Session, strTable, lstKeys, lstValues, "Name", false);
            }

            return bResult;
        }

        /// <summary>
        /// Inserts one transducer row with a parameterised INSERT. The command is created first
        /// because BuildInsertRequest puts the values into that command's Parameters collection
        /// while returning the SQL text, so the same command must run it. Returns true only after
        /// ExecuteNonQuery succeeds. An exception is logged with code 11164 and yields false. The
        /// transducer is only read, although passed by ref.
        /// </summary>
        public bool AddSqLiteTransducer(ref CManagedSqLiteTransducer Transducer, string strTable)
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            List<string> lstKeys = new List<string>();
            List<object> lstValues = new List<object>();

            // An empty table name or a missing session skips everything and returns false.
            if (!string.IsNullOrEmpty(strTable) && (_Database != null) && (_Database.Session != null))
            {
                // The command is tied to the session but has no text yet; CommandText is set only
                // once the request is built.
                sqCommand = new SQLiteCommand(_Database.Session);
                if (sqCommand != null)
                {
                    // Each key is added directly before its value so that both lists stay aligned;
                    // BuildInsertRequest pairs them by position.
                    lstKeys.Add("VersionNumber");
                    lstValues.Add(Transducer.VersionNumber);
                    lstKeys.Add("Id");
                    lstValues.Add(Transducer.Id);
                    lstKeys.Add("SetupId");
                    lstValues.Add(Transducer.SetupId);
                    lstKeys.Add("SerialNumber");
                    lstValues.Add(Transducer.SerialNumber);
                    lstKeys.Add("Model");
                    lstValues.Add(Transducer.Model);
                    lstKeys.Add("InputMode");
                    lstValues.Add(Transducer.InputMode);
                    lstKeys.Add("Sensitivity");
                    lstValues.Add(Transducer.Sensitivity);
                    lstKeys.Add("Unit");
                    lstValues.Add(Transducer.Unit);
                    lstKeys.Add("CalibrationType");
                    lstValues.Add(Transducer.CalibrationType);
                    lstKeys.Add("Comment");
                    lstValues.Add(Transducer.Comment);
                    lstKeys.Add("CalibrationValue");
                    lstValues.Add(Transducer.CalibrationValue);
                    lstKeys.Add("CalibrationBlocksize");
                    lstValues.Add(Transducer.CalibrationBlocksize);
                    lstKeys.Add("CalibrationSampleFrequency");
                    lstValues.Add(Transducer.CalibrationSampleFrequency);
                    lstKeys.Add("MasterCalSensitivity");
                    lstValues.Add(Transducer.MasterCalSensitivity);
                    lstKeys.Add("MasterCalComment");
                    lstValues.Add(Transducer.MasterCalComment);
                    lstKeys.Add("CalibrationComment");
                    lstValues.Add(Transducer.CalibrationComment);
                    lstKeys.Add("CalibrationDate");
                    lstValues.Add(Transducer.CalibrationDate);
                    lstKeys.Add("CalibrationDue");
                    lstValues.Add(Transducer.CalibrationDue);
                    lstKeys.Add("MasterCalDate");
                    lstValues.Add(Transducer.MasterCalDate);
                    lstKeys.Add("MasterCalDue");
                    lstValues.Add(Transducer.MasterCalDue);

                    
                    // A null result means no statement was formed. Nothing runs, false is returned
                    // and the trailing guard disposes the command.
                    StringBuilder sbRequest = CNetSqLiteWrapper.BuildInsertRequest(strTable, lstKeys, lstValues, sqCommand.Parameters);
                    if (sbRequest != null)
                    {
                        string strRequest = sbRequest.ToString();

                        // Dispose and clearing sit after the execute inside the try. A thrown
                        // exception therefore skips them, and the guard at the end releases the
                        // command instead.
                        try
                        {
                            sqCommand.CommandText = strRequest;
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                        catch (Exception exc)
                        {
                            Logger.Error(exc, 11164, "AddSqLiteTransducer");
                        }
                    }
                }
            }

            // Releases the command when the request could not be built or the execute threw. After
            // a successful insert the variable is already null.
            if( sqCommand != null )
            {
                sqCommand.Dispose();
                sqCommand = null;
            }
            return bResult;
        }

        /// <summary>
        /// Inserts one time filter row with a parameterised INSERT built on this method's own
        /// command. Returns true only after the insert ran. A failure is logged with code 11239 and
        /// gives false. TimeFilter is only read.
        /// </summary>
        public bool AddSqLiteTimeFilter(ref CManagedSqLiteTimeFilter TimeFilter, string strTable)
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            List<string> lstKeys = new List<string>();
            List<object> lstValues = new List<object>();

            if (!string.IsNullOrEmpty(strTable) && (_Database != null) && (_Database.Session != null))
            {
                // BuildInsertRequest attaches its parameters to this command, so the command must
                // exist before the request is built.
                sqCommand = new SQLiteCommand(_Database.Session);
                if (sqCommand != null)
                {
                    // Eight key and value pairs, added in matching order; the position in lstKeys
                    // decides which value a column receives.
                    lstKeys.Add("VersionNumber");
                    lstValues.Add(TimeFilter.VersionNumber);
                    lstKeys.Add("Id");
                    lstValues.Add(TimeFilter.Id);
                    lstKeys.Add("SetupId");
                    lstValues.Add(TimeFilter.SetupId);
                    lstKeys.Add("Type");
                    lstValues.Add(TimeFilter.Type);
                    lstKeys.Add("StartFrequency");
                    lstValues.Add(TimeFilter.StartFrequency);
                    lstKeys.Add("StopFrequency");
                    lstValues.Add(TimeFilter.StopFrequency);
                    lstKeys.Add("Order");
                    lstValues.Add(TimeFilter.Order);
                    lstKeys.Add("Ripple");
                    lstValues.Add(TimeFilter.Ripple);

                    // Returns the INSERT text and fills sqCommand.Parameters with the values. A
                    // null result skips execution and leaves false.
                    StringBuilder sbRequest = CNetSqLiteWrapper.BuildInsertRequest(strTable, lstKeys, lstValues, sqCommand.Parameters);
                    if (sbRequest != null)
                    {
                        string strRequest = sbRequest.ToString();

                        // On an exception the dispose inside the try is skipped. The error is
                        // logged and the trailing guard releases the command.
                        try
                        {
                            sqCommand.CommandText = strRequest;
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                        catch (Exception exc)
                        {
                            Logger.Error(exc, 11239, "AddSqLiteTimeFilter");
                        }
                    }
                }
            }

            // Disposes the command left behind by a skipped or failed insert.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }
            return bResult;
        }

        /// <summary>
        /// Inserts one throughput row with a parameterised INSERT on a fresh session command.
        /// Returns true only after execution. An exception is logged with code 11327 and gives
        /// false. Throughput is only read.
        /// </summary>
        public bool AddSqLiteThroughput(ref CManagedSqLiteThroughput Throughput, string strTable)
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            List<string> lstKeys = new List<string>();
            List<object> lstValues = new List<object>();

            if (!string.IsNullOrEmpty(strTable) && (_Database != null) && (_Database.Session != null))
            {
                // The command must exist first because BuildInsertRequest fills its Parameters
                // collection.
                sqCommand = new SQLiteCommand(_Database.Session);
                if (sqCommand != null)
                {
                    // Twelve key and value pairs in matching order. Adding a column means adding
                    // both entries at the same position.
                    lstKeys.Add("VersionNumber");
                    lstValues.Add(Throughput.VersionNumber);
                    lstKeys.Add("Id");
                    lstValues.Add(Throughput.Id);
                    lstKeys.Add("SetupId");
                    lstValues.Add(Throughput.SetupId);
                    lstKeys.Add("Filename");
                    lstValues.Add(Throughput.Filename);
                    lstKeys.Add("AutoIncrement");
                    lstValues.Add(Throughput.AutoIncrement);
                    lstKeys.Add("Length");
                    lstValues.Add(Throughput.Length);
                    lstKeys.Add("Activated");
                    lstValues.Add(Throughput.Activated);
                    lstKeys.Add("Period");
                    lstValues.Add(Throughput.Period);
                    lstKeys.Add("Interval");
                    lstValues.Add(Throughput.Interval);
                    lstKeys.Add("SequencingActivated");
                    lstValues.Add(Throughput.SequencingActivated);
                    lstKeys.Add("Location");
                    lstValues.Add(Throughput.Location);
                    lstKeys.Add("Fake");
                    lstValues.Add(Throughput.Fake);

                    // A null builder means no INSERT could be formed; the method then returns
                    // false without executing.
                    StringBuilder sbRequest = CNetSqLiteWrapper.BuildInsertRequest(strTable, lstKeys, lstValues, sqCommand.Parameters);
                    if (sbRequest != null)
                    {
                        string strRequest = sbRequest.ToString();

                        // A failed execute skips the dispose and clearing, so the guard after the
                        // block releases the command.
                        try
                        {
                            sqCommand.CommandText = strRequest;
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                        catch (Exception exc)
                        {
                            Logger.Error(exc, 11327, "AddSqLiteThroughput");
                        }
                    }
                }
            }

            // Disposes the command left behind by a skipped or failed insert.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }
            return bResult;
        }

        /// <summary>
        /// Inserts one temperature channel row with a parameterised INSERT on a fresh session
        /// command. Returns true only after execution. A failure is logged with code 11435 and
        /// gives false. TempChannel is only read.
        /// </summary>
        public bool AddSqLiteTempChannel(ref CManagedSqLiteTempChannel TempChannel, string strTable)
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            List<string> lstKeys = new List<string>();
            List<object> lstValues = new List<object>();

            if (!string.IsNullOrEmpty(strTable) && (_Database != null) && (_Database.Session != null))
            {
                // The command is created before the values are gathered because the request
                // builder writes the parameters into it.
                sqCommand = new SQLiteCommand(_Database.Session);
                if (sqCommand != null)
                {
                    // Nineteen key and value pairs in matching order; keys such as "A", "B", "C"
                    // and "Ro" are passed as they stand.
                    lstKeys.Add("VersionNumber");
                    lstValues.Add(TempChannel.VersionNumber);
                    lstKeys.Add("Id");
                    lstValues.Add(TempChannel.Id);
                    lstKeys.Add("SetupId");
                    lstValues.Add(TempChannel.SetupId);
                    lstKeys.Add("MinRange");
                    lstValues.Add(TempChannel.MinRange);
                    lstKeys.Add("MaxRange");
                    lstValues.Add(TempChannel.MaxRange);
                    lstKeys.Add("ThermoCoupleType");
                    lstValues.Add(TempChannel.ThermoCoupleType);
                    lstKeys.Add("CJCSource");
                    lstValues.Add(TempChannel.CJCSource);
                    lstKeys.Add("CJCValue");
                    lstValues.Add(TempChannel.CJCValue);
                    lstKeys.Add("RTDType");
                    lstValues.Add(TempChannel.RTDType);
                    lstKeys.Add("Ro");
                    lstValues.Add(TempChannel.Ro);
                    lstKeys.Add("Configuration");
                    lstValues.Add(TempChannel.Configuration);
                    lstKeys.Add("IexSource");
                    lstValues.Add(TempChannel.IexSource);
                    lstKeys.Add("IexValue");
                    lstValues.Add(TempChannel.IexValue);
                    lstKeys.Add("A");
                    lstValues.Add(TempChannel.A);
                    lstKeys.Add("B");
                    lstValues.Add(TempChannel.B);
                    lstKeys.Add("C");
                    lstValues.Add(TempChannel.C);
                    lstKeys.Add("CalibrationDate");
                    lstValues.Add(TempChannel.CalibrationDate);
                    lstKeys.Add("Comment");
                    lstValues.Add(TempChannel.Comment);
                    lstKeys.Add("CalibrationType");
                    lstValues.Add(TempChannel.CalibrationType);


                    // Turns the paired lists into INSERT text and binds the values as parameters
                    // on sqCommand. A null result skips execution.
                    StringBuilder sbRequest = CNetSqLiteWrapper.BuildInsertRequest(strTable, lstKeys, lstValues, sqCommand.Parameters);
                    if (sbRequest != null)
                    {
                        string strRequest = sbRequest.ToString();

                        // An exception skips the dispose in this block; it is logged and the
                        // trailing guard frees the command.
                        try
                        {
                            sqCommand.CommandText = strRequest;
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                        catch (Exception exc)
                        {
                            Logger.Error(exc, 11435, "AddSqLiteTempChannel");
                        }
                    }
                }
            }

            // Disposes the command left behind by a skipped or failed insert.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }
            return bResult;
        }

        /// <summary>
        /// Inserts one trigger row with a parameterised INSERT on a fresh session command. Returns
        /// true only after execution. An exception is logged with code 11512 and gives false.
        /// Trigger is only read.
        /// </summary>
        public bool AddSqLiteTrigger(ref CManagedSqLiteTrigger Trigger, string strTable)
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            List<string> lstKeys = new List<string>();
            List<object> lstValues = new List<object>();

            if (!string.IsNullOrEmpty(strTable) && (_Database != null) && (_Database.Session != null))
            {
                // Created up front because BuildInsertRequest binds the values to this command's
                // Parameters.
                sqCommand = new SQLiteCommand(_Database.Session);
                if (sqCommand != null)
                {

                    // Nine key and value pairs in matching order; each key's position must match
                    // its value's.
                    lstKeys.Add("VersionNumber");
                    lstValues.Add(Trigger.VersionNumber);
                    lstKeys.Add("Id");
                    lstValues.Add(Trigger.Id);
                    lstKeys.Add("SetupId");
                    lstValues.Add(Trigger.SetupId);
                    lstKeys.Add("Mode");
                    lstValues.Add(Trigger.Mode);
                    lstKeys.Add("Channel");
                    lstValues.Add(Trigger.Channel);
                    lstKeys.Add("Level");
                    lstValues.Add(Trigger.Level);
                    lstKeys.Add("Pretrigger");
                    lstValues.Add(Trigger.Pretrigger);
                    lstKeys.Add("Hysteresis");
                    lstValues.Add(Trigger.Hysteresis);
                    lstKeys.Add("Unit");
                    lstValues.Add(Trigger.Unit);

                    // A null request leaves bResult false, and the command is freed by the
                    // trailing guard.
                    StringBuilder sbRequest = CNetSqLiteWrapper.BuildInsertRequest(strTable, lstKeys, lstValues, sqCommand.Parameters);
                    if (sbRequest != null)
                    {
                        string strRequest = sbRequest.ToString();

                        // On an exception the dispose inside the try is skipped; the error is
                        // logged and the guard below releases the command.
                        try
                        {
                            sqCommand.CommandText = strRequest;
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                        catch (Exception exc)
                        {
                            Logger.Error(exc, 11512, "AddSqLiteTrigger");
                        }
                    }
                }
            }

            // Disposes the command left behind by a skipped or failed insert.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }
            return bResult;
        }

        /// <summary>
        /// Inserts one CAN device row with a parameterised INSERT on a fresh session command.
        /// Returns true only after execution. An exception is logged with code 11592 and gives
        /// false. CanDevice is only read.
        /// </summary>
        public bool AddSqLiteCanDevice(ref CManagedSqLiteCanDevice CanDevice, string strTable)
        {
            bool bResult = false;
            SQLiteCommand sqCommand = null;
            List<string> lstKeys = new List<string>();
            List<object> lstValues = new List<object>();

            if (!string.IsNullOrEmpty(strTable) && (_Database != null) && (_Database.Session != null))
            {
                // The request builder adds its parameters to this command, so it must be created
                // before the request is built.
                sqCommand = new SQLiteCommand(_Database.Session);
                if (sqCommand != null)
                {
                    // Ten key and value pairs in matching order; BuildInsertRequest pairs them by
                    // position.
                    lstKeys.Add("VersionNumber");
                    lstValues.Add(CanDevice.VersionNumber);
                    lstKeys.Add("Id");
                    lstValues.Add(CanDevice.Id);
                    lstKeys.Add("SetupId");
                    lstValues.Add(CanDevice.SetupId);                    
                    lstKeys.Add("BusNumber");
                    lstValues.Add(CanDevice.BusNumber);
                    lstKeys.Add("DbPath");
                    lstValues.Add(CanDevice.DbPath);
                    lstKeys.Add("BaudRate");
                    lstValues.Add(CanDevice.BaudRate);
                    lstKeys.Add("CANDevice");
                    lstValues.Add(CanDevice.CANDevice);
                    lstKeys.Add("Mode");
                    lstValues.Add(CanDevice.Mode);
                    lstKeys.Add("CanFD");
                    lstValues.Add(CanDevice.CanFD);
                    lstKeys.Add("FDConfigString");
                    lstValues.Add(CanDevice.FDConfigString);

                    // A null builder skips execution and leaves the method returning false.
                    StringBuilder sbRequest = CNetSqLiteWrapper.BuildInsertRequest(strTable, lstKeys, lstValues, sqCommand.Parameters);
                    if (sbRequest != null)
                    {
                        string strRequest = sbRequest.ToString();

                        // A failed execute skips the dispose in this block, so the trailing guard
                        // frees the command.
                        try
                        {
                            sqCommand.CommandText = strRequest;
                            sqCommand.ExecuteNonQuery();
                            sqCommand.Dispose();
                            sqCommand = null;
                            bResult = true;
                        }
                        catch (Exception exc)
                        {
                            Logger.Error(exc, 11592, "AddSqLiteCanDevice");
                        }
                    }
                }
            }

            // Disposes the command left behind by a skipped or failed insert.
            if (sqCommand != null)
            {
                sqCommand.Dispose();
                sqCommand = null;
            }
            return bResult;
        }
    }
}
