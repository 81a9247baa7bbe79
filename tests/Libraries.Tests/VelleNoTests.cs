using System;
using System.Data.SQLite;
using System.IO;
using Microsoft.Win32;
using ELSAVIO.Common;
using velleNo;
using Xunit;

namespace Libraries.Tests
{
    public class VelleNoTests
    {
        /// <summary>
        /// Lays out an install in a temporary folder: the installation-paths registry key (in a
        /// private Mono machine registry), the config settings naming the language, and the
        /// language database with one German text.
        /// </summary>
        private static string MakeInstall()
        {
            string root = Path.Combine(Path.GetTempPath(), "velleNo_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "ConfigDefaults"));
            Directory.CreateDirectory(Path.Combine(root, "Config"));
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            using (RegistryKey regKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(Install.Key("KeySettingsInstallationPaths")))
            {
                regKey.SetValue("BinariesPath", root);
                regKey.SetValue("CommonUserPath", root);
            }
            File.WriteAllText(Path.Combine(root, "Config", "mpNetConfigSettings.xml"), "<settings><v name=\"Language\" value=\"de-DE\" /></settings>");

            using (var connection = new SQLiteConnection("Data Source=" + RegistryItem.MultiLanguageDatabase))
            {
                connection.Open();
                new SQLiteCommand("create table caldazaLanguage (Id INTEGER, Language_Variant TEXT, ISO6391_Code_And_LanguageTag TEXT, available INTEGER);" +
                    "create table caldazaText (IdProduct INTEGER, IdLanguage INTEGER, IdText TEXT, IdNum INTEGER, Text TEXT, Class TEXT);" +
                    "insert into caldazaLanguage values (1, 'English', 'en-GB', 1), (2, 'Deutsch', 'de-DE', 1);" +
                    "insert into caldazaText values (3, 2, 'Close project', 1, 'Projekt schliessen', 'Menu'), (4, 2, 'Open', 2, 'Oeffnen', 'Menu');", connection).ExecuteNonQuery();
            }
            return root;
        }

        [Fact]
        public void TT_GivesTheLoadedTranslationAndAddsMissingTexts()
        {
            Assert.Equal("Close project", MLS.TT("Close project"));

            MakeInstall();
            // The settings may already be open on another class's install: the language goes there.
            XMLUse.Current.Language = "de-DE";
            Assert.True(MLS.InitText());

            Assert.Equal("Projekt schliessen", MLS.TT("Close Project"));
            // Texts of other products are not loaded; in add-text mode the text is written back.
            Assert.Equal("Open", MLS.TT("Open"));
            using (var connection = new SQLiteConnection("Data Source=" + RegistryItem.MultiLanguageDatabase))
            {
                connection.Open();
                var command = new SQLiteCommand("select count(*) from caldazaText where IdProduct = 3 and IdText = @text", connection);
                command.Parameters.AddWithValue("@text", "Open");
                Assert.Equal(2L, Convert.ToInt64(command.ExecuteScalar()));
            }
        }
    }
}
