// Stand-in for TreeListView, the renderers, model filters and the filter menu builder of the
// ObjectListView library (namespace BrightIdeasSoftware), which no registry serves; only the members
// the project browser (ProjectBrowser) calls. The tree is shown as a list of its expanded branches, each row
// indented by its depth.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
	/// <summary>
	/// Keeps expansion state in a set of models and rebuilds the whole visible list after each
	/// expand, collapse, reveal or refresh. ModelsToShow walks the filtered, sorted roots
	/// depth-first and records each shown row's parent and depth. MakeListItem turns that depth
	/// into indentation and GetParent reads the parent back, so both hold only for rows shown by
	/// the last rebuild.
	/// </summary>
	public class TreeListView : VirtualObjectListView
	{
		public delegate bool CanExpandGetterDelegate(object model);
		public delegate IEnumerable ChildrenGetterDelegate(object model);

		private readonly HashSet<object> expanded = new HashSet<object>();
		private readonly Dictionary<object, object> parents = new Dictionary<object, object>();
		private readonly Dictionary<object, int> depths = new Dictionary<object, int>();

		public TreeListView() { TreeColumnRenderer = new TreeRenderer(); }

		public event EventHandler<TreeBranchExpandedEventArgs> Expanded;
		public event EventHandler<TreeBranchCollapsedEventArgs> Collapsed;

		public CanExpandGetterDelegate CanExpandGetter { get; set; }
		public ChildrenGetterDelegate ChildrenGetter { get; set; }
		public TreeRenderer TreeColumnRenderer { get; set; }

		public virtual IEnumerable Roots { get => Objects; set => SetObjects(value); }

		public virtual IEnumerable ExpandedObjects
		{
			get => expanded.ToList();
			set { expanded.Clear(); if (value != null) foreach (object model in value) expanded.Add(model); BuildList(true); }
		}

		public override IEnumerable ObjectsForClustering => AllModels(ObjectList.Cast<object>()).ToList();

		private IEnumerable<object> AllModels(IEnumerable<object> models)
		{
			foreach (object model in models)
			{
				yield return model;
				if (CanExpand(model)) foreach (object child in AllModels(GetChildren(model).Cast<object>())) yield return child;
			}
		}

		public virtual bool CanExpand(object model) => CanExpandGetter != null && model != null && CanExpandGetter(model);

		public virtual IEnumerable GetChildren(object model) => ChildrenGetter == null || model == null ? new object[0] : (ChildrenGetter(model) ?? new object[0]);

		public virtual object GetParent(object model) => model != null && parents.TryGetValue(model, out object parent) ? parent : null;

		public virtual bool IsExpanded(object model) => model != null && expanded.Contains(model);

		public virtual void Expand(object model)
		{
			if (model == null || !CanExpand(model) || !expanded.Add(model)) return;
			BuildList(true);
			Expanded?.Invoke(this, new TreeBranchExpandedEventArgs(model, ModelToItem(model)));
		}

		public virtual void Collapse(object model)
		{
			if (model == null || !expanded.Remove(model)) return;
			BuildList(true);
			Collapsed?.Invoke(this, new TreeBranchCollapsedEventArgs(model, ModelToItem(model)));
		}

		public virtual void ToggleExpansion(object model) { if (IsExpanded(model)) Collapse(model); else Expand(model); }

		public virtual void ExpandAll()
		{
			foreach (object model in ObjectsForClustering) if (CanExpand(model)) expanded.Add(model);
			BuildList(true);
		}

		public virtual void CollapseAll() { expanded.Clear(); BuildList(true); }

		/// <summary>Expands the branches down to the model and optionally selects it.</summary>
		public virtual void Reveal(object model, bool selectIt)
		{
			var path = new List<object>();
			if (FindPath(ObjectList.Cast<object>(), model, path)) foreach (object parent in path) expanded.Add(parent);
			BuildList(true);
			if (selectIt) SelectObject(model, true);
		}

		/// <summary>A model in a collapsed branch is revealed before it is selected.</summary>
		public override void SelectObject(object modelObject, bool setFocus)
		{
			if (modelObject != null && ModelToItem(modelObject) == null) Reveal(modelObject, false);
			base.SelectObject(modelObject, setFocus);
		}

		private bool FindPath(IEnumerable<object> models, object target, List<object> path)
		{
			foreach (object model in models)
			{
				if (Equals(model, target)) return true;
				if (!CanExpand(model)) continue;
				path.Add(model);
				if (FindPath(GetChildren(model).Cast<object>(), target, path)) return true;
				path.RemoveAt(path.Count - 1);
			}
			return false;
		}

		/// <summary>
		/// The argument is ignored and the whole list is rebuilt, unlike ObjectListView, which
		/// refreshes only the rows of the given models.
		/// </summary>
		public override void RefreshObjects(IList modelObjects) => BuildList(true);

		/// <summary>Roots, each followed by the children of the expanded branches.</summary>
		protected override IEnumerable<object> ModelsToShow()
		{
			parents.Clear(); depths.Clear();
			var rows = new List<object>();
			foreach (object root in SortModels(ObjectList.Cast<object>().Where(IsIncluded).ToList())) AddBranch(rows, root, null, 0);
			return rows;
		}

		private void AddBranch(List<object> rows, object model, object parent, int depth)
		{
			rows.Add(model);
			parents[model] = parent; depths[model] = depth;
			if (!IsExpanded(model) || !CanExpand(model)) return;
			foreach (object child in SortModels(GetChildren(model).Cast<object>().Where(IsIncluded).ToList())) AddBranch(rows, child, model, depth + 1);
		}

		protected override OLVListItem MakeListItem(object model)
		{
			var item = base.MakeListItem(model);
			item.IndentCount = depths.TryGetValue(model, out int depth) ? depth : 0;
			return item;
		}

		protected override string ItemText(OLVColumn column, object model)
		{
			string text = column.GetStringValue(model);
			if (column.Index == 0 || (column.ListView != null && column.ListView.Columns.Count > 0 && column.ListView.Columns[0] == column))
			{
				var renderer = column.Renderer as BaseRenderer ?? TreeColumnRenderer;
				string rendered = renderer?.TextFor(this, column, model, text) ?? text;
				// ObjectListView draws an expand glyph in the tree column, but this stub puts "-
				// ", "+ " or two spaces in front of the cell text.
				string marker = CanExpand(model) ? (IsExpanded(model) ? "- " : "+ ") : "  ";
				return marker + rendered;
			}
			return text;
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			var hit = OlvHitTest(e.X, e.Y);
			if (hit.Item != null && CanExpand(hit.RowObject)) ToggleExpansion(hit.RowObject);
			base.OnMouseDoubleClick(e);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			object model = SelectedObject;
			// In ObjectListView, Left on a collapsed row moves to its parent and Right on an
			// expanded row moves to its first child; here Right only expands and Left only
			// collapses the selected model.
			if (model != null && e.KeyCode == Keys.Right) { Expand(model); e.Handled = true; }
			else if (model != null && e.KeyCode == Keys.Left) { Collapse(model); e.Handled = true; }
			base.OnKeyDown(e);
		}

		/// <summary>Draws the tree column: here it gives the text of its cells.</summary>
		public class TreeRenderer : BaseRenderer
		{
			public Pen LinePen { get; set; } = new Pen(Color.Blue, 1.0f);
		}
	}

	public interface IRenderer { }

	/// <summary>Gives the text of a cell; subclasses override GetText.</summary>
	public class BaseRenderer : IRenderer
	{
		public ObjectListView ListView { get; private set; }
		public OLVColumn Column { get; private set; }
		public OLVListItem ListItem { get; private set; }
		public OLVListSubItem SubItem { get; private set; }
		public object RowObject { get; private set; }
		public object Aspect => Column?.GetValue(RowObject);

		internal string TextFor(ObjectListView listView, OLVColumn column, object model, string text)
		{
			ListView = listView; Column = column; RowObject = model;
			ListItem = new OLVListItem(model) { Text = text };
			SubItem = null;
			return GetText();
		}

		protected virtual string GetText() => SubItem == null ? ListItem?.Text : SubItem.Text;

		protected virtual void HandleHitTest(Graphics g, OlvListViewHitTestInfo hti, int x, int y) { }
	}

	public interface IModelFilter
	{
		bool Filter(object modelObject);
	}

	public class ModelFilter : IModelFilter
	{
		public ModelFilter(Predicate<object> predicate) { Predicate = predicate; }
		public Predicate<object> Predicate { get; set; }
		public virtual bool Filter(object modelObject) => Predicate == null || Predicate(modelObject);
	}

	/// <summary>Builds the filter part of a column's right-click menu; here it adds nothing.</summary>
	public class FilterMenuBuilder { }
}
