namespace lorbeVio
{
    /// <summary>
    /// Direction of a Fourier transform: DDirection (Forward) goes from time to spectrum,
    /// IDirection (Inverse) from spectrum to time.
    /// </summary>
    public enum FFTs
    {
        DDirection,
        IDirection,
        Forward = DDirection,
        Inverse = IDirection
    }
}
