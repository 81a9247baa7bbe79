/*
 * Orders strings so that digit runs compare by numeric value, putting file2 before file10. Compare
 * cuts each string into alternating chunks of digits and non-digits, using InChunk to decide where
 * a chunk ends, and compares chunk pairs left to right until one pair differs. The object overload
 * compares the ToString forms.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace CALDAZA.SOLROTOR.Common.Sorting
{
    public class AlphanumComparator : IComparer<string>, IComparer<Object>
    {
        private enum ChunkType { Alphanumeric, Numeric };

        /// <summary>
        /// True when ch is of the same kind, digit or non-digit, as otherCh, the first character of
        /// the chunk being built.
        /// </summary>
        private bool InChunk(char ch, char otherCh)
        {
            ChunkType type = ChunkType.Alphanumeric;

            if (char.IsDigit(otherCh))
            {
                type = ChunkType.Numeric;
            }
            if ((type == ChunkType.Alphanumeric && char.IsDigit(ch)) ||
                (type == ChunkType.Numeric && !char.IsDigit(ch)))
            {
                return false;
            }
            return true;
        }

        public int Compare(Object o1, Object o2)
        {
            // A null on either side makes the pair equal.
            if (o1 == null || o2 == null) { return 0; }

            return Compare(o1.ToString(), o2.ToString());
        }

        public int Compare(string s1, string s2)
        {
            if (s1 == null || s2 == null) { return 0; }

            int thisMarker = 0;
            long thisNumericChunk = 0;
            int thatMarker = 0;
            long thatNumericChunk = 0;

            while ((thisMarker < s1.Length) || (thatMarker < s2.Length))
            {
                // One string has run out of chunks while the other has not, so the shorter sorts
                // first; example: a1 against a1b gives -1.
                if (thisMarker >= s1.Length) { return -1; }

                if (thatMarker >= s2.Length) { return 1; }

                char thisCh = s1[thisMarker];
                char thatCh = s2[thatMarker];

                StringBuilder thisChunk = new StringBuilder();
                StringBuilder thatChunk = new StringBuilder();

                while ((thisMarker < s1.Length) && (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0])))
                {
                    thisChunk.Append(thisCh);
                    thisMarker++;

                    if (thisMarker < s1.Length)
                    {
                        thisCh = s1[thisMarker];
                    }
                }

                while ((thatMarker < s2.Length) && (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0])))
                {
                    thatChunk.Append(thatCh);
                    thatMarker++;

                    if (thatMarker < s2.Length)
                    {
                        thatCh = s2[thatMarker];
                    }
                }

                int result = 0;
                // If both chunks contain numeric characters, sort them numerically
                if (char.IsDigit(thisChunk[0]) && char.IsDigit(thatChunk[0]))
                {
                    // Leading zeros vanish here, so 007 and 7 are equal and the next chunks
                    // decide; a run too long for a long makes Convert.ToInt64 throw
                    // OverflowException.
                    thisNumericChunk = Convert.ToInt64(thisChunk.ToString());
                    thatNumericChunk = Convert.ToInt64(thatChunk.ToString());

                    if (thisNumericChunk < thatNumericChunk)
                    {
                        result = -1;
                    }

                    if (thisNumericChunk > thatNumericChunk)
                    {
                        result = 1;
                    }
                }
                else
                {
                    // Text chunks, or a text chunk against a digit chunk, use string.CompareTo,
                    // which compares by the current culture.
                    result = thisChunk.ToString().CompareTo(thatChunk.ToString());
                }

                if (result != 0) { return result; }
            }

            return 0;
        }
    }
}
