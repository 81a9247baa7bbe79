/*
 * Checks that XMLUse.Current writes settings to mpNetConfigSettings.xml in the Config folder of
 * the common user path and reads them back. It also checks that the E1432 driver path is taken
 * from the registry. EntriesNamed parses the file itself and counts the v elements with a given
 * name attribute. That count shows a rewritten setting updates its entry instead of adding a
 * second one.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ELSAVIO.Common;
using Microsoft.Win32;
using Xunit;

namespace Common.Tests
{
    /// <summary>XMLUse: settings written to the user's mpNetConfigSettings.xml are read back.</summary>
    public class SettingsTests
    {
        public SettingsTests()
        {
            _ = Install.CommonUserPath;
        }

        private static int EntriesNamed(string name) =>
            XDocument.Load(XMLUse.Current.ConfigSettingsXmlPathFile).Descendants("v").Count(v => (string)v.Attribute("name") == name);

        [Fact]
        public void SettingsRoundTripThroughTheConfigFile()
        {
            Assert.Equal(Path.Combine(Install.CommonUserPath, "Config", "mpNetConfigSettings.xml"), XMLUse.Current.ConfigSettingsXmlPathFile);

            XMLUse.Current.SimulatedHardware = 1;
            Assert.Equal(1, XMLUse.Current.SimulatedHardware);
            XMLUse.Current.SimulatedHardware = 0;
            Assert.Equal(0, XMLUse.Current.SimulatedHardware);
            // Two writes of SimulatedHardware must leave exactly one entry in the file.
            Assert.Equal(1, EntriesNamed("SimulatedHardware"));

            XMLUse.Current.WriteValueToConfigSettings("RegisteredOwner", "Tester");
            Assert.Equal("Tester", XMLUse.Current.RegisteredOwner);
            // A missing entry gives the fallback.
            Assert.Equal("fallback", XMLUse.Current.ReadValueFromConfigSettings("NoSuchEntry", "fallback"));
        }

        [Fact]
        public void AcquisitionDriverIsReadFromTheRegistryValueItWritesTo()
        {
            string driver = Path.Combine(Install.CommonUserPath, "Dummy_Acq.dll");
            try
            {
                // This setter is expected to write the E1432-File registry value under
                // Install.SettingsKey; the finally block removes that value again.
                XMLUse.Current.E1432File = driver;
                // The registry value wins over the settings file's.
                XMLUse.Current.WriteValueToConfigSettings("E1432-File", "other.dll");
                Assert.Equal(driver, XMLUse.Current.E1432FileFromRegistry);
            }
            finally
            {
                // The key is opened writable so the value can be deleted. A missing key or value
                // is ignored.
                using (var key = Registry.CurrentUser.OpenSubKey(Install.SettingsKey, true))
                    key?.DeleteValue("E1432-File", false);
            }
        }
    }
}
