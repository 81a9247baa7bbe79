/*
 * Builds the SQL that creates the project browser's tables, views and triggers, and upgrades older
 * project files to it. The table texts come from TableCreate, which types each column from the
 * matching row-class property; ViewsAndTriggers pairs each view and trigger with the table it
 * needs, and Create runs only the pairs whose table exists. UpdateIfOldVersion chains the
 * upgrades: missing browser tables and the root row, then the newer setup tables, then the views
 * and triggers and the _SubWorkspace rows of existing workspaces. The remaining methods add
 * missing Measurements columns, check foreign keys, raise projects to version 7 and map setup
 * creator names to NameIds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using pelsaVio.Enums;

namespace pelsaVio
{
    /// <summary>
    /// Schema of the project browser's tables (RootOfProjects, _SubWorkspace, _Groups, Recorders,
    /// RecorderChannels), its views and triggers, and the upgrades of older project files.
    /// </summary>
    public static class ProjectBrowserHelper
    {
        public static long FlagsDefaultValue => DBH.FlagsDefaultValue;

        /// <summary>
        /// The default flags with the Invisible bit added; it is the _Flags default of _Groups, so
        /// a group row inserted without flags is invisible.
        /// </summary>
        public static long FlagsDefaultValueInvisible => DBH.FlagsDefaultValue | (long)PBCfg.Flags.Invisible;

        /// <summary>The workspace children that own a _SubWorkspace row per workspace.</summary>
        private static readonly Dictionary<NameIds, string> SubWorkspaceTables = new Dictionary<NameIds, string>
        {
            { NameIds.Measurements, Table.Measurements.ToString() },
            { NameIds.Modes, Table.Modes.ToString() },
            { NameIds.Recorders, Table.Recorders.ToString() },
            { NameIds.GPSTracks, Table.GPSTracks.ToString() },
        };

        #region Tables

        /// <summary>
        /// _Id is the primary key and _Flags defaults to FlagsDefaultValue; the empty table
        /// constraint adds nothing after the column list.
        /// </summary>
        public static string RootOfProjectsTableCreate => TableCreate(Table.RootOfProjects.ToString(), typeof(RootOfProjectsColumns), typeof(RootOfProjects.RootOfProject),
            new Dictionary<string, string> { { "_Id", "NOT NULL PRIMARY KEY" }, { "_Flags", $"NOT NULL DEFAULT {FlagsDefaultValue}" } },
            "");

        /// <summary>
        /// The single root row: its fixed id, the table name as its name and the current project
        /// version, all written as literals into the statement text.
        /// </summary>
        public static string RootOfProjectsInsert =>
            $"INSERT INTO {Table.RootOfProjects} (_Id, _Name, _VersionNumber, _Flags) VALUES ({RootOfProjects.RootOfProject.RootOfProjectsId}, '{Table.RootOfProjects}', {CNetSqLiteProjects.CManagedSqLiteProject.Version}, {FlagsDefaultValue})";

        /// <summary>
        /// The UNIQUE pair (_WorkspaceId, _NameId) allows one _SubWorkspace row per workspace and
        /// child kind, which is what lets the INSERT OR IGNORE statements of SubWorkspaceInsert be
        /// repeated without duplicates; the rows cascade with their workspace.
        /// </summary>
        public static string SubWorkspaceTableCreate => TableCreate(Table._SubWorkspace.ToString(), typeof(_SubWorkspaceColumns), typeof(SubWorkspaces.SubWorkspace),
            new Dictionary<string, string> { { "_Id", "NOT NULL PRIMARY KEY" }, { "_WorkspaceId", "NOT NULL" }, { "_NameId", "NOT NULL DEFAULT 1" }, { "_Flags", $"NOT NULL DEFAULT {FlagsDefaultValue}" } },
            ", UNIQUE (_WorkspaceId, _NameId), FOREIGN KEY (_WorkspaceId) REFERENCES Workspaces(_Id) on delete cascade on update cascade");

        /// <summary>
        /// A group name may repeat across workspaces or NameIds but not within the same pair.
        /// </summary>
        public static string GroupsTableCreate => TableCreate(Table._Groups.ToString(), typeof(_GroupsColumns), typeof(Groups.Group),
            new Dictionary<string, string> { { "_Id", "NOT NULL PRIMARY KEY" }, { "_WorkspaceId", "NOT NULL" }, { "_Name", "NOT NULL" }, { "_NameId", "NOT NULL DEFAULT 1" }, { "_Flags", $"NOT NULL DEFAULT {FlagsDefaultValueInvisible}" } },
            ", UNIQUE (_WorkspaceId, _Name, _NameId)");

        /// <summary>
        /// Recorders follow their workspace on delete and id change, where the connection enforces
        /// foreign keys.
        /// </summary>
        public static string RecordersTableCreate => TableCreate(Table.Recorders.ToString(), typeof(RecordersColumns), typeof(Recorders.Recorder),
            new Dictionary<string, string> { { "_Id", "NOT NULL PRIMARY KEY" }, { "_WorkspaceId", "NOT NULL" }, { "_NameId", $"NOT NULL DEFAULT {(int)NameIds.Recorders}" }, { "_Flags", $"NOT NULL DEFAULT {FlagsDefaultValue}" } },
            ", FOREIGN KEY (_WorkspaceId) REFERENCES Workspaces(_Id) on delete cascade on update cascade");

        /// <summary>
        /// Channels in turn follow their recorder, so deleting a workspace can reach its recorders'
        /// channels through the two cascades.
        /// </summary>
        public static string RecorderChannelsTableCreate => TableCreate(Table.RecorderChannels.ToString(), typeof(RecorderChannelsColumns), typeof(RecorderChannels.RecorderChannel),
            new Dictionary<string, string> { { "_Id", "NOT NULL PRIMARY KEY" }, { "_RecorderId", "NOT NULL" }, { "_NameId", $"NOT NULL DEFAULT {(int)NameIds.Recorders}" }, { "_Flags", $"NOT NULL DEFAULT {FlagsDefaultValue}" }, { "_GroupName", "DEFAULT NULL" } },
            ", FOREIGN KEY (_RecorderId) REFERENCES Recorders(_Id) on delete cascade on update cascade");

        /// <summary>
        /// "CREATE TABLE t (...)" with the columns of the column enum (dbid and rowid are not
        /// stored), each typed as the row class's property of the same name.
        /// </summary>
        private static string TableCreate(string table, Type columns, Type row, Dictionary<string, string> constraints, string tableConstraints)
        {
            var fields = new List<string>();
            // Only enum names starting with "_" become columns, so names without it, such as dbid
            // and rowid, are not stored.
            foreach (string column in Enum.GetNames(columns).Where(x => x.StartsWith("_")))
            {
                // The property name is the column name without its leading "_", e.g. "_Flags"
                // looks up Flags.
                var property = row.GetProperty(column.Substring(1));
                // A column without a property gets a fixed type: _NameId and _SortOrder INT64,
                // _VersionNumber INTEGER, any other TEXT.
                string type = property == null
                    ? (column == "_NameId" || column == "_SortOrder" ? "INT64" : column == "_VersionNumber" ? "INTEGER" : "TEXT")
                    : CNetSqLiteWrapper.ColumnType(property.PropertyType);
                if (constraints.TryGetValue(column, out string constraint))
                    type = type.Replace(" NOT NULL DEFAULT 0", "") + " " + constraint;
                fields.Add(column + " " + type);
            }
            // tableConstraints is appended right after the last column, which is why callers start
            // it with ", ".
            return $"CREATE TABLE {table} ({string.Join(", ", fields)}{tableConstraints})";
        }

        #endregion

        #region Views and triggers

        /// <summary>The column layout tables (ProjectBrowser Persistency), views and triggers, each with the
        /// table it reads.</summary>
        private static IEnumerable<(string Table, string Sql)> ViewsAndTriggers()
        {
            // Both column layout tables are tied to Projects, so a file without a Projects table
            // gets neither.
            yield return (Table.Projects.ToString(), $"CREATE TABLE IF NOT EXISTS {Table._PersistTables} (TableName TEXT)");
            yield return (Table.Projects.ToString(), $"CREATE TABLE IF NOT EXISTS {Table._PersistColumns} (ColumnName TEXT, TableName TEXT, Flags INT64, Position INT64, ColumnText TEXT, ColumnWidth INT)");

            // Each read of this view yields a new random id in the lowercase 8-4-4-4-12 hex layout
            // of a version 4 UUID: the third group starts with '4' followed by three random hex
            // digits, and the fourth starts with one of 8, 9, A or B; the insert statements take
            // their _Id from it.
            yield return (Table.Workspaces.ToString(), $"CREATE VIEW IF NOT EXISTS {Views.GUID} AS SELECT lower(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-4' || " +
                         "substr(hex(randomblob(2)), 2) || '-' || substr('89AB', 1 + (abs(random()) % 4), 1) || substr(hex(randomblob(2)), 2) || '-' || hex(randomblob(6))) AS _Id");

            var flagViews = new Dictionary<Views, string>
            {
                { Views.FlagsComponents, Table.Components.ToString() },
                { Views.FlagsGeometries, Table.Geometries.ToString() },
                { Views.FlagsMeasurements, Table.Measurements.ToString() },
                { Views.FlagsModes, Table.Modes.ToString() },
                { Views.FlagsProjects, Table.Projects.ToString() },
                { Views.FlagsRootOfProjects, Table.RootOfProjects.ToString() },
                { Views.FlagsRecorderChannels, Table.RecorderChannels.ToString() },
                { Views.FlagsRecorders, Table.Recorders.ToString() },
                { Views.FlagsSubWorkspace, Table._SubWorkspace.ToString() },
                { Views.FlagsWorkspaces, Table.Workspaces.ToString() },
            };
            // Each view exposes just _Id and _Flags of its table and is created only when that
            // table exists.
            foreach (var view in flagViews)
                yield return (view.Value, $"CREATE VIEW IF NOT EXISTS {view.Key} AS SELECT _Id, _Flags FROM {view.Value}");

            // A new workspace gets the _SubWorkspace rows its children's composite keys refer to.
            yield return (Table.Workspaces.ToString(), $"CREATE TRIGGER IF NOT EXISTS {Triggers.TriggerAfterInsertWorkspace} AFTER INSERT ON {Table.Workspaces} BEGIN " +
                         string.Concat(SubWorkspaceTables.Select(x => SubWorkspaceInsert("new._Id", ((int)x.Key).ToString(), x.Value))) + "END");

            // Rows of a workspace made before that trigger, or under another NameId, add theirs.
            var childTriggers = new[]
            {
                (Triggers.TriggerInsertMeasurements, Triggers.TriggerUpdateMeasurements, Table.Measurements.ToString()),
                (Triggers.TriggerInsertModes, Triggers.TriggerUpdateModes, Table.Modes.ToString()),
                (Triggers.TriggerInsertRecorders, Triggers.TriggerUpdateRecorders, Table.Recorders.ToString()),
                (Triggers.TriggerInsertGpsTracks, Triggers.TriggerUpdateGpsTracks, Table.GPSTracks.ToString()),
            };
            // Each child table gets a trigger before insert and one before a change of
            // _WorkspaceId or _NameId, so the _SubWorkspace row for the child's pair exists before
            // the child row carries it; INSERT OR IGNORE leaves a pair that is already there
            // untouched.
            foreach (var child in childTriggers)
            {
                string insert = SubWorkspaceInsert("new._WorkspaceId", "new._NameId", child.Item3);
                yield return (child.Item3, $"CREATE TRIGGER IF NOT EXISTS {child.Item1} BEFORE INSERT ON {child.Item3} BEGIN {insert}END");
                yield return (child.Item3, $"CREATE TRIGGER IF NOT EXISTS {child.Item2} BEFORE UPDATE OF _WorkspaceId, _NameId ON {child.Item3} BEGIN {insert}END");
            }

            // A project has one default setup and one creator default per creator: the first
            // Measure or Post Process setup becomes the default, a new creator default replaces
            // the old one, and a deleted one hands its mark on.
            string setups = Table.Setups.ToString();
            // Ignores the new row itself, so a setup inserted with _IsDefault already 1 does not
            // block its own check.
            string noDefault = $"NOT EXISTS (SELECT 1 FROM {setups} WHERE _IsDefault = 1 AND _Id <> new._Id)";
            // Clears the creator-default mark on every other setup of the same NameId, leaving
            // only the new or changed row marked.
            string oneCreatorDefault = $"UPDATE {setups} SET _IsCreatorDefault = 0 WHERE _NameId = new._NameId AND _Id <> new._Id; ";
            // Example: the first Measure setup in a project with no default becomes the default; a
            // later Measure or Post Process insert finds it and changes nothing.
            yield return (setups, $"CREATE TRIGGER IF NOT EXISTS {Triggers.TriggerSetupMeasure} AFTER INSERT ON {setups} WHEN new._NameId = {(int)NameIds.Measure} AND {noDefault} " +
                                  $"BEGIN UPDATE {setups} SET _IsDefault = 1 WHERE _Id = new._Id; END");
            yield return (setups, $"CREATE TRIGGER IF NOT EXISTS {Triggers.TriggerSetupPostProcess} AFTER INSERT ON {setups} WHEN new._NameId = {(int)NameIds.Post_Process} AND {noDefault} " +
                                  $"BEGIN UPDATE {setups} SET _IsDefault = 1 WHERE _Id = new._Id; END");
            yield return (setups, $"CREATE TRIGGER IF NOT EXISTS {Triggers.TriggerSetupCheckIsCreatorDefault} AFTER INSERT ON {setups} WHEN new._IsCreatorDefault = 1 BEGIN {oneCreatorDefault}END");
            yield return (setups, $"CREATE TRIGGER IF NOT EXISTS {Triggers.TriggerSetupSetCreatorDefaultAfterUpdate} AFTER UPDATE OF _IsCreatorDefault ON {setups} WHEN new._IsCreatorDefault = 1 BEGIN {oneCreatorDefault}END");
            // The replacement default is a creator default if one is left, otherwise the oldest
            // row by rowid; with no setup left the subquery is NULL and no row changes.
            yield return (setups, $"CREATE TRIGGER IF NOT EXISTS {Triggers.TriggerSetupSetIsDefaultAfterDelete} AFTER DELETE ON {setups} WHEN old._IsDefault = 1 " +
                                  $"BEGIN UPDATE {setups} SET _IsDefault = 1 WHERE _Id = (SELECT _Id FROM {setups} ORDER BY _IsCreatorDefault DESC, rowid LIMIT 1); END");
            // The oldest remaining setup of the deleted row's NameId takes over the
            // creator-default mark; none is set when that NameId has no rows left.
            yield return (setups, $"CREATE TRIGGER IF NOT EXISTS {Triggers.TriggerSetupSetIsCreatorDefaultAfterDelete} AFTER DELETE ON {setups} WHEN old._IsCreatorDefault = 1 " +
                                  $"BEGIN UPDATE {setups} SET _IsCreatorDefault = 1 WHERE _Id = (SELECT _Id FROM {setups} WHERE _NameId = old._NameId ORDER BY rowid LIMIT 1); END");
        }

        private static string SubWorkspaceInsert(string workspaceId, string nameId, string table)
        {
            // The _Id comes from the GUID view, so the view must exist before any trigger holding
            // this text runs; it is yielded ahead of them. The workspace and NameId arguments are
            // spliced in as SQL text, e.g. "new._Id" inside a trigger or "@workspace" as a
            // parameter.
            return $"INSERT OR IGNORE INTO {Table._SubWorkspace} (_Id, _WorkspaceId, _NameId, _Name, _NameOfBaseTable, _NameOfRelatedTable, _Flags) " +
                   $"SELECT _Id, {workspaceId}, {nameId}, '{table}', '{table}', '{Table.Workspaces}', {FlagsDefaultValue} FROM {Views.GUID}; ";
        }

        /// <summary>
        /// Creates the column layout tables, views and triggers of a project database; one whose
        /// table is missing (a setup file) is left out.
        /// </summary>
        public static bool Create(SQLiteConnection session)
        {
            if (session == null)
                return false;

            using (var transaction = session.BeginTransaction())
            {
                // The filter runs lazily inside the loop on the same connection, so each table
                // check happens just before its statement runs inside the transaction.
                foreach (var item in ViewsAndTriggers().Where(x => CNetSqLiteWrapper.IsTableExists(session, x.Table)))
                {
                    // An exception here leaves this method without Commit, and disposing the
                    // transaction then discards everything run so far.
                    using (var cmd = new SQLiteCommand(item.Sql, session, transaction))
                        cmd.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            // True whenever every statement ran; only a null session returns false.
            return true;
        }

        #endregion

        #region Upgrades of older files

        /// <summary>
        /// Adds what an older project file lacks: the browser tables with the root row, the newer
        /// setup tables, and the views and triggers.
        /// </summary>
        public static void UpdateIfOldVersion(string databasePath)
        {
            try
            {
                // The first connection adds the missing browser tables and the root row; it is
                // closed again before UpdateSetupTablesIfRequired opens its own.
                using (var session = new SQLiteConnection(DBH.CreateSqliteConnectionString(databasePath), true))
                {
                    session.Open();
                    var creates = new (string, string)[]
                    {
                        (Table.RootOfProjects.ToString(), RootOfProjectsTableCreate),
                        (Table._SubWorkspace.ToString(), SubWorkspaceTableCreate),
                        (Table._Groups.ToString(), GroupsTableCreate),
                        (Table.Recorders.ToString(), RecordersTableCreate),
                        (Table.RecorderChannels.ToString(), RecorderChannelsTableCreate),
                    };
                    // Tables that already exist are skipped, so running the upgrade on a current
                    // file creates nothing.
                    foreach (var create in creates.Where(x => !CNetSqLiteWrapper.IsTableExists(session, x.Item1)))
                    {
                        using (var cmd = new SQLiteCommand(create.Item2, session))
                            cmd.ExecuteNonQuery();
                    }
                    using (var cmd = new SQLiteCommand($"SELECT count(*) FROM {Table.RootOfProjects}", session))
                    {
                        // The root row is inserted only into an empty RootOfProjects, so a
                        // repeated upgrade does not add a second one.
                        if (Convert.ToInt64(cmd.ExecuteScalar()) == 0)
                        {
                            cmd.CommandText = RootOfProjectsInsert;
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                UpdateSetupTablesIfRequired(databasePath);
                // A fresh connection runs the views, triggers and workspace backfill after the
                // setup tables have been added.
                using (var session = new SQLiteConnection(DBH.CreateSqliteConnectionString(databasePath), true))
                {
                    session.Open();
                    Create(session);
                    // Workspaces made before the trigger get their _SubWorkspace rows here.
                    var workspaces = new List<string>();
                    // All workspace ids are read into a list first, so the reader is closed before
                    // the inserts run on the same connection.
                    using (var cmd = new SQLiteCommand($"SELECT _Id FROM {Table.Workspaces}", session))
                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                            workspaces.Add(reader.GetString(0));
                    foreach (string workspace in workspaces)
                    {
                        foreach (var child in SubWorkspaceTables)
                        {
                            // The same INSERT OR IGNORE text as the trigger, with @workspace
                            // standing for new._Id; each workspace gets the four child rows it
                            // lacks and keeps those it has.
                            using (var cmd = new SQLiteCommand(SubWorkspaceInsert("@workspace", ((int)child.Key).ToString(), child.Value), session))
                            {
                                cmd.Parameters.AddWithValue("@workspace", workspace);
                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed; steps that finished before it stay in the
                // file, as only Create runs inside a transaction.
                Logger.Error(ex);
            }
        }

        /// <summary>Adds the setup tables that came with later versions (TachoChannels, PostAutomations, Triggers, ...).</summary>
        public static void UpdateSetupTablesIfRequired(string databasePath)
        {
            using (var database = new CNetSqLiteDatabase())
            {
                // A file that cannot be connected is left as it is; the database object is
                // disposed either way.
                if (database.Connect(databasePath))
                    database.Setups.CreateMissingTables();
            }
        }

        /// <summary>Adds the Measurements columns of properties that an older file lacks.</summary>
        public static void UpdateMeasurementPropertiesIfRequired(string databasePath)
        {
            using (var database = new CNetSqLiteDatabase())
            {
                // A file without a Measurements table is left untouched.
                if (!database.Connect(databasePath) || !CNetSqLiteWrapper.IsTableExists(database.Session, Table.Measurements.ToString()))
                    return;

                CNetReflection<CNetSqLiteMeasurements.CManagedSqLiteMeasurement> reflection = database.GetObjectSetters(typeof(CNetSqLiteMeasurements.CManagedSqLiteMeasurement));
                List<string> columns = database.GetTableFieldNames(Table.Measurements.ToString());
                for (int i = 0; i < reflection.PropertyNames.Count; i++)
                {
                    // Columns are matched as "_" plus the property name, so only properties
                    // without a column are added.
                    if (columns.Contains("_" + reflection.PropertyNames[i]))
                        continue;

                    // GetFields types the new column like the table's own columns; e.g. a missing
                    // bool property P gives "ALTER TABLE Measurements ADD COLUMN _P BOOL(1,1) NOT
                    // NULL DEFAULT 0", which SQLite accepts because the default is non-null, and
                    // existing rows read 0.
                    string field = CNetSqLiteWrapper.GetFields(new List<string> { reflection.PropertyNames[i] }, new List<Type> { reflection.PropertyTypes[i] }, Table.Measurements.ToString());
                    using (var cmd = new SQLiteCommand($"ALTER TABLE {Table.Measurements} ADD COLUMN {field}", database.Session))
                        cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>Logs every row whose foreign key has no parent; true when there is none.</summary>
        public static bool ValidateTableForeignKeys(string databasePath)
        {
            try
            {
                using (var session = new SQLiteConnection(DBH.CreateSqliteConnectionString(databasePath), true))
                {
                    session.Open();
                    bool valid = true;
                    using (var cmd = new SQLiteCommand("PRAGMA foreign_key_check", session))
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The loop goes on after the first violation, so every offending row
                            // is logged.
                            valid = false;
                            Logger.Error($"{databasePath}: row {reader.GetValue(1)} of {reader.GetValue(0)} refers to a missing row of {reader.GetValue(2)}");
                        }
                    }
                    return valid;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // A failure to open or query also counts as invalid.
                return false;
            }
        }

        /// <summary>
        /// Projects older than version 7 did not store the DeletedChildren flag: it is set on the
        /// rows of the browser's data set that have deleted children, stored, and the projects
        /// are raised to version 7.
        /// </summary>
        public static void AddFlagDeletedChildrenAndUpdateToProjectsVersion7(DataSet viewModel, SQLiteConnection session)
        {
            int version7 = CNetSqLiteProjects.CManagedSqLiteProject.Version7;
            using (var cmd = new SQLiteCommand($"SELECT count(*) FROM {Table.Projects} WHERE _VersionNumber < @version", session))
            {
                cmd.Parameters.AddWithValue("@version", version7);
                // Nothing is done once every project is at version 7 or above.
                if (Convert.ToInt64(cmd.ExecuteScalar()) == 0)
                    return;
            }

            foreach (DataTable table in viewModel.Tables)
            {
                // Only data set tables that have _Id and _Flags columns and also exist in the
                // database are written back.
                if (!table.Columns.Contains("_Id") || !table.Columns.Contains("_Flags") || !CNetSqLiteWrapper.IsTableExists(session, table.TableName))
                    continue;

                foreach (DataRow row in table.Rows.OfType<DataRow>().Where(PBCfg.HasDeletedChildren).ToList())
                {
                    // The flag is set on the data set row first, and that row's new _Flags value
                    // is what the update stores.
                    PBCfg.DeletedChildrenSet(row);
                    using (var cmd = new SQLiteCommand($"UPDATE {table.TableName} SET _Flags = @flags WHERE _Id = @id", session))
                    {
                        cmd.Parameters.AddWithValue("@flags", row["_Flags"]);
                        cmd.Parameters.AddWithValue("@id", row["_Id"]);
                        cmd.ExecuteNonQuery();
                    }
                }
            }

            // Raised only after the flags are written, so the version check at the start stops the
            // work being repeated on a later call; the updates run one by one without a
            // transaction.
            using (var cmd = new SQLiteCommand($"UPDATE {Table.Projects} SET _VersionNumber = @version WHERE _VersionNumber < @version", session))
            {
                cmd.Parameters.AddWithValue("@version", version7);
                cmd.ExecuteNonQuery();
            }
        }

        #endregion

        #region Setup creators

        /// <summary>The creator names of older setup files spelled as the current ones ("PostProcess" is "Post Process").</summary>
        public static string GetSOS5Creator(string creator)
        {
            foreach (string current in new[] { velleNo.MLS.TT("Measure"), velleNo.MLS.TT("Post Process") })
            {
                // Spaces and case are ignored, so "PostProcess" or "post process" returns the
                // translated "Post Process"; a null creator is compared as an empty string.
                if (string.Equals((creator ?? string.Empty).Replace(" ", ""), current.Replace(" ", ""), StringComparison.OrdinalIgnoreCase))
                    return current;
            }
            // Creators that match neither name come back unchanged, null included.
            return creator;
        }

        /// <summary>The NameId of a setup made by the given creator.</summary>
        public static long GetNameIdFromCreator(string creator)
        {
            // An exact match against the translated names, so an older spelling such as
            // "PostProcess" must pass through GetSOS5Creator first to be recognised.
            if (creator == velleNo.MLS.TT("Measure"))
                return (long)NameIds.Measure;
            if (creator == velleNo.MLS.TT("Post Process"))
                return (long)NameIds.Post_Process;
            // Any other creator gives the general Setups NameId.
            return (long)NameIds.Setups;
        }

        #endregion
    }
}
