/*
 * Exercises the DBH and DBHelper database helpers against a throwaway SQLite file under the common
 * user folder. Each test builds its own tables through Execute and then calls the helper under
 * test on that same path. Execute opens the file with failIfMissing false, so its first call
 * creates the file. Dispose clears the SQLite connection pools before deleting the file, so no
 * pooled connection still has it open.
 */
using System;
using System.Data.SQLite;
using System.IO;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using Xunit;

namespace Common.Tests
{
    /// <summary>DBH connection strings, unique names and the flags a loaded row gets; new row ids.</summary>
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each test class instance gives each test its own database file, since
        /// xUnit creates one instance per test.
        /// </summary>
        private readonly string database = Path.Combine(Install.CommonUserPath, Guid.NewGuid().ToString("N") + ".sop5");

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(database);
        }

        private void Execute(string sql)
        {
            // failIfMissing false lets this helper create the file. The first test needs
            // DBH.NewSqliteConnection to refuse that same file while it is still missing.
            using (var connection = new SQLiteConnection(DBH.CreateSqliteConnectionString(database, failIfMissing: false)))
            {
                connection.Open();
                using (var command = new SQLiteCommand(sql, connection))
                    command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void ConnectionStringRefusesAMissingFileAndEnforcesForeignKeys()
        {
            // This runs before any Execute call, so the file does not exist yet and opening must
            // throw.
            using (var connection = DBH.NewSqliteConnection(database))
                Assert.ThrowsAny<SQLiteException>(() => connection.Open());

            Execute("create table Parents (_Id text primary key); create table Children (_ParentId text references Parents(_Id));");
            // 'missing' has no parent row, so this insert fails only if connections from
            // CreateSqliteConnectionString enforce foreign keys.
            Assert.ThrowsAny<SQLiteException>(() => Execute("insert into Children values ('missing')"));
            Assert.Contains("Foreign Keys=true", DBH.GetReferenceDatabaseConnectionString());
        }

        [Fact]
        public void DropAllTablesEmptiesParentTablesBeforeTheirChildren()
        {
            Execute("create table Parents (_Id text primary key); create table Children (_ParentId text references Parents(_Id)); insert into Parents values ('p'); insert into Children values ('p');");
            // The child row points at parent 'p', so the foreign key must still hold while the
            // tables are emptied; true means the helper got through all of them.
            Assert.True(DBH.DropAllTables(database));
        }

        [Fact]
        public void CreateUniqueNameNumbersTakenNamesAndKeepsFreeOnes()
        {
            Execute("create table Setups (_Name text); insert into Setups values ('Run'), ('Run (2)');");

            // 'Run' and 'Run (2)' are both taken, so the numbering moves on to 3.
            Assert.Equal("Run (3)", DBH.CreateUniqueName(database, "Setups", "Run"));
            // A name not yet in the table comes back unchanged.
            Assert.Equal("Other", DBH.CreateUniqueName(database, "Setups", "Other"));
            // Error path: an unknown table is logged and the wish name comes back.
            Assert.Equal("Run", DBH.CreateUniqueName(database, "NoSuchTable", "Run"));
        }

        [Fact]
        public void NewIdsAreDistinctGuidsAndExtractGuidFindsThemInsideText()
        {
            string id = DBHelper.CreateNewId();
            Assert.True(Guid.TryParse(id, out _));
            Assert.NotEqual(id, DBHelper.CreateNewId());
            // ExtractGuid pulls the GUID out of the braces in the surrounding text. Text holding
            // no GUID comes back as given.
            Assert.Equal(id, DBHelper.ExtractGuid("Workspaces:{" + id + "}"));
            Assert.Equal("plain", DBHelper.ExtractGuid("plain"));
        }

        [Fact]
        public void LoadedFlagsKeepOnlyCheckStateAndForMastersTheCurrentWorkspace()
        {
            // The stored value mixes kept bits with Deleted, which neither result below carries.
            long stored = (long)(PBCfg.Flags.CheckStateChecked | PBCfg.Flags.CurrentWorkspace | PBCfg.Flags.Deleted);
            long visibleSetups = (long)PBCfg.GetTableVisibleInTabsPages(Table.Setups);

            // Not master: CheckStateChecked stays, and the Setups tab bits and the fixed 0x100 bit
            // are added. CurrentWorkspace and Deleted are dropped.
            Assert.Equal((long)PBCfg.Flags.CheckStateChecked | visibleSetups | 0x100L, DBH.FlagsColumnValueSettings(Table.Setups, false, stored));
            // As master, CurrentWorkspace survives and Master is added, while Deleted is still
            // dropped.
            Assert.Equal((long)(PBCfg.Flags.CheckStateChecked | PBCfg.Flags.CurrentWorkspace | PBCfg.Flags.Master) | visibleSetups | 0x100L,
                DBH.FlagsColumnValueSettings(Table.Setups, true, stored));
            // The root of projects is never marked master.
            Assert.Equal(0L, DBH.FlagsColumnValueSettings(Table.RootOfProjects, true, 0) & (long)PBCfg.Flags.Master);
        }
    }
}
