/*
 * Writes one row per call into a SQLite table named by the caller, with each public method
 * handling one record type such as CManagedSqLiteCanSignal or CManagedSqLiteRpm. Every method
 * takes the same path. It checks that a table name and a database session exist, then creates a
 * command bound to that session. It collects column names and values into two index-aligned lists
 * and hands them, with the command's parameter collection, to
 * CNetSqLiteWrapper.BuildInsertRequest. It then runs the returned text once with ExecuteNonQuery.
 * The only shared state is the _Database session, which must be set before any call; the first
 * three methods log execution exceptions, and the rest let them reach the caller.
 */
using System;
using System.Text;
using System.Collections.Generic;
using ELSAVIO.Common.Logging;
using System.Data.SQLite;


namespace pelsaVio
{
    public partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Inserts a CManagedSqLiteCanSignal as 24 columns into strTable and returns true once
        /// ExecuteNonQuery completes. It returns false if strTable is null or empty, if _Database
        /// or its Session is null, if the builder returns null, or if execution throws. When
        /// execution throws, the exception is logged here and not rethrown. The record's properties
        /// are only read; nothing is assigned back through the ref parameter.
        /// </summary>
        public bool AddSqLiteCanSignal(ref CManagedSqLiteCanSignal CanSignal, string strTable)
        {
            // This stays false on every path except the one where the statement has executed, so
            // false covers both skipped and failed inserts alike.
            bool bResult = false;
            // Declared outside the guarded block so the clean-up at the end can see and dispose a
            // command that was created but not consumed.
            SQLiteCommand objCmd = null;
            // Column names and values live in two parallel lists: the name at position i in
            // strCols belongs to the value at position i in objVals, so every Add to one list is
            // paired with the matching Add to the other.
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ( !string.IsNullOrEmpty(strTable) && (_Database!=null) && (_Database.Session!=null) )
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if( objCmd!=null )
                {
                    // VersionNumber, Id and SetupId open the column list in every insert method of
                    // this class; the columns after them are specific to the record type.
                    strCols.Add("VersionNumber");
                    objVals.Add(CanSignal.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(CanSignal.Id);
                    strCols.Add("SetupId");
                    objVals.Add(CanSignal.SetupId);
                    strCols.Add("BusNumber");
                    objVals.Add(CanSignal.BusNumber);
                    strCols.Add("MessageName");
                    objVals.Add(CanSignal.MessageName);
                    strCols.Add("MessageID");
                    objVals.Add(CanSignal.MessageID);
                    strCols.Add("MessageFormat");
                    objVals.Add(CanSignal.MessageFormat);
                    strCols.Add("ChannelName");
                    objVals.Add(CanSignal.ChannelName);
                    strCols.Add("DisplayName");
                    objVals.Add(CanSignal.DisplayName);
                    strCols.Add("Interpolation");
                    objVals.Add(CanSignal.Interpolation);
                    strCols.Add("UnitDBC");
                    objVals.Add(CanSignal.UnitDBC);
                    strCols.Add("Unit");
                    objVals.Add(CanSignal.Unit);
                    strCols.Add("StartBit");
                    // StartBit and LengthBits, like the Multiplexer values further down, are added
                    // as read from the record, with no range check or conversion before they reach
                    // the builder.
                    objVals.Add(CanSignal.StartBit);
                    strCols.Add("LengthBits");
                    objVals.Add(CanSignal.LengthBits);
                    strCols.Add("Endianess");
                    objVals.Add(CanSignal.Endianess);
                    strCols.Add("ValueType");
                    objVals.Add(CanSignal.ValueType);
                    strCols.Add("UnitFactor");
                    objVals.Add(CanSignal.UnitFactor);
                    strCols.Add("UnitOffset");
                    objVals.Add(CanSignal.UnitOffset);
                    strCols.Add("UpdateRate");
                    objVals.Add(CanSignal.UpdateRate);
                    strCols.Add("MultiplexerStartBit");
                    objVals.Add(CanSignal.MultiplexerStartBit);
                    strCols.Add("MultiplexerLengthBits");
                    objVals.Add(CanSignal.MultiplexerLengthBits);
                    strCols.Add("MultiplexerEndianess");
                    objVals.Add(CanSignal.MultiplexerEndianess);
                    strCols.Add("MultiplexerValueType");
                    objVals.Add(CanSignal.MultiplexerValueType);
                    strCols.Add("MultiplexerValue");
                    objVals.Add(CanSignal.MultiplexerValue);

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // When the builder returns null, nothing is executed and the command falls
                    // through to the clean-up with bResult still false.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        try
                        {
                            // objCmd.Parameters was handed to the builder just above, which is why
                            // the command has to exist before the request is built; here only the
                            // text is attached.
                            objCmd.CommandText = strReq;
                            objCmd.ExecuteNonQuery();
                            // Disposing and nulling the command inside the try keeps the clean-up
                            // below from disposing it a second time on the success path.
                            objCmd.Dispose();
                            objCmd = null;
                            // This is reached only after ExecuteNonQuery returned normally; the
                            // count of affected rows it returns is not examined.
                            bResult = true;
                        }
                        catch (Exception Ex)
                        {
                            // The exception is logged with this method's name and swallowed, and
                            // objCmd is still set. As a result, the clean-up disposes the command
                            // and the method returns false.
                            Logger.Error(Ex, 11714, "AddSqLiteCanSignal");
                        }
                    }
                }
            }

