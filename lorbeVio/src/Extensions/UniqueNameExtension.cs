using System.Collections.Generic;
using System.Linq;
using zalteNia;

namespace lorbeVio.Extensions
{
	public static class UniqueNameExtension
	{
		private const string PropertyName = "Name";

		/// <summary>
		/// Items are handled in collection order. Each call takes a fresh snapshot of the names, so
		/// later items see names already changed for earlier ones.
		/// </summary>
		public static void ResolveUniqueNameIssue(this IEnumerable<INetBusinessObjectBase> collection)
		{
			// for each item in the collection, resolve the name
			foreach (INetBusinessObjectBase item in collection) ResolveUniqueNameIssue(item, collection);
		}

		/// <summary>
		/// Reads and writes a public string property called Name through reflection. The name list
		/// is built from the whole collection, excluding the item itself when it is a member.
		/// </summary>
		public static void ResolveUniqueNameIssue(this INetBusinessObjectBase item, IEnumerable<INetBusinessObjectBase> collection)
		{
			// get the set of existing name values from the collection
			IEnumerable<string> existingNames = collection.Where(e => !ReferenceEquals(e, item)).Select(e => (string)e.GetType().GetProperty(PropertyName).GetValue(e));

			// get the name of the item given
			string itemName = GetName(item);

			// check that the name of the item is unique - if not, get a unique name
			string newItemName = GetUniqueName(itemName, existingNames.ToList());

			// update the name of the item
			SetName(item, newItemName);
		}

		#region Helper Functions

		private static string GetName(INetBusinessObjectBase item) => (string)item.GetType().GetProperty(PropertyName).GetValue(item);
		private static void SetName(INetBusinessObjectBase item, string name) => item.GetType().GetProperty(PropertyName).SetValue(item, name);
		/// <summary>
		/// Matching uses string.Equals, which is ordinal and case-sensitive.
		/// </summary>
		private static string GetUniqueName(string name, List<string> existingNames)
		{
			// if the name is unique, we're done - nothing to change
			if (IsNameUnique(name, existingNames)) return name;

			// now get a unique name by iterating "name" to "name (2)", "name (3)", "name (4)" etc...
			int iNameIterator = 2;
			// Each existing name can block at most one candidate, so the loop ends within Count +
			// 1 tries. For example, "Mode" becomes "Mode (2)", or "Mode (3)" if that is taken.
			while (true)
			{
				string strModifiedName = string.Format("{0} ({1})", name, iNameIterator);
				if (IsNameUnique(strModifiedName, existingNames)) return strModifiedName;
				iNameIterator++;
			}
		}
		private static bool IsNameUnique(string name, List<string> existingNames)
		{
			foreach (string existingName in existingNames)
			{
				if (name.Equals(existingName)) return false;
			}

			return true;
		}

		#endregion
	}
}
