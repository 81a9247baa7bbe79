/*
 * Formats grid cell values for display. A per-panel table of format strings, keyed by column
 * aspect name, is checked first, and any panel or column without an entry falls back to
 * TypeMapping.TypeToText. Only the modes-file panel has entries here.
 */
using ELSAVIO.Common.Enums;
using static ELSAVIO.Common.PBCfg;
using System;
using System.Collections.Generic;

namespace CALDAZA.SOLROTOR.CommonAnalyzer
{
	public static class ModesFormatting
	{
		public static object CellValue(string aColumnAspectName, object aCellValue, TabPagePanel aTabPagePanel)
		{
			if (CellFormats.ContainsKey(aTabPagePanel) && CellFormats[aTabPagePanel].ContainsKey(aColumnAspectName))
			{
				// For example, with "{0:0.0000}" a coefficient of 1.23456 shows as "1.2346".
				return String.Format(CellFormats[aTabPagePanel][aColumnAspectName], aCellValue);
			}
			else
			{
				// Null stays null, and mapped enum codes become their text.
				return TypeMapping.TypeToText(aColumnAspectName, aCellValue);
			}
		}

		/// <summary>
		/// Keys are the ModesColumns names as text, so they must match the aspect name exactly.
		/// </summary>
		private static Dictionary<TabPagePanel, Dictionary<string, string>> CellFormats = new Dictionary<TabPagePanel, Dictionary<string, string>>
		{
			{
				TabPagePanel.mpcaPanelModesFile,
				new Dictionary<string, string>
				{
					{ ELSAVIO.Common.Database.ModesColumns._Coefficient.ToString(), "{0:0.0000}" },
					{ ELSAVIO.Common.Database.ModesColumns._Uncertainty.ToString(), "{0:0.0000}" },

					{ ELSAVIO.Common.Database.ModesColumns._Frequency.ToString(), "{0:#.000e+00}" },
					{ ELSAVIO.Common.Database.ModesColumns._FrequencyOriginal.ToString(), "{0:#.000e+00}" },

					{ ELSAVIO.Common.Database.ModesColumns._X.ToString(), "{0:0.00}" },
					{ ELSAVIO.Common.Database.ModesColumns._Y.ToString(), "{0:0.00}" },
					{ ELSAVIO.Common.Database.ModesColumns._Width.ToString(), "{0:0.00}" },
					{ ELSAVIO.Common.Database.ModesColumns._Height.ToString(), "{0:0.00}" },
				}
			}
		};
	}
}
