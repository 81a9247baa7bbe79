namespace CALDAZA.SOLROTOR.Common.XML
{
    /// <summary>
    /// Element and attribute names of the measurement parameters XML (ToString() is the name).
    /// </summary>
    public enum TagXML
    {
        Parameters,
        Parameter,
        Count,
        Name,
        Value
    }
}
