using System;
using System.Data.SQLite;
using System.IO;
using ELSAVIO.Common.Enums;
using lorbeVio;
using zalteNia;
using Xunit;

namespace BusinessObjects.Tests
{
    public class SetupAndMenuTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lorbeVio.Tests." + Guid.NewGuid().ToString("N"));

        public SetupAndMenuTests()
        {
            Assert.NotNull(Install.CommonUserPath);
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Setup_saved_as_xml_loads_back_equal()
        {
            var setup = new CNetSetup();
            setup.Name = "Run-up <A&B>";
            setup.Creator = "Tester";
            setup.Rpm.StartRPM = 600;
            setup.Rpm.EndRPM = 3000;
            string file = Path.Combine(folder, "setup.xml");

            Assert.True(setup.SaveXmlFormat(file, false));
            var loaded = new CNetSetup();
            Assert.True(loaded.Load(file, true));

            Assert.Equal("Run-up <A&B>", loaded.Name);
            Assert.Equal("Tester", loaded.Creator);
            Assert.True(((CNetRpm)loaded.Rpm).Equals(setup.Rpm));
            Assert.True(((CNetAcquisition)loaded.Acquisition).Equals(setup.Acquisition));
        }

        [Fact]
        public void Menus_are_read_from_a_menu_file()
        {
            string file = Path.Combine(folder, "menus.xml");
            File.WriteAllText(file,
                "<Menus><Menu><Type>Menu</Type><Name>File</Name><Caption>File</Caption>" +
                "<Item><Type>String</Type><Name>Open</Name><Caption>Open</Caption><ShortCut>Ctrl+O</ShortCut></Item>" +
                "<Item><Type>Separator</Type></Item>" +
                "</Menu></Menus>");

            var menus = new CNetMenus();
            Assert.True(menus.Load(file, false));

            Assert.Equal(1, menus.Count());
            int first = 0;
            INetMenu menu = menus.Item(ref first);
            Assert.Equal("File", menu.Name);
            Assert.Equal(2, menu.MenuItems.Count(false));
            INetMenuItem open = menu.MenuItems.Item(ref first);
            Assert.Equal("Open", open.Caption);
            Assert.Equal(netMenuItemType.String, open.Type);
        }

        [Fact]
        public void Nodes_are_queried_by_a_predicate_on_their_component()
        {
            string database = Path.Combine(folder, "project.sop5");
            using (var connection = new SQLiteConnection("Data Source=" + database))
            {
                connection.Open();
                new SQLiteCommand("CREATE TABLE Nodes (_Id TEXT, _ComponentId TEXT, _Name TEXT);" +
                                  "INSERT INTO Nodes VALUES ('n1', 'c''1', 'A'), ('n2', 'c2', 'B');", connection).ExecuteNonQuery();
            }
            string componentId = "c'1";

            var nodes = DatabaseWrapper.QueryNodes(database, x => x.ComponentId == componentId, null);

            Assert.Single(nodes);
            Assert.Equal("n1", nodes[0].Id);
        }
    }
}
