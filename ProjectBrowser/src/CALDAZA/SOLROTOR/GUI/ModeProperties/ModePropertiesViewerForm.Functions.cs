/*
 * Builds and fills the columns of the two lists from the shared mode properties dataset, and
 * supplies the cell formatters and the close and help commands. Init runs once per form to prepare
 * the custom cell getters and hook events. The first data then goes through
 * InitOfDatabaseAndListViews, which fills the dataset and, for each list, creates columns from
 * ColProp, binds the list to its table and attaches the custom getters, in that order.
 */
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.CommonAnalyzer;
using CALDAZA.SOLROTOR.Common;
using CALDAZA.SOLROTOR.Common.IPCM.Data;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using ELSAVIO.ProjectBrowser;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace CALDAZA.SOLROTOR.GUI.ModeProperties
{
    public partial class ModePropertiesViewerForm
    {
        /// <summary>
        /// Maps each table to its dataset column names and a getter that formats that column's
        /// cells; only the Direction column of each table has one, so the other columns show their
        /// raw values. The map is static, so each new form replaces the map built by an earlier
        /// one.
        /// </summary>
        private static Dictionary<Table, Dictionary<string, AspectGetterDelegate>> AspectGetterCollection;

        #region MethodImplementation

        private void Init()
        {
            AspectGetterCollection = new Dictionary<Table, Dictionary<string, AspectGetterDelegate>>
            {
                { Table.Shapes, new Dictionary<string, AspectGetterDelegate>{ { ShapesColumns._Direction.ToString(), AspectGetterDirection } } },
                { Table.Participations, new Dictionary<string, AspectGetterDelegate>{ { ParticipationsColumns._Direction.ToString(), AspectGetterDirection } } },
            };

            SetModePropertiesViewerEventHandler();

            NewDataProcessing += NewDataReceived;
        }

        private void InitOfDatabaseAndListViews(ClientData clientData)
        {
            InitOfDatabaseAndListViewsRequired = false;

            // The dataset is filled before the columns are built, because the columns are read
            // from its tables.
            ModePropertiesDB.FillDataSet(clientData);
            InitializeFastDataListViews();
        }

        private void InitializeFastDataListViews()
        {
            InitializeFastDataListViewShapes();
            InitializeFastDataListViewParticipations();
        }

        private void InitializeFastDataListViewShapes()
        {
            // Columns are created before binding, since AutoGenerateColumns is off; the Tag
            // records which table this list shows.
            ColumnProperties(FDLVShapes, Table.Shapes);
            FDLVShapes.Tag = Table.Shapes;

            // DataMember picks the table by the enum name; for example, Table.Shapes selects the
            // table named "Shapes".
            FDLVShapes.DataSource = ModePropertiesDB.ModePropertiesDataSet;
            FDLVShapes.DataMember = Table.Shapes.ToString();

            ColumnAspectGetter(FDLVShapes, Table.Shapes);
        }

        private void InitializeFastDataListViewParticipations()
        {
            ColumnProperties(FDLVParticipations, Table.Participations);
            FDLVParticipations.Tag = Table.Participations;

            FDLVParticipations.DataSource = ModePropertiesDB.ModePropertiesDataSet;
            FDLVParticipations.DataMember = Table.Participations.ToString();

            ColumnAspectGetter(FDLVParticipations, Table.Participations);
        }

        /// <summary>
        /// Rebuilds a list's columns from its dataset table. Clear drops the old columns, then each
        /// column that ColProp marks visible becomes an OLVColumn named after the dataset column,
        /// with header text, display index, width, fill and edit settings from ColProp, and a check
        /// box when it holds bools. For Shapes, Id and ModeId are skipped, and Component, Node,
        /// Direction, Real and Imag get indexes 0 to 4. Exceptions are only logged, which leaves
        /// the columns built so far.
        /// </summary>
        private void ColumnProperties(FastDataListView aFDLV, Table aTable)
        {
            try
            {
                if (aFDLV == null || ModePropertiesDB == null)
                {
                    return;
                }

                aFDLV.Clear();

                foreach (DataColumn column in ModePropertiesDB.ModePropertiesDataSet.Tables[aTable.ToString()].Columns)
                {
                    string columnName = column.ColumnName;

                    if (ColProp.Visible(aTable, columnName))
                    {
                        OLVColumn olvColumn = new OLVColumn
                        {
                            Name = columnName,
                            AspectName = columnName,
                            Text = ColProp.Text(aTable, columnName),
                            CheckBoxes = column.DataType == typeof(bool),
                            DisplayIndex = ColProp.Index(aTable, columnName),
                            Width = ColProp.Width(aTable, columnName),
                            FillsFreeSpace = ColProp.FillFreeSpace(aTable, columnName),
                        };
                        olvColumn.AutoResize(ColProp.AutoResize(aTable, columnName));
                        olvColumn.Sortable = true;
                        olvColumn.IsEditable = ColProp.Editable(aTable, columnName);
                        olvColumn.IsVisible = true;

                        // Adding to both AllColumns and Columns keeps the full column set and the
                        // shown set in step.
                        aFDLV.AllColumns.Add(olvColumn);
                        aFDLV.Columns.Add(olvColumn);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        private void ColumnAspectGetter(FastDataListView aFDLV, Table aTable)
        {
            foreach (DataColumn column in ModePropertiesDB.ModePropertiesDataSet.Tables[aTable.ToString()].Columns)
            {
                string columnName = column.ColumnName;

                if (ColProp.Visible(aTable, columnName))
                {
                    // Each column is looked up by the header text from ColProp, the same text
                    // ColumnProperties gave it; for Shapes, the column headed "Direction" gets
                    // AspectGetterDirection.
                    OLVColumn column1 = aFDLV.GetColumn(ColProp.Text(aTable, columnName));

                    if (AspectGetterCollection.ContainsKey(aTable) && AspectGetterCollection[aTable].ContainsKey(columnName))
                    {
                        column1.AspectGetter = AspectGetterCollection[aTable][columnName];
                    }
                }
            }
        }

        #endregion

        #region Helpers

        private void SetFormCaption(string aCaption)
        {
            Text = aCaption;
        }

        #endregion

        #region Aspect Getter

        private static string AspectGetterComponent(object o)   // Component
        {
            DataRow row = (o as DataRowView).Row;

            return (string) row[ShapesColumns._Component.ToString()];
        }

        private static string AspectGetterNode(object o)        // Node
        {
            DataRow row = (o as DataRowView).Row;

            // The Node value must be stored as a long, because unboxing fails for any other type.
            return ((long)row[ShapesColumns._Node.ToString()]).ToString();
        }

        private static string AspectGetterDirection(object o)   // Direction
        {
            DataRow row = (o as DataRowView).Row;
            // Uses the Shapes column name for rows of both tables; this works for Participations
            // rows because both enum members turn into the same name string.
            string directionColumnName = ShapesColumns._Direction.ToString();
            string direction = row[directionColumnName].ToString();

            // The raw direction value is turned into display text by TypeMapping, keyed by the
            // column name.
            return TypeMapping.TypeToText(directionColumnName, direction);
        }

        private static string AspectGetterReal(object o)        // Real
        {
            return AspectGetterHelperDouble(o, ShapesColumns._Real.ToString());
        }

        private static string AspectGetterImag(object o)        // Imag
        {
            return AspectGetterHelperDouble(o, ShapesColumns._Imag.ToString());
        }

        private static string AspectGetterHelperDouble(object o, string aColumnName)
        {
            DataRow row = (o as DataRowView).Row;

            // Unboxes the cell as a double and formats it with the current culture.
            return ((double) row[aColumnName]).ToString();
        }

        #endregion

        #region Command Functions

        private void CmdClose()
        {
            // Closing raises FormClosed, which runs OnFormClosed.
            Close();
        }

        private void CmdHelp()
        {
            // Errors from opening the manual are only logged, so they do not reach the button or
            // key handler.
            try
            {
                ShowManual.Show();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        #endregion
    }
}
