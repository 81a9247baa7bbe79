using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using lorbeVio;
using pelsaVio;
using Xunit;

/// <summary>Project files made by pelsaVio and filled by lorbeVio's objects, for the test projects that reference both.</summary>
internal static class ProjectFile
{
    /// <summary>A new project file holding its project row alone.</summary>
    public static string Create(string path, out string projectId)
    {
        using (var db = new CNetSqLiteDatabase())
        {
            Assert.True(db.Create(path));
            var project = new CNetSqLiteProjects.CManagedSqLiteProject { Id = DBHelper.CreateNewId(), Name = System.IO.Path.GetFileName(path), FullPathName = path };
            Assert.True(db.Projects.AddSqLiteProject(project, CNetSqLiteProjects.NameOfTable));
            projectId = project.Id;
        }
        return path;
    }

    /// <summary>A new project file with one workspace, "Run 1", holding one measurement, "Channel 1".</summary>
    public static string CreateWithMeasurement(string path)
    {
        Create(path, out string projectId);
        var workspace = new CNetWorkspace(new CNetProject { Id = projectId }) { Name = "Run 1" };
        Assert.True(workspace.CommitToDatabase(eCommitType.Insert, path));
        Assert.True(new CNetMeasurement { Name = "Channel 1", Parent = workspace }.CommitToDatabase(eCommitType.Insert, path));
        return path;
    }
}
