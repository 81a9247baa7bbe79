using AxXtremeCommandBars;
using Xtreme = XtremeCommandBars;

namespace alroTia
{
	/// <summary>
	/// Command table helpers for the main command bars.
	/// </summary>
	public static class Win32Api
	{
		/// <summary>
		/// Id of the menu bar; ClsMenus.GetActiveMenuBar finds the menu bar by it.
		/// </summary>
		public const int MenuBarID = 20000;

		/// <summary>
		/// Gives every bar that has no id yet (BarID 0) its own: the menu bar MenuBarID, any other
		/// bar the next id above the highest one in use, so ids already given stay as they are.
		/// Called after each bar is added.
		/// </summary>
		public static void AllocateBarID(AxCommandBars MainCommandBars)
		{
			if (MainCommandBars == null)
				return;

			int lastID = MenuBarID;
			for (int i = 1; i <= MainCommandBars.Count; i++)
			{
				if (MainCommandBars[i].BarID > lastID)
					lastID = MainCommandBars[i].BarID;
			}

			for (int i = 1; i <= MainCommandBars.Count; i++)
			{
				Xtreme.CommandBar bar = MainCommandBars[i];
				if (bar.BarID != 0)
					continue;
				if (bar is Xtreme.MenuBar)
					bar.BarID = MenuBarID;
				else
				{
					lastID = lastID + 1;
					bar.BarID = lastID;
				}
			}
		}
	}
}
