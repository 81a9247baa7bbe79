/*
 * Numbers the shape fields 0 to 7, matching ParticipationsColumns member for member.
 */
namespace ELSAVIO.Common.Database
{
	public enum ShapesColumns
	{
		_VersionNumber, 
		_Id, 
		_ModeId, 
		_Component, 
		_Node, 
		_Direction, 
		_Real, 
		_Imag, 
	}
}
