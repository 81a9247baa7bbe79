/*
 * Round-trip tests for setups, setup collections, modes, shared memory, node queries and component
 * commits. Each test uses a temporary folder that the constructor makes and Dispose deletes
 * together with its contents. xUnit builds a new class instance for each test, so every test gets
 * a folder of its own. The SQLite tests create only the tables they need, by hand, before calling
 * the code they test.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using ELSAVIO.Common.Database;
using lorbeVio;
using Xunit;

namespace BusinessObjects.Tests
{
    public class SetupAndMenuTests : IDisposable
    {
        /// <summary>
        /// The GUID makes the folder name unique for each instance.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "lorbeVio.Tests." + Guid.NewGuid().ToString("N"));

        public SetupAndMenuTests()
        {
            // Install.CommonUserPath is read before anything else, and the test stops at once if
            // it is null.
            Assert.NotNull(Install.CommonUserPath);
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // The recursive delete also removes the files the test wrote.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Setup_saved_as_xml_loads_back_equal()
        {
            var setup = new CNetSetup();
            // The < and & characters check that escaped XML text loads back unchanged.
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
            // The casts reach the concrete Equals overloads, which compare settings.
            Assert.True(((CNetRpm)loaded.Rpm).Equals(setup.Rpm));
            Assert.True(((CNetAcquisition)loaded.Acquisition).Equals(setup.Acquisition));
        }

        [Fact]
        public void Setup_collection_saved_to_an_index_loads_back()
        {
            var setups = new CNetSetups(null);
            // Add takes ref parameters, so the optional key and position arguments are passed as
            // Type.Missing variables.
            object setup = new CNetSetup { Name = "Run-up" }, missing = Type.Missing;
            setups.Add(ref setup, ref missing, ref missing, ref missing);
            string index = Path.Combine(folder, "setups.xml");
            Assert.True(setups.Save(index, false));

            var loaded = new CNetSetups(null);
            Assert.True(loaded.Load(index));
            // The index file alone is enough to rebuild the collection with the setup at position
            // 0.
            Assert.Equal("Run-up", loaded[0].Name);
        }

        [Fact]
        public void Setup_written_to_shared_memory_reads_back()
        {
            var setup = new CNetSetup();
            setup.Name = "Shared";
            Assert.True(setup.WriteToSharedMemory());

            var read = new CNetSetup();
            // The reader finds the block by the name the writer exposes in SharedMemoryWriterName.
            Assert.True(read.ReadFromSharedMemory(setup.SharedMemoryWriterName));
            Assert.Equal("Shared", read.Name);
        }

        [Fact]
        public void Mode_saved_as_xml_loads_back_with_its_shape()
        {
            var mode = new CNetMode { Name = "M1", Frequency = 12.5f, Type = ELSAVIO.Common.Enums.netModeType.MTYPE_OPERATING };
            mode.Shape.Add(new CNetModeCoeff { Component = "Plate", Node = "1", Direction = ELSAVIO.Common.Enums.netDirection.DIR_Y, Real = 0.5f, Imag = -1f });
            string data = Path.Combine(folder, "mode.dat"), index = Path.Combine(folder, "mode.xml");
            // SaveXmlFormat writes the mode's data file; the index written next points to it
            // through a File element, and that index is what Load reads.
            Assert.True(mode.SaveXmlFormat(data));
            File.WriteAllText(index, "<Modes><Mode><File>" + data + "</File></Mode></Modes>");

            var loaded = new CNetMode();
            Assert.True(loaded.Load(index));
            Assert.Equal((12.5f, ELSAVIO.Common.Enums.netModeType.MTYPE_OPERATING), (loaded.Frequency, loaded.Type));
            // Assert.Single both checks that there is exactly one coefficient and returns it.
            CNetModeCoeff coefficient = Assert.Single(loaded.Shape);
            Assert.Equal((ELSAVIO.Common.Enums.netDirection.DIR_Y, 0.5f, -1f), (coefficient.Direction, coefficient.Real, coefficient.Imag));
        }

        [Fact]
        public void Nodes_are_queried_by_a_predicate_on_their_component()
        {
            string database = Path.Combine(folder, "project.sop5");
            using (var connection = new SQLiteConnection("Data Source=" + database))
            {
                connection.Open();
                // In SQL, 'c''1' stores the text c'1, so the first node's component id contains a
                // single quote.
                new SQLiteCommand("CREATE TABLE Nodes (_Id TEXT, _ComponentId TEXT, _Name TEXT);" +
                                  "INSERT INTO Nodes VALUES ('n1', 'c''1', 'A'), ('n2', 'c2', 'B');", connection).ExecuteNonQuery();
            }
            // The quote in the id checks that the value in the predicate reaches the query and
            // matches exactly.
            string componentId = "c'1";

            var nodes = DatabaseWrapper.QueryNodes(database, x => x.ComponentId == componentId, null);

            Assert.Single(nodes);
            Assert.Equal("n1", nodes[0].Id);
        }

        [Fact]
        public void Component_commit_fails_with_its_lines_and_passes_without_triangles()
        {
            string database = Path.Combine(folder, "geometry.sop5");
            // Makes one table for each columns enum: the table name is the type name without
            // "Columns" (ComponentsColumns gives Components), and the columns are the enum names
            // that start with "_", with _Id as the primary key.
            void CreateTables(params Type[] columns)
            {
                using (var connection = new SQLiteConnection("Data Source=" + database))
                {
                    connection.Open();
                    foreach (Type table in columns)
                        new SQLiteCommand($"CREATE TABLE {table.Name.Replace("Columns", "")} ({string.Join(", ", Enum.GetNames(table).Where(c => c.StartsWith("_")))}, PRIMARY KEY (_Id))", connection).ExecuteNonQuery();
                }
            }
            // No Lines table yet, so the first commit must fail.
            CreateTables(typeof(ComponentsColumns), typeof(NodesColumns), typeof(TrianglesColumns));
            CNetComponent Component(bool withTriangle)
            {
                // The component gets a parent geometry before any nodes are added.
                var component = new CNetComponent { Parent = new CNetGeometry() };
                // The nodes are named 1, 2 and 3; the line and the triangle refer to them by those
                // names.
                component.AddNodes(new List<CNetNode> { new CNetNode { Name = "1" }, new CNetNode { Name = "2" }, new CNetNode { Name = "3" } });
                component.AddLine("1", "2");
                if (withTriangle)
                    component.AddTriangle("1", "2", "3");
                return component;
            }

            // Both components have a line; this one is inserted while the Lines table is missing
            // and must report failure.
            Assert.False(Component(true).CommitToDatabase(ELSAVIO.Common.Enums.eCommitType.Insert, database));
            CreateTables(typeof(LinesColumns));
            // Once Lines exists, a component with a line but no triangle commits.
            Assert.True(Component(false).CommitToDatabase(ELSAVIO.Common.Enums.eCommitType.Insert, database));
        }
    }
}
