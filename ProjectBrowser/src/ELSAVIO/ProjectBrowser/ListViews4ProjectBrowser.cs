using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common;

namespace BrightIdeasSoftware
{
    /// <summary>
    /// The project browser's list: a right click beside the rows offers the column commands that
    /// the browser hands in with ExternalActions.
    /// </summary>
    public class FastDataListView4ProjectBrowser : FastDataListView
    {
        private static Action ShowModifyColumns_;
        private static Action LoadFormat_;
        private static Action SaveFormat_;

        public static void ExternalActions(Action showModifyColumns, Action loadFormat, Action saveFormat)
        {
            ShowModifyColumns_ = showModifyColumns;
            LoadFormat_ = loadFormat;
            SaveFormat_ = saveFormat;
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right || OlvHitTest(e.X, e.Y).Item != null || ShowModifyColumns_ == null)
                return;
            var menu = new ContextMenuStrip();
            menu.Items.Add("Modify columns...", null, (s, a) => ShowModifyColumns_());
            menu.Items.Add("Load format...", null, (s, a) => LoadFormat_?.Invoke());
            menu.Items.Add("Save format...", null, (s, a) => SaveFormat_?.Invoke());
            menu.Show(this, e.Location);
        }
    }

    /// <summary>
    /// The measurements editor's lists.
    /// </summary>
    public class FastDataListView4MeasurementsEditor : FastDataListView
    {
    }

    /// <summary>
    /// The project browser's trees: the master project is shown first, the read-only projects
    /// after it.
    /// </summary>
    public class TreeListView4ProjectBrowser : TreeListView
    {
        public void SortAsRequired()
        {
            List<object> roots = Roots.Cast<object>().ToList();
            Roots = roots.OrderBy(x => x is DataRow row && PBCfg.IsMaster(row) ? 0 : 1).ToList();
        }
    }

    /// <summary>
    /// The filter menu of the project browser's lists.
    /// </summary>
    public class FilterMenuBuilder4ProjectBrowser : FilterMenuBuilder
    {
    }
}
