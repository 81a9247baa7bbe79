/*
 * Numeric column that limits how many characters may be typed before and after the decimal
 * separator. The default of -1 for either limit is the value IsOKForDecimalTextBox treats as no
 * limit. For example, with DigitsAfterDecimal 2, a third digit typed after the separator is
 * rejected.
 */
namespace tallaTra.AdvancedDataGridView
{
    public class AdvancedDataGridViewColumnFloat : AdvancedDataGridViewColumn
    {
        private int _digitsBeforeDecimal = -1;
        private int _digitsAfterDecimal = -1;

        public AdvancedDataGridViewColumnFloat(string name, string headerText, bool readOnly = false, bool visible = true)
            : base(name, headerText, readOnly, visible)
        {
        }
        /// <summary>
        /// Counted by CountDigitsBeforeDecimal, which counts every character ahead of the
        /// separator, so a leading sign also uses up one place.
        /// </summary>
        public int DigitsBeforeDecimal
        {
            get
            {
                return _digitsBeforeDecimal;
            }
            set
            {
                _digitsBeforeDecimal = value;
            }
        }

        public int DigitsAfterDecimal
        {
            get
            {
                return _digitsAfterDecimal;
            }
            set
            {
                _digitsAfterDecimal = value;
            }
        }

    }
}
