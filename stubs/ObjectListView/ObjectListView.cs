// Stand-in for the list controls of the ObjectListView library (namespace BrightIdeasSoftware), which
// no registry serves: ObjectListView, its fast and data-bound forms and OLVColumn, written over
// WinForms' ListView with only the members the project browser (ProjectBrowser) calls. A list shows its model
// objects (set directly or taken from a bound DataView/DataTable) through the columns' aspects,
// filtered by ModelFilter, with check boxes, sorting and cell editing by a text box.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	public class OLVColumn : ColumnHeader
	{
		public OLVColumn() { }
		public OLVColumn(string title, string aspectName) { Text = title; AspectName = aspectName; }
		public string AspectName { get; set; }
		public AspectGetterDelegate AspectGetter { get; set; }
		public AspectPutterDelegate AspectPutter { get; set; }
		public AspectToStringConverterDelegate AspectToStringConverter { get; set; }
		/// <summary>
		/// In this stub ImageGetter and Renderer are only stored, so cells show no images and the
		/// base ListView draws them; the library draws the image that ImageGetter returns and draws
		/// cells through the Renderer.
		/// </summary>
		public ImageGetterDelegate ImageGetter { get; set; }
		public bool IsEditable { get; set; } = true;
		public bool IsVisible { get; set; } = true;
		public bool IsTileViewColumn { get; set; }
		public bool Sortable { get; set; } = true;
		public bool Groupable { get; set; } = true;
		public bool UseFiltering { get; set; } = true;
		public bool CheckBoxes { get; set; }
		public bool TriStateCheckBoxes { get; set; }
		/// <summary>
		/// HeaderCheckBox and HeaderCheckState are only stored here, and HeaderCheckBoxChanging is
		/// never raised, unlike the library, which draws a check box in the column header and
		/// raises that event when the user clicks it.
		/// </summary>
		public bool HeaderCheckBox { get; set; }
		public bool HeaderCheckBoxUpdatesRowCheckBoxes { get; set; } = true;
		public CheckState HeaderCheckState { get; set; }
		public bool FillsFreeSpace { get; set; }
		public bool CellEditUseWholeCell { get; set; }
		public bool AutoCompleteEditor { get; set; } = true;
		public HorizontalAlignment? HeaderTextAlign { get; set; }
		public Type DataType { get; set; }
		public int MinimumWidth { get; set; } = -1;
		public int MaximumWidth { get; set; } = -1;
		public IRenderer Renderer { get; set; }
		public Control CellEditor { get; set; }
		public string ToolTipText { get; set; }
		public int LastDisplayIndex { get; set; } = -1;
		public new ObjectListView ListView => base.ListView as ObjectListView;

		public object GetValue(object rowObject)
		{
			if (rowObject == null) return null;
			if (AspectGetter != null) return AspectGetter(rowObject);
			return GetAspectByName(rowObject);
		}

		/// <summary>
		/// This stub looks up AspectName only as a DataRow or DataRowView column, a dictionary key
		/// or a single property, so a dotted name such as a property of a property gives null; the
		/// library also follows dotted paths and reads fields and methods.
		/// </summary>
		public object GetAspectByName(object rowObject)
		{
			if (rowObject == null || string.IsNullOrEmpty(AspectName)) return null;
			switch (rowObject)
			{
				case DataRowView view: return view.Row.Table.Columns.Contains(AspectName) ? view[AspectName] : null;
				case DataRow row: return row.Table.Columns.Contains(AspectName) && row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached ? row[AspectName] : null;
				case IDictionary dictionary: return dictionary.Contains(AspectName) ? dictionary[AspectName] : null;
			}
			var property = TypeDescriptor.GetProperties(rowObject).Find(AspectName, true);
			return property?.GetValue(rowObject);
		}

		public string GetStringValue(object rowObject) => ValueToString(GetValue(rowObject));

		public string ValueToString(object value)
		{
			if (AspectToStringConverter != null) return AspectToStringConverter(value) ?? string.Empty;
			if (value == null || value == DBNull.Value) return string.Empty;
			return value.ToString();
		}

		public void PutValue(object rowObject, object newValue)
		{
			if (AspectPutter != null) { AspectPutter(rowObject, newValue); return; }
			if (string.IsNullOrEmpty(AspectName)) return;
			switch (rowObject)
			{
				case DataRowView view: view[AspectName] = newValue ?? DBNull.Value; return;
				case DataRow row: row[AspectName] = newValue ?? DBNull.Value; return;
			}
			var property = TypeDescriptor.GetProperties(rowObject).Find(AspectName, true);
			property?.SetValue(rowObject, newValue);
		}
	}

	public class OLVListItem : ListViewItem
	{
		public OLVListItem(object rowObject) { RowObject = rowObject; }
		public object RowObject { get; set; }
		public bool Enabled { get; set; } = true;
		public CheckState CheckState
		{
			get => (ListView as ObjectListView)?.GetCheckState(RowObject) ?? (Checked ? CheckState.Checked : CheckState.Unchecked);
			set => (ListView as ObjectListView)?.SetCheckState(RowObject, value);
		}
		public OLVListSubItem GetSubItem(int index) => index >= 0 && index < SubItems.Count ? SubItems[index] as OLVListSubItem : null;
		public new bool Selected { get => base.Selected; set => base.Selected = value; }
	}

	public class OLVListSubItem : ListViewItem.ListViewSubItem
	{
		public object ModelValue { get; set; }
	}

	public class ObjectListView : ListView, ISupportInitialize
	{
		public enum CellEditActivateMode { None, SingleClick, DoubleClick, F2Only, SingleClickAlways }
		public enum ColumnSelectBehaviour { None, InlineMenu, Submenu, ModelDialog }

		private ArrayList objects = new ArrayList();
		private IModelFilter modelFilter;
		private OLVColumn sortColumn;
		private SortOrder sortOrder = SortOrder.None;
		private TextBox editor;
		private CellEditEventArgs editArgs;

		public ObjectListView()
		{
			View = View.Details;
			FullRowSelect = true;
			base.HideSelection = false;
			SmallImageList = new ImageList();
		}

		#region Events
		public event CellEditEventHandler CellEditStarting;
		public event CellEditEventHandler CellEditValidating;
		public event CellEditEventHandler CellEditFinishing;
		public event CellEditEventHandler CellEditFinished;
		public event EventHandler<FormatRowEventArgs> FormatRow;
		public event EventHandler<FormatCellEventArgs> FormatCell;
		public event EventHandler<CellClickEventArgs> CellClick;
		public event EventHandler<CellRightClickEventArgs> CellRightClick;
		public event EventHandler<CellOverEventArgs> CellOver;
		public event EventHandler<OlvDropEventArgs> CanDrop;
		public event EventHandler<OlvDropEventArgs> Dropped;
		public event EventHandler<ItemsChangedEventArgs> ItemsChanged;
		public event EventHandler<HeaderCheckBoxChangingEventArgs> HeaderCheckBoxChanging;
		public event EventHandler SelectionChanged;
		public event ColumnClickEventHandler ColumnRightClick;
		#endregion

		#region Properties
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
		public CellEditActivateMode CellEditActivation { get; set; }
		public bool CellEditUseWholeCell { get; set; }
		public bool UseCellFormatEvents { get; set; }
		public bool UseFiltering { get; set; }
		/// <summary>
		/// UseHotItem, UseTranslucentHotItem, UseOverlays, UseNotifyPropertyChanged, the
		/// right-click menu flags and the selection colours below are only stored in this stub; the
		/// library acts on them with hot-row highlighting, overlays, refreshes on PropertyChanged,
		/// filter and column menus and its own selection colours.
		/// </summary>
		public bool UseHotItem { get; set; }
		public bool UseTranslucentHotItem { get; set; }
		public bool UseOverlays { get; set; }
		public bool UseNotifyPropertyChanged { get; set; }
		public bool ShowFilterMenuOnRightClick { get; set; }
		public bool ShowCommandMenuOnRightClick { get; set; }
		public bool SelectColumnsOnRightClick { get; set; }
		public bool SelectColumnsMenuStaysOpen { get; set; }
		public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
		public bool RenderNonEditableCheckboxesAsDisabled { get; set; }
		public bool TriStateCheckBoxes { get; set; }
		public bool IsSimpleDragSource { get; set; }
		public bool IsSimpleDropSink { get; set; }
		public object DragSource { get; set; }
		/// <summary>
		/// Here Frozen only stops a DataListView from rebuilding when its bound view changes, and
		/// setting it back to false rebuilds nothing; the library suspends all list updates while
		/// frozen and rebuilds the list when it is unfrozen.
		/// </summary>
		public bool Frozen { get; set; }
		/// <summary>The list keeps its own row order (sorted by PrimarySortColumn), so the ListView's own text sort stays off.</summary>
		public new SortOrder Sorting { get; set; }
		public Color SelectedBackColor { get; set; }
		public Color SelectedForeColor { get; set; }
		public Color UnfocusedSelectedBackColor { get; set; }
		public Color UnfocusedSelectedForeColor { get; set; }
		public FilterMenuBuilder FilterMenuBuildStrategy { get; set; } = new FilterMenuBuilder();
		public CheckStateGetterDelegate CheckStateGetter { get; set; }
		public CheckStatePutterDelegate CheckStatePutter { get; set; }
		/// <summary>The list draws its own items in the library; here the ListView does.</summary>
		public new bool VirtualMode { get; set; }
		public OLVColumn PrimarySortColumn { get => sortColumn; set => sortColumn = value; }
		/// <summary>
		/// SecondarySortColumn is only stored, and SortModels orders by the primary column alone;
		/// the library uses this column to break ties.
		/// </summary>
		public OLVColumn SecondarySortColumn { get; set; }
		public Control CellEditor => editor;
		public bool IsCellEditing => editor != null;
		public bool UseFilterIndicator { get; set; }
		public bool ShowImagesOnSubItems { get; set; }
		public bool OwnerDrawnHeader { get; set; }
		public bool CopySelectionOnControlCUsesDragSource { get; set; }
		public bool SelectAllOnControlA { get; set; } = true;
		public bool HasCollapsibleGroups { get; set; }
		public SortOrder LastSortOrder => sortOrder;
		public int HotRowIndex { get; private set; } = -1;
		public int HotColumnIndex { get; private set; } = -1;

		public int SelectedIndex
		{
			get => SelectedIndices.Count == 1 ? SelectedIndices[0] : -1;
			set { SelectedIndices.Clear(); if (value >= 0 && value < Items.Count) Items[value].Selected = true; }
		}

		public virtual object FocusedObject
		{
			get => (FocusedItem as OLVListItem)?.RowObject;
			set { var item = ModelToItem(value); if (item != null) item.Focused = true; }
		}

		public List<ColumnHeader> ColumnsInDisplayOrder => Columns.Cast<ColumnHeader>().OrderBy(x => x.DisplayIndex).ToList();

		public int TopItemIndex
		{
			get => TopItem?.Index ?? -1;
			set { if (value >= 0 && value < Items.Count) TopItem = Items[value]; }
		}

		/// <summary>A column that FillsFreeSpace takes the width the other columns leave.</summary>
		protected override void OnClientSizeChanged(EventArgs e)
		{
			base.OnClientSizeChanged(e);
			// This stub widens only the first FillsFreeSpace column; the library shares the free
			// width among all such columns in proportion to their FreeSpaceProportion.
			var fill = Columns.OfType<OLVColumn>().FirstOrDefault(x => x.FillsFreeSpace);
			if (fill != null) fill.Width = Math.Max(fill.MinimumWidth, ClientSize.Width - Columns.OfType<OLVColumn>().Where(x => x != fill).Sum(x => x.Width));
		}

		/// <summary>Filters by ModelFilter again.</summary>
		public virtual void UpdateColumnFiltering() => BuildList(true);

		public Rectangle CalculateCellBounds(OLVListItem item, int subItemIndex)
		{
			if (item == null) return Rectangle.Empty;
			return subItemIndex >= 0 && subItemIndex < item.SubItems.Count ? item.SubItems[subItemIndex].Bounds : item.Bounds;
		}

		public IModelFilter ModelFilter
		{
			get => modelFilter;
			set { modelFilter = value; if (UseFiltering && IsHandleCreated) BuildList(true); }
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual IEnumerable Objects { get => objects; set => SetObjects(value); }

		public virtual IEnumerable ObjectsForClustering => Objects;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual object SelectedObject
		{
			get => SelectedIndices.Count == 1 ? GetModelObject(SelectedIndices[0]) : null;
			set => SelectObject(value, true);
		}

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual IList SelectedObjects
		{
			get => SelectedIndices.Cast<int>().Select(GetModelObject).ToList();
			set => SelectObjects(value);
		}
		#endregion

		#region Objects
		public virtual void SetObjects(IEnumerable collection)
		{
			int oldCount = objects.Count;
			objects = collection == null ? new ArrayList() : new ArrayList(collection.Cast<object>().ToList());
			BuildList(false);
			ItemsChanged?.Invoke(this, new ItemsChangedEventArgs(oldCount, objects.Count));
		}

		public virtual void RemoveObjects(ICollection modelObjects)
		{
			if (modelObjects == null) return;
			foreach (object model in modelObjects) objects.Remove(model);
			BuildList(true);
		}

		public virtual void ClearObjects() => SetObjects(null);

		protected IList ObjectList => objects;

		public virtual void BuildList() => BuildList(true);

		public virtual void BuildList(bool shouldPreserveState)
		{
			var selected = shouldPreserveState ? SelectedObjects : new ArrayList();
			BeginUpdate();
			try
			{
				Items.Clear();
				if (Columns.Count == 0) ShowVisibleColumns();
				Items.AddRange(ModelsToShow().Select(MakeListItem).ToArray());
			}
			finally { EndUpdate(); }
			if (selected.Count > 0) SelectObjects(selected);
		}

		/// <summary>The models the list shows, filtered and sorted, in display order.</summary>
		protected virtual IEnumerable<object> ModelsToShow() => SortModels(objects.Cast<object>().Where(IsIncluded).ToList());

		protected bool IsIncluded(object model) => !UseFiltering || modelFilter == null || modelFilter.Filter(model);

		protected virtual List<object> SortModels(List<object> models)
		{
			if (sortColumn == null || sortOrder == SortOrder.None) return models;
			var sorted = models.OrderBy(x => sortColumn.GetValue(x), ModelValueComparer.Instance).ToList();
			if (sortOrder == SortOrder.Descending) sorted.Reverse();
			return sorted;
		}

		protected virtual OLVListItem MakeListItem(object model)
		{
			var item = new OLVListItem(model);
			FillInValues(item, model);
			return item;
		}

		protected virtual string ItemText(OLVColumn column, object model) => column.GetStringValue(model);

		protected void FillInValues(OLVListItem item, object model)
		{
			var columns = Columns.Cast<ColumnHeader>().OfType<OLVColumn>().ToList();
			item.SubItems.Clear();
			for (int i = 0; i < columns.Count; i++)
			{
				var sub = new OLVListSubItem { ModelValue = columns[i].GetValue(model), Text = ItemText(columns[i], model) };
				if (i == 0) { item.Text = sub.Text; item.SubItems[0] = sub; }
				else item.SubItems.Add(sub);
			}
			if (CheckBoxes) item.Checked = GetCheckState(model) == CheckState.Checked;
			if (FormatRow != null || (UseCellFormatEvents && FormatCell != null))
			{
				var rowArgs = new FormatRowEventArgs { ListView = this, Item = item, RowIndex = Items.Count, DisplayIndex = Items.Count, UseCellFormatEvents = UseCellFormatEvents };
				FormatRow?.Invoke(this, rowArgs);
				if (rowArgs.UseCellFormatEvents && FormatCell != null)
				{
					item.UseItemStyleForSubItems = false;
					for (int i = 0; i < columns.Count; i++)
					{
						FormatCell(this, new FormatCellEventArgs { ListView = this, Item = item, RowIndex = rowArgs.RowIndex, ColumnIndex = i, Column = columns[i], SubItem = item.GetSubItem(i) });
					}
				}
			}
		}

		public virtual void RefreshObject(object modelObject) => RefreshObjects(new[] { modelObject });

		public virtual void RefreshObjects(IList modelObjects)
		{
			if (modelObjects == null) return;
			foreach (object model in modelObjects)
			{
				var item = ModelToItem(model);
				if (item != null) FillInValues(item, model);
			}
		}

		public virtual void ClearCachedInfo() { }
		#endregion

		#region Items and columns
		public virtual OLVListItem ModelToItem(object modelObject)
		{
			if (modelObject == null) return null;
			return Items.Cast<OLVListItem>().FirstOrDefault(x => Equals(x.RowObject, modelObject));
		}

		public virtual object GetModelObject(int index) => index >= 0 && index < Items.Count ? ((OLVListItem)Items[index]).RowObject : null;

		public virtual OLVListItem GetItem(int index) => index >= 0 && index < Items.Count ? (OLVListItem)Items[index] : null;

		public virtual int GetItemCount() => Items.Count;

		public virtual int IndexOf(object modelObject) => ModelToItem(modelObject)?.Index ?? -1;

		public virtual OLVColumn GetColumn(int index) => index >= 0 && index < Columns.Count ? Columns[index] as OLVColumn : null;

		public virtual OLVColumn GetColumn(string name) => AllColumns.FirstOrDefault(x => x.Text == name || x.AspectName == name || x.Name == name);

		/// <summary>Shows the visible columns of AllColumns, in their display order.</summary>
		public virtual void RebuildColumns()
		{
			if (AllColumns.Count == 0) AllColumns.AddRange(Columns.Cast<ColumnHeader>().OfType<OLVColumn>());
			BeginUpdate();
			try
			{
				Columns.Clear();
				ShowVisibleColumns();
			}
			finally { EndUpdate(); }
			BuildList(true);
		}

		private void ShowVisibleColumns() => Columns.AddRange(AllColumns.Where(x => x.IsVisible).OrderBy(x => x.LastDisplayIndex < 0 ? int.MaxValue : x.LastDisplayIndex).ToArray());

		public virtual void EnsureModelVisible(object modelObject) => ModelToItem(modelObject)?.EnsureVisible();

		public virtual void SelectObject(object modelObject) => SelectObject(modelObject, false);

		public virtual void SelectObject(object modelObject, bool setFocus)
		{
			var item = ModelToItem(modelObject);
			if (item == null) return;
			SelectedIndices.Clear();
			item.Selected = true;
			if (setFocus) item.Focused = true;
		}

		public virtual void SelectObjects(IList modelObjects)
		{
			SelectedIndices.Clear();
			if (modelObjects == null) return;
			foreach (object model in modelObjects)
			{
				var item = ModelToItem(model);
				if (item != null) item.Selected = true;
			}
		}

		public virtual OlvListViewHitTestInfo OlvHitTest(int x, int y)
		{
			// As in the library, a point outside the list hits nothing (Mono's HitTest throws for one above or left
			// of it, which the mouse moves give while a drag leaves the list).
			if (!ClientRectangle.Contains(x, y)) return new OlvListViewHitTestInfo(this, null, null, -1);
			var info = HitTest(x, y);
			var item = info.Item as OLVListItem;
			int columnIndex = item == null || info.SubItem == null ? -1 : item.SubItems.IndexOf(info.SubItem);
			return new OlvListViewHitTestInfo(this, item, info.SubItem as OLVListSubItem, columnIndex);
		}
		#endregion

		#region Check boxes
		public virtual CheckState GetCheckState(object modelObject)
		{
			if (CheckStateGetter != null) return CheckStateGetter(modelObject);
			return ModelToItem(modelObject)?.Checked == true ? CheckState.Checked : CheckState.Unchecked;
		}

		public virtual void SetCheckState(object modelObject, CheckState state)
		{
			var newState = CheckStatePutter != null ? CheckStatePutter(modelObject, state) : state;
			var item = ModelToItem(modelObject);
			if (item != null && item.Checked != (newState == CheckState.Checked)) { settingCheck = true; item.Checked = newState == CheckState.Checked; settingCheck = false; }
		}

		private bool settingCheck;
		// The base list raises the mouse down before it toggles the check box, and toggles it on
		// the second press of a double click too; as in the library, a double click opens the
		// row and leaves its check as it is.
		private int mouseDownClicks;
		// As in the library, a press on a row of the selection keeps the selection for a drag; the base
		// list selects the pressed row alone (which a click without a drag leaves).
		private IList pressedSelection;
		protected override void OnMouseDown(MouseEventArgs e)
		{
			mouseDownClicks = e.Clicks;
			pressedSelection = e.Button == MouseButtons.Left && ModifierKeys == Keys.None && OlvHitTest(e.X, e.Y).Item?.Selected == true ? SelectedObjects : null;
			base.OnMouseDown(e);
		}

		// Nor is the row's ItemCheck raised then (its handlers freeze the views until ItemChecked).
		protected override void OnItemCheck(ItemCheckEventArgs ice) { if (mouseDownClicks > 1) ice.NewValue = ice.CurrentValue; else base.OnItemCheck(ice); }

		protected override void OnItemChecked(ItemCheckedEventArgs e)
		{
			if (mouseDownClicks > 1) { if (e.Item is OLVListItem row) row.Checked = GetCheckState(row.RowObject) == CheckState.Checked; return; }
			if (!settingCheck && e.Item is OLVListItem item && CheckStatePutter != null)
			{
				SetCheckState(item.RowObject, item.Checked ? CheckState.Checked : CheckState.Unchecked);
			}
			base.OnItemChecked(e);
		}
		#endregion

		#region Sorting
		public virtual void Sort() => BuildList(true);
		public virtual void Sort(OLVColumn column) => Sort(column, sortColumn == column && sortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
		public virtual void Sort(OLVColumn column, SortOrder order) { sortColumn = column; sortOrder = order; BuildList(true); }
		public virtual void Sort(int columnIndex) => Sort(GetColumn(columnIndex));
		public virtual void Sort(string columnToSortName) => Sort(GetColumn(columnToSortName), SortOrder.Ascending);
		public virtual void Unsort() { sortColumn = null; sortOrder = SortOrder.None; BuildList(true); }

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			base.OnColumnClick(e);
			var column = GetColumn(e.Column);
			if (column != null && column.Sortable) Sort(column);
		}

		private sealed class ModelValueComparer : IComparer<object>
		{
			public static readonly ModelValueComparer Instance = new ModelValueComparer();
			public int Compare(object x, object y)
			{
				if (x == DBNull.Value) x = null;
				if (y == DBNull.Value) y = null;
				if (x == null || y == null) return x == null ? (y == null ? 0 : -1) : 1;
				if (x is IComparable c && x.GetType() == y.GetType()) return c.CompareTo(y);
				return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
			}
		}
		#endregion

		#region Cell editing
		public virtual void StartCellEdit(OLVListItem item, int subItemIndex)
		{
			var column = GetColumn(subItemIndex);
			if (item == null || column == null || !column.IsEditable) return;
			FinishCellEdit();
			var bounds = CalculateCellBounds(item, subItemIndex);
			editor = new TextBox { Bounds = bounds, Text = column.GetStringValue(item.RowObject) };
			editArgs = new CellEditEventArgs(column, editor, bounds, item, subItemIndex);
			CellEditStarting?.Invoke(this, editArgs);
			if (editArgs.Cancel) { editor.Dispose(); editor = null; editArgs = null; return; }
			// Editing always uses a TextBox here: a control that a CellEditStarting handler puts
			// in Control is dropped unless it is a TextBox, and the edited value reaches PutValue
			// as text; the library keeps any control the handler sets, picks its default editor by
			// data type and reads the value from that control.
			editor = editArgs.Control as TextBox ?? editor;
			editor.LostFocus += (s, e) => FinishCellEdit();
			editor.KeyDown += (s, e) =>
			{
				if (e.KeyCode == Keys.Enter) { FinishCellEdit(); e.Handled = true; }
				else if (e.KeyCode == Keys.Escape) { CancelCellEdit(); e.Handled = true; }
			};
			Controls.Add(editor);
			editor.Focus();
		}

		public virtual void FinishCellEdit()
		{
			if (editor == null || editArgs == null) return;
			var args = new CellEditEventArgs(editArgs.Column, editor, editArgs.CellBounds, editArgs.ListViewItem, editArgs.SubItemIndex) { NewValue = editor.Text };
			CellEditValidating?.Invoke(this, args);
			// As in the library, the value is read again once validated (a validator may set the text back);
			// the edit has ended meanwhile if the editor lost its focus to a message the validator showed.
			if (args.Cancel || editor == null) return;
			args.NewValue = editor.Text;
			CellEditFinishing?.Invoke(this, args);
			if (!args.Cancel)
			{
				args.Column.PutValue(args.RowObject, args.NewValue);
				RefreshObject(args.RowObject);
			}
			EndCellEdit();
			CellEditFinished?.Invoke(this, args);
		}

		public virtual void CancelCellEdit()
		{
			if (editor == null || editArgs == null) return;
			var args = new CellEditEventArgs(editArgs.Column, editor, editArgs.CellBounds, editArgs.ListViewItem, editArgs.SubItemIndex) { Cancel = true };
			CellEditFinishing?.Invoke(this, args);
			EndCellEdit();
			CellEditFinished?.Invoke(this, args);
		}

		private void EndCellEdit()
		{
			var e = editor; editor = null; editArgs = null;
			if (e != null) { Controls.Remove(e); e.Dispose(); }
			Focus();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// F2 is taken before the base class, whose type-ahead search reads it as a letter.
			if (e.KeyCode == Keys.F2 && CellEditActivation != CellEditActivateMode.None && SelectedIndices.Count > 0)
			{
				StartCellEdit(GetItem(SelectedIndices[0]), 0);
				e.Handled = true;
			}
			base.OnKeyDown(e);
		}
		#endregion

		#region Mouse and drag and drop
		private T CellArgs<T>(MouseEventArgs e) where T : CellEventArgs, new()
		{
			var hit = OlvHitTest(e.X, e.Y);
			return new T { ListView = this, Model = hit.RowObject, RowIndex = hit.RowIndex, ColumnIndex = hit.ColumnIndex, Column = hit.Column, Location = e.Location, ModifierKeys = Control.ModifierKeys, Item = hit.Item, SubItem = hit.SubItem, HitTest = hit };
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			if (e.Button == MouseButtons.Left)
			{
				var args = CellArgs<CellClickEventArgs>(e);
				args.ClickCount = 1;
				CellClick?.Invoke(this, args);
				if (!args.Handled && args.Item != null && args.Column != null && (CellEditActivation == CellEditActivateMode.SingleClick || CellEditActivation == CellEditActivateMode.SingleClickAlways))
					StartCellEdit(args.Item, args.ColumnIndex);
			}
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			var args = CellArgs<CellClickEventArgs>(e);
			args.ClickCount = 2;
			CellClick?.Invoke(this, args);
			if (!args.Handled && args.Item != null && args.Column != null && CellEditActivation == CellEditActivateMode.DoubleClick)
				StartCellEdit(args.Item, args.ColumnIndex);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			mouseDownClicks = 0;
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right)
			{
				var args = CellArgs<CellRightClickEventArgs>(e);
				CellRightClick?.Invoke(this, args);
				if (args.Item == null && ColumnRightClick != null) ColumnRightClick(this, new ColumnClickEventArgs(ColumnAt(e.X)));
				if (!args.Handled && args.MenuStrip != null) args.MenuStrip.Show(this, e.Location);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			var args = CellArgs<CellOverEventArgs>(e);
			HotRowIndex = args.RowIndex;
			HotColumnIndex = args.ColumnIndex;
			CellOver?.Invoke(this, args);
		}

		private int ColumnAt(int x)
		{
			int left = 0;
			foreach (ColumnHeader column in ColumnsInDisplayOrder)
			{
				if (x < left + column.Width) return column.Index;
				left += column.Width;
			}
			return -1;
		}

		protected override void OnItemDrag(ItemDragEventArgs e)
		{
			if (pressedSelection != null) SelectObjects(pressedSelection);
			pressedSelection = null;
			base.OnItemDrag(e);
			// A drag begun by an ItemDrag handler has ended when the button is up: none starts again.
			if (IsSimpleDragSource && SelectedObjects.Count > 0 && Control.MouseButtons != MouseButtons.None)
				DoDragDrop(new DataObject(typeof(IList).FullName, SelectedObjects), DragDropEffects.Copy | DragDropEffects.Move);
		}

		private OlvDropEventArgs DropArgs(DragEventArgs e)
		{
			var point = PointToClient(new Point(e.X, e.Y));
			var hit = OlvHitTest(point.X, point.Y);
			return new OlvDropEventArgs { DragEventArgs = e, ListView = this, DropTargetItem = hit.Item, DropTargetIndex = hit.RowIndex, Effect = DragDropEffects.None };
		}

		protected override void OnDragEnter(DragEventArgs e) { base.OnDragEnter(e); OnDragOver(e); }

		protected override void OnDragOver(DragEventArgs e)
		{
			base.OnDragOver(e);
			if (!IsSimpleDropSink) return;
			var args = DropArgs(e);
			CanDrop?.Invoke(this, args);
			e.Effect = args.Effect;
		}

		protected override void OnDragDrop(DragEventArgs e)
		{
			base.OnDragDrop(e);
			if (!IsSimpleDropSink) return;
			var args = DropArgs(e);
			args.Effect = e.Effect;
			Dropped?.Invoke(this, args);
		}

		// As in the library, SelectionChanged comes once the selection has settled (at the next idle),
		// not for each row a click selects or deselects on the way.
		bool selectionChangedPending;

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			if (selectionChangedPending) return;
			selectionChangedPending = true;
			Application.Idle += RaiseSelectionChanged;
		}

		void RaiseSelectionChanged(object sender, EventArgs e)
		{
			Application.Idle -= RaiseSelectionChanged;
			// Mono raises Idle on whichever thread pumps messages (a waiting window's, say): the
			// event is raised on the list's own thread, as the library's is.
			if (InvokeRequired && !IsDisposed) { BeginInvoke((EventHandler)RaiseSelectionChanged, sender, e); return; }
			selectionChangedPending = false;
			if (!IsDisposed) SelectionChanged?.Invoke(this, EventArgs.Empty);
		}
		#endregion

		#region ISupportInitialize
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { if (AllColumns.Count == 0) AllColumns.AddRange(Columns.Cast<ColumnHeader>().OfType<OLVColumn>()); }
		#endregion
	}

	/// <summary>
	/// An empty subclass that lists its objects just as ObjectListView does, whereas the library's
	/// virtual list runs in virtual mode and fetches rows on demand from a data source.
	/// </summary>
	public class VirtualObjectListView : ObjectListView { }

	/// <summary>A value with the text a combo box cell editor shows for it.</summary>
	public class ComboBoxItem
	{
		public ComboBoxItem(object key, string description) { Key = key; Description = description; }
		public object Key { get; }
		public string Description { get; }
		public override string ToString() => Description;
	}

	/// <summary>The cell editor of a boolean column: a combo box of True and False.</summary>
	public class BooleanCellEditor : ComboBox
	{
		public BooleanCellEditor()
		{
			DropDownStyle = ComboBoxStyle.DropDownList;
			ValueMember = "Key";
			DisplayMember = "Description";
			DataSource = new ArrayList { new ComboBoxItem(false, "false"), new ComboBoxItem(true, "true") };
		}
	}

	/// <summary>Bound to data here too, so that FastDataListView is one, as in the library.</summary>
	public class FastObjectListView : DataListView { }

	/// <summary>A list bound to a DataView, DataTable or DataSet member; its model objects are DataRowViews.</summary>
	public class DataListView : ObjectListView
	{
		private object dataSource;
		private string dataMember = string.Empty;
		private DataView boundView;

		public bool AutoGenerateColumns { get; set; } = true;

		[Category("Data"), AttributeProvider(typeof(IListSource))]
		public virtual object DataSource { get => dataSource; set { dataSource = value; Rebind(); } }

		[Category("Data"), DefaultValue("")]
		public virtual string DataMember { get => dataMember; set { dataMember = value ?? string.Empty; Rebind(); } }

		private void Rebind()
		{
			if (boundView != null) boundView.ListChanged -= BoundViewListChanged;
			boundView = ViewOf(dataSource, dataMember);
			if (boundView != null)
			{
				boundView.ListChanged += BoundViewListChanged;
				if (AutoGenerateColumns && AllColumns.Count == 0 && Columns.Count == 0) GenerateColumns(boundView.Table);
			}
			SetObjects(boundView?.Cast<DataRowView>().ToList());
		}

		private void BoundViewListChanged(object sender, ListChangedEventArgs e)
		{
			if (Frozen) return;
			SetObjects(boundView?.Cast<DataRowView>().ToList());
		}

		private static DataView ViewOf(object source, string member)
		{
			switch (source)
			{
				case DataView view: return view;
				case DataTable table: return table.DefaultView;
				case DataSet set: return !string.IsNullOrEmpty(member) && set.Tables.Contains(member) ? set.Tables[member].DefaultView : (set.Tables.Count > 0 ? set.Tables[0].DefaultView : null);
				case BindingSource binding: return binding.List as DataView ?? ViewOf(binding.DataSource, binding.DataMember);
				default: return null;
			}
		}

		private void GenerateColumns(DataTable table)
		{
			foreach (DataColumn column in table.Columns)
			{
				var olvColumn = new OLVColumn(column.Caption, column.ColumnName);
				AllColumns.Add(olvColumn);
				Columns.Add(olvColumn);
			}
		}
	}

	public class FastDataListView : FastObjectListView { }
}
