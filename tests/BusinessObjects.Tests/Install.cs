using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using ELSAVIO.Common;
using Microsoft.Win32;

namespace BusinessObjects.Tests
{
    /// <summary>
    /// Lays out what the installer leaves behind, once per run: the CommonUserPath value that
    /// RegistryItem reads (in a private Mono registry) and Config\UnitTable.db.ut built from the
    /// shipped script 024_CALDAZACommon/install/UnitTable.sql.
    /// </summary>
    internal static class Install
    {
        private static readonly Lazy<string> commonUserPath = new Lazy<string>(() =>
        {
            string root = Path.Combine(Path.GetTempPath(), "BusinessObjects.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(root, true);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));

            // The key name is the one RegistryItem reads.
            string keyName = (string)typeof(RegistryItem)
                .GetField("KeySettingsInstallationPaths", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(keyName))
                key.SetValue("CommonUserPath", root);

            string script = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UnitTable.sql"));
            using (var connection = new SQLiteConnection("Data Source=" + RegistryItem.UnitTableDatabaseFile))
            {
                connection.Open();
                using (var command = new SQLiteCommand(script, connection))
                    command.ExecuteNonQuery();
            }
            return root;
        });

        public static string CommonUserPath => commonUserPath.Value;
    }
}
