/*
 * Reads, writes and repairs the XML parameter blobs stored with measurements. It also supplies
 * static helpers that classify DataSet rows and tables by comparing table names with the Table
 * enum. Blobs go through LoadMeasurementParametersBlob, which decodes and parses them and renames
 * duplicate names; when asked, it falls back to a regex-based repair that rebuilds the blob with
 * CreateMeasurementParametersBlob. Results come back as a tuple of name/value pairs, a replacement
 * blob or null, and a flag saying whether the blob changed. Another overload writes edited
 * Measurements rows back to a SQLite file, and the other helpers walk relations, look up
 * table-to-tab mappings and read or set bits in the _Flags column.
 */
using CALDAZA.SOLROTOR.Common;
using CALDAZA.SOLROTOR.Common.XML;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.IO;
using System.Text;
using System.Data;
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Management;

namespace ELSAVIO.Common
{
    public partial class PBCfg
    {
        #region Private Fields
        /// <summary>
        /// Shared out target for the case-sensitive Enum.TryParse calls in IsMasterWorkspacesRow,
        /// IsSubWorkspaceTable and RowOfTable; it holds whatever the most recent of those calls
        /// parsed.
        /// </summary>
        private static Table tableOut;
        private const ColumnsCommonlyUsed FlagsColumnName = ColumnsCommonlyUsed._Flags;
        #endregion Private Fields

        #region Public Methods

        /// <summary>
        /// Loads the provided parameter blob as a list of name/value pairs. If the blob cannot be parsed and
        /// repairing is requested, the blob is repaired and loaded again.
        /// </summary>
        /// <param name="aByteArray">The parameter blob</param>
        public static Tuple<List<KeyValuePair<string, string>>, byte[], bool> LoadMeasurementParametersBlob(byte[] aByteArray, bool tryRepair = false)
        {
            // Stays empty until parsing and the projection below succeed, so a failure before that
            // point makes the final fallback return an empty list.
            List<KeyValuePair<string, string>> listToReturn = new List<KeyValuePair<string, string>>();
            try
            {
                XDocument loaded = new XDocument();
                try
                {
                    var strDoc = string.Empty;
                    // Blobs that IsAsciiXml accepts are decoded as UTF-8; anything else is decoded
                    // as UTF-16 little-endian and has trailing whitespace trimmed before parsing.
                    if (XML.IsAsciiXml(aByteArray))
                    {
                        strDoc = Encoding.UTF8.GetString(aByteArray);
                    }
                    else
                    {
                        strDoc = Encoding.Unicode.GetString(aByteArray);
                        strDoc = strDoc.TrimEnd();
                    }
                    // The decoded text passes through CNetPreamble.RemoveIfAny first; if what
                    // remains is empty or whitespace, loaded stays an empty document, which yields
                    // an empty list, a null blob and false rather than an error.
                    var preambleRemoved = CNetPreamble.RemoveIfAny(strDoc);
                    if (!string.IsNullOrWhiteSpace(preambleRemoved))
                    {
                        loaded = XDocument.Parse(preambleRemoved);
                    }
                }
                catch (Exception ex)
                {
                    // Decode and parse failures land here. With repair requested, the blob is
                    // rebuilt from its Name/Value pairs and loaded once more with tryRepair false,
                    // so the recursion is at most one level deep; the caller gets that second
                    // load's pairs, the rebuilt bytes and true. Without repair, the exception goes
                    // on to the outer catch, which logs it.
                    if (tryRepair)
                    {
                        aByteArray = RepairMeasurementParametersBlob(aByteArray);
                        return new Tuple<List<KeyValuePair<string, string>>, byte[], bool>(LoadMeasurementParametersBlob(aByteArray, false).Item1, aByteArray, true);
                    }
                    else
                    {
                        throw ex;
                    }
                }

                // Each child of the root element becomes one pair: the first attribute's value is
                // the name and the last attribute's value is the value. Attribute order therefore
                // matters and must match the Name-then-Value order that
                // CreateMeasurementParametersBlob writes. An element with one attribute yields a
                // name equal to its value; an element with none makes First() throw.
                listToReturn = loaded.Elements().SelectMany(parameters => parameters.Elements(), (parameters, parameter) => parameter.Attributes())
                    .Select(x => new KeyValuePair<string, string>(x.First().Value, x.Last().Value)).ToList();

                // Duplicate handling may supply a replacement blob; when no name repeats it
                // returns the list with a null blob and false.
                return HandleDuplicateNames(listToReturn);
            }
            catch (Exception ex)
            {
                // Failures are logged, not thrown, so callers must inspect the result; the list
                // returned is whatever listToReturn held when the exception occurred.
                Logger.Error(ex);
            }

            return new Tuple<List<KeyValuePair<string, string>>, byte[], bool>(listToReturn, null, false);
        }

