/*
 * Turns query-result rows into setup-section objects, deletes whole setups by Id, looks up the
 * default setup's value for one column, and writes a complete fallback measurement setup. The
 * GetSqLite* mappers look up each expected column by name in a CNetSqLiteQueryResult and copy only
 * the columns that are present. Absent columns keep whatever the object's constructor set, and
 * serialized lists are rebuilt from byte-array columns. DeleteSqLiteSetup builds one delete per
 * table per setup Id and runs the whole list in a single ExecuteTransactionsList call, while
 * DeleteSqLiteSetupCascade deletes only rows of the setup table. AddFallbackSetupStandard must
 * insert the setup row first, because every later section row is created with the Id that insert
 * leaves on the setup object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace pelsaVio
{
    public partial class CNetSqLiteSetups
    {
        #region Setups specifics

        /// <summary>
        /// Builds an impact section from one result row. It returns null only when _Database is
        /// null or the session it checks is null; that session is only tested and never read, since
        /// every value comes from cQueryResult. Otherwise a new object is returned even if reading
        /// fails, holding every field assigned before the exception.
        /// </summary>
        public CManagedSqLiteImpact GetSqLiteImpact(CNetSqLiteQueryResult cQueryResult)
        {
            CManagedSqLiteImpact cSq = null;
            object val = null;
            // Starts with the main session; the references session replaces it just below when
            // ReferencesDatabaseUsed is set, so the null test then applies to the references
            // database.
            SQLiteConnection session = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed) session = _Database.References.Session;
                if (session != null)
                {
                    cSq = new CManagedSqLiteImpact();
                    if (cSq != null)
                    {
                        try
                        {
                            int iNdx = -1;

                            // Contains returns the column's position or -1, so each field is set
                            // only when its column exists, and columns can appear in any order.
                            iNdx = cQueryResult.Contains("VersionNumber");
                            // A direct (int) cast unboxes only a boxed Int32; a boxed long or any
                            // other type throws InvalidCastException, which skips all remaining
                            // fields and goes to the catch below.
                            if (iNdx != -1) { cSq.VersionNumber = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Id");
                            if (iNdx != -1) { cSq.Id = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("SetupId");
                            if (iNdx != -1) { cSq.SetupId = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Activated");
                            // Boolean columns go through CNetSqLiteDatabase.GetAsBool instead of a
                            // cast, so the stored representation of the flag is left to that
                            // helper.
                            if (iNdx != -1) { cSq.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("WorkspaceName");
                            if (iNdx != -1) { cSq.WorkspaceName = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Dofs");
                            if (iNdx != -1)
                            {
                                // val is read once and tested before use, because the blob column
                                // may hold a non-array value.
                                val = cQueryResult.FieldValues(iNdx);
                                // The test uses the exact runtime type, so only a real byte[] is
                                // deserialized; null or any other value leaves Dofs as the
                                // constructor made it.
                                if (val != null && val.GetType() == typeof(byte[]))
                                {
                                    byte[] _singleData = (byte[])val;
                                    // Deserialize fills the existing Dofs instance in place rather
                                    // than replacing it.
                                    if (_singleData != null) { cSq.Dofs.Deserialize(_singleData); }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error is logged with its own numeric code and method name, and
                            // is not rethrown, so callers see a partly filled object rather than
                            // an exception.
                            Logger.Error(ex, 18242, "GetSqLiteImpact");
                        }
                    }
                }// if (session != null)
            }
            // Null here means no database or session; a non-null result does not mean every column
            // was read successfully.
            return cSq;
        }

        /// <summary>
        /// Builds a frontend section from one result row, with the same null and exception rules as
        /// GetSqLiteImpact: null without a database or session, otherwise a possibly partial
        /// object.
        /// </summary>
        public CManagedSqLiteFrontend GetSqLiteFrontend(CNetSqLiteQueryResult cQueryResult)
        {
            CManagedSqLiteFrontend cSq = null;
            // The main session is the default; the references session overrides it below when
            // ReferencesDatabaseUsed is true.
            SQLiteConnection session = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed) session = _Database.References.Session;
                if (session != null)
                {
                    cSq = new CManagedSqLiteFrontend();
                    if (cSq != null)
                    {
                        try
                        {
                            int iNdx = -1;

                            // Each column is optional; a missing name leaves the constructor's
                            // value.
                            iNdx = cQueryResult.Contains("VersionNumber");
                            if (iNdx != -1) { cSq.VersionNumber = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Id");
                            if (iNdx != -1) { cSq.Id = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("SetupId");
                            if (iNdx != -1) { cSq.SetupId = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Type");
                            // Type, Model, Slot and Cage use direct int unboxing, so each must
                            // arrive as a boxed Int32, or the catch stops the mapping at that
                            // field.
                            if (iNdx != -1) { cSq.Type = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Module");
                            if (iNdx != -1) { cSq.Module = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Model");
                            if (iNdx != -1) { cSq.Model = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("LogicalAddress");
                            if (iNdx != -1) { cSq.LogicalAddress = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Slot");
                            if (iNdx != -1) { cSq.Slot = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Cage");
                            if (iNdx != -1) { cSq.Cage = (int)cQueryResult.FieldValues(iNdx); }
                        }
                        catch (Exception ex)
                        {
                            // Logged under this method's own code; the partially filled frontend
                            // is still returned.
                            Logger.Error(ex, 18310, "GetSqLiteFrontend");
                        }
                    }
                }// if (session != null)
            }
            return cSq;
        }

        /// <summary>
        /// Builds an acquisition section from one result row. It mixes two conversions: integer
        /// fields use direct unboxing, while the frequency, trigger level, delay and percentage
        /// fields use Convert.ToSingle, which accepts any convertible numeric type.
        /// </summary>
        public CManagedSqLiteAcquisition GetSqLiteAcquisition(CNetSqLiteQueryResult cQueryResult)
        {
            CManagedSqLiteAcquisition cSq = null;
            // Session selection is identical to the other mappers, and it only gates whether an
            // object is created.
            SQLiteConnection session = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed) session = _Database.References.Session;
                if (session != null)
                {
                    cSq = new CManagedSqLiteAcquisition();
                    if (cSq != null)
                    {
                        try
                        {
                            int iNdx = -1;

                            iNdx = cQueryResult.Contains("VersionNumber");
                            if (iNdx != -1) { cSq.VersionNumber = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Id");
                            if (iNdx != -1) { cSq.Id = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("SetupId");
                            if (iNdx != -1) { cSq.SetupId = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("SampleFrequency");
                            // Convert.ToSingle turns a boxed double or integer into float and maps
                            // a null reference to 0, so these fields are more tolerant than the
                            // (int) casts beside them.
                            if (iNdx != -1) { cSq.SampleFrequency = System.Convert.ToSingle(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("CenterFrequency");
                            if (iNdx != -1) { cSq.CenterFrequency = System.Convert.ToSingle(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("TriggerMode");
                            if (iNdx != -1) { cSq.TriggerMode = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("TriggerChannel");
                            if (iNdx != -1) { cSq.TriggerChannel = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Blocksize");
                            if (iNdx != -1) { cSq.Blocksize = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("TriggerLevel");
                            if (iNdx != -1) { cSq.TriggerLevel = System.Convert.ToSingle(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("TriggerDelay");
                            if (iNdx != -1) { cSq.TriggerDelay = System.Convert.ToSingle(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("AutoRangePercent");
                            if (iNdx != -1) { cSq.AutoRangePercent = System.Convert.ToSingle(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("ArmMode");
                            if (iNdx != -1) { cSq.ArmMode = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("ComputationBlocksize");
                            if (iNdx != -1) { cSq.ComputationBlocksize = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("GapFree");
                            // GapFree and DigitalAC are flags and use GetAsBool like the other
                            // boolean columns.
                            if (iNdx != -1) { cSq.GapFree = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("DigitalAC");
                            if (iNdx != -1) { cSq.DigitalAC = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("AcquisitionBlocksize");
                            if (iNdx != -1) { cSq.AcquisitionBlocksize = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("DataFormat");
                            // DataFormat is the last column read; an exception in any earlier
                            // field leaves it at its constructor value.
                            if (iNdx != -1) { cSq.DataFormat = (int)cQueryResult.FieldValues(iNdx); }
                        }
                        catch (Exception ex)
                        {
                            // Logged with its own code; the acquisition is returned with the
                            // fields set before the failure.
                            Logger.Error(ex, 18414, "GetSqLiteAcquisition");
                        }
                    }
                }// if (session != null)
            }
            return cSq;
        }

        /// <summary>
        /// Builds a saving section from one result row, including two serialized function lists. It
        /// returns null without a database or session, and a possibly partial object otherwise.
        /// </summary>
        public CManagedSqLiteSaving GetSqLiteSaving(CNetSqLiteQueryResult cQueryResult)
        {
            CManagedSqLiteSaving cSq = null;
            // val is shared by both blob columns below; each block reassigns it before testing it.
            object val = null;
            SQLiteConnection session = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed) session = _Database.References.Session;
                if (session != null)
                {
                    cSq = new CManagedSqLiteSaving();
                    if (cSq != null)
                    {
                        try
                        {
                            int iNdx = -1;

                            iNdx = cQueryResult.Contains("VersionNumber");
                            // VersionNumber, Id and SetupId are read first, so they are filled
                            // even when a later column fails.
                            if (iNdx != -1) { cSq.VersionNumber = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("Id");
                            if (iNdx != -1) { cSq.Id = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("SetupId");
                            if (iNdx != -1) { cSq.SetupId = (string)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("SaveToDisk");
                            if (iNdx != -1) { cSq.SaveToDisk = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("EveryAverages");
                            if (iNdx != -1) { cSq.EveryAverages = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("DelayTime");
                            if (iNdx != -1) { cSq.DelayTime = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("CreateTimeHistory");
                            if (iNdx != -1) { cSq.CreateTimeHistory = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("SaveTimeHistoryToDisk");
                            if (iNdx != -1) { cSq.SaveTimeHistoryToDisk = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("SaveTimeHistoryToWorkspace");
                            if (iNdx != -1) { cSq.SaveTimeHistoryToWorkspace = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("SaveBlockDataToWorkspace");
                            if (iNdx != -1) { cSq.SaveBlockDataToWorkspace = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("SaveBlockDataToDisk");
                            if (iNdx != -1) { cSq.SaveBlockDataToDisk = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("Percentile");
                            // Percentile, EnvLow and EnvHigh use Convert.ToSingle, so they accept
                            // double or integer storage.
                            if (iNdx != -1) { cSq.Percentile = System.Convert.ToSingle(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("MaximumOrder");
                            // MaximumOrder uses Convert.ToInt32 rather than a cast, so it accepts
                            // any convertible numeric value, unlike DelayTime and FrfMode.
                            if (iNdx != -1) { cSq.MaximumOrder = System.Convert.ToInt32(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("EnvLow");
                            if (iNdx != -1) { cSq.EnvLow = System.Convert.ToSingle(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("EnvHigh");
                            if (iNdx != -1) { cSq.EnvHigh = System.Convert.ToSingle(cQueryResult.FieldValues(iNdx)); }
                            iNdx = cQueryResult.Contains("FrfMode");
                            if (iNdx != -1) { cSq.FrfMode = (int)cQueryResult.FieldValues(iNdx); }
                            iNdx = cQueryResult.Contains("MeasFunctions");
                            if (iNdx != -1)
                            {
                                // MeasFunctions is rebuilt only from an actual byte[]; any other
                                // value keeps the list the constructor created.
                                val = cQueryResult.FieldValues(iNdx);
                                if (val != null && val.GetType() == typeof(byte[]))
                                {
                                    byte[] _singleData = (byte[])val;
                                    // Deserialize fills the existing MeasFunctions collection in
                                    // place.
                                    if (_singleData != null) { cSq.MeasFunctions.Deserialize(_singleData); }
                                }
                            }
                            iNdx = cQueryResult.Contains("TimeHistoryFunctions");
                            if (iNdx != -1)
                            {
                                // The same exact-type rule applies to TimeHistoryFunctions, and it
                                // is checked independently of MeasFunctions.
                                val = cQueryResult.FieldValues(iNdx);
                                if (val != null && val.GetType() == typeof(byte[]))
                                {
                                    byte[] _singleData = (byte[])val;
                                    if (_singleData != null) { cSq.TimeHistoryFunctions.Deserialize(_singleData); }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logged with its own code; both lists stay as they were when the
                            // exception happened.
                            Logger.Error(ex, 18549, "GetSqLiteSaving");
                        }
                    }
                }// if (session != null)
            }
            return cSq;
        }

        /// <summary>
        /// Builds a point section from one result row. It requires a non-null _Database, because
        /// the session selection runs before the try block; a null _Database throws to the caller
        /// instead of returning null. A point object is created unconditionally and returned even
        /// after a logged exception.
        /// </summary>
        public CManagedSqLitePoint GetSqLitePoint(CNetSqLiteQueryResult cQueryResult)
        {
            SQLiteConnection session = _Database.ReferencesDatabaseUsed ? _Database.References.Session : _Database.Session;

            // Created before the try, so the catch path still returns this instance with the
            // fields set so far.
            CManagedSqLitePoint cSq = new CManagedSqLitePoint();
            try
            {
                int iNdx = -1;

                iNdx = cQueryResult.Contains("VersionNumber");
                if (iNdx != -1) { cSq.VersionNumber = (int)cQueryResult.FieldValues(iNdx); }
                iNdx = cQueryResult.Contains("Id");
                if (iNdx != -1) { cSq.Id = (string)cQueryResult.FieldValues(iNdx); }
                iNdx = cQueryResult.Contains("SetupId");
                if (iNdx != -1) { cSq.SetupId = (string)cQueryResult.FieldValues(iNdx); }
                // This is the only field here that gets a fixed fallback value instead of keeping
                // the constructor's default.
                iNdx = cQueryResult.Contains("Name");
                if (iNdx != -1) { cSq.Name = (string)cQueryResult.FieldValues(iNdx); }
                else { cSq.Name = "NodeList"; }  // missing information in the database for setups created by older versions
                iNdx = cQueryResult.Contains("Dofs");
                if (iNdx != -1)
                {
                    object val = cQueryResult.FieldValues(iNdx);
                    // Only an exact byte[] reaches Deserialize; other values leave Dofs unchanged.
                    if (val != null && val.GetType() == typeof(byte[]))
                    {
                        byte[] _singleData = (byte[])val;
                        if (_singleData != null) { cSq.Dofs.Deserialize(_singleData); }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged with its own code; the caller receives the partly filled point.
                Logger.Error(ex, 18612, "GetSqLitePoint");
            }
            return cSq;
        }

        /// <summary>
        /// Deletes each listed setup together with its rows in the section tables, and is hidden
        /// from COM. For each Id it builds 27 delete commands: the setup row by Id, then 26 section
        /// tables by SetupId. Two Ids therefore give 54 commands. All commands are collected before
        /// anything runs, and the first failed build returns false with nothing executed.
        /// </summary>
        [ComVisible(false)]
        public bool DeleteSqLiteSetup(List<string> cSetupIds)
        {
            // Stays false on every early exit, so a false result can mean invalid input, a missing
            // session, a failed build or a failed execution.
            bool bReturn = false;
            List<string> commands = new List<string>();
            // command is overwritten by each builder call through ref; strings are immutable, so
            // every Add keeps the text built just before it.
            string command = string.Empty;
            // Only the main session is checked and used here, even when the mappers would use the
            // references session.
            if(_Database != null && _Database.Session != null)
            {
                if(cSetupIds != null && cSetupIds.Count > 0)
                {
                    // create one big transaction file with all delete...
                    for (int iIndex = 0; iIndex < cSetupIds.Count; iIndex++)
                    {
                        // The setup table is keyed by its own Id column, while every section table
                        // below is matched on SetupId.
                        string sWhatSetup = "Id";
                        // Duplicate Ids are not filtered out, so a repeated Id adds its 27
                        // commands again.
                        string sSetupId = cSetupIds[iIndex];

                        // A builder failure returns immediately, so no partial command list is
                        // ever executed.
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strSetupDatabaseName, sWhatSetup, sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        // internal setup table
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strTransducerDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        // Each section table follows the same pattern: build one delete on
                        // SetupId, add it, or abandon the whole operation.
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strTimeFilterDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strThroughputDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strTempChannelDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strStrainChannelDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strTriggerDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strCanDeviceDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strCanSignalDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strSteppedSineDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strSrsDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strSourceChannelDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strSoundDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strSinRedDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strShockCaptureDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strRpmDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strResamplingDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strPostAutomationDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strProcessingDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strPostProcessingDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strOctaveDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strInputChannelDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strTachoChannelDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strImpactDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strFrontendDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strAcquisitionDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                        // Saving is the last table for each Id; the loop then moves to the next
                        // setup Id before anything is executed.
                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strSavingDatabaseName, "SetupId", sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                    }
                    // create and execute transaction...
                    bReturn = CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, commands);
                }
            }
            // True only when ExecuteTransactionsList reports success for the full list built
            // above.
            return bReturn;
        }//DeleteSqLiteSetup

        /// <summary>
        /// Deletes only the setup-table rows for the given Ids, building one command per Id. Unlike
        /// DeleteSqLiteSetup, it builds no deletes for the section tables; rows there are left to
        /// the database itself. It is hidden from COM and returns false on null or empty input, a
        /// missing session or a failed build.
        /// </summary>
        [ComVisible(false)]
        public bool DeleteSqLiteSetupCascade(List<string> setupIds)
        {
            // Remains false when nothing is executed.
            bool bReturn = false;
            List<string> commands = new List<string>();
            string command = string.Empty;
            if (_Database != null && _Database.Session != null)
            {
                if (setupIds != null && setupIds.Count > 0)
                {
                    for (int iIndex = 0; iIndex < setupIds.Count; iIndex++)
                    {
                        string sWhatSetup = "Id";
                        // Each Id becomes one delete on the setup table's Id column, so three Ids
                        // give three commands.
                        string sSetupId = setupIds[iIndex];

                        if (CNetSqLiteWrapper.BuildRequest_DeleteTableRow(_strSetupDatabaseName, sWhatSetup, sSetupId, ref command))
                            commands.Add(command);
                        else
                            return bReturn;
                    }
                    // create and execute transaction...
                    bReturn = CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, commands);
                }
            }
            // The result of ExecuteTransactionsList, or false from any earlier exit.
            return bReturn;
        }//DeleteSqLiteSetupCascade
        #endregion

        #region Setups Misc
        /// <summary>
        /// Obtain the default Id of a given type of database; _AcquisitionId, _TransducerId, _SavingId, _ImpactId, _ProcessingId, _MeasurementId, _OctaveId, _ResamplingId, _PostAutomationId, _SoundId, _ShockCaptureId, _RpmId, _SteppedSineId, _TimeFilterId
        /// </summary>
        /// <param name="strWhat">input _AcquisitionId, _TransducerId, _SavingId, _ImpactId, _ProcessingId, _MeasurementId, _OctaveId, _ResamplingId, _PostAutomationId, _SoundId, _ShockCaptureId, _RpmId, _SteppedSineId, _TimeFilterId</param>
        /// <returns>default ID</returns>
        public string GetDefaultSetup(string strWhat)
        {
            // An empty string is returned when there is no database, no session, no rows, or no
            // row containing the field.
            string strReturn = string.Empty;
            SQLiteConnection session = _Database != null ? _Database.Session : null;
            // Selects the column named by strWhat with an underscore prepended, from the table
            // named by the Setups enum member, restricted to rows whose _IsDefault column equals
            // '1'.
            string strRequest = string.Format("select _{0} from {1} where {2} = '1'", strWhat, ELSAVIO.Common.Database.Table.Setups.ToString(), ELSAVIO.Common.Database.SetupsColumns._IsDefault.ToString());
            if (_Database != null)
            {
                // Only the main session is used; ReferencesDatabaseUsed is not consulted here.
                session = _Database.Session;
                if (session != null)
                {
                    // A null grid means the query produced no reader, and the method then returns
                    // the empty default.
                    CNetSqLiteMapper.GridReader grid = CNetSqLiteMapper.QueryMultiple(session, strRequest);
                    if (grid != null)
                    {
                        IEnumerable<CNetSqLiteMapper.DapperRow> vGridRow = grid.Read(true);
                        if (vGridRow != null && vGridRow.AsEnumerable() != null)
                        {
                            foreach (CNetSqLiteMapper.DapperRow gridRow in vGridRow)
                            {
                                // strWhat is looked up exactly as passed, among the row's field
                                // names; rows without it are skipped.
                                int iNdx = gridRow.GetFields.IndexOf(strWhat);
                                if (iNdx >= 0)
                                {
                                    // The first matching row wins, and break stops the scan, so
                                    // with several default rows only the first one returned
                                    // counts.
                                    strReturn = gridRow.GetValues[iNdx].ToString();
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            // The value comes back as text through ToString, whatever the column's stored type.
            return strReturn;
        }//GetDefaultSetup


        #region Fallback setup for Measure module
        /// <summary>
        /// Add standard fallback measure setup(similar to XMLSetup.xml format)
        /// </summary>
        /// <param name="projectId">Measurement ID</param>
        /// <param name="inputNumber">number of inputs</param>
        /// <param name="sourceNumber">number of sources</param>
        /// <param name="tachoNumber">number of tachos</param>
        /// <param name="bIsCreatorDefault">Flag if this default setup should be used for setup creation(usualy kept at false)</param>
        public void AddFallbackSetupStandard(string projectId, long inputNumber, long sourceNumber, long tachoNumber, bool bIsCreatorDefault = false)
        {
            // 1. <Setup isDefault="0" creator="Measure" name="Measure" workspacePrefix="MeasureData" _nameId="6">
            CNetSqLiteSetups.CManagedSqLiteSetup cSetup =
            new CNetSqLiteSetups.CManagedSqLiteSetup(projectId)
            {
                IsDefault = false,
                IsCreatorDefault = bIsCreatorDefault,
                Creator = TT("Measure"),
                Name = TT("Measure"),
                WorkspacePrefixName = TT("MeasureData"),
                NameId = 6,
            };
            // cSetup is passed by ref, and the Id read next is taken from the object as it stands
            // after this insert.
            this.AddSqLiteSetup(ref cSetup, this.SetupsTableName);

            // Without an Id, the method throws before any section row is written; by then the
            // setup row has already gone through AddSqLiteSetup.
            string setupId = cSetup.Id ?? throw new ArgumentNullException(nameof(setupId));

            // 2. <Acquisition triggerDelay="0" gapFree="1" />
            CNetSqLiteSetups.CManagedSqLiteAcquisition cAcquisition =
            new CNetSqLiteSetups.CManagedSqLiteAcquisition(setupId)
            {
                TriggerDelay = 0f,
            };
            // ComputationBlocksize copies whatever Blocksize the constructor set, so both block
            // sizes are equal in the stored row.
            cAcquisition.ComputationBlocksize = cAcquisition.Blocksize;
            // GapFree is set before the insert, so the stored acquisition row has it enabled,
            // along with a zero trigger delay.
            cAcquisition.GapFree = true;
            // The acquisition is inserted by ref, and its SampleFrequency is read again at the end
            // for the time filter.
            this.AddSqLiteAcquisition(ref cAcquisition, this.AcquisitionsTableName);

            // 3. <Impact activated="0" />
            CNetSqLiteSetups.CManagedSqLiteImpact cImpact =
            new CNetSqLiteSetups.CManagedSqLiteImpact(setupId)
            {
                Activated = false,
            };
            // The impact section is stored but deactivated.
            this.AddSqLiteImpact(ref cImpact, this.ImpactsTableName);

            // 5. <InputChannel>
            for (long inputChannelNr = 0; inputChannelNr < inputNumber; inputChannelNr++)
            {
                // Channel names are 1-based: index 0 becomes "Channel 1" and index 2 becomes
                // "Channel 3". Zero or negative inputNumber writes no channels and no transducers.
                CNetSqLiteSetups.CManagedSqLiteInputChannel _cSqLiteInputChannel =
                new CNetSqLiteSetups.CManagedSqLiteInputChannel(setupId)
                {
                    Name = TT(string.Format("Channel {0}", inputChannelNr + 1L)),
                };
                // Only the first two channels get an ear usage; channels from the third onward
                // keep the constructor's Usage.
                if (inputChannelNr == 0)
                {
                    _cSqLiteInputChannel.Usage = System.Convert.ToInt32(ELSAVIO.Common.Enums.InputUsage.INPUT_LEFT_EAR);
                }
                // With inputNumber set to 1, only the left-ear assignment happens.
                if (inputChannelNr == 1)
                {
                    _cSqLiteInputChannel.Usage = System.Convert.ToInt32(ELSAVIO.Common.Enums.InputUsage.INPUT_RIGHT_EAR);
                }
                // Each input channel is inserted before its transducer, so inputNumber 4 writes
                // four channel rows and four transducer rows.
                this.AddSqLiteInputChannel(ref _cSqLiteInputChannel, this.InputChannelsTableName);

                // 7. <Transducer unit="g"/>
                CNetSqLiteSetups.CManagedSqLiteTransducer cTransducer =
                new CNetSqLiteSetups.CManagedSqLiteTransducer(setupId)
                {
                    Unit = TT("g"),
                };
                // Every transducer row carries only the setup Id and the unit "g"; the code sets
                // no per-channel field on it.
                this.AddSqLiteTransducer(ref cTransducer, this.TransducersTableName);
            }

            // 8. <SourceChannel>
            for (long sourceChannelNr = 0; sourceChannelNr < sourceNumber; sourceChannelNr++)
            {
                // Source names are 1-based as well: sourceNumber 2 gives "Source 1" and "Source
                // 2".
                var _cSqLiteSourceChannel =
                new CNetSqLiteSetups.CManagedSqLiteSourceChannel(setupId)
                {
                    Name = TT(string.Format("Source {0}", sourceChannelNr + 1L)),
                };
                // Each source channel row references the same setupId.
                this.AddSqLiteSourceChannel(ref _cSqLiteSourceChannel, this.SourceChannelsTableName);
            }

            // 9. <Tacho />
            if (!IsTachoChannelTableExists()) { CreateTachoChannelTables(); }
            // The tacho table is created on demand just above, even when tachoNumber is 0 and no
            // tacho row follows.
            for (long tachoNr = 0; tachoNr < tachoNumber; tachoNr++)
            {
                var _cSqLiteTachoChannel =
                new CNetSqLiteSetups.CManagedSqLiteTachoChannel(setupId)
                {
                    Name = TT(string.Format("Tacho {0}", tachoNr + 1L)),
                };
                // Tacho rows are named "Tacho 1" onward, one per requested tacho.
                this.AddSqLiteTachoChannel(ref _cSqLiteTachoChannel, this.TachoChannelsTableName);
            }

            // 10. <Octave />
            CNetSqLiteSetups.CManagedSqLiteOctave cOctave =
            new CNetSqLiteSetups.CManagedSqLiteOctave(setupId);
            // The octave row is stored with constructor defaults only.
            this.AddSqLiteOctave(ref cOctave, this.OctavesTableName);

            // 11. <PostProcessing ... />
            CNetSqLiteSetups.CManagedSqLitePostProcessing cPostProcessing =
            new CNetSqLiteSetups.CManagedSqLitePostProcessing(setupId)
            {
                Activated = false,
            };
            // Post-processing is stored but deactivated.
            this.AddSqLitePostProcessing(ref cPostProcessing, this.PostProcessingsTableName);

            // 12. <Processing ... />
            CNetSqLiteSetups.CManagedSqLiteProcessing cProcessing =
            new CNetSqLiteSetups.CManagedSqLiteProcessing(setupId)
            {
                AverageType = Convert.ToInt32(ELSAVIO.Common.Enums.AverageType.AVG_LINEAR),
                AverageNumber = 50,
                ComputeAverageNumber = 50,
                MeasurementFunction = Convert.ToInt32(ELSAVIO.Common.Enums.FunctionType.FTYPE_AUTOPOWER),
                RealTime = true,
            };
            // Processing is set to linear averaging over 50 averages, with the same compute count,
            // the autopower function and real-time enabled.
            this.AddSqLiteProcessing(ref cProcessing, this.ProcessingsTableName);

            // 13. <Resampling />
            CNetSqLiteSetups.CManagedSqLiteResampling cResampling
            = new CNetSqLiteSetups.CManagedSqLiteResampling(setupId);
            this.AddSqLiteResampling(ref cResampling, this.ResamplingsTableName);

            // 14. <PostAutomations />
            CNetSqLiteSetups.CManagedSqLitePostAutomation cPostAutomations
            = new CNetSqLiteSetups.CManagedSqLitePostAutomation(setupId);
            // The post-automation table may be missing, so it is created first; the insert that
            // follows needs it.
            if (!this.IsPostAutomationTableExists()) { this.CreatePostAutomationTables(); }
            // Inserted only after the table check above.
            this.AddSqLitePostAutomation(ref cPostAutomations, this.PostAutomationsTableName);

            // 16. <Rpm />
            CNetSqLiteSetups.CManagedSqLiteRpm cRpm
            = new CNetSqLiteSetups.CManagedSqLiteRpm(setupId);
            // The rpm row uses constructor defaults.
            this.AddSqLiteRpm(ref cRpm, this.RpmsTableName);

            // 17. <Saving ... />
            CNetSqLiteSetups.CManagedSqLiteSaving cSaving =
            new CNetSqLiteSetups.CManagedSqLiteSaving(setupId)
            {
                SaveToDisk = false,
                EveryAverages = false,
            };
            // One measurement function, the translated autopower name, is added before the insert,
            // so it is saved as part of the saving row's serialized MeasFunctions.
            cSaving.MeasFunctions.Items.Add(new CNetSqLiteSetups.CManagedSqLiteSavingFunction(ELSAVIO.Common.Enums.EnumTranslate.Translate((long)ELSAVIO.Common.Enums.FunctionType.FTYPE_AUTOPOWER, typeof(ELSAVIO.Common.Enums.FunctionType))));
            // Saving to disk and saving every average are both off in the stored row.
            this.AddSqLiteSaving(ref cSaving, this.SavingsTableName);

            // 18. <ShockCapture />
            CNetSqLiteSetups.CManagedSqLiteShockCapture cShockCapture
            = new CNetSqLiteSetups.CManagedSqLiteShockCapture(setupId);
            // The shock-capture row uses constructor defaults.
            this.AddSqLiteShockCapture(ref cShockCapture, this.ShockCapturesTableName);

            // 19. <SineRed />
            CNetSqLiteSetups.CManagedSqLiteSineRed cSineRed
            = new CNetSqLiteSetups.CManagedSqLiteSineRed(setupId);
            // The sine-reduction row is written to the SinReds table with constructor defaults.
            this.AddSqLiteSineRed(ref cSineRed, this.SinRedsTableName);

            // 20. <Sound />
            CNetSqLiteSetups.CManagedSqLiteSound cSound
            = new CNetSqLiteSetups.CManagedSqLiteSound(setupId);
            // The sound row uses constructor defaults.
            this.AddSqLiteSound(ref cSound, this.SoundsTableName);

            // 21. <Srs />
            CNetSqLiteSetups.CManagedSqLiteSrs cSrs
            = new CNetSqLiteSetups.CManagedSqLiteSrs(setupId);
            // The SRS row uses constructor defaults.
            this.AddSqLiteSrs(ref cSrs, this.SrssTableName);

            // 22. <SteppedSine />
            CNetSqLiteSetups.CManagedSqLiteSteppedSine cSteppedSine
            = new CNetSqLiteSetups.CManagedSqLiteSteppedSine(setupId);
            // The stepped-sine row uses constructor defaults.
            this.AddSqLiteSteppedSine(ref cSteppedSine, this.SteppedSinesTableName);

            // 23. <Throughput />
            CNetSqLiteSetups.CManagedSqLiteThroughput cThroughput
            = new CNetSqLiteSetups.CManagedSqLiteThroughput(setupId)
            {
                Activated = false,
            };
            // Throughput is stored but deactivated.
            this.AddSqLiteThroughput(ref cThroughput, this.ThroughputsTableName);

            // 24. <TimeFilter />
            CNetSqLiteSetups.CManagedSqLiteTimeFilter cTimeFilter
            = new CNetSqLiteSetups.CManagedSqLiteTimeFilter(setupId)
            {
                StopFrequency = cAcquisition.SampleFrequency / 2f,
            };
            // StopFrequency is half of the acquisition's SampleFrequency as it stands after that
            // insert; a sample frequency of 51200 gives 25600. It is the last section written.
            this.AddSqLiteTimeFilter(ref cTimeFilter, this.TimeFiltersTableName);

        }//AddFallbackSetupStandard
        #endregion
        #endregion

    }//CNetSqLiteSetups
}//pelsaVio
