/*
 * Opens the PersistencyForm column chooser for the Measurements table and checks its DataGridView.
 * Each displayed row that has a column name must show dark pixels in its name cell. A click on an
 * editable Visible check box must flip the bound PersistColumn's Visible value, and a second click
 * must flip it back. Click sends one synthetic left click through the grid's protected mouse
 * handlers.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ELSAVIO.Common.Database;
using ELSAVIO.ProjectBrowser;
using Xunit;

namespace ProjectBrowser.Tests
{
    public partial class ProjectBrowserTests
    {
        /// <summary>A left click at the middle of a grid cell, as the mouse gives it.</summary>
        private static void Click(DataGridView grid, DataGridViewCell cell)
        {
            // false asks for the whole cell's bounds, not the part clipped by the display, so the
            // click lands at the true centre of the cell.
            Rectangle bounds = grid.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            var args = new MouseEventArgs(MouseButtons.Left, 1, bounds.X + bounds.Width / 2, bounds.Y + bounds.Height / 2, 0);
            // Down, click and up are raised in the order a real mouse raises them.
            foreach (string handler in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                typeof(DataGridView).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { args });
        }

        [Fact]
        public void ColumnChooser_ShowsTheColumnNames_AndAVisibleBoxToggles()
        {
            // As "Modify columns..." beside the measurements list opens it.
            var form = new PersistencyForm(Table.Measurements);
            form.Show();
            try
            {
                // DataGridViewPV is a private field of the form, so reflection fetches it.
                var grid = (DataGridView)typeof(PersistencyForm).GetField("DataGridViewPV", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                DataGridViewColumn names = grid.Columns["DefaultColumnText"];
                using (var bitmap = new Bitmap(grid.Width, grid.Height))
                {
                    // Renders the grid into a bitmap so the drawn pixels can be inspected.
                    grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));
                    foreach (DataGridViewRow row in grid.Rows.Cast<DataGridViewRow>().Where(x => x.Displayed && !string.IsNullOrEmpty((string)x.Cells[names.Index].Value)))
                    {
                        // The cell is clipped to the grid and shrunk by 2 pixels on each side, so
                        // borders and grid lines are not counted as text.
                        Rectangle cell = Rectangle.Intersect(grid.GetCellDisplayRectangle(names.Index, row.Index, true), new Rectangle(Point.Empty, grid.Size));
                        cell.Inflate(-2, -2);
                        // A pixel with brightness below 0.3 counts as text. A cell with only light
                        // background fails, naming the column in the message.
                        Assert.True(Enumerable.Range(cell.Left, cell.Width).Any(x => Enumerable.Range(cell.Top, cell.Height).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.3f)), $"no text drawn for {row.Cells[names.Index].Value}");
                    }
                }

                // A commit that sets the value again would raise CellValueChanged without end; the
                // grid's validation ends such a loop after a few rounds instead of freezing here.
                int commits = 0;
                // Every validation counts as one commit; from the sixth onward the edit is
                // cancelled.
                grid.CellValidating += (s, e) => e.Cancel |= ++commits > 5;
                // Picks the first displayed Visible cell that can be edited, since read-only cells
                // cannot be toggled.
                DataGridViewCell visible = grid.Rows.Cast<DataGridViewRow>().Where(x => x.Displayed).Select(x => x.Cells["Visible"]).First(x => !x.ReadOnly);
                // The row is bound to a PersistColumn, so the test checks the model's value, not
                // just the cell's.
                var column = (Persistency.PersistColumn)grid.Rows[visible.RowIndex].DataBoundItem;
                bool before = column.Visible;
                Click(grid, visible);
                Assert.Equal(!before, column.Visible);
                Click(grid, visible);
                Assert.Equal(before, column.Visible);
                // More than five validations would mean the commit kept repeating.
                Assert.True(commits <= 5, $"{commits} commits");
            }
            finally
            {
                form.Close();
            }
        }
    }
}