        /// <summary>
        /// Renames repeated names in place so that every name is unique, then regenerates the blob
        /// from the renamed list. The lookup has one entry per distinct name, so a count below the
        /// list length means at least one name repeats. The first occurrence keeps its name and
        /// later ones get _1, _2 and so on in list order: A=1, B=2, A=3, A=4 becomes A=1, B=2,
        /// A_1=3, A_2=4, returned with a new blob and true.
        /// </summary>
        private static Tuple<List<KeyValuePair<string, string>>, byte[], bool> HandleDuplicateNames(List<KeyValuePair<string, string>> aListOfKeyValuePairs)
        {
            var grouped = aListOfKeyValuePairs.Select(x => x.Key).ToLookup(x => x, x => x);
            if (grouped.Count != aListOfKeyValuePairs.Count)
            {
                foreach (var aGroup in grouped.Where(x => x.Count() > 1))
                {
                    int index = 0;
                    // The matches are materialised with ToList before any element is replaced,
                    // because the loop body writes into the same list the query reads.
                    foreach (var match in aListOfKeyValuePairs.Where(x => x.Key == aGroup.Key).Skip(1).ToList())
                    {
                        aListOfKeyValuePairs[aListOfKeyValuePairs.IndexOf(match)] = new KeyValuePair<string, string>($"{match.Key}_{++index}", match.Value);
                    }

                }
                // ToDictionary requires every key to be unique after renaming and throws
                // otherwise; such an exception reaches LoadMeasurementParametersBlob's outer catch
                // and is logged there.
                byte[] createdByteArray = CreateMeasurementParametersBlob(aListOfKeyValuePairs.ToDictionary(x => x.Key, x => x.Value));

                return new Tuple<List<KeyValuePair<string, string>>, byte[], bool>(aListOfKeyValuePairs, createdByteArray, true);
            }
            return new Tuple<List<KeyValuePair<string, string>>, byte[], bool>(aListOfKeyValuePairs, null, false);
        }

        /// <summary>
        /// Uses the same loading and repair path as LoadMeasurementParametersBlob but keeps only
        /// the parameter names, in their original order; the replacement blob and changed flag pass
        /// through untouched.
        /// </summary>
        public static Tuple<List<string>, byte[], bool> LoadMeasurementParametersBlobNamesOnly(byte[] aByteArray, bool tryRepair = false)
        {
            var loaded = LoadMeasurementParametersBlob(aByteArray, tryRepair);
            return new Tuple<List<string>, byte[], bool>
                (
                    loaded.Item1.Select(x => x.Key).ToList(),
                    loaded.Item2,
                    loaded.Item3
                );
        }

        /// <summary>
        /// Serialises the dictionary as a Parameters root whose Count attribute holds the number of
        /// entries, with one Parameter element per entry carrying a Name attribute and then a Value
        /// attribute. The declaration names utf-16. An empty dictionary produces a root with Count
        /// 0 and no children, which loads back as an empty list. Entries appear in the dictionary's
        /// enumeration order.
        /// </summary>
        public static byte[] CreateMeasurementParametersBlob(Dictionary<string, string> aCollectionOfParameters)
        {
            MemoryStream stream = new MemoryStream();
            XDocument doc = new XDocument(
                        new XDeclaration("1.0", "utf-16", string.Empty),
                        new XElement(
                                TagXML.Parameters.ToString(), new XAttribute(TagXML.Count.ToString(), aCollectionOfParameters.Count),
                                    from kvp in aCollectionOfParameters
                                    select new XElement(
                                        TagXML.Parameter.ToString(), new XAttribute(TagXML.Name.ToString(), kvp.Key), new XAttribute(TagXML.Value.ToString(), kvp.Value))));
            doc.Save(stream);

            // ToArray copies the whole buffer regardless of the position Save left the stream at,
            // so no rewind is needed.
            return stream.ToArray();
        }

