/*
 * Finds workspaces and measurements suitable for modal analysis (MDOF, SDOF, ODS) and for
 * frequency checks by querying the Workspaces, Measurements and Projects tables of
 * VMPDB.ViewModel. A modal type string selects a list of allowed function-type integers built from
 * the enums. The two modal methods apply nearly the same filter chain to measurements: one returns
 * qualifying workspace ids, the other returns one tuple per measurement. The methods keep no state
 * between calls beyond the static lookup lists and read the view model tables each time.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common.Database;
using static ELSAVIO.Common.PBCfg;

namespace ELSAVIO.ProjectBrowser
{
    public partial class VMPDB
    {
        // result
        // foreach workspace with measurement with check state List<Item1: workspaceId> with current workspaceId 'Item2'
        public static class RORDB
        {
            /// <summary>
            /// PN and SN are stored as metadata columns, so their column names carry the metadata
            /// prefix.
            /// </summary>
            internal static string PN { get; } = "PN";
            internal static string SN { get; } = "SN";
            /// <summary>
            /// Used both in Columns.Contains checks and as row indexers, so it must match exactly
            /// how metadata columns are named in the Measurements table.
            /// </summary>
            internal static string ColumnNamePN { get; } = $"{Persistency.PrefixMetaData}{PN}";
            internal static string ColumnNameSN { get; } = $"{Persistency.PrefixMetaData}{SN}";

            /// <summary>
            /// Each list holds the integer value of every member of its enum. The Cast&lt;int&gt;
            /// unboxing relies on the enum's underlying type being int.
            /// </summary>
            internal static List<int> ListOfMDOFFunctionTypes = new List<int>(Enum.GetValues(typeof(MDOFFunctionTypes)).Cast<int>().ToList());
            internal static List<int> ListOfSDOFFunctionTypes = new List<int>(Enum.GetValues(typeof(SDOFFunctionTypes)).Cast<int>().ToList());
            internal static List<int> ListOfODSFunctionTypes = new List<int>(Enum.GetValues(typeof(ODSFunctionTypes)).Cast<int>().ToList());
            /// <summary>
            /// Keys are the modalType strings callers pass. The lookup runs inside a lazy filter,
            /// so an unknown key throws KeyNotFoundException only when some row reaches that stage.
            /// </summary>
            internal static Dictionary<string, List<int>> ListsOfModalFunctionTypes = new Dictionary<string, List<int>>()
            {
                    {"MDOF", ListOfMDOFFunctionTypes},
                    {"SDOF", ListOfSDOFFunctionTypes},
                    {"ODS", ListOfODSFunctionTypes}
            };


            /// <summary>
            /// Returns ids of checked workspaces that have at least one checked measurement fit for
            /// the modal type, plus the current workspace id when it qualifies. Non-ODS needs
            /// frequency axis, valid directions and a drive point; ODS allows shape traces without
            /// a valid reference.
            /// </summary>
            public static (List<string>, string) WorkspacesWithModalMeasurements(string modalType, Func<string, bool> isValidDirection, Func<string, string, bool> isDrivePoint, bool onlyMaster = true)
            {
                // Indeterminate check state also qualifies a workspace here, while measurements
                // must be fully checked. With onlyMaster false the master test is skipped.
                var gg = VMPDB.ViewModel.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>()
                    .Where(x => x.IsNotDetachedOrDeleted() && (onlyMaster ? x.IsMaster() : true) && x.IsCheckStateCheckedOrIndeterminate() && x.IsNotDeleted());

                var result = new List<string>();
                // Stays null when the current workspace is not among the qualifying ones.
                string forCurrentWorkspaceId = null;

                // ODS relaxes three measurement filters: equidistant x-axis, reference validity
                // for ODS FRF, and the drive-point test.
                var isODS = modalType == "ODS";

                var tbl1 = VMPDB.ViewModel.Tables[Table.Measurements.ToString()];

                // Ordinals are resolved once so that each row is accessed by index inside the
                // per-workspace loop.
                var colOrdinalWorkspaceId = tbl1.ColumnOrdinalWorkspaceId();
                var colOrdinalFunctionType = PBCfg.ColumnOrdinal(MeasurementsColumns._FunctionType.ToString(), tbl1);
                var colOrdinalReference = PBCfg.ColumnOrdinal(MeasurementsColumns._ReferenceDofDirection.ToString(), tbl1);
                var colOrdinalResponse = PBCfg.ColumnOrdinal(MeasurementsColumns._ResponseDofDirection.ToString(), tbl1);
                var colOrdinalXAxisType = PBCfg.ColumnOrdinal(MeasurementsColumns._XAxisType.ToString(), tbl1);

                foreach (var workspaceRow in gg)
                {
                    // The measurement query is lazy and re-enumerated for each workspace.
                    var mcRows = VMPDB.ViewModel.Tables[Table.Measurements.ToString()].Rows.OfType<DataRow>()
                        .Where(x => x.IsNotDetachedOrDeleted() && (onlyMaster ? x.IsMaster() : true) && x.IsCheckStateChecked() && x.IsNotDeleted());

                    var aWorkspaceId = workspaceRow.ColumnValuePrimaryKey();

                    // Example: a non-ODS FRF needs an equidistant axis, valid reference and
                    // response, and reference equal to drive point per isDrivePoint. An ODS
                    // measurement of type FTYPE_ODSFRF with an invalid reference still passes if
                    // its response is valid. Any() stops at the first row that passes all filters.
                    if (mcRows.Where(x => ((string)x[colOrdinalWorkspaceId]) == aWorkspaceId).Where(x => isODS || (int)x[colOrdinalXAxisType] == (int)AxisType.AXIS_EQUIDISTANT)
                        .Where(x => isValidDirection.Invoke((string)x[colOrdinalReference]) || (isODS && (int)x[colOrdinalFunctionType] == (int)ODSFunctionTypes.FTYPE_ODSFRF))

                        .Where(x => isValidDirection.Invoke((string)x[colOrdinalResponse]))
                        .Where(x => isODS || isDrivePoint.Invoke(x[colOrdinalReference].ToString(), x[colOrdinalResponse].ToString()))
                        .Where(x => ListsOfModalFunctionTypes[modalType].Contains((int)x[colOrdinalFunctionType]))
                        .Any()
                    )
                    {
                        // Result order follows the row order of the Workspaces table.
                        result.Add(aWorkspaceId);
                        // If several qualifying rows report as current, the last one visited wins.
                        if (workspaceRow.IsCurrentWorkspace())
                            forCurrentWorkspaceId = aWorkspaceId;
                    }
                }

                return (result, forCurrentWorkspaceId);
            }


            /// <summary>
            /// Returns one tuple per checked measurement of the workspace fit for the modal type:
            /// id, function type with text, reference, response, coherence, integrity and the time
            /// and name pair. Empty when the workspace is not checked.
            /// </summary>
            public static List<(string, long, string, string, string, string, string, (string, string))> GetModalDataMeasurements(string aWorkspaceId, string modalType, Func<string, bool> isValidDirection, bool onlyMaster = true)
            {
                var result = new List<(string, long, string, string, string, string, string, (string, string))>();
                var isODS = modalType == "ODS";

                // Null when the id is unknown, or the workspace is deleted, unchecked or, with
                // onlyMaster, not master.
                var koWorkspaceRow = VMPDB.ViewModel.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>()
                    .Where(x =>x.IsNotDetachedOrDeleted() && (onlyMaster ? x.IsMaster() : true) && x.IsCheckStateCheckedOrIndeterminate() && x.IsNotDeleted())
                    .Where(x => x.ColumnValuePrimaryKey() == aWorkspaceId).FirstOrDefault();

                if (koWorkspaceRow != null)
                {
                    var tbl1 = VMPDB.ViewModel.Tables[Table.Measurements.ToString()];
                    var colOrdinalId = tbl1.ColumnOrdinalId();
                    var colOrdinalWorkspaceId = tbl1.ColumnOrdinalWorkspaceId();
                    var colOrdinalReference = PBCfg.ColumnOrdinal(MeasurementsColumns._ReferenceDofDirection.ToString(), tbl1);
                    var colOrdinalResponse = PBCfg.ColumnOrdinal(MeasurementsColumns._ResponseDofDirection.ToString(), tbl1);
                    var colOrdinalCoherence = PBCfg.ColumnOrdinal(MeasurementsColumns._Coherence.ToString(), tbl1);
                    var colOrdinalIntegrity = PBCfg.ColumnOrdinal(MeasurementsColumns._Integrity.ToString(), tbl1);
                    var colOrdinalFunctionType = PBCfg.ColumnOrdinal(MeasurementsColumns._FunctionType.ToString(), tbl1);
                    var colOrdinalMeasurementTime = PBCfg.ColumnOrdinal(MeasurementsColumns._MeasurementTime.ToString(), tbl1);
                    var colOrdinalXAxisType = PBCfg.ColumnOrdinal(MeasurementsColumns._XAxisType.ToString(), tbl1);
                    var colOrdinalName = PBCfg.ColumnOrdinal(MeasurementsColumns._Name.ToString(), tbl1);

                    // Same filters as WorkspacesWithModalMeasurements except the drive-point test.
                    // All fitting measurements of the workspace are returned, not only drive
                    // points.
                    var koMeasurementRows = VMPDB.ViewModel.Tables[Table.Measurements.ToString()].Rows.OfType<DataRow>()
                        .Where(x => x.IsNotDetachedOrDeleted() && (onlyMaster ? x.IsMaster() : true) && x.IsCheckStateChecked() && x.IsNotDeleted())
                        .Where(x => (string)x[colOrdinalWorkspaceId] == aWorkspaceId).Where(x => isODS || (int)x[colOrdinalXAxisType] == (int)AxisType.AXIS_EQUIDISTANT)
                        .Where(x => isValidDirection.Invoke((string)x[colOrdinalReference]) || (isODS && (int)x[colOrdinalFunctionType] == (int)ODSFunctionTypes.FTYPE_ODSFRF))
                        .Where(x => isValidDirection.Invoke((string)x[colOrdinalResponse]))
                        .Where(x => ListsOfModalFunctionTypes[modalType].Contains((int)x[colOrdinalFunctionType]));

                    // Both Any() and the loop enumerate the lazy query, so the filter chain runs
                    // twice when rows exist.
                    if (koMeasurementRows.Any())
                    {
                        foreach (var dr in koMeasurementRows)
                        {
                            // Stored as int, widened to long for TypeToText and the tuple's second
                            // element.
                            long functionType = (int)dr[colOrdinalFunctionType];
                            // The named tuple converts to the unnamed return element types.
                            // Integrity is turned into text, and time and name are packed as a
                            // nested pair in the last element.
                            var row = (id: (string)dr[colOrdinalId], functionType: functionType, functionTypeText: CALDAZA.SOLROTOR.CommonAnalyzer.TypeMapping.TypeToText(MeasurementsColumns._FunctionType.ToString(), functionType),
                                    reference: (string)dr[colOrdinalReference], response: (string)dr[colOrdinalResponse],
                                    coherence: (string)dr[colOrdinalCoherence], integrity: ((int)dr[colOrdinalIntegrity]).ToString(),
                                    names: ((string)dr[colOrdinalMeasurementTime], (string)dr[colOrdinalName])
                                    );
                            result.Add(row);
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Finds the first measurement in the workspace with the same reference, response and
            /// time as the given one. The first flag is false when none matches or the given id is
            /// unknown.
            /// </summary>
            public static (bool, string) GetCoherenceMeasurementId(string aWorkspaceId, string aMeasurementId)
            {
                var measurementsTable = VMPDB.ViewModel.Tables[Table.Measurements.ToString()];
                // The id is looked up in the whole table, not only in aWorkspaceId, and without
                // check-state or deletion filters.
                var kvMeasurementsRow = measurementsTable.Rows.OfType<DataRow>()
                    .Where(x => x.ColumnValuePrimaryKey() == aMeasurementId).FirstOrDefault();

                // Starting from empty makes an unknown id yield (false, "").
                string result = string.Empty;
                if (kvMeasurementsRow != null)
                {
                    var referenceDof = kvMeasurementsRow.ColumnValueAsString(MeasurementsColumns._ReferenceDofDirection.ToString());
                    var responseDof = kvMeasurementsRow.ColumnValueAsString(MeasurementsColumns._ResponseDofDirection.ToString());
                    var measurementTime = kvMeasurementsRow.ColumnValueAsString(MeasurementsColumns._MeasurementTime.ToString());
                    // The given measurement itself is not excluded. If it belongs to aWorkspaceId,
                    // the first match may be its own id, depending on row order.
                    result = measurementsTable.Rows.OfType<DataRow>().Where(x => x.ColumnValueWorkspaceId() == aWorkspaceId)
                        .Where(x => x.ColumnValueAsString(MeasurementsColumns._ReferenceDofDirection.ToString()) == referenceDof)
                        .Where(x => x.ColumnValueAsString(MeasurementsColumns._ResponseDofDirection.ToString()) == responseDof)
                        .Where(x => x.ColumnValueAsString(MeasurementsColumns._MeasurementTime.ToString()) == measurementTime)
                        .Select(x => x.ColumnValuePrimaryKey())
                        .FirstOrDefault();
                }
                // Both a null from FirstOrDefault and an empty id map to a false flag.
                return (!string.IsNullOrEmpty(result), result);
            }

            /// <summary>
            /// Keyed by workspace name; the current workspace is visited first, then others newest
            /// first. Only workspaces with exactly one fitting FRF measurement with PN and SN are
            /// included. Equal names overwrite earlier entries.
            /// </summary>
            public static Dictionary<string, Tuple<KeyValuePair<string, string>, string>> GetWorkspaceIdsAndNamesSuitableForFrequencyCheck(bool onlyMaster = true)
            {

                var result = new Dictionary<string, Tuple<KeyValuePair<string, string>, string>>();
                var measurementsTable = VMPDB.ViewModel.Tables[Table.Measurements.ToString()];
                if (measurementsTable != null)
                {
                    // Measurements are grouped by workspace id. Column existence is checked before
                    // the indexer so that tables without PN/SN columns are filtered out instead of
                    // throwing.
                    var koMeasurementRows = measurementsTable.Rows.OfType<DataRow>()
                        .Where(x => (onlyMaster ? x.IsMaster() : true)).Where(x => x.IsCheckStateChecked()).Where(x => x.IsNotDeleted())
                        .Where(x => x.IsFunctionType((int)MDOFFunctionTypes.FTYPE_FRF)).Where(x => x.IsAveragesGreaterThan(0))
                        .Where(x => x.Table.Columns.Contains(ColumnNamePN) && x.Table.Columns.Contains(ColumnNameSN))
                        .Where(x => x[ColumnNamePN] != DBNull.Value && x[ColumnNameSN] != DBNull.Value)
                        .ToLookup(x => x.ColumnValueWorkspaceId(), y => y);

                    // The current workspace goes first, so it is visited before all others.
                    var koWorkspaceAndChildren = VMPDB.ViewModel.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>().Where(x => (onlyMaster ? x.IsMaster() : true))
                        .Where(x => x.IsCheckStateChecked()).Where(x => x.IsNotDeleted())
                        .Where(x => x.IsCurrentWorkspace()).ToList();
                    // The rest are appended sorted by creation time, newest first.
                    koWorkspaceAndChildren.AddRange(VMPDB.ViewModel.Tables[Table.Workspaces.ToString()].Rows.OfType<DataRow>().Where(x => (onlyMaster ? x.IsMaster() : true))
                        .Where(x => x.IsCheckStateChecked()).Where(x => x.IsNotDeleted()).Where(x => !x.IsCurrentWorkspace()).OrderByDescending(x => (DateTime)x[WorkspacesColumns._CreationTimeUtc.ToString()]).ToList());

                    foreach (var aWorkspaceRow in koWorkspaceAndChildren)
                    {
                        var aWorkspaceId = aWorkspaceRow.ColumnValuePrimaryKey();
                        // Contains guarantees at least one row and Count() <= 1 at most one, so
                        // exactly one fitting FRF measurement is required.
                        if (koMeasurementRows.Contains(aWorkspaceId) && koMeasurementRows[aWorkspaceId].Count() <= 1)
                        {
                            var kvRow1 = koMeasurementRows[aWorkspaceId].First();
                            var propertyAndSD = new KeyValuePair<string, string>(kvRow1.ColumnValueAsString(ColumnNamePN), kvRow1.ColumnValueAsString(ColumnNameSN));
                            var measureemenId = kvRow1.ColumnValuePrimaryKey();
                            // If the current workspace and an older one are both named A, the
                            // older one is visited later and its entry replaces the current
                            // workspace's.
                            result[aWorkspaceRow.ColumnValueName()] = new Tuple<KeyValuePair<string, string>, string>(propertyAndSD, measureemenId);  // Frequency
                        }
                    }
                }
                return result;
            }

            /// <summary>
            /// Returns DatabaseMaster from PBCfg, imported through using static.
            /// </summary>
            public static string GetMasterProjectFileName()
            {
                return DatabaseMaster;
            }

            /// <summary>
            /// Returns the master database path and the master project's id. The project flags
            /// column is read as long and reinterpreted as ulong for the IsMaster test.
            /// </summary>
            public static (string dbPath, string dir) GetProjectInformations()
            {
                // Same value as GetMasterProjectFileName.
                var dbPath = DatabaseMaster;

                // Returns the master project's id, or empty when no master row exists.
                var dir = VMPDB.ViewModel.Tables[Table.Projects.ToString()].Rows.OfType<DataRow>().Where(x => PBCfg.IsMaster((ulong)((long)x[ProjectsColumns._Flags.ToString()]))).Select(x => (string)x[ProjectsColumns._Id.ToString()]).DefaultIfEmpty(string.Empty).FirstOrDefault();

                return (dbPath, dir);
            }
            
            /// <summary>
            /// Accepts every direction. Its signature matches the isValidDirection parameter, so
            /// passing it makes the direction filters of the modal methods pass all rows.
            /// </summary>
            public static bool IsValidDirection(string dof)
                => true;

        }
    }
}
