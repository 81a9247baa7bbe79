/*
 * Compares two objects by the value of one property read through a PropertyDescriptor. The
 * comparer for the property's type is Comparer<T>.Default, obtained by reflection and used through
 * the non-generic IComparer, and its result is multiplied by reverse to apply the sort direction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace CALDAZA.SOLROTOR.Common.Sorting
{
    [Serializable]
    public class PropertyComparer<T> : IComparer<T>
    {
        [NonSerialized()]
        private IComparer comparer;
        [NonSerialized()]
        private PropertyDescriptor propertyDescriptor;
        [NonSerialized()]
        private int reverse;

        public PropertyComparer(PropertyDescriptor property, ListSortDirection direction)
        {
            propertyDescriptor = property;

            Type comparerForPropertyType = typeof(Comparer<>).MakeGenericType(property.PropertyType);

            comparer = (IComparer)comparerForPropertyType.InvokeMember("Default", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);

            SetListSortDirection(direction);
        }

        public int Compare(T x, T y)
        {
            // Example: descending sets reverse to -1, so values 3 and 5 give -1 from the comparer
            // and 1 here.
            return reverse * comparer.Compare(propertyDescriptor.GetValue(x), propertyDescriptor.GetValue(y));
        }

        private void SetPropertyDescriptor(PropertyDescriptor descriptor)
        {
            propertyDescriptor = descriptor;
            comparer = (IComparer)typeof(Comparer<>).MakeGenericType(descriptor.PropertyType).InvokeMember("Default", BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.Public, null, null, null);
        }

        private void SetListSortDirection(ListSortDirection direction)
        {
            reverse = direction == ListSortDirection.Ascending ? 1 : -1;
        }

        /// <summary>
        /// Retargets an existing comparer; the comparer is looked up again for the new property
        /// type.
        /// </summary>
        public void SetPropertyAndDirection(PropertyDescriptor descriptor, ListSortDirection direction)
        {
            SetPropertyDescriptor(descriptor);
            SetListSortDirection(direction);
        }
    }
}
