namespace ELSAVIO.Common.Database 
{
	/// <summary>
	/// Columns of the Setups table; ordinals follow column positions.
	/// </summary>
	public enum SetupsColumns
	{
		_VersionNumber, 
		_Id, 
		_VirtualDatabaseName, 
		_ProjectId, 
		_Name, 
		_Creator, 
		_WorkspacePrefixName, 
		_ParametersLayout, 
		/// <summary>
		/// One flag covers measurement, signal and workspace grouping, as the trailing note says.
		/// </summary>
		_GroupDataInSameWs,  // GroupMeasurements, GroupSignals, GroupWorkspaces
		_GroupChannels, 
		_GroupFunctions,
		_Geometry, 
		_AutoMetadata, 
		_Master, 
		_DataSource, // Hardware or Simulation
		_DataMode, //  Measured or Calculated
        _Parameters, 
        _IsDefault,
        _IsCreatorDefault,
        _Flags, 
        _NameId, 
        dbid,  // reseved for database functions, here just a placeholder for list editor
        rowid, // reseved for database functions, here just a placeholder for list editor,
		_Comment,
		_Identifier,
    }
}
