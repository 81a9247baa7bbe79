/*
 * A text box that constrains input to an integer, float, double or a front-end format chosen by
 * InputType. Input is filtered in three stages: OnKeyPress rejects single keystrokes by building
 * the text the key would produce, ProcessCmdKey rejects pastes the same way, and OnTextChanged
 * strips invalid characters and moves the caret back. OnLeave then normalizes the final text,
 * trimming a leading zero, truncating excess integer digits, parsing, clamping to the optional
 * limits, and reporting the result to OnLeaveValidation. IsValid is the shared parser: it returns
 * whether text is acceptable and, through its out value, the text to show instead. The overridden
 * Text setter and OnLeave both display that out value.
 */
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace tallaTra.mpNumericEdit
{
	public class mpNumericEdit: TextBox
	{
        /// <summary>
        /// Selects both the parser used by IsValid and the converter used by Value.
        /// </summary>
        public enum eInputType
        {
            Integer = 0,
            Float = 1,
            Double = 2,
            FrontEnd = 3
        }

        private eInputType _InputType;

        /// <summary>
        /// -1 disables the limit; the DigitsBeforeDecimal setter keeps the matching _bUse flag in
        /// step.
        /// </summary>
        private int _digitsBeforeDecimal = -1;
        
        private bool _bUseDigitsBeforeDecimal = false;

        private int _digitsAfterDecimal = -1;
        
        private bool _bUseDigitsAfterDecimal = false;

        private bool _bHasLowerLimit = false;
        
        private int _couplingPositionIndex = -1;
        
        private int _couplingGroup = -1;
        
        private bool _couplinPriority = false;

        private IContainer components;

        /// <summary>
        /// Invoked at the end of OnLeave with the text after all normalization.
        /// </summary>
        public delegate void ExternalOnLeaveValidation(string currentText);

        private ExternalOnLeaveValidation _externalOnLeaveValidation;

        public ExternalOnLeaveValidation OnLeaveValidation
        {
            get { return _externalOnLeaveValidation; }
            set { _externalOnLeaveValidation = value; }
        }

        public int CouplingIndex
        {
            get { return _couplingPositionIndex; }
            set { _couplingPositionIndex = value; }
        }

        public int CouplingGroup
        {
            get { return _couplingGroup; }
            set { _couplingGroup = value; }
        }

        public bool CouplingPriority
        {
            get { return _couplinPriority; }
            set { _couplinPriority = value; }
        }

        public bool HasLowerLimit
        {
            get { return _bHasLowerLimit; }
            set { _bHasLowerLimit = value; }
        }
        
        private bool _bHasUpperLimit = false;

        public bool HasUpperLimit
        {
            get { return _bHasUpperLimit; }
            set { _bHasUpperLimit = value; }
        }

        private int _nLowerLimitInt;

        public int LowerLimitInt
        {
            get { return _nLowerLimitInt; }
            set { _nLowerLimitInt = value; }
        }

        private int _nUpperLimitInt;

        public int UpperLimitInt
        {
            get { return _nUpperLimitInt; }
            set { _nUpperLimitInt = value; }
        }

        private float _fLowerLimitfloat;

        public float LowerLimitFloat
        {
            get { return _fLowerLimitfloat; }
            set { _fLowerLimitfloat = value; }
        }

        private float _fUpperLimitFloat;

        public float UpperLimitFloat
        {
            get { return _fUpperLimitFloat; }
            set { _fUpperLimitFloat = value; }
        }

        public eInputType InputType
        {
            get { return _InputType; }
            set { _InputType = value; }
        }

        public mpNumericEdit()
		{
			_InputType = eInputType.Integer;
			// An empty context menu replaces the default one.
			ContextMenu = new ContextMenu();
		}

        public Object Value
        {
            get
            {
                // Integer and FrontEnd both fall through to Convert.ToInt32.
                if (eInputType.Float == this.InputType)
                    return Convert.ToSingle(this.Text);
                else if (eInputType.Double == this.InputType)
                    return Convert.ToDouble(this.Text);
                else
                    return Convert.ToInt32(this.Text);
            }
        }

        public override string Text
        {
            get { return base.Text; }
            // Assigned text is replaced by IsValid's out value: unparseable text becomes "", and
            // with HasUpperLimit and UpperLimitInt 10, setting "25" shows "10".
            set
            {
                string strValidatedValue = string.Empty;
                IsValid(value, out strValidatedValue);
                base.Text = strValidatedValue;
            }
        }

        public int SelStart
        {
            get { return this.SelectionStart; }
            set { this.SelectionStart = value; }
        }
        public int SelLength
        {
            get { return this.SelectionLength; }
            set { this.SelectionLength = value; }
        }
        public int DigitsAfterDecimal
        {
            get { return _digitsAfterDecimal; }
            set
            {
                _digitsAfterDecimal = value;

                // Any value below zero switches the limit off.
                if (value > -1)
                    _bUseDigitsAfterDecimal = true;
                else
                    _bUseDigitsAfterDecimal = false;
            }
        }

        public int DigitsBeforeDecimal
        {
            get { return _digitsBeforeDecimal; }
            set
            {
                _digitsBeforeDecimal = value;

                if (value > -1)
                    _bUseDigitsBeforeDecimal = true;
                else
                    _bUseDigitsBeforeDecimal = false;
            }
        }

        private bool IsLimitsValid(string value, out string strValidatedValue)
        {
            bool isValid = true;
            string v = value;
            strValidatedValue = value;

            // Empty or null text is accepted unchanged.
            if (string.IsNullOrEmpty(strValidatedValue))
                return isValid;

            try
            {
                // Only Integer and Float have limits; any other type, or text that does not parse,
                // returns true with the value unchanged.
                switch (InputType)
                {
                    case eInputType.Integer:
                        int ii;
                        if (int.TryParse(v, out ii))
                        {
                            // When out of range, the out value becomes the limit itself, so the
                            // caller shows the clamped number.
                            if (_bHasLowerLimit && ii < LowerLimitInt) { strValidatedValue = LowerLimitInt.ToString(); isValid = false; }
                            if (_bHasUpperLimit && ii > UpperLimitInt) { strValidatedValue = UpperLimitInt.ToString(); isValid = false; }
                        }
                        break;
                    case eInputType.Float:
                        float f;
                        if (float.TryParse(v, out f))
                        {
                            if (_bHasLowerLimit && f < LowerLimitFloat) { strValidatedValue = LowerLimitFloat.ToString(); isValid = false; }
                            if (_bHasUpperLimit && f > UpperLimitFloat) { strValidatedValue = UpperLimitFloat.ToString(); isValid = false; }
                            if (isValid)
                            {
                                // An in-range float is re-rendered by float.ToString, so "1,50" in
                                // a comma culture becomes "1,5".
                                strValidatedValue = f.ToString();
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                strValidatedValue = "";
                isValid = false;
            }

            return isValid;
        }

        private bool IsValid(string value, out string strValidatedValue, bool validateLimits = true)
        {
            bool isValid = true;
            string v = value;
            strValidatedValue = value;

            if (string.IsNullOrEmpty(strValidatedValue))
                return isValid;

            // A lone minus sign is parsed as "-0" so that a user can start typing a negative
            // number.
            if (v == "-") 
                v = v + "0";

            try
            {
                switch (InputType)
                {
                    case eInputType.Integer:
                        int ii;
                        if (!int.TryParse(v, out ii))
                        {
                            strValidatedValue = ""; 
                            isValid = false;
                        }
                        // Limits are checked only on a successful parse; a limit failure passes
                        // the clamped string out through strValidatedValue.
                        if (isValid && validateLimits) isValid = IsLimitsValid(v, out strValidatedValue);
                        break;
                    case eInputType.Float:
                        float f;
                        // A lone separator is parsed as "0," or "0.".
                        if (v == "," || v == ".") v = "0" + v;
                        if (!float.TryParse(v, out f))
                        {
                            strValidatedValue = ""; 
                            isValid = false;
                        }
                        if (isValid && validateLimits) isValid = IsLimitsValid(v, out strValidatedValue);
                        break;
                    case eInputType.Double:
                        double dbl;

                        // Double has no limit check; a parsed value is re-rendered by
                        // double.ToString.
                        if (!double.TryParse(v, out dbl))
                        {
                            strValidatedValue = ""; 
                            isValid = false;
                        }
                        else
                        {
                            strValidatedValue = dbl.ToString();
                        }
                        break;
                    case eInputType.FrontEnd:
                        // The out value stays the original text here, so the Text setter shows it
                        // even when the check fails.
                        isValid = InputValidator.IsFrontEndValid(v);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and treated as invalid with empty replacement text.
                Logger.Error(ex);
                strValidatedValue = "";
                isValid = false;
            }

            return isValid;
        }

        private string CutFirstZero(string value)
        {
            string v = value;

            if (string.IsNullOrEmpty(v))
                return v;

            if (v.Length <= 1)
                return v;

            var decSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            // Remove zero at begining
            if (v[0] == '0' && v[1] != decSeparator)
            {
                v = v.Substring(1);
            }

            return v;
        }

        private static bool CutDigitsBeforeDecimal(ref string value, int digitsBeforeDecimal)
        {
            bool bCut = false;
            bool bbeforeDecimal = true;
            int nDecPosition = -1;
            int nBeforeDecimals = 0;
            var decSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            //Check that we have a decimal point and count possitions before it
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == decSeparator)
                {
                    nDecPosition = i;
                    break;
                }

                // The loop breaks at the first separator, so the count equals that separator's
                // index, or the length when there is none; a minus sign counts as a character.
                if (bbeforeDecimal)
                    nBeforeDecimals++;
            }

            if (nBeforeDecimals > digitsBeforeDecimal)
            {
                //No decimal point
                if (nDecPosition == -1)
                {
                    // The leading characters are kept: with a limit of 3, "12345" becomes "123".
                    value = value.Substring(0, digitsBeforeDecimal);
                }
                else
                {
                    // With a limit of 3 and ',' as separator, "12345,67" splits into "12345" and
                    // "67" and is rejoined as "123,67".
                    string[] parts = value.Split(decSeparator);
                    parts[0] = parts[0].Substring(0, digitsBeforeDecimal);
                    if (parts.Count() > 1)
                        parts[1] = decSeparator + parts[1];
                    value = "";
                    foreach (string part in parts)
                    {
                        value = value + part;
                    }
                }

                bCut = true;
            }

            return bCut;
        }

        /// <summary>
        /// Returns the index of the first culture separator, or -1.
        /// </summary>
        private static int DecimalPosition(string value)
        {
            int nDecPosition = -1;
            var decSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            //Check that we have a decimal point and count possitions before it
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == decSeparator)
                {
                    nDecPosition = i;
                    break;
                }
            }

            return nDecPosition;
        }

        private static int CountDigitsAfterDecimal(int carPosition, char theCharacter, int digitsAfterDecimal, string value)
        {
            bool bParsingDecimal = false;
            int nDec = 0;
            int nDecPosition = -1;
            var decSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            //Check that we have a decimal point and count possitions before it
            for (int i = 0; i < value.Length; i++)
            {
                // Every non-separator character after the first separator is counted.
                if (value[i] == decSeparator)
                {
                    nDecPosition = i;
                    bParsingDecimal = true;
                    continue;
                }

                if (bParsingDecimal)
                    nDec++;
            }

            // A digit typed to the right of the separator adds one: for "1,23" with the caret at
            // 4, typing '4' gives 3.
            if (nDecPosition != -1 && char.IsNumber(theCharacter) && nDecPosition != -1 && carPosition > nDecPosition) nDec++;

            return nDec;
        }

        private static int CountDigitsBeforeDecimal(int carPosition, char theCharacter, int digitsBeforeDecimal, string value)
        {
            int nDecPosition = -1;
            var decSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            //Check that we have a decimal point and count possitions before it
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == decSeparator)
                {
                    nDecPosition = i;
                    break;
                }
            }

            // Without a separator the whole text counts as the integer part.
            if (nDecPosition == -1)
                nDecPosition = value.Length;

            // Returns the integer-part length as it would be after the key: "123,4" with the caret
            // at 0 and '5' typed gives 4.
            if (char.IsNumber(theCharacter) && carPosition <= nDecPosition) return nDecPosition + 1;

            return nDecPosition;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            string text = string.Empty;
            string strValidatedValue = string.Empty;
            // Paste is checked by splicing the clipboard text into the current selection and
            // validating the result, limits included.
            if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Back | Keys.Space | Keys.LButton | Keys.MButton))
            {
                IDataObject data = Clipboard.GetDataObject();
                text = base.Text.Substring(0, this.SelectionStart) + (string)data.GetData(DataFormats.Text) + base.Text.Substring(this.SelectionStart + this.SelectionLength);
                // Returning true consumes the key, so an invalid or out-of-range paste never
                // reaches the text box.
                if (!IsValid(text, out strValidatedValue))
                    return true;
            }
            return base.ProcessCmdKey(ref msg, keyData); // skip processing and let default handler handle it
        }

        protected override void OnLeave(EventArgs e)
        {
            string strValidatedValue = string.Empty;

            // A disabled control skips all normalization and also skips base.OnLeave.
            if (!this.Enabled)
                return;

            var bEnabled = this.Enabled;
            
            // The control stays disabled while the text is rewritten, and the saved state is
            // restored just before base.OnLeave.
            this.Enabled = false;

            // A dangling minus sign left from typing is cleared.
            if (base.Text == "-")
                base.Text = "";

            // base.Text is assigned directly so that each step bypasses the validating Text
            // setter.
            base.Text = CutFirstZero(base.Text);

            if (_bUseDigitsBeforeDecimal)
            {
                string s = base.Text;
                if (CutDigitsBeforeDecimal(ref s, _digitsBeforeDecimal))
                    base.Text = s;
            }

            if (this.InputType == eInputType.Float)
            {
                if (!string.IsNullOrEmpty(base.Text))
                {
                    float f;
                    // Unparseable text is reset to "0" before IsValid clamps and re-renders it;
                    // text left empty also ends as "0".
                    if (!float.TryParse(base.Text, out f))
                        base.Text = "0";
                    this.IsValid(base.Text, out strValidatedValue);
                    base.Text = strValidatedValue;
                }

                if (base.Text == "")
                    base.Text = "0";
            }

            if (this.InputType == eInputType.Double)
            {
                if (!string.IsNullOrEmpty(base.Text))
                {
                    double dbl;
                    if (!double.TryParse(base.Text, out dbl))
                        base.Text = "0";
                    this.IsValid(base.Text, out strValidatedValue);
                    base.Text = strValidatedValue;
                }

                if (base.Text == "")
                    base.Text = "0";
            }

            if (base.Text != "" &&
                eInputType.Integer == this.InputType)
            {
                // An invalid integer is replaced by IsValid's out value, either the clamped limit
                // or "". Unlike Float and Double, empty integer text stays empty.
                if (!IsValid(base.Text, out strValidatedValue))
                    base.Text = strValidatedValue;
                else {
                    double d;
                    if (!double.TryParse(base.Text, out d))
                        base.Text = "0";
                }
            }

            // The callback receives the final normalized text.
            if (OnLeaveValidation != null)  OnLeaveValidation(base.Text);
			this.Enabled = bEnabled;
			base.OnLeave(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            if (eInputType.Float == InputType
                || eInputType.Double == InputType
                || eInputType.FrontEnd == InputType)
            {
                string currentText = base.Text;
                int selectionStart = SelectionStart;

                if (InputType == eInputType.FrontEnd)
                    base.Text = ELSAVIO.Common.InputValidator.RemoveInvalidCharsForFrontEnd(currentText);
                else
                    base.Text = ELSAVIO.Common.InputValidator.RemoveInvalidCharsForFloatValues(currentText, true);

                // The caret moves left by the number of removed characters: "1a2" with the caret
                // at 2 becomes "12" with the caret at 1.
                selectionStart -= (currentText.Length - base.Text.Length);
                if (selectionStart < 0)  selectionStart = 0;

                SelectionStart = selectionStart;
            }

            base.OnTextChanged(e);
        }

		protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string strMatchedChars = string.Empty;
            char aKey = e.KeyChar;
            string strValidatedValue = string.Empty;

            var decSeparator = Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            // Convert , or . to current culture decimal separator char
            if (e.KeyChar == ',' || e.KeyChar == '.')
                e.KeyChar = decSeparator;

            // Check aKey character before process it
            if (!char.IsControl(aKey) && eInputType.Integer == this.InputType)
            {
                if (char.IsWhiteSpace(aKey))
                {
                    e.Handled = true;
                    return;
                }

                // The candidate text is the current text with the selection replaced by the key.
                strMatchedChars = this.Text.Substring(0, this.SelectionStart) + aKey + this.Text.Substring(this.SelectionStart + this.SelectionLength);

                // Limits are skipped while typing, so with a lower limit of 10, typing "1" on the
                // way to "15" is not rejected; limits apply in OnLeave.
                if (!IsValid(strMatchedChars, out strValidatedValue, false))
                    e.Handled = true;
            }

            // For non-integer types, the candidate is built only when a decimal-digit limit is
            // set; otherwise strMatchedChars stays empty, and empty text passes the check below.
            if (!char.IsControl(aKey) && _bUseDigitsAfterDecimal && eInputType.Integer != this.InputType)
            {
                strMatchedChars = this.Text.Substring(0, this.SelectionStart) + aKey + this.Text.Substring(this.SelectionStart + this.SelectionLength);
            }

            if (!IsValid(strMatchedChars, out strValidatedValue, false))
            {
                e.Handled = true;
                return;
            }

            int nSelStart = this.SelectionStart;
            // The text with the selection removed is the base that the digit counters measure.
            string strMatchedBefore = this.Text.Substring(0, nSelStart) + this.Text.Substring(nSelStart + this.SelectionLength);
            this.SelectionStart = nSelStart;

            // Digit limits are checked only when nothing is selected, so a key typed over a
            // selection skips these counts.
            if (this.SelectionLength == 0)
            {
                if (_digitsBeforeDecimal != -1)
                {
                    if (CountDigitsBeforeDecimal(nSelStart, aKey, _digitsBeforeDecimal, strMatchedBefore) > _digitsBeforeDecimal)
                    {
                        e.Handled = true;
                        return;
                    }
                }

                if (_digitsAfterDecimal != -1)
                {
                    if (CountDigitsAfterDecimal(nSelStart, aKey, _digitsAfterDecimal, strMatchedBefore) > _digitsAfterDecimal)
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }

            base.OnKeyPress(e);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
