/*
 * Numbers the mode fields 0 to 33 in declared order, so each value depends on every member above
 * it.
 */
namespace ELSAVIO.Common.Database
{
    public enum ModesColumns
    {
		_VersionNumber, 
		_Id, 
		_WorkspaceId, 
		_Name, 
		_Description, 
		_Frequency, 
		_Damping, 
		_Type, 
		_Method, 
		_ModalPhaseCollinearity, 
		_MeanPhaseDeviation, 
		_ModeOvercomplexityValue, 
		_Mif, 
		_ModalAreal, 
		_ModalAimag, 
		_SoftwareRevision, 
		_MeasTime, 
		_OriginWorkspace,
        _SetNumber, 
		_Flags, 
		_NameId, 
		_GroupName, 
		/// <summary>
		/// Project is 22 and Workspace is 23; a member inserted above them would shift these and
		/// every later value by one.
		/// </summary>
		Project, 
		Workspace, 
		dbid, 
		rowid,
		_Coefficient,
		_Uncertainty,
		_FrequencyOriginal,
		_X,
		_Y,
		_Width,
		_Height,
		_SubWorkspaceId,
    }
}
