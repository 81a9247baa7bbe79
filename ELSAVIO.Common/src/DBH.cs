/*
 * Static helpers for SQLite project files and for a separate reference database whose path comes
 * from RegistryItem.ReferenceDatabaseFile. Most methods build a connection string with
 * CreateSqliteConnectionString, open their own connection, run one or a few statements, and
 * dispose everything before returning. ValidateProjectDatabase walks a parent-to-child table map
 * and gives rows new ids, rewriting the matching foreign-key columns in one transaction. The
 * adapter helpers rewrite a SELECT's text with regular expressions around its last 'from'.
 * AddNonSelectStmts must run before those rewrites, because the insert, update and delete commands
 * are generated from the unmodified SELECT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using ELSAVIO.Common.Logging;

namespace ELSAVIO.Common
{
    /// <summary>
    /// Every member is static and the class keeps no per-call state. The private string properties
    /// and fields near the end are fixed SQL fragments and regex patterns, composed once and reused
    /// by the adapter helpers; nothing in this class reassigns them.
    /// </summary>
    public static class DBH
    {
        /// <summary>
        /// Bit flags matched against the text in Setups._Creator. GetSetupInfos strips spaces
        /// before Enum.TryParse, so stored text 'Post Process' becomes PostProcess (2), and All is
        /// 3 as the OR of both bits. The SQL filters below compare _Creator with
        /// CreatorType.Measure.ToString(), which yields the text 'Measure'.
        /// </summary>
        [Flags]
        public enum CreatorType
        {
            None = 0,
            Measure = 0x01,
            PostProcess = 0x02,
            All = Measure | PostProcess,
        }

        /// <summary>
        /// ValidateProjectDatabase tests only for Setup. None and Project both take the project
        /// path, which reads and renames the Projects row and walks the whole table map.
        /// </summary>
        public enum DatabaseType
        {
            None = 0,
            Project = 1,
            Setup = 2,
        }

        #region Database Name Methods


        /// <summary>
        /// Get filename of reference database.
        /// </summary>
        /// <returns></returns>
        public static string GetReferenceDatabaseConnectionString()
        {
            // Composed by hand rather than with CreateSqliteConnectionString. It names the same
            // page size, cache size and foreign-key setting but does not set FailIfMissing.
            return $"Data Source={RegistryItem.ReferenceDatabaseFile};Version=3; Page Size=4096; Cache Size=10000; Foreign Keys=true;";
        }

        #endregion

        /// <summary>
        /// This method 'looks' into the 'Projects' table.
        /// If a name is found which already exists in another database, a new one gets generated and updated in 'Projects'.
        /// Afterwards it iterates thru the given DataBase.
        /// First over the 'Projects' table to get all existing Ids, which will be stored in a Dataset.
        /// Then it iterates over all other combinations given by 'tblidcheck'. If one of the Id is 
        /// in the Dataset, its Id will be updated to a newly generated one.
        /// </summary>
        /// <param name="databaseFullPathName">Filename</param>
        /// <param name="dbt">Type of database</param>
        /// <param name="databasesInUse"></param>
        /// <returns></returns>
        public static KeyValuePair<long, string> ValidateProjectDatabase(
            string databaseFullPathName,
            IDictionary<string, KeyValuePair<long, string>> databasesInUse = null,
            DatabaseType dbt = DatabaseType.Project)
        {
            // Holds the Projects row's _Id read in the first pass (selstmt selects the _Id
            // column), not a display name. After a rename, the finally block replaces it with the
            // new id.
            string pname = string.Empty;
            // Decides whether the rename pass runs. It ends true when no databasesInUse was
            // passed, or when the project id already appears among its values. For a setup
            // database it becomes true as soon as one mapped table has been read.
            bool pnamefounded = false;
            // Placeholders: {0} is the id column and {1} the table, so the Geometries entry yields
            // select _Id from 'Geometries'.
            string selstmt = @"select {0} from '{1}'";
            // Renames one value: {0} table, {1} column, {2} new value, {3} old value. Example:
            // update 'Lines' set _ComponentId = 'N' where _ComponentId = 'O'.
            string updstmt = @"update '{0}' set {1} = '{2}' where {1} = '{3}'";
            // Same without a where clause, so every row of the table receives the value. Used for
            // the children of Projects.
            string updstmt2 = @"update '{0}' set {1} = '{2}'";

            // Only DatabaseType.Setup counts as a setup database; None is handled as a project.
            bool isProject = dbt != DatabaseType.Setup;
            // Each entry maps (parent id column, foreign-key column in the children) to (parent
            // table, child tables). For the Geometries entry, the rename pass changes each
            // Geometries._Id and then rewrites _GeometryId in Components, Lines, Nodes and
            // Triangles from the old to the new value. Entries with an empty child list only give
            // their own rows new ids. The entry keyed with _SetupId marks where the setup-only
            // walk starts.
            Dictionary<KeyValuePair<string, string>, KeyValuePair<string, IList<string>>> tblid = new Dictionary<KeyValuePair<string, string>, KeyValuePair<string, IList<string>>>
            {
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_ProjectId"), new KeyValuePair<string, IList<string>>("Projects", new List<string>(){ "Geometries", "Setups", "Layouts", "Workspaces"})},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), Database.ColumnsCommonlyUsed._GeometryId.ToString()), new KeyValuePair<string, IList<string>>(Database.Table.Geometries.ToString(), new List<string>(){ Database.Table.Components.ToString(), Database.Table.Lines.ToString(), Database.Table.Nodes.ToString(), Database.Table.Triangles.ToString()})},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_ComponentId"), new KeyValuePair<string, IList<string>>("Components", new List<string>(){ "Lines", "Nodes", "Triangles"})},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_LineId"), new KeyValuePair<string, IList<string>>("Lines", new List<string>())},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_NodeId"), new KeyValuePair<string, IList<string>>("Nodes", new List<string>())},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_TriangleId"), new KeyValuePair<string, IList<string>>("Triangles", new List<string>())},

                {
                    new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_SetupId"), new KeyValuePair<string, IList<string>>("Setups",new List<string>
                    {
                        "Acquisitions", "Frontends", "Impacts", "InputChannels", "Octaves", "Points", "PostProcessings",
                        "Processings", "Resamplings", "Rpms", "Savings", "ShockCaptures", "SinReds", "Sounds",
                        "SourceChannels", "Srss", "SteppedSines", "StrainChannels", "TempChannels", "Throughputs",
                        "TimeFilters", "Transducers","TachoChannels","PostAutomations","Triggers", "GPSSettings", "CanDevices", "CanSignals"
                    })
                },

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_AcquisitionId"),    new KeyValuePair<string, IList<string>>("Acquisitions", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_FrontendId"),       new KeyValuePair<string, IList<string>>("Frontends", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_ImpactId"),         new KeyValuePair<string, IList<string>>("Impacts", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_InputChannelId"),   new KeyValuePair<string, IList<string>>("InputChannels", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_OctaveId"),         new KeyValuePair<string, IList<string>>("Octaves", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_PointId"),          new KeyValuePair<string, IList<string>>("Points", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_PostProcessingId"),new KeyValuePair<string, IList<string>>("PostProcessings", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_ProcessingId"),     new KeyValuePair<string, IList<string>>("Processings", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_ResamplingId"),     new KeyValuePair<string, IList<string>>("Resamplings", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_PostAutomationId"), new KeyValuePair<string, IList<string>>("PostAutomations", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_SavingId"),         new KeyValuePair<string, IList<string>>("Savings", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_ShockCaptureId"),   new KeyValuePair<string, IList<string>>("ShockCaptures", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_RpmId"),            new KeyValuePair<string, IList<string>>("Rpms", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_SinRedId"),         new KeyValuePair<string, IList<string>>("SinReds", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_SoundId"),          new KeyValuePair<string, IList<string>>("Sounds", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_SourceChannelId"),  new KeyValuePair<string, IList<string>>("SourceChannels", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_SrsId"),             new KeyValuePair<string, IList<string>>("Srss", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_SteppedSineId"),    new KeyValuePair<string, IList<string>>("SteppedSines", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_StrainChannelId"),  new KeyValuePair<string, IList<string>>("StrainChannels", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_TempChannelId"),    new KeyValuePair<string, IList<string>>("TempChannels", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_ThroughputId"),     new KeyValuePair<string, IList<string>>("Throughputs", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_TimeFilterId"),     new KeyValuePair<string, IList<string>>("TimeFilters", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_TransducerId"),     new KeyValuePair<string, IList<string>>("Transducers", new List<string>())},

                {
                    new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_WorkspaceId"), new KeyValuePair<string, IList<string>>("Workspaces",new List<string>
                    {
                        "_SubWorkspace", "_Groups", "Measurements", "Modes", "Recorders", "GPSTracks"
                    }
                )},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_MeasurementId"),   new KeyValuePair<string, IList<string>>("Measurements", new List<string>())},

                {
                    new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_ModeId"), new KeyValuePair<string, IList<string>>("Modes",new List<string>
                    {
                        "OriginParticipations", "OriginShapes" ,"Participations" ,"Shapes"
                    }
                )},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "OriginParticipations"),new KeyValuePair<string, IList<string>>("OriginParticipations", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "OriginShapes"),         new KeyValuePair<string, IList<string>>("OriginShapes", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "Participations"),       new KeyValuePair<string, IList<string>>("Participations", new List<string>())},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "Shapes"),               new KeyValuePair<string, IList<string>>("Shapes", new List<string>())},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_RecorderId"),       new KeyValuePair<string, IList<string>>("Recorders", new List<string>(){"RecorderChannels"})},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_RecorderChannelsId"),       new KeyValuePair<string, IList<string>>("RecorderChannels", new List<string>())},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_SubWorkspaceId"),   new KeyValuePair<string, IList<string>>("_SubWorkspace", new List<string>{"_Groups"})},
                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_GroupsId"),    new KeyValuePair<string, IList<string>>("_Groups", new List<string>())},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_TachoChannelId"),  new KeyValuePair<string, IList<string>>("TachoChannels", new List<string>())},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_TriggerId"), new KeyValuePair<string, IList<string>>("Triggers", new List<string>())},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_GPSSettingId"), new KeyValuePair<string, IList<string>>("GPSSettings", new List<string>())},

                { new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_GPSTrackId"), new KeyValuePair<string, IList<string>>("GPSTracks", new List<string>())},

                {new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_CanDeviceId"), new KeyValuePair<string, IList<string>>("CanDevices", new List<string>())},

                {new KeyValuePair<string, string>(Database.ColumnsCommonlyUsed._Id.ToString(), "_CanSignalId"), new KeyValuePair<string, IList<string>>("CanSignals", new List<string>())},
            };

            // A second reference to the same dictionary; both passes enumerate it.
            IDictionary<KeyValuePair<string, string>, KeyValuePair<string, IList<string>>> tblidcheck = tblid;

            // Maps table name to the ids read in the first pass. The rename pass overwrites each
            // list element with its new id, so after a successful rename dataSet["Projects"][0]
            // holds the project's new _Id.
            IDictionary<string, IList<string>> dataSet = new Dictionary<string, IList<string>>();
            try
            {
                // FailIfMissing=True makes Open throw for a non-existent file; the catch below
                // logs it, and the method still returns a pair with an empty string. Foreign Keys
                // is not named here, so the renames run with the provider's default enforcement.
                using (var session = new SQLiteConnection($@"Data Source={databaseFullPathName};Version=3; FailIfMissing=True; Page Size=4096; Cache Size=10000;", true))
                {
                    session.Open();


                    // UpdateProjectNameColumns runs and commits its own transaction on this
                    // connection. Its _Name and _FullPathName changes are therefore written before
                    // the id pass opens the rename transaction.
                    if (isProject == true)
                    {
                        // This function has to be called before everything else!!!
                        UpdateProjectNameColumns(databaseFullPathName, session);
                    }

                    // A setup database drops every entry before the _SetupId key, so Projects,
                    // Geometries and their children are neither read nor renamed. SkipWhile works
                    // on the dictionary's enumeration order, which the code takes to be the order
                    // of the initializer above.
                    IEnumerable<KeyValuePair<KeyValuePair<string, string>, KeyValuePair<string, IList<string>>>> qarr = isProject == false ? tblidcheck.SkipWhile(x => x.Key.Value != @"_SetupId") : tblidcheck;

                    // First pass, read-only: collects the ids of each mapped table that exists.
                    foreach (var item in qarr)
                    {
                        // we store the results directly ont the namelist-value
                        // and will later retrieve it from there
                        dataSet[item.Value.Key] = new List<string>();

                        // Prüfung eines Wertes aus den Werten
                        // (z.B "Projects" aus dem key "_Id")
                        using (var command =
                            new SQLiteCommand(
                                string.Format(@"select sql from sqlite_master where tbl_name = '{0}' and type = 'table'",
                                    item.Value.Key), session))
                        {
                            // A table missing from sqlite_master keeps an empty list in dataSet
                            // and is skipped. The second pass then finds zero ids for it and
                            // renames nothing there.
                            using (SQLiteDataReader reader = command.ExecuteReader())
                                if (reader.Read() == false)
                                    continue;
                        }

                        // Reads the parent id column of the whole table, e.g. select _Id from
                        // 'Setups'.
                        using (var command = new SQLiteCommand(string.Format(selstmt, item.Key.Key, item.Value.Key),
                            session))
                        {
                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                while (reader.Read())
                                {
                                    // Ids are read as text with GetString and kept in the order
                                    // SQLite returns them.
                                    dataSet[item.Value.Key].Add(reader.GetString(0));
                                }

                                // For setup databases the name check is skipped and pnamefounded
                                // is forced true, so a readable setup file is always re-keyed.
                                if (isProject)
                                {
                                    if (item.Value.Key == @"Projects")
                                    {
                                        // Only the first Projects row is compared. If the table is
                                        // empty, the index throws and the catch logs it; no
                                        // renaming happens, and the finally leaves pname empty.
                                        pname = dataSet[item.Value.Key][0];

                                        // Example: databasesInUse holds a.db → (1, "X") and b.db →
                                        // (2, "Y"). A project id "X" read from a third file
                                        // matches, so that file must be re-keyed; "Z" does not
                                        // match, and the first pass stops.
                                        pnamefounded = (databasesInUse == null) || (from x in databasesInUse.Values select x.Value).Contains(pname);
                                        if (pnamefounded == false)
                                        {
                                            // Breaking here leaves dataSet without entries for the
                                            // remaining tables and pnamefounded false, so the
                                            // rename transaction is never opened.
                                            break;
                                        }
                                    }
                                }
                                else
                                    pnamefounded = true;
                            }
                        }
                    }

                    // We only have to rename a database if we already used it
                    // To determine if we already used the database, we will check the Projects table
                    // if a default ID was already renamed to another ID
                    if (pnamefounded == true)
                    {
                        // All renames run in one transaction. An exception before Commit leaves it
                        // uncommitted, and disposing it rolls the file back to the state left by
                        // UpdateProjectNameColumns.
                        using (SQLiteTransaction SQLtransaction = session.BeginTransaction())
                        {
                            // Rebuilt with the same SkipWhile rule, so both passes cover the same
                            // tables.
                            IEnumerable<KeyValuePair<KeyValuePair<string, string>, KeyValuePair<string, IList<string>>>> qarr2 = isProject == false ? tblidcheck.SkipWhile(x => x.Key.Value != @"_SetupId") : tblidcheck;

                            // Second pass: uses the ids stored by the first pass instead of
                            // querying again.
                            foreach (var item in qarr2)
                            {

                                // Das Datenset mit den Daten Filtern aus dem ValueSet der "Prüfung"
                                // Prüfung eines Wertes aus den Werten
                                // (z.B "Projects" aus dem key "_Id")
                                // here we retrieve what we previously stored on the namelist-value
                                if (dataSet.ContainsKey(item.Value.Key))
                                {
                                    // Children of Projects are updated with updstmt2, so every row
                                    // in Geometries, Setups, Layouts and Workspaces gets the new
                                    // project id regardless of its old value.
                                    bool setupOrProjetkParent = object.Equals(item.Value.Key, "Projects");
                                    // Each stored id of this table is renamed in turn. The list
                                    // slot is rewritten as well, which later drives the value
                                    // returned for Projects.
                                    for (int i = 0; i < dataSet[item.Value.Key].Count; i++)
                                    {
                                        // The replacement id comes from DBHelper.CreateNewId and
                                        // is used both for the parent row and for every child
                                        // reference.
                                        string searchFilter = DBHelper.CreateNewId();
                                        // The old value is kept to find the parent row and the
                                        // child rows that still point at it.
                                        string temp = dataSet[item.Value.Key][i];

                                        // Overwritten before the SQL runs, so the finally block
                                        // reports the new id even if a later statement throws.
                                        dataSet[item.Value.Key][i] = searchFilter;

                                        // Example: old id O and new id N on the Components entry
                                        // run update 'Components' set _Id = 'N' where _Id = 'O'.
                                        // Lines, Nodes and Triangles then each get an update that
                                        // sets _ComponentId = 'N' where _ComponentId = 'O'.
                                        using (var updcmd =
                                            new SQLiteCommand(
                                                string.Format(updstmt, item.Value.Key, item.Key.Key, searchFilter, temp),
                                                session))
                                        {
                                            updcmd.ExecuteNonQuery();
                                        }

                                        // Child tables are visited in list order for each renamed
                                        // parent id.
                                        foreach (var valueFilter in item.Value.Value)
                                        {
                                            using (var command =
                                                new SQLiteCommand(
                                                    string.Format(
                                                        @"select sql from sqlite_master where tbl_name = '{0}' and type = 'table'",
                                                        valueFilter), session))
                                            {
                                                // A child table that does not exist is skipped; the
                                                // continue advances only this child loop.
                                                using (var reader = command.ExecuteReader())
                                                {
                                                    if (reader.Read() == false)
                                                        continue;
                                                }
                                            }

                                            string queryString;
                                            // Parents other than Projects rename only the child
                                            // rows that hold the old id, so children of sibling
                                            // rows keep their own references.
                                            if (setupOrProjetkParent)
                                                queryString = string.Format(updstmt2, valueFilter, item.Key.Value,
                                                    searchFilter);
                                            else
                                                queryString = string.Format(updstmt, valueFilter, item.Key.Value,
                                                    searchFilter, temp);

                                            // With update or ignore, rows whose new value would
                                            // break a uniqueness constraint are left unchanged
                                            // instead of aborting the statement. Replace rewrites
                                            // each 'update' in the text; here that is the leading
                                            // keyword.
                                            if (valueFilter == Database.Table._SubWorkspace.ToString())
                                            {
                                                queryString = queryString.Replace("update", "update or ignore");
                                            }

                                            using (var updCmd = new SQLiteCommand(queryString, session))
                                            {
                                                updCmd.ExecuteNonQuery();
                                            }
                                        }
                                    }
                                }
                            }

                            // Commits every parent and child rename at once.
                            SQLtransaction.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure inside the try, including a missing file, is logged and swallowed;
                // the caller only sees the returned pair.
                Logger.Error(string.Format("Database '{0}': Exception:.", databaseFullPathName), ex);
            }
            finally
            {
                // Runs after success and after failure alike. The returned string is therefore the
                // current first Projects id in dataSet: the new id after a rename, or the id that
                // was read when no rename ran.
                if (isProject && dataSet.ContainsKey(@"Projects") && dataSet[@"Projects"].Count > 0)
                    pname = dataSet[@"Projects"][0];
            }

            if (databasesInUse != null)
            {
                // The path must be a key of databasesInUse. This indexer is outside the try, so a
                // missing key throws to the caller. The key half of the stored pair is passed back
                // unchanged.
                var pair = databasesInUse[databaseFullPathName];
                return new KeyValuePair<long, string>(pair.Key, pname);
            }

            // Without databasesInUse the result is the default pair (0 and a null string),
            // whatever pname holds.
            return new KeyValuePair<long, string>();
        }

        /// <summary>
        /// Opens its own connection to an existing file and delegates to the private overload,
        /// which commits its change before this connection is disposed.
        /// </summary>
        public static void UpdateProjectNameColumns(string databaseFullPathName)
        {
            using (var session = new SQLiteConnection($@"Data Source={databaseFullPathName};Version=3; FailIfMissing=True; Page Size=4096; Cache Size=10000;", true))
            {
                session.Open();
                UpdateProjectNameColumns(databaseFullPathName, session);
            }
        }

        /// <summary>
        /// Rewrites _Name to the file's base name plus .sop5 and _FullPathName to the given path.
        /// Example: for /data/Demo.db, a row holding Old.sop5 and /old/Demo.db becomes Demo.sop5
        /// and /data/Demo.db. The update has no where clause, so every Projects row receives these
        /// values, while only the first row is compared.
        /// </summary>
        private static void UpdateProjectNameColumns(string databaseFullPathName, SQLiteConnection session)
        {
            using (SQLiteTransaction SQLtransaction = session.BeginTransaction())
            {
                using (var command = new SQLiteCommand(@"select _Name, _FullPathName from 'Projects'", session))
                {
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        // Retrieve information (_Name, _FullPathName) of projects table
                        // Overwrite with value from filename, otherwise database transfers
                        // are able to move the current database (_FullPathName) value to another location
                        if (reader.HasRows == true)
                        {
                            // HasRows was true, so this Read returns the first row; later rows are
                            // ignored.
                            reader.Read();
                            var projectName = reader.GetString(0);
                            var projectFullPathName = reader.GetString(1);

                            // Path.GetFileNameWithoutExtension drops only the last extension, so
                            // /data/a.b.db gives a.b.sop5.
                            var updatedProjectName = Path.GetFileNameWithoutExtension(databaseFullPathName) + ".sop5";

                            // Writing only when either value differs avoids an update when the row
                            // already matches. The string comparisons are ordinal and
                            // case-sensitive.
                            if ((projectFullPathName != databaseFullPathName) || (projectName != updatedProjectName))
                            {
                                // Single quotes are doubled so a path such as /data/it's.db stays
                                // inside its SQL string literal.
                                using (var cmd = new SQLiteCommand(string.Format(@"update 'Projects' set _Name = '{0}', _FullPathName = '{1}'", updatedProjectName.Replace("'", "''"), databaseFullPathName.Replace("'", "''")), session))
                                {
                                    cmd.ExecuteNonQuery();
                                }
                            }
                        }
                    }
                }

                // Committed even when nothing changed. An exception skips Commit, and disposal
                // rolls the transaction back.
                SQLtransaction.Commit();
            }
        }

        /// <summary>
        /// Runs strSQL through ExecuteNonQuery inside a transaction on a fresh connection. If it
        /// throws, Commit is skipped, the transaction is rolled back on disposal, and the exception
        /// reaches the caller.
        /// </summary>
        public static void ExecuteDatabaseWithTransaction(string database, string strSQL)
        {
            var connectionString = CreateSqliteConnectionString(database);
            using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
            {
                session.Open();
                using (SQLiteTransaction SQLtransaction = session.BeginTransaction())
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(strSQL, session))
                    {
                        cmd.ExecuteNonQuery();
                        SQLtransaction.Commit();
                    }
                }
            }
        }


        /// <summary>
        /// Rebuilds the file with VACUUM outside any transaction. The logged number is what
        /// ExecuteNonQuery reports. Any exception, including a missing file, is logged and
        /// swallowed.
        /// </summary>
        public static void VacuumDatabase(string database)
        {
            try
            {
                var connectionString = CreateSqliteConnectionString(database);
                using (var sqlConnection = new SQLiteConnection(connectionString, true))
                {
                    sqlConnection.Open();
                    // Guards against a connection that Open left closed; in that case nothing is
                    // vacuumed or logged.
                    if (sqlConnection.State != ConnectionState.Open)
                        return;

                    using (var sqlCommand = new SQLiteCommand("vacuum;", sqlConnection))
                    {
                        var num = sqlCommand.ExecuteNonQuery();
                        Logger.Info($@"Vacuum {database} : {num}");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 449, @"VacuumDatabase");
            }
        }


        /// <summary>
        /// Tables are emptied rather than dropped: each table listed in sqlite_master gets delete
        /// from, then VACUUM shrinks the file, so the schema stays in place. Returns false only
        /// when the connection is not open after Open; exceptions propagate to the caller.
        /// </summary>
        public static bool DropAllTables(string database)
        {
            bool result = false;
            string tableName = string.Empty;
            List<string> tablesvector = new List<string>();

            // Same connection settings as elsewhere except ForeignKeys, which is off for this
            // connection only.
            var connectionString = CreateSqliteConnectionString(database, foreignKeys: false);
            using (SQLiteConnection sqlConnection = new SQLiteConnection(connectionString, true))
            {
                sqlConnection.Open();
                if (sqlConnection.State != ConnectionState.Open)
                    return result;

                // All table names are gathered and the reader closed before any delete runs, so no
                // delete executes while the sqlite_master query is still open.
                using (SQLiteCommand sqlCommand = new SQLiteCommand(@"SELECT * FROM sqlite_master WHERE type=""table""", sqlConnection))
                {
                    using (SQLiteDataReader reader = sqlCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            tableName = Convert.ToString(reader[@"tbl_name"]);
                            tablesvector.Add(tableName);
                        }
                    }

                    for (int index = 0; index < tablesvector.Count; index++)
                    {
                        // Each table is emptied in turn. Foreign key enforcement is off on this
                        // connection, so parent tables can be emptied before their children.
                        using (var deleteCommand = new SQLiteCommand(string.Format(@"delete from {0}", tablesvector[index]), sqlConnection))
                        {
                            deleteCommand.ExecuteNonQuery();
                        }
                    }

                    // VACUUM runs after the deletes so the pages they freed are released from the
                    // file.
                    using (var vacuumCommand = new SQLiteCommand(@"VACUUM", sqlConnection))
                    {
                        vacuumCommand.ExecuteNonQuery();
                    }
                }
            }

            result = true;

            return result;
        }

        /// <summary>
        /// Returns wishName if no row of tableName has that _Name; otherwise it appends " (2)", "
        /// (3)" and so on until a free name appears. Example: with Run and Run (2) present, Run (3)
        /// is returned. tableName goes into the SQL text while wishName is bound as a parameter.
        /// Any exception is logged, and wishName is returned.
        /// </summary>
        public static string CreateUniqueName(string database, string tableName, string wishName)
        {
            List<string> lnames = new List<string>();
            try
            {
                var connectionString = CreateSqliteConnectionString(database);
                using (SQLiteConnection sqlConnection = new SQLiteConnection(connectionString, true))
                {
                    sqlConnection.Open();
                    if (sqlConnection.State != ConnectionState.Open)
                        return wishName;

                    using (SQLiteCommand cmd = new SQLiteCommand(string.Format(@"SELECT _Name FROM {0} Where _Name=@wishName", tableName), sqlConnection))
                    {
                        cmd.Parameters.AddWithValue("@wishName", wishName);

                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            // No exact match means the wished name is free and is returned without
                            // loading the other names.
                            if (reader.Read() == false)
                                return wishName;
                        }
                    }

                    // All names are loaded so candidates can be checked in memory instead of with
                    // one query each.
                    using (SQLiteCommand cmd = new SQLiteCommand(string.Format(@"SELECT _Name FROM {0}", tableName), sqlConnection))
                    {
                        using (SQLiteDataReader reader = cmd.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                lnames.Add(reader[0].ToString());
                            }
                        }
                    }
                }

                // The loop has no bound but still ends: at most lnames.Count names can block a
                // candidate, so no more than lnames.Count + 1 candidates are tried.
                for (int j = 2; ; j++)
                {
                    string name = string.Format(@"{0} ({1})", wishName, j);
                    // Find returns null when no element equals name, which IsNullOrEmpty treats as
                    // a free name.
                    if (string.IsNullOrEmpty(lnames.Find(delegate(string x) { return x == name; })))
                    {
                        return name;
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 546, @"CreateUniqueName");
            }

            return wishName;
        }

        /// <summary>
        /// Returns filename of recorder for the given id.
        /// </summary>
        /// <returns></returns>
        public static string GetRecorderFilename(string database, string Id)
        {
            // Reads Recorders._FullPathName for the id. If several rows match, the last one read
            // wins; no match gives an empty string. A missing file makes Open throw, since
            // CreateSqliteConnectionString defaults FailIfMissing to true.
            string filename = string.Empty;
            var connectionString = CreateSqliteConnectionString(database);
            using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
            {
                session.Open();

                if (session.State != ConnectionState.Open)
                    return filename;

                using (var command = new SQLiteCommand(@"SELECT _FullPathName FROM Recorders WHERE _Id=@id", session))
                {
                    command.Parameters.AddWithValue("@id", Id);

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            filename = Convert.ToString(reader[@"_FullPathName"]);
                        }
                    }
                }
            }

            return filename;
        }

        /// <summary>
        /// Returns filename of database with '_IsMaster = 1' from ReferenceDB.
        /// Keep in mind, there can be only one master project.
        /// </summary>
        /// <returns></returns>
        public static string GetDatabaseFilenameFromReferenceDB()
        {
            // Before reading the master row, callers coordinate through a named system event. Only
            // code that follows the same wait-and-set protocol is held off while this read runs.
            string filename = string.Empty;

            // If several rows have _IsMaster = '1', the read loop below keeps the last one.
            var strSQL = $@"SELECT _FullPathName FROM {Database.Table.Projects} WHERE {Database.ReferenceProjectsColumns._IsMaster} ='1'";

            // Without the reference file nothing is waited for, and an empty name is logged and
            // returned.
            if (File.Exists(RegistryItem.ReferenceDatabaseFile))
            {
                EventWaitHandle waitHandle = null;
                bool created = false;
                bool exist = false;
                // Name of the shared event. Every caller that opens the same name takes part in
                // the protocol.
                string refDbWaitHandle = @"2ccf1875-8ff2-4392-9b5f-bfaef1260135";

                // Polling loop: every 25 ms it tries to open the existing event. It leaves only
                // when the event exists and WaitOne(0) reports it unsignalled. While another
                // caller holds it set, or while no process has created the event, the loop keeps
                // polling.
                while (true)
                {
                    Thread.Sleep(25);
                    // Once opened, the handle is reused on later passes instead of being opened
                    // again.
                    if (waitHandle != null)
                        exist = true;

                    if (!exist && EventWaitHandle.TryOpenExisting(refDbWaitHandle, out waitHandle))
                        exist = true;


                    if (exist)
                    {
                        Thread.Sleep(25);
                        if (!waitHandle.WaitOne(0))
                            break;
                    }
                }

                // Signals the event for the duration of the read. Other callers in this loop keep
                // polling until the finally block resets it.
                waitHandle.Set();
                // created is set unconditionally, so the check below passes every time.
                created = true;

                try
                {
                if (created == true)
                {
                    var connectionString = CreateSqliteConnectionString(RegistryItem.ReferenceDatabaseFile);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        Logger.Debug("GetDatabaseFilenameFromReferenceDB - Start");

                        session.Open();
                        if (session.State != ConnectionState.Open)
                        {
                            Logger.Info($@"ReferenceDatabase: Failed to open: No project file name available.");
                            // Returning here still runs the outer finally, so the event is reset.
                            return filename;
                        }

                        using (var command = new SQLiteCommand(strSQL, session))
                        {
                            using (SQLiteDataReader reader = command.ExecuteReader())
                                while (reader.Read())
                                    filename = reader.GetString(0);
                        }
                    }


                }

                Logger.Debug("GetDatabaseFilenameFromReferenceDB - End");
                }
                finally
                {
                    // Reset comes before Dispose: it clears the signal for the other pollers,
                    // while Dispose only releases this process's handle.
                    waitHandle.Reset();
                    waitHandle?.Dispose();
                }
            }

            // Logged whether or not a name was found, so an empty name also appears in the log.
            Logger.Info($@"ReferenceDatabase: Project file name '{filename}'.");

            return filename;
        }


        /// <summary>
        /// Looks up one project's path by its reference-database _Id and does not take part in the
        /// event protocol. A missing reference file or no match yields an empty string; several
        /// matches leave the last one.
        /// </summary>
        public static string GetDatabaseFilenameFromReferenceDB(string projectId)
        {
            string filename = string.Empty;

            var strSQL = string.Format(@"SELECT _FullPathName FROM {0} WHERE {1} = @projectId", Database.Table.Projects, Database.ReferenceProjectsColumns._Id);

            if (File.Exists(RegistryItem.ReferenceDatabaseFile))
            {
                var connectionString = CreateSqliteConnectionString(RegistryItem.ReferenceDatabaseFile);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();
                    if (session.State != ConnectionState.Open)
                    {
                        Logger.Debug($@"-----------> ReferenceDatabase: Failed to open: No project file name available.");
                        return filename;
                    }

                    using (var command = new SQLiteCommand(strSQL, session))
                    {
                        command.Parameters.AddWithValue("@projectId", projectId);

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                filename = reader.GetString(0);
                            }
                        }
                    }
                }
            }

            Logger.Debug($@"-----------> ReferenceDatabase: Project file name '{filename}'.");

            return filename;
        }

        /// <summary>
        /// Directory part of the master project path. Any exception from the lookup or from
        /// Path.GetDirectoryName is logged and turned into an empty string.
        /// </summary>
        public static string GetDatabasePathFromReferenceDB()
        {
            try
            {
                return Path.GetDirectoryName(GetDatabaseFilenameFromReferenceDB());
            }
            catch (Exception e)
            {
                Logger.Error(e, 699, @"GetDatabasePathFromReferenceDB");
                return string.Empty;
            }
        }

        /// <summary>
        /// Return the file name without extension, where extesion is .sop4 or .sfd4
        /// Attention: this function still doesn't work with dots: book.test.sop4 (will return book.test)
        /// </summary>
        /// <returns></returns>
        public static string GetMasterProjectNameWithoutExtension()
        {
            // Whatever the last extension is, it is removed without checking it. Lookup errors are
            // logged and give an empty string.
            try
            {
                return Path.GetFileNameWithoutExtension(GetDatabaseFilenameFromReferenceDB());
            }
            catch (Exception e)
            {
                Logger.Error(e, 713, @"GetMasterProjectNameWithoutExtension");
                return string.Empty;
            }
        }

        public static string GetMasterProjectName()
        {
            // Example: /work/Demo_ActiveWorking.sop5 gives Demo.sop5. Replace runs on the whole
            // path, so the marker is also removed from directory names before Path.GetFileName
            // keeps the last segment.
            try
            {
                // Try to remove from the path any String "_ActiveWorking"
                return Path.GetFileName(GetDatabaseFilenameFromReferenceDB().Replace("_ActiveWorking", string.Empty));
            }
            catch (Exception e)
            {
                Logger.Error(e, 728, @"GetMasterProjectName");
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the _Id of the first project in project database.
        /// This ain't _Projects records_._Id.
        /// </summary>
        /// <param name="strDatabase"></param>
        /// <returns></returns>
        public static string GetDatabaseProjectId(string strDatabase)
        {
            // Every Projects row is read and the last one wins. A missing file or a closed
            // connection returns an empty string.
            string id = string.Empty;

            var strSQL = $@"SELECT _Id FROM {Database.Table.Projects}";

            if (File.Exists(strDatabase))
            {
                var connectionString = CreateSqliteConnectionString(strDatabase);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();
                    if (session.State != ConnectionState.Open)
                    {
                        Logger.Debug($@"-----------> Database {strDatabase}: Failed to open: No project file name available.");
                        return id;
                    }
                    using (var command = new SQLiteCommand(strSQL, session))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                            id = reader.GetString(0);
                    }
                }
            }

            Logger.Debug($@"-----------> Database {strDatabase}: Project ID {id} .");

            return id;
        }
        /// <summary>
        /// Master project's _Id from the reference database, read without the event protocol.
        /// Several master rows leave the last one; none leaves an empty string.
        /// </summary>
        public static string GetDatabaseProjectIdFromReferenceDB()
        {
            string id = string.Empty;

            var strSQL = $@"SELECT _Id FROM {Database.Table.Projects} WHERE {Database.ReferenceProjectsColumns._IsMaster} ='1'";

            if (File.Exists(RegistryItem.ReferenceDatabaseFile))
            {
                var connectionString = CreateSqliteConnectionString(RegistryItem.ReferenceDatabaseFile);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();
                    if (session.State != ConnectionState.Open)
                    {
                        Logger.Info($@"ReferenceDatabase: Failed to open: No project file name available.");
                        return id;
                    }
                    using (var command = new SQLiteCommand(strSQL, session))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            id = reader.GetString(0);
                        }
                    }
                }
            }

            Logger.Info($@"ReferenceDatabase: Database ID '{id}'.");

            return id;
        }

        /// <summary>
        /// Joins reference Projects with Workspaces on the project id, so one workspace id resolves
        /// to its project's _FullPathName. The workspace id is bound as a parameter; no match
        /// returns an empty string.
        /// </summary>
        public static string GetProjectPathForWorkspaceId(string workspaceId)
        {
            string path = string.Empty;

            string SQL =
                $@"SELECT {Database.Table.Projects}.{Database.ReferenceProjectsColumns._FullPathName} FROM {Database.Table.Projects}, {Database.Table.Workspaces} WHERE {Database.Table.Projects}.{Database.ReferenceProjectsColumns._Id} = {Database.Table.Workspaces}.{Database.ReferenceWorkspacesColumns._ProjectId} AND {Database.Table.Workspaces}.{Database.ReferenceWorkspacesColumns._Id} = @workspaceId";

            if (File.Exists(RegistryItem.ReferenceDatabaseFile))
            {
                var connectionString = CreateSqliteConnectionString(RegistryItem.ReferenceDatabaseFile);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();
                    if (session.State != ConnectionState.Open)
                    {
                        Logger.Debug("-----------> ReferenceDatabase: Failed to open: No project file name available.");
                        return path;
                    }
                    using (var command = new SQLiteCommand(SQL, session))
                    {
                        command.Parameters.AddWithValue("@workspaceId", workspaceId);

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                                path = reader.GetString(0);
                        }
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// Returns the reference _ProjectId of the given workspace, or an empty string when the
        /// file or the row is missing.
        /// </summary>
        public static string GetDatabaseProjectIdFromReferenceDB(string workspaceId)
        {
            string id = string.Empty;

            string SQL =
                $@"SELECT {Database.ReferenceWorkspacesColumns._ProjectId} FROM {Database.Table.Workspaces} WHERE {Database.ReferenceWorkspacesColumns._Id} = @workspaceId";

            if (File.Exists(RegistryItem.ReferenceDatabaseFile))
            {
                var connectionString = CreateSqliteConnectionString(RegistryItem.ReferenceDatabaseFile);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();
                    if (session.State != ConnectionState.Open)
                    {
                        Logger.Debug($@"-----------> ReferenceDatabase: Failed to open: No project file name available.");
                        return id;
                    }
                    using (var command = new SQLiteCommand(SQL, session))
                    {
                        command.Parameters.AddWithValue("@workspaceId", workspaceId);

                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                                id = reader.GetString(0);
                        }
                    }
                }
            }

            Logger.Debug($@"-----------> ReferenceDatabase: Project file name '{id}'.");

            return id;
        }

        /// <summary>
        /// This function looks for the default values within reference DB.
        /// </summary>
        /// <param name="ignoreWorkspace">Ignore workspace information</param>
        /// <returns></returns>
        public static bool GetReferenceInformation(out string defaultProjectFilename, out string defaultProjectId, out string defaultWorkspaceId, bool ignoreWorkspace = false)
        {
            // All three outputs start empty, so every exit, including the catch, leaves them
            // defined.
            defaultProjectFilename = string.Empty;
            defaultProjectId = string.Empty;
            defaultWorkspaceId = string.Empty;

            // Both reference tables are loaded whole into an in-memory DataSet and searched in C#
            // instead of with filtered SQL.
            DataSet dataset = new DataSet();
            DataTable tableProjects = dataset.Tables.Add(Database.Table.Projects.ToString());
            DataTable tableWorkspaces = dataset.Tables.Add(Database.Table.Workspaces.ToString());

            try
            {
                var connectionString = CreateSqliteConnectionString(RegistryItem.ReferenceDatabaseFile);
                using (var session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();

                    // Filling both tables with data
                    foreach (DataTable table in dataset.Tables)
                    {
                        // CreateSqliteDataAdapter also generates insert, update and delete
                        // commands, which Fill does not use. Fill loads into the pre-created table
                        // of the same name.
                        using (SQLiteDataAdapter adapter = CreateSqliteDataAdapter(@"select * from " + table.TableName, session))
                        {
                            adapter.Fill(dataset, table.TableName);
                        }
                    }

                    // This will take the first row where the predicate is true
                    // { IsMaster : true }
                    DataRow projects = tableProjects.Rows.OfType<DataRow>().FirstOrDefault(x => (bool)x[Database.ReferenceProjectsColumns._IsMaster.ToString()]);

                    // The (bool) cast in the search needs _IsMaster to load as a boolean. A NULL
                    // or differently typed value throws, and the catch turns that into a false
                    // result.
                    if (projects != null)
                    {
                        {
                            // Variable initialising
                            defaultProjectFilename = (string)projects[Database.ReferenceProjectsColumns._FullPathName.ToString()];
                            defaultProjectId = (string)projects[Database.ReferenceProjectsColumns._Id.ToString()];
                            // Workspaces are matched against the master project's id, so
                            // workspaces of other projects are ignored.
                            string masterProjectId = defaultProjectId;
                            string firstWorkspaceId = string.Empty;

                            // Iterate over all workspaces
                            foreach (DataRow workspace in tableWorkspaces.Rows)
                            {
                                // Values in one row
                                string id = Convert.ToString(workspace[Database.ReferenceWorkspacesColumns._Id.ToString()]);
                                string projectId = Convert.ToString(workspace[Database.ReferenceWorkspacesColumns._ProjectId.ToString()]);
                                // Convert.ToBoolean accepts booleans, numbers and the strings
                                // True/False; a NULL column (DBNull) makes it throw.
                                bool current = Convert.ToBoolean(workspace[Database.ReferenceWorkspacesColumns._IsCurrent.ToString()]);

                                // Determine (first) default workspaceId from first project in result list (should be only one)
                                if (projectId == masterProjectId)
                                {
                                    // Example: master P has workspaces W1 then W2, with W2
                                    // current. W1 is remembered, W2 is chosen, and the loop stops.
                                    // With no current workspace, W1 is used.
                                    if (string.IsNullOrEmpty(firstWorkspaceId))
                                    {
                                        firstWorkspaceId = id;
                                    }

                                    // Override retrieved workspaceId with current if found
                                    if (current)
                                    {
                                        defaultWorkspaceId = id;
                                        break;
                                    }
                                }
                            }

                            // If we didn't find a current workspaceId use the first one found
                            if (string.IsNullOrEmpty(defaultWorkspaceId))
                            {
                                defaultWorkspaceId = firstWorkspaceId;
                            }
                        }
                    }
                }

                // True only when a filename and a project id were found and, unless
                // ignoreWorkspace is set, a workspace as well. The outputs keep whatever was found
                // even when false is returned.
                if (string.IsNullOrWhiteSpace(defaultProjectFilename) ||
                    string.IsNullOrWhiteSpace(defaultProjectId) ||
                    (!ignoreWorkspace && string.IsNullOrWhiteSpace(defaultWorkspaceId)))
                {
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e, 943, @"GetReferenceInformation");

                return false;
            }
        }

        #region Sqlitehelper

        /// <summary>
        /// Used only by CreateSqliteCommands in this class. The command builder generates insert,
        /// update and delete from the select text as it is now, before _Flags is replaced, so those
        /// commands name the plain column. A null CommandText stops before any command is built;
        /// Table.None stops after building but before the flags rewrite.
        /// </summary>
        private static void AddNonSelectStatementsToDataAdapter(SQLiteDataAdapter dataAdapter, Database.Table aTable, bool isMaster)
        {
            if (dataAdapter.SelectCommand.CommandText == null)
                return;

            var commandBuilder = new SQLiteCommandBuilder(dataAdapter);
            commandBuilder.ConflictOption = ConflictOption.OverwriteChanges;

            dataAdapter.InsertCommand = commandBuilder.GetInsertCommand();
            dataAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
            dataAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();

            if (aTable == Database.Table.None)
                return;

            // Replace rewrites every occurrence of the text _Flags in the select with the computed
            // expression.
            dataAdapter.SelectCommand.CommandText = dataAdapter.SelectCommand.CommandText.Replace(Database.ColumnsCommonlyUsed._Flags.ToString(), FlagsColumnValueSettings(aTable, isMaster, true, true));
        }

        /// <summary>
        /// The properties 
        /// Visibile, 
        /// Hidden	
        /// and 
        /// Movable
        /// are located in the _Flags column.
        /// Since not all project tables have the _Flags column it is important to only call this function
        /// with a table which columns information were retrieved from reference database. So the column has to be created there from Configuration.xml.
        /// Similar for the backup function.
        /// </summary>
        /// <param name="aTable"></param>
        /// <param name="isMaster"></param>
        /// <param name="isForceChecked"></param>
        /// <param name="isSelect"></param>
        /// <returns></returns>
        public static string FlagsColumnValueSettings(Database.Table aTable, bool isMaster, bool isForceChecked, bool isSelect = true)
        {
            // Doubled braces survive interpolation as {0} and {1} for the Format call below. With
            // isSelect, the trailing _Flags aliases the expression back to the column name. If
            // _Flags is NULL, the whole bitwise expression is NULL and ifnull yields 0, not
            // settingsValue.
            string columnValue = $"ifnull(({Database.ProjectsColumns._Flags} & {{0}}) | {{1}}, 0) {(isSelect ? Database.ProjectsColumns._Flags.ToString() : string.Empty)}";

            // Bits kept from the stored flags; a master table also keeps 0x20. Format writes them
            // in decimal, so the non-master mask appears as 54043195528445952.
            long settingsFilter = isMaster ? 0x00C0000000000020L : 0x00C0000000000000L;
            long settingsValue = 0;
            
            // Bit 0 is set only for master tables other than RootOfProjects.
            settingsValue |= (isMaster && (aTable != Database.Table.RootOfProjects)) ? 1L : 0L;
            // Adds the per-table bits returned by PBCfg.GetTableVisibleInTabsPages.
            settingsValue |= (long)PBCfg.GetTableVisibleInTabsPages(aTable);
            // 0x100 is set on every result, whatever the stored flags were.
            settingsValue |= 0x100L;

            if (isForceChecked) settingsValue |= (long)PBCfg.Flags.CheckStateChecked;

            // Example for isMaster false without force check: the text becomes ifnull((_Flags &
            // 54043195528445952) | V, 0) _Flags, where V is 0x100 ORed with the table bits and
            // written in decimal.
            return string.Format(columnValue, settingsFilter, settingsValue);
        }

        /// <summary>
        /// Same function like <see cref="FlagsColumnValueSettings"/>, but for
        /// compare mechanism.
        /// </summary>
        /// <param name="aTable"></param>
        /// <param name="isMaster"></param>
        /// <param name="currentFlags"></param>
        /// <returns></returns>
        public static long FlagsColumnValueSettings(Database.Table aTable, bool isMaster, long currentFlags)
        {
            // Same mask and bits as the string overload, but applied in C# to a value already
            // read, and without the checked bit.
            long settingsFilter = isMaster ? 0x00C0000000000020L : 0x00C0000000000000L;
            long settingsValue = 0;

            settingsValue |= (isMaster && (aTable != Database.Table.RootOfProjects)) ? 1L : 0L;
            settingsValue |= (long)PBCfg.GetTableVisibleInTabsPages(aTable);
            settingsValue |= 0x100L;

            // & binds tighter than |, so this is (filter & current) | settings. Example: isMaster
            // true on a table other than RootOfProjects with currentFlags 0x21 keeps 0x20 and adds
            // 0x1 and 0x100, giving 0x121 plus the table bits.
            return settingsFilter & currentFlags | settingsValue;
        }

        /// <summary>
        /// Defaults: version 3, 4096-byte pages, cache size 10000, foreign keys on, and
        /// FailIfMissing on, so a wrong path fails at Open instead of creating a new empty file.
        /// </summary>
        public static string CreateSqliteConnectionString(string pathDatabase, bool failIfMissing = true, bool foreignKeys = true, int pageSize = 4096, int cacheSize = 10000, int version = 3)
        {
            return new SQLiteConnectionStringBuilder
            {
                DataSource = pathDatabase,
                FailIfMissing = failIfMissing,
                ForeignKeys = foreignKeys,
                PageSize = pageSize,
                CacheSize = cacheSize,
                Version = version
            }.ConnectionString;
        }

        /// <summary>
        /// Returns an adapter whose insert, update and delete commands are already generated from
        /// selectCmd; the caller owns and disposes it.
        /// </summary>
        public static SQLiteDataAdapter CreateSqliteDataAdapter(string selectCmd, SQLiteConnection session)
        {
            var dataAdapter = new SQLiteDataAdapter(selectCmd, session);
            AddNonSelectStmts(dataAdapter);
            return dataAdapter;
        }

        /// <summary>
        /// The where clause is added after the command builder has run, so it filters only the
        /// select; the generated update and delete keep their own key-based conditions.
        /// </summary>
        public static SQLiteDataAdapter CreateSqliteDataAdapterBase(string selectStmt, SQLiteConnection session, string aWhereClause = null)
        {
            var dataAdapter = new SQLiteDataAdapter(selectStmt, session);
            AddNonSelectStmts(dataAdapter);

            if (aWhereClause != null)
            {
                AddWhereClause(dataAdapter, aWhereClause);
            }

            return dataAdapter;
        }

        public static SQLiteDataAdapter CreateSqliteDataAdapterCompletely(
            string selectStmt,
            SQLiteConnection session,
            string aWhereClause = null,
            bool isForceChecked = false,
            bool isMaster = true,
            long aDbId = 0)
        {
            var dataAdapter = new SQLiteDataAdapter(selectStmt, session);

            // AddNonSelectStmts ( ) HAS TO BE CALLED BEFORE AddInternalColumnsAndOrderByClause ( ) , AddInternalColumnsAndWhereClauseAndOrderByClause ( ) , ...
            //    ... , RowidOrderByClause ( ) !!!!
            AddNonSelectStmts(dataAdapter);

            // The rewrites add computed columns (dbid, rowid) that have no table column behind
            // them. Generating the modifying commands first keeps those columns out of the
            // generated insert, update and delete.
            if (aWhereClause == null)
            {
                // Example with aDbId 2 on select * from Nodes: select * , 2 as dbid, rowid as
                // rowid from Nodes order by rowid asc.
                AddInternalColumnsAndOrderByClause(dataAdapter, aDbId);
            }
            else
            {
                AddInternalColumnsAndWhereClauseAndOrderByClause(dataAdapter, aDbId, aWhereClause);
            }

            // The table is taken from the caller's original selectStmt, not from the rewritten
            // text.
            AddRequiredFlagsValue(dataAdapter, GetTable(selectStmt), isMaster, isForceChecked);

            return dataAdapter;
        }

        /// <summary>
        /// Determines the name of the current table from selStmt.
        /// We assume that it is the table name following the last occurrence of the key word 'from'.
        /// </summary>
        /// <param name="aSelectStmt"></param>
        /// <returns></returns>
        private static Database.Table GetTable(string aSelectStmt)
        {
            // PatternTable skips lazily past 'from' to the next run of word characters, optionally
            // in brackets, and the last match is used. Example: select a from (select b from
            // [Nodes]) gives two matches, capturing select and Nodes, and Nodes is used. No match
            // gives Table.None.
            MatchCollection matchCol = Regex.Matches(aSelectStmt, PatternTable, RegexOptions.IgnoreCase);
            if (matchCol.Count <= 0)
                return Database.Table.None;

            return PBCfg.TableEnum(matchCol[matchCol.Count - 1].Groups[1].ToString());
        }

        /// <summary>
        /// The connection is returned unopened; the caller must open and dispose it.
        /// </summary>
        public static SQLiteConnection NewSqliteConnection(string pathDatabase)
        {
            return new SQLiteConnection(CreateSqliteConnectionString(pathDatabase), true);
        }

        /// <summary>
        /// Example: a list of a and b gives " ('a','b')", and an empty list gives " ('')". Values
        /// are placed between the quotes as given.
        /// </summary>
        public static string CreateParameterForWhereInOrNotInCondition(this IList<string> aList)
        {
            return string.Format(" ('{0}')", string.Join("','", aList));
        }

        /// <summary>
        /// Clones a DataRow, preferable from another table with the same schema.
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        public static DataRow CloneDataRow(DataRow dataRow)
        {
            // NewRow gives a detached row with the schema of dataRow's own table, so the clone is
            // not in any table until the caller adds it. The ItemArray copy is shallow: reference
            // values such as byte arrays are shared with the source row.
            DataRow newRow = dataRow.Table.NewRow();
            newRow.ItemArray = dataRow.ItemArray.Clone() as object[];
            return newRow;
        }

        /// <summary>
        /// strWhat is a column name inserted into the SQL. The value comes from the first row
        /// SQLite returns, since there is no order by. A missing file or an empty table gives an
        /// empty string.
        /// </summary>
        public static string GetFirstSetupId(string strWhat, string pathProjectDatabase)
        {
            string firstId = string.Empty;

            string selectCmd = string.Format(@"select {1} from {0}", Database.Table.Setups.ToString(), strWhat);

            if (File.Exists(pathProjectDatabase))
            {
                var connectionString = CreateSqliteConnectionString(pathProjectDatabase);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();

                    using (var command = new SQLiteCommand(selectCmd, session))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows == true)
                        {
                            if (reader.Read())
                                firstId = reader.GetString(0);
                        }
                    }
                }
            }

            return firstId;
        }

        /// <summary>
        /// Returns the _Id of the first setup whose _IsDefault is '1', or an empty string when
        /// there is none or the file is missing.
        /// </summary>
        public static string GetDefaultSetupId(string pathProjectDatabase)
        {
            string defaultId = string.Empty;

            string selectCmd = string.Format(@"select {2} from {0} where {1} = '1'", Database.Table.Setups, Database.SetupsColumns._IsDefault, Database.SetupsColumns._Id);

            if (File.Exists(pathProjectDatabase))
            {
                var connectionString = CreateSqliteConnectionString(pathProjectDatabase);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();

                    using (var command = new SQLiteCommand(selectCmd, session))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows == true)
                        {
                            if (reader.Read())
                                defaultId = reader.GetString(0);
                        }
                    }
                }
            }

            return defaultId;
        }

        public static string GetCreatorDefaultMeasureSetupId(string pathProjectDatabase)
        {
            string defaultId = string.Empty;

            // The enum value is formatted into the quoted literal, so the filter is _Creator =
            // 'Measure' together with _IsCreatorDefault = '1'.
            string selectCmd = string.Format(@"select {2} from {0} where {1} = '1' and {3} = '{4}'", Database.Table.Setups, Database.SetupsColumns._IsCreatorDefault, Database.SetupsColumns._Id, Database.SetupsColumns._Creator, CreatorType.Measure);

            if (File.Exists(pathProjectDatabase))
            {
                var connectionString = CreateSqliteConnectionString(pathProjectDatabase);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();

                    using (var command = new SQLiteCommand(selectCmd, session))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows == true)
                        {
                            if (reader.Read())
                                defaultId = reader.GetString(0);
                        }
                    }
                }
            }

            return defaultId;
        }

        /// <summary>
        /// Marks the Measure setup with the smallest _Id as default. Only when no row changed does
        /// it fall back to flagging the smallest 'Post Process' setup, and that fallback sets
        /// _IsCreatorDefault, not _IsDefault. Existing flags are not cleared, and the result
        /// reports only the first update.
        /// </summary>
        public static bool SetDefaultSetup(string pathProjectDatabase)
        {
            bool result = false;

            try
            {
                // Min(_Id) follows SQLite ordering for the stored type, so text ids are compared
                // character by character.
                string updateCmdDefault = string.Format(@"update {0} set {1} = '1' where {2} = '{3}' and _Id = (select Min(_Id) from Setups where {2} = '{3}');",
                    Database.Table.Setups.ToString(), Database.SetupsColumns._IsDefault.ToString(), Database.SetupsColumns._Creator.ToString(), CreatorType.Measure.ToString());

                string updateCmdCreatorDefault = string.Format(@"update {0} set {1} = '1' where {2} = 'Post Process' and _Id = (select Min(_Id) from Setups where {2} = 'Post Process');",
                                    Database.Table.Setups.ToString(), Database.SetupsColumns._IsCreatorDefault.ToString(), Database.SetupsColumns._Creator.ToString());

                if (File.Exists(pathProjectDatabase))
                {
                    var connectionString = CreateSqliteConnectionString(pathProjectDatabase);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (SQLiteTransaction SQLtransaction = session.BeginTransaction())
                        {
                            using (var command = new SQLiteCommand(updateCmdDefault, session))
                            {
                                // True when at least one Measure row was updated; this also
                                // decides whether the fallback runs.
                                result = command.ExecuteNonQuery() > 0;
                            }

                            // In some cases there is no setup with status Measure -> So at least at 'PostProcess' status.
                            // But this shouldn't happen and is more an exceptional case
                            if (!result)
                            {
                                using (var command = new SQLiteCommand(updateCmdCreatorDefault, session))
                                {
                                    command.ExecuteNonQuery();
                                }
                            }

                            // Both statements commit together. An exception before this line rolls
                            // them back, and the catch returns false.
                            SQLtransaction.Commit();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 1220, @"SetDefaultSetup");
            }

            return result;
        }

        /// <summary>
        /// Clears _IsDefault on every setup and then sets it on SetupId, in one transaction. The
        /// set runs only if the clear touched at least one row, and the result reflects the clear:
        /// an unknown SetupId still returns true, with no default left.
        /// </summary>
        public static bool SetDefaultSetup(string pathProjectDatabase, string SetupId)
        {
            bool result = false;
            try
            {
                string updateCmdDefaultRemove = string.Format(@"update {0} set {1} = '0';",
                    Database.Table.Setups.ToString(), Database.SetupsColumns._IsDefault.ToString());

                string updateCmdDefaultSet = string.Format(@"update {0} set {1} = '1' where _Id = @setupId;",
                    Database.Table.Setups.ToString(), Database.SetupsColumns._IsDefault.ToString());

                if (File.Exists(pathProjectDatabase))
                {
                    var connectionString = CreateSqliteConnectionString(pathProjectDatabase);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (SQLiteTransaction SQLtransaction = session.BeginTransaction())
                        {
                            using (var command = new SQLiteCommand(updateCmdDefaultRemove, session))
                            {
                                result = command.ExecuteNonQuery() > 0;
                            }

                            if (result)
                            {
                                using (var command = new SQLiteCommand(updateCmdDefaultSet, session))
                                {
                                    command.Parameters.AddWithValue("@setupId", SetupId);
                                    command.ExecuteNonQuery();
                                }
                            }

                            SQLtransaction.Commit();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 1270, @"SetDefaultSetup");
            }

            return result;
        }

        /// <summary>
        /// The smallest-_Id Measure setup gets both _IsDefault and _IsCreatorDefault.
        /// Independently, the smallest 'Post Process' setup gets _IsCreatorDefault. The result
        /// reports only the Measure update.
        /// </summary>
        public static bool SetCreatorDefaultSetup(string pathProjectDatabase)
        {
            bool result = false;
            try
            {
                string updateCmdMeasureSetup = string.Format(@"update {0} set {1} = '1', {4} = '1'  where {2} = '{3}' and _Id = (select Min(_Id) from Setups where {2} = '{3}');",
                    Database.Table.Setups.ToString(), Database.SetupsColumns._IsDefault.ToString(), Database.SetupsColumns._Creator.ToString(), CreatorType.Measure.ToString(), Database.SetupsColumns._IsCreatorDefault.ToString());

                string updateCmdProcessSetup = string.Format(@"update {0} set {1} = '1' where {2} = 'Post Process' and _Id = (select Min(_Id) from Setups where {2} = 'Post Process');",
                                    Database.Table.Setups.ToString(), Database.SetupsColumns._IsCreatorDefault.ToString(), Database.SetupsColumns._Creator.ToString());

                if (File.Exists(pathProjectDatabase))
                {
                    var connectionString = CreateSqliteConnectionString(pathProjectDatabase);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (SQLiteTransaction SQLtransaction = session.BeginTransaction())
                        {
                            using (var command = new SQLiteCommand(updateCmdMeasureSetup, session))
                            {
                                result = command.ExecuteNonQuery() > 0;
                            }

                            using (var command = new SQLiteCommand(updateCmdProcessSetup, session))
                            {
                                command.ExecuteNonQuery();
                            }

                            SQLtransaction.Commit();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 1318, @"SetCreatorDefaultSetup");
            }
         
            return result;
        }

        /// <summary>
        /// Ids of measurements with _IsChecked = '1' in the reference database, optionally limited
        /// to one workspace. A missing reference file gives an empty list and an exception gives
        /// null, so callers can tell the two apart.
        /// </summary>
        public static List<string> GetCheckedMeasurementIds(string aWorkspaceId = null)
        {
            try
            {
                string database = RegistryItem.ReferenceDatabaseFile;
                List<string> checkedMeasurements = new List<string>();

                string selectCmd = null;
                if (aWorkspaceId != null)
                {
                    // Column names come from enum ToString values; only aWorkspaceId is bound as a
                    // parameter.
                    selectCmd = string.Format(@"select {1} from {0} where {2} = @workspaceId AND {3} = '1'", Database.Table.Measurements.ToString(),
                        Database.ReferenceMeasurementsColumns._Id, Database.ReferenceMeasurementsColumns._WorkspaceId, Database.ReferenceWorkspacesColumns._IsChecked);
                }
                else
                {
                    selectCmd = string.Format(@"select {1} from {0} where {2} = '1'", Database.Table.Measurements.ToString(),
                        Database.ReferenceMeasurementsColumns._Id, Database.ReferenceWorkspacesColumns._IsChecked);
                }
                if (File.Exists(database))
                {
                    var connectionString = CreateSqliteConnectionString(database);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (var command = new SQLiteCommand(selectCmd, session))
                        {
                            if (aWorkspaceId != null)
                                command.Parameters.AddWithValue("@workspaceId", aWorkspaceId);

                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                // HasRows is false for an empty result, so the loop ends before
                                // Read is tried; otherwise Read alone ends it.
                                while ((reader.HasRows == true) && reader.Read())
                                {
                                    checkedMeasurements.Add(reader[0].ToString());
                                }
                            }
                        }
                    }
                }

                return checkedMeasurements;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 1361, @"GetCheckedMeasurementIds");
                return null;
            }
        }

        /// <summary>
        /// Works like GetCheckedMeasurementIds but on the Modes table; the list variable keeps the
        /// measurement name but holds mode ids.
        /// </summary>
        public static List<string> GetCheckedModeIds(string aWorkspaceId = null)
        {
            try
            {
                string database = RegistryItem.ReferenceDatabaseFile;
                List<string> checkedMeasurements = new List<string>();

                string selectCmd = null;
                if (aWorkspaceId != null)
                {
                    selectCmd = string.Format(@"select {1} from {0} where {2} = @workspaceId AND {3} = '1'", Database.Table.Modes.ToString(),
                        Database.ReferenceModesColumns._Id, Database.ReferenceModesColumns._WorkspaceId, Database.ReferenceWorkspacesColumns._IsChecked);
                }
                else
                {
                    selectCmd = string.Format(@"select {1} from {0} where {2} = '1'", Database.Table.Modes.ToString(),
                        Database.ReferenceModesColumns._Id, Database.ReferenceWorkspacesColumns._IsChecked);
                }
                if (File.Exists(database))
                {
                    var connectionString = CreateSqliteConnectionString(database);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (var command = new SQLiteCommand(selectCmd, session))
                        {
                            if (aWorkspaceId != null)
                                command.Parameters.AddWithValue("@workspaceId", aWorkspaceId);

                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                while ((reader.HasRows == true) && reader.Read())
                                {
                                    checkedMeasurements.Add(reader[0].ToString());
                                }
                            }
                        }
                    }
                }

                return checkedMeasurements;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 1401, @"GetCheckedModeIds");
                return null;
            }
        }

        /// <summary>
        /// Ids of checked workspaces across all projects in the reference database. An empty list
        /// means a missing file; null means an exception.
        /// </summary>
        public static List<string> GetCheckedWorkspaceIds()
        {
            try
            {
                string database = RegistryItem.ReferenceDatabaseFile;
                List<string> checkedWorkspaces = new List<string>();

                string selectCmd = string.Format(@"select {1} from {0} where {2} = '1'", Database.Table.Workspaces.ToString(),
                    Database.ReferenceWorkspacesColumns._Id, Database.ReferenceWorkspacesColumns._IsChecked);
                if (File.Exists(database))
                {
                    var connectionString = CreateSqliteConnectionString(database);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (var command = new SQLiteCommand(selectCmd, session))
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            while ((reader.HasRows == true) && reader.Read())
                            {
                                checkedWorkspaces.Add(reader[0].ToString());
                            }
                        }
                    }
                }

                return checkedWorkspaces;
            }
            catch (Exception e)
            {
                Logger.Error(e, 1438, @"GetCheckedWorkspaceIds");
                return null;
            }
        }

        /// <summary>
        /// Get Id and Creator from Setups
        /// </summary>
        /// <param name="database">database-path</param>
        /// <param name="projectId">projectId</param>
        /// <returns></returns>
        public static List<(string Id, CreatorType Creator)> GetSetupInfos(string database, string projectId)
        {
            try
            {
                // Returns an empty list when the file is missing and null after an exception.
                List<(string Id, DBH.CreatorType Creator)> setupInfos = new List<(string Id, DBH.CreatorType Creator)>();

                // The $ prefix and the Format call have no placeholders to fill; the text is built
                // by concatenation, and only projectId is a parameter.
                string selectCmd = string.Format($"select " + Database.SetupsColumns._Id
                                                        + ", " + Database.SetupsColumns._Creator
                                                        + "  from " + Database.Table.Setups
                                                        + " where " + Database.SetupsColumns._ProjectId + " = @projectId");

                if (File.Exists(database))
                {
                    var connectionString = CreateSqliteConnectionString(database);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (var command = new SQLiteCommand(selectCmd, session))
                        {
                            command.Parameters.AddWithValue("@projectId", projectId);

                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                while ((reader.HasRows == true) && reader.Read())
                                {
                                    string measureString = "";
                                    // reader[1] is DBNull for a NULL column, not null, so this
                                    // branch runs. ToString yields an empty string, which parses
                                    // to None below.
                                    if (reader[1] != null)
                                    {
                                        measureString = reader[1].ToString();
                                        // Spaces are removed so the stored text matches enum
                                        // names: 'Post Process' becomes PostProcess.
                                        measureString = Regex.Replace(measureString, " ", "");
                                    }
       
                                    DBH.CreatorType creator;
                                    // Enum.TryParse here is case-sensitive and also accepts
                                    // numbers and comma lists: '3' and 'Measure,PostProcess' both
                                    // give All, while 'measure' gives None.
                                    if (!Enum.TryParse(measureString, out creator))
                                    {
                                        creator = DBH.CreatorType.None;
                                    }

                                    setupInfos.Add((reader[0].ToString(), creator ));
                                }
                            }
                        }
                    }
                }

                return setupInfos;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 1483, @"GetSetupInfos");
                return null;
            }
        }

        /// <summary>
        /// Looks the name up in the master project database, whose path comes from
        /// GetDatabaseFilenameFromReferenceDB and so goes through the event protocol; the reference
        /// database itself is not queried for the name.
        /// </summary>
        public static string GetWorkspaceNameById(string aWorkspaceId)
        {
            try
            {
                string selectCmd = string.Format(@"select {1} from {0} where {2} = @workspaceId", Database.Table.Workspaces.ToString(),
                    Database.WorkspacesColumns._Name, Database.WorkspacesColumns._Id);
                string database = GetDatabaseFilenameFromReferenceDB();
                string workspaceName = string.Empty;

                if (File.Exists(database))
                {
                    var connectionString = CreateSqliteConnectionString(database);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (var command = new SQLiteCommand(selectCmd, session))
                        {
                            command.Parameters.AddWithValue("@workspaceId", aWorkspaceId);

                            using (SQLiteDataReader reader = command.ExecuteReader())
                            {
                                if (reader.HasRows == true)
                                {
                                    if (reader.Read())
                                        workspaceName = reader.GetString(0);
                                }
                            }
                        }
                    }
                }

                return workspaceName;
            }
            catch (Exception e)
            {
                Logger.Error(e, 1521, @"GetWorkspaceNameById");
                return string.Empty;
            }
        }

        /// <summary>
        /// Two steps: the reference database supplies the _Id of the first workspace with
        /// _IsCurrent = '1', then GetWorkspaceNameById reads its name from the master project file.
        /// If no current workspace exists, the empty id is still looked up.
        /// </summary>
        public static string GetCurrentWorkspaceName()
        {
            try
            {
                string database = RegistryItem.ReferenceDatabaseFile;
                string id = string.Empty;

                string selectCmd = string.Format(@"select {1} from {0} where {2} = '1'", Database.Table.Workspaces.ToString(),
                    Database.ReferenceWorkspacesColumns._Id, Database.ReferenceWorkspacesColumns._IsCurrent);
                if (File.Exists(database))
                {
                    var connectionString = CreateSqliteConnectionString(database);
                    using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                    {
                        session.Open();

                        using (var command = new SQLiteCommand(selectCmd, session))
                        using (SQLiteDataReader reader = command.ExecuteReader())
                        {
                            if (reader.HasRows == true)
                            {
                                if (reader.Read())
                                    id = reader.GetString(0);
                            }
                        }
                    }
                }

                return GetWorkspaceNameById(id);
            }
            catch (Exception e)
            {
                Logger.Error(e, 1559, @"GetCurrentWorkspaceName");
                return string.Empty;
            }
        }

        /// <summary>
        /// Selects the workspace with the largest _CreationTimeUtc, compared in SQLite's ordering
        /// for the stored type. If several share that value, the first row SQLite returns is used.
        /// </summary>
        public static string GetLatestWorkspaceId(string pathProjectDatabase)
        {
            string id = string.Empty;

            string selectCmd = string.Format(@"select {1} from {0} where {2} = (select max({2}) from {0})",
                Database.Table.Workspaces.ToString(), Database.WorkspacesColumns._Id, Database.WorkspacesColumns._CreationTimeUtc);

            if (File.Exists(pathProjectDatabase))
            {
                var connectionString = CreateSqliteConnectionString(pathProjectDatabase);
                using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
                {
                    session.Open();

                    using (var command = new SQLiteCommand(selectCmd, session))
                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        if (reader.HasRows == true)
                        {
                            if (reader.Read())
                                id = reader.GetString(0);
                        }
                    }
                }
            }

            return id;
        }

        #endregion

        #region Debug

        /// <summary>
        /// Walks child relations from the named table and builds an indented text tree in a
        /// StringBuilder. The table must exist in the DataSet; an unknown name gives null, and the
        /// walk throws.
        /// </summary>
        public static void ShowChildDataTableRelations(DataSet aDataSet, string theFirstDataTableName)
        {
            StringBuilder strBuilder = new StringBuilder(Environment.NewLine);

            DataTable dataTable = aDataSet.Tables[theFirstDataTableName];
            int currentIndentionLevel = 1;

            strBuilder.AppendFormat(@"ChildRelations of DataSet '{0}'{1}", aDataSet.DataSetName, Environment.NewLine);
            ShowChildRelation(dataTable, strBuilder, currentIndentionLevel);
        }

        /// <summary>
        /// Each table is written once at the current indentation of two spaces per level. A table
        /// with children also lists each relation's child and parent columns, then recurses one
        /// level deeper per child. Example: A → B → C writes A at level 1, B at 2 and C at 3.
        /// </summary>
        private static void ShowChildRelation(DataTable aDataTable, StringBuilder aStringBuilder, int theCurrIndentionLevel)
        {
            if (aDataTable.ChildRelations.Count > 0)
            {
                aStringBuilder.AppendFormat(@"{0}-> Table {1}{2}", string.Concat(Enumerable.Repeat("  ", theCurrIndentionLevel)), aDataTable.TableName, Environment.NewLine);

                foreach (DataRelation relation in aDataTable.ChildRelations)
                {
                    aStringBuilder.AppendFormat(@"{0}   - Relation '{1}: Child '{2} ({3})' Parent '{4} ({5})'{6}",
                        string.Concat(Enumerable.Repeat("  ", theCurrIndentionLevel)), relation.RelationName, relation.ChildTable.TableName,
                        string.Join(" & ", relation.ChildColumns.Select(x => x.ColumnName).ToList()), relation.ParentTable.TableName,
                        string.Join(" & ", relation.ParentColumns.Select(x => x.ColumnName).ToList()), Environment.NewLine);
                }

                foreach (DataRelation dataRelation in aDataTable.ChildRelations)
                {
                    // The level is raised only for the recursive call and restored afterwards, so
                    // sibling relations share the same indentation.
                    theCurrIndentionLevel++;
                    ShowChildRelation(dataRelation.ChildTable, aStringBuilder, theCurrIndentionLevel);
                    theCurrIndentionLevel--;
                }
            }
            else
            {
                aStringBuilder.AppendFormat(@"{0}-> Table {1}{2}", string.Concat(Enumerable.Repeat("  ", theCurrIndentionLevel)), aDataTable.TableName, Environment.NewLine);
                // Changes only this call's copy of the parameter, so the caller's level is
                // unaffected.
                theCurrIndentionLevel--;
            }
        }

        #endregion

        /// <summary>
        /// Example: WhereClause("_Id", a list of a and b, true) gives " where _Id not in ('a','b')
        /// ". With useForRowFilter, the leading where is left out so the text fits a DataView row
        /// filter.
        /// </summary>
        public static string WhereClause(string whereExprPart1, List<string> whereExprPart2, bool isWhereNotCondition = false, bool useForRowFilter = false)
        {
            return string.Format(" {3}{0}{2} in {1} ", whereExprPart1,
                DBH.CreateParameterForWhereInOrNotInCondition(whereExprPart2), (isWhereNotCondition ? " not" : string.Empty), (useForRowFilter ? string.Empty : "where "));
        }

        /// <summary>
        /// Example: WhereClause("_Name", "Run", true) gives " where _Name &lt;&gt; 'Run' ".
        /// </summary>
        public static string WhereClause(string whereExprPart1, string whereExprPart2, bool isNotCondition = false)
        {
            return string.Format(@" where {0} {2} '{1}' ", whereExprPart1, whereExprPart2, (isNotCondition ? "<>" : "="));
        }

        /// <summary>
        /// Largest rowid among rows that PBCfg.IsMaster accepts. Returns 0 when the table has no
        /// rowid column or no such row. The cast requires rowid values held as long.
        /// </summary>
        public static long MaxRowid(DataTable aDataTable)
        {
            int orowid = aDataTable.Columns.IndexOf(Database.ColumnsCommonlyUsed.rowid.ToString());
            if (orowid != -1)
            {
                return aDataTable.Rows.OfType<DataRow>().Where(x => PBCfg.IsMaster(x)).Select(x => (long)x[orowid]).DefaultIfEmpty(0).Max();
            }

            return 0;
        }

        /// <summary>
        /// Pattern's greedy first group runs to the last lower-case 'from', and the column is
        /// inserted just before it. Example: select a, b from T with c gives select a, b ,c from T.
        /// Text not starting with select is returned as is. StartsWith ignores case but the regex
        /// does not, so SELECT x FROM T is returned unchanged.
        /// </summary>
        public static string AddColumnToSelectStmt(string aSelectStmt, string aColumnName)
        {
            if (aSelectStmt.StartsWith(@"select", StringComparison.CurrentCultureIgnoreCase))
            {
                return Regex.Replace(aSelectStmt, Pattern, @"$1," + aColumnName + " $2$3");
            }

            return aSelectStmt;
        }

        #region Property / Values

        /// <summary>
        /// Evaluates to 20140114.
        /// </summary>
        public static int VersionWorkspace => (2014*10000) + (1*100) + 14;

        /// <summary>
        /// Only bit 0x0040000000000000 is set, one of the bits that the flags mask keeps for master
        /// and non-master tables alike.
        /// </summary>
        public static long FlagsDefaultValue => 0x0040000000000000L;

        /// <summary>
        /// Used by GetTable; its lazy match captures the first word after each 'from'.
        /// </summary>
        private static string PatternTable { get; } = @"from.*?\[{0,1}(\w+)\]{0,1}";

        /// <summary>
        /// Yields ' order by rowid asc', appended at the very end of the rewritten selects.
        /// </summary>
        private static string RowidOrderByClause { get; } = string.Format(@" order by {0} asc", Database.ColumnsCommonlyUsed.rowid);
        
        // select rowid as rowid

        private static string RowidSelect { get; } = string.Format("{0} as {1}", Database.ColumnsCommonlyUsed.rowid, Database.ColumnsCommonlyUsed.rowid);

        /// <summary>
        /// Doubled braces keep a literal {0}, which Dbid or string.Format later fills with the
        /// database number, e.g. 2 as dbid.
        /// </summary>
        private static string DbidSelect { get; } = string.Format("{{0}} as {0}", Database.ColumnsCommonlyUsed.dbid);

        /// <summary>
        /// Pattern is built from this word. Its groups are $1, everything before the last 'from'
        /// (greedy); $2, the word itself; and $3, the rest. Matching is case-sensitive, and . stops
        /// at line breaks, so a statement spread over several lines does not match and is left
        /// unchanged.
        /// </summary>
        private static string From { get; } = @"from";

        // like: "(^.*)(from)(.*$)" 
        private static string Pattern { get; } = @"(^.*)(" + From + @")(.*$)";

        /// <summary>
        /// Example: Dbid(this, 7) on select * from Nodes gives select * , 7 as dbid, rowid as rowid
        /// from Nodes.
        /// </summary>
        private static string ReplacementSelectDbIdRowid = @"$1, " + DbidSelect + @", " + RowidSelect + " $2$3";
        /// <summary>
        /// Same, with the order clause appended after $3, so it lands after any where clause
        /// already in the original text.
        /// </summary>
        private static string ReplacementSelectDbIdRowidOrderByClause = @"$1, " + DbidSelect + @", " + RowidSelect + " $2$3" + RowidOrderByClause;
        /// <summary>
        /// {0} is the dbid and {1} the where clause, both filled by one string.Format. The where
        /// text goes after the table part and before the order clause.
        /// </summary>
        private static string ReplacementSelectDbIdRowidWhereClauseOrderByClause = @"$1, " + DbidSelect + @", " + RowidSelect + " $2$3 {1}" + RowidOrderByClause;
        /// <summary>
        /// Example: with where _Id = 'a', select * from Nodes becomes select *  from Nodes where
        /// _Id = 'a' (with extra spaces).
        /// </summary>
        private static string ReplacementSelectWhereClause = @"$1 $2$3 {0}";

        /// <summary>
        /// Adds two computed columns: the _Name from Projects (the subquery has no filter) and the
        /// name of the workspace whose _Id equals the row's _WorkspaceId.
        /// </summary>
        private static string ReplacementSelectProjectAndWorkspace = string.Format(
            @"$1, (select {0} from {1}) as {2}, (select {3} from {4} where {5} = {6}) as {7} $2$3",
            Database.ProjectsColumns._Name, Database.Table.Projects,
            Database.MeasurementsColumns.Project,
            Database.WorkspacesColumns._Name, Database.Table.Workspaces,
            Database.WorkspacesColumns._Id, Database.MeasurementsColumns._WorkspaceId, Database.MeasurementsColumns.Workspace);

        #endregion

        /// <summary>
        /// Fills the {0} left in a replacement string; used where the replacement has no other
        /// placeholder.
        /// </summary>
        private static string Dbid(string aFmt, long aDbId) { return string.Format(aFmt, aDbId); }

        #region Completing

        /// <summary>
        /// Method that prepares a SQLiteDataAdapter.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        /// <param name="aTable"></param>
        /// <param name="isMaster"></param>
        /// <param name="aDbid"></param>
        public static void Completing(this SQLiteDataAdapter aDataAdapter, Database.Table aTable, bool isMaster = true, long aDbid = 0)
        {
            // Does not create insert, update or delete commands; callers that save through the
            // adapter must call AddNonSelectStmts before this.
            AddInternalColumnsAndOrderByClause(aDataAdapter, aDbid);
            // The flags rewrite only touches the _Flags text, so the dbid and rowid columns added
            // just before do not affect it.
            AddRequiredFlagsValue(aDataAdapter, aTable, isMaster);

            // For Measurements and Modes the project and workspace name columns are inserted last.
            // Pattern's greedy group still finds the final 'from', which the earlier rewrite left
            // just before the table name.
            if ((aTable == Database.Table.Measurements) || (aTable == Database.Table.Modes))
            {
                AddInternalColumnsProjectAndWorkspace(aDataAdapter);
            }
        }

        /// <summary>
        /// This method adds a non select cmd to a DataAdapter.
        /// It sets a parameter depending on a where condition and sets flags appropriately for a specific table.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        /// <param name="aTable"></param>
        /// <param name="aWhereClause">The where clause</param>
        /// <param name="isForceChecked"></param>
        /// <param name="isMaster"></param>
        /// <param name="aDbid"></param>
        public static void Completing(this SQLiteDataAdapter aDataAdapter, Database.Table aTable, string aWhereClause, bool isForceChecked = false, bool isMaster = true, long aDbid = 0)
        {
            // Unlike the overload without a where clause, this one never adds project and
            // workspace columns, even for Measurements or Modes.
            AddInternalColumnsAndWhereClauseAndOrderByClause(aDataAdapter, aDbid, aWhereClause);
            AddRequiredFlagsValue(aDataAdapter, aTable, isMaster, isForceChecked);
        }

        /// <summary>
        /// Create names for select commands.
        /// We use that methods afterwards to alter other select commands.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        public static void AddNonSelectStmts(this SQLiteDataAdapter aDataAdapter)
        {
            // OverwriteChanges makes the generated update and delete match rows by key columns
            // only, so values changed in the database since the read are overwritten. The builder
            // needs key information from the select; without a key column, generating the update
            // and delete commands throws.
            var commandBuilder = new SQLiteCommandBuilder(aDataAdapter);
            commandBuilder.ConflictOption = ConflictOption.OverwriteChanges;

            // The generated commands are assigned to the adapter now, from the select text as it
            // stands at this call.
            aDataAdapter.InsertCommand = commandBuilder.GetInsertCommand();
            aDataAdapter.UpdateCommand = commandBuilder.GetUpdateCommand();
            aDataAdapter.DeleteCommand = commandBuilder.GetDeleteCommand();
        }

        /// <summary>
        /// The properties 
        /// Visibile, 
        /// Hidden	
        /// and 
        /// Movable
        /// are located in the _Flags column.
        /// Since not all project tables have the _Flags column it is important to only call this function
        /// with a table which columns information were retrieved from reference database. So the column has to be created there from Configuration.xml.
        /// Similar for the backup function.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        /// <param name="aTable"></param>
        /// <param name="isMaster"></param>
        /// <param name="isForceChecked"></param>
        /// <param name="isSelect"></param>
        public static void AddRequiredFlagsValue(this SQLiteDataAdapter aDataAdapter, Database.Table aTable, bool isMaster, bool isForceChecked = false, bool isSelect = true)
        {
            // Table.None leaves the adapter untouched.
            if (aTable != Database.Table.None)
            {
                if (isSelect)
                {
                    // Replace covers every _Flags text in the select, so a select that lists
                    // _Flags returns the normalised value under the same column name.
                    aDataAdapter.SelectCommand.CommandText = aDataAdapter.SelectCommand.CommandText.Replace(Database.ColumnsCommonlyUsed._Flags.ToString(), FlagsColumnValueSettings(aTable, isMaster, isForceChecked));
                }
                else
                {
                    // Finds the update parameter bound to the _Flags column; if the update command
                    // does not set _Flags, nothing changes.
                    SQLiteParameter sqlPara = aDataAdapter.UpdateCommand.Parameters.OfType<SQLiteParameter>().Where(x => x.SourceColumn == Database.ColumnsCommonlyUsed._Flags.ToString()).FirstOrDefault();
                    if (sqlPara != null)
                    {
                        // isSelect false gives the expression without the trailing alias, because
                        // it must stand as a SET value.
                        var row = FlagsColumnValueSettings(aTable, isMaster, isForceChecked, false);

                        // The column reference inside the expression becomes the parameter, so
                        // SQLite normalises the row's new flags value while saving, e.g.
                        // ifnull((@param5 & mask) | bits, 0).
                        row = row.Replace(Database.ColumnsCommonlyUsed._Flags.ToString(),
                            sqlPara.ParameterName);

                        // (?!\w) stops a match inside a longer name, so @param1 does not hit
                        // @param10. The lambda supplies the text literally, so $ signs in it are
                        // not read as group references.
                        aDataAdapter.UpdateCommand.CommandText = Regex.Replace(aDataAdapter.UpdateCommand.CommandText, Regex.Escape(sqlPara.ParameterName) + @"(?!\w)", m => row);
                    }
                }
            }
        }

        /// <summary>
        /// Add internal columns.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        /// <param name="aDbid"></param>
        public static void AddInternalColumns(this SQLiteDataAdapter aDataAdapter, long aDbid)
        {
            // Inserts dbid and rowid columns before the last 'from', without ordering;
            // ReplacementSelectDbIdRowid shows an example.
            aDataAdapter.SelectCommand.CommandText = Regex.Replace(aDataAdapter.SelectCommand.CommandText, Pattern, Dbid(ReplacementSelectDbIdRowid, aDbid));
        }

        /// <summary>
        /// Add internal columns and order clause.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        /// <param name="aDbid"></param>
        public static void AddInternalColumnsAndOrderByClause(this SQLiteDataAdapter aDataAdapter, long aDbid)
        {
            // Like AddInternalColumns, plus ' order by rowid asc' at the end, so rows come back in
            // rowid order.
            aDataAdapter.SelectCommand.CommandText = Regex.Replace(aDataAdapter.SelectCommand.CommandText, Pattern, Dbid(ReplacementSelectDbIdRowidOrderByClause, aDbid));
        }

        /// <summary>
        /// Add internal columns, WhereClause and order clause.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        /// <param name="aDbid"></param>
        /// <param name="aWhereClause"></param>
        public static void AddInternalColumnsAndWhereClauseAndOrderByClause(this SQLiteDataAdapter aDataAdapter, long aDbid, string aWhereClause)
        {
            // Example: aDbid 1 and where _Id = 'a' on select * from Nodes give select * , 1 as
            // dbid, rowid as rowid from Nodes where _Id = 'a' order by rowid asc (with extra
            // spaces).
            aDataAdapter.SelectCommand.CommandText = Regex.Replace(aDataAdapter.SelectCommand.CommandText, Pattern, string.Format(ReplacementSelectDbIdRowidWhereClauseOrderByClause, aDbid, aWhereClause));
        }

        /// <summary>
        /// Add columns _ProjectId and _WorkspaceId.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        public static void AddInternalColumnsProjectAndWorkspace(this SQLiteDataAdapter aDataAdapter)
        {
            // On a select that already has dbid and rowid columns, the two name columns are
            // inserted after them, since $1 ends just before the last 'from'.
            aDataAdapter.SelectCommand.CommandText = Regex.Replace(aDataAdapter.SelectCommand.CommandText, Pattern, ReplacementSelectProjectAndWorkspace);
        }

        /// <summary>
        /// Add where condition.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        /// <param name="aWhereClause"></param>
        public static void AddWhereClause(this SQLiteDataAdapter aDataAdapter, string aWhereClause)
        {
            // The clause is placed after everything that follows the last 'from', so it must be
            // added before any order by.
            aDataAdapter.SelectCommand.CommandText = Regex.Replace(aDataAdapter.SelectCommand.CommandText, Pattern, string.Format(ReplacementSelectWhereClause, aWhereClause));
        }

        /// <summary>
        /// Add order by clause.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        public static void AddOrderByClause(this SQLiteDataAdapter aDataAdapter)
        {
            // Plain concatenation, so it must be the last change to the select text.
            aDataAdapter.SelectCommand.CommandText += RowidOrderByClause;
        }

        /// <summary>
        /// Create non select commands for the current select command.
        /// </summary>
        /// <param name="aDataAdapter"></param>
        /// <param name="aSelectStmt">Select command</param>
        /// <param name="aTable">The name of the table for which we want to create non select commands</param>
        /// <param name="isMaster"></param>
        /// <param name="session">Connection</param>
        [Obsolete]
        public static void CreateSqliteCommands(SQLiteDataAdapter aDataAdapter, string aSelectStmt, Database.Table aTable, bool isMaster, SQLiteConnection session)
        {
            // A null adapter is ignored. The adapter's select command is replaced by a new one on
            // the given session before the modifying commands are generated from it.
            if (aDataAdapter == null)
                return;

            aDataAdapter.SelectCommand = new SQLiteCommand(aSelectStmt, session);
            AddNonSelectStatementsToDataAdapter(aDataAdapter, aTable, isMaster);
        }

        #endregion

        /// <summary>
        /// Runs sql on a fresh connection and copies the whole result into a new DataTable that the
        /// caller owns.
        /// </summary>
        public static DataTable GetDataTable(string sql, string dbConnection = "")
        {
            // An empty or whitespace connection string falls back to the master project database
            // from the reference file, which goes through the event protocol in
            // GetDatabaseFilenameFromReferenceDB.
            if (string.IsNullOrWhiteSpace(dbConnection))
            {
                dbConnection = CreateSqliteConnectionString(GetDatabaseFilenameFromReferenceDB());
            }

            DataTable dt = new DataTable();
            try
            {
                using (SQLiteConnection cnn = new SQLiteConnection(dbConnection, true))
                {
                    cnn.Open();
                    using (SQLiteCommand mycommand = new SQLiteCommand(cnn))
                    {
                        mycommand.CommandText = sql;
                        SQLiteDataReader reader = mycommand.ExecuteReader();
                        // DataTable.Load infers the columns from the reader. After an exception,
                        // the table is returned with whatever had been loaded, often nothing.
                        dt.Load(reader);
                        reader.Close();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, 1793, @"GetDataTable");
            }
            return dt;
        }

        #region Recorder

        /// <summary>
        /// Loads the GPS track of the given Id from database.
        /// </summary>
        public static string GetGpsTrack(string database, string Id)
        {
            // The returned value is the decoded track text, not a path. The last matching row
            // wins, and no match gives an empty string.
            string filename = string.Empty;
            var connectionString = CreateSqliteConnectionString(database);
            using (SQLiteConnection session = new SQLiteConnection(connectionString, true))
            {
                session.Open();

                if (session.State != System.Data.ConnectionState.Open)
                    return filename;

                using (var command = new SQLiteCommand(@"SELECT _Track FROM GPSTracks WHERE _Id=@id", session))
                {
                    command.Parameters.AddWithValue("@id", Id);

                    using (SQLiteDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // _Track must hold a blob; a NULL value fails the byte[] cast, and no
                            // handler in this method catches it.
                            filename = DeserializeBytesToXml((byte[])reader["_Track"]);
                        }
                    }
                }
            }

            return filename;
        }

        #endregion

        #region Helper

        /// <summary>
        /// Removes NetPreamble and sync from bytes till back to xml.
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static string DeserializeBytesToXml(byte[] bytes)
        {
            string xmlReadBack = string.Empty;

            // An empty array returns an empty string without decoding.
            if (bytes.Length == 0)
                return xmlReadBack;

            try
            {
                // Bytes with the UTF-8 signature, or whose first '<' byte starts <?xml in single
                // bytes, are read as UTF-8; everything else is taken as little-endian UTF-16.
                if (IsAsciiOrUtf8Xml(bytes))
                {
                    xmlReadBack = Encoding.UTF8.GetString(bytes);
                }
                else
                {
                    xmlReadBack = Encoding.Unicode.GetString(bytes);
                    // Trailing whitespace is trimmed only on the UTF-16 path.
                    xmlReadBack = xmlReadBack.TrimEnd();
                }

                // Both paths pass through CNetPreamble.RemoveIfAny. On an exception, the string
                // held at that point is logged and returned.
                xmlReadBack = CNetPreamble.RemoveIfAny(xmlReadBack);
            }
            catch (Exception e)
            {
                Logger.Error(e, 1849, @"DeserializeBytesToXml");
            }

            return xmlReadBack;
        }

        /// <summary>
        /// Determining whether the byte array contains ascii or utf8 xml.
        /// </summary>
        /// <param name="arrBytes"></param>
        /// <returns></returns>
        /// <remarks>Only looks for signatures.</remarks>
        public static bool IsAsciiOrUtf8Xml(byte[] arrBytes)
        {
            // Returns true when the array starts with the UTF-8 signature, or when the first '<'
            // byte anywhere in it begins the five bytes of <?xml. Example: 'ab<?xml ...' in single
            // bytes gives true, while UTF-16 '<' followed by a zero byte fails at the second byte
            // and gives false.
            bool isEquals = false;
            int i = 0;

            byte[] UTF8Signature = new byte[] { 0xEF, 0xBB, 0xBF };
            byte[] xmlSignature = new byte[] { 0x3C, 0x3F, 0x78, 0x6D, 0x6C }; // "<?xml" = 5 chars

            // first test for UTF8
            if ((arrBytes != null) && (arrBytes.Length >= UTF8Signature.Length))
            {
                // test UTF8 signature
                isEquals = true;
                // i is declared outside the loops so the signature loop and the later scans share
                // it.
                for (; i < UTF8Signature.Length; i++)
                {
                    if (arrBytes[i] != UTF8Signature[i])
                    {
                        isEquals = false;
                        break;
                    }
                }

                if (isEquals)
                    return true;
            }

            if ((arrBytes != null) && (arrBytes.Length >= xmlSignature.Length))
            {
                // find start of xml with cascading search first for signature then
                //   content (this removes beginning NetPreamble and Sync)
                isEquals = false;
                // Only the first '<' byte is examined; if it does not begin <?xml, later '<' bytes
                // are not tried.
                for (i = 0; i < arrBytes.Length; i++)
                {
                    if (arrBytes[i] == xmlSignature[0])
                    {
                        isEquals = true;
                        break;
                    }
                }

                if (isEquals)
                {
                    // y marks where the '<' was found, and the content check starts from there.
                    int y = i; // save for use in outer loops

                    // from found location search rest of content
                    isEquals = false;
                    int j = 0;

                    // j counts matched signature bytes. The match is confirmed at the top of the
                    // next pass once j reaches 5.
                    for (i = y; i < arrBytes.Length; i++)
                    {
                        if (j == xmlSignature.Length)
                        {
                            isEquals = true;
                            break;
                        }

                        if (arrBytes[i] != xmlSignature[j])
                        {
                            break;
                        }

                        j++;
                    }
                }
            }

            // A null or too-short array gives false.
            return isEquals;
        }
        #endregion
    }
}
