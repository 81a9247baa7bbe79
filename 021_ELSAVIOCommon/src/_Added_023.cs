using System.Collections.Generic;
using System.ComponentModel;

namespace CALDAZA.SOLROTOR.Common.Sorting
{
    /// <summary>
    /// A BindingList that a grid can sort by a column: the items are ordered by the property with
    /// PropertyComparer and the list reports the change.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;

        public SortableBindingList() { }

        public SortableBindingList(IEnumerable<T> items) : base(new List<T>(items)) { }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => isSorted;
        protected override ListSortDirection SortDirectionCore => sortDirection;
        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            var items = Items as List<T>;
            if (items == null) return;
            items.Sort(new PropertyComparer<T>(property, direction));
            sortProperty = property;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}

namespace ELSAVIO.Common
{
    /// <summary>
    /// The owner window for the project browser's message boxes: the active form, else the
    /// program's first open form.
    /// </summary>
    public static class MainWin32Window
    {
        public static System.Windows.Forms.IWin32Window Get()
        {
            if (System.Windows.Forms.Form.ActiveForm != null) return System.Windows.Forms.Form.ActiveForm;
            return System.Windows.Forms.Application.OpenForms.Count > 0 ? System.Windows.Forms.Application.OpenForms[0] : null;
        }
    }
}
