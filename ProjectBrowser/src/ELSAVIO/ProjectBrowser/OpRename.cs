/*
 * Renames one project-browser row, a workspace or a recorder, in the project's SQLite database,
 * and for a recorder also moves its .sot file and .sov companion on disk.
 * OperationRenameToProjectDatabase stores the row and its keys in static properties and opens a
 * connection. OperationRenameInit then loads the matching database row into a fresh DataSet
 * through an adapter bound to that connection. OperationRename calls DoRename, which writes the
 * new name into both rows and, for recorders, moves files and notifies open chart components; only
 * then is the adapter's update committed. Because all working state is static, one rename must
 * finish before the next starts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser.Enums;
using lorbeVio;
using File = System.IO.File;

namespace ELSAVIO.ProjectBrowser
{
    public class OpRename
    {
        /// <summary>
        /// Column that DoRename sets to the new name on both rows before any per-table handling,
        /// whatever the table is.
        /// </summary>
        private static readonly string ColumnNameName = WorkspacesColumns._Name.ToString();
        private static DataSet DataSet { get; set; }
        private static DataTable DataTableAny { get; set; }
        private static DataTable DataTableAnyProjectBrowser { get; set; }
        private static DataRow DataRowAnyProjectBrowser { get; set; }
        private static string DataTableName { get; set; }
        private static string Id { get; set; }
        private static string ParentId { get; set; }
        private static SQLiteDataAdapter DataAdapterAny { get; set; }
        private static SQLiteConnection Session { get; set; }

        internal static Tuple<OperationState, DataRow> OperationRenameToProjectDatabase(ProjectBrowserForm pbf, string pathDatabase, DataRow aDataRow, string aNewName)
        {
            // These statics must be set before OperationRenameInit runs, since it reads this row's
            // table and Id to build its query.
            DataRowAnyProjectBrowser = aDataRow;
            Id = ELSAVIO.Common.PBCfg.ColumnValuePrimaryKey(aDataRow);
            ParentId = ELSAVIO.Common.PBCfg.ColumnValueForeignKey(aDataRow);
            var result = OperationState.Failure;
            // The connection is opened and closed only here; Init and OperationRename reach it
            // through the static Session, so they work only inside this using block.
            using (Session = new SQLiteConnection(DBH.CreateSqliteConnectionString(pathDatabase), true))
            {
                Session.Open();
                OperationRenameInit();
                // The name is wrapped with DialogResult.OK, so the Cancel branch in
                // OperationRename is not taken from this path; Cancel can still come back from
                // DoRename.
                result = OperationRename(new Tuple<DialogResult, string>(DialogResult.OK, aNewName), Id);
                Session.Close();
            }
            // The same row object the caller passed is returned, so the caller can refresh its
            // view from it.
            return new Tuple<OperationState, DataRow>(result, aDataRow);
        }

        private static OperationState OperationRename(Tuple<DialogResult, string> resultGetNewName, string id)
        {
            try
            {
                if (resultGetNewName.Item1 == DialogResult.Cancel)
                {
                    return OperationState.Cancel;
                }
                // A false result means the file name was taken or the file could not be moved; nothing has been written to the
                // database at that point, so returning Cancel leaves the project unchanged.
                bool result = DoRename(resultGetNewName.Item2, Id);
                if (result == false)
                {
                    return OperationState.Cancel;
                }
                // The adapter's update runs inside a transaction that is committed only after any
                // file moves have happened.
                using (SQLiteTransaction trans = Session.BeginTransaction())
                {
                    DataAdapterAny.Update(DataTableAny);
                    trans.Commit();
                }
            }
            finally
            {
                // The adapter is disposed on every exit, including Cancel and exceptions;
                // OperationRenameInit creates a new one for the next rename.
                if (!(DataAdapterAny is null)) { DataAdapterAny.Dispose(); }
            }
            return OperationState.Success;
        }

        private static bool DoRename(String aNewName, string id)
        {
            DataRowAnyProjectBrowser[ColumnNameName] = aNewName;
            // DataTableAny was filled with a WHERE on _Id = Id, so this finds that row; First
            // throws InvalidOperationException if no row matches.
            DataRow dataRowAnyTable = DataTableAny.Rows.OfType<DataRow>().Where(x => id == PBCfg.ColumnValuePrimaryKey(x)).First();
            dataRowAnyTable[ColumnNameName] = aNewName;
            switch (DataTableName)
            {
                case nameof(Table.Workspaces):
                    {
                        string columnName = WorkspacesColumns._Name.ToString();
                        DataRowAnyProjectBrowser[columnName] = aNewName;
                        dataRowAnyTable[columnName] = aNewName;
                        break;
                    }
                case nameof(Table.Recorders):
                    {
                        bool sotMoved = false;
                        try
                        {
                            string aSOTpath = dataRowAnyTable[RecordersColumns._Name.ToString()].ToString();
                            string aSOTDirectory = Path.GetDirectoryName(aSOTpath);
                            // The extension is appended when missing, and the stored name follows
                            // it. Example: with aSOTpath C:\data\Run1.sot and aNewName Run2, the
                            // name becomes Run2.sot, aSOTNew is C:\data\Run2.sot, and the
                            // companion moves from C:\data\Run1.sov to C:\data\Run2.sov.
                            if (!aNewName.EndsWith(".sot"))
                            {
                                aNewName += ".sot";
                                DataRowAnyProjectBrowser[RecordersColumns._Name.ToString()] = aNewName;
                                dataRowAnyTable[RecordersColumns._Name.ToString()] = aNewName;
                            }
                            string aSOTNew = Path.Combine(aSOTDirectory, aNewName);
                            // This check comes before any file is moved, so returning false here
                            // leaves both files where they were.
                            if (File.Exists(aSOTNew))
                            {
                                MessageBox.Show("File already exists, please use a different name!", "File exists", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return false;
                            }
                            string aSOVpath = Path.ChangeExtension(aSOTpath, ".sov");
                            string aSOVnew = Path.ChangeExtension(aSOTNew, ".sov");
                            // A missing .sov is allowed, and an existing file at the .sov target
                            // is deleted so the move does not fail on it. The .sov moves first, so
                            // if the .sot move then throws, the catch sees sotMoved still false.
                            if (File.Exists(aSOVpath))
                            {
                                if (File.Exists(aSOVnew))
                                {
                                    File.Delete(aSOVnew);
                                }
                                File.Move(aSOVpath, aSOVnew);
                            }
                            File.Move(aSOTpath, aSOTNew);
                            sotMoved = true;
                            // The stored value changes from the bare file name to the full new
                            // path, the same form as the old value, whose directory was taken from
                            // it.
                            DataRowAnyProjectBrowser[RecordersColumns._Name.ToString()] = aSOTNew;
                            dataRowAnyTable[RecordersColumns._Name.ToString()] = aSOTNew;
                            var progIds = new List<String>
                            {
                                "mp_soa_ui_chart.application",
                                "mp_soa_ui_multicharts.application"
                            };
                            // Open components are told about the new path only when the manager is
                            // an INetManager; otherwise the rename goes ahead without
                            // notification.
                            if (((zalteNia.IComponentInterface)ProjectBrowserForm.Component).Manager is zalteNia.INetManager iNetManager)
                            {
                                // Items are fetched by a 1-based index boxed into an object and
                                // passed by reference, so the loop runs from 1 to Count inclusive.
                                for (int ix = 1; ix <= iNetManager.Components.Count(); ix++)
                                {
                                    object aCollectionItem = ix;
                                    if (iNetManager.Components.Item(ref aCollectionItem) is zalteNia.IComponentInterface componentInterface)
                                    {
                                        string progId = componentInterface.ProgId;
                                        if (!String.IsNullOrWhiteSpace(progId))
                                        {
                                            switch (progId)
                                            {
                                                case "mp_soa_ui_multicharts.application":
                                                    if (!progIds.Contains(progId))
                                                    {
                                                        continue;
                                                    }

                                                    // Each object in the multi-chart collection is
                                                    // called late-bound with the old and new paths; both
                                                    // are passed by reference, so a callee could change
                                                    // them for the components after it.
                                                    foreach (dynamic theObject in componentInterface.Object as VB6Collection)
                                                        theObject.UpdateRecorderLinkFilename(ref aSOTpath, ref aSOTNew);
                                                    continue;
                                                case "mp_soa_ui_chart.application":
                                                case "mpascalar.application":
                                                    {
                                                        dynamic theObject = componentInterface.Object;
                                                        theObject.UpdateRecorderLinkFilename(ref aSOTpath, ref aSOTNew);
                                                    }
                                                    break;
                                                default: break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, 205, nameof(DoRename));
                            // Once the .sot file has moved, a failure while notifying components
                            // is only logged and true is returned, so the database still receives
                            // the new path that matches the disk.
                            if (!sotMoved)
                            {
                                return false;
                            }
                        }
                        break;
                    }
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the file cannot be opened for an exclusive read. Any IOException
        /// counts as locked, including a missing file, because FileNotFoundException derives from
        /// IOException. UnauthorizedAccessException is not caught.
        /// </summary>
        private static bool IsFileLocked(string filePath)
        {
            bool fileIsLocked = false;
            try
            {
                using (new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None)) { }
            }
            catch (IOException)
            {
                fileIsLocked = true;
            }
            return fileIsLocked;
        }

        /// <summary>
        /// Needs DataRowAnyProjectBrowser, Id and an open Session. The adapter targets the table
        /// named by the browser row's table and is restricted to the row with this _Id, so the
        /// filled table holds just that row.
        /// </summary>
        private static void OperationRenameInit()
        {
            DataTableAnyProjectBrowser = DataRowAnyProjectBrowser.Table;
            DataTableName = DataTableAnyProjectBrowser.TableName;
            DataSet = new DataSet();
            DataAdapterAny = DBH.CreateSqliteDataAdapterCompletely(VMPDB.Instance[DataTableAnyProjectBrowser.TableName], Session, DBH.WhereClause(ColumnsCommonlyUsed._Id.ToString(), Id));
            DataAdapterAny.Fill(DataSet, DataTableName);
            DataTableAny = DataSet.Tables[DataTableName];
        }
    }
}
