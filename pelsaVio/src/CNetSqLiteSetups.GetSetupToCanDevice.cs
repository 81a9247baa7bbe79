/*
 * Runs a query set against the current SQLite session and turns single result rows into managed
 * setup, transducer, time-filter, throughput, temperature-channel, strain-channel, trigger and
 * CAN-device objects. GetSqLiteResults picks a connection, attaches virtual project and workspace
 * info to the query set and hands both to CNetSqLiteWrapper, which fills the result container that
 * the method returns. Every method reads the shared _Database field and switches to its References
 * session whenever ReferencesDatabaseUsed is set, so changing that flag between calls changes
 * which connection gates the work. Each row builder looks a column up by name through Contains,
 * reads it through FieldValues and converts it by a direct unbox, a Convert call or
 * CNetSqLiteDatabase.GetAsBool. All of this happens inside one try block per builder, which logs
 * the first failure and returns whatever was filled so far.
 */
using System;
using System.Linq;
using System.Data.SQLite;
using System.Diagnostics;

namespace pelsaVio
{
    public partial class CNetSqLiteSetups
    {
    #region Data Query API    	 

        /// <summary>
        /// Row objects are not built here; this method only runs the query set and returns the
        /// container, and single rows from it are turned into objects by builders such as
        /// GetSqLiteSetup.
        /// </summary>
        public CNetSqLiteQueryResults GetSqLiteResults(CNetSqLiteQueries cQueries)
        {
            // Created before any check, so the method never returns null; whatever the container
            // holds on return was put there by the wrapper call, since no other line in this
            // method writes to it.
            CNetSqLiteQueryResults cNetSqLiteResults = new CNetSqLiteQueryResults();
            // The References session replaces the main one whenever ReferencesDatabaseUsed is set,
            // so queries run against the reference database even when a main session is open.
            // _Database.References is dereferenced here, and again below, without its own null
            // check.
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            // With _Database null the method goes straight to the return, leaving cQueries
            // untouched and the container empty.
            if (_Database != null)
            {
                // If ReferencesDatabaseUsed is set but References.Session is null, SessionForData
                // becomes null and no query runs, even when the main Session is open; the method
                // does not fall back to the main session.
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                // The result object is always returned, even when nothing runs. With no session, a
                // null query set or zero queries, callers get an empty result rather than null and
                // cannot tell these cases apart from a query that matched nothing.
                if ((SessionForData != null) && (cQueries != null) && (cQueries.Count > 0) && (cNetSqLiteResults != null))
                {
                    // The virtual project and workspace info is always taken from the References
                    // database, whichever session is chosen above. It is attached to cQueries
                    // before the query runs, so the query code can see it.
                    cQueries.VirtualProjects = _Database.References.GetVirtualProjectsInfo(null);
                    // Both lists are assigned rather than merged, so any VirtualProjects or
                    // VirtualWorkspaces already on cQueries are replaced on every call. Projects
                    // are requested with a null argument, while workspaces take no argument.
                    cQueries.VirtualWorkspaces = _Database.References.GetVirtualWorkspacesInfo();
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    // The row type passed here is always CManagedSqLiteSetup, even when the query
                    // targets transducers, filters or channels. The Boolean result only decides
                    // whether the stopwatch is stopped; a failed query still returns whatever
                    // cNetSqLiteResults holds.
                    if (CNetSqLiteWrapper.GetSqLiteQueryResults<CManagedSqLiteSetup>(SessionForData, cQueries, cNetSqLiteResults))
                        sw.Stop();
                }
            }
            // Reached on every path, including the gate failures above, always with the same
            // container created at the start.
            return cNetSqLiteResults;
        }
        /// <summary>
        /// _Database is read on each access and nothing is cached, so the name follows whichever
        /// database object and session are current at the moment of the call.
        /// </summary>
        public string DatabaseFilename
        {
            // Reports the main session's file, even when ReferencesDatabaseUsed sends the data
            // queries to the References session. An empty string stands for "no database or no
            // session", not an error.
            get {
                // The checks run in this order so Session is never read from a null _Database;
                // either failure gives the same empty string.
                if (_Database == null)
                    return "";
                if (_Database.Session == null)
                    return "";
                // The name comes straight from the SQLiteConnection and is returned as the
                // connection reports it; no path is normalised or checked here.
                return _Database.Session.FileName; 
            }
        }
        
