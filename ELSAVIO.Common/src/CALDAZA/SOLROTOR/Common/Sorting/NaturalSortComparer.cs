/*
 * Natural-order comparer: each string loses its spaces and is split by Regex.Split with a captured
 * digit group, so digit runs become separate parts, and parts are compared pairwise, as integers
 * when both parse. Split results are cached per original string until Dispose, which empties the
 * cache, so the comparer must not be used afterwards.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace CALDAZA.SOLROTOR.Common.Sorting
{
    public class NaturalSortComparer<T> : IComparer<string>, IDisposable
    {
        #region IDisposable
        public void Dispose()
        {
            table.Clear();
            table = null;
        }
        #endregion

        public NaturalSortComparer(bool inAscendingOrder = true)
        {
            isAscending = inAscendingOrder;
        }

        int IComparer<string>.Compare(string x, string y)
        {
            if (x == y)
                return 0;

            string[] x1;
            if (!table.TryGetValue(x, out x1))
            {
                // Example: x 10 becomes x10 and splits into x, 10 and an empty trailing part.
                x1 = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, x1);
            }

            string[] y1;
            if (!table.TryGetValue(y, out y1))
            {
                y1 = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, y1);
            }

            int returnVal;

            for (int i = 0; i < x1.Length && i < y1.Length; i++)
            {
                if (x1[i] != y1[i])
                {
                    returnVal = PartCompare(x1[i], y1[i]);

                    return isAscending ? returnVal : -returnVal;
                }
            }

            // When all shared parts match, the string with fewer parts sorts after the other.
            if (y1.Length > x1.Length)
                returnVal = 1;
            else if (x1.Length > y1.Length)
                returnVal = -1;
            else
                returnVal = 0;

            return isAscending ? returnVal : -returnVal;
        }

        static int PartCompare(string left, string right)
        {
            int x, y;
            // Parts that do not fit an int, such as digit runs beyond int.MaxValue, fall back to
            // string comparison.
            if (!int.TryParse(left, out x))
                return left.CompareTo(right);

            if (!int.TryParse(right, out y))
                return left.CompareTo(right);

            return x.CompareTo(y);
        }
        private bool isAscending = true;
        private Dictionary<string, string[]> table = new Dictionary<string, string[]>();
    }
}
