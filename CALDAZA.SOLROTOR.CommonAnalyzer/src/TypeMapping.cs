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
			var type = MappingConfiguration[MeasurementsColumns._FunctionType.ToString()].FirstOrDefault(x => x.Value == aFunctionTypeMapped);
			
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
			return TypeToText(ELSAVIO.Common.Database.MeasurementsColumns._FunctionType.ToString(), x);
		}

		/// <summary>
		/// Maps the value of XAxisType to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of XAxisType</param>
		/// <returns>String representing enum</returns>
		public static string XAxisTypeAspectToStringConverter(object x)
		{
			return TypeToText(ELSAVIO.Common.Database.MeasurementsColumns._XAxisType.ToString(), x);
		}

		/// <summary>
		/// Maps the value of AverageType to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of AverageType</param>
		/// <returns>String representing enum</returns>
		public static string AverageTypeAspectToStringConverter(object x)
		{
			return TypeToText(ELSAVIO.Common.Database.MeasurementsColumns._AverageType.ToString(), x);
		}

		/// <summary>
		/// Maps the value of WindowType to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of WindowType</param>
		/// <returns>String representing enum</returns>
		public static string WindowTypeAspectToStringConverter(object x)
		{
			return TypeToText(ELSAVIO.Common.Database.MeasurementsColumns._WindowType.ToString(), x);
		}

		/// <summary>
		/// Maps the value of AcousticWeighting to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of AcousticWeighting</param>
		/// <returns>String representing enum</returns>
		public static string AcousticWeightingAspectToStringConverter(object x)
		{
			return TypeToText(ELSAVIO.Common.Database.MeasurementsColumns._AcousticWeighting.ToString(), x);
		}

		/// <summary>
		/// Maps the value of Type to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of Type</param>
		/// <returns>String representing enum</returns>
		public static string TypeAspectToStringConverter(object x)
		{
			return TypeToText(ModesColumns._Type.ToString(), x);
		}

		/// <summary>
		/// Maps the value of Method to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of Method</param>
		/// <returns>String representing enum</returns>
		public static string MethodAspectToStringConverter(object x)
		{
			return TypeToText(ModesColumns._Method.ToString(), x);
		}

		/// <summary>
		/// Maps the value of Direction to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of Direction</param>
		/// <returns>String representing enum</returns>
		public static string DirectionAspectToStringConverter(object x)
		{
			return TypeToText(ShapesColumns._Direction.ToString(), x);
		}

		/// <summary>
		/// Maps the value of Master to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of Master</param>
		/// <returns>String representing enum</returns>
		public static string MasterAspectToStringConverter(object x)
		{
			return TypeToText(SetupsColumns._Master.ToString(), x);
		}

		/// <summary>
		/// Maps the value of DataSource to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of DataSource</param>
		/// <returns>String representing enum</returns>
		public static string DataSourceAspectToStringConverter(object x)
		{
			return TypeToText(SetupsColumns._DataSource.ToString(), x);
		}

		/// <summary>
		/// Maps the value of DataMode to a string for displaying the content in a
		/// data grid cell
		/// </summary>
		/// <param name="x">Value of DataMode</param>
		/// <returns>String representing enum</returns>
		public static string DataModeAspectToStringConverter(object x)
		{
			return TypeToText(SetupsColumns._DataMode.ToString(), x);
		}

		/// <summary>
		/// Maps the value of CoordinateType to a string for displaying the content in
		/// a data grid cell
		/// </summary>
		/// <param name="x">Value of CoordinateType</param>
		/// <returns>String representing enum</returns>
		public static string ColumnCoordinateTypeAspectToStringConverter(object x)
		{
			return TypeToText(GeometriesColumns._CoordinateType.ToString(), x);
		}

		/// <summary>
		/// The dictionary stores the table column names to configure the aspect conversions
		/// </summary>
		private static Dictionary<string, Dictionary<long, string>> MappingConfiguration = new Dictionary<string, Dictionary<long, string>>
		{
			{ ELSAVIO.Common.Database.MeasurementsColumns._FunctionType.ToString(), EnumTranslate.FunctionTypeMapping },
			{ ELSAVIO.Common.Database.MeasurementsColumns._OctaveType.ToString(), EnumTranslate.OctaveTypeMapping },
			{ ELSAVIO.Common.Database.MeasurementsColumns._XAxisType.ToString(), EnumTranslate.AxisTypeMapping },
			{ ELSAVIO.Common.Database.MeasurementsColumns._AverageType.ToString(), EnumTranslate.AverageTypeMapping },
			{ ELSAVIO.Common.Database.MeasurementsColumns._WindowType.ToString(), EnumTranslate.WindowTypeMapping },
			{ ELSAVIO.Common.Database.MeasurementsColumns._AcousticWeighting.ToString(), EnumTranslate.InputWeightingMapping },
			{ ELSAVIO.Common.Database.MeasurementsColumns._IrfAcousticWeighting.ToString(), EnumTranslate.InputWeightingMapping },
			{ ELSAVIO.Common.Database.ModesColumns._Type.ToString(), EnumTranslate.ModeTypeStringsMapping },
			{ ELSAVIO.Common.Database.ModesColumns._Method.ToString(), EnumTranslate.ModeMethodStringsMapping },
			{ ELSAVIO.Common.Database.ShapesColumns._Direction.ToString(), EnumTranslate.DirectionStringsMapping },
			{ ELSAVIO.Common.Database.SetupsColumns._Master.ToString(), EnumTranslate.SetupMasterMapping },
			{ ELSAVIO.Common.Database.SetupsColumns._DataSource.ToString(), EnumTranslate.DataSourceMapping },
			{ ELSAVIO.Common.Database.SetupsColumns._DataMode.ToString(), EnumTranslate.DataModeMapping },
			{ ELSAVIO.Common.Database.GeometriesColumns._CoordinateType.ToString(), EnumTranslate.CoordinateTypeMapping }
		};

		/// <summary>
		/// Each converter must use the same column key as its entry here, or a column would show
		/// another column's texts; OctaveType has a mapping but no converter in this table.
		/// </summary>
		public static IReadOnlyDictionary<string, BrightIdeasSoftware.AspectToStringConverterDelegate> AspectConverter = new Dictionary<string, BrightIdeasSoftware.AspectToStringConverterDelegate>
		{
			{
				ELSAVIO.Common.Database.MeasurementsColumns._FunctionType.ToString(),
				FunctionTypeAspectToStringConverter
			},
			{
				ELSAVIO.Common.Database.MeasurementsColumns._XAxisType.ToString(),
				XAxisTypeAspectToStringConverter
			},
			{
				ELSAVIO.Common.Database.MeasurementsColumns._AverageType.ToString(),
				AverageTypeAspectToStringConverter
			},
			{
				ELSAVIO.Common.Database.MeasurementsColumns._WindowType.ToString(),
				WindowTypeAspectToStringConverter
			},
			{
				ELSAVIO.Common.Database.MeasurementsColumns._AcousticWeighting.ToString(),
				AcousticWeightingAspectToStringConverter
			},
			{
				ELSAVIO.Common.Database.MeasurementsColumns._IrfAcousticWeighting.ToString(),
				AcousticWeightingAspectToStringConverter
			},
			{
				ELSAVIO.Common.Database.ModesColumns._Type.ToString(),
				TypeAspectToStringConverter
			},
			{
				ELSAVIO.Common.Database.ModesColumns._Method.ToString(),
				MethodAspectToStringConverter
			},
			{
				ELSAVIO.Common.Database.ShapesColumns._Direction.ToString(),
				DirectionAspectToStringConverter
			},
			{
                ELSAVIO.Common.Database.SetupsColumns._Master.ToString(),
                MasterAspectToStringConverter
            },
            {
                ELSAVIO.Common.Database.SetupsColumns._DataSource.ToString(),
                DataSourceAspectToStringConverter
            },
            {
                ELSAVIO.Common.Database.SetupsColumns._DataMode.ToString(),
                DataModeAspectToStringConverter
            },
			{
				ELSAVIO.Common.Database.GeometriesColumns._CoordinateType.ToString(),
				ColumnCoordinateTypeAspectToStringConverter
			}
		};
	}
}
