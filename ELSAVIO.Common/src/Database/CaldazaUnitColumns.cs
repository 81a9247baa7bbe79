/*
 * Numbers the unit fields from Id = 0 to AGroup = 8, in declared order.
 */
namespace ELSAVIO.Common.Database
{
    public enum CaldazaUnitColumns 
    {
		Id, 
		IdDimension, 
		Name, 
		ScaleFactor, 
		Offset, 
		DbRef, 
		Dflt, 
		AliasOfIdUnit, 
		AGroup, 
	}
}
