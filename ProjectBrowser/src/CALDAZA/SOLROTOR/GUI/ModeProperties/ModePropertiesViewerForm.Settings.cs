/*
 * Holds a fixed table of display settings for every column of the Shapes and Participations
 * tables, plus static lookups that read one setting by table and column name. The form's column
 * builders call Visible first and read the other settings only for visible columns. An unknown
 * table or column gets a fallback value instead of throwing.
 */
using tallaTra;
using ELSAVIO.Common.Database;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CALDAZA.SOLROTOR.GUI.ModeProperties
{
    public partial class ModePropertiesViewerForm
    {
        /// <summary>
        /// Each tuple is read by position: Item1 is visible, Item2 the display index, Item3 the
        /// width, Item4 the auto resize style, Item5 whether the column fills free space, Item6 the
        /// header text, and Item7 whether it is editable. Keys are enum member names such as
        /// "_Component", and they must equal the dataset's column names for a setting to apply.
        /// </summary>
        internal static class ColProp
        {
            /// <summary>
            /// Both tables share one layout. Component, Node, Direction, Real and Imag are shown at
            /// display indexes 0 to 4, all with width -1, no auto resize, filling free space and
            /// read only. Id and ModeId are hidden, so their indexes 5 and 6 are not read by the
            /// form while they stay hidden.
            /// </summary>
            private static readonly Dictionary<Table, Dictionary<string, Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>>> ColumnProperties =
                // Table.SHA
                new Dictionary<Table, Dictionary<string, Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>>>
                {
                    {
                        Table.Shapes, new Dictionary<string, Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>>
                        {
                            //                                             Visible, Index, Width, ColumnHeaderAutoResizeStyle.None, FillsFreeSpace, Text      , Editable
                            { ShapesColumns._Id.ToString()               , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string      , bool>(false  , 5    , -1   , ColumnHeaderAutoResizeStyle.None, false        , "Id"        , false) },
                            { ShapesColumns._ModeId.ToString()          , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string      , bool>(false  , 6    , -1   , ColumnHeaderAutoResizeStyle.None, false        , "Mode Id"   , false) },
                            { ShapesColumns._Component.ToString()        , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string      , bool>(true   , 0    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Component" , false) },
                            { ShapesColumns._Node.ToString()             , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string      , bool>(true   , 1    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Node"      , false) },
                            { ShapesColumns._Direction.ToString()        , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string      , bool>(true   , 2    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Direction" , false) },
                            { ShapesColumns._Real.ToString()      , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string      , bool>(true   , 3    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Real"       , false) },
                            { ShapesColumns._Imag.ToString()      , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string      , bool>(true   , 4    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Imag"       , false) },
                        }
                    },
                    {
                        Table.Participations, new Dictionary<string, Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>>
                        {
                            //                                             Visible, Index, Width, ColumnHeaderAutoResizeStyle.None, FillsFreeSpace, Text, Editable
                            { ParticipationsColumns._Id.ToString()       , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>(false  , 5    , -1   , ColumnHeaderAutoResizeStyle.None, false        , "Id"        , false) },
                            { ParticipationsColumns._ModeId.ToString()       , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>(false  , 6    , -1   , ColumnHeaderAutoResizeStyle.None, false        , "Mode Id"   , false) },
                            { ParticipationsColumns._Component.ToString(), new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>(true   , 0    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Component" , false)},
                            { ParticipationsColumns._Node.ToString()     , new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>(true   , 1    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Node"      , false)},
                            { ParticipationsColumns._Direction.ToString(), new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>(true   , 2    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Direction" , false)},
                            { ParticipationsColumns._Real.ToString(), new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>(true   , 3    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Real"       , false)},
                            { ParticipationsColumns._Imag.ToString(), new Tuple<bool, int, int, ColumnHeaderAutoResizeStyle, bool, string, bool>(true   , 4    , -1   , ColumnHeaderAutoResizeStyle.None, true         , "Imag"       , false)},
                        }
                    }
                };

            public static bool Visible(Table aTable, string aColumnName)
            {
                // A column is shown only if both its table and its name are listed and Item1 is
                // true, so any dataset column missing here stays hidden.
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName) && ColumnProperties[aTable][aColumnName].Item1;
            }
            public static int Index(Table aTable, string aColumnName)
            {
                // Falls back to 0 for unlisted columns; the form's callers do not reach this
                // fallback, because they only ask about visible, and therefore listed, columns.
                if (ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName))
                {
                    return ColumnProperties[aTable][aColumnName].Item2;
                }
                return 0;
            }
            public static int Width(Table aTable, string aColumnName)
            {
                // Returns Item3, or 999 for an unlisted column; every listed column uses -1.
                if (ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName))
                {
                    return ColumnProperties[aTable][aColumnName].Item3;
                }
                return 999;
            }
            public static ColumnHeaderAutoResizeStyle AutoResize(Table aTable, string aColumnName)
            {
                // Returns Item4, with None as the fallback; ColumnProperties passes the result to
                // OLVColumn.AutoResize.
                if (ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName))
                {
                    return ColumnProperties[aTable][aColumnName].Item4;
                }
                return ColumnHeaderAutoResizeStyle.None;
            }
            public static bool FillFreeSpace(Table aTable, string aColumnName)
            {
                // True only for a listed column whose Item5 is set; every visible column here
                // fills free space.
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName) && ColumnProperties[aTable][aColumnName].Item5;
            }
            public static string Text(Table aTable, string aColumnName)
            {
                // Returns the header text; for example, Text(Table.Shapes, "_Real") gives "Real",
                // while an unlisted name gives "???". ColumnAspectGetter finds columns by this
                // text, so the visible columns of one table need distinct texts.
                if (ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName))
                {
                    return ColumnProperties[aTable][aColumnName].Item6;
                }
                return "???";
            }
            public static bool Editable(Table aTable, string aColumnName)
            {
                // Editable only for a listed column with Item7 set; every listed column has false
                // here, so all cells stay read only.
                return ColumnProperties.ContainsKey(aTable) && ColumnProperties[aTable].ContainsKey(aColumnName) && ColumnProperties[aTable][aColumnName].Item7;
            }
        }
    }
}
