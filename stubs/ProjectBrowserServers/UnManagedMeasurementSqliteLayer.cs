// Stand-in for the COM server "UnManagedMeasurementSqlite.Layer", the recorder layer that the
// project browser asks to check recorder files and to link them into a project database. The
// checks and the import hand on to the project's own recorder-file reader (CALDAZA.SOLROTOR.Data.
// Recording.SOT), which fills the Recorders and RecorderChannels rows, written with parameters.
// Making a recording from measurements and writing overview/UFF files belong to the outside
// component and are not rebuilt: those calls report that nothing was made.
using System;
using System.Data;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using CALDAZA.SOLROTOR.Data.Recording;
using ELSAVIO.Common.Database;

namespace UnManagedMeasurementSqlite
{
    [ComVisible(true)]
    [Guid("FF3DBF71-C2FE-4BBE-BD77-899E9175B472")]
    [ProgId("UnManagedMeasurementSqlite.Layer")]
    public class Layer
    {
        private SQLiteConnection connection;
        private SQLiteTransaction transaction;

        public bool IsOpen => connection != null && connection.State == ConnectionState.Open;

        /// <summary>True when the file is a recorder whose records can be linked.</summary>
        public bool IsValidRecorderFile(string recorderFile, ref int recordCount, ref int timeblocks)
        {
            try
            {
                var recorders = new DataTable();
                foreach (RecordersColumns column in Enum.GetValues(typeof(RecordersColumns)))
                    recorders.Columns.Add(column.ToString(), typeof(object));
                using (var recorder = new SOT(recorderFile))
                {
                    recorder.ReadConfiguration();
                    recorder.GetRecorders(recorders, string.Empty);
                }
                recordCount = Convert.ToInt32(recorders.Rows[0][RecordersColumns._NumberOfMeasurements.ToString()]);
                timeblocks = Convert.ToInt32(recorders.Rows[0][RecordersColumns._BlockSizeOfMeasurement.ToString()]);
                return recordCount > 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Open(string database)
        {
            connection = new SQLiteConnection($"Data Source={database};Foreign Keys=True");
            connection.Open();
        }

        // Deferred: the write lock comes with the first import, since the browser deletes the rows of
        // a recorder it replaces over its own connection after the transaction has begun.
        public void BeginTransaction() => transaction = connection.BeginTransaction(true);

        /// <summary>Adds the recorder file and its input channels to the workspace.</summary>
        public bool ImportRecorder(string workspaceId, string recorderFile)
        {
            try
            {
                DataTable recorders = Schema(Table.Recorders), channels = Schema(Table.RecorderChannels);
                using (var recorder = new SOT(recorderFile))
                {
                    recorder.ReadConfiguration();
                    recorder.GetRecorders(recorders, workspaceId);
                    recorder.GetRecorderChannels(channels, recorders.Rows[0][RecordersColumns._Id.ToString()].ToString());
                }
                Insert(recorders);
                Insert(channels);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Commit() => transaction?.Commit();

        public void Rollback() => transaction?.Rollback();

        public void Close()
        {
            transaction?.Dispose();
            transaction = null;
            connection?.Dispose();
            connection = null;
        }

        public bool MakeRecorder(ref string recorderFile) => false;

        public bool GenerateRecorderOverview(string recorderFile, int pages) => false;

        private DataTable Schema(Table table)
        {
            var dataTable = new DataTable(table.ToString());
            using (var adapter = new SQLiteDataAdapter($"select * from [{table}] where 0", connection))
                adapter.FillSchema(dataTable, SchemaType.Source);
            foreach (DataColumn column in dataTable.Columns)
                column.AllowDBNull = true;
            return dataTable;
        }

        private void Insert(DataTable dataTable)
        {
            using (var adapter = new SQLiteDataAdapter($"select * from [{dataTable.TableName}] where 0", connection))
            using (var builder = new SQLiteCommandBuilder(adapter))
            {
                adapter.InsertCommand = builder.GetInsertCommand();
                adapter.InsertCommand.Transaction = transaction;
                adapter.Update(dataTable);
            }
        }
    }
}
