/*
 * Wraps the designer ColorEditor so its dialog opens with a stored list of user colours.
 * GetCustomColors reads RGB triples from an XML file in the configuration folder and pads the list
 * with white to at least 16 entries. EditValue loads that list into the editor's hidden palette
 * through reflection, shows the base dialog and reads the palette back afterwards.
 * UpdateCustomColorsToXml rewrites the file and keeps a backup, which it restores if writing
 * fails. The helper predicates compare colours by RGB only, against the system colours, the named
 * Color properties or a fixed palette.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

using ELSAVIO.Common;
using ELSAVIO.Common.Logging;

namespace tallaTra.DataGridView.ColorPicker
{
    internal class CustomColorEditor : ColorEditor
    {
        /// <summary>
        /// Minimum length of the list returned by GetCustomColors; shorter lists are filled with
        /// white.
        /// </summary>
        private const int NCUSTOMCOLORS = 16;

        /// <summary>
        /// Fixed RGB palette used only by IsBasicColor.
        /// </summary>
        private static List<System.Drawing.Color> _basicColors = new List<System.Drawing.Color>()
        {
            System.Drawing.Color.FromArgb(255, 128, 128),
            System.Drawing.Color.FromArgb(255, 255, 128),
            System.Drawing.Color.FromArgb(128, 255, 128),
            System.Drawing.Color.FromArgb(0, 255, 128),
            System.Drawing.Color.FromArgb(128, 255, 255),
            System.Drawing.Color.FromArgb(0, 128, 255),
            System.Drawing.Color.FromArgb(255, 128, 192),
            System.Drawing.Color.FromArgb(255, 128, 255),
            System.Drawing.Color.FromArgb(255, 0, 0),
            System.Drawing.Color.FromArgb(255, 255, 0),
            System.Drawing.Color.FromArgb(128, 255, 0),
            System.Drawing.Color.FromArgb(0, 255, 64),
            System.Drawing.Color.FromArgb(0, 255, 255),
            System.Drawing.Color.FromArgb(0, 128, 192),
            System.Drawing.Color.FromArgb(128, 128, 192),
            System.Drawing.Color.FromArgb(255, 0, 255),
            System.Drawing.Color.FromArgb(128, 64, 64),
            System.Drawing.Color.FromArgb(255, 128, 64),
            System.Drawing.Color.FromArgb(0, 255, 0),
            System.Drawing.Color.FromArgb(0, 128, 128),
            System.Drawing.Color.FromArgb(0, 64, 128),
            System.Drawing.Color.FromArgb(128, 128, 255),
            System.Drawing.Color.FromArgb(128, 0, 64),
            System.Drawing.Color.FromArgb(255, 0, 128),
            System.Drawing.Color.FromArgb(128, 0, 0),
            System.Drawing.Color.FromArgb(255, 128, 0),
            System.Drawing.Color.FromArgb(0, 128, 0),
            System.Drawing.Color.FromArgb(0, 128, 64),
            System.Drawing.Color.FromArgb(0, 0, 255),
            System.Drawing.Color.FromArgb(0, 0, 160),
            System.Drawing.Color.FromArgb(128, 0, 128),
            System.Drawing.Color.FromArgb(128, 0, 255),
            System.Drawing.Color.FromArgb(64, 0, 0),
            System.Drawing.Color.FromArgb(128, 64, 0),
            System.Drawing.Color.FromArgb(0, 64, 0),
            System.Drawing.Color.FromArgb(0, 64, 64),
            System.Drawing.Color.FromArgb(0, 0, 128),
            System.Drawing.Color.FromArgb(0, 0, 64),
            System.Drawing.Color.FromArgb(64, 0, 64),
            System.Drawing.Color.FromArgb(64, 0, 128),
            System.Drawing.Color.FromArgb(0, 0, 0),
            System.Drawing.Color.FromArgb(128, 128, 0),
            System.Drawing.Color.FromArgb(128, 128, 64),
            System.Drawing.Color.FromArgb(128, 128, 128),
            System.Drawing.Color.FromArgb(64, 128, 128),
            System.Drawing.Color.FromArgb(192, 192, 192),
            System.Drawing.Color.FromArgb(64, 0, 64),
            System.Drawing.Color.FromArgb(255, 255, 255)
        };

        /// <summary>
        /// Shared by all instances: it is filled from the file before the dialog opens and replaced
        /// with the palette's array after the dialog closes.
        /// </summary>
        static System.Drawing.Color[] Colors;

        private static List<System.Drawing.Color> GenerateCustomColorList(List<System.Drawing.Color> colors)
        {
            // Works on a copy so the caller's list is not changed. Example: 3 colours read from
            // the file give those 3 followed by 13 whites; 20 colours are returned as they are.
            var cColors = new List<System.Drawing.Color>(colors);
            for (int i = cColors.Count(); i < NCUSTOMCOLORS; i++)
            {
                cColors.Add(System.Drawing.Color.White);
            }
            return cColors;
        }

        public static List<System.Drawing.Color> GetCustomColors()
        {
            var colors = new List<System.Drawing.Color>();
            try
            {
                string path = Path.Combine(XMLUse.Current.ConfigPath, "mpChartUserColors.xml");
                // With no file the result is 16 whites.
                if (File.Exists(path))
                {
                    foreach (var iColor in XDocument.Load(path).Descendants("UserColor").Select(iColor => iColor))
                    {
                        // Elements lacking any of the three attributes are skipped; other
                        // attributes are ignored.
                        if (iColor.Attributes("red").Any()
                            && iColor.Attributes("green").Any()
                            && iColor.Attributes("blue").Any())
                        {
                            // A value that is not an integer, or one outside 0 to 255 for
                            // FromArgb, throws; the catch logs it and keeps the colours read
                            // before that element.
                            int red = Convert.ToInt32(iColor.Attribute("red").Value);
                            int green = Convert.ToInt32(iColor.Attribute("green").Value);
                            int blue = Convert.ToInt32(iColor.Attribute("blue").Value);
                            var color = System.Drawing.Color.FromArgb(red, green, blue);
                            colors.Add(color);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex.ToString());
            }
            finally
            {
                // Runs on success and failure alike, so callers always get at least 16 entries.
                colors = GenerateCustomColorList(colors);
            }
            return colors;
        }

        public static bool UpdateCustomColorsToXml(List<System.Drawing.Color> colors)
        {
            // Stays false unless a non-empty list has been saved; the finally block uses it to
            // choose between restoring and discarding the backup.
            bool isSuccess = false;
            string xmlFilePath = string.Empty;
            string xmlFileBackUpPath = string.Empty;

            try
            {
                xmlFilePath = Path.Combine(XMLUse.Current.ConfigPath, "mpChartUserColors.xml");
                if (File.Exists(xmlFilePath))
                {
                    // The backup path is the file path with ".xml" replaced by ".bkp". An older
                    // backup is deleted first because File.Move fails if the target exists.
                    xmlFileBackUpPath = xmlFilePath.Replace(".xml", ".bkp");
                    if (File.Exists(xmlFileBackUpPath))
                    {
                        File.Delete(xmlFileBackUpPath);
                    }
                    File.Move(xmlFilePath, xmlFileBackUpPath);
                }
                XDocument xmlDoc = new XDocument(new XDeclaration("1.0", "utf-8", "yes"));
                XElement xmlUserColors = new XElement("UserColors");
                // An empty list writes nothing and leaves isSuccess false, so any moved original
                // is restored below.
                if (colors.Count > 0)
                {
                    foreach (var colorValue in colors)
                    {
                        XElement xmlUserColor = new XElement("UserColor");
                        xmlUserColor.Add(new XAttribute("red", colorValue.R));
                        xmlUserColor.Add(new XAttribute("green", colorValue.G));
                        xmlUserColor.Add(new XAttribute("blue", colorValue.B));

                        xmlUserColors.Add(xmlUserColor);
                    }
                    xmlDoc.Add(xmlUserColors);
                    xmlDoc.Save(xmlFilePath);
                    isSuccess = true;
                }
            }
            catch (Exception ex)
            {
                Logger.Info(ex.ToString());
            }
            finally
            {
                // Acts only when a backup was made. On failure any file at the path is removed and
                // the backup is moved back; on success the backup is deleted. If no original
                // existed and the write fails, nothing is restored.
                if (!string.IsNullOrEmpty(xmlFileBackUpPath))
                {
                    if (!isSuccess)
                    {
                        if (File.Exists(xmlFilePath))
                        {
                            File.Delete(xmlFilePath);
                        }
                        File.Move(xmlFileBackUpPath, xmlFilePath);
                    }
                    else if (File.Exists(xmlFileBackUpPath))
                    {
                        File.Delete(xmlFileBackUpPath);
                    }
                }
            }
            return isSuccess;
        }

        public static bool IsSystemColor(System.Drawing.Color color)
        {
            // These predicates compare by RGB only, so alpha and colour names are ignored.
            return GetConstants(typeof(System.Drawing.SystemColors)).Where(x => IsColorEqual(x, color)).ToList().Count() > 0;
        }

        public static bool IsWebColor(System.Drawing.Color color)
        {
            return GetConstants(typeof(System.Drawing.Color)).Where(x => IsColorEqual(x, color)).ToList().Count() > 0;
        }

        public static bool IsBasicColor(System.Drawing.Color color)
        {
            return _basicColors.Where(x => IsColorEqual(x, color)).ToList().Count() > 0;
        }

        /// <summary>
        /// Alpha is ignored: transparent black equals opaque black.
        /// </summary>
        public static bool IsColorEqual(System.Drawing.Color color1, System.Drawing.Color color2)
        {
            if (color1.R == color2.R &&
                color1.G == color2.G &&
                color1.B == color2.B)
                return true;
            return false;
        }

        private static List<System.Drawing.Color> GetConstants(System.Type enumType)
        {
            // FamANDAssem and Family together make up the Public access value, so the mask keeps
            // getters that are both public and static.
            MethodAttributes attributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Static;

            // Only public properties are listed; of those, only the ones of type Color with a
            // public static getter are read.
            PropertyInfo[] properties = enumType.GetProperties();

            var list = new List<System.Drawing.Color>();
            for (int i = 0; i < properties.Length; ++i)
            {
                PropertyInfo info = properties[i];
                if (info.PropertyType == typeof(System.Drawing.Color))
                {
                    MethodInfo getMethod = info.GetGetMethod();
                    if ((getMethod != null) && ((getMethod.Attributes & attributes) == attributes))
                    {
                        object[] index = null;
                        // A null target and a null index read a static, non-indexed property.
                        list.Add((System.Drawing.Color)info.GetValue(null, index));
                    }
                }
            }
            return list;
        }

        public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            try
            {
                // GetCustomColors pads to at least 16 entries, so this array is never empty.
                Colors = GetCustomColors().ToArray();
                var colorEditor = this;
                // Builds the editor's non-public colour UI up front and stores it in the colorUI
                // field, so the base EditValue shows this instance with the custom colours set. If
                // these members are missing, the exception is logged and the value is returned.
                ConstructorInfo pickerConstructor = typeof(ColorEditor).GetNestedType("ColorUI", BindingFlags.NonPublic).GetConstructors()[0];
                FieldInfo colorUIField = typeof(ColorEditor).GetField("colorUI", BindingFlags.Instance | BindingFlags.NonPublic);
                object colorUiObj = pickerConstructor.Invoke(new object[] { colorEditor });
                colorUIField.SetValue(colorEditor, colorUiObj);

                // The colour UI's palette holds the custom-colour array that the dialog shows.
                object pal = colorUiObj.GetType().GetField("pal", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(colorUiObj);

                FieldInfo customColorsInfo = pal.GetType().GetField("customColors", BindingFlags.NonPublic | BindingFlags.Instance);

                if (Colors.Count() > 0)
                {
                    customColorsInfo.SetValue(pal, Colors);
                }

                // The base editor shows the dialog through the given provider and returns the
                // picked value.
                var selected = base.EditValue(context, provider, value);

                // Reads the palette's array back so custom colours edited in the dialog stay in
                // the static field.
                Colors = customColorsInfo.GetValue(pal) as System.Drawing.Color[];

                return selected;
            }
            catch (Exception oE)
            {
                Logger.Error(oE);
            }
            // On failure the value given is handed back unchanged.
            return value;
        }

    }
}
