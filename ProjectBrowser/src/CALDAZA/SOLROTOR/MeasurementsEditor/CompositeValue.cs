/*
 * Keeps track of how one column's text splits into parts across all the selected measurement rows,
 * so the editor can show the parts that match and mark the ones that differ. Get calls Prepare,
 * which splits each row's value, stores those per-row parts, and builds one merged list per
 * column, with MultipleValues wherever the rows disagree. CellEditor shows that merged list as a
 * row of text boxes. EditFinishing reads the boxes back, stores the new merged list and flags the
 * column as modified. UpdateDataRows then writes the edited parts into the DataTable rows, and
 * Reset clears the cached parts and separators so that Prepare rebuilds them for a new selection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ELSAVIO.ProjectBrowser;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using static CALDAZA.SOLROTOR.MeasurementsEditor.MeasurementsEditorForm.ColProp;
using ELSAVIO.Common.Database;
using System.Data.SQLite;
using ELSAVIO.ProjectBrowser.Enums;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    public partial class MeasurementsEditorForm : ProjectForm
    {
        internal static partial class CompositeValue
        {
            #region public
            #region Task / Event / Effect
            #region CellEditor(object aCellValue, Rectangle theCellBounds, string aColumnName)
            /// <summary>
            /// Returns null, so no composite editor is used, unless Prepare has already run for the
            /// column and the cell text contains MultipleValues; aCellValue must be a string, or
            /// the cast throws. Otherwise it returns a panel at the cell bounds that has one
            /// editable box per merged part, with read-only separator boxes between them.
            /// </summary>
            public static Control CellEditor(Object aCellValue, Rectangle theCellBounds, String aColumnName)
            {
                if (!DictionaryCompositeParts.ContainsKey(aColumnName) || !((String)aCellValue).Contains(MultipleValues))
                    return null;

                var compositeParts = DictionaryCompositeParts[aColumnName];
                var compositeSeparators = DictionaryCompositeSeparators[aColumnName];
                var flowPanel = new FlowLayoutPanel()
                {
                    Bounds = theCellBounds,
                    FlowDirection = FlowDirection.LeftToRight,
                    WrapContents = false,
                };
                // Layout is suspended while every box is added and resumed once at the end, so the
                // panel is laid out a single time.
                flowPanel.SuspendLayout();
                var controls = new List<Control>();
                for (int i = 0; i < compositeParts.Count; i++)
                {
                    var compositePart = compositeParts[i];
                    var textBox = new TextBox();
                    // The box is sized with RequiredWidth from its text, so that text is set
                    // before the width is worked out.
                    CommonProperties(textBox, flowPanel); // needed if added to bounds of owner
                    textBox.Text = compositePart;
                    textBox.Width = RequiredWidth(textBox);
                    controls.Add(textBox);
                    // After part i has been added the list holds 2i+1 controls, so the check
                    // passes only when i < n-1. A separator goes after every part except the last;
                    // for 3 parts that gives part, sep, part, sep, part.
                    if (controls.Count < 2 * compositeParts.Count - 1)
                    {
                        var label = new TextBox();
                        CommonProperties(label, flowPanel); // needed if added to bounds of owner
                        // Non-name columns have an empty separator list, so they fall back to the
                        // default CompositeSeparator. An entry in the list can itself be empty
                        // when the rows disagree on that separator, and then the box shows
                        // nothing.
                        var separator = CompositeSeparator;
                        if (i < compositeSeparators.Count)
                            separator = compositeSeparators[i];
                        // Separator boxes are read-only, which is what EditFinishing uses to skip
                        // them when it collects the edited parts.
                        label.Enabled = false;
                        label.ReadOnly = true;
                        label.Text = separator;
                        label.Width = RequiredWidth(label);
                        controls.Add(label);
                    }
                }
                flowPanel.Controls.AddRange(controls.ToArray());
                flowPanel.ResumeLayout();
                return flowPanel;
            }
            #endregion
            #endregion
            #region UpdateDataRows
            /// <summary>
            /// For each column flagged as modified, pushes the edited merged parts into the rows of
            /// aMeasurementsDataTable, then clears the flag.
            /// </summary>
            public static void UpdateDataRows(DataTable aMeasurementsDataTable)
            {
                foreach (var compPart in DictionaryCompositePartsModified.Where(x => x.Value)
                    .Select(x => x.Key).ToList())
                {
                    var parts = DictionaryCompositeParts[compPart].Where(x => x.Contains(MultipleValues));
                    // This is non-empty when at least one merged part is still MultipleValues. In
                    // that case rows are rebuilt piece by piece, keeping each row's own value at
                    // the differing positions; otherwise the per-row part lists are overwritten
                    // below.
                    var isEmpty = parts.Count() <= 1 ? parts.SingleOrDefault() : parts.ElementAt(0);
                    if (!String.IsNullOrEmpty(isEmpty))
                    {
                        var dataRows = aMeasurementsDataTable.Rows.OfType<DataRow>().ToList(); // all data-rows are to be modified to the composite value!!!
                        string[] measPartsSeparators = { MeasNameSeparators[0], CompositeSeparators[0] };
                        if (String.Equals(MeasurementsColumns._Name.ToString(), compPart))
                            SplitMeasName(JoinMeasName(DictionaryCompositeParts[compPart]), measPartsSeparators);
                        else
                            Split(Join(DictionaryCompositeParts[compPart]));

                        foreach (var dr in dataRows)
                        {
                            // Every prepared column is rebuilt for each row, not only compPart.
                            // Name values are split on both the name separator and the composite
                            // separator.
                            foreach (var kvp in DictionaryCompositeParts)
                            {
                                var test = Convert.ToString(dr[kvp.Key]);
                                var compStrsArr = String.Equals(MeasurementsColumns._Name.ToString(), kvp.Key) 
                                    ? SplitMeasName(test, measPartsSeparators).ToArray()
                                    : test.Split(CompositeSeparator[0]);
                                // A row whose value splits into a different number of pieces than
                                // the merged list has is left unchanged.
                                if (compStrsArr.Length == kvp.Value.Count)
                                {
                                    String newProp = "";
                                    for (int i = 0; i < kvp.Value.Count; i++)
                                    {
                                        if (newProp.Length > 0)
                                        {
                                            // Separator choice falls through three levels: the
                                            // column's shared separator at that gap, then this
                                            // row's own recorded separator when the shared one is
                                            // empty, and finally the default CompositeSeparator.
                                            var separator = CompositeSeparator;
                                            if (i - 1 < DictionaryCompositeSeparators[kvp.Key].Count)
                                                separator = DictionaryCompositeSeparators[kvp.Key][i - 1];
                                            var rowName = Convert.ToString(dr[MeasurementsColumns._Name.ToString()]);
                                            if (String.IsNullOrEmpty(separator) && DictionaryAllCompositeSeparators.ContainsKey(rowName) && i - 1 < DictionaryAllCompositeSeparators[rowName].Count)
                                                separator = DictionaryAllCompositeSeparators[rowName][i - 1];
                                            if (String.IsNullOrEmpty(separator))
                                                separator = CompositeSeparator;
                                            newProp += separator;
                                        }
                                        // Where the rows disagree, the row keeps its own piece;
                                        // every other position takes the edited value.
                                        if (kvp.Value[i] == MultipleValues)
                                            newProp += compStrsArr[i];
                                        else
                                            newProp += kvp.Value[i];
                                    }
                                    dr[kvp.Key] = newProp;
                                    DictionaryCompositePartsModified[kvp.Key] = false;
                                }
                            }
                        }

                        continue;
                    }

                    // No merged part is MultipleValues here. Each row's stored part list takes the
                    // edited value at each position and grows when the edit has more parts than
                    // that row had; for example, row parts [a,b] with an edit of [x,y,z] become
                    // [x,y,z].
                    var readCount = DictionaryCompositeParts[compPart].Count;
                    foreach (var kvp in DictionaryAllCompositeParts[compPart])
                    {
                        for (int i = 0; i < readCount; i++)
                        {
                            if (DictionaryCompositeParts[compPart][i] != MultipleValues)
                            {
                                if (i < kvp.Value.Count)
                                    kvp.Value[i] = DictionaryCompositeParts[compPart][i];
                                else kvp.Value.Add(DictionaryCompositeParts[compPart][i]);
                            }
                        }

                        var val = String.Empty;
                        if (String.Equals(MeasurementsColumns._Name.ToString(), compPart))
                            val = JoinMeasName(kvp.Value);
                        else
                            val = Join(kvp.Value);

                        // update the data-row
                        var dr = aMeasurementsDataTable.Rows.OfType<DataRow>()
                            .Where(x => (String)x[MeasurementsColumns._Name.ToString()] == kvp.Key)
                            .First();
                        // The row is matched by its _Name; First throws when no row has that name,
                        // and the cell is written only when its text actually changes.
                        if ((String)dr[compPart] != val)
                            dr[compPart] = val;
                    }

                    DictionaryCompositePartsModified[compPart] = false;
                }
            }
            #endregion

            #region EditFinishing(CellEditEventArgs e)
            /// <summary>
            /// Runs when a composite cell edit ends. It turns the edited boxes into a new value,
            /// cancels the edit when that value equals the current join, and otherwise stores the
            /// new parts and flags the column for UpdateDataRows.
            /// </summary>
            public static void EditFinishing(CellEditEventArgs e)
            {
                var mrow = (DataRowView)e.ListViewItem.RowObject;
                // The edited row holds a header property name, which is mapped to its data column
                // name; an unmapped name comes back as an empty string and ends the method.
                string columnNamePropName = ColProp.PropertyNameToDataBaseName((String)mrow.Row[MeasurementsHeaderColumns._Property.ToString()]);
                if (String.IsNullOrEmpty(columnNamePropName) || !DictionaryCompositeParts.ContainsKey(columnNamePropName))
                    return;

                var compositePartsValue = DictionaryCompositeParts[columnNamePropName];
                List<String> compParts = new List<String>();
                // Boxes are read in the panel's order, so compParts.Count is also the position of
                // the part being read.
                foreach (var tb in e.Control.Controls.OfType<TextBox>().Where(x => !x.ReadOnly))
                {
                    var txt = tb.Text.Trim();
                    // A blank box keeps the merged part that was already at that position, which
                    // may be MultipleValues.
                    compParts.Add(String.IsNullOrEmpty(txt) ? compositePartsValue[compParts.Count] : txt);
                }

                var currentValue = Join(columnNamePropName);
                var newValue = columnNamePropName == MeasurementsColumns._Name.ToString() ? JoinMeasName(compParts) : Join(compParts);
                // Setting Cancel when nothing changed keeps the column from being flagged or
                // rewritten.
                e.Cancel = currentValue == newValue;
                if (!e.Cancel)
                {
                    e.NewValue = newValue;
                    DictionaryCompositeParts[columnNamePropName] = compParts;
                    DictionaryCompositePartsModified[columnNamePropName] = true;
                }
            }
            #endregion

            #region Reset()
            /// <summary>
            /// Clears the cached parts and separators so that the next Get prepares again; the
            /// modified flags are not cleared here.
            /// </summary>
            public static void Reset()
            {
                DictionaryCompositeParts.Clear();
                DictionaryAllCompositeParts.Clear();
                DictionaryAllCompositeSeparators.Clear();
                DictionaryCompositeSeparators.Clear();
            }
            #endregion

            #region Get(string aColumnName)
            /// <summary>
            /// Prepare does nothing for a column that is already cached, so a new selection needs
            /// Reset first.
            /// </summary>
            public static String Get(String aColumnName)
            {
                Prepare(aColumnName); // in case of a changed set of selected instances!!!
                return Join(aColumnName);
            }
            #endregion


            #endregion

            #region private
            #region prepare for composite values
            #region Prepare(string aColumnName)
            /// <summary>
            /// For name columns, each row's value is split on the name separator and each segment
            /// again into composite parts, and that row's separators are recorded in order. Other
            /// columns are split on composite separators only. The per-row lists are then merged
            /// position by position.
            /// </summary>
            private static void Prepare(String aColumnName)
            {
                if (DictionaryCompositeParts.ContainsKey(aColumnName))
                    return;
                // The flag starts false here and is set to true only by EditFinishing.
                DictionaryCompositePartsModified[aColumnName] = false;
                var isNumbers = true;
                if (MeasurementsColumns._Name.ToString() == aColumnName)
                {
                    if (!DictionaryAllCompositeParts.ContainsKey(aColumnName))
                        DictionaryAllCompositeParts.Add(aColumnName, new Dictionary<string, List<string>>());

                    // ToDictionary throws on duplicate row names, so names must be unique within
                    // the table.
                    var dict = MeasurementsEditorDB
                        .MeasurementsDataTable.Rows.OfType<DataRow>()
                        .ToDictionary(x => (String)x[MeasurementsColumns._Name.ToString()],
                        y => SplitMeasName((String)y[aColumnName]));
                    if (dict.Count > 0)
                    {
                        // With no rows the name path is skipped, and the generic path below
                        // produces an empty row map.
                        isNumbers = false;
                        foreach (var pair in dict)
                        {
                            if (!DictionaryAllCompositeSeparators.ContainsKey(pair.Key))
                                DictionaryAllCompositeSeparators.Add(pair.Key, new List<String>());
                            DictionaryAllCompositeParts[aColumnName].Add(pair.Key, new List<String>());
                            for (int i = 0; i < pair.Value.Count; i++)
                            {
                                var parts = Split(pair.Value[i]);
                                for (int j = 0; j < parts.Count; j++)
                                {
                                    var part = parts[j];
                                    DictionaryAllCompositeParts[aColumnName][pair.Key].Add(part);
                                    if (j < parts.Count - 1)
                                        DictionaryAllCompositeSeparators[pair.Key].Add(CompositeSeparator);
                                }
                                if (i < pair.Value.Count - 1)
                                    DictionaryAllCompositeSeparators[pair.Key].Add(MeasNameSeparators[0]);
                            }

                        }
                    }
                }

                // Non-name columns, and a name column with no rows, are split on the composite
                // separators only.
                if (isNumbers) // !isNames
                    DictionaryAllCompositeParts[aColumnName] = MeasurementsEditorDB.MeasurementsDataTable.Rows.OfType<DataRow>()
                        .ToDictionary(x => (String)x[MeasurementsColumns._Name.ToString()],
                        y => Split((String)y[aColumnName]));

                // Max throws InvalidOperationException when there are no rows. Shorter rows are
                // padded with empty strings up to the longest row's count.
                var max = Queryable.Max(DictionaryAllCompositeParts[aColumnName].Values.AsQueryable(), x => x.Count);
                var partss = new List<string>[max];
                for (int i = 0; i < partss.Length; i++)
                    partss[i] = new List<string>();
                foreach (var partsList in DictionaryAllCompositeParts[aColumnName].Values)
                {
                    for (int i = 0; i < max; i++)
                        partss[i].Add(i < partsList.Count ? partsList[i] : String.Empty);
                }
                // Separators are merged only for the name column; any other column gets an empty
                // separator list.
                var max2 = MeasurementsColumns._Name.ToString() == aColumnName ? DictionaryAllCompositeSeparators.Max(pair => pair.Value.Count) : 0;
                var separatorss = new List<string>[max2];
                for (int i = 0; i < separatorss.Length; i++)
                    separatorss[i] = new List<string>();
                foreach (var sepList in DictionaryAllCompositeSeparators.Values)
                {
                    for (int i = 0; i < max2; i++)
                        separatorss[i].Add(i < sepList.Count ? sepList[i] : String.Empty);
                }

                DictionaryCompositeParts[aColumnName] = new List<String>();
                DictionaryCompositeSeparators[aColumnName] = new List<String>();

                // For example, rows [1,2,3] and [1,5,3] merge to [1, MultipleValues, 3], and rows
                // [1,2] and [1,2,3] merge to [1, 2, MultipleValues] because of the padding.
                foreach (var i in partss)
                    DictionaryCompositeParts[aColumnName].Add(i.Distinct().Count() > 1 ? MultipleValues : i.First());
                // A separator on which the rows disagree is stored as an empty string, which later
                // lookups replace with a row-specific or default separator.
                foreach (var i in separatorss)
                    DictionaryCompositeSeparators[aColumnName].Add(i.Distinct().Count() > 1 ? String.Empty : i.First());
            }
            #endregion

            #region Split(string aString)
            /// <summary>
            /// Splits on any of the CompositeSeparators and drops empty entries, so repeated,
            /// leading and trailing separators leave no blank parts.
            /// </summary>
            private static List<String> Split(String aString)
            {
                return aString.Split(CompositeSeparators, Int32.MaxValue, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            #endregion

            #region SplitMeasName(string aString)
            /// <summary>
            /// Splits on the first name separator only.
            /// </summary>
            private static List<String> SplitMeasName(String aString)
            {
                String[] separators = { MeasNameSeparators[0] };
                return aString.Split(separators, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            private static List<String> SplitMeasName(String aString, String[] separators)
            {
                return aString.Split(separators, StringSplitOptions.RemoveEmptyEntries).ToList();
            }
            #endregion

            #region JoinMeasName(string aColumnName)
            /// <summary>
            /// Joins the column's merged parts with the separator at each gap, reusing the last
            /// separator once the list runs out; parts [a,b,c] with separators [s] give "asbsc".
            /// </summary>
            private static String JoinMeasName(String aColumnName)
            {
                var separators = DictionaryCompositeSeparators[aColumnName];
                var names = DictionaryCompositeParts[aColumnName];
                return String.Join("", names.Select(
                    (name, index) =>
                    {
                        if (index < names.Count - 1)
                        {
                            int separatorsSz = separators.Count;
                            int indexv = Math.Min(index, separatorsSz-1);
                            var separator = separators[indexv];
                            return name + separator;
                        }
                        return name;
                    }
                ));
            }
            #endregion

            #region Join(string aColumnName)
            /// <summary>
            /// Name columns are joined with their own separators, and an empty result falls back to
            /// joining with the default CompositeSeparator.
            /// </summary>
            private static String Join(String aColumnName)
            {
                var ret = String.Empty;
                if (aColumnName == MeasurementsColumns._Name.ToString())
                    ret = JoinMeasName(aColumnName);
                if (String.IsNullOrEmpty(ret))
                    ret = String.Join(CompositeSeparator, DictionaryCompositeParts[aColumnName]);
                return ret;
            }
            #endregion
            #endregion
            #endregion
        }
    }
}