            // clean-up
            if( objCmd!=null )
            {
                // A live command reaches this point when the builder returned null or when
                // execution threw inside the try.
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Stores a CManagedSqLiteGPSSetting as 11 columns: the three leading ones plus eight
        /// Store* values. It follows the same guard, build and execute sequence as
        /// AddSqLiteCanSignal. Exceptions from execution are caught, logged under this method's
        /// name, and turned into a false result.
        /// </summary>
        public bool AddSqLiteGPSSetting(ref CManagedSqLiteGPSSetting GPSSetting, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ( !string.IsNullOrEmpty(strTable) && (_Database!=null) && (_Database.Session!=null) )
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if( objCmd!=null )
                {
                    // build the "insert request" parameters
                    strCols.Add("VersionNumber");
                    // Each name is added immediately before its value, so the two lists grow
                    // together and reach eleven entries each before the builder is called.
                    objVals.Add(GPSSetting.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(GPSSetting.Id);
                    strCols.Add("SetupId");
                    objVals.Add(GPSSetting.SetupId);
                    strCols.Add("StoreInMetadata");
                    // The Store* values go into objVals unchanged; how each one is written into
                    // its column is left to the builder and the SQLite provider.
                    objVals.Add(GPSSetting.StoreInMetadata);
                    strCols.Add("StoreTrack");
                    objVals.Add(GPSSetting.StoreTrack);
                    strCols.Add("StoreLatitudeOverTime");
                    objVals.Add(GPSSetting.StoreLatitudeOverTime);
                    strCols.Add("StoreLongitudeOverTime");
                    objVals.Add(GPSSetting.StoreLongitudeOverTime);
                    strCols.Add("StoreVelocityOverTime");
                    objVals.Add(GPSSetting.StoreVelocityOverTime);
                    strCols.Add("StoreAltitudeOverTime");
                    objVals.Add(GPSSetting.StoreAltitudeOverTime);
                    strCols.Add("StoreHeadingOverTime");
                    objVals.Add(GPSSetting.StoreHeadingOverTime);
                    strCols.Add("StoreAllMessages");
                    objVals.Add(GPSSetting.StoreAllMessages);

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // A null request leaves bResult false and leaves the command for the clean-up
                    // to release.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        try
                        {
                            // The text is attached only after the parameter collection was filled
                            // through the builder, so the request and its parameters belong to
                            // this one command.
                            objCmd.CommandText = strReq;
                            objCmd.ExecuteNonQuery();
                            objCmd.Dispose();
                            objCmd = null;
                            bResult = true;
                        }
                        catch (Exception Ex)
                        {
                            // The failure is recorded and not rethrown, so callers learn of it
                            // only through the false return value.
                            Logger.Error(Ex, 11797, "AddSqLiteGPSSetting");
                        }
                    }
                }
            }

            // clean-up
            if( objCmd!=null )
            {
                // This runs for the null-request and caught-exception paths; on success objCmd was
                // already nulled.
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Inserts a CManagedSqLiteStrainChannel as 20 columns through the same sequence as the two
        /// methods above. Execution is wrapped in a try that logs exceptions and suppresses them.
        /// </summary>
        public bool AddSqLiteStrainChannel(ref CManagedSqLiteStrainChannel StrainChannel, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    // The lists start empty on each call, so a failed earlier call leaves nothing
                    // behind for this one to pick up.
                    strCols.Add("VersionNumber");
                    objVals.Add(StrainChannel.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(StrainChannel.Id);
                    strCols.Add("SetupId");
                    objVals.Add(StrainChannel.SetupId);
                    strCols.Add("MinRange");
                    objVals.Add(StrainChannel.MinRange);
                    strCols.Add("MaxRange");
                    objVals.Add(StrainChannel.MaxRange);
                    strCols.Add("Config");
                    objVals.Add(StrainChannel.Config);
                    strCols.Add("VexSource");
                    objVals.Add(StrainChannel.VexSource);
                    strCols.Add("VexValue");
                    objVals.Add(StrainChannel.VexValue);
                    strCols.Add("GageFactor");
                    objVals.Add(StrainChannel.GageFactor);
                    strCols.Add("InitBridgeVoltage");
                    objVals.Add(StrainChannel.InitBridgeVoltage);
                    strCols.Add("GageResistance");
                    objVals.Add(StrainChannel.GageResistance);
                    strCols.Add("PoissonRatio");
                    objVals.Add(StrainChannel.PoissonRatio);
                    strCols.Add("LeadWireResistance");
                    objVals.Add(StrainChannel.LeadWireResistance);
                    strCols.Add("Gain");
                    objVals.Add(StrainChannel.Gain);
                    strCols.Add("LowPassFilter");
                    objVals.Add(StrainChannel.LowPassFilter);
                    strCols.Add("Offset");
                    objVals.Add(StrainChannel.Offset);
                    strCols.Add("CalibrationType");
                    objVals.Add(StrainChannel.CalibrationType);
                    strCols.Add("Comment");
                    // Comment is added as whatever the property holds; a null string is accepted
                    // by List<object> and passed on to the builder like any other value.
                    objVals.Add(StrainChannel.Comment);
                    strCols.Add("CalibrationDate");
                    // CalibrationDate is added as the object the property returns; how it is
                    // represented in the column is decided by the builder and the provider, not
                    // here.
                    objVals.Add(StrainChannel.CalibrationDate);
                    strCols.Add("SenseLines");
                    objVals.Add(StrainChannel.SenseLines);

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // If no request comes back, execution is skipped and the method returns false
                    // after the clean-up.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        try
                        {
                            objCmd.CommandText = strReq;
                            objCmd.ExecuteNonQuery();
                            // Disposed here on success so the clean-up block only handles the
                            // leftover cases.
                            objCmd.Dispose();
                            objCmd = null;
                            bResult = true;
                        }
                        catch (Exception Ex)
                        {
                            // This is logged and swallowed like the two methods above, so the
                            // false return is the caller's only signal that the insert failed.
                            Logger.Error(Ex, 11907, "AddSqLiteStrainChannel");
                        }
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Writes 13 columns of a CManagedSqLiteSteppedSine. Unlike the three methods above,
        /// execution is not inside a try. An exception from ExecuteNonQuery therefore leaves this
        /// method immediately and reaches the caller, instead of producing false.
        /// </summary>
        public bool AddSqLiteSteppedSine(ref CManagedSqLiteSteppedSine SteppedSine, string strTable)
        {
            // Here false means only that the guard failed or the builder returned null, because
            // execution errors surface as exceptions.
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    // The three leading columns come first, followed by the frequency, timing and
                    // flag settings of the record.
                    strCols.Add("VersionNumber");
                    objVals.Add(SteppedSine.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(SteppedSine.Id);
                    strCols.Add("SetupId");
                    objVals.Add(SteppedSine.SetupId);
                    strCols.Add("Name");
                    objVals.Add(SteppedSine.Name);
                    strCols.Add("FreqStart");
                    objVals.Add(SteppedSine.FreqStart);
                    strCols.Add("FreqEnd");
                    objVals.Add(SteppedSine.FreqEnd);
                    strCols.Add("FreqIncr");
                    objVals.Add(SteppedSine.FreqIncr);
                    strCols.Add("Delay");
                    objVals.Add(SteppedSine.Delay);
                    strCols.Add("Averaging");
                    objVals.Add(SteppedSine.Averaging);
                    strCols.Add("Type");
                    objVals.Add(SteppedSine.Type);
                    strCols.Add("Activated");
                    objVals.Add(SteppedSine.Activated);
                    strCols.Add("NmtActivated");
                    objVals.Add(SteppedSine.NmtActivated);
                    strCols.Add("NmtBandwith");
                    objVals.Add(SteppedSine.NmtBandwith);

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // A null builder result is the one failure inside the guarded block that
                    // returns false instead of throwing.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        // No try surrounds these statements; if ExecuteNonQuery throws, the lines
                        // after it do not run, so bResult is never set on that path.
                        objCmd.CommandText = strReq;
                        objCmd.ExecuteNonQuery();
                        objCmd.Dispose();
                        objCmd = null;

                        // This is reached only when ExecuteNonQuery returned normally.
                        bResult = true;
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Writes 12 columns of a CManagedSqLiteSrs. Eleven values are taken straight from
        /// properties, and Limits is first converted with Serialize(). As in AddSqLiteSteppedSine,
        /// execution errors propagate to the caller.
        /// </summary>
        public bool AddSqLiteSrs(ref CManagedSqLiteSrs Srs, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    // For a successful call, the lists end with twelve names and twelve values,
                    // with Limits last at index 11.
                    strCols.Add("VersionNumber");
                    objVals.Add(Srs.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(Srs.Id);
                    strCols.Add("SetupId");
                    objVals.Add(Srs.SetupId);
                    strCols.Add("Name");
                    objVals.Add(Srs.Name);
                    strCols.Add("FreqMin");
                    objVals.Add(Srs.FreqMin);
                    strCols.Add("FreqMax");
                    objVals.Add(Srs.FreqMax);
                    strCols.Add("OctaveSpacing");
                    objVals.Add(Srs.OctaveSpacing);
                    strCols.Add("SDOFDamping");
                    objVals.Add(Srs.SDOFDamping);
                    strCols.Add("DCOffset");
                    objVals.Add(Srs.DCOffset);
                    strCols.Add("Drift");
                    objVals.Add(Srs.Drift);
                    strCols.Add("Activated");
                    objVals.Add(Srs.Activated);
                    strCols.Add("Limits");
                    // Limits is stored as the value its Serialize() returns rather than as the
                    // object itself. Serialize() runs while the lists are filled, so anything it
                    // throws happens before a request is built or executed.
                    objVals.Add(Srs.Limits.Serialize());

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // When no request is produced, the command is left for the clean-up and false
                    // is returned.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        // Any exception raised by ExecuteNonQuery here leaves the method without
                        // reaching the dispose and result lines below.
                        objCmd.CommandText = strReq;
                        objCmd.ExecuteNonQuery();
                        objCmd.Dispose();
                        objCmd = null;

                        bResult = true;
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                // This handles the command when the builder returned null; on success it was
                // already disposed and nulled.
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Writes 25 columns of a CManagedSqLiteSourceChannel through the same build and execute
        /// sequence. Exceptions from execution are not caught here and reach the caller.
        /// </summary>
        public bool AddSqLiteSourceChannel(ref CManagedSqLiteSourceChannel SourceChannel, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    strCols.Add("VersionNumber");
                    objVals.Add(SourceChannel.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(SourceChannel.Id);
                    strCols.Add("SetupId");
                    objVals.Add(SourceChannel.SetupId);
                    strCols.Add("Name");
                    objVals.Add(SourceChannel.Name);
                    strCols.Add("Level");
                    objVals.Add(SourceChannel.Level);
                    strCols.Add("BurstPercent");
                    objVals.Add(SourceChannel.BurstPercent);
                    strCols.Add("RampTime");
                    objVals.Add(SourceChannel.RampTime);
                    strCols.Add("SineFrequency");
                    objVals.Add(SourceChannel.SineFrequency);
                    strCols.Add("SinePhase");
                    objVals.Add(SourceChannel.SinePhase);
                    strCols.Add("EndFrequency");
                    objVals.Add(SourceChannel.EndFrequency);
                    // The columns are listed in the order shown, with EndFrequency before
                    // StartFrequency. Each name is still paired with its own value, because the
                    // pairing depends on position in the two lists and not on name order.
                    strCols.Add("StartFrequency");
                    objVals.Add(SourceChannel.StartFrequency);
                    strCols.Add("StartPhase");
                    objVals.Add(SourceChannel.StartPhase);
                    strCols.Add("Filename");
                    // Filename is passed like any other value; whatever the record holds,
                    // including null, goes to the builder unchanged.
                    objVals.Add(SourceChannel.Filename);
                    strCols.Add("SweepTime");
                    objVals.Add(SourceChannel.SweepTime);
                    strCols.Add("Bandwidth");
                    objVals.Add(SourceChannel.Bandwidth);
                    strCols.Add("SweepRate");
                    objVals.Add(SourceChannel.SweepRate);
                    strCols.Add("CtrlChannel");
                    // The Ctrl* values, like the sweep settings around them, are copied without
                    // validation against one another; for example, CtrlMin and CtrlMax are not
                    // compared here.
                    objVals.Add(SourceChannel.CtrlChannel);
                    strCols.Add("CtrlDamping");
                    objVals.Add(SourceChannel.CtrlDamping);
                    strCols.Add("CtrlStart");
                    objVals.Add(SourceChannel.CtrlStart);
                    strCols.Add("CtrlMin");
                    objVals.Add(SourceChannel.CtrlMin);
                    strCols.Add("CtrlMax");
                    objVals.Add(SourceChannel.CtrlMax);
                    strCols.Add("CtrlFactor");
                    objVals.Add(SourceChannel.CtrlFactor);
                    strCols.Add("SweepType");
                    objVals.Add(SourceChannel.SweepType);
                    strCols.Add("Usage");
                    objVals.Add(SourceChannel.Usage);
                    strCols.Add("Mode");
                    objVals.Add(SourceChannel.Mode);


                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // A null request skips execution, so the method returns false and the clean-up
                    // disposes the command.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        objCmd.CommandText = strReq;
                        objCmd.ExecuteNonQuery();
                        objCmd.Dispose();
                        objCmd = null;

                        // This is set only after ExecuteNonQuery returned without throwing.
                        bResult = true;
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                // On success objCmd is already null here, so this block is skipped.
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Writes 23 columns of a CManagedSqLiteSound. BackgroundNoiseCorrection is the only value
        /// serialized before insertion; all others are added as read. Execution errors reach the
        /// caller.
        /// </summary>
        public bool AddSqLiteSound(ref CManagedSqLiteSound Sound, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    strCols.Add("VersionNumber");
                    objVals.Add(Sound.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(Sound.Id);
                    strCols.Add("SetupId");
                    objVals.Add(Sound.SetupId);
                    strCols.Add("Name");
                    objVals.Add(Sound.Name);
                    strCols.Add("SoundIntensity");
                    // The sound-related values and the geometry values that follow (Radius,
                    // Length, Width, Height) are stored as separate columns and not combined or
                    // checked here.
                    objVals.Add(Sound.SoundIntensity);
                    strCols.Add("SoundPower");
                    objVals.Add(Sound.SoundPower);
                    strCols.Add("SoundTransmissionLoss");
                    objVals.Add(Sound.SoundTransmissionLoss);
                    strCols.Add("Density");
                    objVals.Add(Sound.Density);
                    strCols.Add("Distance");
                    objVals.Add(Sound.Distance);
                    strCols.Add("SegmentHeight");
                    objVals.Add(Sound.SegmentHeight);
                    strCols.Add("SegmentWidth");
                    objVals.Add(Sound.SegmentWidth);
                    strCols.Add("Activated");
                    objVals.Add(Sound.Activated);
                    strCols.Add("Standard");
                    objVals.Add(Sound.Standard);
                    strCols.Add("Surface");
                    objVals.Add(Sound.Surface);
                    strCols.Add("ReflectingPlanes");
                    objVals.Add(Sound.ReflectingPlanes);
                    strCols.Add("Radius");
                    objVals.Add(Sound.Radius);
                    strCols.Add("Length");
                    objVals.Add(Sound.Length);
                    strCols.Add("Width");
                    objVals.Add(Sound.Width);
                    strCols.Add("Height");
                    objVals.Add(Sound.Height);
                    strCols.Add("Mikes");
                    // Mikes and MikePos are written as two independent columns; no consistency
                    // between them is enforced in this method.
                    objVals.Add(Sound.Mikes);
                    strCols.Add("MikePos");
                    objVals.Add(Sound.MikePos);
                    strCols.Add("Roving");
                    objVals.Add(Sound.Roving);
                    strCols.Add("BackgroundNoiseCorrection");
                    // As with Srs.Limits, the column receives the serialized result, and
                    // Serialize() is called before the request exists.
                    objVals.Add(Sound.BackgroundNoiseCorrection.Serialize());

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // When the builder returns null, no SQL runs and the result stays false.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        // From here through ExecuteNonQuery, any exception leaves the method
                        // instead of producing a false return.
                        objCmd.CommandText = strReq;
                        objCmd.ExecuteNonQuery();
                        objCmd.Dispose();
                        objCmd = null;

                        bResult = true;
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Writes 25 columns of a CManagedSqLiteSineRed. Many of its column names also appear in
        /// AddSqLiteRpm, including NbPulseByRevolution, StartTime, EndTime, StartMode, EndMode,
        /// IntervalMode, TimeInterval, ConditionsMode, OrderResolution and TriggerLevel. Each
        /// method still fills its own lists and writes to whichever table the caller passes.
        /// </summary>
        public bool AddSqLiteSineRed(ref CManagedSqLiteSineRed SineRed, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    // For a successful call, both lists hold 25 entries, with Hysteresis last at
                    // index 24.
                    strCols.Add("VersionNumber");
                    objVals.Add(SineRed.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(SineRed.Id);
                    strCols.Add("SetupId");
                    objVals.Add(SineRed.SetupId);
                    strCols.Add("Name");
                    objVals.Add(SineRed.Name);
                    strCols.Add("COLAChannel");
                    objVals.Add(SineRed.COLAChannel);
                    strCols.Add("NbPulseByRevolution");
                    objVals.Add(SineRed.NbPulseByRevolution);
                    strCols.Add("StartFreq");
                    // StartFreq and EndFreq, like StartTime and EndTime, are stored as given; no
                    // ordering between start and end is checked before the insert.
                    objVals.Add(SineRed.StartFreq);
                    strCols.Add("EndFreq");
                    objVals.Add(SineRed.EndFreq);
                    strCols.Add("StartTime");
                    objVals.Add(SineRed.StartTime);
                    strCols.Add("EndTime");
                    objVals.Add(SineRed.EndTime);
                    strCols.Add("StartMode");
                    objVals.Add(SineRed.StartMode);
                    strCols.Add("EndMode");
                    objVals.Add(SineRed.EndMode);
                    strCols.Add("IntervalMode");
                    objVals.Add(SineRed.IntervalMode);
                    strCols.Add("FreqStep");
                    objVals.Add(SineRed.FreqStep);
                    strCols.Add("TimeInterval");
                    objVals.Add(SineRed.TimeInterval);
                    strCols.Add("ConditionsMode");
                    objVals.Add(SineRed.ConditionsMode);
                    strCols.Add("OrderResolution");
                    objVals.Add(SineRed.OrderResolution);
                    strCols.Add("Activated");
                    objVals.Add(SineRed.Activated);
                    strCols.Add("Harmonics");
                    objVals.Add(SineRed.Harmonics);
                    strCols.Add("TriggerLevel");
                    objVals.Add(SineRed.TriggerLevel);
                    strCols.Add("FreqPoints");
                    objVals.Add(SineRed.FreqPoints);
                    strCols.Add("FreqMode");
                    objVals.Add(SineRed.FreqMode);
                    strCols.Add("WindowType");
                    objVals.Add(SineRed.WindowType);
                    strCols.Add("WindowBandWidthLimit");
                    objVals.Add(SineRed.WindowBandWidthLimit);
                    strCols.Add("Hysteresis");
                    objVals.Add(SineRed.Hysteresis);

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // If the builder returns null, execution is skipped and the method returns
                    // false after the clean-up.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        // This is not wrapped in a try, so execution errors propagate to the
                        // caller.
                        objCmd.CommandText = strReq;
                        objCmd.ExecuteNonQuery();
                        objCmd.Dispose();
                        objCmd = null;

                        bResult = true;
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                // A command is still held here only when the builder returned null.
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Writes 14 columns of a CManagedSqLiteShockCapture. UpperLimits and LowerLimits are
        /// serialized, while UpperLimitsCount and LowerLimitsCount are stored as separate plain
        /// columns. This method does not compare the counts with the serialized lists.
        /// </summary>
        public bool AddSqLiteShockCapture(ref CManagedSqLiteShockCapture ShockCapture, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    strCols.Add("VersionNumber");
                    objVals.Add(ShockCapture.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(ShockCapture.Id);
                    strCols.Add("SetupId");
                    objVals.Add(ShockCapture.SetupId);
                    strCols.Add("Name");
                    objVals.Add(ShockCapture.Name);
                    // The counts are written from the record's own properties and are not derived
                    // from the limit sets added later.
                    strCols.Add("UpperLimitsCount");
                    objVals.Add(ShockCapture.UpperLimitsCount);
                    strCols.Add("LowerLimitsCount");
                    objVals.Add(ShockCapture.LowerLimitsCount);
                    strCols.Add("PulsePeak");
                    objVals.Add(ShockCapture.PulsePeak);
                    strCols.Add("PulseDuration");
                    objVals.Add(ShockCapture.PulseDuration);
                    strCols.Add("Activated");
                    objVals.Add(ShockCapture.Activated);
                    strCols.Add("RefType");
                    objVals.Add(ShockCapture.RefType);
                    strCols.Add("LowPassExc");
                    objVals.Add(ShockCapture.LowPassExc);
                    strCols.Add("LowPassResp");
                    objVals.Add(ShockCapture.LowPassResp);
                    strCols.Add("UpperLimits");
                    // The upper set is serialized and added first, then the lower set, each right
                    // after its own column name, so the two stay index-aligned.
                    objVals.Add(ShockCapture.UpperLimits.Serialize());
                    strCols.Add("LowerLimits");
                    objVals.Add(ShockCapture.LowerLimits.Serialize());

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // A null request leaves the result false and the command for the clean-up.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        // Exceptions from this point on are not caught and reach the caller.
                        objCmd.CommandText = strReq;
                        objCmd.ExecuteNonQuery();
                        objCmd.Dispose();
                        objCmd = null;

                        bResult = true;
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                // On success objCmd was nulled after execution, so this only runs on the
                // null-request path.
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Writes the largest set in this class: 28 columns of a CManagedSqLiteRpm, with every
        /// value added as read and no serialization step. Execution errors reach the caller.
        /// </summary>
        public bool AddSqLiteRpm(ref CManagedSqLiteRpm Rpm, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    // For a successful call, both lists end with 28 entries, with RotateMethod
                    // last at index 27.
                    strCols.Add("VersionNumber");
                    objVals.Add(Rpm.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(Rpm.Id);
                    strCols.Add("SetupId");
                    objVals.Add(Rpm.SetupId);
                    strCols.Add("Name");
                    objVals.Add(Rpm.Name);
                    strCols.Add("RPMChannel");
                    objVals.Add(Rpm.RPMChannel);
                    strCols.Add("NbPulseByRevolution");
                    objVals.Add(Rpm.NbPulseByRevolution);
                    strCols.Add("StartRPM");
                    objVals.Add(Rpm.StartRPM);
                    strCols.Add("EndRPM");
                    objVals.Add(Rpm.EndRPM);
                    strCols.Add("StartTime");
                    objVals.Add(Rpm.StartTime);
                    strCols.Add("EndTime");
                    objVals.Add(Rpm.EndTime);
                    strCols.Add("StartMode");
                    objVals.Add(Rpm.StartMode);
                    strCols.Add("EndMode");
                    objVals.Add(Rpm.EndMode);
                    strCols.Add("IntervalMode");
                    objVals.Add(Rpm.IntervalMode);
                    strCols.Add("RPMIncrement");
                    objVals.Add(Rpm.RPMIncrement);
                    strCols.Add("TimeInterval");
                    objVals.Add(Rpm.TimeInterval);
                    strCols.Add("ConditionsMode");
                    objVals.Add(Rpm.ConditionsMode);
                    // RPMRangeEnable and RPMRange are written as two independent columns; RPMRange
                    // is stored whatever the enable flag holds.
                    strCols.Add("RPMRangeEnable");
                    objVals.Add(Rpm.RPMRangeEnable);
                    strCols.Add("RPMRange");
                    objVals.Add(Rpm.RPMRange);
                    strCols.Add("SaveRPMAction");
                    objVals.Add(Rpm.SaveRPMAction);
                    strCols.Add("OrderResolution");
                    objVals.Add(Rpm.OrderResolution);
                    strCols.Add("Activated");
                    objVals.Add(Rpm.Activated);
                    strCols.Add("Orders");
                    objVals.Add(Rpm.Orders);
                    // The Trigger* values are grouped together at the end of the list, before
                    // RotateMethod, and each is stored as read.
                    strCols.Add("TriggerChannel");
                    objVals.Add(Rpm.TriggerChannel);
                    strCols.Add("TriggerMode");
                    objVals.Add(Rpm.TriggerMode);
                    strCols.Add("TriggerLevel");
                    objVals.Add(Rpm.TriggerLevel);
                    strCols.Add("TriggerSignal");
                    objVals.Add(Rpm.TriggerSignal);
                    strCols.Add("TriggerDelay");
                    objVals.Add(Rpm.TriggerDelay);
                    strCols.Add("RotateMethod");
                    objVals.Add(Rpm.RotateMethod);

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // When the builder returns null, nothing runs and the method returns false.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        // If ExecuteNonQuery throws, the remaining lines are skipped and the
                        // exception reaches the caller.
                        objCmd.CommandText = strReq;
                        objCmd.ExecuteNonQuery();
                        objCmd.Dispose();
                        objCmd = null;

                        bResult = true;
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                // This disposes the command left behind by the null-request path.
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

        /// <summary>
        /// Writes the smallest set in this class, 6 columns: the three leading ones plus Activated,
        /// SampleFrequency and Blocksize. Execution errors reach the caller.
        /// </summary>
        public bool AddSqLiteResampling(ref CManagedSqLiteResampling Resampling, string strTable)
        {
            bool bResult = false;
            SQLiteCommand objCmd = null;
            List<string> strCols = new List<string>();
            List<object> objVals = new List<object>();

            // check the session
            if ((!string.IsNullOrEmpty(strTable)) && (_Database != null) && (_Database.Session != null))
            {
                // create the command
                objCmd = new SQLiteCommand(_Database.Session);
                if (objCmd != null)
                {
                    // After these additions, strCols is VersionNumber, Id, SetupId, Activated,
                    // SampleFrequency, Blocksize, and objVals holds the six matching property
                    // values at indexes 0 to 5.
                    strCols.Add("VersionNumber");
                    objVals.Add(Resampling.VersionNumber);
                    strCols.Add("Id");
                    objVals.Add(Resampling.Id);
                    strCols.Add("SetupId");
                    objVals.Add(Resampling.SetupId);
                    strCols.Add("Activated");
                    objVals.Add(Resampling.Activated);
                    strCols.Add("SampleFrequency");
                    objVals.Add(Resampling.SampleFrequency);
                    strCols.Add("Blocksize");
                    objVals.Add(Resampling.Blocksize);

                    // build the "insert request" 
                    StringBuilder sbReq = CNetSqLiteWrapper.BuildInsertRequest(strTable, strCols, objVals, objCmd.Parameters);
                    // A null request skips execution; the command is then disposed below and false
                    // is returned.
                    if (sbReq != null)
                    {
                        string strReq = sbReq.ToString();

                        // The command text is set only after the builder has received the
                        // parameter collection, which keeps request and parameters on the same
                        // command.
                        objCmd.CommandText = strReq;
                        objCmd.ExecuteNonQuery();
                        objCmd.Dispose();
                        objCmd = null;

                        // This is reached only after ExecuteNonQuery returned normally.
                        bResult = true;
                    }
                }
            }

            // clean-up
            if (objCmd != null)
            {
                // On success this is skipped, because objCmd was already disposed and nulled.
                objCmd.Dispose();
                objCmd = null;
            }

            // exit
            return bResult;
        }

    }
}
