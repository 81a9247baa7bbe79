namespace ELSAVIO.Common.Enums
{
    /// <summary>
    /// Tacho kind of an input channel (0: no tacho).
    /// </summary>
    public enum Tacho
    {
        Tacho_TTL = 1
    }
}
