/*
 * Setup section: default and grouping flags, workspace prefix, parameters layout and creator
 * strings, geometry and auto-metadata flags, the setup master and the data source.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionSetup : ISectionBasics
    {
        bool IsDefault { get; }

        bool IsGroupDataInSameWs { get; }

        bool IsGroupChannels { get; }

        string WorkspacePrefixName { get; }

        string ParametersLayout { get; }

        string Creator { get; }

        bool IsGroupFunctions { get; }

        bool IsGeometry { get; }

        bool IsAutoMetadata { get; }

        SetupMaster Master { get; }

        DataSource DataSource { get; }
    }
}
