/*
 * Keeps per-table column layout settings for a browser grid (visibility, position, header text,
 * width and flag bits), merging built-in defaults, an optional binary format file and rows stored
 * in a SQLite database. Setup clears the shared static state, presets CurrentColumnsProperties
 * from ColumnsDefaultProperties, may overlay a format file, builds the per-table binding lists,
 * then reconciles the _PersistTables and _PersistColumns tables through the delegates in
 * _TasksSetup, which all work on the static Session connection. User edits arrive through Position
 * and Width, set ModifiedPersistency and are written back by Save. Measurement parameter columns,
 * marked by flag bit 16, are found in parameter blobs by MPC_Add and named with the prefix Meta_.
 * Nearly all data is static, but the lazily created Instance fills TablesUserConfigurable in its
 * constructor, so Instance must be read before static members that enumerate that list run.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading.Tasks;
using System.ComponentModel;

using pelsaVio;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Database;
using ELSAVIO.ProjectBrowser.Enums;
using CALDAZA.SOLROTOR.Common.Sorting;
using Dapper;

using DBNS = ELSAVIO.Common.Database;

namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// Singleton holder of column persistence. Instance members hold the database path and the
    /// modified and refresh flags, while the column settings, binding lists and the connection are
    /// static, so every caller shares one set of them.
    /// </summary>
    public class Persistency {
        /// <summary>
        /// Signature of the table tasks kept in _TasksSetup and _TasksSave. They take no connection
        /// argument and read the static Session instead, so Session must be open before any of them
        /// is invoked.
        /// </summary>
        private delegate void DelegateTable();

        #region __________________________________________________________________________Database_related

        /// <summary>
        /// Path of the SQLite file given to Setup; Reset replaces it, and after a failed Setup it
        /// is the empty string.
        /// </summary>
        private string Database { get; set; }
        /// <summary>
        /// Static so the static table tasks can reach it. Each method that writes assigns a new
        /// connection here inside a using block, so it is only valid within
        /// RequirementsDatabaseRelated, SaveAny and MPC_NewPropertiesSave.
        /// </summary>
        private static SQLiteConnection Session { get; set; }

        /// <summary>
        /// Tasks run by RequirementsDatabaseRelated, each in its own transaction:
        /// PrepareTable_PersistTables syncs the list of stored tables, PrepareTable_PersistColumns
        /// reconciles stored column rows with CurrentColumnsProperties.
        /// </summary>
        private static readonly Dictionary<Table, Dictionary<PerformTask, DelegateTable>> _TasksSetup =
            new Dictionary<Table, Dictionary<PerformTask, DelegateTable>>() {
                { Table._PersistTables, new Dictionary<PerformTask, DelegateTable>() {
                    { PerformTask.Prepare, PrepareTable_PersistTables } 
                }},
                { Table._PersistColumns, new Dictionary<PerformTask, DelegateTable>() {
                    { PerformTask.Prepare, PrepareTable_PersistColumns } 
                }}
            };

        /// <summary>
        /// Tasks run by SaveAny; its single entry rewrites the stored properties of every current
        /// column with the Update statement.
        /// </summary>
        private static readonly Dictionary<Table, Dictionary<PerformTask, DelegateTable>> _TasksSave =
            new Dictionary<Table, Dictionary<PerformTask, DelegateTable>>() {
                { Table._PersistColumns, new Dictionary<PerformTask, DelegateTable>() {
                    { PerformTask.Update, UpdateTable_PersistColumns } 
                }}
            };

        private static readonly Dictionary<Table, Dictionary<PerformTask, string>> _Stmts = new Dictionary<Table, Dictionary<PerformTask, string>>() {
                { Table._PersistTables, new Dictionary<PerformTask, string>() {
                    { PerformTask.Count, string.Format("select count(*) from {0}", Table._PersistTables) },
                    { PerformTask.SelectId, string.Format("select TableName from {0}", Table._PersistTables) },
                    { PerformTask.Insert, string.Format("insert into {0} values (@TableName)", Table._PersistTables) },
                    { PerformTask.Delete, string.Format("delete from {0} where TableName = @TableName", Table._PersistTables) }
                }},
                { Table._PersistColumns, new Dictionary<PerformTask, string>() {
                    { PerformTask.Count, string.Format("select count(*) from {0}", Table._PersistColumns) },
                    { PerformTask.SelectId, string.Format("select ColumnName, TableName from {0}", Table._PersistColumns) },
                    { PerformTask.Select, string.Format("select * from {0} where TableName = @TableName", Table._PersistColumns) },
                    { PerformTask.Insert, string.Format("insert into {0} values (@ColumnName, @TableName, @Flags, @Position, @ColumnText, @ColumnWidth)", Table._PersistColumns) },
                    { PerformTask.Delete, string.Format("delete from {0} where ColumnName = @ColumnName and TableName = @TableName", Table._PersistColumns) },
                    { PerformTask.Update, string.Format("update {0} set Position = @Position, ColumnText = @ColumnText, ColumnWidth = @ColumnWidth, Flags = @Flags where TableName = @TableName and ColumnName = @ColumnName", Table._PersistColumns) }
                }}
            };

        #endregion

        #region __________________________________________________________________________Table_related

        /// <summary>
        /// Binder for BinaryFormatter reads of a format file: it maps two assembly name fragments
        /// onto the assemblies loaded now and refuses any type not listed in TypesWritten.
        /// </summary>
        internal sealed class OwnBinder : SerializationBinder {
            // The types SavePersistColumnsAsync writes to a format file: a file naming any other is not read.
            private static readonly HashSet<Type> TypesWritten = new HashSet<Type>() {
                typeof(Dictionary<KeyValuePair<Table, string>, PersistColumn>), typeof(KeyValuePair<KeyValuePair<Table, string>, PersistColumn>),
                typeof(KeyValuePair<Table, string>), EqualityComparer<KeyValuePair<Table, string>>.Default.GetType(), typeof(Table), typeof(PersistColumn),
                typeof(SortableBindingList<PersistColumn>), typeof(List<PersistColumn>), typeof(ListSortDirection),
                typeof(Delegate).Assembly.GetType("System.DelegateSerializationHolder"), typeof(Delegate).Assembly.GetType("System.DelegateSerializationHolder+DelegateEntry"),
                typeof(MemberInfo).Assembly.GetType("System.Reflection.MemberInfoSerializationHolder")
            };
            /// <summary>
            /// Called by BinaryFormatter for each type named in the stream. An assembly name
            /// containing soaCommonAssembly becomes the full name of the assembly that defines
            /// Table, one containing soaProjectBrowser becomes the assembly of Persistency.
            /// </summary>
            public override Type BindToType(string anAssemblyName, string aTypeName) {
                // With neither fragment present, the stream's own assembly name is used unchanged.
                string aFullTypeName = anAssemblyName;
                if (anAssemblyName.Contains(@"soaCommonAssembly")) {
                    aFullTypeName = Assembly.GetAssembly(typeof(Table)).ToString();
                }
                else if (anAssemblyName.Contains(@"soaProjectBrowser")) {
                    aFullTypeName = Assembly.GetAssembly(typeof(Persistency)).ToString();
                }
                // Joins type and assembly as "TypeName, AssemblyFullName", the assembly-qualified
                // form Type.GetType resolves.
                Type aType = Type.GetType(string.Format("{0}, {1}", aTypeName, aFullTypeName));
                // The SerializationException propagates out of Deserialize and is caught by Load,
                // which then makes its second, rewritten attempt.
                if (!TypesWritten.Contains(aType)) {
                    throw new SerializationException(string.Format("Type '{0}' is not one of a format file.", aTypeName));
                }
                return (aType);
            }
        }
        public class PersistTables {
            public string TableName { get; private set; }
            public Table Table { get; private set; }

            /// <summary>
            /// TableName is taken from the enum value itself, so the two properties always name the
            /// same table.
            /// </summary>
            public PersistTables(Table table) {
                this.Table = table;
                this.TableName = table.ToString();
            }
        }
        /// <summary>
        /// The eight tables whose column layout is configurable and stored. _SubWorkspace has
        /// column defaults but is absent here, so it gets no _PersistTables row and no binding
        /// list.
        /// </summary>
        private static readonly Dictionary<Table, PersistTables> PersistTablesDefaults = new Dictionary<Table, PersistTables>() {
            { DBNS.Table.Measurements, new PersistTables(Table.Measurements)},
            { DBNS.Table.Modes, new PersistTables(Table.Modes)},
            { DBNS.Table.Geometries, new PersistTables(Table.Geometries)},
            { DBNS.Table.Setups, new PersistTables(Table.Setups)},
            { DBNS.Table.Layouts, new PersistTables(Table.Layouts)},
            { DBNS.Table.Recorders, new PersistTables(Table.Recorders)},
            { DBNS.Table.RecorderChannels, new PersistTables(Table.RecorderChannels)},
            { DBNS.Table.GPSTracks, new PersistTables(Table.GPSTracks)}
        };

        /// <summary>
        /// Live settings keyed by (table, column name). Reset refills it from defaults; a format
        /// file, stored database rows and MPC_Add then replace or add entries, and
        /// CurrentColumnsPropertiesToBindingLists rebuilds the grid lists from it.
        /// </summary>
        private static Dictionary<KeyValuePair<Table, string>, PersistColumn> CurrentColumnsProperties = new Dictionary<KeyValuePair<Table, string>, PersistColumn>();
        /// <summary>
        /// Filled from PersistTablesDefaults by the instance constructor, so it stays null until
        /// Instance is first read.
        /// </summary>
        public static List<PersistTables> TablesUserConfigurable { get; private set; }
        /// <summary>
        /// Table whose binding list PositionReorder renumbers; Position and
        /// PrepareTable_PersistColumns set it before a column's Position changes.
        /// </summary>
        public static Table TagSelectedTable { get; set; }

        /// <summary>
        /// Per-table lists for binding, holding only columns whose flags are neither exactly None
        /// nor exactly Hide, ordered by Position when built.
        /// </summary>
        private static Dictionary<Table, SortableBindingList<PersistColumn>> TableBindingLists = new Dictionary<Table, SortableBindingList<PersistColumn>>();
        /// <summary>
        /// Built-in columns per table: Item1 holds the flags, Item3 the header text and Item4 the
        /// width. Entries with the Ignore bit are left out of CurrentColumnsProperties, those
        /// flagged exactly Ignore are also stripped from a loaded format file, and Hide columns
        /// carry width 0.
        /// </summary>
        private static Dictionary<Table, IDictionary<string, Tuple<ColumnFlags, int, string, int>>> ColumnsDefaultProperties =
            new Dictionary<Table, IDictionary<string, Tuple<ColumnFlags, int, string, int>>>() {
                { DBNS.Table.Measurements, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { MeasurementsColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { MeasurementsColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { MeasurementsColumns._ResponseChannel.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ResponseChannel", 100) },
                    { MeasurementsColumns._Response.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Response", 100) },
                    { MeasurementsColumns._RespDofNegative.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "RespDofNegative", 100) },
                    { MeasurementsColumns._ReferenceChannel.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ReferenceChannel", 100) },
                    { MeasurementsColumns._Reference.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Reference", 100) },
                    { MeasurementsColumns._FunctionType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "FunctionType", 100) },
                    { MeasurementsColumns._OctaveType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "OctaveType", 75) },
                    { MeasurementsColumns._Size.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Size", 60) },
                    { MeasurementsColumns._XAxisType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XAxisType", 75) },
                    { MeasurementsColumns._XStart.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XStart", 75) },
                    { MeasurementsColumns._XIncrement.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XIncrement", 100) },
                    { MeasurementsColumns._XDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XDimension", 100) },
                    { MeasurementsColumns._StorageUnitX.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "StorageUnitX", 100) },
                    { MeasurementsColumns._UnitX.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitX", 75) },
                    { MeasurementsColumns._Complex.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Complex", 75) },
                    { MeasurementsColumns._YDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "YDimension", 100) },
                    { MeasurementsColumns._StorageUnitY.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "StorageUnitY", 100) },
                    { MeasurementsColumns._UnitY.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitY", 75) },
                    { MeasurementsColumns._AverageType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AverageType", 75) },
                    { MeasurementsColumns._AveragingParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AveragingParameter", 75) },
                    { MeasurementsColumns._Averages.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Averages", 60) },
                    { MeasurementsColumns._Overlap.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Overlap", 75) },
                    { MeasurementsColumns._WindowType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WindowType", 75) },
                    { MeasurementsColumns._WindowParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WindowParameter", 75) },
                    { MeasurementsColumns._MeasurementTime.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MeasurementTime", 125) },
                    { MeasurementsColumns._TestId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "TestId", 75) },
                    { MeasurementsColumns._FunctionQualifier.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "FunctionQualifier", 75) },
                    { MeasurementsColumns._AcousticWeighting.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AcousticWeighting", 75) },
                    { MeasurementsColumns._Environment.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Environment", 75) },
                    { MeasurementsColumns._UserId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UserId", 75) },
                    { MeasurementsColumns._Order.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Order", 75) },
                    { MeasurementsColumns._RPM.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "RPM", 75) },
                    { MeasurementsColumns._Z.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Z", 75) },
                    { MeasurementsColumns._ZDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "ZDimension", 75) },
                    { MeasurementsColumns._UnitZ.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitZ", 75) },
                    { MeasurementsColumns._winForceExponentialParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "winForceExponentialParameter", 75) },
                    { MeasurementsColumns._BandwidthCorrectionFactor.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "BandwidthCorrectionFactor", 75) },
                    { MeasurementsColumns._Power.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Power", 75) },
                    { MeasurementsColumns._Overload.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Overload", 75) },
                    { MeasurementsColumns._ClsidLoader.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "ClsidLoader", 75) },
                    { MeasurementsColumns._ChannelFileID.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "ChannelFileID", 75) },
                    { MeasurementsColumns._IsUncompleted.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "IsUncompleted", 75) },
                    { MeasurementsColumns._IsUsefullData.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "IsUsefullData", 75) },
                    { MeasurementsColumns._CompressionFactor.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "CompressionFactor", 75) },
                    { MeasurementsColumns._CheckOnUnicId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "CheckOnUnicId", 75) },
                    { MeasurementsColumns._FileSamples.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "FileSamples", 75) },
                    { MeasurementsColumns._Usage.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Usage", 75) },
                    { MeasurementsColumns._SoftwareRevision.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "SoftwareRevision", 75) },
                    { MeasurementsColumns._OriginWorkspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "OriginWorkspace", 75) },
                    { MeasurementsColumns._dBRef.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "dBRef", 75) },
                    { MeasurementsColumns._WeightingType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "WeightingType", 75) },
                    { MeasurementsColumns._ForceExponentialParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "ForceExponentialParameter", 75) },
                    { MeasurementsColumns._SignalRange.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "SignalRange", 75) },
                    { MeasurementsColumns._Parameters.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Parameters", 75) },
                    { MeasurementsColumns._XArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "XArray", 75) },
                    { MeasurementsColumns._YRealArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "YRealArray", 75) },
                    { MeasurementsColumns._YImagArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "YImagArray", 75) },
                    { MeasurementsColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { MeasurementsColumns._VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { MeasurementsColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { MeasurementsColumns._WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { MeasurementsColumns._GroupName.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "GroupName", 75) },
                    { MeasurementsColumns.Project.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldMEI, -1, "Project", 75) },
                    { MeasurementsColumns.Workspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldMEI, -1, "Workspace", 75) },
                    { MeasurementsColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { MeasurementsColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.Modes, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { ModesColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { ModesColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { ModesColumns._Frequency.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Frequency", 75) },
                    { ModesColumns._Damping.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Damping", 75) },
                    { ModesColumns._Type.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Type", 75) },
                    { ModesColumns._Method.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Method", 75) },
                    { ModesColumns._ModalPhaseCollinearity.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MPC", 75) },
                    { ModesColumns._MeanPhaseDeviation.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MPD", 75) },
                    { ModesColumns._ModeOvercomplexityValue.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MOV", 75) },
                    { ModesColumns._Mif.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MIF", 75) },
                    { ModesColumns._ModalAreal.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ModalAreal", 100) },
                    { ModesColumns._ModalAimag.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ModalAimag", 100) },
                    { ModesColumns._Description.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Description", 200) },
                    { ModesColumns._SoftwareRevision.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "SoftwareRevision", 75) },
                    { ModesColumns._MeasTime.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "MeasurementTime", 125) },
                    { ModesColumns._OriginWorkspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "OriginWorkspace", 75) },
                    { ModesColumns._SetNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "SetNumber", 75) },
                    { ModesColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { ModesColumns._VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { ModesColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { ModesColumns._WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { ModesColumns.Project.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldMEI, -1, "Project", 75) },
                    { ModesColumns.Workspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldMEI, -1, "Workspace", 75) },
                    { ModesColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { ModesColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.Geometries, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { GeometriesColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { GeometriesColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "NameGeo", 200) },
                    { GeometriesColumns._CoordinateType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Coordinate Type", 100) },
                    { GeometriesColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { GeometriesColumns._Components.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Components", 75) },
                    { GeometriesColumns._Lines.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Lines", 75) },
                    { GeometriesColumns._Triangles.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Triangles", 75) },
                    { GeometriesColumns._Nodes.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Nodes", 75) },
                    { GeometriesColumns._VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { GeometriesColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { GeometriesColumns._ProjectId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "ProjectId", 75) },
                    { GeometriesColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { GeometriesColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.Setups, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { SetupsColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { SetupsColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { SetupsColumns._Creator.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Type", 100) },
                    { SetupsColumns._IsDefault.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Active", 100) },
                    { SetupsColumns._IsCreatorDefault.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Type Default", 75) },
                    { SetupsColumns._WorkspacePrefixName.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Workspace Prefix Name", 75) },
                    { SetupsColumns._ParametersLayout.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Parameters Layout", 75) },
                    { SetupsColumns._GroupDataInSameWs.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Group Data in same WS", 75) },
                    { SetupsColumns._GroupChannels.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Group Channels", 75) },
                    { SetupsColumns._GroupFunctions.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Group Functions", 75) },
                    { SetupsColumns._Geometry.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Geometry", 75) },
                    { SetupsColumns._AutoMetadata.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AutoMetadata", 75) },
                    { SetupsColumns._Master.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Master", 75) },
                    { SetupsColumns._DataSource.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Data Source", 75) },
                    { SetupsColumns._DataMode.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Data Mode", 75) },
                    { SetupsColumns._Parameters.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Parameters", 75) },
                    { SetupsColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { SetupsColumns._VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { SetupsColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { SetupsColumns._ProjectId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "ProjectId", 75) },
                    { SetupsColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { SetupsColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.Layouts, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { LayoutsColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { LayoutsColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { LayoutsColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { LayoutsColumns._VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { LayoutsColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { LayoutsColumns._ProjectId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "ProjectId", 75) },
                    { LayoutsColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { LayoutsColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.Recorders, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { RecordersColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { RecordersColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { RecordersColumns._NumberOfMeasurements.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Measurements", 100) },
                    { RecordersColumns._BlockSizeOfMeasurement.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Blocksize", 75) },
                    { RecordersColumns._TimeOfMeasurement.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Time of Measurement", 125) },
                    { RecordersColumns._FullPathName.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Full Pathname", 400) },
                    { RecordersColumns._FileSize.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "File Size", 75) },
                    { RecordersColumns._OverviewFileSize.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Overview File Size", 110) },
                    { RecordersColumns._VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "VersionNumber", 75) },
                    { RecordersColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { RecordersColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { RecordersColumns._WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { RecordersColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { RecordersColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.RecorderChannels, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { RecorderChannelsColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { RecorderChannelsColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { RecorderChannelsColumns._ResponseChannel.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ResponseChannel", 100) },
                    { RecorderChannelsColumns._Response.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Response", 100) },
                    { RecorderChannelsColumns._RespDofNegative.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "RespDofNegative", 75) },
                    { RecorderChannelsColumns._ReferenceChannel.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ReferenceChannel", 100) },
                    { RecorderChannelsColumns._Reference.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Reference", 100) },
                    { RecorderChannelsColumns._FunctionType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "FunctionType", 100) },
                    { RecorderChannelsColumns._OctaveType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "OctaveType", 75) },
                    { RecorderChannelsColumns._Size.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Size", 60) },
                    { RecorderChannelsColumns._XAxisType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XAxisType", 75) },
                    { RecorderChannelsColumns._XStart.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XStart", 75) },
                    { RecorderChannelsColumns._XIncrement.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XIncrement", 75) },
                    { RecorderChannelsColumns._XDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XDimension", 100) },
                    { RecorderChannelsColumns._StorageUnitX.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "StorageUnitX", 100) },
                    { RecorderChannelsColumns._UnitX.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitX", 75) },
                    { RecorderChannelsColumns._Complex.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Complex", 75) },
                    { RecorderChannelsColumns._YDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "YDimension", 100) },
                    { RecorderChannelsColumns._StorageUnitY.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "StorageUnitY", 100) },
                    { RecorderChannelsColumns._UnitY.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitY", 75) },
                    { RecorderChannelsColumns._AverageType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AverageType", 75) },
                    { RecorderChannelsColumns._AveragingParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AveragingParameter", 75) },
                    { RecorderChannelsColumns._Averages.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Averages", 60) },
                    { RecorderChannelsColumns._Overlap.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Overlap", 75) },
                    { RecorderChannelsColumns._WindowType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WindowType", 75) },
                    { RecorderChannelsColumns._WindowParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WindowParameter", 75) },
                    { RecorderChannelsColumns._MeasurementTime.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MeasurementTime", 125) },
                    { RecorderChannelsColumns._TestId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "TestId", 75) },
                    { RecorderChannelsColumns._FunctionQualifier.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "FunctionQualifier", 75) },
                    { RecorderChannelsColumns._AcousticWeighting.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AcousticWeighting", 75) },
                    { RecorderChannelsColumns._Environment.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Environment", 75) },
                    { RecorderChannelsColumns._UserId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UserId", 75) },
                    { RecorderChannelsColumns._Order.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Order", 75) },
                    { RecorderChannelsColumns._RPM.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "RPM", 75) },
                    { RecorderChannelsColumns._Z.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Z", 75) },
                    { RecorderChannelsColumns._ZDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "ZDimension", 75) },
                    { RecorderChannelsColumns._UnitZ.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitZ", 75) },
                    { RecorderChannelsColumns._winForceExponentialParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "winForceExponentialParameter", 75) },
                    { RecorderChannelsColumns._BandwidthCorrectionFactor.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "BandwidthCorrectionFactor", 75) },
                    { RecorderChannelsColumns._Power.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Power", 75) },
                    { RecorderChannelsColumns._Overload.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Overload", 75) },
                    { RecorderChannelsColumns._ClsidLoader.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "ClsidLoader", 75) },
                    { RecorderChannelsColumns._ChannelFileID.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "ChannelFileID", 75) },
                    { RecorderChannelsColumns._IsUncompleted.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "IsUncompleted", 75) },
                    { RecorderChannelsColumns._IsUsefullData.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "IsUsefullData", 75) },
                    { RecorderChannelsColumns._CompressionFactor.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "CompressionFactor", 75) },
                    { RecorderChannelsColumns._CheckOnUnicId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "CheckOnUnicId", 75) },
                    { RecorderChannelsColumns._FileSamples.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "FileSamples", 75) },
                    { RecorderChannelsColumns._Usage.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Usage", 75) },
                    { RecorderChannelsColumns._SoftwareRevision.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "SoftwareRevision", 75) },
                    { RecorderChannelsColumns._OriginWorkspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "OriginWorkspace", 75) },
                    { RecorderChannelsColumns._dBRef.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "dBRef", 75) },
                    { RecorderChannelsColumns._WeightingType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WeightingType", 75) },
                    { RecorderChannelsColumns._ForceExponentialParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "ForceExponentialParameter", 75) },
                    { RecorderChannelsColumns._SignalRange.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "SignalRange", 75) },
                    { RecorderChannelsColumns._Parameters.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Parameters", 75) },
                    { RecorderChannelsColumns._XArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "XArray", 75) },
                    { RecorderChannelsColumns._YRealArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "YRealArray", 75) },
                    { RecorderChannelsColumns._YImagArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "YImagArray", 75) },
                    { RecorderChannelsColumns._VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { RecorderChannelsColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { RecorderChannelsColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { RecorderChannelsColumns._RecorderId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "RecorderId", 75) },
                    { RecorderChannelsColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { RecorderChannelsColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.GPSTracks, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { GPSTracksColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { GPSTracksColumns._VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { GPSTracksColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { GPSTracksColumns._WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { GPSTracksColumns._TrackPositions.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, -1, "TrackPositions", 200) },
                    { GPSTracksColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, 1, string.Empty, 55) },
                    { GPSTracksColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { GPSTracksColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { GPSTracksColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},

                { DBNS.Table._SubWorkspace, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { _SubWorkspaceColumns._Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, 1, "Id", 75) },
                    { _SubWorkspaceColumns._WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { _SubWorkspaceColumns._NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { _SubWorkspaceColumns._Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Name", 200) },
                    { _SubWorkspaceColumns._NameOfBaseTable.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameOfBaseTable", 75) },
                    { _SubWorkspaceColumns._NameOfRelatedTable.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameOfRelatedTable", 75) },
                    { _SubWorkspaceColumns._Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Flags", 75) },
                    { _SubWorkspaceColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { _SubWorkspaceColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }}
            };

        #region __________________________________________________________________________PersistColumnClass

        /// <summary>
        /// Serializable so the whole CurrentColumnsProperties dictionary can be written to and read
        /// back from a format file; INotifyPropertyChanged reports Visible, ColumnText and Position
        /// changes to bound lists.
        /// </summary>
        [Serializable]
        public class PersistColumn : INotifyPropertyChanged {
            /// <summary>
            /// Static, so BinaryFormatter does not write it into a format file; the
            /// default-properties constructor sets it.
            /// </summary>
            public static int Version { get; private set; }
            private const int _Version1 = 20150501;
            private const int _Version = 20150501;
            private bool _visible;
            private string _columnText;
            private int _position;
            private int _columnWidth;

            /// <summary>
            /// Fixed width bounds; the ColumnWidth setter does not apply them.
            /// </summary>
            public static int WidthMin { get {
                    return (25);
                }
            }
            public static int WidthMax {
                get {
                    return (2500);
                }
            }

            /// <summary>
            /// Header from ColumnsDefaultProperties, or "???" when a stored row names a column that
            /// has no default entry and no parameter bit.
            /// </summary>
            public string DefaultColumnText { get; set; }
            public string ColumnName { get; set; }
            public string TableName { get; set; }
            /// <summary>
            /// Bit 2 is the visible bit that Visible(long, bool) sets and clears, bit 16 marks a
            /// measurement parameter column; the remaining bits come from ColumnFlags.
            /// </summary>
            public long Flags { get; set; }
            /// <summary>
            /// Lookup key built by NewKeyValuePair; a column whose table or column name does not
            /// parse gets (Table.None, "").
            /// </summary>
            public KeyValuePair<Table, string> Id { get; set; }
            /// <summary>
            /// Set from IsAnEnumValue and read back by MapValue.
            /// </summary>
            public bool IsEnumValue { get; set; }
            private bool Modified { get; set; }

            /// <summary>
            /// Stores the position without renumbering other columns or raising PropertyChanged;
            /// used when a whole table is renumbered in one pass, where reordering per column would
            /// shift the values being assigned.
            /// </summary>
            public int PositionWithoutReorder { set {
                    if(value != this._position) {
                        this._position = value;
                    }
                }
            }
            /// <summary>
            /// Changing it renumbers the other columns of TagSelectedTable's binding list through
            /// PositionReorder before the new value is stored and announced.
            /// </summary>
            public int Position {
                get {
                    return (this._position);
                }
                set {
                    if(value != this._position) {
                        // Position 1 is kept for the _Request column. Any other column asked to
                        // move there keeps its position, and PositionReorder then runs with equal
                        // old and new positions, which only compacts the other columns around it.
                        if(value == 1) {
                            if(this.ColumnName != ColumnsCommonlyUsed._Request.ToString()) {
                                value = this._position;
                            }
                        }
                        // Must run while _position still holds the old value, because
                        // PositionReorder excludes the moving column by comparing against
                        // currPosition.
                        PositionReorder(_position, value);
                        this._position = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            /// <summary>
            /// Renumbers the columns of TagSelectedTable's binding list, apart from the one at
            /// currPosition and those with zero Flags, so that newPosition becomes free for the
            /// moving column. It writes _position directly, so no nested reorder or notification
            /// happens.
            /// </summary>
            private void PositionReorder(int currPosition, int newPosition) {
                int aNewPosition;
                // With no selected table, no list for it, or an empty list, nothing else is
                // renumbered and only the caller's own column moves.
                if(TagSelectedTable == Table.None || 
                    !TableBindingLists.ContainsKey(TagSelectedTable)
                    || !TableBindingLists[TagSelectedTable].Any()
                ) {
                    return;
                }
                // Other columns with nonzero Flags in position order; the column at currPosition
                // is excluded because it takes newPosition itself.
                List<PersistColumn> aBindingListByPosition = (from x in TableBindingLists[TagSelectedTable]
                                                              where x.Flags != 0
                                                              where !(x.Position == currPosition)
                                                              orderby x.Position
                                                              select x).ToList();
                // Moving left, e.g. from 4 to 2 among positions 1 to 5: the columns at 2, 3 and 5
                // become 3, 4 and 5, the column at 1 stays, and the moving column takes 2.
                if(currPosition > newPosition) {
                    aNewPosition = newPosition;
                    (from x in aBindingListByPosition where x.Position >= newPosition select x).ToList()
                        .ForEach(x => x._position = ++aNewPosition);
                }
                else {
                    // Moving right, e.g. from 2 to 4 among 1 to 5: columns at 1, 3, 4 become 1, 2,
                    // 3, the pre-increment in the next step skips 4 for the moving column, and 5
                    // stays 5.
                    aNewPosition = 1;
                    (from x in aBindingListByPosition where x.Position <= newPosition select x).ToList()
                        .ForEach(x => x._position = aNewPosition++);
                    (from x in aBindingListByPosition where x.Position > newPosition select x).ToList()
                        .ForEach(x => x._position = ++aNewPosition);
                }
            }
            /// <summary>
            /// Kept in step with bit 2 of Flags, so the stored Flags value alone carries
            /// visibility.
            /// </summary>
            public bool Visible {
                get {
                    return (this._visible);
                }
                set {
                    // Equal values change nothing and raise no event.
                    if(value != this._visible) {
                        this._visible = value;
                        this.Flags = Persistency.Visible(this.Flags, this._visible);
                        NotifyPropertyChanged();
                    }
                }
            }
            public string ColumnText {
                get {
                    return (this._columnText);
                }
                set {
                    if(value != this._columnText) {
                        this._columnText = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            /// <summary>
            /// Unlike Visible, ColumnText and Position, a width change raises no PropertyChanged.
            /// </summary>
            public int ColumnWidth {
                get {
                    return (_columnWidth);
                }
                set {
                    if(value != this._columnWidth) {
                        this._columnWidth = value;
                    }
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// CallerMemberName supplies the calling property's name, e.g. "Position", so callers
            /// pass nothing.
            /// </summary>
            private void NotifyPropertyChanged([CallerMemberName] String propertyName = "") {
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            /// <summary>
            /// Visible, text and position are applied in that order; the Position setter may
            /// renumber other columns of TagSelectedTable and revert a move to position 1.
            /// </summary>
            public void Update(bool visible, string columnText, int position, int columnWidth) {
                this.Visible = visible;
                this.ColumnText = columnText;
                this.Position = position;
                this.ColumnWidth = columnWidth;
            }

            // This constructor is used when reading the stored rows from the database
            public PersistColumn(string columnName,
                                 string tableName,
                                 long flags,
                                 long position,
                                 string columnText,
                                 int columnWidth) {
                // The parameter names and types follow the columns of the select * statement;
                // flags and position arrive as long, the type SQLite integers are read as.
                this.ColumnName = columnName;
                this.TableName = tableName;
                this.Flags = flags;
                // Narrowed to int and written to the field, so no reorder runs while stored rows
                // load.
                this._position = (int) position;
                this.ColumnText = columnText;
                this.ColumnWidth = columnWidth;
                // Placeholder kept when neither branch below supplies a default header.
                this.DefaultColumnText = @"???";
                // PBCfg.TableEnum turns the table name into its enum; that table needs an entry in
                // ColumnsDefaultProperties, otherwise the dictionary indexer throws
                // KeyNotFoundException.
                if (ColumnsDefaultProperties[ELSAVIO.Common.PBCfg.TableEnum(tableName)].ContainsKey(columnName)) {
                    this.DefaultColumnText = ColumnsDefaultProperties[ELSAVIO.Common.PBCfg.TableEnum(tableName)][columnName].Item3;
                }
                else if (Persistency.IsMeasurementParameterColumn(this.Flags)) {
                    this.DefaultColumnText = this.ColumnText;
                }
                // _visible starts false, so this assignment only changes state when bit 2 is set,
                // and Flags then keeps its stored value.
                this.Visible = Persistency.Visible(this.Flags);
                // Computed after Flags, because the parameter bit decides which table the key
                // names.
                this.Id = NewKeyValuePair(this);
                this.IsEnumValue = IsAnEnumValue(tableName, columnName);
            }

            // This constructor is used when we want to use the default properties
            // case: table creation
            internal PersistColumn(Table table, 
                                   string columnName,
                                   ColumnFlags columnFlags,
                                   int position,
                                   string columnText,
                                   int columnWidth) {
                // Flags is set first because the Visible setter derives the new Flags value from
                // the current one.
                this.Flags      = (int) columnFlags;
                this.Visible    = Persistency.Visible(columnFlags);
                this._position   = position;
                this.ColumnText = columnText;
                // Default and current header start equal for columns created from defaults.
                this.DefaultColumnText = columnText;
                this.TableName  = table.ToString();
                this.ColumnName = columnName;
                this.ColumnWidth = columnWidth;
                this.Id         = NewKeyValuePair(this);
                this.IsEnumValue = IsAnEnumValue(TableName, ColumnName);
                // Static, so each instance created this way sets the class-wide value.
                Version = _Version;
            }
            /// <summary>
            /// True only for the listed column names of Measurements, RecorderChannels, Setups,
            /// Modes and Geometries; every other table or column gives false.
            /// </summary>
            private static bool IsAnEnumValue(string aTableName, string aColumnName) {
                if(aTableName == Table.Measurements.ToString() ||
                   aTableName == Table.RecorderChannels.ToString()) {
                    // RecorderChannels has columns of the same names, such as _FunctionType and
                    // _XAxisType, so both tables are compared through the MeasurementsColumns
                    // names.
                    if(aColumnName == MeasurementsColumns._FunctionType.ToString() ||
                       aColumnName == MeasurementsColumns._XAxisType.ToString() ||
                       aColumnName == MeasurementsColumns._AverageType.ToString() ||
                       aColumnName == MeasurementsColumns._WindowType.ToString() ||
                       aColumnName == MeasurementsColumns._WeightingType.ToString()) {
                        return true;
                    }
                }
                else if(aTableName == Table.Setups.ToString()) {
                    if(aColumnName == SetupsColumns._Master.ToString() ||
                       aColumnName == SetupsColumns._DataSource.ToString() ||
                       aColumnName == SetupsColumns._DataMode.ToString()) {
                        return true;
                    }
                }
                else if(aTableName == Table.Modes.ToString()) {
                    if(aColumnName == ModesColumns._Method.ToString() ||
                       aColumnName == ModesColumns._Type.ToString()) {
                        return true;
                    }
                }
                else if(aTableName == Table.Geometries.ToString()) {
                    if(aColumnName == GeometriesColumns._CoordinateType.ToString()) {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Text form used when the object is shown as a string, e.g. "Position 3 [ Response ]".
            /// </summary>
            public override string ToString() {
                return (string.Format("Position {0} [ {1} ]", Position, ColumnText));
            }
        }
        #endregion

        #endregion
        #region __________________________________________________________________________Access

        /// <summary>
        /// The single shared instance; the first read runs the private constructor, which fills
        /// TablesUserConfigurable.
        /// </summary>
        public static Persistency Instance {
            get {
                return(_instance.Value);
            }
        }
        /// <summary>
        /// Lazy&lt;T&gt; built with only a factory uses its thread-safe mode, so concurrent first
        /// reads create one instance. The factory locates the constructor by reflection and invokes
        /// it.
        /// </summary>
        private static readonly Lazy<Persistency> _instance = new Lazy<Persistency>(() => {
            const BindingFlags aConstructorLookup = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo[] aConstructors = typeof(Persistency).GetConstructors(aConstructorLookup);

            // Counts all instance constructors, public or not, so adding any second constructor
            // makes the first read of Instance throw.
            if (aConstructors.Count() != 1) {
                throw new InvalidOperationException(
                    string.Format("Type {0} must have exactly one constructor.",
                    typeof(Persistency)));
            }
            // SingleOrDefault yields null when the one constructor has parameters or is not
            // private.
            var aConstructor = (
                from c in aConstructors
                where c.GetParameters().Count() == 0 && c.IsPrivate
                select c
                ).SingleOrDefault();

            if (aConstructor == null) {
                throw new InvalidOperationException(string.Format(
                "The constructor for {0} must be private and take no parameters.",
                typeof(Persistency)));
            }
            // Null passes no arguments to the parameterless constructor.
            return ((Persistency)aConstructor.Invoke(null));
        }
        );
        /// <summary>
        /// Private so only the Lazy factory creates it.
        /// </summary>
        private Persistency() {
            Init();
        }
        private void Init() {
            // Copies the PersistTables objects of the defaults into a new list used by
            // CurrentColumnsPropertiesToBindingLists.
            TablesUserConfigurable = PersistTablesDefaults.Values.ToList();
        }

        #endregion

        /// <summary>
        /// Maps header text to column name for the visible columns (bit 2) of Measurements or
        /// Modes, in Position order. Other tables get null rather than an empty dictionary. Because
        /// ColumnText is the key, two visible columns with the same header make ToDictionary throw
        /// ArgumentException. Example: visible _Name with header "Name" gives the pair "Name" to
        /// "_Name".
        /// </summary>
        public static Dictionary<string, string> GetNameTextMappingOfVisibleColumns(Table aTable) {
            if(aTable != Table.Measurements && aTable != Table.Modes) {
                return(null);
            }
            return ( 
                (from x in CurrentColumnsProperties
                 where x.Key.Key == aTable && ((x.Value.Flags & 2L) == 2L)
                 orderby x.Value.Position
                 select x).ToDictionary(x => x.Value.ColumnText, y => y.Key.Value)
            );
        }

        /// <summary>
        /// True only when the column is known and IsAnEnumValue marked it; ContainsKey is checked
        /// first, so an unknown column gives false instead of throwing.
        /// </summary>
        public static bool MapValue(Table aTable, string aColumnName) {
            var aKvp = new KeyValuePair<Table, string>(aTable, aColumnName);
            return(Persistency.CurrentColumnsProperties.ContainsKey(aKvp) && CurrentColumnsProperties[aKvp].IsEnumValue);
        }

        public static bool IsMeasurementParameterColumn(PersistColumn aPersistColumn) {
            return (IsMeasurementParameterColumn(aPersistColumn.Flags));
        }
        /// <summary>
        /// Bit test, so any flags containing 16 pass whatever other bits are set, e.g. 18 and 16
        /// both count.
        /// </summary>
        public static bool IsMeasurementParameterColumn(long columnFlags) {
            return ((columnFlags & 16L) == 16L);
        }

        /// <summary>
        /// A fixed set of Measurements columns counts as visible whatever their settings. Other
        /// columns must exist in CurrentColumnsProperties, be visible, and not be parameter
        /// columns; anything else gives false.
        /// </summary>
        public bool IsMeasurementColumnVisible(string columnName) {
            var aKvp = new KeyValuePair<Table, string>(Table.Measurements, columnName);
            if (columnName == MeasurementsColumns._NameId.ToString() ||
                columnName == MeasurementsColumns._Name.ToString() ||
                columnName == MeasurementsColumns._Flags.ToString() ||
                columnName == MeasurementsColumns._WorkspaceId.ToString() ||
                columnName == MeasurementsColumns._VersionNumber.ToString() ||
                columnName == MeasurementsColumns._FunctionType.ToString() ||
                columnName == MeasurementsColumns._Reference.ToString() ||
                columnName == MeasurementsColumns._ReferenceChannel.ToString() ||
                columnName == MeasurementsColumns._Response.ToString() ||
                columnName == MeasurementsColumns._ResponseChannel.ToString() ||
                columnName == MeasurementsColumns._MeasurementTime.ToString() ||
                columnName == MeasurementsColumns._Id.ToString() ||
                columnName == MeasurementsColumns._UserId.ToString() ||
                columnName == MeasurementsColumns._Z.ToString() ||
                columnName == MeasurementsColumns._YDimension.ToString() ||
                columnName == MeasurementsColumns._Size.ToString() ||
                columnName == MeasurementsColumns._Complex.ToString() ||
                columnName == MeasurementsColumns._XAxisType.ToString() ||
                columnName == MeasurementsColumns._Parameters.ToString() ||
                columnName == MeasurementsColumns._GroupName.ToString()
            )
            {
                return true;
            }
            else if (CurrentColumnsProperties.ContainsKey(aKvp))
            {
                PersistColumn aPersistColumn = CurrentColumnsProperties[aKvp];
                // A parameter column gives false even when it is visible.
                return aPersistColumn.Visible && !IsMeasurementParameterColumn(aPersistColumn);
            }
            return false;
        }

        /// <summary>
        /// Getter never stores: a missing table yields a fresh empty list, so items added to it are
        /// not kept. The setter replaces the table's list.
        /// </summary>
        public SortableBindingList<PersistColumn> this[Table table] {
            set {
                TableBindingLists[table] = value;
            }
            get {
                SortableBindingList<PersistColumn> aSortableBindingList;
                if (!TableBindingLists.TryGetValue(table, out aSortableBindingList)) {
                    return (new SortableBindingList<PersistColumn>());
                }
                return (aSortableBindingList);
            }
        }

        /// <summary>
        /// Bit test, so any flags containing the Ignore bits count, unlike the exact comparisons
        /// used by None and Hide.
        /// </summary>
        internal static bool Ignore(ColumnFlags columnFlags) {
            return ((columnFlags & ColumnFlags.Ignore) == ColumnFlags.Ignore);
        }
        /// <summary>
        /// The long overloads cast to ColumnFlags, so stored 64-bit flags and enum values follow
        /// the same rule.
        /// </summary>
        internal static bool Ignore(long columnFlags) {
            return (Ignore((ColumnFlags)columnFlags));
        }
        internal static bool NotIgnore(ColumnFlags columnFlags) {
            return (!((columnFlags & ColumnFlags.Ignore) == ColumnFlags.Ignore));
        }
        internal static bool NotIgnore(long columnFlags) {
            return (NotIgnore((ColumnFlags)columnFlags));
        }
        /// <summary>
        /// Exact comparisons: a value that only contains the Ignore bits among others is not equal
        /// to Ignore and passes.
        /// </summary>
        internal static bool NotIgnoreAndNotNone(ColumnFlags columnFlags) {
            return (columnFlags != ColumnFlags.Ignore && columnFlags != ColumnFlags.None);
        }
        internal static bool NotIgnoreAndNotNone(long columnFlags) {
            return (NotIgnoreAndNotNone((ColumnFlags)columnFlags));
        }
        /// <summary>
        /// Exact comparisons against Ignore and Hide, not bit tests.
        /// </summary>
        internal static bool NotIgnoreAndNotHide(ColumnFlags columnFlags) {
            return (columnFlags != ColumnFlags.Ignore && columnFlags != ColumnFlags.Hide);
        }
        /// <summary>
        /// Fails for flags exactly Ignore or exactly Hide and for any flags containing all the
        /// IgnoreProjectAndWorkspaceColumn bits; used to pick default column names.
        /// </summary>
        internal static bool NotIgnoreAndNotHideAndNotIgnoreProjectAndWorkspaceColumn(ColumnFlags columnFlags) {
            return (NotIgnoreAndNotHide(columnFlags) 
                && NotIgnoreProjectAndWorkspaceColumn(columnFlags)
            );
        }
        internal static bool NotIgnoreAndNotHide(long columnFlags) {
            return (NotIgnoreAndNotHide((ColumnFlags) columnFlags));
        }
        
        /// <summary>
        /// True only when all bits of IgnoreProjectAndWorkspaceColumn are present.
        /// </summary>
        internal static bool IgnoreProjectAndWorkspaceColumn(ColumnFlags columnFlags) {
            return ((columnFlags & ColumnFlags.IgnoreProjectAndWorkspaceColumn) 
                == ColumnFlags.IgnoreProjectAndWorkspaceColumn);
        }
        internal static bool NotIgnoreProjectAndWorkspaceColumn(ColumnFlags columnFlags) {
            return !((columnFlags & ColumnFlags.IgnoreProjectAndWorkspaceColumn) 
                == ColumnFlags.IgnoreProjectAndWorkspaceColumn);
        }

        /// <summary>
        /// Bit tests like Ignore, so other bits in the value do not matter.
        /// </summary>
        internal static bool Modifiable(ColumnFlags columnFlags) {
            return ((columnFlags & ColumnFlags.Modifiable) == ColumnFlags.Modifiable);
        }
        public static bool Modifiable(long columnFlags) {
            return (Modifiable((ColumnFlags)columnFlags));
        }
        internal static bool Editable(ColumnFlags columnFlags) {
            return ((columnFlags & ColumnFlags.Editable) == ColumnFlags.Editable);
        }
        public static bool Editable(long columnFlags) {
            return (Editable((ColumnFlags)columnFlags));
        }
        /// <summary>
        /// Bit test on ColumnFlags.Visible, as used by both PersistColumn constructors.
        /// </summary>
        internal static bool Visible(ColumnFlags columnFlags) {
            return ((columnFlags & ColumnFlags.Visible) == ColumnFlags.Visible);
        }
        public static bool Visible(long columnFlags) {
            return (Visible((ColumnFlags)columnFlags));
        }
        /// <summary>
        /// Sets or clears bit 2 and leaves the others, e.g. flags 16 with visible true gives 18,
        /// and 18 with false gives 16.
        /// </summary>
        public static long Visible(long columnFlags, bool visible) {
            if (visible) {
                return (columnFlags | 2L);
            }
            return (columnFlags & ~2L);
        }
        /// <summary>
        /// Combines a bit test (Visible) with an exact match (Hide).
        /// </summary>
        internal static bool VisibleOrHide(ColumnFlags columnFlags) {
            return (Visible(columnFlags) || Hide(columnFlags));
        }
        /// <summary>
        /// Exact equality: only a value with no other bits counts as None.
        /// </summary>
        internal static bool None(ColumnFlags columnFlags) {
            return ((columnFlags == ColumnFlags.None));
        }
        public static bool None(long columnFlags) {
            return (None((ColumnFlags)columnFlags));
        }
        /// <summary>
        /// Exact equality, so Hide combined with any other bit does not count.
        /// </summary>
        internal static bool Hide(ColumnFlags columnFlags) {
            return ((columnFlags == ColumnFlags.Hide));
        }
        public static bool Hide(long columnFlags) {
            return (Hide((ColumnFlags)columnFlags));
        }
        /// <summary>
        /// Ignore is a bit test here, None an exact match.
        /// </summary>
        internal static bool IgnoreOrNone(ColumnFlags columnFlags) {
            return (Ignore(columnFlags) || None(columnFlags));
        }
        public static bool IgnoreOrNone(long columnFlags) {
            return (IgnoreOrNone((ColumnFlags)columnFlags));
        }
        internal static bool NoneOrHide(ColumnFlags columnFlags) {
            return (None(columnFlags) || Hide(columnFlags));
        }
        public static bool NoneOrHide(long columnFlags) {
            return (NoneOrHide((ColumnFlags)columnFlags));
        }
        /// <summary>
        /// Ignore bit, or exactly None, or exactly Hide; the first-time database insert excludes
        /// columns matching this.
        /// </summary>
        internal static bool IgnoreOrNoneOrHide(ColumnFlags columnFlags) {
            return (Ignore(columnFlags) || None(columnFlags) || Hide(columnFlags));
        }
        public static bool IgnoreOrNoneOrHide(long columnFlags) {
            return (IgnoreOrNoneOrHide((ColumnFlags)columnFlags));
        }
        /// <summary>
        /// Configurable means no Ignore bit and neither exactly None nor exactly Hide;
        /// PrepareTable_PersistColumns uses this to choose which columns must have a stored row.
        /// </summary>
        internal static bool UserConfigurable(ColumnFlags columnFlags) {
            return (!IgnoreOrNoneOrHide(columnFlags));
        }
        public static bool UserConfigurable(long columnFlags) {
            return (UserConfigurable((ColumnFlags)columnFlags));
        }

        /// <summary>
        /// Rebuilds all column state for databasePath, and the order matters: Reset presets
        /// defaults, a format file may then overwrite them, binding lists must exist before the
        /// database step because new columns placed there reorder through them, and stored rows
        /// applied last replace matching settings. Any exception is logged, the state falls back to
        /// defaults and false is returned.
        /// </summary>
        public bool Setup(string databasePath, bool isNewMaster) {
            try {
                Reset(databasePath, isNewMaster);

                ColumnPropertiesFromFile(isNewMaster);

                CurrentColumnsPropertiesToBindingLists();

                RequirementsDatabaseRelated();

                // Writes any change marked during the steps above through the Update statements.
                if(ModifiedPersistency) {
                    Save();
                }
                // Cleared because the lists built above already reflect the data; Save sets it
                // again after a write.
                this.RefreshProjectBrowser = false;
                return (true);
            }
            catch (Exception ex) {
                Logger.Error(string.Format("Exception while preparing database {0} for columns persistency.",
                    databasePath), ex);
                // Falls back to a defaults-only state with an empty database path.
                Reset(string.Empty, true);
                return (false);
            }
        }
        /// <summary>
        /// Static rebuild used after each load and reconciliation. Each configurable table gets a
        /// new list of its columns that are neither exactly None nor exactly Hide, in Position
        /// order, with AllowNew set. TablesUserConfigurable must already be filled, which the
        /// constructor of Instance does.
        /// </summary>
        private static void CurrentColumnsPropertiesToBindingLists () {
            foreach (PersistTables aPersistTable in TablesUserConfigurable) {
                var aBindingListByPosition = (from x in CurrentColumnsProperties 
                                              where x.Key.Key == aPersistTable.Table
                                              where !NoneOrHide(x.Value.Flags) 
                                              orderby x.Value.Position 
                                                select x.Value);
                TableBindingLists[aPersistTable.Table] =
                    new SortableBindingList<PersistColumn>(aBindingListByPosition);
                TableBindingLists[aPersistTable.Table].AllowNew = true;
            }
        }

        /// <summary>
        /// A format file is read only for a new master; otherwise only the stored database rows
        /// adjust the defaults.
        /// </summary>
        private void ColumnPropertiesFromFile(bool isNewMaster) {
            if (isNewMaster) {
                // Empty when the option status matches no case; File.Exists returns false for an
                // empty path, so nothing is loaded.
                string aPathPreferences = UseFormatFile();
                if (File.Exists(aPathPreferences)) {
                    LoadPersistColumns(aPathPreferences, KindOfLoad.AutoInitiated);
                }
            }
        }
        /// <summary>
        /// Chooses the format file from the option status: the user defaults file, a user-defined
        /// file, or the latest file; any other status yields the empty string.
        /// </summary>
        private static string UseFormatFile() {
            string aPathPreferences = string.Empty;
            switch (XMLUse.Current.OptionDefaultBrowserFormatStatus) {
                case XMLUse.Status.UserDefault: {
                        aPathPreferences = RegistryItem.UserDefaultsBrowserFormatsFile;
                        break;
                    }
                case XMLUse.Status.UserDefined: {
                        aPathPreferences = XMLUse.Current.OptionUserDefinedBrowserFormatFile;
                        break;
                    }
                case XMLUse.Status.Latest: {
                        aPathPreferences = RegistryItem.LatestBrowserFormatFile;
                        break;
                    }
            };
            return (aPathPreferences);
        }

        /// <summary>
        /// Opens a connection into the shared Session and runs each setup task in its own
        /// transaction. A task that throws leaves its transaction uncommitted, which rolls back its
        /// statements, and stops the remaining tasks; the exception is logged and not rethrown, so
        /// Setup still returns true.
        /// </summary>
        private void RequirementsDatabaseRelated () {
            try {
                // The using disposes the connection afterwards, so Session must not be used once
                // the block ends.
                using (Session = DBH.NewSqliteConnection(this.Database)) {
                    Session.Open();
                    foreach(var aTask in _TasksSetup) {
                        foreach(var anOperation in aTask.Value) {
                            // Disposing an uncommitted transaction rolls it back, so only tasks
                            // that return normally are kept.
                            using(var myTransaction = Session.BeginTransaction()) {
                                anOperation.Value();
                                myTransaction.Commit();
                            }
                        }
                    }
                    Session.Close();
                }
            }
            catch (Exception ex) {
                Logger.Error(string.Format("Database '{0}' :", this.Database), ex);
            }
        }

        /// <summary>
        /// Clears all static state and presets CurrentColumnsProperties from defaults, so data of a
        /// previous database never mixes with the new one.
        /// </summary>
        private void Reset(string databasePath, bool isNewMaster) {
            this.Database = databasePath;
            // Cleared so unsaved edits made against the previous database are not written to the
            // new one.
            this.ModifiedPersistency = false;
            TableBindingLists.Clear();
            CurrentColumnsProperties.Clear();
            // Cleared so MPC_Add does not merge parameter columns read from a previous database.
            MPC_FromDatabaseProperties.Clear();
            CurrentColumnsPropertiesPresetWithDefaultProperties();
        }

        /// <summary>
        /// Writes only when a change was marked. SaveAny logs failures instead of throwing, so
        /// afterwards the modified flag is cleared and RefreshProjectBrowser set whether or not the
        /// write succeeded.
        /// </summary>
        public void Save() {
            if(!ModifiedPersistency) {
                return;
            }
            SaveAny();
            this.ModifiedPersistency = false;
            this.RefreshProjectBrowser = true;
        }
        /// <summary>
        /// Same connection and transaction pattern as RequirementsDatabaseRelated, applied to the
        /// tasks in _TasksSave.
        /// </summary>
        private void SaveAny() {
            try {
                using (Session = DBH.NewSqliteConnection(this.Database)) {
                    Session.Open();
                    foreach(var aTask in _TasksSave) {
                        foreach(var anOperation in aTask.Value) {
                            using(var myTransaction = Session.BeginTransaction()) {
                                anOperation.Value();
                                myTransaction.Commit();
                            }
                        }
                    }
                    Session.Close();
                }
            }
            catch (Exception ex) {
                Logger.Error(string.Format("Database '{0}' :", this.Database), ex);
            }
        }

        /// <summary>
        /// Set by Position, Width and a user-initiated load; cleared by Reset and by Save.
        /// </summary>
        public bool ModifiedPersistency { get; set; }
        /// <summary>
        /// Set by Save after writing, cleared at the end of Setup.
        /// </summary>
        public bool RefreshProjectBrowser { get; set; }

        /// <summary>
        /// Gives each table's columns without the Ignore bit positions 1, 2, 3 in the order the
        /// defaults are enumerated, restarting for every table. Example for Measurements: _Flags 1,
        /// _Name 2, _ResponseChannel 3; _TestId, flagged Ignore, gets no entry and uses up no
        /// position.
        /// </summary>
        private void CurrentColumnsPropertiesPresetWithDefaultProperties() {
            foreach(var aDefaultColumnsProperties in ColumnsDefaultProperties) {
                int idxPosition = 1;
                foreach(var aColumn in 
                    aDefaultColumnsProperties.Value.Where( x => !Ignore(x.Value.Item1)).ToDictionary(x => x.Key, x => x.Value)) {
                    CurrentColumnsProperties[new KeyValuePair<Table, string>(aDefaultColumnsProperties.Key, aColumn.Key)] =
                        new PersistColumn(aDefaultColumnsProperties.Key, aColumn.Key, aColumn.Value.Item1, idxPosition, 
                            aColumn.Value.Item3, aColumn.Value.Item4);
                    idxPosition++;
                }
            }
        }

        /// <summary>
        /// Key from the column's own names and flags.
        /// </summary>
        private static KeyValuePair<Table, string> NewKeyValuePair(PersistColumn aPersistColumn) {
            return (NewKeyValuePair(aPersistColumn.TableName, aPersistColumn.ColumnName, aPersistColumn.Flags));
        }
        /// <summary>
        /// Parameter columns (bit 16) are always keyed under Measurements whatever their TableName.
        /// Otherwise the table name is parsed case-insensitively, and a name that does not parse
        /// gives (Table.None, "").
        /// </summary>
        private static KeyValuePair<Table, string> NewKeyValuePair(string tableName, string columnName, long flags) {
            if (IsMeasurementParameterColumn(flags)) {
                return (new KeyValuePair<Table, string>(Table.Measurements, columnName));
            }
            Table aTable;
            if (Enum.TryParse(tableName, true, out aTable)) {
                return (NewKeyValuePair(aTable, columnName));
            }
            return (new KeyValuePair<Table,string>(Table.None,string.Empty));
        }
        /// <summary>
        /// The column counts only if its name parses, ignoring case, as a member of that table's
        /// column enum; the key keeps the name as given. Any other table, _SubWorkspace included,
        /// or an unknown column gives (Table.None, ""), so all unknown columns share that one key.
        /// </summary>
        private static KeyValuePair<Table, string> NewKeyValuePair(Table table, string columnName) {
            switch (table) {
                case Table.Measurements: {
                        MeasurementsColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.Modes: {
                        ModesColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.Geometries: {
                        GeometriesColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.Setups: {
                        SetupsColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.Layouts: {
                        LayoutsColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.Recorders: {
                        RecordersColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.RecorderChannels: {
                        RecorderChannelsColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.GPSTracks: {
                        GPSTracksColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
            }
            return(new KeyValuePair<Table,string>(Table.None,string.Empty));
        }
        /// <summary>
        /// True once CurrentColumnsPropertiesToBindingLists has built a list for the table.
        /// </summary>
        public static bool HasTableColumnSpecifications(Table table) {
            return(TableBindingLists.ContainsKey(table));
        }
        /// <summary>
        /// Names come from ColumnsDefaultProperties rather than the current settings, so user
        /// changes do not affect them; a table without a binding list gets an empty list.
        /// </summary>
        public static IList<String> GetColumnNotIgnoredAndNotHiddenNames(Table table) {
            List<string> columnNames = new List<string>();
            if (TableBindingLists.ContainsKey(table)) {
               // The ToDictionary and second Select rebuild the same keys, so the names stay in
               // default order.
               ColumnsDefaultProperties[table]
                    .Where(x => NotIgnoreAndNotHideAndNotIgnoreProjectAndWorkspaceColumn(x.Value.Item1)
                  ).Select(x => x.Key).ToDictionary(x => x, x => ColumnsDefaultProperties[table][x]).Select(x => x.Key).ToList()
                    .ForEach(x => columnNames.Add(x));
            }
            return (columnNames);
        }
        /// <summary>
        /// Joins those names with commas and no spaces; an empty list gives the empty string.
        /// </summary>
        public static String GetColumnNotIgnoredNamesAsCommaSeparatedString(Table table) {
            return(string.Join(",", GetColumnNotIgnoredAndNotHiddenNames(table)));
        }
        /// <summary>
        /// Current settings of the table that are user-configurable or exactly None or Hide,
        /// inserted in Position order; empty when the table has no binding list. An exception while
        /// filling is logged and the entries added so far are returned.
        /// </summary>
        public static Dictionary<KeyValuePair<Table,String>, PersistColumn> GetColumnsNotIgnoredPersistency(Table table) {
            Dictionary<KeyValuePair<Table, String>, PersistColumn> anOrderColumnProperties = 
                new Dictionary<KeyValuePair<Table, String>, PersistColumn>();
            if (HasTableColumnSpecifications(table)) {
                try {
                    foreach (var aProperties in CurrentColumnsProperties
                        .Where(x => x.Key.Key == table && (UserConfigurable(x.Value.Flags) || NoneOrHide(x.Value.Flags) ))
                        .OrderBy(x => x.Value.Position).ToList()) {
                           anOrderColumnProperties[aProperties.Key] = aProperties.Value;
                    }
                }
                catch (Exception ex) {
                    Logger.Error(string.Format("Exception"), ex);
                }
            }
            return (anOrderColumnProperties);
        }
        /// <summary>
        /// Names of Measurements columns with bit 16, returned only after MPC_Add has found
        /// parameter names; otherwise the list is empty. Reading Instance here creates it if
        /// needed.
        /// </summary>
        public static IList<String> MPC_GetColumnNames() {
            List<string> columnNames = new List<string>();
            if (Instance.MPC_Available) {
                columnNames = CurrentColumnsProperties
                    .Where(x => x.Key.Key == Table.Measurements)
                    .Where(x => (x.Value.Flags & 16L) != 0)
                    .Select(x => x.Value.ColumnName).ToList();
            }
            return (columnNames);
        }

        /// <summary>
        /// Stored Measurements parameter columns captured by MPC_FromDatabase; MPC_Add copies any
        /// missing ones into CurrentColumnsProperties before scanning blobs.
        /// </summary>
        private static Dictionary<KeyValuePair<Table, string>, PersistColumn> MPC_FromDatabaseProperties = new Dictionary<KeyValuePair<Table, string>, PersistColumn>();
        private static Dictionary<KeyValuePair<Table, string>, PersistColumn> PWC_FromDatabaseProperties = new Dictionary<KeyValuePair<Table, string>, PersistColumn>();

        /// <summary>
        /// Prefix for parameter column names, e.g. parameter Speed becomes column Meta_Speed.
        /// </summary>
        public static readonly string PrefixMetaData = @"Meta_";

        /// <summary>
        /// Rows of the last table given to MPC_Add whose metadata PBCfg.IsMetaDataRead reports as
        /// not yet read.
        /// </summary>
        public static List<DataRow> MPC_NewDataRows { get; private set; }

        /// <summary>
        /// Works only on a Measurements table once the Measurements binding list has columns;
        /// otherwise returns false and changes nothing. It merges stored parameter columns,
        /// collects parameter names from the Parameters blobs, and appends a column for each new
        /// name. Returns true when a blob in the table was rewritten, so the caller knows rows need
        /// saving.
        /// </summary>
        public bool MPC_Add(DataTable aDataTable) {
            // The binding list is read straight from the dictionary, so it must exist for
            // Measurements or the indexer throws.
            if (
                aDataTable.TableName != Table.Measurements.ToString()
                || !ColumnsDefaultProperties.ContainsKey(Table.Measurements)
                || !TableBindingLists[Table.Measurements].Any()
            ) {
                 return(false);
            }
            bool aNewCreated_ByteArrayToBeSaved = false;
            // Stored parameter columns come first, so names already in the database are found
            // below and not created again.
            foreach (var aKvp in MPC_FromDatabaseProperties) {
                if (!CurrentColumnsProperties.ContainsKey(aKvp.Key)) {
                    CurrentColumnsProperties[aKvp.Key] = aKvp.Value;
                }
            }
            // Index of the Parameters column in this DataTable; cells holding DBNull are skipped.
            int anIdx_LBody = PBCfg.ColumnOrdinal(MeasurementsColumns._Parameters.ToString(), aDataTable);
            List<string> aMPC_Names = new List<string>();
            MPC_NewDataRows = (from x in aDataTable.Rows.OfType<DataRow>() where !PBCfg.IsMetaDataRead(x) select x).ToList();
            foreach (DataRow aDataRow in MPC_NewDataRows) {
                if (aDataRow[anIdx_LBody] != DBNull.Value) {
                    Tuple<List<string>, byte[], bool> aTuple_MPC = 
                        ELSAVIO.Common.PBCfg.LoadMeasurementParametersBlobNamesOnly((byte[])aDataRow[anIdx_LBody], true);
                    aMPC_Names.AddRange(aTuple_MPC.Item1);
                    // Deduplicated across rows, so each name yields at most one column.
                    aMPC_Names = aMPC_Names.Distinct().ToList();
                    if (aTuple_MPC.Item3) {
                        aDataRow[anIdx_LBody] = aTuple_MPC.Item2;
                        aNewCreated_ByteArrayToBeSaved = true;
                    }
                }
            }
            // Reflects only this table: no names at all makes MPC_GetColumnNames return an empty
            // list.
            MPC_Available = aMPC_Names.Any();
            // New columns follow the current last position, e.g. a maximum of 40 gives 41, 42 and
            // so on for the new names.
            int aMaxPosition = TableBindingLists[Table.Measurements].Max(x => x.Position) + 1;
             var aMPC_PersistColumns = new Dictionary<KeyValuePair<Table, String>, PersistColumn>();
            foreach (string aName in aMPC_Names) {
                string aMetaName = string.Format("{0}{1}", PrefixMetaData,aName);
                KeyValuePair<Table, string> anId = new KeyValuePair<Table, string>(Table.Measurements, aMetaName);
                // Known names, including those merged from the database above, keep their
                // settings.
                if (!CurrentColumnsProperties.ContainsKey(anId)) {
                    // Created without the Visible flag, so new parameter columns start hidden in
                    // the grid.
                    PersistColumn aPersistColumn = new PersistColumn(Table.Measurements, aMetaName,
                        ColumnFlags.Modifiable | ColumnFlags.Editable | ColumnFlags.ParametersBlobColumn,
                        aMaxPosition++, aName, 75 );
                    CurrentColumnsProperties[anId] = aPersistColumn;
                    // Added straight to the bound list, so it appears without a rebuild.
                    TableBindingLists[Table.Measurements].Add(aPersistColumn);
                    aMPC_PersistColumns[anId] = aPersistColumn;
                }
            }
            // Only the newly created columns are inserted; an empty set writes nothing.
            MPC_NewPropertiesSave(aMPC_PersistColumns);
            return (aNewCreated_ByteArrayToBeSaved);
        }
        /// <summary>
        /// Inserts the given columns in one transaction over its own connection, assigned to
        /// Session. A failure is logged and the columns stay in memory without stored rows.
        /// </summary>
        private void MPC_NewPropertiesSave(Dictionary<KeyValuePair<Table, string>, PersistColumn> newColumnProperties) {
            if (!newColumnProperties.Any()) {
                return;
            }
            try {
                using (Session = new SQLiteConnection(
                    DBH.CreateSqliteConnectionString(this.Database, true, true, 4096, 10000, 3), true
                    )) {
                    Session.Open();
                    using (var myTransaction = Session.BeginTransaction()) {
                        // Dapper runs the Insert once per PersistColumn, binding its properties,
                        // e.g. three new columns give three inserts committed together.
                        Session.Execute(_Stmts[Table._PersistColumns][PerformTask.Insert], newColumnProperties.Values);
                        myTransaction.Commit();
                    }
                    Session.Close();
                }
            }
            catch (Exception ex) {
                Logger.Error(string.Format("Database '{0}' :", this.Database), ex);
            }
        }

        /// <summary>
        /// Set by MPC_Add from the names found in the last table.
        /// </summary>
        public bool MPC_Available { get; set; }
        public bool PWC_Available { get; set; }

        #region __________________________________________________________________________Position

        /// <summary>
        /// Handles a column move: the tags are (table, column name) keys of
        /// CurrentColumnsProperties and newPositionIndex is zero-based. Returns true, changing
        /// nothing, when the target slot is position 1 held by _Request; otherwise moves the source
        /// column, renumbers the others and marks the settings modified. A tag of another type, or
        /// an unknown source key, throws.
        /// </summary>
        public bool Position(object columnTagTarget, object columnTagSource, int newPositionIndex, Table tagSelectedTable) {
            PersistColumn aPersistColumn;

            // PositionReorder renumbers this table's list, so it is set before Position changes.
            TagSelectedTable = tagSelectedTable;

            // Index 0 is position 1.
            int aNewPosition = newPositionIndex + 1;
            // Looked up before the _Request check, so an unknown source throws even when the move
            // would be refused.
            aPersistColumn = CurrentColumnsProperties[(KeyValuePair<Table, string>)columnTagSource];
            if(aNewPosition == 1) {
                if(((KeyValuePair<Table, string>)columnTagTarget).Value == ColumnsCommonlyUsed._Request.ToString()) {
                    return true;
                }
            }
            // The setter reorders the other columns and may itself refuse position 1 for a column
            // other than _Request.
            aPersistColumn.Position = aNewPosition;
            this.ModifiedPersistency = true;
            return false;
        }
        #endregion
        #region __________________________________________________________________________Width

        /// <summary>
        /// Stores a width by column tag and marks the settings modified only when it differs; the
        /// tag must be a (table, column name) key present in CurrentColumnsProperties.
        /// </summary>
        public void Width(object columnTag, int widthNew) {
            if(CurrentColumnsProperties[(KeyValuePair<Table, string>)columnTag].ColumnWidth == widthNew) {
                return;
            }
            CurrentColumnsProperties[(KeyValuePair<Table, string>)columnTag].ColumnWidth = widthNew;
            this.ModifiedPersistency = true;
        }
        #endregion

        /// <summary>
        /// Runs inside RequirementsDatabaseRelated's transaction on Session. An empty
        /// _PersistTables receives one row per default table; otherwise stored names are matched
        /// against PersistTablesDefaults, missing ones inserted and leftovers deleted. Example:
        /// stored Measurements, Modes and Old give inserts for the six missing defaults and a
        /// delete of Old.
        /// </summary>
        private static void PrepareTable_PersistTables() {
            var aRes = (
                from x in Session.Query<long>(_Stmts[Table._PersistTables][PerformTask.Count], transaction: null, buffered: true)
                select x
                ).Single();
            if(aRes == 0) {
                // Dapper iterates the collection and runs the Insert once per PersistTables
                // object.
                Session.Execute(_Stmts[Table._PersistTables][PerformTask.Insert], PersistTablesDefaults.Values);
                return;
            }
            var anExistingIds = (
                from x in Session.Query<string>(_Stmts[Table._PersistTables][PerformTask.SelectId], transaction: null, buffered: true)
                select x).ToList();
            // match persistent data with default settings
            foreach(var anExistingId in PersistTablesDefaults) {
                string anExistingEnumId = anExistingId.Key.ToString();
                if(!anExistingIds.Contains(anExistingEnumId)) {
                    Session.Execute(_Stmts[Table._PersistTables][PerformTask.Insert], PersistTablesDefaults[anExistingId.Key]);
                }
                // Removing each matched name leaves only the names that no default has, which the
                // next loop deletes.
                anExistingIds.Remove(anExistingEnumId);
            }
            // remove expired ids
            foreach(var anExpiredId in anExistingIds) {
                // The anonymous object supplies @TableName.
                Session.Execute(_Stmts[Table._PersistTables][PerformTask.Delete], new { TableName = anExpiredId });
            }
        }

        /// <summary>
        /// Reconciles stored column rows with CurrentColumnsProperties. An empty table receives
        /// every current column that has no Ignore bit and is neither exactly None nor exactly
        /// Hide. Otherwise, for each default table, stored rows replace matching settings, stored
        /// parameter columns are added, rows of unknown columns are deleted, and configurable
        /// columns without a row are positioned, inserted and written. Each table, row and new
        /// column has its own try, so one failure is logged and the rest go on.
        /// </summary>
        private static void PrepareTable_PersistColumns() {
            var aRes = (
                from x in Session.Query<long>(_Stmts[Table._PersistColumns][PerformTask.Count], transaction: null, buffered: true)
                select x
                ).Single();
            if(aRes == 0) {
                try {
                    // Dapper runs the Insert once per selected column.
                    Session.Execute(_Stmts[Table._PersistColumns][PerformTask.Insert],
                        from x in CurrentColumnsProperties.Values
                        where !IgnoreOrNoneOrHide(x.Flags)
                        select x);
                }
                catch (Exception ex) {
                    // Logged without rethrow, so the task returns normally and its transaction is
                    // committed.
                    Logger.Error(ex);
                }
                return;
            }
            // Configurable columns before stored rows are applied; for each table, the keys still
            // pending after matching are the columns missing from the database.
            var anExistingId = CurrentColumnsProperties.Where(x => UserConfigurable(x.Value.Flags)).ToDictionary(x => x.Key, x => x.Value);
            foreach(var aTableProperty in PersistTablesDefaults) {
                try {
                    // Dapper's Query buffers by default, so the rows are read into a list that
                    // MPC_FromDatabase can enumerate again.
                    var aListOfStoredColumnProperties = (
                        from x in Session.Query<PersistColumn>(_Stmts[Table._PersistColumns][PerformTask.Select], new { TableName = aTableProperty.Value.TableName })
                        select x
                        );

                    var anExistingIdAtTable = (from x in anExistingId.Keys
                                               where x.Key == aTableProperty.Key
                                               select x).ToList();
                    // Tracks the highest stored position, so missing columns are appended after
                    // it.
                    int idxPosition = 0;
                    foreach (PersistColumn aStoredPersistColumn in aListOfStoredColumnProperties) {
                        try {
                            var anStoredId = NewKeyValuePair(aStoredPersistColumn);
                            // E.g. stored positions 3, 12 and 7 leave 12, and the first missing
                            // column then gets 13.
                            idxPosition = Math.Max(aStoredPersistColumn.Position, idxPosition);
                            if (CurrentColumnsProperties.ContainsKey(anStoredId)) {
                                // no new column
                                CurrentColumnsProperties[anStoredId] = aStoredPersistColumn;
                                anExistingIdAtTable.Remove(anStoredId);
                            }
                            else {
                                // Parameter columns have no default entry but are kept; Add throws
                                // on a key already present, which the row's catch logs.
                                if (IsMeasurementParameterColumn(aStoredPersistColumn.Flags)) {
                                    CurrentColumnsProperties.Add(anStoredId, aStoredPersistColumn);
                                    anExistingIdAtTable.Remove(anStoredId);
                                }
                                else {
                                    // A row for a column no default knows is removed from the
                                    // database.
                                    Session.Execute(_Stmts[Table._PersistColumns][PerformTask.Delete],
                                        new { ColumnName = anStoredId.Value, TableName = anStoredId.Key });
                                }
                            }
                        }
                        catch (Exception ex) {
                            Logger.Error(ex);
                        }
                    }
                    // add any new columns and save
                    foreach (var anExistingIdAtTableItem in anExistingIdAtTable) {
                        try {
                            // The Position setter below reorders through this table's binding
                            // list.
                            TagSelectedTable    = anExistingIdAtTableItem.Key;
                            // A missing _Request column takes position 1, and every other column
                            // of the table moves down one place in its current order, without
                            // reorder calls.
                            if (anExistingIdAtTableItem.Value == ColumnsCommonlyUsed._Request.ToString()) {
                                int aPosition    = 1;
                                // E.g. other columns at 1, 2, 3 become 2, 3, 4.
                                CurrentColumnsProperties[anExistingIdAtTableItem].PositionWithoutReorder    = aPosition;
                                CurrentColumnsProperties
                                    .Where(x => x.Key.Key == TagSelectedTable && x.Key.Value != anExistingIdAtTableItem.Value)
                                    .OrderBy(x => x.Value.Position).ToList()
                                    .ForEach(x => x.Value.PositionWithoutReorder = ++aPosition);
                            }
                            else {
                                // Appended after the highest stored position; the setter also
                                // renumbers the columns in the binding list.
                                CurrentColumnsProperties[anExistingIdAtTableItem].Position  = ++idxPosition;
                            }
                            // Inserts the new row, then rewrites every current column, since the
                            // positions of others may have shifted.
                            Session.Execute(_Stmts[Table._PersistColumns][PerformTask.Insert],
                                anExistingId[anExistingIdAtTableItem]);
                            UpdateTable_PersistColumns();
                        }
                        catch (Exception ex) {
                            Logger.Error(ex);
                        }
                    }
                    // Keeps the stored Measurements parameter columns for MPC_Add.
                    if (aTableProperty.Key == Table.Measurements) {
                        MPC_FromDatabase(aListOfStoredColumnProperties);
                    }
                }
                catch (Exception ex) {
                    Logger.Error(ex);
                }
            }
            // Rebuilt because stored rows replaced objects in CurrentColumnsProperties, so earlier
            // lists may still hold the replaced ones.
            CurrentColumnsPropertiesToBindingLists();
        }
        /// <summary>
        /// Keeps the parameter columns among the stored rows, keyed under Measurements by
        /// NewKeyValuePair. With none, the previous contents stay, and Reset has emptied them at
        /// the start of Setup.
        /// </summary>
        private static void MPC_FromDatabase(IEnumerable<PersistColumn> persistColumns) {
            if (
                !persistColumns.Any(x => IsMeasurementParameterColumn(x))
            ) {
                return;
            }
            MPC_FromDatabaseProperties = 
                    persistColumns.Where(x => IsMeasurementParameterColumn(x))
                    .ToDictionary(x => NewKeyValuePair(x), x => x);
        }

        /// <summary>
        /// Updates each current column's row by table and column name; a column with no row changes
        /// nothing. It uses the open Session, so it runs only inside SaveAny or
        /// PrepareTable_PersistColumns.
        /// </summary>
        private static void UpdateTable_PersistColumns() {
            foreach(var aCurrentColumnProperty in CurrentColumnsProperties) {
                Session.Execute(_Stmts[Table._PersistColumns][PerformTask.Update],
                    new
                        {
                            Position = aCurrentColumnProperty.Value.Position,
                            ColumnText = aCurrentColumnProperty.Value.ColumnText,
                            ColumnWidth = aCurrentColumnProperty.Value.ColumnWidth,
                            Flags = aCurrentColumnProperty.Value.Flags,
                            TableName = aCurrentColumnProperty.Value.TableName,
                            ColumnName = aCurrentColumnProperty.Value.ColumnName
                        }
                    );
            }
        }

        /// <summary>
        /// Load returns OK only after a failed automatic load whose message was acknowledged; the
        /// bad file is then moved to "&lt;path&gt;_backup" and the configured default file is
        /// loaded instead. Success returns None and a failed user load Cancel, so neither triggers
        /// the fallback.
        /// </summary>
        internal void LoadPersistColumns(string path, KindOfLoad kindOfLoad) { 
            if (Load(path, kindOfLoad) == DialogResult.OK) {
                BackupFile(path);
                Load(RegistryItem.ConfigDefaultsBrowserFormatsFile, KindOfLoad.RetryWithDefaultFile);
            }
        }
        /// <summary>
        /// Moves the file aside, e.g. formats to formats_backup, replacing any earlier backup first
        /// because MoveTo fails when the target exists.
        /// </summary>
        private void BackupFile(string path) {
            string aPathCopy = string.Format(@"{0}_backup", path);
            FileInfo aFileInfoOriginal = new FileInfo(path);
            FileInfo aFileInfoCopy = new FileInfo(aPathCopy);
             if (aFileInfoCopy.Exists) {
                aFileInfoCopy.Delete();
            }
             aFileInfoOriginal.MoveTo(aFileInfoCopy.FullName);    
        }

        /// <summary>
        /// Deserializes column visiblilty and positions from the specified file
        /// </summary>
        private DialogResult Load(string path, KindOfLoad kindOfLoad) {
            // Stays None on success and for a failed RetryWithDefaultFile load.
            DialogResult aResult = DialogResult.None;
            // Opened outside the try, so a missing or locked file throws to the caller before any
            // message box.
            FileStream aFileStream = new FileStream(path, System.IO.FileMode.Open,  System.IO.FileAccess.Read);
            // The binder limits which types the stream may create.
            BinaryFormatter aBinaryFormatter = new BinaryFormatter() { Binder = new OwnBinder() };
            bool aNeedToCheckCurrentColumns = false;
            try {
                Dictionary<KeyValuePair<Table, string>, PersistColumn> savedColumnsProperties = null;
                try {
                    savedColumnsProperties = (Dictionary<KeyValuePair<Table, string>, PersistColumn>)aBinaryFormatter.Deserialize(aFileStream);
                 }
                catch (Exception) {
                    try {
                        // Back to the start, since the failed attempt consumed part of the stream.
                        aFileStream.Seek(0, SeekOrigin.Begin);
                        byte[] aByteArray = new byte[aFileStream.Length];
                        aFileStream.Read(aByteArray, 0, (int)aFileStream.Length);
                        aFileStream.Close();
                        // The whole file is treated as text with the default code page, two
                        // assembly name fragments are replaced, and the bytes are rebuilt for a
                        // second attempt from memory.
                        string aStrRead = Encoding.Default.GetString(aByteArray);
                        aStrRead = aStrRead.Replace("soaCommonAssembly", " fenvaRel");
                        aStrRead = aStrRead.Replace("soaProjectBrowser", " draneTo");
                        aByteArray = Encoding.Default.GetBytes(aStrRead);
                        savedColumnsProperties =
                            (Dictionary<KeyValuePair<Table, string>, PersistColumn>)aBinaryFormatter.Deserialize(new MemoryStream(aByteArray));
                        // Success after the rewrite marks the file to be saved again in the
                        // current form.
                        aNeedToCheckCurrentColumns = true;
                    }
                    catch (Exception exFinally) {
                        // Both attempts failed: savedColumnsProperties stays null, and
                        // CheckColumnProperties throws on it, which sends control to the outer
                        // catch and its message.
                        Logger.Error(exFinally);
                    }
                }
                // OR-ed, so any repair of the loaded data or any entry unknown to the defaults
                // makes the file be rewritten.
                aNeedToCheckCurrentColumns |= CheckColumnProperties(ref savedColumnsProperties);
                aNeedToCheckCurrentColumns |= CurrentColumnsPropertiesUpdate(savedColumnsProperties);
                // Only a user-initiated load forces the loaded settings into the database;
                // otherwise Save returns at once unless something else marked a change.
                this.ModifiedPersistency |= kindOfLoad == KindOfLoad.UserInitiated;
                Save();
            }
            catch (Exception ex) {
                Logger.Error(string.Format(@"Failed to deserialize file '{0}'.", path), ex);
                const string MESSAGE_TITLE = "Loading Column Properties";
                const string MSG = "Improper configuration file";
                // A user load shows an error box and returns Cancel; an automatic load shows an
                // information box whose OK answer makes LoadPersistColumns fall back to the
                // default file.
                if (kindOfLoad == KindOfLoad.UserInitiated) {
                    string aMsg = string.Format("{0} ({1}).", MSG, path);
                    MessageBox.Show(MainWin32Window.Get(), aMsg, MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    aResult = DialogResult.Cancel;
                }
                else if (kindOfLoad == KindOfLoad.AutoInitiated) {
                    // DefaultDesktopOnly shows the box on the active desktop without an owner
                    // window.
                    aResult = MessageBox.Show(string.Format("{0} ({1}).{2}{2}A default configuration will be used.", MSG, path, System.Environment.NewLine), 
                        MESSAGE_TITLE, MessageBoxButtons.OK,
                        MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            finally {
                // Closing an already closed FileStream has no effect, so this is safe after the
                // early close above.
                aFileStream.Close();
                // The rewrite runs on a thread pool task that is not awaited; a default file being
                // retried is never rewritten.
                if (aNeedToCheckCurrentColumns && kindOfLoad != KindOfLoad.RetryWithDefaultFile) {
                    SavePersistColumnsAsync(path).ConfigureAwait(false);
                }
            }
            // Runs whether or not the load succeeded, so the lists always match
            // CurrentColumnsProperties.
            CurrentColumnsPropertiesToBindingLists();
            return (aResult);
        }

        /// <summary>
        /// Repairs a loaded dictionary and returns true if anything changed; ref is needed because
        /// re-keying builds a new dictionary that replaces the caller's.
        /// </summary>
        private static bool CheckColumnProperties(ref Dictionary<KeyValuePair<Table, string>, PersistColumn> savedColumnsProperties) {
            bool aModified = false;
            // paranoic check
            if (savedColumnsProperties.Where(x => x.Key.Key.ToString() != x.Value.TableName).Any()) {
                aModified = true;
                var aNewIds = new Dictionary<KeyValuePair<Table, string>, PersistColumn>();
                Table aTable;
                foreach (var anException in savedColumnsProperties) {
                    // This parse is case-sensitive, unlike the one in NewKeyValuePair.
                    if (Enum.TryParse<Table>(anException.Value.TableName, out aTable)) {
                        if(PersistTablesDefaults.ContainsKey(aTable)) {
                            anException.Value.Id = new KeyValuePair<Table, string>(aTable, anException.Key.Value);
                            aNewIds.Add(anException.Value.Id, anException.Value);
                        }
                    }
                }
                savedColumnsProperties = aNewIds; 
            }
            // Columns whose default flags are exactly Ignore are removed from the loaded set.
            foreach (var aDefaultColumnsProperties in ColumnsDefaultProperties) {
                foreach (var aColumn in
                    aDefaultColumnsProperties.Value.Where(x => x.Value.Item1 == ColumnFlags.Ignore).Select(X => X.Key).ToList()) {
                    // Builds the key the same way stored columns are keyed, so the lookup can
                    // match.
                    var anId = NewKeyValuePair(aDefaultColumnsProperties.Key, aColumn);
                    if (savedColumnsProperties.ContainsKey(anId)) {
                        savedColumnsProperties.Remove(anId);
                        aModified = true;
                    }
                }
            }
            // Id's with neither Ignore nor None but Position is 0
            var anExpiredUnused1 = savedColumnsProperties.Where(x => x.Value.Flags != 0 && x.Value.Position == 0).Select(x => x.Key.Key).Distinct().ToList();
            aModified |= anExpiredUnused1.Any();
            foreach (var aTable in anExpiredUnused1) {
                int position = 1;
                savedColumnsProperties.Where(x => x.Value.Flags != 0 && x.Key.Key == aTable).OrderBy(x => x.Value.Position).ToList()
                    .ForEach(x => x.Value.PositionWithoutReorder = position++);
            }
            return(aModified);
        }

        /// <summary>
        /// Copies loaded settings into CurrentColumnsProperties: known keys are replaced, keys that
        /// defaults know are added, and others are skipped but reported. Then any table other than
        /// _SubWorkspace whose positions are not exactly 1 to n is renumbered. Returns true on a
        /// skipped key or a renumbering.
        /// </summary>
        private bool CurrentColumnsPropertiesUpdate (Dictionary<KeyValuePair<Table, string>, PersistColumn> savedColumnsProperties) {
            bool aHasNewEntry = false;
            // update from serialized file to current...default properties
            foreach(var savedColumnsProperty in savedColumnsProperties) {
                try {
                    if (CurrentColumnsProperties.ContainsKey(savedColumnsProperty.Key)) {
                        CurrentColumnsProperties[savedColumnsProperty.Key] = savedColumnsProperty.Value;
                    } 
                    else if (ColumnsDefaultProperties.ContainsKey(savedColumnsProperty.Key.Key) &&
                        ColumnsDefaultProperties[savedColumnsProperty.Key.Key].ContainsKey(savedColumnsProperty.Key.Value)) {
                        CurrentColumnsProperties.Add(savedColumnsProperty.Key, savedColumnsProperty.Value);
                    }
                    else {
                        aHasNewEntry = true;
                    }
                }
                catch (Exception ex) {
                    Logger.Error(ex);
                }
            }
            foreach (Table aTable in (from x in CurrentColumnsProperties.Keys select x.Key).Distinct()) {
                if (aTable != Table._SubWorkspace) {
                    var anExistingProperties = (from x in CurrentColumnsProperties where x.Key.Key == aTable && x.Value.Flags != 0 orderby x.Value.Position select x).ToList();
                    var anExistingPositions = (from x in anExistingProperties select x.Value.Position).Distinct().ToList();
                    // Distinct positions must run 1 to n: e.g. 1, 2, 4 gives 3 values but maximum
                    // 4, so the table becomes 1, 2, 3; duplicates such as 1, 1, 2 give 2 and 2 and
                    // are left as they are.
                    if (anExistingPositions.Count != anExistingPositions.Max()) {
                        int position = 1;
                        anExistingProperties.ForEach(x => x.Value.PositionWithoutReorder = position++);
                        aHasNewEntry = true;
                    }
                }
            }
            return (aHasNewEntry);
        }

        /// <summary>
        /// Calls the serializer for the persistency columns
        /// </summary>
        /// <param name="path"></param>
        public void SavePersistColumns(string path) {
            // Pending database changes are written first, but only when the database file exists.
            if(this.ModifiedPersistency && File.Exists(this.Database)) {
                Save();
            }
            // The continuation runs only when the task faults and reports its exception.
            SavePersistColumnsAsync(path).ContinueWith(OnSavePersistColumnsFaulted, TaskContinuationOptions.OnlyOnFaulted);
        }
        /// <summary>
        /// Serializes the whole CurrentColumnsProperties dictionary on a thread pool thread;
        /// FileMode.Create replaces an existing file. Only SerializationException is logged here,
        /// any other exception faults the returned task.
        /// </summary>
        private static async Task SavePersistColumnsAsync(string path) {
            await Task.Run(() =>
           {
               FileStream aFileStream = new FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
               BinaryFormatter aBinaryFormatter = new BinaryFormatter();
               try {
                   // No binder is set for writing; OwnBinder only acts on reading.
                   aBinaryFormatter.Serialize(aFileStream, CurrentColumnsProperties);
               }
               catch (System.Runtime.Serialization.SerializationException ex) {
                   Logger.Error("Failed to serialize.", ex);
               }
               finally {
                   aFileStream.Close();
               }
           });
        }
        /// <summary>
        /// task.Exception is an AggregateException; the text of its inner exception is shown, with
        /// the aggregate's message as the caption.
        /// </summary>
        private static void OnSavePersistColumnsFaulted(Task task) {
            var exception = task.Exception;
            MessageBox.Show(MainWin32Window.Get(), exception.InnerException.ToString(), exception.Message, MessageBoxButtons.OK, 
                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }
    }
}
