/*
 * Turns a selection in the measurements list into a request for the measurements editor, and
 * supplies the in-place cell editors that list uses. On a selection change or a Shift or Ctrl+A
 * key release, the selected rows are reduced to their ids, their table type and their workspace,
 * which resolves to a project path; all of this is packed into NewData. The CellEditor factories
 * build a control sized to the clicked cell, and attach TextChanged handlers that turn the
 * background red for bad input. For range-limited columns a second handler runs after the basic
 * format check and reads its colour. MapCellEditorTypeToFunc ties each editor flag to its factory
 * and a value check, and ColProp describes column layout per table; all of these tables and
 * helpers are static and shared by every form instance.
 */
using BrightIdeasSoftware;

using mpCommonAssembly;

using lorbeVio;

using CALDAZA.SOLROTOR.Common.IPCM.Data;
using CALDAZA.SOLROTOR.CommonAnalyzer;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    public partial class MeasurementsEditorForm : ProjectForm
    {
        /// <summary>
        /// The event args are never read, which is why OnKeyUpUpdate can pass null. The result is
        /// not returned; it is stored in NewData, and only when the first selected row belongs to a
        /// measurements, group or recorders table.
        /// </summary>
        internal void ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // Any failure inside, such as a bad cast or a missing relation, is logged and
            // swallowed, so the selection event never throws into the list view.
            try
            {
                // Starts empty so that a sender that is not a FastDataListView falls through to
                // the early return below.
                var selectedObject = new List<DataRow>();
                if (sender is FastDataListView)
                {
                    // OfType<DataRowView> drops any selected object that is not a bound data row,
                    // so a mixed selection yields only its data rows.
                    selectedObject = ((IEnumerable)((ObjectListView)(sender as FastDataListView)).SelectedObjects).OfType<DataRowView>().Select(x => x.Row).ToList();
                }
                // Nothing selected means nothing to edit, and NewData keeps its previous value.
                if (selectedObject == null || !selectedObject.Any())
                    return;
                // The _Id column must hold strings; a DBNull or other type makes the cast throw,
                // and the whole update is logged and skipped.
                var ids = selectedObject.Select(x => (string)x[ColumnsCommonlyUsed._Id.ToString()]).ToList();
                // The first selected row decides the table type for the entire selection, and
                // group tables are treated as measurements. Any other table type matches no case
                // below and leaves NewData untouched.
                var tabeType = PBCfg.IsAGroupDataTable(selectedObject.First()) ? Table.Measurements : PBCfg.TableEnum(selectedObject.First());
                switch (tabeType)
                {
                    case Table.Measurements:
                    case Table.Recorders:
                        // Stays empty only if neither branch assigns it, which cannot happen for
                        // the two cases handled here.
                        var workSpaceId = string.Empty;
                        if (tabeType == Table.Measurements)
                        {
                            // Measurement rows carry their workspace id directly.
                            workSpaceId = selectedObject[0][MeasurementsColumns._WorkspaceId.ToString()].ToString();
                        }
                        else if (tabeType == Table.Recorders)
                        {
                            // Recorder rows do not carry it, so it is read from the parent row
                            // through the table's first parent relation. If the table has no
                            // parent relation, or the row has no parent, an exception is raised
                            // and logged.
                            workSpaceId = selectedObject[0].GetParentRow(selectedObject[0].Table.ParentRelations[0])[RecordersColumns._WorkspaceId.ToString()].ToString();
                        }
                        // The project path is looked up from the workspace of the first row only,
                        // so the selection is assumed to share one workspace.
                        var projectPath = DBH.GetProjectPathForWorkspaceId(workSpaceId);
                        // isEmpty is true when no selected row passes IsNotMaster, for example a
                        // selection made up only of master rows.
                        var isEmpty = !selectedObject.Any(x => PBCfg.IsNotMaster(x));
                        var caption = ProjectBrowserForm.CaptionMeasurementsEditorOrModePropertiesViewer.GetCaption(selectedObject);
                        // All gathered values go into one ClientData, together with the project
                        // browser's feedback callback, so the receiver can report back to the
                        // browser.
                        NewData = new NewDataEventArgs(new ClientData(projectPath, tabeType, ids, isEmpty, caption, workSpaceId), ProjectBrowserForm.Instance.ActionFeedBackFromMeasurementsEditor);
                        break;
                }
            }
            catch (Exception ex) { Logger.Error(ex); }
        }
        /// <summary>
        /// Keyboard selection changes do not always raise the selection event the way mouse clicks
        /// do, so releasing Shift or pressing Ctrl+A forces a fresh read of the selection.
        /// </summary>
        private void OnKeyUpUpdate(object sender, KeyEventArgs e)
        {
            // KeyData must equal exactly A plus Control, so Ctrl+Shift+A does not match this
            // branch, although its Shift release still does.
            if ((e.KeyCode == Keys.ShiftKey) || (e.KeyData == (Keys.A | Keys.Control)))
            {
                ItemSelectionChanged(sender, null);
            }
        }
        #region non-designer generated
        /// <summary>
        /// Value checks used as the second item of MapCellEditorTypeToFunc. Each one unboxes its
        /// argument, so it must receive a boxed float or int of exactly that type; a boxed double
        /// passed to a float check throws InvalidCastException.
        /// </summary>
        private static Func<object, bool> AlwaysTrue = new Func<object, bool>(x => true);
        /// <summary>
        /// Zero passes; for example 0f gives true and -0.1f gives false.
        /// </summary>
        private static Func<object, bool> FloatGE0 = new Func<object, bool>(x => (float)x >= 0f);
        /// <summary>
        /// Zero fails; 0f gives false and 0.001f gives true.
        /// </summary>
        private static Func<object, bool> FloatGT0 = new Func<object, bool>(x => (float)x > 0f);
        private static Func<object, bool> IntGE0 = new Func<object, bool>(x => (int)x >= 0);
        private static Func<object, bool> IntGT0 = new Func<object, bool>(x => (int)x > 0);
        /// <summary>
        /// Both ends are included: -180 and 180 pass, 180.5 fails.
        /// </summary>
        private static Func<object, bool> FloatPhase = new Func<object, bool>(x => ((float)x >= -180) && ((float)x <= 180));
        // no changes for any number valid validations
        private static Color AnyNumberValid { get; } = SystemColors.Window;
        /// <summary>
        /// Red marks invalid input, and the range handlers also read this colour to tell that the
        /// basic format check has already failed.
        /// </summary>
        private static Color AnyNumberInvalid { get; } = Color.Red;
        /// <summary>
        /// A plain row of one data point. The short constructor copies the real part into the
        /// amplitude and leaves the imaginary part and phase at 0; for example (3, 1.0, -2f) gives
        /// amplitude -2.
        /// </summary>
        public class MeasurementsData
        {
            public int _Index { get; set; }
            public double _XArray { get; set; }
            public float _YRealArray { get; set; }
            public float _YImagArray { get; set; }
            public float _Amplitude { get; set; }
            public float _Phase { get; set; }

            public MeasurementsData(int index, double X, float YRe, float YIm, float amplitude, float phase)
            {
                _Index = index;
                _XArray = X;
                _YRealArray = YRe;
                _YImagArray = YIm;
                _Amplitude = amplitude;
                _Phase = phase;
            }
            public MeasurementsData(int index, double X, float YRe)
            {
                _Index = index;
                _XArray = X;
                _YRealArray = YRe;
                _Amplitude = YRe;
            }
        }

        /// <summary>
        /// The same data point, but it raises PropertyChanged when a value really changes, so a
        /// bound view can refresh a single cell.
        /// </summary>
        public class MeasurementsData_WithNotifyPropertyChanged : INotifyPropertyChanged
        {
            private double XArray_;
            private float YRealArray_;
            private float YImagArray_;
            private float Amplitude_;
            private float Phase_;
            /// <summary>
            /// _Index is a plain auto property and raises no change event.
            /// </summary>
            public int _Index { get; set; }
            /// <summary>
            /// Every setter below compares the new value with the stored one first, so assigning an
            /// equal value raises nothing. Because NaN is never equal to itself, assigning NaN
            /// again still raises the event.
            /// </summary>
            public double _XArray
            {
                get { return XArray_; }
                set
                {
                    if (value != XArray_)
                    {
                        XArray_ = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public float _YRealArray
            {
                get { return YRealArray_; }
                set
                {
                    if (value != YRealArray_)
                    {
                        YRealArray_ = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public float _YImagArray
            {
                get { return YImagArray_; }
                set
                {
                    if (value != YImagArray_)
                    {
                        YImagArray_ = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public float _Amplitude
            {
                get { return Amplitude_; }
                set
                {
                    if (value != Amplitude_)
                    {
                        Amplitude_ = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            public float _Phase
            {
                get { return Phase_; }
                set
                {
                    if (value != Phase_)
                    {
                        Phase_ = value;
                        NotifyPropertyChanged();
                    }
                }
            }
            /// <summary>
            /// Sets through the properties, but no handler can be attached yet, so construction
            /// raises no events.
            /// </summary>
            public MeasurementsData_WithNotifyPropertyChanged(int index, double X, float YRe, float YIm, float amplitude, float phase)
            {
                _Index = index;
                _XArray = X;
                _YRealArray = YRe;
                _YImagArray = YIm;
                _Amplitude = amplitude;
                _Phase = phase;
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// CallerMemberName fills in the calling property's name, for example "_Phase" from the
            /// _Phase setter.
            /// </summary>
            private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Every factory here has the shape (cell value, cell bounds, string) to Control, which is
        /// what MapCellEditorTypeToFunc requires. Each control is placed at the cell bounds so that
        /// it sits over the edited cell.
        /// </summary>
        internal static class CellEditor
        {
            /// <summary>
            /// The editor shows and edits dates in the format year-month-day hour:minute:second.
            /// </summary>
            public static Control DateTimePicker(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var aDateTimePickerCell = new DateTimePicker()
                {
                    Format = DateTimePickerFormat.Custom,
                    CustomFormat = "yyyy-MM-dd HH:mm:ss",
                    Bounds = theCellBounds
                };
                // A cell value that is not a string, such as DBNull, makes the cast throw; the
                // catch then gives it the same fallback date as text that does not parse.
                try
                {
                    // TryParse uses the current culture, and text it cannot read shows 2000-01-01
                    // rather than an empty picker.
                    aDateTimePickerCell.Value = DateTime.TryParse((string)aCellValue, out var value) ? value : new DateTime(2000, 1, 1);
                }
                catch (Exception)
                {
                    // we catch the invalid format exception
                    aDateTimePickerCell.Value = new DateTime(2000, 1, 1);
                }
                return aDateTimePickerCell;
            }
            /// <summary>
            /// Here the third argument is used as a column name, and it selects the list of
            /// choices.
            /// </summary>
            public static Control ComboBox(object aCellValue, Rectangle theCellBounds, string aColumnName)
            {
                var aComboBoxCell = new ComboBox()
                {
                    Bounds = theCellBounds,
                };
                // DBNull becomes an empty string, which normally matches no item.
                var val = aCellValue == DBNull.Value ? string.Empty : (string)aCellValue;
                aComboBoxCell.Items.AddRange(TypeMapping.TypesToText(aColumnName));
                // FindStringExact returns -1 when no item matches, which leaves the box with no
                // selection.
                aComboBoxCell.SelectedIndex = aComboBoxCell.FindStringExact(val);
                return aComboBoxCell;
            }
            /// <summary>
            /// A BooleanCellEditor from ObjectListView, set to DropDown style so that text can also
            /// be typed.
            /// </summary>
            public static Control ComboBoxBoolean(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = new BrightIdeasSoftware.BooleanCellEditor()
                {
                    DropDownStyle = ComboBoxStyle.DropDown,
                    Bounds = theCellBounds
                };
                // The True/False list is attached only when the cell holds exactly "True",
                // compared case-sensitively; in every other case the editor is returned without
                // this data source.
                if (string.Equals((string)aCellValue, "True"))
                {
                    ArrayList selectableValues = new ArrayList();
                    selectableValues.Add(new BrightIdeasSoftware.ComboBoxItem(true, "True"));
                    selectableValues.Add(new BrightIdeasSoftware.ComboBoxItem(false, "False"));
                    theCellEditor.DataSource = selectableValues;
                }
                return theCellEditor;
            }
            /// <summary>
            /// The two choices are always offered, and a current value is preselected only when it
            /// is exactly "On" or "Off".
            /// </summary>
            public static Control ComboBoxOnOff(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = new ComboBox()
                {
                    Bounds = theCellBounds,
                };
                theCellEditor.Items.AddRange(new object[] { "On", "Off" });
                // Any other value, including DBNull, leaves no item selected; because the default
                // DropDown style is used, typed text is still possible.
                if (string.Equals((string)aCellValue, "On") || string.Equals((string)aCellValue, "Off"))
                {
                    theCellEditor.SelectedIndex = theCellEditor.FindStringExact((string)aCellValue);
                }
                return theCellEditor;
            }

            /// <summary>
            /// The cell value must not be null, since ToString is called on it at once.
            /// </summary>
            public static Control FloatingPointNumber(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = new TextBox()
                {
                    Bounds = theCellBounds,
                    Text = aCellValue.ToString()
                };
                // Only a boxed float gets the float format check; any other value type, for
                // example a double, is checked against the double range.
                if (aCellValue.GetType() == typeof(float))
                {
                    theCellEditor.TextChanged += FloatingPointNumberCellEditorOnTextChanged;
                }
                else
                {
                    theCellEditor.TextChanged += FloatingPointNumberDoubleCellEditorOnTextChanged;
                }
                // Characters are blocked at the keyboard, while pasted or already-present text is
                // judged only by the TextChanged handlers.
                theCellEditor.KeyDown += FloatingPointNumberCellEditorOnKeyDown;

                return theCellEditor;
            }

            /// <summary>
            /// The range handler is added after the format handler, and event handlers run in the
            /// order they were added. The range check therefore sees the colour the format check
            /// has just set.
            /// </summary>
            public static Control FloatGreaterEqualZero(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = FloatingPointNumber(aCellValue, theCellBounds, aString);
                theCellEditor.TextChanged += FloatingPointNumberCellEditorOnTextChangedIsValueGreaterEqualZero;
                return theCellEditor;
            }

            /// <summary>
            /// Same construction as FloatGreaterEqualZero, but zero itself is rejected.
            /// </summary>
            public static Control FloatingPointNumberGreaterThanZero(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = FloatingPointNumber(aCellValue, theCellBounds, aString);
                theCellEditor.TextChanged += FloatingPointNumberCellEditorOnTextChangedIsValueGreaterThanZero;
                return theCellEditor;
            }
            /// <summary>
            /// Same construction, with the check limited to -180 through 180.
            /// </summary>
            public static Control FloatingPointNumberPhase(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = FloatingPointNumber(aCellValue, theCellBounds, aString);
                theCellEditor.TextChanged += FloatingPointNumberCellEditorOnTextChangedIsValueAPhase;
                return theCellEditor;
            }

            /// <summary>
            /// Check if the entered data is of floating point format
            /// </summary>
            /// <returns></returns>
            private static void FloatingPointNumberCellEditorOnTextChanged(object sender, EventArgs e)
            {
                // Any sender that is not a TextBox is ignored.
                var textBox = sender as TextBox;
                if (textBox == null)
                    return;
                // Valid means either text that IsSingleSign accepts, so that a number can be
                // started, or text that passes both the format test and the float range check of
                // InputValidator. Anything else turns the box red.
                textBox.BackColor = (textBox.Text.IsSingleSign()) ||
                    ((textBox.Text.IsFloatingPointNumber() && InputValidator.IsValidValue(typeof(float), textBox.Text))) ?
                    AnyNumberValid : AnyNumberInvalid;
                
            }
            /// <summary>
            /// Identical to the float check, except that the range is tested against double.
            /// </summary>
            private static void FloatingPointNumberDoubleCellEditorOnTextChanged(object sender, EventArgs e)
            {
                var textBox = sender as TextBox;
                if (textBox == null)
                    return;
                textBox.BackColor = (textBox.Text.IsSingleSign()) ||
                    ((textBox.Text.IsFloatingPointNumber() && InputValidator.IsValidValue(typeof(double), textBox.Text))) ?
                    AnyNumberValid : AnyNumberInvalid;
            }
            /// <summary>
            /// Check if the entered data is floating point number greater equal zero
            /// </summary>
            /// <returns></returns>
            private static void FloatingPointNumberCellEditorOnTextChangedIsValueGreaterEqualZero(object sender, EventArgs e)
            {
                // Runs second on the same TextChanged event. If the format check has already
                // turned the box red, it stops here, so red is never overwritten with the valid
                // colour.
                var textBox = sender as TextBox;
                if (textBox == null || textBox.BackColor == AnyNumberInvalid)
                    return;
                // A new NumberFormatInfo uses culture-independent symbols, so the decimal
                // separator is "." whatever the user's locale. With NumberStyles.Any, "12.5"
                // parses to 12.5 and "-3" parses to -3, which then fails the check.
                var valid = float.TryParse(textBox.Text, NumberStyles.Any, new NumberFormatInfo(), out var parsedValue);
                // Only IsSinglePlusSign is excused here, unlike the phase check, which excuses
                // whatever IsSingleSign accepts. A parse failure also turns the box red.
                textBox.BackColor = ((textBox.Text.IsSinglePlusSign())) ||
                    (valid && FloatGE0(parsedValue)) ?
                    AnyNumberValid : AnyNumberInvalid;
            }

            /// <summary>
            /// Check if the entered data is floating point number greater than zero
            /// </summary>
            /// <returns></returns>
            private static void FloatingPointNumberCellEditorOnTextChangedIsValueGreaterThanZero(object sender, EventArgs e)
            {
                // Same flow as the greater-or-equal check: stop on red, parse the text in a
                // culture-independent way, then test the value.
                var textBox = sender as TextBox;
                if (textBox == null || textBox.BackColor == AnyNumberInvalid)
                    return;
                // For example "0" parses but fails FloatGT0 and turns red, while "0.5" stays
                // valid.
                var valid = float.TryParse(textBox.Text, NumberStyles.Any, new NumberFormatInfo(), out var parsedValue);
                textBox.BackColor = ((textBox.Text.IsSinglePlusSign())) ||
                    (valid && FloatGT0(parsedValue)) ?
                    AnyNumberValid : AnyNumberInvalid;
            }

            /// <summary>
            /// Check if the entered data is a phase between -180 and 180
            /// </summary>
            /// <returns></returns>
            private static void FloatingPointNumberCellEditorOnTextChangedIsValueAPhase(object sender, EventArgs e)
            {
                // Stops at once if the format check has already marked the text invalid.
                var textBox = sender as TextBox;
                if (textBox == null || textBox.BackColor == AnyNumberInvalid)
                    return;
                // Parsing here uses the same invariant parse as the other range checks. A lone
                // sign short-circuits before the parsed value is checked.
                var valid = float.TryParse(textBox.Text, NumberStyles.Any, new NumberFormatInfo(), out var parsedValue);
                // For example "-90" stays valid, while "190" and "-181" turn red.
                textBox.BackColor = ((textBox.Text.IsSingleSign())) ||
                    (valid && FloatPhase(parsedValue)) ?
                    AnyNumberValid : AnyNumberInvalid;
            }

            /// <summary>
            /// When the value entered in the WholeNumber_CellEditor is not a number color it red before changing color not a number should be disabled
            /// </summary>
            /// <returns></returns>
            private static void FloatingPointNumberCellEditorOnKeyDown(object sender, KeyEventArgs e)
            {
                // The key's character is suppressed whenever the allowed-character test fails.
                // Whether Ctrl is held is passed along so the test can take it into account.
                e.SuppressKeyPress = !e.KeyCode.IsFloatingPointNumberAllowedChar(e.Control);
            }
            /// <summary>
            /// The whole-number counterpart of FloatingPointNumber: the cell value must be
            /// non-null, there is one format check, and keys are filtered. The int range is always
            /// used, whatever the type of the value.
            /// </summary>
            public static Control WholeNumber(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = new TextBox()
                {
                    Bounds = theCellBounds,
                    Text = aCellValue.ToString(),
                };
                // Added before any range handler, so it always runs first on each text change.
                theCellEditor.TextChanged += WholeNumberCellEditorOnTextChanged;
                theCellEditor.KeyDown += WholeNumberCellEditorOnKeyDown;
                return theCellEditor;
            }
            /// <summary>
            /// Wraps WholeNumber and appends the non-negative range check, which runs after the
            /// format check.
            /// </summary>
            public static Control WholeNumberGreaterEqualZero(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = WholeNumber(aCellValue, theCellBounds, aString);
                theCellEditor.TextChanged += WholeNumberCellEditorOnTextChangedIsValueGreaterEqualZero;
                return theCellEditor;
            }

            /// <summary>
            /// Wraps WholeNumber and appends the strictly positive range check.
            /// </summary>
            public static Control WholeNumberGreaterThanZero(object aCellValue, Rectangle theCellBounds, string aString)
            {
                var theCellEditor = WholeNumber(aCellValue, theCellBounds, aString);
                theCellEditor.TextChanged += WholeNumberCellEditorOnTextChangedIsValueGreaterThanZero;
                return theCellEditor;
            }

            /// <summary>
            /// Check if the entered data is a number
            /// </summary>
            /// <returns></returns>
            private static void WholeNumberCellEditorOnTextChanged(object sender, EventArgs e)
            {
                // Ignores any sender that is not a TextBox.
                var textBox = sender as TextBox;
                if (textBox == null)
                    return;
                // Text is valid if IsSingleSign accepts it, or if it is a whole number that also
                // fits the int range; anything else turns the box red.
                textBox.BackColor = (textBox.Text.IsSingleSign()) ||
                    (textBox.Text.IsWholeNumber() && InputValidator.IsValidValue(typeof(int), textBox.Text)) ?
                    AnyNumberValid : AnyNumberInvalid;
            }

            /// <summary>
            /// When the value entered in the WholeNumber_CellEditor is not a number color it red before changing color not a number should be disabled
            /// </summary>
            /// <returns></returns>
            private static void WholeNumberCellEditorOnKeyDown(object sender, KeyEventArgs e)
            {
                // Works like the floating-point key filter, but with the whole-number character
                // set.
                e.SuppressKeyPress = !e.KeyCode.IsWholeNumberAllowedChar(e.Control);
            }

            /// <summary>
            /// Skips the check when the format check has already turned the box red, so an invalid
            /// colour is never cleared.
            /// </summary>
            private static void WholeNumberCellEditorOnTextChangedIsValueGreaterEqualZero(object sender, EventArgs e)
            {
                var textBox = sender as TextBox;
                if (textBox == null || textBox.BackColor == AnyNumberInvalid)
                    return;
                // NumberStyles.Any allows a decimal point, so int.TryParse reads "5.0" as 5 but
                // rejects "5.5". For example "-1" parses and then fails IntGE0.
                var valid = int.TryParse(textBox.Text, NumberStyles.Any, new NumberFormatInfo(), out var parsedValue);
                textBox.BackColor = ((textBox.Text.IsSinglePlusSign())) ||
                    (valid && IntGE0(parsedValue)) ?
                    AnyNumberValid : AnyNumberInvalid;
            }

            /// <summary>
            /// The same flow as the previous check, but zero is also rejected: "0" turns red and
            /// "1" stays valid.
            /// </summary>
            private static void WholeNumberCellEditorOnTextChangedIsValueGreaterThanZero(object sender, EventArgs e)
            {
                var textBox = sender as TextBox;
                if (textBox == null || textBox.BackColor == AnyNumberInvalid)
                    return;
                var valid = int.TryParse(textBox.Text, NumberStyles.Any, new NumberFormatInfo(), out var parsedValue);
                textBox.BackColor = (textBox.Text.IsSinglePlusSign()) ||
                    (valid && IntGT0(parsedValue)) ?
                    AnyNumberValid : AnyNumberInvalid;
            }
        }

        /// <summary>
        /// Captured once when the form type is first used, so every form instance shares the same
        /// database helper object.
        /// </summary>
        private static MeasurementsEditorDB MeasurementsEditorDB = MeasurementsEditorDB.Instance;

        /// <summary>
        /// Map ColumnNameEditor type to its Editor function so there is no need for a switch/case statement
        /// Entry is not in the collection if its not editable
        /// the second parameter is the validation function for the editor
        /// </summary>
        private static Dictionary<MeasurementsEditorFlags, Tuple<Func<object, Rectangle, string, Control>, Func<object, bool>>> MapCellEditorTypeToFunc =
                new Dictionary<MeasurementsEditorFlags, Tuple<Func<object, Rectangle, string, Control>, Func<object, bool>>>()
                {
                    {MeasurementsEditorFlags.DateTimePicker,     Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.DateTimePicker, AlwaysTrue) },
                    {MeasurementsEditorFlags.ComboBox,           Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.ComboBox, AlwaysTrue) },
                    {MeasurementsEditorFlags.ComboBoxOnOff,      Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.ComboBoxOnOff, AlwaysTrue) },
                    {MeasurementsEditorFlags.ComboBoxBoolean,    Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.ComboBoxBoolean, AlwaysTrue) },
                    {MeasurementsEditorFlags.Float,              Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.FloatingPointNumber, AlwaysTrue) },
                    {MeasurementsEditorFlags.FloatGE0,           Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.FloatGreaterEqualZero, FloatGE0) },
                    {MeasurementsEditorFlags.FloatGT0,           Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.FloatingPointNumberGreaterThanZero, FloatGT0) },
                    {MeasurementsEditorFlags.FloatPhase,         Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.FloatingPointNumberPhase, FloatPhase) },
                    {MeasurementsEditorFlags.Integer,            Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.WholeNumber, AlwaysTrue) },
                    {MeasurementsEditorFlags.IntegerGE0,         Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.WholeNumberGreaterEqualZero, IntGE0) },
                    {MeasurementsEditorFlags.IntegerGT0,         Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CellEditor.WholeNumberGreaterThanZero, IntGT0) },
                    {MeasurementsEditorFlags.CompositeValue,     Tuple.Create<Func<object, Rectangle, string, Control>, Func<object, bool>>(CompositeValue.CellEditor, null) }
                };
        internal static partial class ColProp
        {
            /// <summary>
            /// Flags to control column sizing and obscure information
            /// </summary>
            public readonly static Dictionary<Table, Dictionary<string, Tuple<bool, int, int, bool, string, Type, MeasurementsEditorFlags>>> ColumnProperties = new Dictionary<Table, Dictionary<string, Tuple<bool, int, int, bool, string, Type, MeasurementsEditorFlags>>>
            {
                // Columns in display order: editable, index, width, fills free space, text, type, cell editor.
                { Table.MeasurementsHeader, new Dictionary<string, Tuple<bool, int, int, bool, string, Type, MeasurementsEditorFlags>>
                {
                    { MeasurementsHeaderColumns._Index.ToString(), Tuple.Create(false, 0, 40, false, "#", typeof(int), MeasurementsEditorFlags.None) },
                    { MeasurementsHeaderColumns._Property.ToString(), Tuple.Create(false, 1, 200, false, "Property", typeof(string), MeasurementsEditorFlags.None) },
                    { MeasurementsHeaderColumns._Value.ToString(), Tuple.Create(true, 2, 250, true, "Value", typeof(string), MeasurementsEditorFlags.None) },
                } },
                { Table.MeasurementsMetaData, new Dictionary<string, Tuple<bool, int, int, bool, string, Type, MeasurementsEditorFlags>>
                {
                    { MeasurementsMetaDataColumns._Index.ToString(), Tuple.Create(false, 0, 40, false, "#", typeof(int), MeasurementsEditorFlags.None) },
                    { MeasurementsMetaDataColumns._Name.ToString(), Tuple.Create(true, 1, 200, false, "Name", typeof(string), MeasurementsEditorFlags.ESR) },
                    { MeasurementsMetaDataColumns._Value.ToString(), Tuple.Create(true, 2, 250, true, "Value", typeof(string), MeasurementsEditorFlags.ESRandEMR) },
                } },
                { Table.MeasurementsData, new Dictionary<string, Tuple<bool, int, int, bool, string, Type, MeasurementsEditorFlags>>
                {
                    { MeasurementsDataColumns._Index.ToString(), Tuple.Create(false, 0, 60, false, "#", typeof(int), MeasurementsEditorFlags.None) },
                    { MeasurementsDataColumns._XArray.ToString(), Tuple.Create(true, 1, 120, false, "X", typeof(float), MeasurementsEditorFlags.ESR | MeasurementsEditorFlags.Float) },
                    { MeasurementsDataColumns._YRealArray.ToString(), Tuple.Create(true, 2, 120, false, "Real", typeof(float), MeasurementsEditorFlags.ESR | MeasurementsEditorFlags.Float) },
                    { MeasurementsDataColumns._YImagArray.ToString(), Tuple.Create(true, 3, 120, false, "Imaginary", typeof(float), MeasurementsEditorFlags.ESR | MeasurementsEditorFlags.Float) },
                    { MeasurementsDataColumns._Amplitude.ToString(), Tuple.Create(true, 4, 120, false, "Amplitude", typeof(float), MeasurementsEditorFlags.ESR | MeasurementsEditorFlags.FloatGE0) },
                    { MeasurementsDataColumns._Phase.ToString(), Tuple.Create(true, 5, 120, false, "Phase", typeof(float), MeasurementsEditorFlags.ESR | MeasurementsEditorFlags.FloatPhase) },
                    { MeasurementsDataColumns._dB.ToString(), Tuple.Create(false, 6, 120, true, "dB", typeof(float), MeasurementsEditorFlags.None) },
                } },
            };
            /// <summary>
            /// Starts empty; the readonly modifier fixes only the reference, so the dictionary's
            /// entries can still change later.
            /// </summary>
            private static readonly Dictionary<string, Tuple<int, string, MeasurementsEditorFlags>> _HeaderPropertyValues = new Dictionary<string, Tuple<int, string, MeasurementsEditorFlags>>();
            /// <summary>
            /// Also starts empty and is publicly reachable; readonly stops the field from being
            /// reassigned but not the dictionary from being filled.
            /// </summary>
            public readonly static Dictionary<string, string> MapPropertyNameToDataColumnName = new Dictionary<string, string>();
        }

        /// <summary>
        /// A single static instance, shared by every instance of the form.
        /// </summary>
        private static CNetMeasurement CNM = new CNetMeasurement();
        /// <summary>
        /// Static, so any lock taken on it serializes access across all instances of the form, not
        /// just within one.
        /// </summary>
        private static object LockObject = new object();

        #endregion
    }
}
