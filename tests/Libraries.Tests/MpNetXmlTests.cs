/*
 * Tests NetXmlWriter and NetXmlReader. A document built element by element is read back by name
 * and index. The reader's open state after bad input is checked too. WriteEndDocument returns the
 * finished XML as a string, which Open takes directly; Load takes a file path instead.
 */
using System.IO;
using mpNetXml;
using Xunit;

namespace Libraries.Tests
{
    public class MpNetXmlTests
    {
        [Fact]
        public void WrittenDocumentIsReadBack()
        {
            var writer = new NetXmlWriter();
            Assert.True(writer.WriteStartDocument());
            writer.WriteStartElement("Setup");
            writer.WriteAttributeString("Name", "Run 1");
            writer.WriteStartElement("Channel");
            writer.WriteAttributeString("Id", "7");
            writer.WriteEndElement();
            writer.WriteEndElement();
            // The two WriteEndElement calls close Channel and then Setup, so Channel ends up
            // nested inside Setup.
            string xml = writer.WriteEndDocument();

            var reader = new NetXmlReader();
            Assert.True(reader.Open(xml));
            // GetElement(0) takes the first match. Channel is looked up through the Setup element,
            // so the nesting is checked as well.
            NetXmlElement setup = reader.GetElements("Setup").GetElement(0);
            Assert.Equal("Run 1", setup.GetAttribute("Name"));
            Assert.Equal("7", setup.GetElements("Channel").GetElement(0).GetAttribute("Id"));
        }

        [Fact]
        public void LoadOfABrokenFileDropsThePreviousDocument()
        {
            string file = Path.GetTempFileName();
            try
            {
                var reader = new NetXmlReader();
                File.WriteAllText(file, "<Setup Name=\"Run 1\" />");
                Assert.True(reader.Load(file));
                // The truncated attribute makes this load fail. IsOpen being false then shows the
                // first document was not kept.
                File.WriteAllText(file, "<Setup Name=");
                Assert.False(reader.Load(file));
                Assert.False(reader.IsOpen);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void OpenRefusesTextWithoutXmlDeclaration()
        {
            var reader = new NetXmlReader();
            // Text with no XML declaration is refused and leaves the reader closed.
            Assert.False(reader.Open("Setup Name=Run 1"));
            Assert.False(reader.IsOpen);
        }
    }
}