        /// <summary>
        /// Recovers pairs from a blob that does not parse as XML by scanning its text, always
        /// decoded as UTF-16, for Name="..." followed by at least one space and Value="...". Spaces
        /// around the equals signs are allowed, and each capture stops at the next double quote.
        /// For Name = "Gain"  Value="2" the result holds Gain=2. When a name appears twice the
        /// first value wins, so the rebuilt blob has no duplicates; text with no matches yields a
        /// blob with Count 0.
        /// </summary>
        public static byte[] RepairMeasurementParametersBlob(byte[] aByteArray)
        {
            var tryRepairCollections = Regex.Matches(Encoding.Unicode.GetString(aByteArray), "Name[ ]{0,}=[ ]{0,}\"(.*?)\"[ ]{1,}Value[ ]{0,}=[ ]{0,}\"(.*?)\"");
            var tryRepair = new Dictionary<string, string>();
            foreach (Match loop in tryRepairCollections)
            {
                if (loop.Groups.Count == 3 && !tryRepair.ContainsKey(loop.Groups[1].Value))
                {
                    tryRepair.Add(loop.Groups[1].Value, loop.Groups[2].Value);
                }
            }

            return CreateMeasurementParametersBlob(tryRepair);
        }

        /// <summary>
        /// Writes the changed rows of a Measurements DataTable back to the SQLite file at
        /// aDatabase. It returns without doing anything when either argument is null, the file does
        /// not exist, or the table is not named Measurements.
        /// </summary>
        public static void RepairMeasurementParametersBlob(string aDatabase, DataTable aMeasurementsDataTable)
        {
            if
           (
               aDatabase == null ||
               aMeasurementsDataTable == null ||
               !File.Exists(aDatabase) ||
               aMeasurementsDataTable.TableName != Table.Measurements.ToString()
           )
            {
                return;
            }
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection(DBH.CreateSqliteConnectionString(aDatabase), true))
                {
                    connection.Open();
                    using (SQLiteTransaction transaction = connection.BeginTransaction())
                    {
                        // The adapter is created over the _Id and _Parameters columns of
                        // Measurements, and its Update runs between BeginTransaction and Commit,
                        // so the commit happens only after Update returns without throwing.
                        using (SQLiteDataAdapter measurementsDataAdapter = DBH.CreateSqliteDataAdapter(
                                    string.Format("select {1}, {2} from {0}", Table.Measurements, MeasurementsColumns._Id, MeasurementsColumns._Parameters),
                                    connection))
                        {
                            measurementsDataAdapter.Update(aMeasurementsDataTable);
                        }
                        transaction.Commit();
                    }
                    connection.Close();
                }
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown so the caller still sees it; Commit is skipped
                // in that case.
                Logger.Error("Failed to serialize.", ex);

