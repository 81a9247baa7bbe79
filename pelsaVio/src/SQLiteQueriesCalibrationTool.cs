 using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using lorbeVio;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using Database = ELSAVIO.Common.Database;
using Logger = ELSAVIO.Common.Logging.Logger;

namespace pelsaVio
{
/// <summary>
/// SQLite queries used by the calibration tool
/// </summary>
public class SQLiteQueriesCalibrationTool
{
    /// <summary>
    /// Parameter names equal the column names, so "@" + column binds to these placeholders.
    /// </summary>
    private static readonly string UpdateQuerySensitivity = string.Format("UPDATE {2} SET {0}=@{0} WHERE {1}=@{1}",
                                                                Database.TransducersColumns._Sensitivity,
                                                                Database.TransducersColumns._Id,
								                                Database.Table.Transducers);

    private static readonly string UpdateQueryOffset = string.Format("UPDATE {2} SET {0}=@{0} WHERE {1}=@{1}",
                                                                Database.InputChannelsColumns._Offset,
                                                                Database.InputChannelsColumns._Id,
								                                Database.Table.InputChannels);

    /// <summary>
    /// Executes the SQL query to modify the SENSITIVITY [in mV/Pa]
    /// </summary>
    /// <param name="transducerId">The id of the transducer</param>
    /// <param name="sensitivity">The new sensitivity of the transducer</param>
    /// <param name="fullPathName">The full path of the old channel file (current project)</param>
    public static void UpdateSensitivity(string transducerId, double sensitivity, string fullPathName)
    {
        try
        {
            // Each call opens its own connection with foreign keys on. On an exception the
            // transaction is disposed without Commit, nothing is saved and the exception is logged
            // and passed on to the caller.
            using (SQLiteConnection c = new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
            {
                c.Open();
                using (SQLiteTransaction trans = c.BeginTransaction())
                {
                    using (SQLiteCommand cmd = c.CreateCommand())
                    {
                        Logger.Debug(string.Format("Set sensitivity = {0} for transducer with id {1}", sensitivity, transducerId));
                        cmd.Transaction = trans;
                        cmd.CommandText = UpdateQuerySensitivity;
                        // The value is stored as given, in mV/Pa according to the summary.
                        cmd.Parameters.Add(new SQLiteParameter("@" + Database.TransducersColumns._Sensitivity, sensitivity));
                        cmd.Parameters.Add(new SQLiteParameter("@" + Database.TransducersColumns._Id, transducerId));
                        cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error(e);
            throw;
        }
    }

    /// <summary>
    /// Executes the SQL query to modify the OFFSET [in V]
    /// </summary>
    /// <param name="inputChannelId">The id of the input channel</param>
    /// <param name="offset">The new offset of the input channel</param>
    /// <param name="fullPathName">The full path of the old channel file (current project)</param>
    public static void UpdateOffset(string inputChannelId, double offset, string fullPathName)
    {
        try
        {
            using (SQLiteConnection c = new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
            {
                c.Open();
                using (SQLiteTransaction trans = c.BeginTransaction())
                {
                    using (SQLiteCommand cmd = c.CreateCommand())
                    {
                        Logger.Debug(string.Format("Set offset = {0} for input channel with id {1}", offset, inputChannelId));
                        cmd.Transaction = trans;
                        cmd.CommandText = UpdateQueryOffset;
                        cmd.Parameters.Add(new SQLiteParameter("@" + Database.InputChannelsColumns._Offset, offset));
                        cmd.Parameters.Add(new SQLiteParameter("@" + Database.InputChannelsColumns._Id, inputChannelId));
                        cmd.ExecuteNonQuery();
                    }
                    trans.Commit();
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error(e);
            throw;
        }
    }

    /// <summary>
    /// Executes the SQL query to modify the OFFSET [in V]
    /// </summary>
    /// <param name="fullPathName">The full path of the old channel file (current project)</param>
    /// <param name="offsetValuesPerChannel">Every offset of previous channel and transducer pairs</param>
    public static void UpdateOffsets(Dictionary<InputChannelWithTransducer, List<double>> offsetValuesPerChannel, string fullPathName)
    {
        try
        {
            using (SQLiteConnection c = new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
            {
                c.Open();
                using (SQLiteTransaction trans = c.BeginTransaction())
                {
                    // All channels are written in one transaction, so either every offset is saved
                    // or none is.
                    foreach (var offsetValuesPerChannel1 in offsetValuesPerChannel)
                    {
                        using (SQLiteCommand cmd = c.CreateCommand())
                        {
                            // Mean of the collected samples, rounded to 3 decimals with midpoints
                            // away from zero. Example: 0.002, 0.004 and 0.006 give 0.004. An empty
                            // list makes Average throw, which discards the whole batch and reaches
                            // the caller.
                            var offset = Math.Round(offsetValuesPerChannel1.Value.Average(), 3, System.MidpointRounding.AwayFromZero);
                            // Only the input channel id is used; the transducer in the key is not
                            // written.
                            var inputChannelId = offsetValuesPerChannel1.Key.InputChannel.DatabaseId;
                            Logger.Debug(string.Format("Set offset = {0} for input channel with id {1}", offset, inputChannelId));
                            cmd.Transaction = trans;
                            cmd.CommandText = UpdateQueryOffset;
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.InputChannelsColumns._Offset, offset));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.InputChannelsColumns._Id, inputChannelId));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    trans.Commit();
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error(e);
            throw;
        }
    }

    public static void ResetOffsets(BindingList<InputChannelWithTransducer> InputChannelsWithTransducer, string fullPathName)
    {
        try
        {
            using (SQLiteConnection c = new SQLiteConnection(string.Format("Data Source={0};foreign keys=true;Version=3; Page Size=4096; Cache Size=10000;", fullPathName), true))
            {
                c.Open();
                using (SQLiteTransaction trans = c.BeginTransaction())
                {
                    foreach (var inputChannelWithTransducer in InputChannelsWithTransducer)
                    {
                        using (SQLiteCommand cmd = c.CreateCommand())
                        {
                            // Every listed channel is set to 0.0 in one transaction. An empty list
                            // commits without changing anything.
                            var offset = 0.0;
                            var inputChannelId = inputChannelWithTransducer.InputChannel.DatabaseId;
                            Logger.Debug(string.Format("Set offset = {0} for input channel with id {1}", offset, inputChannelId));
                            cmd.Transaction = trans;
                            cmd.CommandText = UpdateQueryOffset;
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.InputChannelsColumns._Offset, offset));
                            cmd.Parameters.Add(new SQLiteParameter("@" + Database.InputChannelsColumns._Id, inputChannelId));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    trans.Commit();
                }
            }
        }
        catch (Exception e)
        {
            Logger.Error(e);
            throw;
        }
    }
}
}
