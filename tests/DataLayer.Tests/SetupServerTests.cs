/*
 * Round-trips a project's default setup through CNetManagerOperations. A fresh project file gets a
 * measure setup and is given a default setup. That setup is read, changed and written back through
 * a CUnManagedSetupSqLiteWrapper, then read again. The constructor registers the
 * UnManagedSetupSqLite layer with Install before any wrapper is created. Each test works in its
 * own TestFolder, which Dispose removes.
 */
using System;
using System.IO;
using ELSAVIO.Common;
using lorbeVio;
using pelsaVio;
using Xunit;
using zalteNia;

namespace DataLayer.Tests
{
    /// <summary>The viewer's default setup job: a project's setup read and written through the setup
    /// database server that CUnManagedSetupSqLiteWrapper creates by ProgId.</summary>
    public class SetupServerTests : IDisposable
    {
        private readonly TestFolder _dir = new TestFolder();

        public SetupServerTests()
        {
            Install.Register(typeof(UnManagedSetupSqLite.Layer));
        }

        public void Dispose() => _dir.Dispose();

        [Fact]
        public void DefaultSetup_WrittenToTheProject_ReadsBackWithTheChanges()
        {
            string path = ProjectFile.Create(Path.Combine(_dir.Path, "Project.sop5"), out string projectId);
            using (var db = new CNetSqLiteDatabase())
                Assert.True(db.SystemMeasureSetup(path, 2, 1, 1, true));
            Assert.True(DBH.SetDefaultSetup(path));
            string setupId = DBH.GetDefaultSetupId(path);
            var wrapper = new CUnManagedSetupSqLiteWrapper();

            INetSetup setup = CNetManagerOperations.ReadNetSetupFromDatabase(path, setupId, wrapper);
            Assert.NotNull(setup);
            Assert.Equal(2, setup.InputChannels.Count());
            // The channel indexer takes an object key; a boxed 0 selects the first channel.
            object first = 0;
            setup.InputChannels[first].Name = "Front axle";
            setup.Acquisition.SampleFrequency = 12800;
            setup.Name = "Run-up";
            Assert.True(CNetManagerOperations.WriteNetSetupToDatabase(setup, path, projectId, wrapper));

            INetSetup back = CNetManagerOperations.ReadNetSetupFromDatabase(path, setupId, wrapper);
            Assert.Equal("Run-up", back.Name);
            Assert.Equal(12800f, back.Acquisition.SampleFrequency);
            Assert.Equal(2, back.InputChannels.Count());
            Assert.Equal("Front axle", back.InputChannels[first].Name);
            // Source channels are not edited, so their count must come through the write
            // unchanged.
            Assert.Equal(setup.SourceChannels.Count(), back.SourceChannels.Count());
            // The wrapper is released by hand after both reads and the write.
            wrapper.Release();
        }
    }
}