        /// <summary>
        /// Builds a setup from one result row. It returns null only when there is no database or
        /// usable session; otherwise it always returns an object, possibly only partly filled. The
        /// session is used only as that gate and is not read from. Every column is optional: a
        /// column missing from the row leaves that property at its default.
        /// </summary>
        public CManagedSqLiteSetup GetSqLiteSetup(CNetSqLiteQueryResult cQueryResult)
        {
            // Stays null unless the session gate below passes, which is the only way this method
            // returns null.
            CManagedSqLiteSetup cNetSqLiteSetup = null;
            // Declared outside the try and used only for the Parameters blob; every other column
            // passes its value straight into a cast or conversion.
            object fieldValue = null;
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                if (SessionForData != null)
                {
                    // The object is constructed before any column is read, so the constructor's
                    // defaults are what a missing or skipped column leaves behind.
                    cNetSqLiteSetup = new CManagedSqLiteSetup();
                    if (cNetSqLiteSetup != null)
                    {
                        // Columns are copied in the order listed. The first cast that fails, for
                        // example an (Int32) unbox of a boxed Int64 or a (string) cast of DBNull,
                        // jumps to the catch. Every later column is then skipped, and the
                        // half-filled object is still returned after logging. Moving a column
                        // earlier or later changes which fields survive a bad row.
                        try
                        {    
                            // The code treats -1 as "column not present"; the variable is assigned
                            // by each lookup before it is tested, so an index from an earlier
                            // column is never reused.
                            int nFieldIndex = -1;
                            // Lookup is by column name, so the order of columns in the query does
                            // not matter, and a column whose name is not asked for here is simply
                            // ignored.
                            nFieldIndex = cQueryResult.Contains("VersionNumber");
                            // The (Int32) unbox needs a value boxed exactly as Int32: a boxed
                            // Int64 or Int16 throws InvalidCastException and a null value throws
                            // NullReferenceException, either one ending the copy at VersionNumber.
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.VersionNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // String columns use a plain (string) cast, so a null value just
                            // stores null and the copy goes on, while DBNull or any non-string
                            // type throws; Id, ProjectId, Name and Creator all behave this way.
                            nFieldIndex = cQueryResult.Contains("Id");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.Id = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("ProjectId");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.ProjectId = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Name");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.Name = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Creator");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.Creator = (string)cQueryResult.FieldValues(nFieldIndex);

                            // WorkspacePrefixName is stored exactly as held in the row, with no
                            // trimming or empty-string check.
                            nFieldIndex = cQueryResult.Contains("WorkspacePrefixName");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.WorkspacePrefixName = (string)cQueryResult.FieldValues(nFieldIndex);

                            // ParametersLayout is kept as a raw string; it is read separately from
                            // the Parameters blob further down and nothing in this method ties the
                            // two together.
                            nFieldIndex = cQueryResult.Contains("ParametersLayout");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.ParametersLayout = (string)cQueryResult.FieldValues(nFieldIndex);

                            // The grouping, geometry and metadata flags are handed to GetAsBool as
                            // raw objects, so how integers, text or DBNull map to true or false is
                            // decided there, not here.
                            nFieldIndex = cQueryResult.Contains("GroupDataInSameWs");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.GroupDataInSameWs = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("GroupChannels");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.GroupChannels = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("GroupFunctions");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.GroupFunctions = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("Geometry");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.Geometry = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("AutoMetadata");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.AutoMetadata = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            // Master, DataSource and DataMode return to the strict Int32 unbox, so
                            // a row whose flags converted without trouble can still stop here on
                            // an Int64, losing Parameters, IsDefault, IsCreatorDefault and NameId.
                            nFieldIndex = cQueryResult.Contains("Master");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.Master = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("DataSource");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.DataSource = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("DataMode");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.DataMode = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // Parameters is the only column in this file that is deserialized into
                            // an existing object rather than assigned to a property.
                            nFieldIndex = cQueryResult.Contains("Parameters");
                            if (nFieldIndex != -1)
                            {
                                // Parameters is read as a serialized blob. Only a byte[] value is
                                // passed to Deserialize. Null, DBNull or any other stored type is
                                // skipped silently and leaves Parameters as constructed, with no
                                // exception.
                                fieldValue = cQueryResult.FieldValues(nFieldIndex);
                                // The exact-type test means the cast on the next line cannot
                                // throw; a value held as a string or any type other than byte[]
                                // fails the test.
                                if ((fieldValue != null) && (fieldValue.GetType() == typeof(byte[])))
                                {
                                    byte[] pByteArray = (byte[])fieldValue;
                                    if (pByteArray != null)
                                    {
                                        // Deserialize writes into the Parameters instance the
                                        // setup already owns, so that instance must exist once the
                                        // constructor has run.
                                        cNetSqLiteSetup.Parameters.Deserialize(pByteArray);
                                    }
                                }
                            }

                            // IsDefault and IsCreatorDefault come after Parameters, so an
                            // exception thrown inside Deserialize leaves both flags and NameId at
                            // their defaults.
                            nFieldIndex = cQueryResult.Contains("IsDefault");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.IsDefault = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("IsCreatorDefault");
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.IsCreatorDefault = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            // Convert.ToInt64 of a null value gives 0 rather than throwing, and a
                            // double is rounded half to even, so 7.5 gives 8 and 6.5 gives 6.
                            nFieldIndex = cQueryResult.Contains("NameId");
                            // NameId goes through Convert.ToInt64, so any numeric boxed type is
                            // accepted, such as Int32 1 becoming 1L. DBNull still throws
                            // InvalidCastException and ends the copy at this column.
                            if (nFieldIndex != -1)
                                cNetSqLiteSetup.NameId = Convert.ToInt64(cQueryResult.FieldValues(nFieldIndex));

                        }
                        catch (Exception Ex)
                        {
                            // Any failing column ends up here. The error is logged, not rethrown,
                            // so callers only see a partly populated object and never the
                            // exception.
                            ELSAVIO.Common.Logging.Logger.Error(Ex);
                        }
                    }
                }
            }
            // A row that failed part way still gives a non-null object here, so a caller that
            // needs to know a row was bad has only the log to go on.
            return cNetSqLiteSetup;
        }

        /// <summary>
        /// Builds a transducer from one row, with the same gate as GetSqLiteSetup: null only when
        /// no session can be found, otherwise an object whose fields stop filling at the first
        /// failed conversion.
        /// </summary>
        public CManagedSqLiteTransducer GetSqLiteTransducer(CNetSqLiteQueryResult cQueryResult)
        {
            // Same shape as GetSqLiteSetup: null until the session gate passes, then a fresh
            // object filled column by column in the order below.
            CManagedSqLiteTransducer cNetSqLiteTransducer = null;
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                if (SessionForData != null)
                {
                    cNetSqLiteTransducer = new CManagedSqLiteTransducer();
                    if (cNetSqLiteTransducer != null)
                    {
                        // One try covers every column, so the order of the assignments below is
                        // also the order in which a bad value cuts off the rest.
                        try
                        {
                            int nFieldIndex = -1;
                            nFieldIndex = cQueryResult.Contains("VersionNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.VersionNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // Id and SetupId are copied as strings; nothing here checks that
                            // SetupId names an existing setup or that either is non-empty.
                            nFieldIndex = cQueryResult.Contains("Id");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.Id = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("SetupId");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.SetupId = (string)cQueryResult.FieldValues(nFieldIndex);

                            // SerialNumber and Model are copied as stored and end up null when the
                            // row holds a null value.
                            nFieldIndex = cQueryResult.Contains("SerialNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.SerialNumber = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Model");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.Model = (string)cQueryResult.FieldValues(nFieldIndex);

                            // InputMode is the only integer column in this method and uses the
                            // strict Int32 unbox; an Int64 here stops the copy before Sensitivity
                            // and every calibration field.
                            nFieldIndex = cQueryResult.Contains("InputMode");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.InputMode = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Sensitivity");
                            // Convert.ToSingle accepts any IConvertible numeric or numeric string.
                            // A double such as 0.1 is rounded to the nearest float, about
                            // 0.100000001. DBNull throws and stops the remaining columns.
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.Sensitivity = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // Unit and CalibrationType sit between the float columns, so a failure
                            // in Sensitivity leaves them at their defaults along with everything
                            // after.
                            nFieldIndex = cQueryResult.Contains("Unit");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.Unit = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("CalibrationType");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.CalibrationType = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Comment");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.Comment = (string)cQueryResult.FieldValues(nFieldIndex);

                            // Convert.ToSingle of a double outside the float range does not throw:
                            // 1e40 becomes positive infinity and is stored as such.
                            nFieldIndex = cQueryResult.Contains("CalibrationValue");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.CalibrationValue = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // A stored integer such as 1024 converts exactly to 1024f, but
                            // integers above 16777216 can lose their lowest digits; 16777217
                            // becomes 16777216.
                            nFieldIndex = cQueryResult.Contains("CalibrationBlocksize");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.CalibrationBlocksize = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // A text value is parsed with the current culture, so which decimal
                            // separator Convert.ToSingle accepts depends on the settings of the
                            // machine running the code.
                            nFieldIndex = cQueryResult.Contains("CalibrationSampleFrequency");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.CalibrationSampleFrequency = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // MasterCalSensitivity follows the same float path as Sensitivity,
                            // with the same rounding and the same stop on DBNull.
                            nFieldIndex = cQueryResult.Contains("MasterCalSensitivity");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.MasterCalSensitivity = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // The two comment columns are strings and may be null; they come
                            // before the date strings, so a failure here also loses all four
                            // dates.
                            nFieldIndex=cQueryResult.Contains("MasterCalComment");
                            if(nFieldIndex != -1)
                                cNetSqLiteTransducer.MasterCalComment = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex=cQueryResult.Contains("CalibrationComment");
                            if(nFieldIndex != -1)
                                cNetSqLiteTransducer.CalibrationComment = (string)cQueryResult.FieldValues(nFieldIndex);

                            // The calibration and master-calibration dates and due dates are kept
                            // as strings exactly as stored; no date parsing happens here, so their
                            // format is whatever the row holds.
                            nFieldIndex = cQueryResult.Contains("CalibrationDate");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.CalibrationDate = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("CalibrationDue");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.CalibrationDue = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("MasterCalDate");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.MasterCalDate = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("MasterCalDue");
                            if (nFieldIndex != -1)
                                cNetSqLiteTransducer.MasterCalDue = (string)cQueryResult.FieldValues(nFieldIndex);
                        }
                        catch (Exception Ex)
                        {
                            // Only the exception is passed to the logger; the row and the column
                            // name are not, so the log entry alone does not say which column
                            // failed.
                            ELSAVIO.Common.Logging.Logger.Error(Ex);
                        }
                    }
                }
            }
            // Null only when the session gate failed; otherwise the object as far as the copy got.
            return cNetSqLiteTransducer;
        }
        
        /// <summary>
        /// Builds a time filter from one row. It returns null only when no session can be found.
        /// </summary>
        public CManagedSqLiteTimeFilter GetSqLiteTimeFilter(CNetSqLiteQueryResult cQueryResult)
        {
            // Same gate and same partial-fill behaviour as the other builders.
            CManagedSqLiteTimeFilter cNetSqLiteTimeFilter = null;
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            // Holds the raw Order and Ripple values so they can be null-checked before conversion;
            // it is reused, so after the Ripple lookup it no longer holds the Order value.
            object pFieldValue = null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                if (SessionForData != null)
                {
                    cNetSqLiteTimeFilter = new CManagedSqLiteTimeFilter();
                    if (cNetSqLiteTimeFilter != null)
                    {
                        try
                        {
                            int nFieldIndex = -1;
                            nFieldIndex = cQueryResult.Contains("VersionNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteTimeFilter.VersionNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Id");
                            if (nFieldIndex != -1)
                                cNetSqLiteTimeFilter.Id = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("SetupId");
                            if (nFieldIndex != -1)
                                cNetSqLiteTimeFilter.SetupId = (string)cQueryResult.FieldValues(nFieldIndex);

                            // Type is unboxed as Int32 and stored as it is; no value is checked
                            // against a known set here.
                            nFieldIndex = cQueryResult.Contains("Type");
                            if (nFieldIndex != -1)
                                cNetSqLiteTimeFilter.Type = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // StartFrequency and StopFrequency are stored independently; nothing
                            // here checks that start lies below stop or that either is positive.
                            nFieldIndex = cQueryResult.Contains("StartFrequency");
                            if (nFieldIndex != -1)
                                cNetSqLiteTimeFilter.StartFrequency = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("StopFrequency");
                            if (nFieldIndex != -1)
                                cNetSqLiteTimeFilter.StopFrequency = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // Order comes after the two frequencies, so a bad frequency value
                            // leaves Order and Ripple unset even though they have their own null
                            // guard.
                            nFieldIndex = cQueryResult.Contains("Order");
                            if (nFieldIndex != -1)
                            {
                                // Order and Ripple are the only columns in this file checked for
                                // null before conversion. A null value leaves the property at its
                                // default instead of being converted. Convert.ToInt32(null) would
                                // give 0 anyway, so this only matters if the default differs from
                                // 0. DBNull is not null and still throws.
                                pFieldValue = cQueryResult.FieldValues(nFieldIndex);
                                if (pFieldValue != null)
                                {
                                    // Convert.ToInt32 rounds a fractional value to the nearest
                                    // integer, with ties going to the even number: 2.5 gives 2 and
                                    // 3.5 gives 4. A value outside the Int32 range throws
                                    // OverflowException.
                                    cNetSqLiteTimeFilter.Order = Convert.ToInt32(pFieldValue);
                                }
                            }
                            // Ripple gets the same null guard as Order; a double such as 0.25 is
                            // exactly representable as a float and converts without change.
                            nFieldIndex = cQueryResult.Contains("Ripple");
                            if (nFieldIndex != -1)
                            {
                                pFieldValue = cQueryResult.FieldValues(nFieldIndex);
                                if (pFieldValue != null)
                                {
                                    cNetSqLiteTimeFilter.Ripple = (float)Convert.ToSingle(pFieldValue);
                                }
                            }
                        }
                        catch (Exception Ex)
                        {
                            // The log call is the only trace of a failed column; the partly filled
                            // filter is still returned below.
                            ELSAVIO.Common.Logging.Logger.Error(Ex);
                        }
                    }
                }
            }
            // Returns null only when no session was found.
            return cNetSqLiteTimeFilter;
        }

        /// <summary>
        /// Builds a throughput-recording record from one row. It returns null only when no session
        /// can be found.
        /// </summary>
        public CManagedSqLiteThroughput GetSqLiteThroughput(CNetSqLiteQueryResult cQueryResult)
        {
            // Same gate as the other builders; the throughput object is created only when a
            // session is present.
            CManagedSqLiteThroughput cNetSqLiteThroughput = null;
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                if (SessionForData != null)
                {
                    cNetSqLiteThroughput = new CManagedSqLiteThroughput();
                    if (cNetSqLiteThroughput != null)
                    {
                        try
                        {
                            int nFieldIndex = -1;
                            nFieldIndex = cQueryResult.Contains("VersionNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.VersionNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Id");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.Id = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("SetupId");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.SetupId = (string)cQueryResult.FieldValues(nFieldIndex);

                            // Filename is copied as a plain string; the path is not checked or
                            // opened here.
                            nFieldIndex = cQueryResult.Contains("Filename");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.Filename = (string)cQueryResult.FieldValues(nFieldIndex);

                            // AutoIncrement, Activated, SequencingActivated and Fake all go
                            // through GetAsBool on the raw value, so their mapping to true or
                            // false is decided there.
                            nFieldIndex = cQueryResult.Contains("AutoIncrement");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.AutoIncrement = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("Length");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.Length = Convert.ToDouble(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("Activated");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            // Period and Interval are strict Int32 unboxes, with no range or
                            // ordering check between them.
                            nFieldIndex = cQueryResult.Contains("Period");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.Period = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Interval");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.Interval = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("SequencingActivated");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.SequencingActivated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            // Location sits between the flags, so an Int64 here skips Fake.
                            nFieldIndex = cQueryResult.Contains("Location");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.Location = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Fake");
                            if (nFieldIndex != -1)
                                cNetSqLiteThroughput.Fake = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));
                        }
                        catch (Exception Ex)
                        {
                            // Logged and swallowed, as in every builder here, so callers never see
                            // the exception.
                            ELSAVIO.Common.Logging.Logger.Error(Ex);
                        }
                    }
                }
            }
            // Returns null only when no session was found.
            return cNetSqLiteThroughput;
        }

        /// <summary>
        /// Builds a temperature channel from one row. It returns null only when no session can be
        /// found.
        /// </summary>
        public CManagedSqLiteTempChannel GetSqLiteTempChannel(CNetSqLiteQueryResult cQueryResult)
        {
            // Same gate as the other builders.
            CManagedSqLiteTempChannel cNetSqLiteTempChannel = null;
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                if (SessionForData != null)
                {
                    cNetSqLiteTempChannel = new CManagedSqLiteTempChannel();
                    if (cNetSqLiteTempChannel != null)
                    {
                        try
                        {
                            int nFieldIndex = -1;
                            nFieldIndex = cQueryResult.Contains("VersionNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.VersionNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Id");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.Id = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("SetupId");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.SetupId = (string)cQueryResult.FieldValues(nFieldIndex);

                            // MinRange and MaxRange are converted separately and never compared,
                            // so a row with the minimum above the maximum is stored as it stands.
                            nFieldIndex = cQueryResult.Contains("MinRange");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.MinRange = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("MaxRange");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.MaxRange = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // ThermoCoupleType, CJCSource, RTDType, Configuration and IexSource
                            // are strict Int32 unboxes interleaved with float columns; the first
                            // Int64 among them stops the copy.
                            nFieldIndex = cQueryResult.Contains("ThermoCoupleType");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.ThermoCoupleType = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("CJCSource");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.CJCSource = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // CJCValue goes through Convert.ToSingle, so an integer or numeric
                            // text is accepted as well as a floating value.
                            nFieldIndex = cQueryResult.Contains("CJCValue");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.CJCValue = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("RTDType");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.RTDType = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // Ro is converted like the other float columns, with null giving 0 and
                            // DBNull throwing.
                            nFieldIndex = cQueryResult.Contains("Ro");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.Ro = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("Configuration");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.Configuration = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("IexSource");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.IexSource = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // IexValue follows its integer partner IexSource; if that unbox fails,
                            // IexValue and every later column keep their defaults.
                            nFieldIndex = cQueryResult.Contains("IexValue");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.IexValue = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("A");
                            // A, B and C are matched by the exact single-letter column names.
                            // Contains is given these literal names, so renaming a column silently
                            // leaves the property at its default.
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.A = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("B");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.B = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("C");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.C = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // CalibrationDate is the only date column for this type and is kept as
                            // the stored string, with no parsing.
                            nFieldIndex = cQueryResult.Contains("CalibrationDate");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.CalibrationDate = (string)cQueryResult.FieldValues(nFieldIndex);

                            // Comment and CalibrationType come last, so they are the first to be
                            // lost when any earlier column fails.
                            nFieldIndex = cQueryResult.Contains("Comment");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.Comment = (string)cQueryResult.FieldValues(nFieldIndex);
                            
                            nFieldIndex = cQueryResult.Contains("CalibrationType");
                            if (nFieldIndex != -1)
                                cNetSqLiteTempChannel.CalibrationType = (string)cQueryResult.FieldValues(nFieldIndex);
                        }
                        catch (Exception Ex)
                        {
                            // The failure is logged and the partly filled channel is still
                            // returned.
                            ELSAVIO.Common.Logging.Logger.Error(Ex);
                        }
                    }
                }
            }
            // Returns null only when no session was found.
            return cNetSqLiteTempChannel;
        }

        /// <summary>
        /// Builds a strain channel from one row. It returns null only when no session can be found.
        /// </summary>
        public CManagedSqLiteStrainChannel GetSqLiteStrainChannel(CNetSqLiteQueryResult cQueryResult)
        {
            // Same gate as the other builders.
            CManagedSqLiteStrainChannel cNetSqLiteStrainChannel = null;
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                if (SessionForData != null)
                {
                    cNetSqLiteStrainChannel = new CManagedSqLiteStrainChannel();
                    if (cNetSqLiteStrainChannel != null)
                    {
                        try
                        {
                            int nFieldIndex = -1;
                            nFieldIndex = cQueryResult.Contains("VersionNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.VersionNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Id");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.Id = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("SetupId");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.SetupId = (string)cQueryResult.FieldValues(nFieldIndex);

                            // MinRange and MaxRange are stored without any comparison between
                            // them, as in the temperature channel.
                            nFieldIndex = cQueryResult.Contains("MinRange");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.MinRange = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("MaxRange");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.MaxRange = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // Contains is given "Config" here, while the temperature channel asks
                            // for "Configuration"; a query that selects "Configuration" for a
                            // strain channel leaves this property at its default.
                            nFieldIndex = cQueryResult.Contains("Config");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.Config = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // VexSource is a strict Int32 unbox; VexValue after it is converted
                            // through Convert.ToSingle.
                            nFieldIndex = cQueryResult.Contains("VexSource");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.VexSource = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("VexValue");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.VexValue = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // GageFactor, InitBridgeVoltage, GageResistance, PoissonRatio and
                            // LeadWireResistance each go through Convert.ToSingle, so integers and
                            // numeric text are accepted, with no range check on any of them.
                            nFieldIndex = cQueryResult.Contains("GageFactor");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.GageFactor = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("InitBridgeVoltage");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.InitBridgeVoltage = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("GageResistance");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.GageResistance = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("PoissonRatio");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.PoissonRatio = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("LeadWireResistance");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.LeadWireResistance = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("SenseLines");
                            // SenseLines is unboxed as Int64, unlike the other integer columns,
                            // which are unboxed as Int32. A boxed Int32 here throws
                            // InvalidCastException and skips every later column.
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.SenseLines = (Int64)cQueryResult.FieldValues(nFieldIndex);

                            // Gain, LowPassFilter and Offset come after SenseLines, so they keep
                            // their defaults whenever its Int64 unbox fails.
                            nFieldIndex = cQueryResult.Contains("Gain");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.Gain = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("LowPassFilter");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.LowPassFilter = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("Offset");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.Offset = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // The three string columns come last and are copied as stored, null
                            // included.
                            nFieldIndex = cQueryResult.Contains("CalibrationType");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.CalibrationType = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Comment");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.Comment = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("CalibrationDate");
                            if (nFieldIndex != -1)
                                cNetSqLiteStrainChannel.CalibrationDate = (string)cQueryResult.FieldValues(nFieldIndex);
                        }
                        catch (Exception Ex)
                        {
                            // Logged and swallowed; the partly filled channel is returned below.
                            ELSAVIO.Common.Logging.Logger.Error(Ex);
                        }
                    }
                }
            }
            // Returns null only when no session was found.
            return cNetSqLiteStrainChannel;
        }

        /// <summary>
        /// Builds a trigger from one row. It returns null only when no session can be found. Level,
        /// Pretrigger and Hysteresis go through Convert.ToSingle, so any numeric stored type is
        /// accepted. Mode and Channel must be boxed Int32.
        /// </summary>
        public CManagedSqLiteTrigger GetSqLiteTrigger(CNetSqLiteQueryResult cQueryResult)
        {
            // Same gate as the other builders.
            CManagedSqLiteTrigger cNetSqLiteTrigger = null;
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                if (SessionForData != null)
                {
                    cNetSqLiteTrigger = new CManagedSqLiteTrigger();
                    if (cNetSqLiteTrigger != null)
                    {
                        try
                        {
                            int nFieldIndex = -1;
                            nFieldIndex = cQueryResult.Contains("VersionNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.VersionNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Id");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.Id = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("SetupId");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.SetupId = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Mode");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.Mode = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // Channel is stored as a plain integer; nothing here checks that it
                            // refers to an existing channel.
                            nFieldIndex = cQueryResult.Contains("Channel");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.Channel = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Level");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.Level = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            nFieldIndex = cQueryResult.Contains("Pretrigger");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.Pretrigger = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // Hysteresis has no sign or range check; a negative stored value is
                            // kept as it is.
                            nFieldIndex = cQueryResult.Contains("Hysteresis");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.Hysteresis = (float)Convert.ToSingle(cQueryResult.FieldValues(nFieldIndex));

                            // Unit is read last, so any failure in the numeric columns leaves it
                            // at its default.
                            nFieldIndex = cQueryResult.Contains("Unit");
                            if (nFieldIndex != -1)
                                cNetSqLiteTrigger.Unit = (string)cQueryResult.FieldValues(nFieldIndex);
                        }
                        catch (Exception Ex)
                        {
                            // The exception is logged and the partly filled trigger is still
                            // returned.
                            ELSAVIO.Common.Logging.Logger.Error(Ex);
                        }
                    }
                }
            }
            // Returns null only when no session was found.
            return cNetSqLiteTrigger;
        }

        /// <summary>
        /// Builds a CAN device from one row. It returns null only when no session can be found.
        /// BusNumber, BaudRate and Mode must be boxed Int32, so a baud rate stored as Int64 ends
        /// the copy before CANDevice, Mode, CanFD and FDConfigString are read.
        /// </summary>
        public CManagedSqLiteCanDevice GetSqLiteCanDevice(CNetSqLiteQueryResult cQueryResult)
        {
            // Same gate as the other builders.
            CManagedSqLiteCanDevice cNetSqLiteCanDevice = null;
            SQLiteConnection SessionForData = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                    SessionForData = _Database.References.Session;
                if (SessionForData != null)
                {
                    cNetSqLiteCanDevice = new CManagedSqLiteCanDevice();
                    if (cNetSqLiteCanDevice != null)
                    {
                        try
                        {
                            int nFieldIndex = -1;
                            nFieldIndex = cQueryResult.Contains("VersionNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.VersionNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Id");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.Id = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("SetupId");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.SetupId = (string)cQueryResult.FieldValues(nFieldIndex);

                            // BusNumber is stored as read, with no range check, so zero or
                            // negative numbers pass through.
                            nFieldIndex = cQueryResult.Contains("BusNumber");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.BusNumber = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // DbPath is copied as a plain string; the file it names is not opened
                            // or checked here.
                            nFieldIndex = cQueryResult.Contains("DbPath");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.DbPath = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("BaudRate");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.BaudRate = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            // CANDevice is a string column and may be null; it is read after
                            // BaudRate, so an Int64 baud rate leaves it unset.
                            nFieldIndex = cQueryResult.Contains("CANDevice");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.CANDevice = (string)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("Mode");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.Mode = (Int32)cQueryResult.FieldValues(nFieldIndex);

                            nFieldIndex = cQueryResult.Contains("CanFD");
                            // CanFD and FDConfigString are read independently; nothing here checks
                            // that a configuration string exists when CanFD is true, or the
                            // reverse.
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.CanFD = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nFieldIndex));

                            // FDConfigString is read last and kept exactly as stored; no parsing
                            // of its contents happens here.
                            nFieldIndex = cQueryResult.Contains("FDConfigString");
                            if (nFieldIndex != -1)
                                cNetSqLiteCanDevice.FDConfigString = (string)cQueryResult.FieldValues(nFieldIndex);
                        }
                        catch (Exception Ex)
                        {
                            // Logged and swallowed, so a bad row shows up only in the log.
                            ELSAVIO.Common.Logging.Logger.Error(Ex);
                        }
                    }
                }
            }
            // Returns null only when no session was found.
            return cNetSqLiteCanDevice;
        }
        
    #endregion Data Query API
    }
}
