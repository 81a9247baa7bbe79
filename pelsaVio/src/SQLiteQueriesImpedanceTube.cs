/*
 * Reads and writes measurement rows in the SQLite file whose path is passed in as fullPathName.
 * Each public method opens its own connection with foreign keys on, works inside one transaction
 * and commits only after its statements succeed. UpdateMeasurementName and DeleteMeasurement log
 * any exception and return nothing. InsertMeasurement returns the result of
 * CreateInsertOrUpdateMeasurementCommand, which binds the measurement to a shared insert statement
 * and, if SQLite rejects it, inserts the workspace row and tries once more on the same command.
 * The statements are built once as static strings from table and column names, and no other state
 * is shared between calls.
 */
using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using Database = ELSAVIO.Common.Database;
using lorbeVio;

namespace pelsaVio
{
/// <summary>
/// SQLite queries used by the impedance tube add-on
/// </summary>
public class SQLiteQueriesImpedanceTube
{
    /// <summary>
    /// Parameter names equal the column names, so "@" + column binds to these placeholders.
    /// </summary>
    private static readonly string UpdateQueryName = string.Format("UPDATE {2} SET {0}=@{0} WHERE {1}=@{1}",
                                                                Database.MeasurementsColumns._Name,
                                                                Database.MeasurementsColumns._Id,
								                                Database.Table.Measurements);

    /// <summary>
    /// Deletes by id only. The placeholder is named after the id column, so DeleteMeasurement binds
    /// it as "@" plus that column name.
    /// </summary>
    private static readonly string DeleteQueryMeasurements = string.Format("DELETE FROM {0} WHERE {1}=@{1}",
								                                    Database.Table.Measurements,
                                                                    Database.MeasurementsColumns._Id);

    /// <summary>
    /// Executes the SQL query to modify the name of a measurement
    /// </summary>
    /// <param name="measurementId">The id of the measurement</param>
    /// <param name="name">The new name of the measurement</param>
    public static void UpdateMeasurementName(string name, string measurementId, string fullPathName)
    {
        try
        {
            // An exception is only logged. The transaction is disposed without Commit and the
            // caller is not told.
            using (SQLiteConnection c = new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
            {
                c.Open();
                using (SQLiteTransaction trans = c.BeginTransaction())
                {
                    using (SQLiteCommand cmd = c.CreateCommand())
                    {
                        // The message is written before the update runs, so it appears in the log
                        // even when the update then fails.
                        Logger.Debug(string.Format("Set name = {0} for measurement with id {1}", name, measurementId));
                        cmd.Transaction = trans;
                        cmd.CommandText = UpdateQueryName;
                        // Parameters are matched by name, so the order of these two Add calls does
                        // not have to follow the order of the placeholders in UpdateQueryName.
                        cmd.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Name, name));
                        cmd.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Id, measurementId));
                        // The row count is not checked. An id that matches no row updates nothing,
                        // and the method still commits and returns normally.
                        cmd.ExecuteNonQuery();
                    }
                    // The new name is stored only once this commit runs; up to this point it can
                    // still be rolled back.
                    trans.Commit();
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error(e);
        }
    }

    /// <summary>
    /// Inserts a measurement into the tube-specific sqlite db (project folder)
    /// </summary>
    /// <param name="measurement">The measurement, which shall be inserted to the sqlite db</param>
    public static bool InsertMeasurement(CNetMeasurement measurement, string workspaceId, string workspaceName, string fullPathName)
    {
        // An exception from opening, beginning or committing is logged and turned into false.
        // Failures inside the helper are logged there and also come back as false.
        try
        {
            // Uses a smaller cache size than the other helpers.
            var conn = new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=1000;", fullPathName), true);
            conn.Open();
            var trans = conn.BeginTransaction();
            var cmd = conn.CreateCommand();
            // Every ExecuteNonQuery in the helper runs on this command, so both the measurement
            // insert and its retry run inside trans.
            cmd.Transaction = trans;
            // The returned value passes straight to the caller; the commit happens either way.
            var result = CreateInsertOrUpdateMeasurementCommand(workspaceId, workspaceName, measurement, cmd);
            // Whatever the helper wrote is committed together here. If the helper added a
            // workspace row and the retry then failed, that workspace row is still saved even
            // though false is returned.
            trans.Commit();
            conn.Close();
            return result;
        }
        catch (Exception e)
        {
            Logger.Error(e);
            return false;
        }
    }

