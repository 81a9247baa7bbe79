/*
 * Supplies ObjectListView renderers that turn cell text into display text; the static constructor
 * creates them once and read-only properties share them. The tree renderer maps a group row's text
 * using that row's owner value as the key. The list enum renderer uses the column's aspect name as
 * the key, and both pass the key through GetText to TypeMapping. The file size renderer formats
 * the text with an automatically chosen unit.
 */
using BrightIdeasSoftware;
using CALDAZA.SOLROTOR.CommonAnalyzer;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ELSAVIO.ProjectBrowser
{
    /// <summary>
    /// Shared renderer instances for the belsabex's tree and list views.
    /// </summary>
    public static class RendererObjectListView
    {
        #region renderer properties
        public static TreeEnumRenderer EnumTreeRenderer { get; private set; }
        public static ListEnumRenderer EnumListRenderer { get; private set; }
        public static ListFileSizeRenderer FileSizeListRenderer { get; private set; }
        #endregion renderer properties

        static RendererObjectListView()
        {
            EnumTreeRenderer = new TreeEnumRenderer();
            EnumListRenderer = new ListEnumRenderer();
            FileSizeListRenderer = new ListFileSizeRenderer();
        }

        #region tree view renderer
        public class TreeEnumRenderer : TreeListView.TreeRenderer
        {
            protected override string GetText()
            {
                // SubItem is null for the primary column, whose text is on the list item itself.
                string aValue = (SubItem == null) ? ListItem.Text : SubItem.Text;
                var aRow = ListItem.RowObject as DataRow;
                // For group rows the mapping key is the owner column value rather than a column
                // name; other rows show their text unchanged.
                if (PBCfg.IsAGroupDataTable(aRow)) {
                    return RendererObjectListView.GetText(PBCfg.ColumnValueAsString(aRow, _GroupsColumns._Owner.ToString()), aValue);
                }
                return aValue;
            }
            protected override void HandleHitTest(Graphics g, OlvListViewHitTestInfo hti, int x, int y)
            {
                base.HandleHitTest(g, hti, x, y);
            }
        }
        #endregion tree view renderer

        #region list view renderer
        public class ListEnumRenderer : BaseRenderer
        {
            protected override string GetText()
            {
                string aValue = (SubItem == null) ? ListItem.Text : SubItem.Text;
                return RendererObjectListView.GetText(Column.AspectName, aValue);
            }
        }

        public class ListFileSizeRenderer : BaseRenderer
        {
            protected override string GetText()
            {
                // Uses the same primary-column fallback as the other renderers before formatting.
                return FileSizeAspects.Aspect(((SubItem == null) ? ListItem.Text : SubItem.Text), FileSizeAspects.Unit.AutoAdapt);
            }
            #region private
            private static List<RecordersColumns> FileSizeAspectColumns = new List<RecordersColumns>(){
                RecordersColumns._BytesInPreBuffer, RecordersColumns._BytesInPostBuffer
            };
            #endregion private
        }
        #endregion list view renderer 

        #region public functions
        /// <summary>
        /// Maps a cell's text for the given key through TypeMapping; both enum renderers go through
        /// here.
        /// </summary>
        public static string GetText(string aColumnName, string aColumnText)
        {
            return TypeMapping.TypeToText(aColumnName, aColumnText);
        }
        #endregion public functions
    }

}
