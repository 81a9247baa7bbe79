using System;
using System.Windows.Forms;

namespace tallaTra.AdvancedDataGridView
{
    //http://www.codeproject.com/Articles/21836/DataGridView-with-a-Integer-and-Float-Column-Type
    //http://msdn.microsoft.com/en-us/library/ms229743.aspx

    public class AdvancedDataGridViewColumnTypes
    {
        /// <summary>
        /// Returns true when the typed character may enter an integer cell; otherwise marks the key
        /// handled so it is discarded.
        /// </summary>
        public static bool IntegerKeyPress(Object sender, KeyPressEventArgs e)
        {
            // Sender must be a DataGridViewTextBoxEditingControl; anything else gives null and a
            // NullReferenceException below.
            DataGridViewTextBoxEditingControl textBox = sender as DataGridViewTextBoxEditingControl;
            string letter = string.Empty;
            letter = e.KeyChar.ToString();
            string textBoxValue = textBox.Text;
            if (!IsOKForNumericalTextBox(e.KeyChar, textBox))
            {
                //If the textbox is not numeric then stop processing it
                e.Handled = true;
            }
            return (e.Handled == false);
        }

        /// <summary>
        /// As IntegerKeyPress, with limits on digits around the culture's decimal separator; -1
        /// disables a limit.
        /// </summary>
        public static bool FloatKeyPress(int digitsBeforeDecimal, int digitsAfterDecimal, Object sender, KeyPressEventArgs e)
        {
            DataGridViewTextBoxEditingControl textBox = sender as DataGridViewTextBoxEditingControl;
            string letter = string.Empty;
            letter = e.KeyChar.ToString();
            string textBoxValue = textBox.Text;
            if (!IsOKForDecimalTextBox(e.KeyChar, textBox, digitsAfterDecimal, digitsBeforeDecimal))
            {
                //If the textbox is not numeric then stop processing it
                e.Handled = true;
            }
            return (e.Handled == false);
        }

        #region Helper methods

        /// <summary>
        /// Accepts controls, digits and one leading sign; the control then applies the key at the
        /// caret.
        /// </summary>
        private static bool IsOKForNumericalTextBox(char theCharacter, DataGridViewTextBoxEditingControl theTextBox)
        {
            // Allow only control characters, digits, minus and plus signs
            if (!char.IsControl(theCharacter) && !char.IsDigit(theCharacter) && theCharacter != '-' && theCharacter != '+')
            {
                return false;
            }
            // Allow only one minus sign
            if (theCharacter == '-' && ((TextBox)theTextBox).Text.IndexOf('-') > -1)
            {
                return false;
            }
            // Allow only one plus sign
            if (theCharacter == '+' && ((TextBox)theTextBox).Text.IndexOf('+') > -1)
            {
                return false;
            }
            // Don't allow the user to put a minus sign in the middle of the digits
            if (theCharacter == '-' || theCharacter == '+')
            {
                // Only one sign of either kind: with "-5" present, "+" is refused too.
                if (theTextBox.Text.IndexOf('-') > -1 || theTextBox.Text.IndexOf('+') > -1)
                {
                    return false;
                }
            }
            // If we are putting a minus sign or plus sign make sure we do it on the first character
            if (theCharacter == '-' || theCharacter == '+')
            {
                // A sign goes only at the caret's first position, e.g. "5" with the caret at 1
                // refuses "-".
                if (theTextBox.SelectionStart != 0)
                {
                    return false;
                }
            }
            // If the cursor is at the first character make sure the user doesn't type digits before the plus or minus sign
            if (char.IsDigit(theCharacter))
            {
                if (theTextBox.Text.IndexOf('-') > -1 || theTextBox.Text.IndexOf('+') > -1)
                {
                    // With "-5" and the caret at 0, a digit would land before the sign, so it is
                    // refused.
                    if (theTextBox.SelectionStart == 0)
                    {
                        return false;
                    }
                }
            }
            // Runs before the key is inserted; the control places the character at the caret.
            return true;
        }

