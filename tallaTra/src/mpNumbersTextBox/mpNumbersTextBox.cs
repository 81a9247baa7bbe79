/*
 * A text box that accepts only digits and one decimal separator, rewriting its own Text on every
 * change. Each change runs a fixed pipeline in OnTextChanged: fill empty text with "0", find the
 * first '.' or ',', fold all separators into one culture separator at that spot, revert to the
 * last valid text if a foreign character remains, flag zero values, notify subscribers, then
 * reformat to at most two decimals. The key, click and reconciliation handlers share the last
 * valid text and selection so a rejected edit can restore both. The caret index and step are
 * captured in OnKeyDown and applied in CursorSetter once the pipeline has finished.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace tallaTra.mpNumbersTextBox
{
    public class mpNumbersTextBox : TextBox
    {
        /// <summary>
        /// Built once, when the control is constructed, from the culture current at that time;
        /// CharReconciliation rejects any character outside this set.
        /// </summary>
        private string _allowedChars = "0123456789" + NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
        /// <summary>
        /// Characters treated as separators on input; each is stripped and replaced by the culture
        /// separator.
        /// </summary>
        private string _specialChars = "." + ",";
        private string _lastValidText = "";

        private int _lastValidSelectionStart = 0;
        private int _lastValidSelectionLength = 0;
        /// <summary>
        /// Re-entrancy guard: every pipeline step that assigns Text raises OnTextChanged again, and
        /// those nested calls must return at once.
        /// </summary>
        private bool _validating;
        private bool _decimalSeperator = false;
        private bool _zeroBlock = false;
        /// <summary>
        /// Caret index taken in OnKeyDown before the edit; CursorSetter adds _cursorIncrement to
        /// it, and ZeroErrorChecker sets it to 1.
        /// </summary>
        private int _cursorIndex;
        private int _cursorIncrement;
        /// <summary>
        /// Index of the first separator in the text being validated, or -1 when there is none.
        /// </summary>
        private int _seperatorIndex;
        private IContainer components;
        
        private int _couplingPositionIndex = -1;
        public int CouplingIndex
        {
            get { return _couplingPositionIndex; }
            set { _couplingPositionIndex = value; }
        }
        
        private int _couplingGroup = -1;
        public int CouplingGroup
        {
            get { return _couplingGroup; }
            set { _couplingGroup = value; }
        }
        
        private bool _couplinPriority = false;
        public bool CouplingPriority
        {
            get { return _couplinPriority; }
            set { _couplinPriority = value; }
        }

        private bool _onlyInt = false;
        public mpNumbersTextBox()
        {
            Text = "0";
        }
        public bool ZeroBlock
        {
            get { return _zeroBlock; }
            set { _zeroBlock = value; }
        }

        public bool OnlyInt
        {
            get { return _onlyInt; }
            set { _onlyInt = value; }
        }

        //Get float value
        public float GetFloat()
        {
            // Convert uses the current culture, so Text must carry the culture separator that
            // FormatErrorSaftey inserts.
            return Convert.ToSingle(Text);
        }
        //Get double value
        public double GetDouble()
        {
            return Convert.ToDouble(Text);
        }
        //Get Integer valuw
        public int GetInt()
        {
            // Goes through double first so text such as "2,5" (comma culture) parses;
            // Convert.ToInt32(double) rounds ties to even, so 2.5 gives 2 and 3.5 gives 4.
            return Convert.ToInt32(Convert.ToDouble(Text));
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (_validating)
                return;

            try
            {
                _validating = true;

                // Steps run in this order: SeperatorChecker records the index that
                // FormatErrorSaftey reinserts at, and CharReconciliation must see the folded text.
                ZeroErrorChecker();
                if (this._lastValidText == "20")
                    SeperatorPrepper();
                SeperatorChecker();
                FormatErrorSaftey();
                CharReconciliation();
                ZeroString();

                // Subscribers are notified before TextFormater rounds the text, so they see the
                // reconciled text without the rounding.
                base.OnTextChanged(e);

                TextFormater();
            }
            finally
            {
                _validating = false;
            }

            // Runs outside the guard, so it happens once for the outer change and not for each
            // nested Text assignment.
            CursorSetter();
        }

        protected override void OnClick(EventArgs e)
        {
            _lastValidSelectionStart = this.SelectionStart;
            _lastValidSelectionLength = this.SelectionLength;

            base.OnClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _cursorIndex = this.SelectionStart;
            // Backspace moves the caret back one, Delete leaves it in place, and any other key
            // moves it forward one.
            if (e.KeyCode == Keys.Back)
                _cursorIncrement = -1;
            else if (e.KeyCode == Keys.Delete)
                _cursorIncrement = 0;
            else
                _cursorIncrement = 1;

            // Selection is recorded only while the text is still valid, so a later revert restores
            // a caret position that matches that text.
            if (this.Text == this._lastValidText)
            {
                _lastValidSelectionStart = this.SelectionStart;
                _lastValidSelectionLength = this.SelectionLength;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (this.Text == this._lastValidText)
            {
                _lastValidSelectionStart = this.SelectionStart;
                _lastValidSelectionLength = this.SelectionLength;
            }

            base.OnKeyUp(e);
        }

        //Prepares to fix the Basic Error
        protected void ZeroErrorChecker()
        {
            // An empty box becomes "0", and the caret is placed after that zero.
            if (Text == "")
            {
                _cursorIndex = 1;
                Text = "0";
                return;
            }

        }
        //Prepares to handle the seperator special char by making it the current number seperator
        protected void SeperatorPrepper()
        {
            // Rebuilds the list so the current culture separator appears exactly once, at the
            // front, even when it is neither '.' nor ','.
            _specialChars = _specialChars.Replace(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator, string.Empty);
            _specialChars = _specialChars.Insert(0, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        }
        //Checks for Seperator and marks their indexes
        protected void SeperatorChecker()
        {
            _decimalSeperator = false;
            // With no separator IndexOfAny returns -1, which leaves the flag false.
            _seperatorIndex = Text.IndexOfAny(_specialChars.ToCharArray());

            if (_seperatorIndex >= 0)
                _decimalSeperator = true;
        }
        //Handles bogus entries to fix behaviour.
        protected void FormatErrorSaftey()
        {
            // Strips every separator so that only the one reinserted below remains; "1.2,3"
            // becomes "123" and then, with a ',' culture, "1,23".
            foreach (char schar in _specialChars)
            {
                Text = Text.Replace(Convert.ToString(schar), string.Empty);
            }

            if (_decimalSeperator)
                Text = Text.Insert(_seperatorIndex, NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
        }
        //Goes trough the given string and checks for characters they are not allowed resetting them to allowed state
        protected void CharReconciliation()
        {
            foreach (char character in Text)
            {
                if (!_allowedChars.Contains(character.ToString()))
                {
                    // Any disallowed character reverts both text and selection. The caret step is
                    // zeroed so CursorSetter does not move the restored caret.
                    this.Text = this._lastValidText;
                    this.SelectionStart = _lastValidSelectionStart;
                    this.SelectionLength = _lastValidSelectionLength;
                    _cursorIncrement = 0;
                    return;
                }
            }
            this._lastValidText = this.Text;
            _lastValidSelectionStart = this.SelectionStart;
            _lastValidSelectionLength = this.SelectionLength;
        }
        //Formats the Text
        protected void TextFormater()
        {
            if (_decimalSeperator)
            {
                // A separator that is the last character is left alone, so a user who has just
                // typed "5," keeps the trailing separator.
                Text = _seperatorIndex - Text.Length == -1 ? Text : string.Format(FormatSelector(), Convert.ToDouble(Text));
            }
            else
                Text = string.Format("{0:F0}", Convert.ToDouble(Text));
        }

        private string FormatSelector()
        {
            // A negative offset counts characters after the separator: "3,4" gives -2 and one
            // decimal, while "3,456" gives -4 and two decimals, which rounds to "3,46".
            int offset = _seperatorIndex - Text.Length;
            if (offset == -2)
                return "{0:F1}";
            if (offset <= -3)
                return "{0:F2}";
            return "{0:F0}";
        }

        protected void CursorSetter()
        {
            // Math.Max keeps a backspace at index 0 from producing a negative start; a lone "0"
            // always puts the caret after the zero.
            if (Text != "0")
                Select(Math.Max(0, this._cursorIndex + _cursorIncrement), 0);
            else
                Select(1, 0);
        }

        private void ZeroString()
        {
            bool zero = false;
            // These literals use ',' as the separator, so ZeroBlock is set for these zero forms
            // only when that is the text's separator.
            string[] ZeroString = { "0", "0,", "0,0", "0,00" };

            if (ZeroString.Contains(Text))
                zero = true;

            // A doubled zero collapses to a single "0" and still counts as a zero value.
            if (Text == "00")
            {
                Text = "0";
                zero = true;
            }

            this.ZeroBlock = zero;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
