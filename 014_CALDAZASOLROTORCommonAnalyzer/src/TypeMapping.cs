using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CALDAZA.SOLROTOR.CommonAnalyzer
{
	public static class TypeMapping
	{
		private static string NoTypes
		{
			get => "<no types>";
		}

		public static string TypeToText(string aKey, string aText)
		{
			// Implicit supported type conversions
			long key;
			if (MappingConfiguration.ContainsKey(aKey) // Key exists
			 && long.TryParse(aText, out key))
			{
				string value;
				// A numeric text that parses but has no entry shows "unknown", while text that
				// does not parse as a long is returned unchanged.
				if (!MappingConfiguration[aKey].TryGetValue(key, out value))
				{
					return "unknown";
				}
				else
				{
					return value;
				}
			}
			else
			{
				return aText;
			}
		}

		/// <summary>
		/// Overload reached only with a value already widened to long; for an unmapped column the
		/// number itself is shown.
		/// </summary>
		private static string TypeToText(string aKey, long aValue)
		{
			// Implicit supported type conversions
			if (MappingConfiguration.ContainsKey(aKey)) // Key exists
			{
				string value;
				if (!MappingConfiguration[aKey].TryGetValue(aValue, out value))
				{
					return "unknown";
				}
				else
				{
					return value;
				}
			}
			else
			{
				return aValue.ToString();
			}
		}

		/// <summary>
		/// Only string, int and long are looked up; other types such as short or decimal skip the
		/// mapping and show their plain ToString.
		/// </summary>
		public static string TypeToText(string aKey, object anObject)
		{
			if (anObject == null)
			{
				return null;
			}
			else if (anObject.GetType() == typeof(string))
			{
				return TypeToText(aKey, (string)anObject);
			}
			else if (anObject.GetType() == typeof(int))
			{
				// The int is unboxed first and then widened, because a boxed int cannot be unboxed
				// directly to long.
				return TypeToText(aKey, (long)(int)anObject);
			}
			else if (anObject.GetType() == typeof(long))
			{
				return TypeToText(aKey, (long)anObject);
			}
			else
			{
				return anObject.ToString();
			}
		}

		/// <summary>
		/// Gives the texts to offer for a column; an unmapped column yields a single placeholder
		/// entry rather than an empty array.
		/// </summary>
		public static string[] TypesToText(string aKey)
		{
			// Wrong key or no map
			if (!MappingConfiguration.ContainsKey(aKey))
			{
				return new string[] { NoTypes };
			}

			// The entry with code -1 is left out of the offered choices but is still translated
			// when displayed.
			return MappingConfiguration[aKey].Where(x => x.Key != -1).Select(x => x.Value).ToArray();
		}
		
		/// <summary>
		/// Reverse of TypeToText: a matching text returns its code as a boxed long, and anything
		/// not found is returned as given.
		/// </summary>
		public static object TextToType(string aKey, object anObject)
		{
			if (anObject == null)
			{
				return null;
			}
			else if (anObject.GetType() == typeof(string))
			{
				string text = (string)anObject;

				if (MappingConfiguration.ContainsKey(aKey))
				{
					// When two codes share the same text, the first one in the dictionary's
					// enumeration order wins.
					KeyValuePair<long, string> type = MappingConfiguration[aKey].FirstOrDefault(x => x.Value == text);

					// FirstOrDefault yields a default pair with a null value when nothing matches,
					// which is how a miss is detected here.
					if (type.Value != null)
					{
						return type.Key;
					}
				}
			}

			return anObject;
		}

		/// <summary>
		/// A text with no match falls back to the first entry of the function type mapping rather
		/// than failing.
		/// </summary>
		public static long TextToFunctionType(string aFunctionTypeMapped)
		{
			// Throws KeyNotFoundException if the function type column is ever removed from
			// MappingConfiguration.
			var type = MappingConfiguration[MeasurementsColumns.FunctionType.ToString()].FirstOrDefault(x => x.Value == aFunctionTypeMapped);
			
			return type.Value == null ? EnumTranslate.FunctionTypeMapping.First().Key : type.Key;
		}

		/// <summary>
		/// Maps the value of FunctionType to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of FunctionType</param>
		/// <returns>String representing enum</returns>
		private static string FunctionTypeAspectToStringConverter(object x)
		{
			return TypeToText(SOA.Common.Database.MeasurementsColumns.FunctionType.ToString(), x);
		}

		/// <summary>
		/// Maps the value of XAxisType to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of XAxisType</param>
		/// <returns>String representing enum</returns>
		public static string XAxisTypeAspectToStringConverter(object x)
		{
			return TypeToText(SOA.Common.Database.MeasurementsColumns.XAxisType.ToString(), x);
		}

		/// <summary>
		/// Maps the value of AverageType to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of AverageType</param>
		/// <returns>String representing enum</returns>
		public static string AverageTypeAspectToStringConverter(object x)
		{
			return TypeToText(SOA.Common.Database.MeasurementsColumns.AverageType.ToString(), x);
		}

		/// <summary>
		/// Maps the value of WindowType to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of WindowType</param>
		/// <returns>String representing enum</returns>
		public static string WindowTypeAspectToStringConverter(object x)
		{
			return TypeToText(SOA.Common.Database.MeasurementsColumns.WindowType.ToString(), x);
		}

		/// <summary>
		/// Maps the value of AcousticWeighting to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of AcousticWeighting</param>
		/// <returns>String representing enum</returns>
		public static string AcousticWeightingAspectToStringConverter(object x)
		{
			return TypeToText(SOA.Common.Database.MeasurementsColumns.AcousticWeighting.ToString(), x);
		}

		/// <summary>
		/// Maps the value of Type to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of Type</param>
		/// <returns>String representing enum</returns>
		public static string TypeAspectToStringConverter(object x)
		{
			return TypeToText(ModesColumns.Type.ToString(), x);
		}

		/// <summary>
		/// Maps the value of Method to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of Method</param>
		/// <returns>String representing enum</returns>
		public static string MethodAspectToStringConverter(object x)
		{
			return TypeToText(ModesColumns.Method.ToString(), x);
		}

		/// <summary>
		/// Maps the value of Direction to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of Direction</param>
		/// <returns>String representing enum</returns>
		public static string DirectionAspectToStringConverter(object x)
		{
			return TypeToText(ShapesColumns.Direction.ToString(), x);
		}

		/// <summary>
		/// Maps the value of Master to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of Master</param>
		/// <returns>String representing enum</returns>
		public static string MasterAspectToStringConverter(object x)
		{
			return TypeToText(SetupsColumns.Master.ToString(), x);
		}

		/// <summary>
		/// Maps the value of DataSource to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of DataSource</param>
		/// <returns>String representing enum</returns>
		public static string DataSourceAspectToStringConverter(object x)
		{
			return TypeToText(SetupsColumns.DataSource.ToString(), x);
		}

		/// <summary>
		/// Maps the value of DataMode to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of DataMode</param>
		/// <returns>String representing enum</returns>
		public static string DataModeAspectToStringConverter(object x)
		{
			return TypeToText(SetupsColumns.DataMode.ToString(), x);
		}

		/// <summary>
		/// Maps the value of CoordinateType to a string for displaying the content in
		/// a data grid cell
		/// </summary>
		/// <param name="x">Value of CoordinateType</param>
		/// <returns>String representing enum</returns>
		public static string ColumnCoordinateTypeAspectToStringConverter(object x)
		{
			return TypeToText(GeometriesColumns.CoordinateType.ToString(), x);
		}

		/// <summary>
		/// The dictionary stores the table column names to configure the aspect conversions
		/// </summary>
		private static Dictionary<string, Dictionary<long, string>> MappingConfiguration = new Dictionary<string, Dictionary<long, string>>
		{
			{ SOA.Common.Database.MeasurementsColumns.FunctionType.ToString(), EnumTranslate.FunctionTypeMapping },
			{ SOA.Common.Database.MeasurementsColumns.OctaveType.ToString(), EnumTranslate.OctaveTypeMapping },
			{ SOA.Common.Database.MeasurementsColumns.XAxisType.ToString(), EnumTranslate.AxisTypeMapping },
			{ SOA.Common.Database.MeasurementsColumns.AverageType.ToString(), EnumTranslate.AverageTypeMapping },
			{ SOA.Common.Database.MeasurementsColumns.WindowType.ToString(), EnumTranslate.WindowTypeMapping },
			{ SOA.Common.Database.MeasurementsColumns.AcousticWeighting.ToString(), EnumTranslate.InputWeightingMapping },
			{ SOA.Common.Database.MeasurementsColumns.IrfAcousticWeighting.ToString(), EnumTranslate.InputWeightingMapping },
			{ SOA.Common.Database.ModesColumns.Type.ToString(), EnumTranslate.ModeTypeStringsMapping },
			{ SOA.Common.Database.ModesColumns.Method.ToString(), EnumTranslate.ModeMethodStringsMapping },
			{ SOA.Common.Database.ShapesColumns.Direction.ToString(), EnumTranslate.DirectionStringsMapping },
			{ SOA.Common.Database.SetupsColumns.Master.ToString(), EnumTranslate.SetupMasterMapping },
			{ SOA.Common.Database.SetupsColumns.DataSource.ToString(), EnumTranslate.DataSourceMapping },
			{ SOA.Common.Database.SetupsColumns.DataMode.ToString(), EnumTranslate.DataModeMapping },
			{ SOA.Common.Database.GeometriesColumns.CoordinateType.ToString(), EnumTranslate.CoordinateTypeMapping }
		};

		/// <summary>
		/// Each converter must use the same column key as its entry here, or a column would show
		/// another column's texts; OctaveType has a mapping but no converter in this table.
		/// </summary>
		public static IReadOnlyDictionary<string, BrightIdeasSoftware.AspectToStringConverterDelegate> AspectConverter = new Dictionary<string, BrightIdeasSoftware.AspectToStringConverterDelegate>
		{
			{
				SOA.Common.Database.MeasurementsColumns.FunctionType.ToString(),
				FunctionTypeAspectToStringConverter
			},
			{
				SOA.Common.Database.MeasurementsColumns.XAxisType.ToString(),
				XAxisTypeAspectToStringConverter
			},
			{
				SOA.Common.Database.MeasurementsColumns.AverageType.ToString(),
				AverageTypeAspectToStringConverter
			},
			{
				SOA.Common.Database.MeasurementsColumns.WindowType.ToString(),
				WindowTypeAspectToStringConverter
			},
			{
				SOA.Common.Database.MeasurementsColumns.AcousticWeighting.ToString(),
				AcousticWeightingAspectToStringConverter
			},
			{
				SOA.Common.Database.MeasurementsColumns.IrfAcousticWeighting.ToString(),
				AcousticWeightingAspectToStringConverter
			},
			{
				SOA.Common.Database.ModesColumns.Type.ToString(),
				TypeAspectToStringConverter
			},
			{
				SOA.Common.Database.ModesColumns.Method.ToString(),
				MethodAspectToStringConverter
			},
			{
				SOA.Common.Database.ShapesColumns.Direction.ToString(),
				DirectionAspectToStringConverter
			},
			{
                SOA.Common.Database.SetupsColumns.Master.ToString(),
                MasterAspectToStringConverter
            },
            {
                SOA.Common.Database.SetupsColumns.DataSource.ToString(),
                DataSourceAspectToStringConverter
            },
            {
                SOA.Common.Database.SetupsColumns.DataMode.ToString(),
                DataModeAspectToStringConverter
            },
			{
				SOA.Common.Database.GeometriesColumns.CoordinateType.ToString(),
				ColumnCoordinateTypeAspectToStringConverter
			}
		};
	}
}
