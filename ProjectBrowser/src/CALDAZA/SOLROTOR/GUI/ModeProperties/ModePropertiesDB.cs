/*
 * Holds a lazily created single instance with a DataSet of mode data read from a SQLite project
 * database. FillDataSet(ClientData) passes the new client data to CurrModesViewerData. Only when
 * that reports new data does it clear the DataSet and refill the Shapes, Participations and Modes
 * tables, using the database path and first id that CurrModesViewerData holds. Each table is
 * filled by its own parameterised select over a fresh connection. It is then exposed through the
 * public table properties and registered by name in the table and default-view dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Data.SQLite;

using CALDAZA.SOLROTOR.Common.IPCM.Data;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;

namespace CALDAZA.SOLROTOR.GUI.ModeProperties
{
    public class ModePropertiesDB : IDisposable
    {
        public static ModePropertiesDB Instance
        {
            get { return _instance.Value; }
        }

        private readonly ClientData CurrModesViewerData = new ClientData();

        #region DataSet Definition
        private bool disposed = false;
        public DataSet ModePropertiesDataSet { get; private set; }
        public DataTable ShapesDataTable { get; private set; }
        public DataTable ParticipationsDataTable { get; private set; }
        public DataTable ModesDataTable { get; private set; }

        private Dictionary<string, DataTable> DataTables { get; set; }

        private Dictionary<string, DataView> DataTableDefaultViews { get; set; }

        private static readonly IReadOnlyDictionary<string, string> SelectStatements = new Dictionary<string, string>
        {
            {Table.Shapes.ToString(), String.Format("select {3}, {4}, {5}, {6}, {7}, {1}, {2} from {0} where {2} = @id order by {3} asc",
                Table.Shapes, ShapesColumns._Id, ShapesColumns._ModeId, ShapesColumns._Component, 
                ShapesColumns._Node, ShapesColumns._Direction, ShapesColumns._Real, ShapesColumns._Imag)},
            {Table.Participations.ToString(), String.Format("select {3}, {4}, {5}, {6}, {7}, {1}, {2} from {0} where {2} = @id order by {3} asc",
                Table.Participations, ParticipationsColumns._Id, ParticipationsColumns._ModeId, ParticipationsColumns._Component,
                ParticipationsColumns._Node, ParticipationsColumns._Direction, ParticipationsColumns._Real, 
                ParticipationsColumns._Imag)},
            {Table.Modes.ToString(), String.Format("select {1}, {2} from {0} where {1} = @id",
                Table.Modes, ModesColumns._Id, ModesColumns._Description)}
        };

        public void FillDataSet(ClientData clientData)
        {
            if (CurrModesViewerData.NewData(clientData, true))
            {
                FillDataSet();
            }
        }

        //Update the datasets and tables members
        private void FillDataSet()
        {
            CreateAndFillTables();

            //Fill member data members
            ShapesDataTable = ModePropertiesDataSet.Tables[Table.Shapes.ToString()];
            ParticipationsDataTable = ModePropertiesDataSet.Tables[Table.Participations.ToString()];
            ModesDataTable = ModePropertiesDataSet.Tables[Table.Modes.ToString()];
        }

        //Create and fill a new data table with the new compound id set data
        private void CreateAndFillTables()
        {
            // Clear removes the rows of every table but keeps their columns, so the Fill calls
            // that follow do not add to rows left from an earlier id.
            ModePropertiesDataSet.Clear();

            foreach (var keyValuePair in SelectStatements)
            {
                // Every table is loaded for the first id only; an empty ListOfIds makes First
                // throw InvalidOperationException.
                CreateAndFillTable(keyValuePair.Key, keyValuePair.Value, CurrModesViewerData.ListOfIds.First());
            }

            // Marks the loaded rows as unchanged, so they no longer report as added.
            ModePropertiesDataSet.AcceptChanges();
        }

        private void CreateAndFillTable(String aTableName, String aSelectStmt, String anId)
        {
            using (var conn = DBH.NewSqliteConnection(CurrModesViewerData.ProjectDatabasePath))
            {
                conn.Open();

                // A plain adapter: the viewer writes nothing, and building the write commands
                // would run the select before @id is bound.
                using (var adapter = new SQLiteDataAdapter(aSelectStmt, conn))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@id", anId);
                    // Fill creates the table on the first load and adds rows to the existing table
                    // on later loads.
                    adapter.Fill(ModePropertiesDataSet, aTableName);

                    // Overwritten on every load, so each name maps to the current table and its
                    // default view.
                    DataTables[aTableName] = ModePropertiesDataSet.Tables[aTableName];
                    DataTableDefaultViews[aTableName] = ModePropertiesDataSet.Tables[aTableName].DefaultView;
                }

                conn.Close();
            }
        }
        #endregion DataSet Definition

        #region Singleton implementation
        /// <summary>
        /// Lazy creation is thread-safe by default, so this factory runs once. It checks by
        /// reflection that the type has exactly one constructor and that this constructor is
        /// private and parameterless before invoking it.
        /// </summary>
        private static readonly Lazy<ModePropertiesDB> _instance = new Lazy<ModePropertiesDB>(() =>
        {
            var constructors = typeof(ModePropertiesDB).GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (constructors.Count() != 1)
            {
                throw new InvalidOperationException(
                    String.Format("Type {0} must have exactly one constructor.", typeof(ModePropertiesDB)));
            }

            var constructor = constructors.SingleOrDefault(c => c.GetParameters().Count() == 0 && c.IsPrivate);
            if (constructor == null)
            {
                throw new InvalidOperationException(
                    String.Format("The constructor for {0} must be private and take no parameters.", typeof(ModePropertiesDB)));
            }

            return (ModePropertiesDB)constructor.Invoke(null);
        });

        private ModePropertiesDB()
        {
            Init();
        }

        private void Init()
        {
            ModePropertiesDataSet = new DataSet("ModePropertiesDataSet");
            ModePropertiesDataSet.EnforceConstraints = true;
            DataTables = new Dictionary<String, DataTable>();
            DataTableDefaultViews = new Dictionary<String, DataView>();
        }
        #endregion singleton implementation

        /// <summary>
        /// Only sets the flag, and a second call returns at once; nothing else is released.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            //already disposed? >> do nothing, and return.
            if (disposed)
            {
                return;
            }

            // set the flag that this instance's disposal has been completed
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);

            // Suppress finalization, because the resources are disposed.
            GC.SuppressFinalize(this);
        }

        ~ModePropertiesDB()
        {
            // pass false for "disposing"; don't reference managed objects in a finalizer
            Dispose(false);
        }
    }
}
