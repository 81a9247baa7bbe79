namespace lorbeVio
{
    /// <summary>
    /// Kind of reference signal of a shock capture.
    /// </summary>
    public enum eRefSignalType
    {
        Computed
    }
}
