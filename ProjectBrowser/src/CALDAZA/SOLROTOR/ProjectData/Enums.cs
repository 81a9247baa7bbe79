namespace CALDAZA.SOLROTOR.ProjectData.Enums
{
    /// <summary>
    /// Column positions of the measurements editor's header list (MeasurementsHeaderColumns order).
    /// </summary>
    public enum MeasurementsHeaderColumnIndex
    {
        Index,
        Property,
        Value,
    }

    /// <summary>
    /// Column positions of the measurements editor's metadata list (MeasurementsMetaDataColumns order).
    /// </summary>
    public enum MeasurementsMetaDataColumnIndex
    {
        Index,
        Name,
        Value,
    }
}
