using ELSAVIO.Common.Enums;
using ELSAVIO.Common.PBCfg;
using System;
using System.Collections.Generic;

namespace CALDAZA.SOLROTOR.CommonAnalyzer
{
	public static class ModesFormatting
	{
		public static object CellValue(string aColumnAspectName, object aCellValue, TabPagePanel aTabPagePanel)
		{
			// Only the modes file panel has fixed number formats; any other panel, or a column not
			// listed for it, falls back to the code-to-text mapping.
			if (CellFormats.ContainsKey(aTabPagePanel) && CellFormats[aTabPagePanel].ContainsKey(aColumnAspectName))
			{
				// A value that does not fit the numeric format is still formatted, since composite
				// formatting ignores a numeric pattern for a non-numeric argument.
				return String.Format(CellFormats[aTabPagePanel][aColumnAspectName], aCellValue);
			}
			else
			{
				return TypeMapping.TypeToText(aColumnAspectName, aCellValue);
			}
		}

		/// <summary>
		/// Keys are column names taken from the enum names, so renaming a modes column silently
		/// drops its format.
		/// </summary>
		private static Dictionary<TabPagePanel, Dictionary<string, string>> CellFormats = new Dictionary<TabPagePanel, Dictionary<string, string>>
		{
			{
				TabPagePanel.mpcaPanelModesFile,
				new Dictionary<string, string>
				{
					{ SOA.Common.Database.ModesColumns.Coefficient.ToString(), "{0:0.0000}" },
					{ SOA.Common.Database.ModesColumns.Uncertainty.ToString(), "{0:0.0000}" },

					{ SOA.Common.Database.ModesColumns.Frequency.ToString(), "{0:#.000e+00}" },
					{ SOA.Common.Database.ModesColumns.FrequencyOriginal.ToString(), "{0:#.000e+00}" },

					{ SOA.Common.Database.ModesColumns.X.ToString(), "{0:0.00}" },
					{ SOA.Common.Database.ModesColumns.Y.ToString(), "{0:0.00}" },
					{ SOA.Common.Database.ModesColumns.Width.ToString(), "{0:0.00}" },
					{ SOA.Common.Database.ModesColumns.Height.ToString(), "{0:0.00}" },
				}
			}
		};
	}
}
