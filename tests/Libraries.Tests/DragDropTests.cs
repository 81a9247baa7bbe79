/*
 * Packs two dragged items into a CNetDragCollection and serialises it with ToXml. The XML is read
 * back with LINQ to XML to check the project file name and each item's type, name and id, in the
 * order the items were added.
 */
using System.Linq;
using System.Xml.Linq;
using ELSAVIO.Common.Enums;
using mpNetDragDrop;
using Xunit;

namespace Libraries.Tests
{
    public class DragDropTests
    {
        [Fact]
        public void DraggedRowsArePackedAndReadBack()
        {
            // As the project browser does: the table name gives the item type.
            Assert.True(CNetDragElement.IsValidDragItemType("Measurements"));
            // "None" is refused as a drag item type.
            Assert.False(CNetDragElement.IsValidDragItemType("None"));
            var element = new CNetDragElement { ProjectFile = "demo.sop5" };
            element.AddItem(CNetDragElement.GetDragItemType("Measurements"), "Run 1", "id-1");
            element.AddItem(NetDragItem.Modes, "Mode 1", "id-2");
            var collection = new CNetDragCollection();
            collection.Elements.Add(element);

            XElement drag = XElement.Parse(collection.ToXml());
            // The XML nests Collection, then Element, then one Item for each AddItem call.
            XElement packed = drag.Element("Collection").Element("Element");
            Assert.Equal("demo.sop5", packed.Element("Filename").Value);
            var items = packed.Elements("Item").Select(i => i.Element("Type").Value + "|" + i.Element("Name").Value + "|" + i.Element("Id").Value);
            Assert.Equal(new[] { "Measurements|Run 1|id-1", "Modes|Mode 1|id-2" }, items);
            // The type text written for the last item maps back to the same enum value.
            Assert.Equal(NetDragItem.Modes, CNetDragElement.GetDragItemType(packed.Elements("Item").Last().Element("Type").Value));
        }
    }
}
