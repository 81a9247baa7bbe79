/*
 * Numbers the dimension fields Id through DefaultUnit as 0 to 4, in declared order.
 */
namespace ELSAVIO.Common.Database 
{
    public enum CaldazaDimensionColumns 
    {
        Id, 
        Name, 
        Formula, 
        DimFlags, 
        DefaultUnit, 
    }
}
