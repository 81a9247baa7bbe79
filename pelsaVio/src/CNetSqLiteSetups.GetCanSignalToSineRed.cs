/*
 * Turns one query-result row into a managed settings object for seven record kinds: CanSignal,
 * GPSSetting, SteppedSine, Srs, SourceChannel, Sound and SineRed, with one public method each.
 * Every method takes the same path. It uses the references database session when
 * _Database.ReferencesDatabaseUsed is set and the main session otherwise, and it returns null when
 * there is no _Database or no chosen session. Otherwise it creates a fresh object and copies each
 * column it finds by name, leaving defaults for absent columns. The methods read _Database but
 * write no shared state. An exception during copying is logged under a per-method code, and the
 * object is returned anyway, so a non-null result may be only partly filled.
 */
using System;
using System.Linq;

using System.Data.SQLite;

using ELSAVIO.Common.Logging;

namespace pelsaVio
{
    public partial class CNetSqLiteSetups
    {
        #region Inner types CManagedSqLiteCanSignal

        /// <summary>
        /// Managed version of 'CanSignal' structure ////
        /// </summary>
        public CManagedSqLiteCanSignal GetSqLiteCanSignal(CNetSqLiteQueryResult cQueryResult)
        {
            // Stays null unless both _Database and the chosen session exist. Null is the only way
            // a caller learns that no result could be built; a non-null value does not mean that
            // every column was copied.
            CNetSqLiteSetups.CManagedSqLiteCanSignal cSingleSettings = null;

            // Defaults to the main session. The conditional guards the member access, so a missing
            // _Database gives a null session instead of an exception before the check that
            // follows.
            SQLiteConnection sqlite_conn = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                // When the references database is in use, its session replaces the main one. The
                // gate below then tests the references session alone, so a working main session is
                // not enough to produce a result in that mode.
                if (_Database.ReferencesDatabaseUsed)
                {
                    sqlite_conn = _Database.References.Session;
                }
                // The session is only tested here and is not used to run a query. Every value
                // below comes from cQueryResult, so the session acts as a precondition for
                // building any object.
                if (sqlite_conn != null)
                {
                    // Created before any column is read. Every property that no block below sets
                    // keeps whatever value the constructor gives it, and the same applies when a
                    // read fails part-way.
                    cSingleSettings = new CManagedSqLiteCanSignal();
                    if (cSingleSettings != null)
                    {
                        // Every column lookup sits in one try, so the first failure stops all
                        // later reads. Properties assigned before the failing column keep their
                        // values, and those after it keep their defaults. Reordering these blocks
                        // changes which values a failed read preserves.
                        try
                        {
                            int lIndex = -1;

                            // Contains gives the column's position in the row, or -1 when the row
                            // has no column of that name. For example, if VersionNumber sits at
                            // position 0, FieldValues(0) is read; if the row lacks it,
                            // VersionNumber is left untouched and no error occurs.
                            lIndex = cQueryResult.Contains("VersionNumber");
                            if (lIndex != -1)
                            {
                                // If FieldValues hands back a boxed object, this (int) cast
                                // unboxes it. It succeeds only for a boxed int, so a boxed long or
                                // a DBNull throws InvalidCastException and ends the copy at this
                                // column.
                                cSingleSettings.VersionNumber = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Id");
                            if (lIndex != -1)
                            {
                                // A string cast lets a null value through as a null Id. A
                                // non-string value, such as a number stored in this column, throws
                                // InvalidCastException, which is caught below.
                                cSingleSettings.Id = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SetupId");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SetupId = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("BusNumber");
                            if (lIndex != -1)
                            {
                                // BusNumber uses the same unboxing cast as VersionNumber, so it
                                // carries the same requirement that the stored value arrive as a
                                // boxed int.
                                cSingleSettings.BusNumber = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("MessageName");
                            if (lIndex != -1)
                            {
                                cSingleSettings.MessageName = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("MessageID");
                            if (lIndex != -1)
                            {
                                // MessageID is the only field here read as long. A boxed int in
                                // this column throws, just as a boxed long would for the int-typed
                                // fields around it.
                                cSingleSettings.MessageID = (long)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("MessageFormat");
                            if (lIndex != -1)
                            {
                                // MessageFormat, Interpolation, StartBit, LengthBits, Endianess
                                // and ValueType all unbox as int. A value of another numeric type
                                // in any of them stops the remaining reads.
                                cSingleSettings.MessageFormat = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("ChannelName");
                            if (lIndex != -1)
                            {
                                cSingleSettings.ChannelName = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("DisplayName");
                            if (lIndex != -1)
                            {
                                cSingleSettings.DisplayName = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Interpolation");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Interpolation = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("UnitDBC");
                            if (lIndex != -1)
                            {
                                // UnitDBC and Unit are read as two separate columns into two
                                // separate properties. Neither falls back to the other when one of
                                // them is missing from the row.
                                cSingleSettings.UnitDBC = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Unit");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Unit = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("StartBit");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StartBit = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("LengthBits");
                            if (lIndex != -1)
                            {
                                cSingleSettings.LengthBits = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Endianess");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Endianess = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("ValueType");
                            if (lIndex != -1)
                            {
                                cSingleSettings.ValueType = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("UnitFactor");
                            if (lIndex != -1)
                            {
                                // Unlike the casts above, Convert.ToSingle accepts any convertible
                                // numeric type. A stored double 0.5 becomes 0.5f, an integer 100
                                // becomes 100f, and a null value gives 0. A DBNull throws
                                // InvalidCastException.
                                cSingleSettings.UnitFactor = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("UnitOffset");
                            if (lIndex != -1)
                            {
                                cSingleSettings.UnitOffset = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("UpdateRate");
                            if (lIndex != -1)
                            {
                                // UpdateRate is read through Convert.ToSingle like the unit factor
                                // and offset. An integer 10 stored here arrives as 10f rather than
                                // failing the way an int cast can.
                                cSingleSettings.UpdateRate = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("MultiplexerStartBit");
                            if (lIndex != -1)
                            {
                                // The five multiplexer columns are all unboxed as int. Because
                                // they come last, a failure among them leaves every signal field
                                // read before them intact.
                                cSingleSettings.MultiplexerStartBit = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("MultiplexerLengthBits");
                            if (lIndex != -1)
                            {
                                cSingleSettings.MultiplexerLengthBits = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("MultiplexerEndianess");
                            if (lIndex != -1)
                            {
                                cSingleSettings.MultiplexerEndianess = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("MultiplexerValueType");
                            if (lIndex != -1)
                            {
                                cSingleSettings.MultiplexerValueType = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("MultiplexerValue");
                            if (lIndex != -1)
                            {
                                cSingleSettings.MultiplexerValue = (int)cQueryResult.FieldValues(lIndex);
                            }
                        }
                        catch (Exception ex)
                        {

                            // The exception is logged with code 16646 and the method name, then
                            // swallowed. Control falls through to the return, so the caller gets
                            // the partly filled object rather than null or an exception.
                            Logger.Error(ex,16646,"GetSqLiteCanSignal");

                        }
                    }
                }
            }

            // Null only when _Database or the chosen session was missing. In every other case this
            // is a new object, whether or not all of its columns were copied.
            return cSingleSettings;
        }
        #endregion Inner types CNetSqLiteCanSignal

        #region Inner types CManagedSqLiteGPSSetting

        /// <summary>
        /// Managed version of 'GPSSetting' structure ////
        /// </summary>
        public CManagedSqLiteGPSSetting GetSqLiteGPSSetting(CNetSqLiteQueryResult cQueryResult)
        {
            // Gated the same way as the CanSignal reader: the result stays null unless a database
            // and a session from the database chosen below are present.
            CNetSqLiteSetups.CManagedSqLiteGPSSetting cSingleSettings = null;

            SQLiteConnection sqlite_conn = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    // In references mode this session alone decides whether a GPS object is built,
                    // whatever the main session holds.
                    sqlite_conn = _Database.References.Session;
                }
                if (sqlite_conn != null)
                {
                    // Each Store flag keeps its constructor default when the row has no column of
                    // that name, or when an earlier column in this sequence fails.
                    cSingleSettings = new CManagedSqLiteGPSSetting();
                    if (cSingleSettings != null)
                    {
                        try
                        {
                            int lIndex = -1;

                            // VersionNumber, Id and SetupId are read first in every method in this
                            // file. That keeps them set even when a later, type-specific column
                            // fails.
                            lIndex = cQueryResult.Contains("VersionNumber");
                            if (lIndex != -1)
                            {
                                cSingleSettings.VersionNumber = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Id");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Id = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SetupId");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SetupId = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("StoreAllMessages");
                            if (lIndex != -1)
                            {
                                // Every GPS column after the keys is a flag passed through
                                // CNetSqLiteDatabase.GetAsBool instead of being cast. How a stored
                                // value maps to true or false is left to that helper.
                                cSingleSettings.StoreAllMessages = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StoreInMetadata");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StoreInMetadata = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StoreTrack");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StoreTrack = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StoreLatitudeOverTime");
                            if (lIndex != -1)
                            {
                                // The four over-time position flags and the two that follow are
                                // independent columns. Each one is set only when present, so a row
                                // can carry any subset of them.
                                cSingleSettings.StoreLatitudeOverTime = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StoreLongitudeOverTime");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StoreLongitudeOverTime = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StoreVelocityOverTime");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StoreVelocityOverTime = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StoreAltitudeOverTime");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StoreAltitudeOverTime = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StoreHeadingOverTime");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StoreHeadingOverTime = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }
                        }
                        catch (Exception ex)
                        {

                            // Logged under code 16721 and not rethrown. As in the other readers,
                            // the caller still receives the object with the flags read before the
                            // failure.
                            Logger.Error(ex,16721,"GetSqLiteGPSSetting");

                        }
                    }
                }
            }

            // Null only for a missing database or session; otherwise the GPS object, possibly with
            // some flags still at their defaults.
            return cSingleSettings;
        }
        #endregion Inner types CNetSqLiteGPSSetting

        #region Inner types CManagedSqLiteSteppedSine

        /// <summary>
        /// Managed version of 'SteppedSine' structure ////
        /// </summary>
        public CManagedSqLiteSteppedSine GetSqLiteSteppedSine(CNetSqLiteQueryResult cQueryResult)
        {
            // Follows the same null-unless-session contract as the readers above it in this file.
            CNetSqLiteSetups.CManagedSqLiteSteppedSine cSingleSettings = null;

            SQLiteConnection sqlite_conn = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    sqlite_conn = _Database.References.Session;
                }
                if (sqlite_conn != null)
                {
                    // Any stepped-sine setting the row does not supply keeps the value the
                    // constructor gives it.
                    cSingleSettings = new CManagedSqLiteSteppedSine();
                    if (cSingleSettings != null)
                    {
                        try
                        {
                            int lIndex = -1;

                            lIndex = cQueryResult.Contains("VersionNumber");
                            if (lIndex != -1)
                            {
                                cSingleSettings.VersionNumber = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Id");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Id = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SetupId");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SetupId = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Name");
                            if (lIndex != -1)
                            {
                                // Name is read with a string cast like Id, so a null value gives a
                                // null Name and a non-string value throws.
                                cSingleSettings.Name = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("FreqStart");
                            if (lIndex != -1)
                            {
                                // FreqStart, FreqEnd and FreqIncr go through Convert.ToSingle. An
                                // integer 20 in FreqStart and a real 2000.0 in FreqEnd arrive as
                                // 20f and 2000f with no cast failure.
                                cSingleSettings.FreqStart = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("FreqEnd");
                            if (lIndex != -1)
                            {
                                cSingleSettings.FreqEnd = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("FreqIncr");
                            if (lIndex != -1)
                            {
                                cSingleSettings.FreqIncr = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Delay");
                            if (lIndex != -1)
                            {
                                // Delay and Averaging are also converted to float, so integer and
                                // real storage are both accepted for them.
                                cSingleSettings.Delay = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Averaging");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Averaging = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Type");
                            if (lIndex != -1)
                            {
                                // Type is the only numeric column in this method that uses an
                                // unboxing cast. It needs a boxed int where the float columns
                                // around it accept any numeric type.
                                cSingleSettings.Type = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Activated");
                            if (lIndex != -1)
                            {
                                // Activated and NmtActivated are converted by
                                // CNetSqLiteDatabase.GetAsBool, like the GPS flags.
                                cSingleSettings.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("NmtActivated");
                            if (lIndex != -1)
                            {
                                cSingleSettings.NmtActivated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("NmtBandwith");
                            if (lIndex != -1)
                            {
                                // NmtBandwith is read last, so a failure in any earlier column
                                // leaves it at its default.
                                cSingleSettings.NmtBandwith = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }
                        }
                        catch (Exception ex)
                        {

                            // Logged under code 16809 and swallowed, so the stepped-sine object is
                            // returned with whatever was copied.
                            Logger.Error(ex,16809,"GetSqLiteSteppedSine");

                        }
                    }
                }
            }

            return cSingleSettings;
        }
        #endregion Inner types CNetSqLiteSteppedSine

        #region Inner types CManagedSqLiteSrs

        /// <summary>
        /// Managed version of 'Srs' structure ////
        /// </summary>
        public CManagedSqLiteSrs GetSqLiteSrs(CNetSqLiteQueryResult cQueryResult)
        {
            // Stays null unless the database and the chosen session exist, as in the readers
            // above.
            CNetSqLiteSetups.CManagedSqLiteSrs cSingleSettings = null;

            SQLiteConnection sqlite_conn = _Database != null ? _Database.Session : null;
            // Holds the raw Limits value so its runtime type can be checked before it is treated
            // as a byte array.
            object hRes = null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    sqlite_conn = _Database.References.Session;
                }
                if (sqlite_conn != null)
                {
                    // Limits is not assigned anywhere in this method. It is filled through
                    // Deserialize on whatever the Limits property of this new object returns.
                    cSingleSettings = new CManagedSqLiteSrs();
                    if (cSingleSettings != null)
                    {
                        try
                        {
                            int lIndex = -1;

                            lIndex = cQueryResult.Contains("VersionNumber");
                            if (lIndex != -1)
                            {
                                cSingleSettings.VersionNumber = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Id");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Id = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SetupId");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SetupId = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Name");
                            if (lIndex != -1)
                            {
                                // Name uses a string cast, so a null value stays null.
                                cSingleSettings.Name = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("FreqMin");
                            if (lIndex != -1)
                            {
                                // FreqMin, FreqMax, OctaveSpacing and SDOFDamping are converted to
                                // float. For example, an integer 1 in OctaveSpacing becomes 1f,
                                // and a real 0.05 in SDOFDamping becomes the nearest float.
                                cSingleSettings.FreqMin = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("FreqMax");
                            if (lIndex != -1)
                            {
                                cSingleSettings.FreqMax = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("OctaveSpacing");
                            if (lIndex != -1)
                            {
                                cSingleSettings.OctaveSpacing = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("SDOFDamping");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SDOFDamping = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("DCOffset");
                            if (lIndex != -1)
                            {
                                // DCOffset and Drift are flags converted by GetAsBool rather than
                                // numbers, even though their names sound like quantities.
                                cSingleSettings.DCOffset = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Drift");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Drift = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Activated");
                            if (lIndex != -1)
                            {
                                // Activated is read before Limits. A failure while deserializing
                                // Limits therefore cannot undo this flag or any field above it.
                                cSingleSettings.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            // Limits is the only column not copied by value. Its bytes are handed
                            // to a Deserialize call, so an unreadable blob fails inside that call,
                            // not in a cast.
                            lIndex = cQueryResult.Contains("Limits");
                            if (lIndex != -1)
                            {
                                hRes = cQueryResult.FieldValues(lIndex);
                                // A null value skips the block and leaves Limits as constructed.
                                if (hRes != null)
                                {
                                    // Only an exact byte[] is deserialized. A value of any other
                                    // type, such as a string, is passed over without an error, and
                                    // Limits keeps its state.
                                    if (hRes.GetType() == typeof(System.Byte[]))
                                    {
                                        byte[] Limits_byte = (byte[])hRes;
                                        if (Limits_byte != null)
                                        {
                                            // An exception thrown by Deserialize is caught below
                                            // like any column failure. Because Limits is read
                                            // last, every other Srs field is already set by then.
                                            cSingleSettings.Limits.Deserialize(Limits_byte);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                            // Logged under code 16904. The caller gets the Srs object even when
                            // Limits could not be deserialized.
                            Logger.Error(ex,16904,"GetSqLiteSrs");

                        }
                    }
                }
            }

            return cSingleSettings;
        }
        #endregion Inner types CNetSqLiteSrs

        #region Inner types CManagedSqLiteSourceChannel

        /// <summary>
        /// Managed version of 'SourceChannel' structure ////
        /// </summary>
        public CManagedSqLiteSourceChannel GetSqLiteSourceChannel(CNetSqLiteQueryResult cQueryResult)
        {
            // Null unless the database and the chosen session exist; otherwise a fresh
            // source-channel object.
            CNetSqLiteSetups.CManagedSqLiteSourceChannel cSingleSettings = null;

            SQLiteConnection sqlite_conn = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    sqlite_conn = _Database.References.Session;
                }
                if (sqlite_conn != null)
                {
                    cSingleSettings = new CManagedSqLiteSourceChannel();
                    if (cSingleSettings != null)
                    {
                        try
                        {
                            int lIndex = -1;

                            lIndex = cQueryResult.Contains("VersionNumber");
                            if (lIndex != -1)
                            {
                                cSingleSettings.VersionNumber = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Id");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Id = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SetupId");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SetupId = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Name");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Name = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Level");
                            if (lIndex != -1)
                            {
                                // Level, BurstPercent and RampTime are converted to float, so a
                                // stored integer 50 in BurstPercent becomes 50f.
                                cSingleSettings.Level = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("BurstPercent");
                            if (lIndex != -1)
                            {
                                cSingleSettings.BurstPercent = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("RampTime");
                            if (lIndex != -1)
                            {
                                cSingleSettings.RampTime = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("SineFrequency");
                            if (lIndex != -1)
                            {
                                // The sine, start and end frequency and phase columns are all
                                // floats read through Convert.ToSingle. They are independent
                                // columns, with no check that start and end are ordered.
                                cSingleSettings.SineFrequency = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("SinePhase");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SinePhase = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("EndFrequency");
                            if (lIndex != -1)
                            {
                                cSingleSettings.EndFrequency = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StartFrequency");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StartFrequency = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StartPhase");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StartPhase = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Filename");
                            if (lIndex != -1)
                            {
                                // Filename is copied as a plain string. A null value stays null,
                                // and no path handling happens here.
                                cSingleSettings.Filename = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SweepTime");
                            if (lIndex != -1)
                            {
                                // SweepTime is unboxed as int, while Bandwidth and SweepRate use
                                // Convert.ToSingle. A real value such as 12.5 stored in SweepTime
                                // throws where the same value would be accepted in SweepRate.
                                cSingleSettings.SweepTime = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Bandwidth");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Bandwidth = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("SweepRate");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SweepRate = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("CtrlChannel");
                            if (lIndex != -1)
                            {
                                // CtrlChannel is the only control column read as int. CtrlDamping,
                                // CtrlStart, CtrlMin, CtrlMax and CtrlFactor that follow are
                                // converted to float.
                                cSingleSettings.CtrlChannel = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("CtrlDamping");
                            if (lIndex != -1)
                            {
                                cSingleSettings.CtrlDamping = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("CtrlStart");
                            if (lIndex != -1)
                            {
                                cSingleSettings.CtrlStart = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("CtrlMin");
                            if (lIndex != -1)
                            {
                                // CtrlMin and CtrlMax are stored as read, with no check that the
                                // minimum is below the maximum.
                                cSingleSettings.CtrlMin = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("CtrlMax");
                            if (lIndex != -1)
                            {
                                cSingleSettings.CtrlMax = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("CtrlFactor");
                            if (lIndex != -1)
                            {
                                cSingleSettings.CtrlFactor = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("SweepType");
                            if (lIndex != -1)
                            {
                                // SweepType, Usage and Mode are unboxed as int and read last. A
                                // failure among them leaves only the columns after the failing one
                                // at their defaults.
                                cSingleSettings.SweepType = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Usage");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Usage = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Mode");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Mode = (int)cQueryResult.FieldValues(lIndex);
                            }
                        }
                        catch (Exception ex)
                        {

                            // Logged under code 17036 and swallowed, so the source-channel object
                            // is returned with whatever was copied before the failure.
                            Logger.Error(ex,17036,"GetSqLiteSourceChannel");

                        }
                    }
                }
            }

            return cSingleSettings;
        }
        #endregion Inner types CNetSqLiteSourceChannel

        #region Inner types CManagedSqLiteSound

        /// <summary>
        /// Managed version of 'Sound' structure ////
        /// </summary>
        public CManagedSqLiteSound GetSqLiteSound(CNetSqLiteQueryResult cQueryResult)
        {
            // Same contract as the other readers: null without a database or session, an object
            // otherwise.
            CNetSqLiteSetups.CManagedSqLiteSound cSingleSettings = null;

            SQLiteConnection sqlite_conn = _Database != null ? _Database.Session : null;
            // Holds the raw BackgroundNoiseCorrection value so its type can be tested before
            // deserializing.
            object hRes = null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    sqlite_conn = _Database.References.Session;
                }
                if (sqlite_conn != null)
                {
                    cSingleSettings = new CManagedSqLiteSound();
                    if (cSingleSettings != null)
                    {
                        try
                        {
                            int lIndex = -1;

                            lIndex = cQueryResult.Contains("VersionNumber");
                            if (lIndex != -1)
                            {
                                cSingleSettings.VersionNumber = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Id");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Id = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SetupId");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SetupId = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Name");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Name = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SoundIntensity");
                            if (lIndex != -1)
                            {
                                // SoundIntensity, SoundPower and SoundTransmissionLoss are unboxed
                                // as int, so each needs a boxed int and any other numeric type
                                // stops the copy.
                                cSingleSettings.SoundIntensity = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SoundPower");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SoundPower = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SoundTransmissionLoss");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SoundTransmissionLoss = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Density");
                            if (lIndex != -1)
                            {
                                // Density, Distance, SegmentHeight and SegmentWidth are converted
                                // to float. An integer 2 in Distance arrives as 2f.
                                cSingleSettings.Density = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Distance");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Distance = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("SegmentHeight");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SegmentHeight = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("SegmentWidth");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SegmentWidth = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Activated");
                            if (lIndex != -1)
                            {
                                // Activated is converted by GetAsBool, like the flags in the other
                                // readers.
                                cSingleSettings.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Standard");
                            if (lIndex != -1)
                            {
                                // Standard, Surface and ReflectingPlanes are unboxed as int,
                                // unlike the float dimensions around them.
                                cSingleSettings.Standard = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Surface");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Surface = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("ReflectingPlanes");
                            if (lIndex != -1)
                            {
                                cSingleSettings.ReflectingPlanes = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Radius");
                            if (lIndex != -1)
                            {
                                // Radius, Length, Width and Height are read as separate float
                                // columns. Each is copied only when present, so a row can carry
                                // any mix of them.
                                cSingleSettings.Radius = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Length");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Length = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Width");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Width = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Height");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Height = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Mikes");
                            if (lIndex != -1)
                            {
                                // Mikes, MikePos and Roving are unboxed as int. A real-valued
                                // entry in any of them throws and leaves BackgroundNoiseCorrection
                                // unread.
                                cSingleSettings.Mikes = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("MikePos");
                            if (lIndex != -1)
                            {
                                cSingleSettings.MikePos = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Roving");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Roving = (int)cQueryResult.FieldValues(lIndex);
                            }

                            // Handled like Srs Limits: the stored bytes are handed to Deserialize
                            // instead of being assigned.
                            lIndex = cQueryResult.Contains("BackgroundNoiseCorrection");
                            if (lIndex != -1)
                            {
                                hRes = cQueryResult.FieldValues(lIndex);
                                if (hRes != null)
                                {
                                    // Only an exact byte[] reaches Deserialize. Null or any other
                                    // type leaves BackgroundNoiseCorrection as constructed,
                                    // without an error.
                                    if (hRes.GetType() == typeof(System.Byte[]))
                                    {
                                        byte[] BackgroundNoiseCorrection_byte = (byte[])hRes;
                                        if (BackgroundNoiseCorrection_byte != null)
                                        {
                                            // Read last, so an exception from Deserialize is
                                            // caught after every other Sound field is already set.
                                            cSingleSettings.BackgroundNoiseCorrection.Deserialize(BackgroundNoiseCorrection_byte);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {

                            // Logged under code 17170. The Sound object is still returned when the
                            // noise-correction bytes could not be read.
                            Logger.Error(ex,17170,"GetSqLiteSound");

                        }
                    }
                }
            }

            return cSingleSettings;
        }
        #endregion Inner types CNetSqLiteSound

        #region Inner types CManagedSqLiteSineRed

        /// <summary>
        /// Managed version of 'SineRed' structure ////
        /// </summary>
        public CManagedSqLiteSineRed GetSqLiteSinRed(CNetSqLiteQueryResult cQueryResult)
        {
            // Null unless the database and the chosen session exist, as in every reader in this
            // file.
            CNetSqLiteSetups.CManagedSqLiteSineRed cSingleSettings = null;

            SQLiteConnection sqlite_conn = _Database != null ? _Database.Session : null;
            if (_Database != null)
            {
                if (_Database.ReferencesDatabaseUsed)
                {
                    sqlite_conn = _Database.References.Session;
                }
                if (sqlite_conn != null)
                {
                    // Any SineRed setting missing from the row keeps the value the constructor
                    // gives it.
                    cSingleSettings = new CManagedSqLiteSineRed();
                    if (cSingleSettings != null)
                    {
                        try
                        {
                            int lIndex = -1;

                            lIndex = cQueryResult.Contains("VersionNumber");
                            if (lIndex != -1)
                            {
                                cSingleSettings.VersionNumber = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Id");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Id = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("SetupId");
                            if (lIndex != -1)
                            {
                                cSingleSettings.SetupId = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("Name");
                            if (lIndex != -1)
                            {
                                cSingleSettings.Name = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("COLAChannel");
                            if (lIndex != -1)
                            {
                                // COLAChannel is unboxed as int, so it needs a boxed int; the
                                // columns that follow are floats.
                                cSingleSettings.COLAChannel = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("NbPulseByRevolution");
                            if (lIndex != -1)
                            {
                                // NbPulseByRevolution is converted to float, so an integer 60
                                // arrives as 60f and a real 0.5 as 0.5f.
                                cSingleSettings.NbPulseByRevolution = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StartFreq");
                            if (lIndex != -1)
                            {
                                // StartFreq, EndFreq, StartTime and EndTime are separate float
                                // columns, with no ordering check between start and end values.
                                cSingleSettings.StartFreq = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("EndFreq");
                            if (lIndex != -1)
                            {
                                cSingleSettings.EndFreq = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StartTime");
                            if (lIndex != -1)
                            {
                                cSingleSettings.StartTime = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("EndTime");
                            if (lIndex != -1)
                            {
                                cSingleSettings.EndTime = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("StartMode");
                            if (lIndex != -1)
                            {
                                // StartMode, EndMode and IntervalMode are unboxed as int, so a
                                // value stored as another numeric type ends the copy at the first
                                // of them that fails.
                                cSingleSettings.StartMode = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("EndMode");
                            if (lIndex != -1)
                            {
                                cSingleSettings.EndMode = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("IntervalMode");
                            if (lIndex != -1)
                            {
                                cSingleSettings.IntervalMode = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("FreqStep");
                            if (lIndex != -1)
                            {
                                // FreqStep and TimeInterval are converted to float and read after
                                // the three mode columns, so a mode failure leaves both at their
                                // defaults.
                                cSingleSettings.FreqStep = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("TimeInterval");
                            if (lIndex != -1)
                            {
                                cSingleSettings.TimeInterval = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("ConditionsMode");
                            if (lIndex != -1)
                            {
                                // ConditionsMode is unboxed as int, between the float columns
                                // around it.
                                cSingleSettings.ConditionsMode = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("OrderResolution");
                            if (lIndex != -1)
                            {
                                // OrderResolution, TriggerLevel and FreqPoints all go through
                                // Convert.ToSingle, so an integer count such as 100 in FreqPoints
                                // arrives as 100f.
                                cSingleSettings.OrderResolution = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("TriggerLevel");
                            if (lIndex != -1)
                            {
                                cSingleSettings.TriggerLevel = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("FreqPoints");
                            if (lIndex != -1)
                            {
                                cSingleSettings.FreqPoints = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Activated");
                            if (lIndex != -1)
                            {
                                // Activated is converted by GetAsBool, as in the other readers.
                                cSingleSettings.Activated = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Harmonics");
                            if (lIndex != -1)
                            {
                                // Harmonics is copied as a single string. It is not split or
                                // parsed here, and a null value stays null.
                                cSingleSettings.Harmonics = (string)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("FreqMode");
                            if (lIndex != -1)
                            {
                                // FreqMode and WindowType are unboxed as int. WindowBandWidthLimit
                                // and Hysteresis that follow are converted to float.
                                cSingleSettings.FreqMode = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("WindowType");
                            if (lIndex != -1)
                            {
                                cSingleSettings.WindowType = (int)cQueryResult.FieldValues(lIndex);
                            }

                            lIndex = cQueryResult.Contains("WindowBandWidthLimit");
                            if (lIndex != -1)
                            {
                                cSingleSettings.WindowBandWidthLimit = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }

                            lIndex = cQueryResult.Contains("Hysteresis");
                            if (lIndex != -1)
                            {
                                // Hysteresis is read last, so any failure above leaves it at its
                                // default.
                                cSingleSettings.Hysteresis = Convert.ToSingle(cQueryResult.FieldValues(lIndex));
                            }
                        }
                        catch (Exception ex)
                        {

                            // Logged under code 17304 and swallowed. The SineRed object is
                            // returned with the fields copied before the failure.
                            Logger.Error(ex,17304,"GetSqLiteSinRed");

                        }
                    }
                }
            }

            // Null only when the database or the chosen session was missing; otherwise the SineRed
            // object, complete or partial.
            return cSingleSettings;
        }
        #endregion Inner types CNetSqLiteSineRed
    }
}
