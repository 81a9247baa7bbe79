using System;
using System.Data.SQLite;
using System.IO;
using lorbeVio;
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
