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
    /// The main window's handle, registered once by the main form, as owner of dialogs and message
    /// boxes.
    /// </summary>
    public class MainWin32Window : System.Windows.Forms.IWin32Window
    {
        public static readonly MainWin32Window Instance = new MainWin32Window();

        private System.IntPtr _handle = System.IntPtr.Zero;

        public System.IntPtr Handle
        {
            get { return _handle; }
        }

        public void Set(System.IntPtr handle)
        {
            _handle = handle;
        }

        /// <summary>
        /// The registered main window, or null (no owner) before it is registered.
        /// </summary>
        public static System.Windows.Forms.IWin32Window Get()
        {
            if (Instance._handle == System.IntPtr.Zero) return null;
            return (System.Windows.Forms.IWin32Window)System.Windows.Forms.Control.FromHandle(Instance._handle) ?? Instance;
        }
    }
}
