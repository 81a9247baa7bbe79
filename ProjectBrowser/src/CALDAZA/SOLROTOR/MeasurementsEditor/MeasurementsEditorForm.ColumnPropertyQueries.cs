/*
 * Answers questions about measurement editor columns from the ColumnProperties and
 * HeaderPropertyValues tables. The static constructor builds a reverse map from header property
 * names to data column names, which PropertyNameToDataBaseName uses. The per-table queries each
 * return one tuple field and a fixed default when the table or column is unknown. The header
 * queries look up a header row by its position and test its flag bits for editability, for editor
 * kind, and for value mapping.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common.Database;
using BrightIdeasSoftware;
using ELSAVIO.ProjectBrowser;
using ELSAVIO.ProjectBrowser.Enums;
using ELSAVIO.Common;

namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    public partial class MeasurementsEditorForm: ProjectForm
    {
        internal static partial class ColProp
        {
            /// <summary>
            /// Maps each entry's Item2 back to its key; if two entries share the same Item2, the
            /// later one replaces the earlier.
            /// </summary>
            static ColProp()
            {
                foreach (var pair in HeaderPropertyValues)
                    MapPropertyNameToDataColumnName[pair.Value.Item2] = pair.Key;
            }

            #region private methods used to query several of the ColumnProperties Tuple-members

            #region Editable(Table aTable, string aColumnName)
            /// <summary>
            /// This and the queries below share one pattern: they return one field of the column's
            /// tuple, or a fallback when either the table or the column is missing.
            /// </summary>
            public static Boolean Editable(Table aTable, String aColumnName)
            {
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName)
                    ? ColumnProperties[aTable][aColumnName].Item1
                    : false;
            }
            #endregion

            #region Index(Table aTable, string aColumnName)
            public static Int32 Index(Table aTable, String aColumnName)
            {
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName)
                    ? ColumnProperties[aTable][aColumnName].Item2
                    : 0;
            }
            #endregion

            #region Width(Table aTable, string aColumnName)
            /// <summary>
            /// Unknown columns get a width of 999.
            /// </summary>
            public static Int32 Width(Table aTable, String aColumnName)
            {
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName)
                    ? ColumnProperties[aTable][aColumnName].Item3
                    : 999;
            }
            #endregion

            #region FillFreeSpace(Table aTable, string aColumnName)
            public static Boolean FillFreeSpace(Table aTable, String aColumnName)
            {
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName)
                    ? ColumnProperties[aTable][aColumnName].Item4
                    : false;
            }
            #endregion

            #region Text(Table aTable, string aColumnName)
            /// <summary>
            /// Unknown columns get the placeholder text "???".
            /// </summary>
            public static String Text(Table aTable, String aColumnName)
            {
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName)
                    ? ColumnProperties[aTable][aColumnName].Item5
                    : "???";
            }
            #endregion

            #region SystemType(Table aTable, string aColumnName)
            public static Type SystemType(Table aTable, String aColumnName)
            {
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName)
                    ? ColumnProperties[aTable][aColumnName].Item6
                    : null;
            }
            #endregion

            #region CellFlags(Table aTable, string aColumnName)
            public static MeasurementsEditorFlags CellFlags(Table aTable, String aColumnName)
            {
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName)
                    ? ColumnProperties[aTable][aColumnName].Item7
                    : MeasurementsEditorFlags.None;
            }
            #endregion

            #region Visible(Table aTable, string aColumnName)
            /// <summary>
            /// Every column is reported as visible, whatever the table or name.
            /// </summary>
            public static Boolean Visible(Table aTable, String aColumnName)
            {
                return true;
            }
            #endregion

            #region AutoResize(Table aTable, string aColumnName)
            /// <summary>
            /// Only the _Index column is sized to its content.
            /// </summary>
            public static ColumnHeaderAutoResizeStyle AutoResize(Table aTable, String aColumnName)
            {
                return String.Equals(aColumnName, MeasurementsHeaderColumns._Index.ToString())
                    ? ColumnHeaderAutoResizeStyle.ColumnContent
                    : ColumnHeaderAutoResizeStyle.None;
            }
            #endregion

            #region CellEditor(Table aTable, string aColumnName)
            /// <summary>
            /// Keeps only the editor-kind bits of the column's flags.
            /// </summary>
            public static MeasurementsEditorFlags CellEditor(Table aTable, String aColumnName)
            {
                return CellFlags(aTable, aColumnName) & MeasurementsEditorFlags.CellEditors;
            }
            #endregion
            #endregion

            #region Query (for static entries in lists .. in contrast the aRowIndex refers to a changable measurement)!!!
            #region EditableHeaderProperty(string aColumnName, Int32 aRowIndex, Boolean hasSingleRow)
            /// <summary>
            /// Only cells in the _Value column can be edited. aRowIndex selects a header entry by
            /// its position in HeaderPropertyValues, and an index out of range gives false. The
            /// flag that is tested depends on whether one row or several rows are selected.
            /// </summary>
            public static Boolean EditableHeaderProperty(String aColumnName, Int32 aRowIndex, Boolean hasSingleRow)
            {
                if (String.Equals(aColumnName, MeasurementsHeaderColumns._Value.ToString()) && aRowIndex >= 0 && aRowIndex < ColProp.HeaderPropertyValues.Count)
                {
                    var cellEditor = hasSingleRow ? MeasurementsEditorFlags.EditableSingleRow : MeasurementsEditorFlags.EditableMultipleRows;
                    return (ColProp.HeaderPropertyValues.ElementAt(aRowIndex).Value.Item3 & cellEditor) != 0;
                }
                return false;
            }
            #endregion

            #region CellEditorHeaderProperty(string aColumnName, Int32 aRowIndex, Boolean hasSingleRow)
            /// <summary>
            /// For a single selected row the composite editor is turned off and None is returned,
            /// because there are no differing parts to show. Other editor kinds pass through
            /// unchanged.
            /// </summary>
            public static MeasurementsEditorFlags CellEditorHeaderProperty(String aColumnName, Int32 aRowIndex, Boolean hasSingleRow)
            {
                if (String.Equals(aColumnName, MeasurementsHeaderColumns._Value.ToString()) && aRowIndex >= 0 && aRowIndex < ColProp.HeaderPropertyValues.Count)
                {
                    var res = ColProp.HeaderPropertyValues.ElementAt(aRowIndex).Value.Item3 & MeasurementsEditorFlags.CellEditors;
                    if ((res == MeasurementsEditorFlags.CompositeValue) && hasSingleRow)
                        return MeasurementsEditorFlags.None;
                    return res;
                }
                return MeasurementsEditorFlags.None;
            }
            #endregion

            #region PropertyNameToDataBaseName(string aColumnName)
            /// <summary>
            /// An unknown name gives an empty string, which callers such as EditFinishing treat as
            /// "not a composite column".
            /// </summary>
            public static String PropertyNameToDataBaseName(String aColumnName)
            {
                return MapPropertyNameToDataColumnName.ContainsKey(aColumnName) ? MapPropertyNameToDataColumnName[aColumnName] : string.Empty;
            }
            #endregion

            #region DoPropertyValueMapping(string aColumnName)
            /// <summary>
            /// True only when the header entry exists and has the MapValueToString flag.
            /// </summary>
            public static Boolean DoPropertyValueMapping(String aColumnName)
            {
                return HeaderPropertyValues.ContainsKey(aColumnName) && (HeaderPropertyValues[aColumnName].Item3 & MeasurementsEditorFlags.MapValueToString) != 0;
            }
            #endregion

            #region IsCompositeContentCellEditor(string aMeasurementColumnName)
            /// <summary>
            /// The editor bits must equal CompositeValue exactly, so an entry with other editor
            /// bits set as well does not count.
            /// </summary>
            public static Boolean IsCompositeContentCellEditor(String aMeasurementColumnName)
            {
                return HeaderPropertyValues.ContainsKey(aMeasurementColumnName) && (HeaderPropertyValues[aMeasurementColumnName].Item3 & MeasurementsEditorFlags.CellEditors) == MeasurementsEditorFlags.CompositeValue;
            }
            #endregion
            #endregion
        }
    }
}
