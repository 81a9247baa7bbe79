/*
 * Common result of a channel read: samples in Y, X positions at XStart plus index times
 * XIncrement, the unit and the sample count. Only this assembly can construct or fill it.
 */
namespace caldaza.SotUtils
{
    public abstract class SotRecorderChannel
    {
        public int Number { get; internal set; }
        public string Name { get; internal set; }
        public double XStart { get; internal set; }
        public double XIncrement { get; internal set; }
        public float[] Y { get; internal set; }
        public string Unit { get; internal set; }
        public long Size { get; internal set; }
        
        internal SotRecorderChannel()
        { }
    }
}
