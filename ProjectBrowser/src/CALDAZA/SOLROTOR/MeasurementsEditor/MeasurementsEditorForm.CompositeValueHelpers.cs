/*
 * Static helpers for composite values in the measurements editor. They join value parts into one
 * string and size and style the borderless text boxes placed in a FlowLayoutPanel cell editor.
 * JoinMeasName takes per-position separators from the shared DictionaryCompositeSeparators under
 * the _Name column key, while Join always uses the fixed "." separator. Because the dictionaries
 * are static, every use of the class shares them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Common.Database;
using ELSAVIO.ProjectBrowser;


namespace CALDAZA.SOLROTOR.MeasurementsEditor
{
    public partial class MeasurementsEditorForm : ProjectForm
    {

        internal static partial class CompositeValue
        {
            private static string JoinMeasName(List<string> aList)
            {
                // The _Name entry must already be present, because the dictionary indexer throws
                // on a missing key.
                List<string> separators = DictionaryCompositeSeparators[(MeasurementsColumns._Name).ToString()];

                return string.Join("", aList.Select((string name, int index) => {
                    if (index < aList.Count - 1)
                    {
                        // The separator at position index follows part index, and past the end of
                        // the separator list the last separator repeats. For example, parts A, B,
                        // C with separators "," and "-" give "A,B-C", and with only "," they give
                        // "A,B,C".
                        int c = Math.Min(index, separators.Count - 1);
                        return name + separators[c];
                    }
                    else
                    {
                        return name;
                    }
                }));
            }

            private static string Join(List<string> aList)
            {
                return string.Join(CompositeSeparator, aList);
            }

            private static int RequiredWidth(TextBox aTextBox)
            {
                // Rounds the measured text width up and adds the horizontal margins. For example,
                // a width of 37.2 px with the zero side margins set by CommonProperties gives 38.
                return (int)Math.Ceiling(aTextBox.CreateGraphics().MeasureString(aTextBox.Text, aTextBox.Font).Width) + aTextBox.Margin.Left + aTextBox.Margin.Right;
            }

            private static void CommonProperties(TextBox aTextBox, FlowLayoutPanel aCellEditor)
            {
                aTextBox.Margin = new Padding(0, 1, 0, 1);
                aTextBox.BorderStyle = BorderStyle.None;
                aTextBox.TextAlign = HorizontalAlignment.Center;
                aTextBox.Height = aCellEditor.Height;
                aTextBox.Multiline = false;
                aTextBox.WordWrap = false;
            }
            private static Dictionary<string, List<string>> DictionaryAllCompositeSeparators = new Dictionary<string, List<string>>();
            private static Dictionary<string, List<string>> DictionaryCompositeSeparators = new Dictionary<string, List<string>>();
            private static Dictionary<string, List<string>> DictionaryCompositeParts = new Dictionary<string, List<string>>();
            private static Dictionary<string, bool> DictionaryCompositePartsModified = new Dictionary<string, bool>();
            private static Dictionary<string, Dictionary<string, List<string>>> DictionaryAllCompositeParts = new Dictionary<string, Dictionary<string, List<string>>>();
            public static string MultipleValues { get; } = "<MultiVals>";

            public static string CompositeSeparator { get; } = ".";

            private static string[] CompositeSeparators { get; } = new string[] { CompositeSeparator };

            private static string[] MeasNameSeparators { get; } = new string[] { "," };
        }
    }
}
