/*
 * Extension methods that sort modes in place by ascending Frequency.
 */
using System.Collections.Generic;
using System.Linq;
using zalteNia;

namespace lorbeVio.Extensions
{
	public static class ModeSortingExtensions
	{
		static void SortFrequency(List<CNetMode> v) => v.Sort((CNetMode x, CNetMode y) => x.Frequency.CompareTo(y.Frequency));

		public static void SortForFrequency(this List<CNetMode> v) => SortFrequency(v);

		public static void SortForFrequency(this ParentedBindingList<CNetMode> v)
		{
			// Sorting runs on a copy, and the binding list is then cleared and refilled from it,
			// so it holds the same items in the new order.
			List<CNetMode> l = v.ToList();
			SortFrequency(l);
			v.Clear();
			foreach (CNetMode m in l)
			{
				v.Add(m);
			}
		}
	}
}
