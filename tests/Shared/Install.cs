using System;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using Microsoft.Win32;

/// <summary>
/// Lays out what the installer leaves behind, once per test run, as install/layout.sh does for the
/// programs: the install key values RegistryItem reads (in a private Mono registry), the common user
/// folders, the shipped config files and the unit table database built from its script.
/// </summary>
internal static class Install
{
    private static readonly Lazy<string> commonUserPath = new Lazy<string>(() =>
    {
        string root = Path.Combine(Path.GetTempPath(), "Tests." + Guid.NewGuid().ToString("N"));
        string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Install");
        Directory.CreateDirectory(Path.Combine(root, "Config"));
        Directory.CreateDirectory(Path.Combine(root, "Log"));
        AppDomain.CurrentDomain.ProcessExit += (sender, e) => Directory.Delete(root, true);
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));

        using (RegistryKey key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).CreateSubKey(Key("KeySettingsInstallationPaths")))
        {
            key.SetValue("CommonUserPath", root);
            key.SetValue("BasePath", root);
            key.SetValue("BinariesPath", AppDomain.CurrentDomain.BaseDirectory);
            key.SetValue("CurrentVersion", "5.6");
            key.SetValue("BuildNumber", "5.6.9554.14231");
        }
        foreach (string file in Directory.GetFiles(shipped, "*.xml"))
            File.WriteAllText(Path.Combine(root, "Config", Path.GetFileName(file)), File.ReadAllText(file).Replace("@CommonUserPath@", root));

        using (var connection = new SQLiteConnection("Data Source=" + RegistryItem.UnitTableDatabaseFile))
        {
            connection.Open();
            using (var command = new SQLiteCommand(File.ReadAllText(Path.Combine(shipped, "UnitTable.sql")), connection))
                command.ExecuteNonQuery();
        }
        return root;
    });

    public static string CommonUserPath => commonUserPath.Value;

    /// <summary>The HKCU settings key the code writes its settings to.</summary>
    public static string SettingsKey => Key("KeySettings");

    /// <summary>A registry key name as RegistryItem's constants give it.</summary>
    public static string Key(string constant) => (string)typeof(RegistryItem).GetField(constant, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

    /// <summary>A stand-in server's registration as its installer leaves it: its ProgId's class id and class key.</summary>
    public static void Register(Type server)
    {
        string clsid = server.GUID.ToString("B");
        using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(server.GetCustomAttribute<ProgIdAttribute>().Value + @"\CLSID"))
            key.SetValue("", clsid);
        Registry.ClassesRoot.CreateSubKey(@"CLSID\" + clsid).Close();
    }
}
