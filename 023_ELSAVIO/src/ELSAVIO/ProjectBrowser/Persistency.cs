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

using DBNS = ELSAVIO.Common.Database;

namespace ELSAVIO.ProjectBrowser
{
    public class Persistency {
        private delegate void DelegateTable();

        #region __________________________________________________________________________Database_related

        private string Database { get; set; }
        private static SQLiteConnection Session { get; set; }

        private static readonly Dictionary<Table, Dictionary<PerformTask, DelegateTable>> _TasksSetup =
            new Dictionary<Table, Dictionary<PerformTask, DelegateTable>>() {
                { Table.TablePersistTables, new Dictionary<PerformTask, DelegateTable>() {
                    { PerformTask.Prepare, PrepareTable_PersistTables } 
                }},
                { Table.TablePersistColumns, new Dictionary<PerformTask, DelegateTable>() {
                    { PerformTask.Prepare, PrepareTable_PersistColumns } 
                }}
            };

        private static readonly Dictionary<Table, Dictionary<PerformTask, DelegateTable>> _TasksSave =
            new Dictionary<Table, Dictionary<PerformTask, DelegateTable>>() {
                { Table.TablePersistColumns, new Dictionary<PerformTask, DelegateTable>() {
                    { PerformTask.Update, UpdateTable_PersistColumns } 
                }}
            };

        private static readonly Dictionary<Table, Dictionary<PerformTask, string>> _Stmts = new Dictionary<Table, Dictionary<PerformTask, string>>() {
                { Table.TablePersistTables, new Dictionary<PerformTask, string>() {
                    { PerformTask.Count, string.Format("select count(*) from {0}", Table.TablePersistTables) },
                    { PerformTask.SelectId, string.Format("select TableName from {0}", Table.TablePersistTables) },
                    { PerformTask.Insert, string.Format("insert into {0} values (@TableName)", Table.TablePersistTables) },
                    { PerformTask.Delete, string.Format("delete from {0} where TableName = @TableName", Table.TablePersistTables) }
                }},
                { Table.TablePersistColumns, new Dictionary<PerformTask, string>() {
                    { PerformTask.Count, string.Format("select count(*) from {0}", Table.TablePersistColumns) },
                    { PerformTask.SelectId, string.Format("select ColumnName, TableName from {0}", Table.TablePersistColumns) },
                    { PerformTask.Select, string.Format("select * from {0} where TableName = @TableName", Table.TablePersistColumns) },
                    { PerformTask.Insert, string.Format("insert into {0} values (@ColumnName, @TableName, @Flags, @Position, @ColumnText, @ColumnWidth)", Table.TablePersistColumns) },
                    { PerformTask.Delete, string.Format("delete from {0} where ColumnName = @ColumnName and TableName = @TableName", Table.TablePersistColumns) },
                    { PerformTask.Update, string.Format("update {0} set Position = @Position, ColumnText = @ColumnText, ColumnWidth = @ColumnWidth, Flags = @Flags where TableName = @TableName and ColumnName = @ColumnName", Table.TablePersistColumns) }
                }}
            };

        #endregion

        #region __________________________________________________________________________Table_related

        internal sealed class OwnBinder : SerializationBinder {
            public override Type BindToType(string anAssemblyName, string aTypeName) {
                string aFullTypeName = anAssemblyName;
                if (anAssemblyName.Contains(@"soaCommonAssembly")) {
                    aFullTypeName = Assembly.GetAssembly(typeof(Table)).ToString();
                }
                else if (anAssemblyName.Contains(@"soaProjectBrowser")) {
                    aFullTypeName = Assembly.GetAssembly(typeof(Persistency)).ToString();
                }
                return (Type.GetType(string.Format("{0}, {1}", aTypeName, aFullTypeName)));
            }
        }
        public class PersistTables {
            public string TableName { get; private set; }
            public Table Table { get; private set; }

            public PersistTables(Table table) {
                this.Table = table;
                this.TableName = table.ToString();
            }
        }
        private static readonly Dictionary<Table, PersistTables> PersistTablesDefaults = new Dictionary<Table, PersistTables>() {
            { DBNS.Table.TableMeasurements, new PersistTables(Table.TableMeasurements)},
            { DBNS.Table.TableModes, new PersistTables(Table.TableModes)},
            { DBNS.Table.TableGeometries, new PersistTables(Table.TableGeometries)},
            { DBNS.Table.TableSetups, new PersistTables(Table.TableSetups)},
            { DBNS.Table.TableLayouts, new PersistTables(Table.TableLayouts)},
            { DBNS.Table.TableRecorders, new PersistTables(Table.TableRecorders)},
            { DBNS.Table.TableRecorderChannels, new PersistTables(Table.TableRecorderChannels)},
            { DBNS.Table.TableGPSTracks, new PersistTables(Table.TableGPSTracks)}
        };

        private static Dictionary<KeyValuePair<Table, string>, PersistColumn> CurrentColumnsProperties = new Dictionary<KeyValuePair<Table, string>, PersistColumn>();
        public static List<PersistTables> TablesUserConfigurable { get; private set; }
        public static Table TagSelectedTable { get; set; }

