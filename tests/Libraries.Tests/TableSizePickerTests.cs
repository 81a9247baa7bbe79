/*
 * Simulates left mouse-up events on the TableSizePickerViewer inside frmTableSizePicker and
 * records which of the form's two callbacks fires.
 */
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using renveNia;
using Xunit;

namespace Libraries.Tests
{
    public class TableSizePickerTests
    {
        private static void Click(Control viewer, int x, int y)
        {
            // OnMouseUp is protected on Control, so it is raised through reflection without a real
            // mouse.
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(viewer, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void ClickedCellGivesRowsAndColumnsAndFooterCancels()
        {
            using (var form = new frmTableSizePicker(0, 0, 0))
            {
                TableSizePickerEventArgs selected = null, canceled = null;
                form.TableSizePickerSelection = (s, e) => selected = e;
                form.TableSizePickerCancel = (s, e) => canceled = e;
                Control viewer = form.Controls.OfType<TableSizePickerViewer>().Single();

                // Cells are 20 pixels with 4 between them: (60, 35) is row 2, column 3.
                Click(viewer, 60, 35);
                // The counts are 1-based: at a 24-pixel pitch, y 35 falls in the second row and x
                // 60 in the third column.
                Assert.Equal(2, selected.RowSelection);
                Assert.Equal(3, selected.ColumnSelection);
                Assert.Null(canceled);

                selected = null;
                // A click 5 pixels above the viewer's bottom edge falls in the footer, which
                // cancels instead of selecting.
                Click(viewer, 100, viewer.Height - 5);
                Assert.True(canceled.IsCanceled);
                Assert.Null(selected);
            }
        }
    }
}
