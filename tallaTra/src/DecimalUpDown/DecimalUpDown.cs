/*
 * Number box whose shown decimal places follow its value: each change counts the digits after the
 * point, ignoring trailing zeros.
 */
using System.Globalization;
using System.Windows.Forms;

namespace tallaTra.DecimalUpDown {
    public class DecimalUpDown : NumericUpDown {
        public DecimalUpDown() {
			Maximum = decimal.MaxValue;
			ValueChanged += OnValueChanged;
		}

		private void OnValueChanged(object sender, System.EventArgs e) {
			decimal Val = System.Convert.ToDecimal(this.Value);
			DecimalPlaces = GetNumberDecimalPlaces(Val);
		}

		public int GetNumberDecimalPlaces(decimal source)
        {
			// Invariant culture guarantees '.' as separator; 2.50 gives "50", trimmed to "5", so
			// one place, while 3 has no fraction part and gives 0.
			string[] NumData = source.ToString(CultureInfo.InvariantCulture).Split(new char[] { '.' });

			if (NumData.Length < 2)
				return 0;

			return NumData[1].TrimEnd('0').Length;
		}
	}
}