        /// <summary>
        /// Counts characters after the separator, adding one when a digit would be typed after it.
        /// For "12.3" with the caret at 4 and key '4', the result is 2.
        /// </summary>
        private static int CountDigitsAfterDecimal(int carPosition, char theCharacter, int digitsAfterDecimal, string value)
        {

            bool hasDecimal = false;
            int digitsAfterDecimalCount = 0;
            int decimalPosition = -1;

            // Only the first character of the culture separator is used, e.g. '.' or ','.
            char decimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] == decimalSeparator)
                {
                    decimalPosition = i;
                    hasDecimal = true;
                }
                else
                {
                    if (hasDecimal)
                    {
                        // Counts every character after the separator, not only digits.
                        digitsAfterDecimalCount++;
                    }
                }
            }

            if ((decimalPosition != -1) && Char.IsNumber(theCharacter)
                && (decimalPosition != -1)
                && (carPosition > decimalPosition))
            {
                digitsAfterDecimalCount++;
            }

            return digitsAfterDecimalCount;
        }

        /// <summary>
        /// Counts characters before the separator, or all of them when none exists; signs count as
        /// well. For "12.3" with the caret at 1 and key '9', the result is 3.
        /// </summary>
        private static int CountDigitsBeforeDecimal(int carPosition, char theCharacter, int digitsAfterDecimal, string value)
        {

            int digitsBeforeDecimalCount = 0;
            int decimalPosition = -1;
            char decimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i] != decimalSeparator)
                {
                    digitsBeforeDecimalCount++;
                }
                else
                {
                    decimalPosition = i;
                    break;
                }
            }

            if (Char.IsNumber(theCharacter)
                && ((decimalPosition == -1)
                || (carPosition < decimalPosition)))
            {
                // The typed digit is counted when no separator exists or the caret is before it.
                digitsBeforeDecimalCount++;
            }

            return digitsBeforeDecimalCount;
        }

        private static bool IsOKForDecimalTextBox(
            char theCharacter,
            DataGridViewTextBoxEditingControl theTextBox,
            int digitsAfterDecimal,
            int digitsBeforeDecimal)
        {
            // Culture-dependent: with a comma separator, '.' is refused as a non-digit.
            char decimalSeparator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            // Allow only control characters, digits, minus and plus signs
            if ((!char.IsControl(theCharacter)
                && (!char.IsDigit(theCharacter))
                && (theCharacter != decimalSeparator)
                && (theCharacter != '-')
                && (theCharacter != '+')))
            {
                return false;
            }
            // Allow only one decimal point
            if ((theCharacter == decimalSeparator)
                && (theTextBox.Text.IndexOf(decimalSeparator) > -1))
            {
                return false;
            }
            // Allow only one minus sign
            if (theCharacter == '-' && theTextBox.Text.IndexOf('-') > -1)
            {
                return false;
            }
            // Allow only one plus sign
            if (theCharacter == '+' && theTextBox.Text.IndexOf('+') > -1)
            {
                return false;
            }
            // Don't allow the user to put a minus sign in the middle of the digits
            if (theCharacter == '-' || theCharacter == '+')
            {
                if (theTextBox.Text.IndexOf('-') > -1 || theTextBox.Text.IndexOf('+') > -1)
                {
                    return false;
                }
            }
            // If we are putting a minus sign or plus sign make sure we do it on the first character
            if (theCharacter == '-' || theCharacter == '+')
            {
                if (theTextBox.SelectionStart != 0)
                {
                    return false;
                }
            }
            // If the cursor is at the first character make sure the user doesn't type digits before the plus or minus sign
            if (char.IsDigit(theCharacter) || theCharacter == decimalSeparator)
            {
                if (theTextBox.Text.IndexOf('-') > -1 || theTextBox.Text.IndexOf('+') > -1)
                {
                    if (theTextBox.SelectionStart == 0)
                    {
                        return false;
                    }
                }
            }

            int selectionStart;
            // Caret position is taken before insertion; the counters compare it with the separator
            // position.
            selectionStart = theTextBox.SelectionStart;

            //checks the number of the digits after decimal
            if (digitsAfterDecimal != -1)
            {
                int digitsAfterDecimalCount =
                    AdvancedDataGridViewColumnTypes.CountDigitsAfterDecimal(selectionStart, theCharacter, digitsAfterDecimal, theTextBox.Text);

                // For a limit of 2 and "1.23", typing a digit at the end gives 3 and is refused.
                if (digitsAfterDecimalCount > digitsAfterDecimal)
                {
                    return false;
                }
            }

            //checks the number of the digits before decimal
            if (digitsBeforeDecimal != -1)
            {
                int digitsBeforeDecimalCount =
                    AdvancedDataGridViewColumnTypes.CountDigitsBeforeDecimal(selectionStart, theCharacter, digitsBeforeDecimal, theTextBox.Text);

                if (digitsBeforeDecimalCount > digitsBeforeDecimal)
                {
                    return false;
                }
            }

            // Accepted characters are placed at the caret by the control, as in the integer check.
            return true;
        }

        #endregion
    }
}
