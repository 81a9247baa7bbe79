/*
 * Declares three internal enumerations: views, database triggers, and the kinds of data that can
 * be added to an older project database on import. Each one starts with None, so None is its
 * default value of 0.
 */
#region Views
namespace pelsaVio.Enums
{
    enum Views
    {
        /// <summary>
        /// Implicit numbering starts here at 0, so GUID is 1 and FlagsWorkspaces is 11.
        /// </summary>
        None,
        GUID,
        FlagsComponents,
        FlagsGeometries,
        FlagsMeasurements,
        FlagsModes,
        FlagsProjects,
        FlagsRootOfProjects,
        FlagsRecorderChannels,
        FlagsRecorders,
        FlagsSubWorkspace,
        FlagsWorkspaces
    }
}
#endregion

#region Triggers
namespace pelsaVio.Enums
{
    enum Triggers
    {
        /// <summary>
        /// Zero value, which is also what an unset Triggers field holds.
        /// </summary>
        None,
        TriggerAfterInsertWorkspaceUpdateTableWorkspaces,
        TriggerAfterInsertWorkspace,
        TriggerInsertMeasurements,
        TriggerUpdateMeasurements,
        TriggerInsertModes,
        TriggerUpdateModes,
        TriggerInsertRecorders,
        TriggerUpdateRecorders,
        TriggerGeometry,
        TriggerSetupSetNewIsDefault,
        TriggerSetupCheckIsCreatorDefault,
        TriggerSetupMeasure,
        TriggerSetupPostProcess,
        TriggerSetupSetIsDefaultAfterDelete,
        TriggerSetupSetCreatorDefaultAfterUpdate,
        TriggerSetupSetIsCreatorDefaultAfterDelete,
        TriggerAfterInsertSubWorkspace,
        TriggerInsertGpsTracks,
        TriggerUpdateGpsTracks
    }
}
#endregion

#region Import
namespace pelsaVio.Enums
{
    enum AddToOldProjectDatabase
    {
        /// <summary>
        /// Zero value, and the default for an unset field.
        /// </summary>
        None,
        Recorders,
        RecorderChannels,
        RootOfProjects,
        Groups,
        SubWorkspace,
        RootOfProjectsInsertOrReplace,
        TachoChannels,
        PostAutomation,
        Triggers,
        GPSSettings,
        GPSTracks,
        CanDevices,
        CanSignals
    }
}
#endregion
