// Stand-in for the delegates, enums and event-argument classes of the ObjectListView library
// (namespace BrightIdeasSoftware), which no registry serves: only the ones the project browser (ProjectBrowser)
// and CALDAZA.SOLROTOR.CommonAnalyzer name.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public delegate string AspectToStringConverterDelegate(object value);
	public delegate object AspectGetterDelegate(object rowObject);
	public delegate void AspectPutterDelegate(object rowObject, object newValue);
	public delegate object ImageGetterDelegate(object rowObject);
	public delegate CheckState CheckStateGetterDelegate(object rowObject);
	public delegate CheckState CheckStatePutterDelegate(object rowObject, CheckState newValue);
	public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

	public enum HitTestLocationEx { LVHT_NOWHERE = 0x01, LVHT_ONITEMICON = 0x02, LVHT_ONITEMLABEL = 0x04, LVHT_ONITEMSTATEICON = 0x08, LVHT_ONITEM = 0x0E }

	/// <summary>What a point of the list lies on.</summary>
	public class OlvListViewHitTestInfo
	{
		public OlvListViewHitTestInfo(ObjectListView listView, OLVListItem item, OLVListSubItem subItem, int columnIndex)
		{
			ListView = listView; Item = item; SubItem = subItem; ColumnIndex = columnIndex;
			// This stub reports the label for any point on an item, and nowhere when there is no
			// item, while the library reports the part actually hit, such as the icon or the check
			// box.
			Location = item == null ? ListViewHitTestLocations.None : ListViewHitTestLocations.Label;
			HitTestLocationEx = item == null ? HitTestLocationEx.LVHT_NOWHERE : HitTestLocationEx.LVHT_ONITEMLABEL;
		}
		public ObjectListView ListView { get; }
		public OLVListItem Item { get; }
		public OLVListSubItem SubItem { get; }
		public int ColumnIndex { get; }
		public int RowIndex => Item == null ? -1 : Item.Index;
		public ListViewHitTestLocations Location { get; }
		public HitTestLocationEx HitTestLocationEx { get; set; }
		public object RowObject => Item?.RowObject;
		public OLVColumn Column => ListView == null || ColumnIndex < 0 || ColumnIndex >= ListView.Columns.Count ? null : ListView.GetColumn(ColumnIndex);
	}

	public class CellEditEventArgs : EventArgs
	{
		public CellEditEventArgs(OLVColumn column, Control control, Rectangle cellBounds, OLVListItem item, int subItemIndex)
		{
			Column = column; Control = control; CellBounds = cellBounds; ListViewItem = item; SubItemIndex = subItemIndex;
			RowObject = item?.RowObject;
			Value = column?.GetValue(RowObject);
			NewValue = Value;
		}
		public bool Cancel { get; set; }
		public Control Control { get; set; }
		public OLVColumn Column { get; }
		public object RowObject { get; }
		public OLVListItem ListViewItem { get; }
		public OLVListSubItem SubItem => ListViewItem?.GetSubItem(SubItemIndex);
		public int SubItemIndex { get; }
		public object Value { get; }
		public object NewValue { get; set; }
		public Rectangle CellBounds { get; }
	}

	public class CellEventArgs : EventArgs
	{
		public ObjectListView ListView { get; internal set; }
		public object Model { get; internal set; }
		public int RowIndex { get; internal set; } = -1;
		public int ColumnIndex { get; internal set; } = -1;
		public OLVColumn Column { get; internal set; }
		public Point Location { get; internal set; }
		public Keys ModifierKeys { get; internal set; }
		public OLVListItem Item { get; internal set; }
		public OLVListSubItem SubItem { get; internal set; }
		public OlvListViewHitTestInfo HitTest { get; internal set; }
		public bool Handled { get; set; }
	}
	public class CellClickEventArgs : CellEventArgs { public int ClickCount { get; internal set; } }
	public class CellRightClickEventArgs : CellEventArgs { public ContextMenuStrip MenuStrip { get; set; } }
	public class CellOverEventArgs : CellEventArgs { }

	public class FormatRowEventArgs : EventArgs
	{
		public ObjectListView ListView { get; internal set; }
		public OLVListItem Item { get; internal set; }
		public object Model => Item?.RowObject;
		public int RowIndex { get; internal set; } = -1;
		public int DisplayIndex { get; internal set; } = -1;
		public bool UseCellFormatEvents { get; set; }
	}
	public class FormatCellEventArgs : FormatRowEventArgs
	{
		public int ColumnIndex { get; internal set; } = -1;
		public OLVColumn Column { get; internal set; }
		public OLVListSubItem SubItem { get; internal set; }
		public object CellValue => SubItem?.ModelValue;
	}

	public class ItemsChangedEventArgs : EventArgs
	{
		public ItemsChangedEventArgs() { }
		public ItemsChangedEventArgs(int oldObjectCount, int newObjectCount) { OldObjectCount = oldObjectCount; NewObjectCount = newObjectCount; }
		public int OldObjectCount { get; }
		public int NewObjectCount { get; }
	}

	public class HeaderCheckBoxChangingEventArgs : CancelEventArgs
	{
		public OLVColumn Column { get; internal set; }
		public CheckState NewCheckState { get; set; }
	}

	public class TreeBranchExpandedEventArgs : EventArgs
	{
		public TreeBranchExpandedEventArgs(object model, OLVListItem item) { Model = model; Item = item; }
		public object Model { get; }
		public OLVListItem Item { get; }
	}
	public class TreeBranchCollapsedEventArgs : TreeBranchExpandedEventArgs
	{
		public TreeBranchCollapsedEventArgs(object model, OLVListItem item) : base(model, item) { }
	}

	/// <summary>A drop onto a list: the drag's event args and the row under the cursor.</summary>
	public class OlvDropEventArgs : EventArgs
	{
		public DragEventArgs DragEventArgs { get; internal set; }
		public object DataObject => DragEventArgs?.Data;
		public ObjectListView ListView { get; internal set; }
		public OLVListItem DropTargetItem { get; internal set; }
		public int DropTargetIndex { get; internal set; } = -1;
		public DragDropEffects Effect { get; set; }
		public bool Handled { get; set; }
	}
}
