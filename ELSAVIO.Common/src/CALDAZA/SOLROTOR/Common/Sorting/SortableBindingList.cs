/*
 * Makes a BindingList sortable in place. ApplySortCore sorts the backing List<T> with a
 * PropertyComparer, records the property and direction, and raises a Reset so bound views redraw.
 * RemoveSortCore only clears the sort state and leaves the items in their sorted order.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace CALDAZA.SOLROTOR.Common.Sorting
{
    /// <summary>
    /// A BindingList that a grid can sort by a column: the items are ordered by the property with
    /// PropertyComparer and the list reports the change.
    /// </summary>
    [System.Serializable]
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private ListSortDirection sortDirection;
        [System.NonSerialized]
        private PropertyDescriptor sortProperty;

        public SortableBindingList() { }

        /// <summary>
        /// Copies the items into a new List&lt;T&gt;, so Items is a List&lt;T&gt; that
        /// ApplySortCore can sort.
        /// </summary>
        public SortableBindingList(IEnumerable<T> items) : base(new List<T>(items)) { }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => isSorted;
        protected override ListSortDirection SortDirectionCore => sortDirection;
        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        protected override void ApplySortCore(PropertyDescriptor property, ListSortDirection direction)
        {
            var items = Items as List<T>;
            // When the backing store is not a List<T>, the request is dropped without any change
            // or event.
            if (items == null) return;
            items.Sort(new PropertyComparer<T>(property, direction));
            sortProperty = property;
            sortDirection = direction;
            isSorted = true;
            // A Reset with index -1 tells bound controls to reread every row rather than one item.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
