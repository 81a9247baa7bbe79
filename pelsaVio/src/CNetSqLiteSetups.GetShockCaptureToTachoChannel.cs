/*
 * Copies the columns of one SQLite result row, already held in a CNetSqLiteQueryResult, into the
 * managed setup objects that this COM-facing class returns: shock capture, RPM, resampling, post
 * automation, processing, post processing, octave, input channel and tacho channel. All nine
 * methods follow the same pattern. Each returns null unless _Database is set and the session it
 * picks is non-null; the references database's session is picked when ReferencesDatabaseUsed is
 * true, otherwise the default one. Otherwise it builds a new object and fills each member whose
 * column the query result reports. The first failing conversion stops the reading; it is logged,
 * and the partly filled object is still returned.
 */
using System;
using System.Data.SQLite;
using ELSAVIO.Common.Logging;

namespace pelsaVio
{
    /// <summary>
    /// Exposed SQLite setup operations to COM
    /// </summary>
    public partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Retrieves shock capture results from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Time data query result</param>
        /// <returns>Shock capture as managed object</returns>
        public CManagedSqLiteShockCapture GetSqLiteShockCapture(CNetSqLiteQueryResult cQueryResult)
        {
            // The result stays null in three cases. First, _Database is null. Second, the
            // references database is selected and its session is null. Third, no reference
            // database is used and the default session is null. Otherwise the caller receives a
            // new object created by this call.
            CManagedSqLiteShockCapture cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            object cIntBlob = null;
            // Every value below comes from cQueryResult. The session is only tested for null and
            // is never used to run a query in this method.
            if (_Database != null)
            {
                // When the references database is in use, its session replaces the default one
                // outright. If References.Session is null, the method returns null even when
                // _Database.Session is open.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // This null test is the only gate before the object is built. Past this point the
                // method returns a non-null object, even if reading the row fails.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLiteShockCapture();
                    if (cResult != null)
                    {
                        // Every access to cQueryResult sits inside this try. A null cQueryResult,
                        // a missing conversion or a failed cast all end in the catch below instead
                        // of reaching the COM caller.
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            // Contains gives the column's ordinal, or -1 when the result has no
                            // such column. A missing column leaves the member at whatever the
                            // CManagedSqLiteShockCapture constructor set, so a query that selects
                            // only some columns still yields an object.
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                // The (int) cast unboxes, so the field must hold a boxed Int32. A
                                // boxed Int64 throws InvalidCastException, and a null throws
                                // NullReferenceException; either one skips every later column.
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                // A string cast lets a null value through as a null Id, but a
                                // value of any other runtime type throws and ends the reading
                                // here.
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Name");
                            if (nOrdinal != -1)
                            {
                                cResult.Name = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("UpperLimitsCount");
                            if (nOrdinal != -1)
                            {
                                // UpperLimitsCount is stored as read. It is not checked against
                                // the number of limits later deserialized from the UpperLimits
                                // blob.
                                cResult.UpperLimitsCount = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("LowerLimitsCount");
                            if (nOrdinal != -1)
                            {
                                cResult.LowerLimitsCount = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("PulsePeak");
                            if (nOrdinal != -1)
                            {
                                // Convert.ToSingle accepts any convertible numeric value. For
                                // example, a stored double 0.25 becomes 0.25f, and a null becomes
                                // 0 rather than an exception; a value that cannot be converted
                                // throws.
                                cResult.PulsePeak = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("PulseDuration");
                            if (nOrdinal != -1)
                            {
                                cResult.PulseDuration = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Activated");
                            if (nOrdinal != -1)
                            {
                                // The flag goes through the shared CNetSqLiteDatabase.GetAsBool
                                // helper instead of a cast. Every Activated-style column in this
                                // class is read the same way.
                                cResult.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("RefType");
                            if (nOrdinal != -1)
                            {
                                // RefType is read with the same unboxing cast as the other integer
                                // columns, so it needs a boxed Int32 as well.
                                cResult.RefType = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("LowPassExc");
                            if (nOrdinal != -1)
                            {
                                // LowPassExc and LowPassResp are separate columns, each converted
                                // to float on its own. If one is missing, the other is still read.
                                cResult.LowPassExc = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("LowPassResp");
                            if (nOrdinal != -1)
                            {
                                cResult.LowPassResp = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            // The limit arrays arrive as a blob. Only a value whose runtime type
                            // is exactly byte[] is passed on; a null or any other type silently
                            // skips deserialization and leaves UpperLimits as constructed.
                            nOrdinal = cQueryResult.Contains("UpperLimits");
                            if (nOrdinal != -1)
                            {
                                // cIntBlob is declared before the try and shared by both limit
                                // columns. It is overwritten here before each use, so the
                                // lower-limit step never sees the upper-limit bytes.
                                cIntBlob = cQueryResult.FieldValues(nOrdinal);
                                if (cIntBlob != null && cIntBlob.GetType() == typeof(byte[]))
                                {
                                    byte[] yBlob = (byte[])cIntBlob;
                                    if (yBlob != null)
                                    {
                                        // Deserialize fills the existing UpperLimits object in
                                        // place rather than assigning a new one, so that member
                                        // must already exist on the freshly constructed result.
                                        cResult.UpperLimits.Deserialize(yBlob);
                                    }
                                }
                            }

                            nOrdinal = cQueryResult.Contains("LowerLimits");
                            if (nOrdinal != -1)
                            {
                                cIntBlob = cQueryResult.FieldValues(nOrdinal);
                                if (cIntBlob != null && cIntBlob.GetType() == typeof(byte[]))
                                {
                                    byte[] yBlob = (byte[])cIntBlob;
                                    if (yBlob != null)
                                    {
                                        // LowerLimits is handled exactly like UpperLimits. Because
                                        // it comes last, a failure while deserializing the upper
                                        // limits means the lower limits are never read.
                                        cResult.LowerLimits.Deserialize(yBlob);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged with a numeric code and the method name,
                            // then swallowed. The caller gets the object with every column before
                            // the failing one filled and the rest at defaults, and the return
                            // value alone does not show which happened.
                            Logger.Error(ex, 17410, "GetSqLiteShockCapture");
                        }
                    }
                }
            }

            // A null return here means only that the database or session check failed. Any object
            // that was created is returned, whether complete or partial.
            return cResult;

        }
        
        /// <summary>
        /// Retrieves RPM configuration from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Configuration query result</param>
        /// <returns>RPM configuration as managed object</returns>
        public CManagedSqLiteRpm GetSqLiteRpm(CNetSqLiteQueryResult cQueryResult)
        {
            // Follows the same rules as GetSqLiteShockCapture: null without a database or usable
            // session, otherwise a new CManagedSqLiteRpm filled from whichever columns are
            // present.
            CManagedSqLiteRpm cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            if (_Database != null)
            {
                // Same session choice as above. With ReferencesDatabaseUsed set, a null references
                // session wins over an open default session and the method returns null.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // Once this check passes, the method returns the object built below whether or not
                // the row is read completely.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLiteRpm();
                    if (cResult != null)
                    {
                        // The columns are read strictly in source order. Moving an assignment
                        // changes which members stay at their defaults when an earlier column
                        // throws.
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            // Each lookup is independent. A missing VersionNumber, for instance,
                            // does not stop Id, SetupId or the RPM settings from being read.
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Name");
                            if (nOrdinal != -1)
                            {
                                cResult.Name = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            // RPMChannel must be a boxed Int32. Any other numeric type ends the
                            // reading here and leaves all the RPM range and trigger settings below
                            // at their defaults.
                            nOrdinal = cQueryResult.Contains("RPMChannel");
                            if (nOrdinal != -1)
                            {
                                cResult.RPMChannel = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("NbPulseByRevolution");
                            if (nOrdinal != -1)
                            {
                                // NbPulseByRevolution is converted rather than cast. For example,
                                // an integer 2 stored in the row becomes 2.0f, and a null becomes
                                // 0.
                                cResult.NbPulseByRevolution = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("StartRPM");
                            if (nOrdinal != -1)
                            {
                                // StartRPM and EndRPM are read independently, and nothing here
                                // checks that the start lies below the end; the values are copied
                                // as stored.
                                cResult.StartRPM = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("EndRPM");
                            if (nOrdinal != -1)
                            {
                                cResult.EndRPM = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("StartTime");
                            if (nOrdinal != -1)
                            {
                                // StartTime and EndTime are converted to float just like the RPM
                                // bounds, so a stored double such as 1.5 becomes 1.5f.
                                cResult.StartTime = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("EndTime");
                            if (nOrdinal != -1)
                            {
                                cResult.EndTime = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("StartMode");
                            if (nOrdinal != -1)
                            {
                                // The three mode columns, StartMode, EndMode and IntervalMode, are
                                // unboxed as Int32 each; they are not mapped to named values here.
                                cResult.StartMode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("EndMode");
                            if (nOrdinal != -1)
                            {
                                cResult.EndMode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("IntervalMode");
                            if (nOrdinal != -1)
                            {
                                cResult.IntervalMode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("RPMIncrement");
                            if (nOrdinal != -1)
                            {
                                cResult.RPMIncrement = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("TimeInterval");
                            if (nOrdinal != -1)
                            {
                                cResult.TimeInterval = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("ConditionsMode");
                            if (nOrdinal != -1)
                            {
                                cResult.ConditionsMode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            // RPMRangeEnable goes through GetAsBool, while RPMRange just below is
                            // converted to float. The flag and its value are separate columns that
                            // may be present independently.
                            nOrdinal = cQueryResult.Contains("RPMRangeEnable");
                            if (nOrdinal != -1)
                            {
                                cResult.RPMRangeEnable = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("RPMRange");
                            if (nOrdinal != -1)
                            {
                                cResult.RPMRange = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("SaveRPMAction");
                            if (nOrdinal != -1)
                            {
                                cResult.SaveRPMAction = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("OrderResolution");
                            if (nOrdinal != -1)
                            {
                                cResult.OrderResolution = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Activated");
                            if (nOrdinal != -1)
                            {
                                cResult.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Orders");
                            if (nOrdinal != -1)
                            {
                                // Orders is copied as a string, unparsed. A null column gives a
                                // null Orders, and a non-string value throws.
                                cResult.Orders = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("TriggerChannel");
                            if (nOrdinal != -1)
                            {
                                // The trigger columns below mix unboxing casts for channel, mode
                                // and signal with float conversions for level and delay. This
                                // mirrors the member types of CManagedSqLiteRpm.
                                cResult.TriggerChannel = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("TriggerMode");
                            if (nOrdinal != -1)
                            {
                                cResult.TriggerMode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("TriggerLevel");
                            if (nOrdinal != -1)
                            {
                                cResult.TriggerLevel = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("TriggerSignal");
                            if (nOrdinal != -1)
                            {
                                cResult.TriggerSignal = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("TriggerDelay");
                            if (nOrdinal != -1)
                            {
                                cResult.TriggerDelay = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("RotateMethod");
                            if (nOrdinal != -1)
                            {
                                // RotateMethod is the last column read, so any failure earlier in
                                // the list leaves it at its constructor default.
                                cResult.RotateMethod = (int)cQueryResult.FieldValues(nOrdinal);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged with the RPM method's own code and name and
                            // then dropped. The partly filled RPM object goes back to the caller.
                            Logger.Error(ex, 17558, "GetSqLiteRpm");
                        }
                    }
                }
            }

            // The return is null only when the database or session check failed; otherwise the
            // object built above is returned.
            return cResult;
        }
        
        /// <summary>
        /// Retrieves resampling configuration from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Configuration query result</param>
        /// <returns>Resampling configuration as managed object</returns>
        public CManagedSqLiteResampling GetSqLiteResampling(CNetSqLiteQueryResult cQueryResult)
        {
            // Same pattern with a short column list. A null return means no database or usable
            // session; otherwise a new CManagedSqLiteResampling is returned.
            CManagedSqLiteResampling cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            if (_Database != null)
            {
                // The references session, when selected, replaces the default session, with no
                // fallback to the default if it is null.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // The object is created only after a session has been found. Its constructor
                // defaults stand in for every column the result lacks.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLiteResampling();
                    if (cResult != null)
                    {
                        // A null cQueryResult throws on the first Contains call. That is caught
                        // below and yields an object holding only constructor defaults.
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Activated");
                            if (nOrdinal != -1)
                            {
                                // Activated is read before the numeric settings, so a bad flag
                                // value leaves SampleFrequency and Blocksize unread.
                                cResult.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("SampleFrequency");
                            if (nOrdinal != -1)
                            {
                                // For example, an integer sample frequency of 48000 stored in the
                                // row is converted to 48000f; a null becomes 0.
                                cResult.SampleFrequency = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Blocksize");
                            if (nOrdinal != -1)
                            {
                                // Blocksize is unboxed, not converted, so it must be a boxed
                                // Int32. A stored Int64 throws here, after SampleFrequency has
                                // already been set.
                                cResult.Blocksize = (int)cQueryResult.FieldValues(nOrdinal);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The error is logged and swallowed, and the object keeps whatever
                            // columns were read before the failure.
                            Logger.Error(ex, 17615, "GetSqLiteResampling");
                        }
                    }
                }
            }

            // Returns null or the object created above, complete or not.
            return cResult;
        }
        
        /// <summary>
        /// Retrieves post automation configuration from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Configuration query result</param>
        /// <returns>Post automation configuration as managed object</returns>
        public CManagedSqLitePostAutomation GetSqLitePostAutomation(CNetSqLiteQueryResult cQueryResult)
        {
            // Same pattern: null without a database or usable session, otherwise a new
            // CManagedSqLitePostAutomation filled from the columns present.
            CManagedSqLitePostAutomation cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            if (_Database != null)
            {
                // Selecting the references database makes its session the only one tested.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // Everything from here on produces an object, even if cQueryResult turns out to be
                // null.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLitePostAutomation();
                    if (cResult != null)
                    {
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Mode");
                            if (nOrdinal != -1)
                            {
                                // Mode is unboxed as Int32 and stored as the raw number; no
                                // mapping is applied here.
                                cResult.Mode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Filename");
                            if (nOrdinal != -1)
                            {
                                // Filename is taken as a string, so a null column gives a null
                                // Filename rather than an empty one.
                                cResult.Filename = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Condition");
                            if (nOrdinal != -1)
                            {
                                // Condition is the last column, and it is read only if Mode and
                                // Filename were read without error.
                                cResult.Condition = (int)cQueryResult.FieldValues(nOrdinal);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged under this method's name and swallowed, and
                            // the partly filled object is still returned.
                            Logger.Error(ex, 17671, "GetSqLitePostAutomation");
                        }
                    }
                }
            }

            // Returns null only on the database or session checks; otherwise it returns the object
            // built above.
            return cResult;
        }
        
        /// <summary>
        /// Retrieves processing configuration from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Configuration query result</param>
        /// <returns>Processing configuration as managed object</returns>
        public CManagedSqLiteProcessing GetSqLiteProcessing(CNetSqLiteQueryResult cQueryResult)
        {
            // This is the longest mapping after RPM, with the same rules. It returns null without
            // a database or usable session, otherwise a new CManagedSqLiteProcessing.
            CManagedSqLiteProcessing cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            if (_Database != null)
            {
                // As in the other methods, a set ReferencesDatabaseUsed flag makes the references
                // session the only one considered.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // A non-null session is the only precondition for building the object; the row
                // itself is not checked before reading starts.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLiteProcessing();
                    if (cResult != null)
                    {
                        // All the columns are read in order inside one try. A bad value part-way
                        // down, such as in OverloadAction, leaves every later member at its
                        // default.
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("MeasurementFunction");
                            if (nOrdinal != -1)
                            {
                                // MeasurementFunction and the four average columns after it are
                                // unboxed casts, so each must hold a boxed Int32.
                                cResult.MeasurementFunction = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("AverageType");
                            if (nOrdinal != -1)
                            {
                                cResult.AverageType = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("AverageNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.AverageNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("AverageParameter");
                            if (nOrdinal != -1)
                            {
                                cResult.AverageParameter = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("OverlapPercent");
                            if (nOrdinal != -1)
                            {
                                // OverlapPercent is converted to float without any range check. A
                                // stored 50 becomes 50f, and a value above 100 is copied
                                // unchanged.
                                cResult.OverlapPercent = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Offset");
                            if (nOrdinal != -1)
                            {
                                // This Offset column belongs to the processing row. It is
                                // unrelated to the column of the same name read by
                                // GetSqLiteInputChannel.
                                cResult.Offset = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("NbClasses");
                            if (nOrdinal != -1)
                            {
                                // NbClasses and ExtremalClass are plain unboxed integers; nothing
                                // here relates them to each other.
                                cResult.NbClasses = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("ExtremalClass");
                            if (nOrdinal != -1)
                            {
                                cResult.ExtremalClass = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("ResponseWindowType");
                            if (nOrdinal != -1)
                            {
                                // Each window column pair, the type and its parameter, is read
                                // separately. The type is unboxed as Int32, and the parameter is
                                // converted to float.
                                cResult.ResponseWindowType = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("ResponseWindowParameter");
                            if (nOrdinal != -1)
                            {
                                cResult.ResponseWindowParameter = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("ExcitationWindowType");
                            if (nOrdinal != -1)
                            {
                                cResult.ExcitationWindowType = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("ExcitationWindowParameter");
                            if (nOrdinal != -1)
                            {
                                cResult.ExcitationWindowParameter = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("OverloadAction");
                            if (nOrdinal != -1)
                            {
                                // OverloadAction, OverloadRetryCount and DisplayRefreshCount are
                                // copied as stored, with no bounds applied.
                                cResult.OverloadAction = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("OverloadRetryCount");
                            if (nOrdinal != -1)
                            {
                                cResult.OverloadRetryCount = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("DisplayRefreshCount");
                            if (nOrdinal != -1)
                            {
                                cResult.DisplayRefreshCount = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("RovingMode");
                            if (nOrdinal != -1)
                            {
                                cResult.RovingMode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            // ListMode is read differently from the integer columns around it. It
                            // is tested for null and converted rather than unboxed.
                            nOrdinal = cQueryResult.Contains("ListMode");
                            if (nOrdinal != -1)
                            {
                                // The raw value is kept in cValue so that it can be tested for
                                // null before conversion.
                                Object cValue = cQueryResult.FieldValues(nOrdinal);
                                // A null ListMode leaves the constructor's default in place,
                                // whereas a null in an unboxed column would throw.
                                if (cValue != null)
                                {
                                    // Convert.ToInt32 accepts other numeric types. For example, a
                                    // boxed Int64 3 becomes 3, and a double 2.6 becomes 3; a value
                                    // outside the Int32 range throws OverflowException.
                                    cResult.ListMode = Convert.ToInt32(cValue);
                                }
                            }

                            nOrdinal = cQueryResult.Contains("DoubleHitToleranceFactor");
                            if (nOrdinal != -1)
                            {
                                // DoubleHitToleranceFactor is converted to float. The two
                                // double-hit flags that follow are independent columns read
                                // through GetAsBool.
                                cResult.DoubleHitToleranceFactor = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("DoubleHitDetectionEnabled");
                            if (nOrdinal != -1)
                            {
                                cResult.DoubleHitDetectionEnabled =
                                    CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("DoubleHitAutoCorrect");
                            if (nOrdinal != -1)
                            {
                                cResult.DoubleHitAutoCorrect =
                                    CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("CorrectDC");
                            if (nOrdinal != -1)
                            {
                                // CorrectDC and RealTime are further flags passed through the
                                // shared GetAsBool helper.
                                cResult.CorrectDC = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("ComputeAverageNumber");
                            if (nOrdinal != -1)
                            {
                                // ComputeAverageNumber is its own column, read separately from
                                // AverageNumber above; the two values are not compared here.
                                cResult.ComputeAverageNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("AverageCalculation");
                            if (nOrdinal != -1)
                            {
                                cResult.AverageCalculation = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("RealTime");
                            if (nOrdinal != -1)
                            {
                                cResult.RealTime = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("NbOfResults");
                            if (nOrdinal != -1)
                            {
                                // NbOfResults is the final column, so it is set only when every
                                // earlier processing column was read without error.
                                cResult.NbOfResults = (int)cQueryResult.FieldValues(nOrdinal);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged with this method's code and swallowed. The
                            // caller receives the object as far as it was filled.
                            Logger.Error(ex, 17830, "GetSqLiteProcessing");
                        }
                    }
                }
            }

            // Returns null or the processing object built above.
            return cResult;
        }
        
        /// <summary>
        /// Retrieves post processing configuration from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Configuration query result</param>
        /// <returns>Post processing configuration as managed object</returns>
        public CManagedSqLitePostProcessing GetSqLitePostProcessing(CNetSqLiteQueryResult cQueryResult)
        {
            // Same pattern again. It returns null without a database or usable session, otherwise
            // a new CManagedSqLitePostProcessing.
            CManagedSqLitePostProcessing cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            if (_Database != null)
            {
                // The references session, when selected, decides the outcome alone, even if it is
                // null and the default session is open.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // Only this null check stands between the method and building the result object.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLitePostProcessing();
                    if (cResult != null)
                    {
                        // A failure in any column below ends the reading, and the members after it
                        // keep their constructor defaults.
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Activated");
                            if (nOrdinal != -1)
                            {
                                cResult.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("ReplayStart");
                            if (nOrdinal != -1)
                            {
                                // ReplayStart and ReplayStop are converted to float separately,
                                // and their order is not checked. For example, a stored 10 and 2
                                // are copied as 10f and 2f.
                                cResult.ReplayStart = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("ReplayStop");
                            if (nOrdinal != -1)
                            {
                                cResult.ReplayStop = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Filename");
                            if (nOrdinal != -1)
                            {
                                // Filename is a string cast here too, so a null column yields a
                                // null Filename.
                                cResult.Filename = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Location");
                            if (nOrdinal != -1)
                            {
                                // Location is the last column and must be a boxed Int32; any other
                                // type ends the reading without affecting the members already set.
                                cResult.Location = (int)cQueryResult.FieldValues(nOrdinal);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged under this method's name and dropped, and
                            // the partly filled object is returned.
                            Logger.Error(ex, 17895, "GetSqLitePostProcessing");
                        }
                    }
                }
            }

            // Returns null only when no database or session was available.
            return cResult;
        }
        
        /// <summary>
        /// Retrieves octave configuration from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Octave configuration query result</param>
        /// <returns>Octave configuration as managed object</returns>
        public CManagedSqLiteOctave GetSqLiteOctave(CNetSqLiteQueryResult cQueryResult)
        {
            // Same pattern. It returns null without a database or usable session, otherwise a new
            // CManagedSqLiteOctave filled from the columns present.
            CManagedSqLiteOctave cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            if (_Database != null)
            {
                // A set ReferencesDatabaseUsed flag makes the references session the only one that
                // can allow the read.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // Past this check the method always produces an octave object.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLiteOctave();
                    if (cResult != null)
                    {
                        // The columns are read top to bottom. The first exception leaves every
                        // column below it at its default.
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Processing");
                            if (nOrdinal != -1)
                            {
                                // Processing is an integer column on the octave row and is unboxed
                                // like the others. It has no link to GetSqLiteProcessing.
                                cResult.Processing = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("StartFrequency");
                            if (nOrdinal != -1)
                            {
                                // StartFrequency and StopFrequency are converted to float and are
                                // not checked against each other. A stored 20 and 20000 become 20f
                                // and 20000f.
                                cResult.StartFrequency = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("StopFrequency");
                            if (nOrdinal != -1)
                            {
                                cResult.StopFrequency = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("IntegrationTime");
                            if (nOrdinal != -1)
                            {
                                cResult.IntegrationTime = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Weighting");
                            if (nOrdinal != -1)
                            {
                                cResult.Weighting = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SaveInterval");
                            if (nOrdinal != -1)
                            {
                                // SaveInterval is unboxed as Int32, while ComputeInterval just
                                // below is converted to float. The two intervals use different
                                // numeric types.
                                cResult.SaveInterval = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("ComputeInterval");
                            if (nOrdinal != -1)
                            {
                                cResult.ComputeInterval = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("TimeWeighting");
                            if (nOrdinal != -1)
                            {
                                // TimeWeighting and PeakHold are stored as the raw integers found
                                // in the row.
                                cResult.TimeWeighting = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("PeakHold");
                            if (nOrdinal != -1)
                            {
                                cResult.PeakHold = (int)cQueryResult.FieldValues(nOrdinal);
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged with this method's code and swallowed, and
                            // the octave object is returned as far as it was filled.
                            Logger.Error(ex, 17975, "GetSqLiteOctave");
                        }
                    }
                }
            }

            // Returns null or the octave object built above.
            return cResult;
        }
        
        /// <summary>
        /// Retrieves input channel configuration from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Input channel configuration query result</param>
        /// <returns>Input channel configuration as managed object</returns>
        public CManagedSqLiteInputChannel GetSqLiteInputChannel(CNetSqLiteQueryResult cQueryResult)
        {
            // Same pattern. It returns null without a database or usable session, otherwise a new
            // CManagedSqLiteInputChannel.
            CManagedSqLiteInputChannel cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            if (_Database != null)
            {
                // The references session replaces the default one whenever ReferencesDatabaseUsed
                // is set, with no fallback.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // The object is created only when a session exists; the query result is read
                // afterwards, inside the try.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLiteInputChannel();
                    if (cResult != null)
                    {
                        // Every column below shares this try. A wrong type in Usage, for instance,
                        // leaves Coupling through TachoMaster at their defaults.
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Name");
                            if (nOrdinal != -1)
                            {
                                cResult.Name = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Recorded");
                            if (nOrdinal != -1)
                            {
                                // Recorded is a flag and goes through GetAsBool rather than a
                                // cast.
                                cResult.Recorded = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Usage");
                            if (nOrdinal != -1)
                            {
                                cResult.Usage = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Coupling");
                            if (nOrdinal != -1)
                            {
                                cResult.Coupling = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Differential");
                            if (nOrdinal != -1)
                            {
                                cResult.Differential = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Range");
                            if (nOrdinal != -1)
                            {
                                // Range and PreGain are converted to float. For example, a stored
                                // integer 10 becomes 10f, and a null becomes 0.
                                cResult.Range = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("PreGain");
                            if (nOrdinal != -1)
                            {
                                cResult.PreGain = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("InputWeighting");
                            if (nOrdinal != -1)
                            {
                                cResult.InputWeighting = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Offset");
                            if (nOrdinal != -1)
                            {
                                // This Offset applies to the input channel and is read from this
                                // row only.
                                cResult.Offset = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("AcqScaleFactor");
                            if (nOrdinal != -1)
                            {
                                cResult.AcqScaleFactor = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Tacho");
                            if (nOrdinal != -1)
                            {
                                // Tacho is an unboxed integer, while TachoPulses, Hysteresis and
                                // TachoLevel after it are converted to float.
                                cResult.Tacho = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("TachoPulses");
                            if (nOrdinal != -1)
                            {
                                cResult.TachoPulses = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Hysteresis");
                            if (nOrdinal != -1)
                            {
                                cResult.Hysteresis = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("TachoLevel");
                            if (nOrdinal != -1)
                            {
                                cResult.TachoLevel = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            // TachoTriggerMode is read with Convert.ToInt32 instead of an unboxing
                            // cast, unlike the other integer columns in this method.
                            nOrdinal = cQueryResult.Contains("TachoTriggerMode");
                            if (nOrdinal != -1)
                            {
                                // A null value here becomes 0, and a boxed Int64 such as 1 becomes
                                // 1. An (int) cast would throw in both cases.
                                cResult.TachoTriggerMode = Convert.ToInt32(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("TachoUnit");
                            if (nOrdinal != -1)
                            {
                                // TachoUnit is a string cast, so a null column gives a null
                                // TachoUnit.
                                cResult.TachoUnit = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("BridgeExcitation");
                            if (nOrdinal != -1)
                            {
                                cResult.BridgeExcitation = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("TachoMaster");
                            if (nOrdinal != -1)
                            {
                                // TachoMaster is the last column, read through GetAsBool, and is
                                // set only if every earlier column succeeded.
                                cResult.TachoMaster = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged with this method's code and dropped, and the
                            // partly filled channel object is returned.
                            Logger.Error(ex, 18092, "GetSqLiteInputChannel");
                        }
                    }
                }
            }

            // Returns null only when the database or session checks failed.
            return cResult;
        }
        
        /// <summary>
        /// Retrieves tacho channel configuration from an SQLite query result
        /// </summary>
        /// <param name="cQueryResult">Tacho channel configuration query result</param>
        /// <returns>Tacho channel configuration as managed object</returns>
        public CManagedSqLiteTachoChannel GetSqLiteTachoChannel(CNetSqLiteQueryResult cQueryResult)
        {
            // Same pattern. It returns null without a database or usable session, otherwise a new
            // CManagedSqLiteTachoChannel.
            CManagedSqLiteTachoChannel cResult = null;

            // A regular operation on the default database
            SQLiteConnection Session = _Database != null ? _Database.Session : null;

            // Can we work on the referenced database?
            if (_Database != null)
            {
                // As elsewhere, the references session takes over completely once
                // ReferencesDatabaseUsed is set.
                if (_Database.ReferencesDatabaseUsed)
                {
                    Session = _Database.References.Session;
                }

                // Only a non-null session lets the method build and fill the object.
                if (Session != null)
                {
                    // Get the object
                    cResult = new CManagedSqLiteTachoChannel();
                    if (cResult != null)
                    {
                        // The columns are read in order. A failure stops the remaining ones, and
                        // the members already set keep their values.
                        try
                        {
                            // Retrieve data
                            var nOrdinal = -1;
                            nOrdinal = cQueryResult.Contains("VersionNumber");
                            if (nOrdinal != -1)
                            {
                                cResult.VersionNumber = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Id");
                            if (nOrdinal != -1)
                            {
                                cResult.Id = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("SetupId");
                            if (nOrdinal != -1)
                            {
                                cResult.SetupId = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Name");
                            if (nOrdinal != -1)
                            {
                                cResult.Name = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Usage");
                            if (nOrdinal != -1)
                            {
                                cResult.Usage = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Mode");
                            if (nOrdinal != -1)
                            {
                                // Mode and TriggerMode are separate columns, both unboxed as
                                // Int32.
                                cResult.Mode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("TriggerMode");
                            if (nOrdinal != -1)
                            {
                                cResult.TriggerMode = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Channel");
                            if (nOrdinal != -1)
                            {
                                // Channel is unboxed, so it must be a boxed Int32; Pulses after it
                                // is converted to float instead.
                                cResult.Channel = (int)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Pulses");
                            if (nOrdinal != -1)
                            {
                                // For example, a stored integer 60 for Pulses becomes 60f, and a
                                // null becomes 0.
                                cResult.Pulses = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Hysteresis");
                            if (nOrdinal != -1)
                            {
                                cResult.Hysteresis = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Level");
                            if (nOrdinal != -1)
                            {
                                // Level and Hysteresis are plain float conversions with no range
                                // check.
                                cResult.Level = Convert.ToSingle(cQueryResult.FieldValues(nOrdinal));
                            }

                            nOrdinal = cQueryResult.Contains("Unit");
                            if (nOrdinal != -1)
                            {
                                // Unit is cast to string, so a null column gives a null Unit.
                                cResult.Unit = (string)cQueryResult.FieldValues(nOrdinal);
                            }

                            nOrdinal = cQueryResult.Contains("Master");
                            if (nOrdinal != -1)
                            {
                                // Master is the last column read, through GetAsBool. It is set
                                // only when every earlier column was read without error.
                                cResult.Master = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(nOrdinal));
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged with this method's code and swallowed, and
                            // the tacho channel object is returned as far as it was filled.
                            Logger.Error(ex, 18175, "GetSqLiteTachoChannel");
                        }
                    }
                }
            }

            // Returns null or the tacho channel object created above.
            return cResult;
        }
    }
}
