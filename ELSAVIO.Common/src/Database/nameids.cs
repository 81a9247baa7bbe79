/*
 * Numbers the name kinds from None = 0, then skips 7, so Recorders is 9 and GPSTracks is 10.
 */
namespace ELSAVIO.Common.Database
{
	public enum NameIds
	{
		None,
		Measurements,
		Modes,
		Geometries,
		Setups,
		Layouts,
		Measure,
		Post_Process = 8,
		Recorders,
		GPSTracks,
	}
}
