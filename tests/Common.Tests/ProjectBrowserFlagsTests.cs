/*
 * Tests the PBCfg extension methods that read and change the _Flags bits of project browser
 * DataRows. The rows live in small in-memory tables that NewTable builds with an _Id and a _Flags
 * column. Every setter is expected to add ToReferenceDatabase to the row besides changing its own
 * bits. CurrentWorkspaceChange is expected to return each row it touched. A table's name stands
 * for its Table value in the tab-page checks.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using Xunit;
using static ELSAVIO.Common.PBCfg;

namespace Common.Tests
{
    /// <summary>PBCfg's rules on the _Flags column of project browser rows, and its panel lookups.</summary>
    public class ProjectBrowserFlagsTests
    {
        public ProjectBrowserFlagsTests()
        {
            // The value is discarded; only the read of Install's user path before the tests run
            // matters.
            _ = Install.CommonUserPath;
        }

        private static DataTable NewTable(string name, params Flags[] rowFlags)
        {
            var table = new DataTable(name);
            table.Columns.Add(ColumnsCommonlyUsed._Id.ToString(), typeof(string));
            table.Columns.Add(ColumnsCommonlyUsed._Flags.ToString(), typeof(long));
            foreach (var flags in rowFlags)
                table.Rows.Add(DBHelper.CreateNewId(), (long)flags);
            // AcceptChanges leaves every row Unchanged, so later edits made by the flag setters
            // register as changes.
            table.AcceptChanges();
            return table;
        }

        /// <summary>
        /// Unboxing must use long, the stored type; the further casts bring the value to the Flags
        /// type bit for bit.
        /// </summary>
        private static Flags FlagsOf(DataRow row) => (Flags)(ulong)(long)row[ColumnsCommonlyUsed._Flags.ToString()];

        [Fact]
        public void CheckStateSetReplacesTheStateKeepsOtherBitsAndMarksTheRow()
        {
            DataRow row = NewTable("Measurements", Flags.CheckStateChecked | Flags.Expanded).Rows[0];

            // Checked plus Expanded becomes Indeterminate plus Expanded plus ToReferenceDatabase:
            // only the check-state bits are replaced.
            row.CheckStateSet(CheckState.Indeterminate);

            Assert.Equal(CheckState.Indeterminate, row.CheckStateGet());
            Assert.Equal(Flags.CheckStateIndeterminate | Flags.Expanded | Flags.ToReferenceDatabase, FlagsOf(row));
            row.CheckStateSet(CheckState.Unchecked);
            Assert.True(row.IsCheckStateUnchecked());
        }

        [Fact]
        public void DeletingAndRestoringBothMarkTheRowForTheReferenceDatabase()
        {
            DataRow row = NewTable("Workspaces", Flags.None).Rows[0];

            row.DeletedSet();
            Assert.False(row.IsNotDeleted());
            Assert.True(row.IsToRefereneceDatabase());

            // The mark is cleared first so the assertion below proves that DeletedClear sets it
            // again on its own.
            row.ToRefereneceDatabaseClear();
            row.DeletedClear();
            Assert.True(row.IsNotDeleted());
            Assert.True(row.IsToRefereneceDatabase());
        }

        [Fact]
        public void ChangingTheCurrentWorkspaceMovesTheFlagAndMarksBothRows()
        {
            DataTable table = NewTable("Workspaces", Flags.CurrentWorkspace, Flags.None);
            DataRow old = table.Rows[0], chosen = table.Rows[1];

            // Row 0 holds the flag and row 1 receives it. Both rows come back in no set order,
            // hence the sort on _Id below.
            DataRow[] changed = CurrentWorkspaceChange(chosen);

            Assert.Equal(new[] { old, chosen }.OrderBy(r => r[0]), changed.OrderBy(r => r[0]));
            Assert.False(old.IsCurrentWorkspace());
            Assert.True(chosen.IsCurrentWorkspace());
            Assert.All(changed, r => Assert.True(r.IsToRefereneceDatabase()));
        }

        [Fact]
        public void TreePagesShowRowsAndTablesByTheirTabBits()
        {
            DataRow setupRow = NewTable("Setups", Flags.TabsPageSetups).Rows[0];

            Assert.True(setupRow.IsVisibleInTabsPage(TabPagePanel.ProjectSetups));
            Assert.False(setupRow.IsVisibleInTabsPage(TabPagePanel.ProjectWorkspaces));
            // Table-level checks go by table name: a Setups table shows in the recycle bin, and a
            // Workspaces table does not show in the setups tree.
            Assert.True(NewTable(Table.Setups.ToString()).IsVisibleInTabsPage(TabPagePanel.RecycleBin));
            Assert.False(NewTable(Table.Workspaces.ToString()).IsVisibleInTabsPage(TabPagePanel.ProjectSetups));
            // List panels carry no tab bit, so no row flags make them a tree page.
            Assert.False(PBCfg.IsVisibleInTabsPage(TabPagePanel.Measurements, Flags.TabPages | Flags.CheckState | Flags.Master));
        }

        [Fact]
        public void ListPanelsAndTheirTablesMapBothWays()
        {
            Assert.Equal(Table.Measurements, TabPagePanel.Measurements.GetDataSourceOfListView());
            Assert.Equal(TabPagePanel.ProjectGpsTracks, DataSourceToListView(Table.GPSTracks));
            // ProjectSetups is a tree page with no list data source, and Nodes maps to no list
            // panel; both give None.
            Assert.Equal(Table.None, TabPagePanel.ProjectSetups.GetDataSourceOfListView());
            Assert.Equal(TabPagePanel.None, DataSourceToListView(Table.Nodes));
        }
    }
}
