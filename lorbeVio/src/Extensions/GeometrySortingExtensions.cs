/*
 * Extension methods that sort geometries in place by Name, using string CompareTo ordering.
 */
using System.Collections.Generic;
using zalteNia;
using System.Linq;

namespace lorbeVio.Extensions
{
	public static class GeometrySortingExtensions
	{
		static void SortName(List<CNetGeometry> v) => v.Sort((CNetGeometry x, CNetGeometry y) => x.Name.CompareTo(y.Name));
		public static void SortForName(this List<CNetGeometry> v) => SortName(v);

		public static void SortForName(this ParentedBindingList<CNetGeometry> v)
		{
			// The binding list is copied, the copy is sorted, and then the list is cleared and
			// refilled in sorted order.
			List<CNetGeometry> l = v.ToList();
			SortName(l);
			v.Clear();
			foreach (CNetGeometry g in l) v.Add(g);
		}
	}
}