    /// <summary>
    /// Binds every measurement column and runs the insert. If SQLite rejects it, the workspace row
    /// is inserted and the insert is tried again on the same connection.
    /// </summary>
    private static bool CreateInsertOrUpdateMeasurementCommand(string workspaceId, string workspaceName, CNetMeasurement measurement, SQLiteCommand command)
    {
        // This try covers parameter binding and both insert attempts. Any exception ends up in the
        // catch at the bottom, so the caller gets false instead of an exception.
        try
        {
            // The insert statement is defined elsewhere; every placeholder it contains must be
            // bound below.
            command.CommandText = SQLiteQueriesImportText.InsertQueryMeasurement;
            // The flags value is a fixed default from ProjectBrowserHelper and is bound under the
            // component column name, not taken from the measurement.
            command.Parameters.Add(new SQLiteParameter("@" + Database.ComponentsColumns._Flags, ProjectBrowserHelper.FlagsDefaultValue));


            // Each value is bound under "@" plus its column name, so this list must name every
            // placeholder in InsertQueryMeasurement, though not in the same order.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._VersionNumber, measurement.VersionNumber));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Id, measurement.Id));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Workspace, workspaceId));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Name, measurement.Name));
            // Enum-typed properties such as this one are cast to int, so their integer values are
            // stored.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._FunctionType, (int)measurement.FunctionType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._RespDofNegative, measurement.RespDofNegative));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._ResponseChannel, measurement.ResponseChannel));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Response, measurement.Response));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._ReferenceChannel, measurement.ReferenceChannel));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Reference, measurement.Reference));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._XAxisType, (int)measurement.XAxisType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._XStart, measurement.XStart));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._XIncrement, measurement.XIncrement));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._XDimension, measurement.XDimension));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._UnitX, measurement.UnitX));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Size, measurement.Size));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Complex, measurement.Complex));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._YDimension, measurement.YDimension));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._UnitY, measurement.UnitY));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._AverageType, (int)measurement.AverageType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._AveragingParameter, measurement.AveragingParameter));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Averages, measurement.Averages));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Overlap, measurement.Overlap));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._WindowType, (int)measurement.WindowType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._WindowParameter, measurement.WindowParameter));
            // Time is stored as text in sortable year-first form, without fractional seconds or
            // time zone.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._MeasurementTime, measurement.MeasurementTime.ToString("yyyy-MM-dd HH:mm:ss")));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._TestId, measurement.TestId));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._FunctionQualifier, measurement.FunctionQualifier));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._AcousticWeighting, measurement.AcousticWeighting));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Environment, measurement.Environment));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._UserId, measurement.UserId));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Order, measurement.Order));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._RPM, measurement.RPM));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Z, measurement.Z));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._ZDimension, measurement.ZDimension));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._UnitZ, measurement.UnitZ));
            // This parameter is bound from ForceExponentialParameter, which is also bound under
            // _ForceExponentialParameter further down, so both columns receive the same value.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._winForceExponentialParameter, measurement.ForceExponentialParameter));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._BandwidthCorrectionFactor, measurement.BandwidthCorrectionFactor));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._OctaveType, measurement.OctaveType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Power, measurement.Power));
            // Overload is also cast to int before binding, like the other enum-typed values.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Overload, (int)measurement.Overload));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._StorageUnitX, measurement.StorageUnitX));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._StorageUnitY, measurement.StorageUnitY));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._ClsidLoader, measurement.ClsidLoader));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._ChannelFileID, measurement.ChannelFileID));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._IsUncompleted, measurement.IsUncompleted));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._IsUsefullData, measurement.IsUsefullData));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._CompressionFactor, measurement.CompressionFactor));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._CheckOnUnicId, measurement.CheckOnUnicId));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._FileSamples, measurement.FileSamples));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Usage, (int)measurement.Usage));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._SoftwareRevision, measurement.SoftwareRevision));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._OriginWorkspace, measurement.OriginWorkspace));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._dBRef, measurement.dBRef));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._WeightingType, (int)measurement.WeightingType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._ForceExponentialParameter, measurement.ForceExponentialParameter));
            // Throws if SignalRange is not a CNetSignalRange; the outer catch then logs it and
            // returns false.
            byte[] blob = ((CNetSignalRange)measurement.SignalRange).WriteBlob();
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._SignalRange, blob));
            // The Parameters column is always written empty.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Parameters, string.Empty));
            // The three array columns take their values from the measurement's GetDatabase
            // members, in whatever form those members return.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._XArray, measurement.GetDatabaseXArray));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._YRealArray, measurement.GetDatabaseYRealArray));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._YImagArray, measurement.GetDatabaseYImagArray));
            // Only a SQLiteException leads to the workspace retry. Any other exception from the
            // first insert goes straight to the outer catch and returns false.
            try
            {
                // Any SQLite error here, not only a missing workspace, takes the retry path. In
                // that case the method returns true only if both the workspace insert and the
                // second measurement insert succeed.
                command.ExecuteNonQuery();
            }
            catch (SQLiteException)
            {
                // With foreign keys on, a missing workspace row makes the insert fail, so the
                // workspace is created before retrying.
                using (SQLiteCommand cmdWorkspace = command.Connection.CreateCommand())
                {
                    // The workspace insert statement comes from SQLiteWorkspace, and its four
                    // placeholders are bound by the parameters added next.
                    cmdWorkspace.CommandText = SQLiteWorkspace.insertWorkspace;
                    // The version stored for the workspace comes from DBH.VersionWorkspace, not
                    // from the measurement.
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns._VersionNumber, DBH.VersionWorkspace));
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns._Id, workspaceId));
                    // The project id comes from the reference database, not from the file at
                    // fullPathName.
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns._ProjectId, DBH.GetDatabaseProjectIdFromReferenceDB()));
                    // The name passed to InsertMeasurement becomes the workspace name for the new
                    // row.
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns._Name, workspaceName));
                    // If this insert throws, the measurement insert is not tried again, and the
                    // outer catch returns false.
                    cmdWorkspace.ExecuteNonQuery();
                    cmdWorkspace.Transaction = command.Transaction;
                }

                // Any failure of this retry goes to the outer catch, which logs it and returns
                // false.
                command.ExecuteNonQuery();

                // The retry succeeded, so the measurement row and the new workspace row both sit
                // in the caller's open transaction until InsertMeasurement commits.
                return true;
            }

            // Reached when the first insert succeeds. True here still means nothing is saved yet,
            // because the commit happens in InsertMeasurement.
            return true;
        }
        catch (Exception e)
        {
            Logger.Error(e);
            // Both return-true paths above sit inside the try, so false comes only from this
            // catch.
            return false;
        }
    }

    /// <summary>
    /// Deletes a measurement from the tube-specific sqlite database (project folder)
    /// </summary>
    /// <param name="measurementId">The id of the measurement, which shall be deleted</param>
    public static void DeleteMeasurement(string measurementId, string fullPathName)
    {
        // As in UpdateMeasurementName, failures are only logged, so the caller cannot tell whether
        // the row was removed.
        try
        {
            // Foreign keys are on for this connection, so constraints declared on other tables are
            // enforced for this delete. An unknown id deletes nothing and raises no error.
            using (SQLiteConnection connection = new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
            {
                connection.Open();
                using (SQLiteTransaction transaction = connection.BeginTransaction())
                {
                    using (SQLiteCommand command = connection.CreateCommand())
                    {
                        // The message is logged before the delete runs, so it appears in the log
                        // even when the delete fails.
                        Logger.Debug(string.Format("Delete measurement with id {0}", measurementId));
                        command.Transaction = transaction;
                        command.CommandText = DeleteQueryMeasurements;
                        command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns._Id, measurementId));
                        // The number of deleted rows is not checked. A missing id leaves the table
                        // unchanged, and the commit still runs.
                        command.ExecuteNonQuery();
                    }
                    // The delete becomes permanent only here. An exception before this point means
                    // the transaction is disposed without Commit and the row stays.
                    transaction.Commit();
                }
            }
        }
        catch (Exception e)
        {
            // Errors caught here include constraint violations raised under the foreign-key
            // setting. They are logged and not rethrown.
            Logger.Error(e);
        }
    }
}
}
