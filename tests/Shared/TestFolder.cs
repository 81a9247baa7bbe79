using System;
using System.Data.SQLite;
using System.IO;
using Xunit;

/// <summary>
/// A fresh folder for the files of one test (or fixture), with the install laid out; removed
/// after the SQLite connections the pool still holds on its files are let go.
/// </summary>
internal sealed class TestFolder : IDisposable
{
    public string Path { get; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Tests." + Guid.NewGuid().ToString("N"));

    public TestFolder()
    {
        Assert.NotNull(Install.CommonUserPath);
        Directory.CreateDirectory(Path);
    }

    public void Dispose()
    {
        SQLiteConnection.ClearAllPools();
        try { Directory.Delete(Path, true); } catch (IOException) { }
    }
}
