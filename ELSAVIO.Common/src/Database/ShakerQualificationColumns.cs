/*
 * Numbers the qualification fields 0 to 7, starting at TestType; none of these names carry the
 * leading underscore.
 */
namespace ELSAVIO.Common.Database 
{
    public enum ShakerQualificationColumns
    {
        TestType, 
        SensorNr, 
        Frequency, 
        FrequencyResult, 
        UnionId,
        PreviousTestAnnualMeasTime,
        StandardMeanCPMHourly,
        TestMeanCPM,
    }
}