        private static Dictionary<Table, SortableBindingList<PersistColumn>> TableBindingLists = new Dictionary<Table, SortableBindingList<PersistColumn>>();
        private static Dictionary<Table, IDictionary<string, Tuple<ColumnFlags, int, string, int>>> ColumnsDefaultProperties =
            new Dictionary<Table, IDictionary<string, Tuple<ColumnFlags, int, string, int>>>() {
                { DBNS.Table.TableMeasurements, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { MeasurementsColumns.Selector.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { MeasurementsColumns.Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { MeasurementsColumns.ResponseChannel.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ResponseChannel", 100) },
                    { MeasurementsColumns.Response.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Response", 100) },
                    { MeasurementsColumns.RespDofNegative.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "RespDofNegative", 100) },
                    { MeasurementsColumns.ReferenceChannel.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ReferenceChannel", 100) },
                    { MeasurementsColumns.Reference.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Reference", 100) },
                    { MeasurementsColumns.FunctionType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "FunctionType", 100) },
                    { MeasurementsColumns.OctaveType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "OctaveType", 75) },
                    { MeasurementsColumns.Size.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Size", 60) },
                    { MeasurementsColumns.XAxisType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XAxisType", 75) },
                    { MeasurementsColumns.XStart.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XStart", 75) },
                    { MeasurementsColumns.XIncrement.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XIncrement", 100) },
                    { MeasurementsColumns.XDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XDimension", 100) },
                    { MeasurementsColumns.StorageUnitX.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "StorageUnitX", 100) },
                    { MeasurementsColumns.UnitX.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitX", 75) },
                    { MeasurementsColumns.Complex.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Complex", 75) },
                    { MeasurementsColumns.YDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "YDimension", 100) },
                    { MeasurementsColumns.StorageUnitY.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "StorageUnitY", 100) },
                    { MeasurementsColumns.UnitY.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitY", 75) },
                    { MeasurementsColumns.AverageType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AverageType", 75) },
                    { MeasurementsColumns.AveragingParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AveragingParameter", 75) },
                    { MeasurementsColumns.Averages.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Averages", 60) },
                    { MeasurementsColumns.Overlap.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Overlap", 75) },
                    { MeasurementsColumns.WindowType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WindowType", 75) },
                    { MeasurementsColumns.WindowParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WindowParameter", 75) },
                    { MeasurementsColumns.MeasurementTime.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MeasurementTime", 125) },
                    { MeasurementsColumns.TestId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "TestId", 75) },
                    { MeasurementsColumns.FunctionQualifier.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "FunctionQualifier", 75) },
                    { MeasurementsColumns.AcousticWeighting.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AcousticWeighting", 75) },
                    { MeasurementsColumns.Environment.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Environment", 75) },
                    { MeasurementsColumns.UserId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UserId", 75) },
                    { MeasurementsColumns.Order.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Order", 75) },
                    { MeasurementsColumns.RPM.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "RPM", 75) },
                    { MeasurementsColumns.Z.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Z", 75) },
                    { MeasurementsColumns.ZDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "ZDimension", 75) },
                    { MeasurementsColumns.UnitZ.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitZ", 75) },
                    { MeasurementsColumns.winForceExponentialParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "winForceExponentialParameter", 75) },
                    { MeasurementsColumns.BandwidthCorrectionFactor.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "BandwidthCorrectionFactor", 75) },
                    { MeasurementsColumns.Power.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Power", 75) },
                    { MeasurementsColumns.Overload.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Overload", 75) },
                    { MeasurementsColumns.ClsidLoader.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "ClsidLoader", 75) },
                    { MeasurementsColumns.ChannelFileID.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "ChannelFileID", 75) },
                    { MeasurementsColumns.IsUncompleted.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "IsUncompleted", 75) },
                    { MeasurementsColumns.IsUsefullData.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "IsUsefullData", 75) },
                    { MeasurementsColumns.CompressionFactor.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "CompressionFactor", 75) },
                    { MeasurementsColumns.CheckOnUnicId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "CheckOnUnicId", 75) },
                    { MeasurementsColumns.FileSamples.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "FileSamples", 75) },
                    { MeasurementsColumns.Usage.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Usage", 75) },
                    { MeasurementsColumns.SoftwareRevision.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "SoftwareRevision", 75) },
                    { MeasurementsColumns.OriginWorkspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "OriginWorkspace", 75) },
                    { MeasurementsColumns.dBRef.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "dBRef", 75) },
                    { MeasurementsColumns.WeightingType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "WeightingType", 75) },
                    { MeasurementsColumns.ForceExponentialParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "ForceExponentialParameter", 75) },
                    { MeasurementsColumns.SignalRange.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "SignalRange", 75) },
                    { MeasurementsColumns.Parameters.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Parameters", 75) },
                    { MeasurementsColumns.XArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "XArray", 75) },
                    { MeasurementsColumns.YRealArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "YRealArray", 75) },
                    { MeasurementsColumns.YImagArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "YImagArray", 75) },
                    { MeasurementsColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { MeasurementsColumns.VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { MeasurementsColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { MeasurementsColumns.WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { MeasurementsColumns.GroupName.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "GroupName", 75) },
                    { MeasurementsColumns.Project.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldMEI, -1, "Project", 75) },
                    { MeasurementsColumns.Workspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldMEI, -1, "Workspace", 75) },
                    { MeasurementsColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { MeasurementsColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.TableModes, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { ModesColumns.Selector.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { ModesColumns.Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { ModesColumns.Frequency.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Frequency", 75) },
                    { ModesColumns.Damping.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Damping", 75) },
                    { ModesColumns.Type.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Type", 75) },
                    { ModesColumns.Method.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Method", 75) },
                    { ModesColumns.MPC.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MPC", 75) },
                    { ModesColumns.MPD.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MPD", 75) },
                    { ModesColumns.MOV.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MOV", 75) },
                    { ModesColumns.MIF.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MIF", 75) },
                    { ModesColumns.ModalAreal.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ModalAreal", 100) },
                    { ModesColumns.ModalAimag.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ModalAimag", 100) },
                    { ModesColumns.Description.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Description", 200) },
                    { ModesColumns.SoftwareRevision.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "SoftwareRevision", 75) },
                    { ModesColumns.MeasurementTime.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "MeasurementTime", 125) },
                    { ModesColumns.OriginWorkspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "OriginWorkspace", 75) },
                    { ModesColumns.SetNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "SetNumber", 75) },
                    { ModesColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { ModesColumns.VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { ModesColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { ModesColumns.WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { ModesColumns.Project.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldMEI, -1, "Project", 75) },
                    { ModesColumns.Workspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldMEI, -1, "Workspace", 75) },
                    { ModesColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { ModesColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.TableGeometries, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { GeometriesColumns.Selector.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { GeometriesColumns.NameGeo.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "NameGeo", 200) },
                    { GeometriesColumns.CoordinateType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Coordinate Type", 100) },
                    { GeometriesColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { GeometriesColumns.Components.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Components", 75) },
                    { GeometriesColumns.Lines.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Lines", 75) },
                    { GeometriesColumns.Triangles.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Triangles", 75) },
                    { GeometriesColumns.Nodes.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Nodes", 75) },
                    { GeometriesColumns.VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { GeometriesColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { GeometriesColumns.ProjectId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "ProjectId", 75) },
                    { GeometriesColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { GeometriesColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.TableSetups, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { SetupsColumns.Selector.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { SetupsColumns.Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { SetupsColumns.Type.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Type", 100) },
                    { SetupsColumns.Active.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Active", 100) },
                    { SetupsColumns.TypeDefault.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Type Default", 75) },
                    { SetupsColumns.WorkspacePrefixName.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Workspace Prefix Name", 75) },
                    { SetupsColumns.ParametersLayout.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Parameters Layout", 75) },
                    { SetupsColumns.GroupDataSameWorkspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Group Data in same WS", 75) },
                    { SetupsColumns.GroupChannels.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Group Channels", 75) },
                    { SetupsColumns.GroupFunctions.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Group Functions", 75) },
                    { SetupsColumns.Geometry.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Geometry", 75) },
                    { SetupsColumns.AutoMetadata.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AutoMetadata", 75) },
                    { SetupsColumns.Master.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Master", 75) },
                    { SetupsColumns.DataSource.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Data Source", 75) },
                    { SetupsColumns.DataMode.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Data Mode", 75) },
                    { SetupsColumns.Parameters.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Parameters", 75) },
                    { SetupsColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { SetupsColumns.VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { SetupsColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { SetupsColumns.ProjectId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "ProjectId", 75) },
                    { SetupsColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { SetupsColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.TableLayouts, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { LayoutsColumns.Selector.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { LayoutsColumns.Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { LayoutsColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { LayoutsColumns.VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { LayoutsColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { LayoutsColumns.ProjectId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "ProjectId", 75) },
                    { LayoutsColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { LayoutsColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.TableRecorders, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { RecordersColumns.Selector.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { RecordersColumns.Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { RecordersColumns.Measurements.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Measurements", 100) },
                    { RecordersColumns.Blocksize.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Blocksize", 75) },
                    { RecordersColumns.RecordingTime.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Time of Measurement", 125) },
                    { RecordersColumns.FullPathname.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Full Pathname", 400) },
                    { RecordersColumns.FileSize.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "File Size", 75) },
                    { RecordersColumns.OverviewFileSize.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Overview File Size", 110) },
                    { RecordersColumns.VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "VersionNumber", 75) },
                    { RecordersColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { RecordersColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { RecordersColumns.WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { RecordersColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { RecordersColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.TableRecorderChannels, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { RecorderChannelsColumns.Selector.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, 1, string.Empty, 55) },
                    { RecorderChannelsColumns.Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { RecorderChannelsColumns.ResponseChannel.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ResponseChannel", 100) },
                    { RecorderChannelsColumns.Response.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Response", 100) },
                    { RecorderChannelsColumns.RespDofNegative.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "RespDofNegative", 75) },
                    { RecorderChannelsColumns.ReferenceChannel.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "ReferenceChannel", 100) },
                    { RecorderChannelsColumns.Reference.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "Reference", 100) },
                    { RecorderChannelsColumns.FunctionType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "FunctionType", 100) },
                    { RecorderChannelsColumns.OctaveType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "OctaveType", 75) },
                    { RecorderChannelsColumns.Size.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Size", 60) },
                    { RecorderChannelsColumns.XAxisType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XAxisType", 75) },
                    { RecorderChannelsColumns.XStart.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XStart", 75) },
                    { RecorderChannelsColumns.XIncrement.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XIncrement", 75) },
                    { RecorderChannelsColumns.XDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "XDimension", 100) },
                    { RecorderChannelsColumns.StorageUnitX.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "StorageUnitX", 100) },
                    { RecorderChannelsColumns.UnitX.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitX", 75) },
                    { RecorderChannelsColumns.Complex.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Complex", 75) },
                    { RecorderChannelsColumns.YDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "YDimension", 100) },
                    { RecorderChannelsColumns.StorageUnitY.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "StorageUnitY", 100) },
                    { RecorderChannelsColumns.UnitY.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitY", 75) },
                    { RecorderChannelsColumns.AverageType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AverageType", 75) },
                    { RecorderChannelsColumns.AveragingParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AveragingParameter", 75) },
                    { RecorderChannelsColumns.Averages.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Averages", 60) },
                    { RecorderChannelsColumns.Overlap.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Overlap", 75) },
                    { RecorderChannelsColumns.WindowType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WindowType", 75) },
                    { RecorderChannelsColumns.WindowParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WindowParameter", 75) },
                    { RecorderChannelsColumns.MeasurementTime.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "MeasurementTime", 125) },
                    { RecorderChannelsColumns.TestId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "TestId", 75) },
                    { RecorderChannelsColumns.FunctionQualifier.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "FunctionQualifier", 75) },
                    { RecorderChannelsColumns.AcousticWeighting.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "AcousticWeighting", 75) },
                    { RecorderChannelsColumns.Environment.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Environment", 75) },
                    { RecorderChannelsColumns.UserId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UserId", 75) },
                    { RecorderChannelsColumns.Order.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Order", 75) },
                    { RecorderChannelsColumns.RPM.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "RPM", 75) },
                    { RecorderChannelsColumns.Z.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Z", 75) },
                    { RecorderChannelsColumns.ZDimension.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "ZDimension", 75) },
                    { RecorderChannelsColumns.UnitZ.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "UnitZ", 75) },
                    { RecorderChannelsColumns.winForceExponentialParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "winForceExponentialParameter", 75) },
                    { RecorderChannelsColumns.BandwidthCorrectionFactor.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "BandwidthCorrectionFactor", 75) },
                    { RecorderChannelsColumns.Power.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Power", 75) },
                    { RecorderChannelsColumns.Overload.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Overload", 75) },
                    { RecorderChannelsColumns.ClsidLoader.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "ClsidLoader", 75) },
                    { RecorderChannelsColumns.ChannelFileId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "ChannelFileID", 75) },
                    { RecorderChannelsColumns.IsUncompleted.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "IsUncompleted", 75) },
                    { RecorderChannelsColumns.IsUsefullData.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "IsUsefullData", 75) },
                    { RecorderChannelsColumns.CompressionFactor.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "CompressionFactor", 75) },
                    { RecorderChannelsColumns.CheckOnUniqueId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "CheckOnUnicId", 75) },
                    { RecorderChannelsColumns.FileSamples.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVME, -1, "FileSamples", 75) },
                    { RecorderChannelsColumns.Usage.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "Usage", 75) },
                    { RecorderChannelsColumns.SoftwareRevision.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "SoftwareRevision", 75) },
                    { RecorderChannelsColumns.OriginWorkspace.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "OriginWorkspace", 75) },
                    { RecorderChannelsColumns.dBRef.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "dBRef", 75) },
                    { RecorderChannelsColumns.WeightingType.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "WeightingType", 75) },
                    { RecorderChannelsColumns.ForceExponentialParameter.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldME, -1, "ForceExponentialParameter", 75) },
                    { RecorderChannelsColumns.SignalRange.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "SignalRange", 75) },
                    { RecorderChannelsColumns.Parameters.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "Parameters", 75) },
                    { RecorderChannelsColumns.XArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "XArray", 75) },
                    { RecorderChannelsColumns.YRealArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "YRealArray", 75) },
                    { RecorderChannelsColumns.YImagArray.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "YImagArray", 75) },
                    { RecorderChannelsColumns.VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { RecorderChannelsColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { RecorderChannelsColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { RecorderChannelsColumns.RecorderId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "RecorderId", 75) },
                    { RecorderChannelsColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { RecorderChannelsColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},
                { DBNS.Table.TableGPSTracks, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { GPSTracksColumns.Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.BitFieldVE, -1, "Name", 200) },
                    { GPSTracksColumns.VersionNumber.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Ignore, -1, "VersionNumber", 75) },
                    { GPSTracksColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Id", 75) },
                    { GPSTracksColumns.WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { GPSTracksColumns.TrackPositions.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Visible, -1, "TrackPositions", 200) },
                    { GPSTracksColumns.Selector.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, 1, string.Empty, 55) },
                    { GPSTracksColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { GPSTracksColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { GPSTracksColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }},

                { DBNS.Table._SubWorkspaceTable, new Dictionary <string, Tuple<ColumnFlags, int, string, int>>() {
                    { _SubWorkspaceColumns.Id.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, 1, "Id", 75) },
                    { _SubWorkspaceColumns.WorkspaceId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "WorkspaceId", 75) },
                    { _SubWorkspaceColumns.NameId.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameId", 75) },
                    { _SubWorkspaceColumns.Name.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Name", 200) },
                    { _SubWorkspaceColumns.NameOfBaseTable.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameOfBaseTable", 75) },
                    { _SubWorkspaceColumns.NameOfRelatedTable.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "NameOfRelatedTable", 75) },
                    { _SubWorkspaceColumns.Flags.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.None, -1, "Flags", 75) },
                    { _SubWorkspaceColumns.dbid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "dbid", 0) },
                    { _SubWorkspaceColumns.rowid.ToString(), new Tuple<ColumnFlags, int, string, int>(ColumnFlags.Hide, -1, "rowid", 0) }
                }}
            };

        #region __________________________________________________________________________PersistColumnClass

        [Serializable]
        public class PersistColumn : INotifyPropertyChanged {
            public static int Version { get; private set; }
            private const int _Version1 = 20150501;
            private const int _Version = 20150501;
            private bool _visible;
            private string _columnText;
            private int _position;
            private int _columnWidth;

            public static int WidthMin { get {
                    return (25);
                }
            }
            public static int WidthMax {
                get {
                    return (2500);
                }
            }

            public string DefaultColumnText { get; set; }
            public string ColumnName { get; set; }
            public string TableName { get; set; }
            public long Flags { get; set; }
            public KeyValuePair<Table, string> Id { get; set; }
            public bool IsEnumValue { get; set; }
            private bool Modified { get; set; }

            public int PositionWithoutReorder { set {
                    if(value != this._position) {
                        this._position = value;
                    }
                }
            }
            public int Position {
                get {
                    return (this._position);
                }
                set {
                    if(value != this._position) {
                        if(value == 1) {
                            if(this.ColumnName != ColumnsCommonlyUsed.Request.ToString()) {
                                value = this._position;
                            }
                        }
                        PositionReorder(_position, value);
                        this._position = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            private void PositionReorder(int currPosition, int newPosition) {
                int aNewPosition;
                if(TagSelectedTable == Table.TableNone || 
                    !TableBindingLists.ContainsKey(TagSelectedTable)
                    || !TableBindingLists[TagSelectedTable].Any()
                ) {
                    return;
                }
                List<PersistColumn> aBindingListByPosition = (from x in TableBindingLists[TagSelectedTable]
                                                              where x.Flags != 0
                                                              where !(x.Position == currPosition)
                                                              orderby x.Position
                                                              select x).ToList();
                if(currPosition > newPosition) {
                    aNewPosition = newPosition;
                    (from x in aBindingListByPosition where x.Position >= newPosition select x).ToList()
                        .ForEach(x => x._position = ++aNewPosition);
                }
                else {
                    aNewPosition = 1;
                    (from x in aBindingListByPosition where x.Position <= newPosition select x).ToList()
                        .ForEach(x => x._position = aNewPosition++);
                    (from x in aBindingListByPosition where x.Position > newPosition select x).ToList()
                        .ForEach(x => x._position = ++aNewPosition);
                }
            }
            public bool Visible {
                get {
                    return (this._visible);
                }
                set {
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
            private void NotifyPropertyChanged([CallerMemberName] String propertyName = "") {
                if (PropertyChanged != null) {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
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
                this.ColumnName = columnName;
                this.TableName = tableName;
                this.Flags = flags;
                this._position = (int) position;
                this.ColumnText = columnText;
                this.ColumnWidth = columnWidth;
                this.DefaultColumnText = @"???";
                if (ColumnsDefaultProperties[ELSAVIO.Common.PBCfg.TableEnum(tableName)].ContainsKey(columnName)) {
                    this.DefaultColumnText = ColumnsDefaultProperties[ELSAVIO.Common.PBCfg.TableEnum(tableName)][columnName].Item3;
                }
                else if (Persistency.IsMeasurementParameterColumn(this.Flags)) {
                    this.DefaultColumnText = this.ColumnText;
                }
                this.Visible = Persistency.Visible(this.Flags);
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
                this.Flags      = (int) columnFlags;
                this.Visible    = Persistency.Visible(columnFlags);
                this._position   = position;
                this.ColumnText = columnText;
                this.DefaultColumnText = columnText;
                this.TableName  = table.ToString();
                this.ColumnName = columnName;
                this.ColumnWidth = columnWidth;
                this.Id         = NewKeyValuePair(this);
                this.IsEnumValue = IsAnEnumValue(TableName, ColumnName);
                Version = _Version;
            }
            private static bool IsAnEnumValue(string aTableName, string aColumnName) {
                if(aTableName == Table.TableMeasurements.ToString() ||
                   aTableName == Table.TableRecorderChannels.ToString()) {
                    if(aColumnName == MeasurementsColumns.FunctionType.ToString() ||
                       aColumnName == MeasurementsColumns.XAxisType.ToString() ||
                       aColumnName == MeasurementsColumns.AverageType.ToString() ||
                       aColumnName == MeasurementsColumns.WindowType.ToString() ||
                       aColumnName == MeasurementsColumns.WeightingType.ToString()) {
                        return true;
                    }
                }
                else if(aTableName == Table.TableSetups.ToString()) {
                    if(aColumnName == SetupsColumns.Master.ToString() ||
                       aColumnName == SetupsColumns.DataSource.ToString() ||
                       aColumnName == SetupsColumns.DataMode.ToString()) {
                        return true;
                    }
                }
                else if(aTableName == Table.TableModes.ToString()) {
                    if(aColumnName == ModesColumns.Method.ToString() ||
                       aColumnName == ModesColumns.Type.ToString()) {
                        return true;
                    }
                }
                else if(aTableName == Table.TableGeometries.ToString()) {
                    if(aColumnName == GeometriesColumns.CoordinateType.ToString()) {
                        return true;
                    }
                }
                return false;
            }

            public override string ToString() {
                return (string.Format("Position {0} [ {1} ]", Position, ColumnText));
            }
        }
        #endregion

        #endregion
        #region __________________________________________________________________________Access

        public static Persistency Instance {
            get {
                return(_instance.Value);
            }
        }
        private static readonly Lazy<Persistency> _instance = new Lazy<Persistency>(() => {
            const BindingFlags aConstructorLookup = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            ConstructorInfo[] aConstructors = typeof(Persistency).GetConstructors(aConstructorLookup);

            if (aConstructors.Count() != 1) {
                throw new InvalidOperationException(
                    string.Format("Type {0} must have exactly one constructor.",
                    typeof(Persistency)));
            }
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
            return ((Persistency)aConstructor.Invoke(null));
        }
        );
        private Persistency() {
            Init();
        }
        private void Init() {
            TablesUserConfigurable = PersistTablesDefaults.Values.ToList();
        }

        #endregion

        public static Dictionary<string, string> GetNameTextMappingOfVisibleColumns(Table aTable) {
            if(aTable != Table.TableMeasurements && aTable != Table.TableModes) {
                return(null);
            }
            return ( 
                (from x in CurrentColumnsProperties
                 where x.Key.Key == aTable && ((x.Value.Flags & 2L) == 2L)
                 orderby x.Value.Position
                 select x).ToDictionary(x => x.Value.ColumnText, y => y.Key.Value)
            );
        }

        public static bool MapValue(Table aTable, string aColumnName) {
            var aKvp = new KeyValuePair<Table, string>(aTable, aColumnName);
            return(Persistency.CurrentColumnsProperties.ContainsKey(aKvp) && CurrentColumnsProperties[aKvp].IsEnumValue);
        }

        public static bool IsMeasurementParameterColumn(PersistColumn aPersistColumn) {
            return (IsMeasurementParameterColumn(aPersistColumn.Flags));
        }
        public static bool IsMeasurementParameterColumn(long columnFlags) {
            return ((columnFlags & 16L) == 16L);
        }

        public bool IsMeasurementColumnVisible(string columnName) {
            var aKvp = new KeyValuePair<Table, string>(Table.TableMeasurements, columnName);
            if (columnName == MeasurementsColumns.NameId.ToString() ||
                columnName == MeasurementsColumns.Name.ToString() ||
                columnName == MeasurementsColumns.Selector.ToString() ||
                columnName == MeasurementsColumns.WorkspaceId.ToString() ||
                columnName == MeasurementsColumns.VersionNumber.ToString() ||
                columnName == MeasurementsColumns.FunctionType.ToString() ||
                columnName == MeasurementsColumns.Reference.ToString() ||
                columnName == MeasurementsColumns.ReferenceChannel.ToString() ||
                columnName == MeasurementsColumns.Response.ToString() ||
                columnName == MeasurementsColumns.ResponseChannel.ToString() ||
                columnName == MeasurementsColumns.MeasurementTime.ToString() ||
                columnName == MeasurementsColumns.Id.ToString() ||
                columnName == MeasurementsColumns.UserId.ToString() ||
                columnName == MeasurementsColumns.Z.ToString() ||
                columnName == MeasurementsColumns.YDimension.ToString() ||
                columnName == MeasurementsColumns.Size.ToString() ||
                columnName == MeasurementsColumns.Complex.ToString() ||
                columnName == MeasurementsColumns.XAxisType.ToString() ||
                columnName == MeasurementsColumns.Parameters.ToString() ||
                columnName == MeasurementsColumns.GroupName.ToString()
            )
            {
                return true;
            }
            else if (CurrentColumnsProperties.ContainsKey(aKvp))
            {
                PersistColumn aPersistColumn = CurrentColumnsProperties[aKvp];
                return aPersistColumn.Visible && !IsMeasurementParameterColumn(aPersistColumn);
            }
            return false;
        }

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

        internal static bool Ignore(ColumnFlags columnFlags) {
            return ((columnFlags & ColumnFlags.Ignore) == ColumnFlags.Ignore);
        }
        internal static bool Ignore(long columnFlags) {
            return (Ignore((ColumnFlags)columnFlags));
        }
        internal static bool NotIgnore(ColumnFlags columnFlags) {
            return (!((columnFlags & ColumnFlags.Ignore) == ColumnFlags.Ignore));
        }
        internal static bool NotIgnore(long columnFlags) {
            return (NotIgnore((ColumnFlags)columnFlags));
        }
        internal static bool NotIgnoreAndNotNone(ColumnFlags columnFlags) {
            return (columnFlags != ColumnFlags.Ignore && columnFlags != ColumnFlags.None);
        }
        internal static bool NotIgnoreAndNotNone(long columnFlags) {
            return (NotIgnoreAndNotNone((ColumnFlags)columnFlags));
        }
        internal static bool NotIgnoreAndNotHide(ColumnFlags columnFlags) {
            return (columnFlags != ColumnFlags.Ignore && columnFlags != ColumnFlags.Hide);
        }
        internal static bool NotIgnoreAndNotHideAndNotIgnoreProjectAndWorkspaceColumn(ColumnFlags columnFlags) {
            return (NotIgnoreAndNotHide(columnFlags) 
                && NotIgnoreProjectAndWorkspaceColumn(columnFlags)
            );
        }
        internal static bool NotIgnoreAndNotHide(long columnFlags) {
            return (NotIgnoreAndNotHide((ColumnFlags) columnFlags));
        }
        
        internal static bool IgnoreProjectAndWorkspaceColumn(ColumnFlags columnFlags) {
            return ((columnFlags & ColumnFlags.IgnoreProjectAndWorkspaceColumn) 
                == ColumnFlags.IgnoreProjectAndWorkspaceColumn);
        }
        internal static bool NotIgnoreProjectAndWorkspaceColumn(ColumnFlags columnFlags) {
            return !((columnFlags & ColumnFlags.IgnoreProjectAndWorkspaceColumn) 
                == ColumnFlags.IgnoreProjectAndWorkspaceColumn);
        }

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
        internal static bool Visible(ColumnFlags columnFlags) {
            return ((columnFlags & ColumnFlags.Visible) == ColumnFlags.Visible);
        }
        public static bool Visible(long columnFlags) {
            return (Visible((ColumnFlags)columnFlags));
        }
        public static long Visible(long columnFlags, bool visible) {
            if (visible) {
                return (columnFlags | 2L);
            }
            return (columnFlags & ~2L);
        }
        internal static bool VisibleOrHide(ColumnFlags columnFlags) {
            return (Visible(columnFlags) || Hide(columnFlags));
        }
        internal static bool None(ColumnFlags columnFlags) {
            return ((columnFlags == ColumnFlags.None));
        }
        public static bool None(long columnFlags) {
            return (None((ColumnFlags)columnFlags));
        }
        internal static bool Hide(ColumnFlags columnFlags) {
            return ((columnFlags == ColumnFlags.Hide));
        }
        public static bool Hide(long columnFlags) {
            return (Hide((ColumnFlags)columnFlags));
        }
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
        internal static bool IgnoreOrNoneOrHide(ColumnFlags columnFlags) {
            return (Ignore(columnFlags) || None(columnFlags) || Hide(columnFlags));
        }
        public static bool IgnoreOrNoneOrHide(long columnFlags) {
            return (IgnoreOrNoneOrHide((ColumnFlags)columnFlags));
        }
        internal static bool UserConfigurable(ColumnFlags columnFlags) {
            return (!IgnoreOrNoneOrHide(columnFlags));
        }
        public static bool UserConfigurable(long columnFlags) {
            return (UserConfigurable((ColumnFlags)columnFlags));
        }

        public bool Setup(string databasePath, bool isNewMaster) {
            try {
                Reset(databasePath, isNewMaster);

                ColumnPropertiesFromFile(isNewMaster);

                CurrentColumnsPropertiesToBindingLists();

                RequirementsDatabaseRelated();

                if(ModifiedPersistency) {
                    Save();
                }
                this.RefreshProjectBrowser = false;
                return (true);
            }
            catch (Exception ex) {
                Logger.Error(string.Format("Exception while preparing database {0} for columns persistency.",
                    databasePath), ex);
                Reset(string.Empty, true);
                return (false);
            }
        }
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

        private void ColumnPropertiesFromFile(bool isNewMaster) {
            if (isNewMaster) {
                string aPathPreferences = UseFormatFile();
                if (File.Exists(aPathPreferences)) {
                    LoadPersistColumns(aPathPreferences, KindOfLoad.AutoInitiated);
                }
            }
        }
        private static string UseFormatFile() {
            string aPathPreferences = string.Empty;
            switch (XMLUse.Current.OptionDefaultBrowserFormatStatus) {
                case XMLUse.Status.Default: {
                        aPathPreferences = RegistryItem.UserDefaultsBrowserFormatsFile;
                        break;
                    }
                case XMLUse.Status.UserDefined: {
                        aPathPreferences = XMLUse.Current.OptionUserDefinedBrowserFormatFile;
                        break;
                    }
                case XMLUse.Status.LatestUsed: {
                        aPathPreferences = RegistryItem.LatestBrowserFormatFile;
                        break;
                    }
            };
            return (aPathPreferences);
        }

        private void RequirementsDatabaseRelated () {
            try {
                using (Session = DBH.NewSqliteConnection(this.Database)) {
                    Session.Open();
                    foreach(var aTask in _TasksSetup) {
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

        private void Reset(string databasePath, bool isNewMaster) {
            this.Database = databasePath;
            this.ModifiedPersistency = false;
            TableBindingLists.Clear();
            CurrentColumnsProperties.Clear();
            MPC_FromDatabaseProperties.Clear();
            CurrentColumnsPropertiesPresetWithDefaultProperties();
        }

        public void Save() {
            if(!ModifiedPersistency) {
                return;
            }
            SaveAny();
            this.ModifiedPersistency = false;
            this.RefreshProjectBrowser = true;
        }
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

        public bool ModifiedPersistency { get; set; }
        public bool RefreshProjectBrowser { get; set; }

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

        private static KeyValuePair<Table, string> NewKeyValuePair(PersistColumn aPersistColumn) {
            return (NewKeyValuePair(aPersistColumn.TableName, aPersistColumn.ColumnName, aPersistColumn.Flags));
        }
        private static KeyValuePair<Table, string> NewKeyValuePair(string tableName, string columnName, long flags) {
            if (IsMeasurementParameterColumn(flags)) {
                return (new KeyValuePair<Table, string>(Table.TableMeasurements, columnName));
            }
            Table aTable;
            if (Enum.TryParse(tableName, true, out aTable)) {
                return (NewKeyValuePair(aTable, columnName));
            }
            return (new KeyValuePair<Table,string>(Table.TableNone,string.Empty));
        }
        private static KeyValuePair<Table, string> NewKeyValuePair(Table table, string columnName) {
            switch (table) {
                case Table.TableMeasurements: {
                        MeasurementsColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.TableModes: {
                        ModesColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.TableGeometries: {
                        GeometriesColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.TableSetups: {
                        SetupsColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.TableLayouts: {
                        LayoutsColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.TableRecorders: {
                        RecordersColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.TableRecorderChannels: {
                        RecorderChannelsColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
                case Table.TableGPSTracks: {
                        GPSTracksColumns aTestEnumValue;
                        if (Enum.TryParse(columnName, true, out aTestEnumValue)) {
                            return (new KeyValuePair<Table, string>(table, columnName));
                        }
                        break;
                    }
            }
            return(new KeyValuePair<Table,string>(Table.TableNone,string.Empty));
        }
        public static bool HasTableColumnSpecifications(Table table) {
            return(TableBindingLists.ContainsKey(table));
        }
        public static IList<String> GetColumnNotIgnoredAndNotHiddenNames(Table table) {
            List<string> columnNames = new List<string>();
            if (TableBindingLists.ContainsKey(table)) {
               ColumnsDefaultProperties[table]
                    .Where(x => NotIgnoreAndNotHideAndNotIgnoreProjectAndWorkspaceColumn(x.Value.Item1)
                  ).Select(x => x.Key).ToDictionary(x => x, x => ColumnsDefaultProperties[table][x]).Select(x => x.Key).ToList()
                    .ForEach(x => columnNames.Add(x));
            }
            return (columnNames);
        }
        public static String GetColumnNotIgnoredNamesAsCommaSeparatedString(Table table) {
            return(string.Join(",", GetColumnNotIgnoredAndNotHiddenNames(table)));
        }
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
        public static IList<String> MPC_GetColumnNames() {
            List<string> columnNames = new List<string>();
            if (Instance.MPC_Available) {
                columnNames = CurrentColumnsProperties
                    .Where(x => x.Key.Key == Table.TableMeasurements)
                    .Where(x => (x.Value.Flags & 16L) != 0)
                    .Select(x => x.Value.ColumnName).ToList();
            }
            return (columnNames);
        }

        private static Dictionary<KeyValuePair<Table, string>, PersistColumn> MPC_FromDatabaseProperties = new Dictionary<KeyValuePair<Table, string>, PersistColumn>();
        private static Dictionary<KeyValuePair<Table, string>, PersistColumn> PWC_FromDatabaseProperties = new Dictionary<KeyValuePair<Table, string>, PersistColumn>();

        public static readonly string PrefixMetaData = @"Meta_";

        public static List<DataRow> MPC_NewDataRows { get; private set; }

        public bool MPC_Add(DataTable aDataTable) {
            if (
                aDataTable.TableName != Table.TableMeasurements.ToString()
                || !ColumnsDefaultProperties.ContainsKey(Table.TableMeasurements)
                || !TableBindingLists[Table.TableMeasurements].Any()
            ) {
                 return(false);
            }
            bool aNewCreated_ByteArrayToBeSaved = false;
            foreach (var aKvp in MPC_FromDatabaseProperties) {
                if (!CurrentColumnsProperties.ContainsKey(aKvp.Key)) {
                    CurrentColumnsProperties[aKvp.Key] = aKvp.Value;
                }
            }
            int anIdx_LBody = PBCfg.ColumnOrdinal(MeasurementsColumns.Parameters.ToString(), aDataTable);
            List<string> aMPC_Names = new List<string>();
            MPC_NewDataRows = (from x in aDataTable.Rows.OfType<DataRow>() where !PBCfg.IsMetaDataRead(x) select x).ToList();
            foreach (DataRow aDataRow in MPC_NewDataRows) {
                if (aDataRow[anIdx_LBody] != DBNull.Value) {
                    Tuple<List<string>, byte[], bool> aTuple_MPC = 
                        ELSAVIO.Common.PBCfg.LoadMeasurementParametersBlobNamesOnly((byte[])aDataRow[anIdx_LBody], true);
                    aMPC_Names.AddRange(aTuple_MPC.Item1);
                    aMPC_Names = aMPC_Names.Distinct().ToList();
                    if (aTuple_MPC.Item3) {
                        aDataRow[anIdx_LBody] = aTuple_MPC.Item2;
                        aNewCreated_ByteArrayToBeSaved = true;
                    }
                }
            }
            MPC_Available = aMPC_Names.Any();
            int aMaxPosition = TableBindingLists[Table.TableMeasurements].Max(x => x.Position) + 1;
             var aMPC_PersistColumns = new Dictionary<KeyValuePair<Table, String>, PersistColumn>();
            foreach (string aName in aMPC_Names) {
                string aMetaName = string.Format("{0}{1}", PrefixMetaData,aName);
                KeyValuePair<Table, string> anId = new KeyValuePair<Table, string>(Table.TableMeasurements, aMetaName);
                if (!CurrentColumnsProperties.ContainsKey(anId)) {
                    PersistColumn aPersistColumn = new PersistColumn(Table.TableMeasurements, aMetaName,
                        ColumnFlags.Modifiable | ColumnFlags.Editable | ColumnFlags.ParametersBlobColumn,
                        aMaxPosition++, aName, 75 );
                    CurrentColumnsProperties[anId] = aPersistColumn;
                    TableBindingLists[Table.TableMeasurements].Add(aPersistColumn);
                    aMPC_PersistColumns[anId] = aPersistColumn;
                }
            }
            MPC_NewPropertiesSave(aMPC_PersistColumns);
            return (aNewCreated_ByteArrayToBeSaved);
        }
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
                        Session.Execute(_Stmts[Table.TablePersistColumns][PerformTask.Insert], newColumnProperties.Values);
                        myTransaction.Commit();
                    }
                    Session.Close();
                }
            }
            catch (Exception ex) {
                Logger.Error(string.Format("Database '{0}' :", this.Database), ex);
            }
        }

        public bool MPC_Available { get; set; }
        public bool PWC_Available { get; set; }

        #region __________________________________________________________________________Position

        public bool Position(object columnTagTarget, object columnTagSource, int newPositionIndex, Table tagSelectedTable) {
            PersistColumn aPersistColumn;

            TagSelectedTable = tagSelectedTable;

            int aNewPosition = newPositionIndex + 1;
            aPersistColumn = CurrentColumnsProperties[(KeyValuePair<Table, string>)columnTagSource];
            if(aNewPosition == 1) {
                if(((KeyValuePair<Table, string>)columnTagTarget).Value == ColumnsCommonlyUsed.Request.ToString()) {
                    return true;
                }
            }
            aPersistColumn.Position = aNewPosition;
            this.ModifiedPersistency = true;
            return false;
        }
        #endregion
        #region __________________________________________________________________________Width

        public void Width(object columnTag, int widthNew) {
            if(CurrentColumnsProperties[(KeyValuePair<Table, string>)columnTag].ColumnWidth == widthNew) {
                return;
            }
            CurrentColumnsProperties[(KeyValuePair<Table, string>)columnTag].ColumnWidth = widthNew;
            this.ModifiedPersistency = true;
        }
        #endregion

        private static void PrepareTable_PersistTables() {
            var aRes = (
                from x in Session.Query<long>(_Stmts[Table.TablePersistTables][PerformTask.Count], transaction: null, buffered: true)
                select x
                ).Single();
            if(aRes == 0) {
                Session.Execute(_Stmts[Table.TablePersistTables][PerformTask.Insert], PersistTablesDefaults.Values);
                return;
            }
            var anExistingIds = (
                from x in Session.Query<string>(_Stmts[Table.TablePersistTables][PerformTask.SelectId], transaction: null, buffered: true)
                select x).ToList();
            // match persistent data with default settings
            foreach(var anExistingId in PersistTablesDefaults) {
                string anExistingEnumId = anExistingId.Key.ToString();
                if(!anExistingIds.Contains(anExistingEnumId)) {
                    Session.Execute(_Stmts[Table.TablePersistTables][PerformTask.Insert], PersistTablesDefaults[anExistingId.Key]);
                }
                anExistingIds.Remove(anExistingEnumId);
            }
            // remove expired ids
            foreach(var anExpiredId in anExistingIds) {
                Session.Execute(_Stmts[Table.TablePersistTables][PerformTask.Delete], new { TableName = anExpiredId });
            }
        }

        private static void PrepareTable_PersistColumns() {
            var aRes = (
                from x in Session.Query<long>(_Stmts[Table.TablePersistColumns][PerformTask.Count], transaction: null, buffered: true)
                select x
                ).Single();
            if(aRes == 0) {
                try {
                    Session.Execute(_Stmts[Table.TablePersistColumns][PerformTask.Insert],
                        from x in CurrentColumnsProperties.Values
                        where !IgnoreOrNoneOrHide(x.Flags)
                        select x);
                }
                catch (Exception ex) {
                    Logger.Error(ex);
                }
                return;
            }
            var anExistingId = CurrentColumnsProperties.Where(x => UserConfigurable(x.Value.Flags)).ToDictionary(x => x.Key, x => x.Value);
            foreach(var aTableProperty in PersistTablesDefaults) {
                try {
                    var aListOfStoredColumnProperties = (
                        from x in Session.Query<PersistColumn>(_Stmts[Table.TablePersistColumns][PerformTask.Select], new { TableName = aTableProperty.Value.TableName })
                        select x
                        );

                    var anExistingIdAtTable = (from x in anExistingId.Keys
                                               where x.Key == aTableProperty.Key
                                               select x).ToList();
                    int idxPosition = 0;
                    foreach (PersistColumn aStoredPersistColumn in aListOfStoredColumnProperties) {
                        try {
                            var anStoredId = NewKeyValuePair(aStoredPersistColumn);
                            idxPosition = Math.Max(aStoredPersistColumn.Position, idxPosition);
                            if (CurrentColumnsProperties.ContainsKey(anStoredId)) {
                                // no new column
                                CurrentColumnsProperties[anStoredId] = aStoredPersistColumn;
                                anExistingIdAtTable.Remove(anStoredId);
                            }
                            else {
                                if (IsMeasurementParameterColumn(aStoredPersistColumn.Flags)) {
                                    CurrentColumnsProperties.Add(anStoredId, aStoredPersistColumn);
                                    anExistingIdAtTable.Remove(anStoredId);
                                }
                                else {
                                    Session.Execute(_Stmts[Table.TablePersistColumns][PerformTask.Delete],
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
                            TagSelectedTable    = anExistingIdAtTableItem.Key;
                            if (anExistingIdAtTableItem.Value == ColumnsCommonlyUsed.Request.ToString()) {
                                int aPosition    = 1;
                                CurrentColumnsProperties[anExistingIdAtTableItem].PositionWithoutReorder    = aPosition;
                                CurrentColumnsProperties
                                    .Where(x => x.Key.Key == TagSelectedTable && x.Key.Value != anExistingIdAtTableItem.Value)
                                    .OrderBy(x => x.Value.Position).ToList()
                                    .ForEach(x => x.Value.PositionWithoutReorder = ++aPosition);
                            }
                            else {
                                CurrentColumnsProperties[anExistingIdAtTableItem].Position  = ++idxPosition;
                            }
                            Session.Execute(_Stmts[Table.TablePersistColumns][PerformTask.Insert],
                                anExistingId[anExistingIdAtTableItem]);
                            UpdateTable_PersistColumns();
                        }
                        catch (Exception ex) {
                            Logger.Error(ex);
                        }
                    }
                    if (aTableProperty.Key == Table.TableMeasurements) {
                        MPC_FromDatabase(aListOfStoredColumnProperties);
                    }
                }
                catch (Exception ex) {
                    Logger.Error(ex);
                }
            }
            CurrentColumnsPropertiesToBindingLists();
        }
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

        private static void UpdateTable_PersistColumns() {
            foreach(var aCurrentColumnProperty in CurrentColumnsProperties) {
                Session.Execute(_Stmts[Table.TablePersistColumns][PerformTask.Update],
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

        internal void LoadPersistColumns(string path, KindOfLoad kindOfLoad) { 
            if (Load(path, kindOfLoad) == DialogResult.OK) {
                BackupFile(path);
                Load(RegistryItem.ConfigDefaultsBrowserFormatsFile, KindOfLoad.RetryWithDefaultFile);
            }
        }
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
            DialogResult aResult = DialogResult.None;
            FileStream aFileStream = new FileStream(path, System.IO.FileMode.Open,  System.IO.FileAccess.Read);
            BinaryFormatter aBinaryFormatter = new BinaryFormatter();
            bool aNeedToCheckCurrentColumns = false;
            try {
                Dictionary<KeyValuePair<Table, string>, PersistColumn> savedColumnsProperties = null;
                try {
                    savedColumnsProperties = (Dictionary<KeyValuePair<Table, string>, PersistColumn>)aBinaryFormatter.Deserialize(aFileStream);
                 }
                catch (Exception) {
                    try {
                        aFileStream.Seek(0, SeekOrigin.Begin);
                        byte[] aByteArray = new byte[aFileStream.Length];
                        aFileStream.Read(aByteArray, 0, (int)aFileStream.Length);
                        aFileStream.Close();
                        string aStrRead = Encoding.Default.GetString(aByteArray);
                        aStrRead = aStrRead.Replace("soaCommonAssembly", " fenvaRel");
                        aStrRead = aStrRead.Replace("soaProjectBrowser", " draneTo");
                        aByteArray = Encoding.Default.GetBytes(aStrRead);
                        savedColumnsProperties =
                            (Dictionary<KeyValuePair<Table, string>, PersistColumn>)aBinaryFormatter.Deserialize(new MemoryStream(aByteArray));
                        aNeedToCheckCurrentColumns = true;
                    }
                    catch (Exception exFinally) {
                        Logger.Error(exFinally);
                    }
                }
                aNeedToCheckCurrentColumns |= CheckColumnProperties(ref savedColumnsProperties);
                aNeedToCheckCurrentColumns |= CurrentColumnsPropertiesUpdate(savedColumnsProperties);
                this.ModifiedPersistency |= kindOfLoad == KindOfLoad.UserInitiated;
                Save();
            }
            catch (Exception ex) {
                Logger.Error(string.Format(@"Failed to deserialize file '{0}'.", path), ex);
                const string MESSAGE_TITLE = "Loading Column Properties";
                const string MSG = "Improper configuration file";
                if (kindOfLoad == KindOfLoad.UserInitiated) {
                    string aMsg = string.Format("{0} ({1}).", MSG, path);
                    MessageBox.Show(MainWin32Window.Get(), aMsg, MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    aResult = DialogResult.Cancel;
                }
                else if (kindOfLoad == KindOfLoad.AutoInitiated) {
                    aResult = MessageBox.Show(string.Format("{0} ({1}).{2}{2}A default configuration will be used.", MSG, path, System.Environment.NewLine), 
                        MESSAGE_TITLE, MessageBoxButtons.OK,
                        MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            finally {
                aFileStream.Close();
                if (aNeedToCheckCurrentColumns && kindOfLoad != KindOfLoad.RetryWithDefaultFile) {
                    SavePersistColumnsAsync(path).ConfigureAwait(false);
                }
            }
            CurrentColumnsPropertiesToBindingLists();
            return (aResult);
        }

        private static bool CheckColumnProperties(ref Dictionary<KeyValuePair<Table, string>, PersistColumn> savedColumnsProperties) {
            bool aModified = false;
            // paranoic check
            if (savedColumnsProperties.Where(x => x.Key.Key.ToString() != x.Value.TableName).Any()) {
                aModified = true;
                var aNewIds = new Dictionary<KeyValuePair<Table, string>, PersistColumn>();
                Table aTable;
                foreach (var anException in savedColumnsProperties) {
                    if (Enum.TryParse<Table>(anException.Value.TableName, out aTable)) {
                        if(PersistTablesDefaults.ContainsKey(aTable)) {
                            anException.Value.Id = new KeyValuePair<Table, string>(aTable, anException.Key.Value);
                            aNewIds.Add(anException.Value.Id, anException.Value);
                        }
                    }
                }
                savedColumnsProperties = aNewIds; 
            }
            foreach (var aDefaultColumnsProperties in ColumnsDefaultProperties) {
                foreach (var aColumn in
                    aDefaultColumnsProperties.Value.Where(x => x.Value.Item1 == ColumnFlags.Ignore).Select(X => X.Key).ToList()) {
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
                    .ForEach(x => x.Value.Position = position++);
            }
            return(aModified);
        }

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
                if (aTable != Table._SubWorkspaceTable) {
                    var anExistingProperties = (from x in CurrentColumnsProperties where x.Key.Key == aTable && x.Value.Flags != 0 select x).ToList();
                    var anExistingPositions = (from x in anExistingProperties select x.Value.Position).Distinct().ToList();
                    if (anExistingPositions.Count != anExistingPositions.Max()) {
                        int position = 1;
                        anExistingProperties.ForEach(x => x.Value.Position = position++);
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
            if(this.ModifiedPersistency && File.Exists(this.Database)) {
                Save();
            }
            SavePersistColumnsAsync(path).ContinueWith(OnSavePersistColumnsFaulted, TaskContinuationOptions.OnlyOnFaulted);
        }
        private static async Task SavePersistColumnsAsync(string path) {
            await Task.Run(() =>
           {
               FileStream aFileStream = new FileStream(path, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
               BinaryFormatter aBinaryFormatter = new BinaryFormatter();
               try {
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
        private static void OnSavePersistColumnsFaulted(Task task) {
            var exception = task.Exception;
            MessageBox.Show(MainWin32Window.Get(), exception.InnerException.ToString(), exception.Message, MessageBoxButtons.OK, 
                MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
        }
    }
}
