using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ELSAVIO.Mainframe;
using ELSAVIO.Project;
using lorbeVio;
using pelsaVio;
using zalteNia;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>Text imports and the main window's place, on the viewer of ViewerTests.</summary>
    public partial class ViewerTests
    {
        /// <summary>Opens the text file in the viewer and gives the measurements of the project it was converted to.</summary>
        private ParentedBindingList<CNetMeasurement> Import(string name, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(_viewer.Dir, name), lines);
            FileDialogs.CWF = _viewer.Dir;
            var functions = new CNetFunctions(_viewer.Manager);
            functions.OpenProject(Path.Combine(_viewer.Dir, name));
            functions.ExitProject();
            return DatabaseWrapper.QueryMeasurements(Path.Combine(_viewer.Dir, Path.ChangeExtension(name, ".sop5")), x => true, null, referenceDatabaseInvoked: false);
        }

        [Fact]
        public void TextFileOfTwoColumns_GivesAMeasurementOfEachWithAllItsValues()
        {
            var measurements = Import("Two.csv", "Time;Acc;Force", "0;1.5;10", "0.1;2.5;20", "0.2;3.5;30", "0.3;4.5;40");

            Assert.Equal(new[] { "Acc", "Force" }, measurements.Select(m => m.Name).OrderBy(n => n));
            Assert.Equal(new float[] { 1.5f, 2.5f, 3.5f, 4.5f }, measurements.Single(m => m.Name == "Acc").YRealArray);
            Assert.Equal(new float[] { 10, 20, 30, 40 }, measurements.Single(m => m.Name == "Force").YRealArray);
        }

        [Fact]
        public void TextFileOfOneColumn_GivesAMeasurementWithAllItsValues()
        {
            // No x unit is given, so the x axis has no unit to scale by.
            var measurement = Assert.Single(Import("One.csv", "1.5", "2.5", "3.5"));
            Assert.Equal(new float[] { 1.5f, 2.5f, 3.5f }, measurement.YRealArray);
        }

        [Fact]
        public void TextFileOfAmplitudeAndPhase_LeavesARowWithoutPhaseAtZero()
        {
            var measurement = Assert.Single(Import("Polar.csv", "Frequency [Hz];Amplitude [m];Phase [deg]", "1;2;0", "2;4", "3;6;0"));
            Assert.Equal(new float[] { 2, 0, 6 }, measurement.YRealArray);
        }

        [Fact]
        public void SecondTextFileOfAnotherXUnit_IsScaledByItsOwnUnit()
        {
            // Both files name every unit, so no dialog is asked; the second gives x in milliseconds.
            string database = _viewer.NewProject("TwoImports.sop5");
            var controller = new taldaVel.ImportTextController(_viewer.Manager);
            File.WriteAllLines(Path.Combine(_viewer.Dir, "S.csv"), new[] { "Time [s];Acc [m]", "0;1", "1;2", "2;3" });
            File.WriteAllLines(Path.Combine(_viewer.Dir, "Ms.csv"), new[] { "Time [ms];Acc [m]", "0;1", "1;2", "2;3" });
            controller.ImportToWs(database, false, Path.Combine(_viewer.Dir, "S.csv"));
            controller.ImportToWs(database, false, Path.Combine(_viewer.Dir, "Ms.csv"));

            var increments = DatabaseWrapper.QueryMeasurements(database, x => true, null, referenceDatabaseInvoked: false)
                .Where(m => m.Name.Contains("Acc")).Select(m => Math.Round(m.XIncrement, 6)).OrderBy(x => x);
            Assert.Equal(new[] { 0.001, 1 }, increments);
        }

        [Fact]
        public void TextFileOfHeadersAlone_IsRefused()
        {
            Assert.Empty(Import("Header.csv", "Time;Acc;Force"));
        }

        [Fact]
        public void MainWindow_ShowsAtItsSavedPlace()
        {
            // The settings class the main window keeps its place in, and its save of the place.
            Type settingsType = typeof(FrmMainViewer).Assembly.GetType("ELSAVIO.Mainframe.Properties.Settings");
            object settings = settingsType.GetProperty("Default").GetValue(null);
            var saved = new Point(30, 40);
            settingsType.GetProperty("Location").SetValue(settings, saved);
            settingsType.GetProperty("WindowState").SetValue(settings, "normal");

            // Placed as the main window is: centred by its designer, then its Load reads the settings.
            using (var window = new Form { StartPosition = FormStartPosition.CenterScreen })
            {
                window.Load += (sender, e) => settingsType.GetMethod("OnCloseOrLoad").Invoke(settings, new[] { sender, e });
                window.Show();
                Application.DoEvents();
                Assert.Equal(saved, window.Location);
            }
        }
    }
}
