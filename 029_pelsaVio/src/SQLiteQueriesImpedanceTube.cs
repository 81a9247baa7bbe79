using System;
using System.ComponentModel;
using System.Data.SQLite;
using System.Diagnostics;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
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
                                                                Database.MeasurementsColumns.Name,
                                                                Database.MeasurementsColumns.Id,
								                                Database.Table.Measurements);

    private static readonly string DeleteQueryMeasurements = string.Format("DELETE FROM {0} WHERE {1}=@{1}",
								                                    Database.Table.Measurements,
                                                                    Database.MeasurementsColumns.Id);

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
                        Logger.Debug(string.Format("Set name = {0} for measurement with id {1}", name, measurementId));
                        cmd.Transaction = trans;
                        cmd.CommandText = UpdateQueryName;
                        cmd.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Name, name));
                        cmd.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Id, measurementId));
                        cmd.ExecuteNonQuery();
                    }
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
        try
        {
            // Uses a smaller cache size than the other helpers.
            var conn = new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=1000;", fullPathName), true);
            conn.Open();
            var trans = conn.BeginTransaction();
            var cmd = conn.CreateCommand();
            cmd.Transaction = trans;
            // The returned value passes straight to the caller; the commit happens either way.
            var result = CreateInsertOrUpdateMeasurementCommand(workspaceId, workspaceName, measurement, cmd);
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
        try
        {
            // The insert statement is defined elsewhere; every placeholder it contains must be
            // bound below.
            command.CommandText = SQLiteQueriesImportText.InsertQueryMeasurement;
            command.Parameters.Add(new SQLiteParameter("@" + Database.ComponentsColumns.Flags, ProjectBrowserHelper.FlagsDefaultValue));


            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Version, measurement.VersionNumber));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Id, measurement.Id));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Workspace, workspaceId));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Name, measurement.Name));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.MeasurementFunctionType, (int)measurement.FunctionType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.RespDofNegative, measurement.RespDofNegative));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.ResponseChannel, measurement.ResponseChannel));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Response, measurement.Response));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.ReferenceChannel, measurement.ReferenceChannel));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Reference, measurement.Reference));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.XAxisType, (int)measurement.XAxisType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.XStart, measurement.XStart));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.XIncrement, measurement.XIncrement));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.XDimension, measurement.XDimension));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Unit, measurement.UnitX));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Size, measurement.Size));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Complex, measurement.Complex));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.YDimension, measurement.YDimension));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.UnitY, measurement.UnitY));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.AverageType, (int)measurement.AverageType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.AveragingParameter, measurement.AveragingParameter));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Averages, measurement.Averages));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Overlap, measurement.Overlap));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.WindowType, (int)measurement.WindowType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.WindowParameter, measurement.WindowParameter));
            // Time is stored as text in sortable year-first form, without fractional seconds or
            // time zone.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.MeasurementTime, measurement.MeasurementTime.ToString("yyyy-MM-dd HH:mm:ss")));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.TestId, measurement.TestId));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.FunctionQualifier, measurement.FunctionQualifier));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.AcousticWeighting, measurement.AcousticWeighting));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Environment, measurement.Environment));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.UserId, measurement.UserId));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.FuncOrder, measurement.Order));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Rpm, measurement.RPM));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Z, measurement.Z));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.ZDimension, measurement.ZDimension));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.UnitZ, measurement.UnitZ));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.ForceExponentialParameter, measurement.ForceExponentialParameter));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.BandwidthCorrectionFactor, measurement.BandwidthCorrectionFactor));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.OctaveDecimation, measurement.OctaveType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Power, measurement.Power));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Overload, (int)measurement.Overload));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.StorageUnitX, measurement.StorageUnitX));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.StorageUnitY, measurement.StorageUnitY));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.ClsidLoader, measurement.ClsidLoader));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.ChannelFileID, measurement.ChannelFileID));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.IsUncompleted, measurement.IsUncompleted));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.IsUsefullData, measurement.IsUsefullData));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.CompressionFactor, measurement.CompressionFactor));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.CheckOnUnicId, measurement.CheckOnUnicId));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.FileSamples, measurement.FileSamples));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.MeasurementUsage, (int)measurement.Usage));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.SoftwareRevision, measurement.SoftwareRevision));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.OriginWorkspace, measurement.OriginWorkspace));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.DBRef, measurement.dBRef));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.WeightingType, (int)measurement.WeightingType));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.WeightingParam, measurement.ForceExponentialParameter));
            // Throws if SignalRange is not a CNetSignalRange; the outer catch then logs it and
            // returns false.
            byte[] blob = ((CNetSignalRange)measurement.SignalRange).WriteBlob();
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.SignalRange, blob));
            // The Parameters column is always written empty.
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Parameters, string.Empty));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.XArray, measurement.GetDatabaseXArray));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.YRealArray, measurement.GetDatabaseYRealArray));
            command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.YImagArray, measurement.GetDatabaseYImagArray));
            try
            {
                command.ExecuteNonQuery();
            }
            catch (SQLiteException)
            {
                // With foreign keys on, a missing workspace row makes the insert fail, so the
                // workspace is created before retrying.
                using (SQLiteCommand cmdWorkspace = command.Connection.CreateCommand())
                {
                    cmdWorkspace.CommandText = SQLiteWorkspace.insertWorkspace;
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns.Version, DBH.VersionWorkspace));
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns.Id, workspaceId));
                    // The project id comes from the reference database, not from the file at
                    // fullPathName.
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns.Project, DBH.GetDatabaseProjectIdFromReferenceDB()));
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns.Name, workspaceName));
                    cmdWorkspace.Parameters.Add(new SQLiteParameter("@" + Database.WorkspacesColumns.Description, workspaceName));
                    cmdWorkspace.ExecuteNonQuery();
                    cmdWorkspace.Transaction = command.Transaction;
                }

                // Any failure of this retry goes to the outer catch, which logs it and returns
                // false.
                command.ExecuteNonQuery();

                return true;
            }

            return false;
        }
        catch (Exception e)
        {
            Logger.Error(e);
            return false;
        }
    }

    /// <summary>
    /// Deletes a measurement from the tube-specific sqlite database (project folder)
    /// </summary>
    /// <param name="measurementId">The id of the measurement, which shall be deleted</param>
    public static void DeleteMeasurement(string measurementId, string fullPathName)
    {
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
                        Logger.Debug(string.Format("Delete measurement with id {0}", measurementId));
                        command.Transaction = transaction;
                        command.CommandText = DeleteQueryMeasurements;
                        command.Parameters.Add(new SQLiteParameter("@" + Database.MeasurementsColumns.Id, measurementId));
                        command.ExecuteNonQuery();
                    }
                    transaction.Commit();
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error(e);
        }
    }
}
}
