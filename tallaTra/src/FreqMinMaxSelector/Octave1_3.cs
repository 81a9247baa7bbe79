/*
 * Holds one band: a value FOctave plus FMin and FMax, computed once in the constructor by the two
 * supplied delegates from FOctave; private setters keep all three fixed afterwards.
 */
namespace tallaTra.FreqMinMaxSelector
{
	public class Octave1_3
	{
		public delegate float Formula(float fOctave);

		private float fOctave;
		private float fMin;
		private float fMax;


		public Octave1_3(Formula minFormula, float fOctave, Formula maxFormula)
		{
			FOctave = fOctave;
			FMin = minFormula(fOctave);
			FMax = maxFormula(fOctave);
		}

		public float FOctave
		{
			get { return fOctave; }
			private set { fOctave = value; }
		}

		public float FMin
		{
			get { return fMin; }
			private set { fMin = value; }
		}

		public float FMax
		{
			get { return fMax; }
			private set { fMax = value; }
		}
	}
}
