/*
 * Checks the numeric entry controls, the data grid and a non-public color editor. Key input is
 * simulated by calling OnKeyPress on a subclass and reading whether the key was left unhandled.
 * Where no public entry exists, grid handlers are reached through reflection, and grid results are
 * read back from the bound DataTable.
 */
using System.Data;
using System.Linq;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using tallaTra.mpNumbersTextBox;
using tallaTra.mpNumericEdit;
using tallaTra.AdvancedDataGridView;
using Xunit;

namespace LayoutAndControls.Tests
{
    public class ControlsTests
    {
        /// <summary>
        /// Subclass used only to reach the protected OnKeyPress; Type returns true when the control
        /// let the key through by leaving Handled false.
        /// </summary>
        private class TypedNumericEdit : mpNumericEdit
        {
            public bool Type(char key)
            {
                var e = new KeyPressEventArgs(key);
                OnKeyPress(e);
                return !e.Handled;
            }
        }

        public ControlsTests()
        {
            // xUnit builds a new instance for each test, so every test runs with the invariant
            // culture, where '.' is the decimal separator that "1.25" relies on.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void NumericEditRefusesWhatIsNotANumberAndClampsToLimits()
        {
            // Integer mode with limit 10: text holding a letter is cleared to empty, and 15 is
            // clamped to 10.
            var edit = new TypedNumericEdit { InputType = mpNumericEdit.eInputType.Integer, HasUpperLimit = true, UpperLimitInt = 10 };
            edit.Text = "12a";
            Assert.Equal("", edit.Text);
            edit.Text = "15";
            Assert.Equal("10", edit.Text);
            edit.Text = "4";
            edit.SelectionStart = 1;
            // With the caret after "4", a letter and a space are refused at key level, while a
            // digit passes the key filter.
            Assert.False(edit.Type('x'));
            Assert.False(edit.Type(' '));
            Assert.True(edit.Type('2'));

            var floatEdit = new TypedNumericEdit { InputType = mpNumericEdit.eInputType.Float, DigitsAfterDecimal = 2 };
            floatEdit.Text = "1.5q";
            Assert.Equal("", floatEdit.Text);
            floatEdit.Text = "1.25";
            floatEdit.SelectionStart = 4;
            // "1.25" already has the two allowed digits after the point, so a third digit typed at
            // its end is refused.
            Assert.False(floatEdit.Type('7'));
        }

        [Fact]
        public void NumbersTextBoxKeepsLastNumberAndIsNeverEmpty()
        {
            var box = new mpNumbersTextBox();
            box.Text = "12";
            Assert.Equal("12", box.Text);
            // Text that isn't accepted leaves the last good value, so "12a" and "-3" keep "12". An
            // empty text becomes "0", and in "1.2.3" only the first point survives, giving "1.23".
            box.Text = "12a";
            Assert.Equal("12", box.Text);
            box.Text = "-3";
            Assert.Equal("12", box.Text);
            box.Text = "";
            Assert.Equal("0", box.Text);
            box.Text = "1.2.3";
            Assert.Equal("1.23", box.Text);
        }

        [Fact]
        public void FillDownCopiesTopSelectedValueToTheLastRowOfFillableColumns()
        {
            // The grid is shown on a form before the DataTable is bound, and the test then selects
            // cells by grid index.
            using (var form = new Form())
            {
                var grid = new AdvancedDataGridView();
                form.Controls.Add(grid);
                form.Show();
                var columns = new AdvancedDataGridViewColumns();
                // Name opts out of fill down; Count keeps the default, which the assertions show
                // allows it.
                columns.Add(new AdvancedDataGridViewColumn("Name", "Name") { AllowFillDown = false });
                columns.Add(new AdvancedDataGridViewColumnInteger("Count", "Count"));
                grid.Columns = columns;
                var table = new DataTable();
                table.Columns.Add("Name", typeof(string));
                table.Columns.Add("Count", typeof(int));
                for (int i = 0; i < 5; i++)
                    table.Rows.Add("n" + i, i);
                grid.DataSource = table;

                // Row 2 is current and selected in both columns, so the top selected Count value,
                // 2, is the one copied down.
                grid.CurrentCell = grid[1, 2];
                grid.ClearSelection();
                grid[0, 2].Selected = true;
                grid[1, 2].Selected = true;
                // Ctrl+D reaches the same command handler.
                typeof(AdvancedDataGridView).GetMethod("doProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance)
                                .Invoke(grid, new object[] { Keys.D, true, -2, -2 });

                // Count 0,1,2,3,4 becomes 0,1,2,2,2: rows 3 and 4 take row 2's value, and the rows
                // above are untouched.
                Assert.Equal(new object[] { 0, 1, 2, 2, 2 }, new[] { 0, 1, 2, 3, 4 }.Select(r => table.Rows[r]["Count"]));
                Assert.Equal(new object[] { "n0", "n1", "n2", "n3", "n4" }, new[] { 0, 1, 2, 3, 4 }.Select(r => table.Rows[r]["Name"]));
            }
        }

        [Fact]
        public void DoubleClickOnAGridWithoutRowsDoesNothing()
        {
            var grid = new AdvancedDataGridView();
            var columns = new AdvancedDataGridViewColumns();
            columns.Add(new AdvancedDataGridViewColumnInteger("Count", "Count"));
            grid.Columns = columns;
            // The grid has columns but no data source and was never shown, so it has no rows, and
            // the handler must leave CurrentCell null.
            typeof(AdvancedDataGridView).GetMethod("AdvancedDataGridView_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(grid, new object[] { grid, new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0) });
            Assert.Null(grid.CurrentCell);
        }

        [Fact]
        public void ColorEditorWhoseDialogCannotBeBuiltHandsBackTheColorItWasGiven()
        {
            // The editor type is non-public, so it is found by name and built with nonPublic set.
            // With a null context and provider, EditValue must return the value it was given.
            var editor = (System.Drawing.Design.UITypeEditor)System.Activator.CreateInstance(
                typeof(tallaTra.DataGridView.ColorPicker.ColorPicker).Assembly.GetType("tallaTra.DataGridView.ColorPicker.CustomColorEditor", true), true);
            Assert.Equal(System.Drawing.Color.Red, editor.EditValue(null, null, System.Drawing.Color.Red));
        }
    }
}