                throw;
            }
            finally
            {
                // Runs on success and on failure alike, so after a failed write every row is still
                // marked unchanged and the edits no longer show up as pending changes.
                aMeasurementsDataTable.AcceptChanges();
            }
        }

        /// <summary>
        /// The table-kind checks below compare DataTable.TableName with the name of a Table enum
        /// member by plain string equality, so case must match exactly; the DataRow overloads test
        /// the row's owning table, and some overloads are extension methods.
        /// </summary>
        public static bool IsARootOfProjectsDataTable(DataTable aDataTable)
        {
            return aDataTable.TableName == Table.RootOfProjects.ToString();
        }

        public static bool IsARootOfProjectsDataTable(DataRow aDataRow)
        {
            return IsARootOfProjectsDataTable(aDataRow.Table);
        }

        public static bool IsAProjectsDataTable(this DataTable aDataTable)
        {
            return aDataTable.TableName == Table.Projects.ToString();
        }

        public static bool IsAProjectsDataTable(this DataRow aDataRow)
        {
            return IsAProjectsDataTable(aDataRow.Table);
        }

        public static bool IsAWorkspacesDataTable(DataTable aDataTable)
        {
            return aDataTable.TableName == Table.Workspaces.ToString();
        }

        public static bool IsAWorkspacesDataTable(DataRow aDataRow)
        {
            return IsAWorkspacesDataTable(aDataRow.Table);
        }

        /// <summary>
        /// Same test as IsAWorkspacesDataTable(DataRow) under a row-specific name; GetWorkspaceId
        /// relies on it.
        /// </summary>
        public static bool IsAWorkspacesDataRow(DataRow aDataRow)
        {
            return IsAWorkspacesDataTable(aDataRow.Table);
        }

        public static bool IsASubWorkspaceDataTable(DataTable aDataTable)
        {
            return aDataTable.TableName == Table._SubWorkspace.ToString();
        }

        public static bool IsASubWorkspaceDataTable(DataRow aDataRow)
        {
            return IsASubWorkspaceDataTable(aDataRow.Table);
        }

        public static bool IsASubWorkspaceDataTable(Table aTable)
        {
            return aTable == Table._SubWorkspace;
        }

        public static bool IsARecycleBinTab(this TabPagePanel aTabPagePanel)
        {
            return aTabPagePanel == TabPagePanel.RecycleBin;
        }

        public static bool IsARecordersDataTable(DataTable aDataTable)
        {
            return aDataTable.TableName == Table.Recorders.ToString();
        }

        public static bool IsARecordersDataTable(DataRow aDataRow)
        {
            return IsARecordersDataTable(aDataRow.Table);
        }

        public static bool IsARecorderChannelsDataTable(DataTable aDataTable)
        {
            return aDataTable.TableName == Table.RecorderChannels.ToString();
        }

        public static bool IsARecorderChannelsDataTable(DataRow aDataRow)
        {
            return IsARecorderChannelsDataTable(aDataRow.Table);
        }

        public static bool IsASetupsTable(DataRow aDataRow)
        {
            return IsASetupsTable(aDataRow.Table);
        }

        public static bool IsASetupsTable(DataTable aDataTable)
        {
            return aDataTable.TableName == Table.Setups.ToString();
        }

        public static bool IsALayoutTable(DataRow aDataRow)
        {
            return IsALayoutTable(aDataRow.Table);
        }

        public static bool IsALayoutTable(DataTable aDataTable)
        {
            return aDataTable.TableName == Table.Layouts.ToString();
        }

        public static bool IsAGeometriesTable(this DataRow aDataRow)
        {
            return IsAGeometriesTable(aDataRow.Table);
        }

        public static bool IsAGeometriesTable(this DataTable aDataTable)
        {
            return aDataTable.TableName == Table.Geometries.ToString();
        }

        public static bool IsMasterWorkspacesRow(this DataRow dataRow)
        {
            // Both conditions must hold: IsMaster must accept the row, and its table name must
            // parse case-sensitively to Workspaces. The parse writes into the shared tableOut
            // field.
            if (IsMaster(dataRow) && Enum.TryParse(dataRow.Table.TableName, false, out tableOut))
            {
                return tableOut == Table.Workspaces;
            }

            return false;
        }

        public static bool IsSubWorkspaceTable(DataTable dataTable)
        {
            // The parse writes into the shared tableOut field; a name that does not parse as a
            // Table member gives false.
            if (Enum.TryParse(dataTable.TableName, false, out tableOut))
            {
                return tableOut == Table._SubWorkspace;
            }
            return false;
        }

        public static bool IsSubWorkspaceRow(DataRow dataRow)
        {
            return IsSubWorkspaceTable(dataRow.Table);
        }
        /// <summary>
        /// Returns true if the supplied data row is ModesRows, MeasurementsRows, or GPSTracksRows to a sub workspace.
        /// </summary>
        public static bool IsASubWorkspaceMeasurementsOrModesRow(DataRow aDataRow)
        {
            if (IsASubWorkspaceDataTable(aDataRow))
            {
                // The value from ColumnValueNameOfBaseTable is compared with the Measurements,
                // Modes and GPSTracks names; any other value, and any row outside _SubWorkspace,
                // gives false.
                var primaryIdValueOfBase = ColumnValueNameOfBaseTable(aDataRow);

                return primaryIdValueOfBase == Table.Measurements.ToString() || primaryIdValueOfBase == Table.Modes.ToString() || primaryIdValueOfBase == Table.GPSTracks.ToString();
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns true if the supplied data row is a MeasurementsRows to a sub workspace.
        /// </summary>
        public static bool IsASubWorkspaceMeasurementsRow(DataRow aDataRow)
        {
            if (IsASubWorkspaceDataTable(aDataRow))
            {
                // Narrower form of the check above: only the Measurements name qualifies.
                return ColumnValueNameOfBaseTable(aDataRow) == Table.Measurements.ToString();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Maps a row to its Table member by parsing the table name case-sensitively; a null row or
        /// a name that is not a member gives Table.None. TableEnum(DataRow) does the same job but
        /// ignores case.
        /// </summary>
        public static Table RowOfTable(DataRow dataRow)
        {
            if (dataRow != null)
            {
                if (!Enum.TryParse(dataRow.Table.TableName, false, out tableOut))
                {
                    return Table.None;
                }
                else
                {
                    return tableOut;
                }
            }

            return Table.None;
        }

        public static bool IsCheckedRow(this DataRow dataRow)
        {
            return IsCheckStateChecked(dataRow);
        }

        public static CheckState RowCheckState(this DataRow dataRow)
        {
            return CheckStateGet(dataRow);
        }

        /// <summary>
        /// Returns false when ColumnOrdinalIsDefault reports InvalidColumnOrdinal or the row is not
        /// master, before the cell is read; otherwise the cell is unboxed as bool, so a DBNull
        /// value there throws InvalidCastException.
        /// </summary>
        private static bool IsRowDefaultSetup(DataRow dataRow)
        {
            var ordinal = ColumnOrdinalIsDefault(dataRow);

            if (ordinal == InvalidColumnOrdinal || !IsMaster(dataRow))
            {
                return false;
            }

            return (bool)dataRow[ordinal];
        }

        public static bool HasAColumn(DataRow aDataRow, string aColumnName)
        {
            return HasAColumn(aDataRow.Table, aColumnName);
        }

        public static bool HasAColumn(DataRow aDataRow, ColumnsCommonlyUsed aColumn)
        {
            return HasAColumn(aDataRow, aColumn.ToString());
        }

        public static bool HasAColumn(DataTable aDataTable, string aColumnName)
        {
            return aDataTable.Columns.Contains(aColumnName);
        }

        /// <summary>
        /// Picks an image key by the row's table. Workspaces, Setups and _SubWorkspace rows get a
        /// key from their helpers; a Recorders row gets one only when IsCurrentTable rejects its
        /// parent row found through GetParentDataRelation. Every other table, including Table.None,
        /// yields an empty string.
        /// </summary>
        public static string ImageKey(this DataRow aDataRow)
        {
            var key = string.Empty;
            switch (RowOfTable(aDataRow))
            {
                case Table.Workspaces:
                    key = CurrentWorkspaceImageKey(aDataRow);
                    break;
                case Table.Recorders:
                    // When the parent counts as current, the break leaves the key empty.
                    if (IsCurrentTable(aDataRow.GetParentRow(GetParentDataRelation(aDataRow))))
                    {
                        break;
                    }
                    else
                    {
                        key = CurrentTableImageKey(aDataRow);
                        break;
                    }
                case Table.Setups:
                    key = CurrentSetupImageKey(aDataRow);
                    break;
                case Table._SubWorkspace:
                    key = CurrentTableImageKey(aDataRow);
                    break;
            }
            return key;
        }

        /// <summary>
        /// Returns the first value of the inner collection stored for the panel in
        /// InternalListViewHeader; an unknown panel yields an empty string, while a known panel
        /// whose inner collection is empty makes First() throw.
        /// </summary>
        public static string ListViewHeader(TabPagePanel aTabPagePanel)
        {
            if (InternalListViewHeader.ContainsKey(aTabPagePanel))
            {
                return InternalListViewHeader[aTabPagePanel].Values.First();
            }
            else
            {
                return string.Empty;
            }
        }

        public static TabPagePanel DataSourceToListView(Table aTable)
        {
            if (InternalDataSourceToListView.ContainsKey(aTable))
            {
                return InternalDataSourceToListView[aTable];
            }
            else
            {
                return TabPagePanel.None;
            }
        }

        /// <summary>
        /// A hit returns the list instance stored in InternalDataTableRelations, so changes made to
        /// it are seen by every caller; a miss returns a fresh empty list each time.
        /// </summary>
        public static List<Table> TableRelations(this Table aTable)
        {
            if (InternalDataTableRelations.ContainsKey(aTable))
            {
                return InternalDataTableRelations[aTable];
            }
            else
            {
                return new List<Table>();
            }
        }

        /// <summary>
        /// Same pattern over DataTablesPerTabPagePanel: a hit returns the stored list itself, a
        /// miss a new empty one.
        /// </summary>
        public static List<DataTable> TabPagePanelDataTables(this TabPagePanel aTabPagePanel)
        {
            if (DataTablesPerTabPagePanel.ContainsKey(aTabPagePanel))
            {
                return DataTablesPerTabPagePanel[aTabPagePanel];
            }
            else
            {
                return new List<DataTable>();
            }
        }

        /// <summary>
        /// Returns a Table given a table name.
        /// </summary>
        public static Table TableEnum(string aTableName)
        {
            // The parse ignores case, so "measurements" maps to Table.Measurements; a null or
            // unknown name gives Table.None.
            if (Enum.TryParse(aTableName, true, out Table tableResult))
            {
                return tableResult;
            }
            else
            {
                return Table.None;
            }
        }

        /// <summary>
        /// Returns a Table given a dataRow.
        /// </summary>
        public static Table TableEnum(this DataRow aDataRow)
        {
            if (aDataRow == null)
            {
                return Table.None;
            };
            return TableEnum(aDataRow.Table.TableName);
        }

        /// <summary>
        /// Returns a Table given a dataTable.
        /// </summary>
        public static Table TableEnum(this DataTable aDataTable)
        {
            if (aDataTable == null)
            {
                return Table.None;
            };
            return TableEnum(aDataTable.TableName);
        }

        /// <summary>
        /// Returns the _Id of the project marked as _IsMaster.
        /// </summary>
        public static string GetIdOfMasterProject(DataSet aDataSet)
        {

            // Takes the first Projects row, in row order, that IsMaster accepts and hands it to
            // ColumnValuePrimaryKey; with no master row that argument is null. The DataSet must
            // contain a Projects table.
            return ColumnValuePrimaryKey(aDataSet.Tables[Table.Projects.ToString()].Rows.OfType<DataRow>()
                                                 .Where(x => IsMaster(x)).FirstOrDefault());
        }

        /// <summary>
        /// Returns the _Id of the project given a child data row.
        /// </summary>
        public static string GetIdOfProject(DataRow aDataRow)
        {
            // Climbs one parent at a time through GetParentDataRelation until it reaches a
            // Projects row, then returns that row's _Id cast to string. The starting row must sit
            // at or below a Projects row, since the recursion has no other stopping point.
            if (aDataRow.Table.TableName == Table.Projects.ToString())
            {
                return (string)aDataRow[ProjectsColumns._Id.ToString()];
            }
            return GetIdOfProject(aDataRow.GetParentRow(GetParentDataRelation(aDataRow)));
        }

        /// <summary>
        /// Returns _FullPathName given a child data row.
        /// </summary>
        public static string GetProjectFullPathName(DataRow aDataRow)
        {
            // Climbs through the first parent relation of each table until it reaches a Projects
            // row or a table with no parent relations; a Projects row stops the climb even if its
            // table has a parent.
            if ((aDataRow.Table.ParentRelations.Count > 0) && (aDataRow.Table.TableName != Table.Projects.ToString()))
            {
                return GetProjectFullPathName(aDataRow.GetParentRow(aDataRow.Table.ParentRelations[0]));
            }

            var column = ProjectsColumns._FullPathName.ToString();
            // The row where the climb stopped may belong to a table without _FullPathName, in
            // which case a warning is logged and an empty string is returned.
            if (aDataRow.Table.Columns.Contains(column))
            {
                return (string)aDataRow[column];
            }
            else
            {
                Logger.Warn("FullPathName Not Found. Should Not Happen. Check!");

                return string.Empty;
            }
        }

        /// <summary>
        /// Returns true if the supplied data row has any descendent leafs.
        /// </summary>
        /// <param name="aParentDataRow">The parent data row.</param>
        public static bool HasDataRowAnyLeafs(DataRow aParentDataRow)
        {
            // Depth-first search for a descendant whose table has no child relations. Children
            // come through GetChildDataRelation; a child whose table has no child relations counts
            // as a leaf and returns true at once. Otherwise the search recurses into that child
            // and goes on to the next one when the branch finds nothing. For rows A, B, C where
            // C's table has no child relations, searching from A recurses into B, finds C and
            // returns true. A row with no children returns false.
            var dataRowSource = aParentDataRow.GetChildRows(GetChildDataRelation(aParentDataRow)).ToList();
            if (!dataRowSource.Any())
            {
                return false;
            }
            var result = false;
            foreach (var loop in dataRowSource)
            {
                if (loop.Table.ChildRelations.Count > 0)
                {
                    result = HasDataRowAnyLeafs(loop);
                    if (!result)
                    {
                        continue;
                    }
                }
                return true;
            }
            return result;
        }

        /// <summary>
        /// Returns true if none of the sub workspaces of the supplied workspace id has descendent leafs;
        /// false if the workspace has no sub workspaces.
        /// </summary>
        /// <param name="workspaceId">The workspace id.</param>
        /// <param name="workspacesDataTable">The workspaces data table.</param>
        public static bool IsWorkspaceEmpty(string workspaceId, DataTable workspacesDataTable)
        {
            if (workspaceId == null || workspacesDataTable == null || workspacesDataTable.TableName != Table.Workspaces.ToString())
            {
                return false;
            }

            // The DataSet must contain a _SubWorkspace table; its rows are matched against
            // workspaceId through ColumnValueWorkspaceId by string equality.
            var subWorkspaces = workspacesDataTable.DataSet.Tables[Table._SubWorkspace.ToString()].Rows.OfType<DataRow>().Where(x => ColumnValueWorkspaceId(x) == workspaceId).ToList();

            if (!subWorkspaces.Any())
            {
                return false;
            }
            // The workspace is non-empty as soon as any row two levels below one of its sub
            // workspaces exists. For each child row of each sub workspace, only the first child
            // relation of that row's table is checked. If every check finds nothing, true is
            // returned.
            foreach (DataRow loop in subWorkspaces)
            {
                if (loop.Table.ChildRelations.Count > 0)
                {
                    foreach (System.Data.DataRelation secondLoop in loop.Table.ChildRelations)
                    {
                        foreach (DataRow thirdLoop in loop.GetChildRows(secondLoop))
                        {
                            if (thirdLoop.GetChildRows(thirdLoop.Table.ChildRelations[0]).Any())
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns _WorkspaceId from the supplied data row if not null. If supplied data row represents the
        /// Workspaces table, then _Id is returned instead.
        /// </summary>
        /// <param name="sourceDataRow">The workspace data row.</param>
        public static string GetWorkspaceId(DataRow sourceDataRow)
        {
            // A null input yields null and a Workspaces row yields its own primary key. A row from
            // a table without _WorkspaceId yields null, and any other row yields that column's
            // value.
            if (sourceDataRow == null)
            {
                return null;
            }
            if (IsAWorkspacesDataRow(sourceDataRow))
            {
                return ColumnValuePrimaryKey(sourceDataRow);
            }

            if (!HasTableWorkspaceIdColumn(sourceDataRow.Table))
            {
                return null;
            }

            return ColumnValueWorkspaceId(sourceDataRow);
        }

        /// <summary>
        /// Returns true if the supplied data table has the _WorkspaceId column.
        /// </summary>
        /// <param name="dataTable">The data table.</param>
        public static bool HasTableWorkspaceIdColumn(DataTable dataTable)
        {
            return dataTable.Columns.Contains(ColumnsCommonlyUsed._WorkspaceId.ToString());
        }

        /// <summary>
        /// Returns true if the function type of the Measurements table occurs at the specified data row.
        /// </summary>
        public static bool IsFunctionType(this DataRow aDataRow, int aFunctionType)
        {
            // Only Measurements rows can match; the _FunctionType cell is unboxed directly as int,
            // so it must hold a boxed Int32, and DBNull throws.
            if (aDataRow.Table.TableName == Table.Measurements.ToString())
            {
                return (int)aDataRow[MeasurementsColumns._FunctionType.ToString()] == aFunctionType;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true if the database visible _Averages column for the Measurements table is greater than the supplied integer.
        /// </summary>
        public static bool IsAveragesGreaterThan(this DataRow aDataRow, int anAverageCount)
        {
            if (aDataRow.Table.TableName == Table.Measurements.ToString())
            {
                // The comparison is strict: with _Averages 4, a limit of 4 gives false and 3 gives
                // true. Rows from other tables always give false.
                return (int)aDataRow[MeasurementsColumns._Averages.ToString()] > anAverageCount;
            }
            else
            {
                return false;
            }
        }
        #endregion Public Methods

        /// <summary>
        /// DataColumnCollection's string indexer returns null when no such column exists, so
        /// callers get null rather than an exception; the DataRow overload also returns null for a
        /// null row.
        /// </summary>
        private static DataColumn FlagsColumn(DataTable dataTable)
        {
            return dataTable.Columns[ColumnsCommonlyUsed._Flags.ToString()];
        }

        private static DataColumn FlagsColumn(DataRow dataRow)
        {
            if (dataRow != null)
            {
                return FlagsColumn(dataRow.Table);
            }
            return null;
        }

        public static long FlagsDefaultPatternAsLong(Table aTable, bool isMaster)
        {
            // Bit 0 carries the master state and is OR-ed with a fixed constant and the value of
            // GetTableVisibleInTabsPages cast to long. For a master row whose visibility value
            // adds no bits, the result is 0x40000000000001.
            return 0x40000000000000L | (isMaster ? 1L : 0L) | (long)GetTableVisibleInTabsPages(aTable);
        }

        public static Flags ColumnValueFlags(DataRow dataRow)
        {
            // The cell must hold a boxed long; it is reinterpreted as ulong before the enum cast,
            // so a stored -1 becomes all 64 bits set.
            return (Flags)(ulong)(long)dataRow[ColumnOrdinalFlags(dataRow)];
        }

        /// <summary>
        /// Adds bits with OR and never clears any: flags 0x4 on a stored 0x1 gives 0x5, while a
        /// stored 0x5 stays 0x5 and is not assigned again. Skipping the assignment when nothing
        /// changes avoids a write and the column change events it raises. A missing column returns
        /// early, and exceptions such as a cell that is not a long are logged and swallowed.
        /// </summary>
        public static void FlagsSet(this DataRow dataRow, ulong flags)
        {
            try
            {
                var ordinal = ColumnOrdinalFlags(dataRow);
                if (dataRow == null || ordinal == -1)
                {
                    return;
                }
                var currentFlags = (long)dataRow[ordinal];
                var newFlags = currentFlags | (long)flags;
                if (currentFlags != newFlags)
                {
                    dataRow[ordinal] = newFlags;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Reads columnName from the row of tableName whose _Id equals identifier, over the
        /// caller's already open connection, and returns it as a string. It returns empty when
        /// ColumnOrdinalId finds no id column in dataTable, when no row matches, or after a logged
        /// error. Only identifier is bound as a parameter; tableName and columnName go into the
        /// command text as they are, so they must be plain identifiers.
        /// </summary>
        private static string GetRelationParentColumnValue(SQLiteConnection session, string identifier, DataTable dataTable, string tableName, string columnName)
        {
            var value = string.Empty;
            try
            {
                if (ColumnOrdinalId(dataTable) == -1)
                {
                    return value;
                }
                using (var command = new SQLiteCommand("select " + columnName + " from " + tableName + " where " + ColumnsCommonlyUsed._Id.ToString() + " = @identifier", session))
                {
                    command.Parameters.AddWithValue("@identifier", identifier);
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows)
                        {
                            // If several rows match, the last one read wins; Convert.ToString
                            // turns a NULL cell into an empty string.
                            while (reader.Read())
                            {
                                value = Convert.ToString(reader[columnName]);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return value;
        }
    }
}
