/*
 * A BindingList that sets its owning business object as the Parent of each item added to it that
 * implements INetBusinessObjectBase. The parent is fixed at construction.
 */
using System.Reflection;
using FieldAttributes = System.Reflection.FieldAttributes;
using FieldInfo = System.Reflection.FieldInfo;


using System.ComponentModel;

namespace zalteNia
{
    public class ParentedBindingList<T>
        : BindingList<T>
    {
        private readonly INetBusinessObjectBase parent;

        public ParentedBindingList(INetBusinessObjectBase parent)
        {
            this.parent = parent;
        }

        public ParentedBindingList(INetBusinessObjectBase parent, ParentedBindingList<T> items)
            :this(parent)
        {
            foreach (var item in items)
                this.Add(item);
        }

        /// <summary>
        /// Hides rather than overrides Add. Called on this type, the cast throws for an item that
        /// is not an INetBusinessObjectBase. Calls through a base reference reach only InsertItem,
        /// which skips such items.
        /// </summary>
        public new void Add(T item)
        {
            ((INetBusinessObjectBase)item).Parent = this.parent;
            base.Add(item);
        }

        protected override void InsertItem(int index, T item)
        {
            var obj = item as INetBusinessObjectBase;
            if (obj != null)
                obj.Parent = this.parent;
            base.InsertItem(index, item);
        }
    }
}
