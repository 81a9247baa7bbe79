/*
 * Writes setup-related records into a SQLite database, one row per call, and exposes the table
 * names those rows belong in. Each Add method checks the table name and the shared _Database
 * session, creates a command on that session, and fills two parallel lists of column names and
 * values from the object it is given. It then hands both lists, with the command's parameter
 * collection, to CNetSqLiteWrapper.BuildInsertRequest. When that returns a builder, its text
 * becomes the command text and is executed, and the command is disposed on every normal return.
 * Apart from reading _Database, the methods share no state, so they can be called in any order
 * once the session exists.
 */
namespace pelsaVio
{
    using ELSAVIO.Common.Logging;
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Text;
    using System.Windows.Forms;

    public partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Inserts one post-automation row of 6 columns into strTable and returns true once the
        /// insert has been executed. It returns false when strTable is null or empty, when
        /// _Database or its Session is null, or when BuildInsertRequest yields null; the first two
        /// cases return before any command is created. For example, a call with an empty table name
        /// returns false at once, while a valid call builds six name/value pairs and runs one
        /// statement. The object is passed by ref but only read.
        /// </summary>
        public bool AddSqLitePostAutomation(ref CManagedSqLitePostAutomation PostAutomation, string strTable)
        {
            // Stays false on every early exit; only the path that runs ExecuteNonQuery sets it to
            // true.
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
            if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            // The command is bound to the shared session object. It is created before the lists
            // are filled so that its Parameters collection exists when BuildInsertRequest needs
            // it.
            cmd = new SQLiteCommand(_Database.Session);
            if (cmd == null)
                return Results;

            // Names and values are appended in pairs, so index i of FieldsNames labels index i of
            // FieldsValues. Adding one without the other would shift every later column onto the
            // wrong value.
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(PostAutomation.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(PostAutomation.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(PostAutomation.SetupId);
            FieldsNames.Add("Mode");
            FieldsValues.Add(PostAutomation.Mode);
            FieldsNames.Add("Filename");
            FieldsValues.Add(PostAutomation.Filename);
            FieldsNames.Add("Condition");
            FieldsValues.Add(PostAutomation.Condition);

            // BuildInsertRequest receives this command's own parameter collection, so whatever it
            // puts there belongs to the statement executed below. A null return means no statement
            // was built, and the method then reports false.
            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                // The row count returned by ExecuteNonQuery is discarded, so true means the
                // statement ran, not that a given number of rows changed. An exception here
                // propagates to the caller instead of producing false.
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                // Nulling cmd after Dispose keeps the cleanup block below from disposing it a
                // second time.
                cmd = null;

                Results = true;
            }

            // Reached with a live command only when BuildInsertRequest returned null. That command
            // was created but never executed, so it is released here.
            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }

        /// <summary>
        /// Inserts one processing row of 28 columns into strTable. It uses the same guard, build,
        /// execute and dispose sequence as AddSqLitePostAutomation and returns false on the same
        /// three conditions. The object is only read, and each of its properties below becomes one
        /// column value.
        /// </summary>
        public bool AddSqLiteProcessing(ref CManagedSqLiteProcessing Processing, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            cmd = new SQLiteCommand(_Database.Session);
            if (cmd == null)
                return Results;
            // These strings are the only column names handed to BuildInsertRequest, so they, not
            // the C# property names, must agree with the columns of strTable. Renaming a property
            // changes only the value side of a pair.
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(Processing.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(Processing.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(Processing.SetupId);
            FieldsNames.Add("MeasurementFunction");
            FieldsValues.Add(Processing.MeasurementFunction);
            FieldsNames.Add("AverageType");
            FieldsValues.Add(Processing.AverageType);
            FieldsNames.Add("AverageNumber");
            FieldsValues.Add(Processing.AverageNumber);
            FieldsNames.Add("AverageParameter");
            FieldsValues.Add(Processing.AverageParameter);
            FieldsNames.Add("OverlapPercent");
            FieldsValues.Add(Processing.OverlapPercent);
            FieldsNames.Add("Offset");
            FieldsValues.Add(Processing.Offset);
            FieldsNames.Add("NbClasses");
            FieldsValues.Add(Processing.NbClasses);
            FieldsNames.Add("ExtremalClass");
            FieldsValues.Add(Processing.ExtremalClass);
            FieldsNames.Add("ResponseWindowType");
            FieldsValues.Add(Processing.ResponseWindowType);
            FieldsNames.Add("ResponseWindowParameter");
            FieldsValues.Add(Processing.ResponseWindowParameter);
            FieldsNames.Add("ExcitationWindowType");
            FieldsValues.Add(Processing.ExcitationWindowType);
            FieldsNames.Add("ExcitationWindowParameter");
            FieldsValues.Add(Processing.ExcitationWindowParameter);
            FieldsNames.Add("OverloadAction");
            FieldsValues.Add(Processing.OverloadAction);
            FieldsNames.Add("OverloadRetryCount");
            FieldsValues.Add(Processing.OverloadRetryCount);
            FieldsNames.Add("DisplayRefreshCount");
            FieldsValues.Add(Processing.DisplayRefreshCount);
            FieldsNames.Add("RovingMode");
            FieldsValues.Add(Processing.RovingMode);
            FieldsNames.Add("DoubleHitDetectionEnabled");
            FieldsValues.Add(Processing.DoubleHitDetectionEnabled);
            FieldsNames.Add("DoubleHitAutoCorrect");
            FieldsValues.Add(Processing.DoubleHitAutoCorrect);
            FieldsNames.Add("DoubleHitToleranceFactor");
            FieldsValues.Add(Processing.DoubleHitToleranceFactor);
            FieldsNames.Add("CorrectDC");
            FieldsValues.Add(Processing.CorrectDC);
            FieldsNames.Add("ComputeAverageNumber");
            FieldsValues.Add(Processing.ComputeAverageNumber);
            FieldsNames.Add("AverageCalculation");
            FieldsValues.Add(Processing.AverageCalculation);
            FieldsNames.Add("RealTime");
            FieldsValues.Add(Processing.RealTime);
            FieldsNames.Add("NbOfResults");
            FieldsValues.Add(Processing.NbOfResults);
            FieldsNames.Add("ListMode");
            FieldsValues.Add(Processing.ListMode);

            // As in the other Add methods, a null builder leaves Results false, and the unused
            // command is released in the block at the end.
            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                // This method has no try block, so a failed statement surfaces as an exception
                // rather than as a false result.
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }

        /// <summary>
        /// Inserts one post-processing row of 8 columns into strTable. It returns false for an
        /// empty table name, a missing session or a null builder, and true once ExecuteNonQuery has
        /// run.
        /// </summary>
        public bool AddSqLitePostProcessing(ref CManagedSqLitePostProcessing PostProcessing, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            // Created only after the guard passes, so an invalid call allocates nothing that needs
            // disposing.
            cmd = new SQLiteCommand(_Database.Session);
            if (cmd == null)
                return Results;
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(PostProcessing.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(PostProcessing.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(PostProcessing.SetupId);
            FieldsNames.Add("Activated");
            FieldsValues.Add(PostProcessing.Activated);
            FieldsNames.Add("ReplayStart");
            FieldsValues.Add(PostProcessing.ReplayStart);
            FieldsNames.Add("ReplayStop");
            FieldsValues.Add(PostProcessing.ReplayStop);
            // Filename and Location are added to the value list as they are. A null string goes in
            // like any other value, and how it is bound is left to BuildInsertRequest.
            FieldsNames.Add("Filename");
            FieldsValues.Add(PostProcessing.Filename);
            FieldsNames.Add("Location");
            FieldsValues.Add(PostProcessing.Location);

            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }

        /// <summary>
        /// Inserts one octave row of 12 columns into strTable with the same control flow as the
        /// other Add methods. True means the insert statement was executed; false means the guard
        /// failed or no statement was built.
        /// </summary>
        public bool AddSqLiteOctave(ref CManagedSqLiteOctave Octave, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            // This method goes straight from creating the command to filling the lists. Any
            // exception from the constructor reaches the caller before anything else happens.
            cmd = new SQLiteCommand(_Database.Session);
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(Octave.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(Octave.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(Octave.SetupId);
            FieldsNames.Add("Processing");
            FieldsValues.Add(Octave.Processing);
            FieldsNames.Add("StartFrequency");
            FieldsValues.Add(Octave.StartFrequency);
            FieldsNames.Add("StopFrequency");
            FieldsValues.Add(Octave.StopFrequency);
            FieldsNames.Add("IntegrationTime");
            FieldsValues.Add(Octave.IntegrationTime);
            FieldsNames.Add("Weighting");
            FieldsValues.Add(Octave.Weighting);
            FieldsNames.Add("SaveInterval");
            FieldsValues.Add(Octave.SaveInterval);
            FieldsNames.Add("ComputeInterval");
            FieldsValues.Add(Octave.ComputeInterval);
            FieldsNames.Add("TimeWeighting");
            FieldsValues.Add(Octave.TimeWeighting);
            FieldsNames.Add("PeakHold");
            FieldsValues.Add(Octave.PeakHold);

            // The twelve pairs above are what BuildInsertRequest turns into the statement. Adding
            // a column to the table therefore means adding one more name/value pair before this
            // call.
            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }

        /// <summary>
        /// Inserts one input-channel row of 21 columns into strTable. The guard, build, execute and
        /// dispose steps match the other Add methods, and the object's properties are only read.
        /// </summary>
        public bool AddSqLiteInputChannel(ref CManagedSqLiteInputChannel InputChannel, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            cmd = new SQLiteCommand(_Database.Session);
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(InputChannel.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(InputChannel.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(InputChannel.SetupId);
            FieldsNames.Add("Name");
            FieldsValues.Add(InputChannel.Name);
            FieldsNames.Add("Recorded");
            FieldsValues.Add(InputChannel.Recorded);
            FieldsNames.Add("Usage");
            FieldsValues.Add(InputChannel.Usage);
            FieldsNames.Add("Coupling");
            FieldsValues.Add(InputChannel.Coupling);
            FieldsNames.Add("Differential");
            FieldsValues.Add(InputChannel.Differential);
            FieldsNames.Add("Range");
            FieldsValues.Add(InputChannel.Range);
            FieldsNames.Add("PreGain");
            FieldsValues.Add(InputChannel.PreGain);
            FieldsNames.Add("InputWeighting");
            FieldsValues.Add(InputChannel.InputWeighting);
            FieldsNames.Add("Offset");
            FieldsValues.Add(InputChannel.Offset);
            FieldsNames.Add("AcqScaleFactor");
            FieldsValues.Add(InputChannel.AcqScaleFactor);
            // These columns carry a Tacho prefix, whereas AddSqLiteTachoChannel uses bare names
            // such as Pulses, Level and Unit. The strings here must match this method's table, not
            // that one.
            FieldsNames.Add("Tacho");
            FieldsValues.Add(InputChannel.Tacho);
            FieldsNames.Add("TachoPulses");
            FieldsValues.Add(InputChannel.TachoPulses);
            FieldsNames.Add("TachoLevel");
            FieldsValues.Add(InputChannel.TachoLevel);
            FieldsNames.Add("TachoTriggerMode");
            FieldsValues.Add(InputChannel.TachoTriggerMode);
            FieldsNames.Add("TachoUnit");
            FieldsValues.Add(InputChannel.TachoUnit);
            FieldsNames.Add("BridgeExcitation");
            FieldsValues.Add(InputChannel.BridgeExcitation);
            FieldsNames.Add("TachoMaster");
            FieldsValues.Add(InputChannel.TachoMaster);
            FieldsNames.Add("Hysteresis");
            FieldsValues.Add(InputChannel.Hysteresis);

            // A null builder returns false and disposes the command below. A non-null builder runs
            // the statement, and any error from it propagates.
            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }

        /// <summary>
        /// Inserts one tacho-channel row of 13 columns into strTable. It follows the same sequence
        /// as the other Add methods and returns true only after ExecuteNonQuery has completed.
        /// </summary>
        public bool AddSqLiteTachoChannel(ref CManagedSqLiteTachoChannel TachoChannel, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            cmd = new SQLiteCommand(_Database.Session);
            // The first three pairs, VersionNumber, Id and SetupId, are written by every Add
            // method in this class; only the columns that follow differ per table.
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(TachoChannel.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(TachoChannel.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(TachoChannel.SetupId);
            FieldsNames.Add("Name");
            FieldsValues.Add(TachoChannel.Name);
            FieldsNames.Add("Usage");
            FieldsValues.Add(TachoChannel.Usage);
            FieldsNames.Add("Mode");
            FieldsValues.Add(TachoChannel.Mode);
            FieldsNames.Add("Channel");
            FieldsValues.Add(TachoChannel.Channel);
            FieldsNames.Add("Pulses");
            FieldsValues.Add(TachoChannel.Pulses);
            FieldsNames.Add("Level");
            FieldsValues.Add(TachoChannel.Level);
            FieldsNames.Add("TriggerMode");
            FieldsValues.Add(TachoChannel.TriggerMode);
            FieldsNames.Add("Unit");
            FieldsValues.Add(TachoChannel.Unit);
            FieldsNames.Add("Master");
            FieldsValues.Add(TachoChannel.Master);
            FieldsNames.Add("Hysteresis");
            FieldsValues.Add(TachoChannel.Hysteresis);

            // Execution is not wrapped, so a SQLite error here reaches the caller as an exception.
            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }

        /// <summary>
        /// Inserts one impact row of 6 columns into strTable. The Dofs collection is flattened into
        /// a single value by its Serialize method before the insert is built.
        /// </summary>
        public bool AddSqLiteImpact(ref CManagedSqLiteImpact Impact, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            cmd = new SQLiteCommand(_Database.Session);
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(Impact.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(Impact.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(Impact.SetupId);
            FieldsNames.Add("Activated");
            FieldsValues.Add(Impact.Activated);
            FieldsNames.Add("WorkspaceName");
            FieldsValues.Add(Impact.WorkspaceName);
            FieldsNames.Add("Dofs");
            // Serialize() runs while the lists are filled, so a null Dofs throws
            // NullReferenceException before any statement is built. The column receives whatever
            // Serialize returns, not the collection itself.
            FieldsValues.Add(Impact.Dofs.Serialize());

            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }
        /// <summary>
        /// Inserts one frontend row of 9 columns into strTable with the shared guard, build,
        /// execute and dispose sequence. It returns false on an invalid call or a null builder.
        /// </summary>
        public bool AddSqLiteFrontend(ref CManagedSqLiteFrontend Frontend, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            cmd = new SQLiteCommand(_Database.Session);
            if (cmd == null)
                return Results;
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(Frontend.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(Frontend.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(Frontend.SetupId);
            FieldsNames.Add("Type");
            FieldsValues.Add(Frontend.Type);
            FieldsNames.Add("Module");
            FieldsValues.Add(Frontend.Module);
            FieldsNames.Add("Model");
            FieldsValues.Add(Frontend.Model);
            // LogicalAddress, Slot and Cage are three independent columns, each copied straight
            // from its property with no conversion.
            FieldsNames.Add("LogicalAddress");
            FieldsValues.Add(Frontend.LogicalAddress);
            FieldsNames.Add("Slot");
            FieldsValues.Add(Frontend.Slot); 
            FieldsNames.Add("Cage");
            FieldsValues.Add(Frontend.Cage);

            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }
        /// <summary>
        /// Inserts one acquisition row of 17 columns into strTable, following the same steps as the
        /// other Add methods. True is returned only after the statement has executed.
        /// </summary>
        public bool AddSqLiteAcquisition(ref CManagedSqLiteAcquisition Acquisition, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            cmd = new SQLiteCommand(_Database.Session);
            if (cmd == null)
                return Results;
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(Acquisition.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(Acquisition.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(Acquisition.SetupId);
            FieldsNames.Add("SampleFrequency");
            FieldsValues.Add(Acquisition.SampleFrequency);
            FieldsNames.Add("CenterFrequency");
            FieldsValues.Add(Acquisition.CenterFrequency);
            FieldsNames.Add("TriggerMode");
            FieldsValues.Add(Acquisition.TriggerMode);
            FieldsNames.Add("TriggerChannel");
            FieldsValues.Add(Acquisition.TriggerChannel);
            FieldsNames.Add("TriggerLevel");
            FieldsValues.Add(Acquisition.TriggerLevel);
            FieldsNames.Add("TriggerDelay");
            FieldsValues.Add(Acquisition.TriggerDelay);
            FieldsNames.Add("AutoRangePercent");
            FieldsValues.Add(Acquisition.AutoRangePercent);
            // Blocksize, ComputationBlocksize and AcquisitionBlocksize are three separate columns,
            // each filled from its own property. None of them is derived from another here.
            FieldsNames.Add("Blocksize");
            FieldsValues.Add(Acquisition.Blocksize);
            FieldsNames.Add("ArmMode");
            FieldsValues.Add(Acquisition.ArmMode);
            FieldsNames.Add("GapFree");
            FieldsValues.Add(Acquisition.GapFree);
            FieldsNames.Add("ComputationBlocksize");
            FieldsValues.Add(Acquisition.ComputationBlocksize);
            FieldsNames.Add("DigitalAC");
            FieldsValues.Add(Acquisition.DigitalAC);
            FieldsNames.Add("AcquisitionBlocksize");
            FieldsValues.Add(Acquisition.AcquisitionBlocksize);
            FieldsNames.Add("DataFormat");
            FieldsValues.Add(Acquisition.DataFormat);

            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }
            return Results;
        }

        /// <summary>
        /// Inserts one saving row of 18 columns, two of which are serialized function lists. It is
        /// the only method here that catches execution errors: a failing ExecuteNonQuery is logged
        /// and reported as false instead of thrown.
        /// </summary>
        public bool AddSqLiteSaving(ref CManagedSqLiteSaving Saving, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            cmd = new SQLiteCommand(_Database.Session);
            if (cmd == null)
                return Results;
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(Saving.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(Saving.Id);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(Saving.SetupId);
            FieldsNames.Add("SaveToDisk");
            FieldsValues.Add(Saving.SaveToDisk);
            FieldsNames.Add("EveryAverages");
            FieldsValues.Add(Saving.EveryAverages);
            FieldsNames.Add("DelayTime");
            FieldsValues.Add(Saving.DelayTime);
            FieldsNames.Add("CreateTimeHistory");
            FieldsValues.Add(Saving.CreateTimeHistory);
            FieldsNames.Add("SaveTimeHistoryToDisk");
            FieldsValues.Add(Saving.SaveTimeHistoryToDisk);
            FieldsNames.Add("SaveTimeHistoryToWorkspace");
            FieldsValues.Add(Saving.SaveTimeHistoryToWorkspace);
            FieldsNames.Add("SaveBlockDataToWorkspace");
            FieldsValues.Add(Saving.SaveBlockDataToWorkspace);
            FieldsNames.Add("SaveBlockDataToDisk");
            FieldsValues.Add(Saving.SaveBlockDataToDisk);
            FieldsNames.Add("Percentile");
            FieldsValues.Add(Saving.Percentile);
            FieldsNames.Add("MaximumOrder");
            FieldsValues.Add(Saving.MaximumOrder);
            FieldsNames.Add("EnvLow");
            FieldsValues.Add(Saving.EnvLow);
            FieldsNames.Add("EnvHigh");
            FieldsValues.Add(Saving.EnvHigh);
            FieldsNames.Add("FrfMode");
            FieldsValues.Add(Saving.FrfMode);
            FieldsNames.Add("MeasFunctions");
            // MeasFunctions and TimeHistoryFunctions are serialized while the lists are filled,
            // outside the try block. A failure there, such as a null list, still throws to the
            // caller.
            FieldsValues.Add(Saving.MeasFunctions.Serialize());
            FieldsNames.Add("TimeHistoryFunctions");
            FieldsValues.Add(Saving.TimeHistoryFunctions.Serialize());

            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                // Only setting the text and executing are guarded. BuildInsertRequest runs outside
                // the try, so an exception it throws is not logged here.
                try
                {
                    cmd.CommandText = strCmd;
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    cmd = null;

                    // Set only after ExecuteNonQuery returns. If it throws, Results stays false
                    // and cmd stays non-null.
                    Results = true;
                }
                catch (Exception err)
                {
                    // The error is logged with the method name as context and then swallowed, so
                    // the caller sees only the false result.
                    Logger.Error(err, 13552, "AddSqLiteSaving");
                }
            }

            // After a caught exception cmd still holds the executed command, so it is disposed
            // here as well as in the null-builder case.
            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }
            return Results;
        }

        /// <summary>
        /// Inserts one point row of 5 columns into strTable. Name is added before SetupId here, but
        /// because each name is added next to its value, the pairing stays right whatever the
        /// order.
        /// </summary>
        public bool AddSqLitePoint(ref CManagedSqLitePoint point, string strTable)
        {
            bool Results = false;

            SQLiteCommand cmd = null;
            List<string> FieldsNames = new List<string>();
            List<object> FieldsValues = new List<object>();

			// No valid call before using SqLite database...
			if (string.IsNullOrEmpty(strTable) || (_Database == null) || (_Database.Session == null))
				return Results;

            cmd = new SQLiteCommand(_Database.Session);
            FieldsNames.Add("VersionNumber");
            FieldsValues.Add(point.VersionNumber);
            FieldsNames.Add("Id");
            FieldsValues.Add(point.Id);
            FieldsNames.Add("Name");
            FieldsValues.Add(point.Name);
            FieldsNames.Add("SetupId");
            FieldsValues.Add(point.SetupId);
            FieldsNames.Add("Dofs");
            // Dofs is serialized as in AddSqLiteImpact. A null Dofs throws before the insert is
            // built, and the column holds the serialized form.
            FieldsValues.Add(point.Dofs.Serialize());

            StringBuilder sb = CNetSqLiteWrapper.BuildInsertRequest(strTable, FieldsNames, FieldsValues, cmd.Parameters);
            if (sb != null)
            {
                // Insert parameter table into sqLite database
                string strCmd = sb.ToString();
                cmd.CommandText = strCmd;
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                Results = true;
            }

            if (cmd != null)
            {
                cmd.Dispose();
                cmd = null;
            }

            return Results;
        }

        #region Getters
        /// <summary>
        /// Each getter returns the stored name of one table unchanged. Passing a null or empty name
        /// to the matching Add method, such as PointsTableName to AddSqLitePoint, makes that method
        /// return false without touching the database.
        /// </summary>
        public string SetupsTableName
        {
            get { return _strSetupDatabaseName; }
        }
        public string TransducersTableName
        {
            get { return _strTransducerDatabaseName; }
        }
        public string TimeFiltersTableName
        {
            get { return _strTimeFilterDatabaseName; }
        }
        public string ThroughputsTableName
        {
            get { return _strThroughputDatabaseName; }
        }
        public string TempChannelsTableName
        {
            get { return _strTempChannelDatabaseName; }
        }
        public string StrainChannelsTableName
        {
            get { return _strStrainChannelDatabaseName; }
        }
        public string TriggersTableName
        {
            get { return _strTriggerDatabaseName; }
        }
        public string CanDevicesTableName
        {
            get { return _strCanDeviceDatabaseName; }
        }
        public string CanSignalsTableName
        {
            get { return _strCanSignalDatabaseName; }
        }
        public string GPSSettingsTableName
        {
            get { return _strGPSSettingDatabaseName; }
        }
        public string SteppedSinesTableName
        {
            get { return _strSteppedSineDatabaseName; }
        }
        public string SrssTableName
        {
            get { return _strSrsDatabaseName; }
        }
        public string SourceChannelsTableName
        {
            get { return _strSourceChannelDatabaseName; }
        }
        public string SoundsTableName
        {
            get { return _strSoundDatabaseName; }
        }
        public string SinRedsTableName
        {
            get { return _strSinRedDatabaseName; }
        }
        public string ShockCapturesTableName
        {
            get { return _strShockCaptureDatabaseName; }
        }
        public string RpmsTableName
        {
            get { return _strRpmDatabaseName; }
        }
        public string ResamplingsTableName
        {
            get { return _strResamplingDatabaseName; }
        }
        /// <summary>
        /// This is the table name for AddSqLitePostAutomation. The same pairing holds for
        /// ProcessingsTableName, PostProcessingsTableName, OctavesTableName and the other getters
        /// named after an Add method.
        /// </summary>
        public string PostAutomationsTableName
        {
            get { return _strPostAutomationDatabaseName; }
        }
        public string ProcessingsTableName
        {
            get { return _strProcessingDatabaseName; }
        }
        public string PostProcessingsTableName
        {
            get { return _strPostProcessingDatabaseName; }
        }
        public string OctavesTableName
        {
            get { return _strOctaveDatabaseName; }
        }
        public string InputChannelsTableName
        {
            get { return _strInputChannelDatabaseName; }
        }
        public string TachoChannelsTableName
        {
            get { return _strTachoChannelDatabaseName; }
        }
        public string ImpactsTableName
        {
            get { return _strImpactDatabaseName; }
        }
        /// <summary>
        /// Backed by _strPointsDatabaseName, with a plural field name unlike its neighbours. It is
        /// the field read for the points table.
        /// </summary>
        public string PointsTableName
        {
            get { return _strPointsDatabaseName; }
        }
        public string GPSTracksTableName
        {
            get { return _strGPSTracksDatabaseName; }
        }
        public string FrontendsTableName
        {
            get { return _strFrontendDatabaseName; }
        }
        public string AcquisitionsTableName
        {
            get { return _strAcquisitionDatabaseName; }
        }
        public string SavingsTableName
        {
            // The last getter, returning the table name used with AddSqLiteSaving.
            get { return _strSavingDatabaseName; }
        }
        #endregion
    }
}
