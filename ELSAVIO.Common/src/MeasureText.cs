/*
 * Computes the pixel width needed to fit one or more text lines in a font, never less than a given
 * current width, plus the left and right margins.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ELSAVIO.Common
{
    public static class MeasureText
    {
        /// <summary>
        /// Margins are added after the maximum is taken, so a current width of 50, text 40 wide and
        /// margins 3+3 give 56.
        /// </summary>
        public static int MeasureTextLine(string aText, int aCurrWidth, Font aFont, Padding aMargin)
        {
            return Math.Max(aCurrWidth, (int)Math.Ceiling((double)TextRenderer.MeasureText(aText, aFont).Width)) + 
                (aMargin.Left + aMargin.Right);
        }
        public static int MeasureTextLines(IEnumerable<string> aEnumString, int aCurrWidth, Font aFont, Padding aMargin)
        {
            int maxWidth = aCurrWidth;
            foreach (string str in aEnumString)
                maxWidth = Math.Max(maxWidth, (int)Math.Ceiling((double)TextRenderer.MeasureText(str, aFont).Width));
            return maxWidth + (aMargin.Left + aMargin.Right);
        }

        /// <summary>
        /// Margins and offset are first taken back out of aCurrWidth, so they are counted once:
        /// width 100, margins 5+5 and offset 10 start at 80; widest text 70 returns 100, widest
        /// text 90 returns 110.
        /// </summary>
        public static int MeasureTextLinesExtended(IEnumerable<string> aEnumString, int aCurrWidth, Font aFont, Padding aMargin, int offset=0)
        {
            int maxWidth = aCurrWidth - (aMargin.Left + aMargin.Right)- offset;
            foreach (string str in aEnumString)
                maxWidth = Math.Max(maxWidth, (int)Math.Ceiling((double)TextRenderer.MeasureText(str, aFont).Width));
            return maxWidth + (aMargin.Left + aMargin.Right) + offset;
        }

    }
}
