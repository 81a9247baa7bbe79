/*
 * Round-trips component layout data through CNetLayout and CNetStorage: attributes, a settings
 * object written through ISaveLayout, child storages and plain XML elements. It also checks the
 * false results of Open and Save. The main test saves to a temporary file, opens it in a fresh
 * layout, deserializes the components and reads each piece back, with attribute values coming back
 * as strings. Temporary files are deleted in finally blocks.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using syraRio;
using Xunit;
using zalteNia;

namespace LayoutAndControls.Tests
{
    public class LayoutTests
    {
        /// <summary>
        /// A component's settings object, written and read the way the project's ISaveLayout
        /// classes do it (attributes, then one empty child element per entry).
        /// </summary>
        private class TraceSettings : ISaveLayout
        {
            public string Version;
            public List<string> Colors = new List<string>();

            /// <summary>
            /// Takes Version from the current element, then steps with ReadStartElement until the
            /// reader stands on an end element. Along the way it keeps the Color of each empty
            /// Trace element.
            /// </summary>
            public void ReadXml(IOleXmlReader reader)
            {
                Version = reader.GetAttribute("Version");
                while (reader.NodeType != XmlNodeType.EndElement)
                {
                    reader.ReadStartElement();
                    if (reader.IsEmptyElement && reader.Name == "Trace")
                        Colors.Add(reader.GetAttribute("Color"));
                }
            }

            public void WriteXml(IOleXmlWriter writer, int nGraphIndex = -1)
            {
                // The attribute goes out first, before any Trace child is opened.
                writer.WriteAttributeString("Version", Version);
                foreach (string color in Colors)
                {
                    writer.WriteStartElement("Trace");
                    writer.WriteAttributeString("Color", color);
                    writer.WriteEndElement();
                }
            }
        }

        [Fact]
        public void ComponentPropertiesSavedInLayoutFileReadBackEqual()
        {
            string file = Path.GetTempFileName();
            try
            {
                var layout = new CNetLayout();
                INetStorage component = layout.Components.Add();
                component.WriteAttribute("ProgId", "ProjectBrowser.Component");
                component.WriteAttribute("Version", 3);
                component.WriteElement("Persistencies", new TraceSettings { Version = "02022015", Colors = { "-65536", "-16711936" } });
                component.Storages.TopElement = "Panes";
                component.Storages.Add().WriteAttribute("Id", 7);
                Assert.True(layout.Save(file));

                var reopened = new CNetLayout();
                Assert.True(reopened.Open(file));
                // Deserialize is called after Open and before the components are counted or read.
                Assert.True(reopened.Components.Deserialize());
                Assert.Equal(1, reopened.Components.Count());
                INetStorage read = reopened.Components.Item(0);
                Assert.Equal("ProjectBrowser.Component", read.ReadAttribute("ProgId"));
                // The integer 3 written above reads back as the string "3".
                Assert.Equal("3", read.ReadAttribute("Version"));

                var settings = new TraceSettings();
                // The saved element is read back through a reader handed to the same ReadXml, and
                // the reader is disposed afterwards.
                using (IOleXmlReader reader = read.Elements["Persistencies"].ToOleXmlReader)
                    settings.ReadXml(reader);
                Assert.Equal("02022015", settings.Version);
                Assert.Equal(new[] { "-65536", "-16711936" }, settings.Colors);

                Assert.Equal(1, read.Storages.Count());
                Assert.Equal("7", read.Storages.Item(0).ReadAttribute("Id"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PlainChildElementKeepsItsShapeWhenSavedAgain()
        {
            // A child without a settings object keeps its exact markup on Serialize, and
            // ReadElement hands it back as an XElement.
            var storage = new CNetStorage("Component");
            Assert.True(storage.Deserialize(XElement.Parse("<Component><Grid Rows=\"2\" /></Component>")));
            Assert.Equal("<Component><Grid Rows=\"2\" /></Component>", storage.Serialize().ToString(SaveOptions.DisableFormatting));
            Assert.Equal("2", ((XElement)storage.ReadElement("Grid")).Attribute("Rows").Value);
        }

        [Fact]
        public void StringElementIsSavedAsItsText()
        {
            var storage = new CNetStorage("Component");
            // A string value is stored as the element's text content, not as an attribute.
            Assert.True(storage.WriteElement("Title", "Run 1"));
            Assert.Equal("<Component><Title>Run 1</Title></Component>", storage.Serialize().ToString(SaveOptions.DisableFormatting));
        }

        [Fact]
        public void OpenRefusesMissingOrBrokenFile()
        {
            string file = Path.GetTempFileName();
            try
            {
                // An unclosed root makes the file not well-formed. Open returns false on it and on
                // a missing path, and Save returns false on an empty path.
                File.WriteAllText(file, "<Roots><Root>");
                var layout = new CNetLayout();
                Assert.False(layout.Open(file));
                Assert.False(layout.Open(file + ".missing"));
                Assert.False(layout.Save(""));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
