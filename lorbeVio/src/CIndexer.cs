using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// Indexed access to one of a measurement's value arrays (X, YReal, YImag). The array is
    /// shared, not copied, so a write goes straight into the measurement's data and marks the
    /// indexer Modified.
    /// </summary>
    [System.Serializable]
    public class CIndexer : IIndexer<int, float>
    {
        private readonly float[] _values;

        public CIndexer(ref float[] values, ref bool modified)
        {
            _values = values;
            Modified = modified;
        }

        public bool Modified { get; private set; }

        public float this[int index]
        {
            get { return _values[index]; }
            set
            {
                _values[index] = value;
                Modified = true;
            }
        }
    }
}
