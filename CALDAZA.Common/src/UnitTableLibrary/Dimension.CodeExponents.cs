/*
 * Element-wise arithmetic and checks on dimension exponent arrays, each expected to hold
 * NumberOfCodeExponents integers. Small static delegates each do one integer operation on a pair
 * of values. CodeExponentsOp applies any of them slot by slot to two arrays and returns a fresh
 * array, and CodeExponentsOpWrapper first picks the delegate from the KindOfCCE table.
 * CodeExponentsEqual and CodeExponentIsOdd scan the arrays and stop at the first slot that decides
 * the answer. CodeNew writes a result back into a Dimension through its CodeExponents setter,
 * which also recomputes the code and the formula.
 */
using System;
using System.Collections.Generic;
using ELSAVIO.Common.Logging;

using CALDAZA.Common.UnitTableLibrary.Enums;

namespace CALDAZA.Common.UnitTableLibrary
{
    public partial class Dimension
    {
        public delegate int CalculateCodeExponents(int codeExponent1, int codeExponent2);
        
        public static CalculateCodeExponents Add_ = delegate(int x, int y) { return x + y; };
        /// <summary>
        /// Integer division truncating toward zero: -3 / 2 gives -1. A zero divisor throws
        /// DivideByZeroException.
        /// </summary>
        public static CalculateCodeExponents Divide_ = delegate(int x, int y) { return x / y; };
        /// <summary>
        /// Math.Pow works in double and the cast truncates, so (2, 3) gives 8 and (2, -1) gives 0.
        /// </summary>
        public static CalculateCodeExponents Exp_ = delegate(int x, int y) { return (int)Math.Pow(x, y); };
        /// <summary>
        /// The C# remainder keeps the sign of x: (-3, 2) gives -1, which CodeExponentIsOdd still
        /// counts as odd because it tests for nonzero.
        /// </summary>
        public static CalculateCodeExponents Modulo_ = delegate(int x, int y) { return x % y; };
        public static CalculateCodeExponents Multiply_ = delegate(int x, int y) { return x * y; };
        /// <summary>
        /// Ignores y and negates x, so unary negation can run through the two-array CodeExponentsOp
        /// by passing one array twice.
        /// </summary>
        public static CalculateCodeExponents Sign_ = delegate(int x, int y) { return -x; };
        public static CalculateCodeExponents Substract_ = delegate(int x, int y) { return x - y; };

        #region Logic

        /// <summary>
        /// Maps each KindOfCCE listed here to its delegate; a KindOfCCE value not in this table
        /// makes the indexer in CodeExponentsOpWrapper throw KeyNotFoundException.
        /// </summary>
        private static readonly IDictionary<KindOfCCE, CalculateCodeExponents> _dictionaryOfCCEs
            = new Dictionary<KindOfCCE, CalculateCodeExponents>
            {
                { KindOfCCE.CCEAdd, Add_ },
                { KindOfCCE.CCESubstract, Substract_ },
                { KindOfCCE.CCEDivide, Divide_ },
                { KindOfCCE.CCEMultiply, Multiply_ },
                { KindOfCCE.CCEExp, Exp_ },
                { KindOfCCE.CCEModulo, Modulo_ },
                { KindOfCCE.CCESign, Sign_ }
            };

        internal static int[] CodeExponentsOpWrapper (int[] codeExponents1, int[] codeExponents2, KindOfCCE operation)
        {
            return CodeExponentsOp(codeExponents1, codeExponents2, _dictionaryOfCCEs[operation]);
        }

        public class DimensionInvalidParentException : Exception
        {
            public DimensionInvalidParentException(string msg) : base(msg) { }
        }

        public class DimensionInvalidOffsetException : Exception
        {
            public DimensionInvalidOffsetException(string msg) : base(msg) { }
        }

        public class DimensionInvalidCodeExponentsSizeException : Exception
        {
            public DimensionInvalidCodeExponentsSizeException(string msg) : base(msg) { }
        }

        public class DimensionInvalidDimensionException : Exception
        {
            public DimensionInvalidDimensionException(string msg) : base(msg) { }
        }

        /// <summary>
        /// Builds a new array and leaves both inputs unchanged. Example with Add_: [1,0,...] and
        /// [2,-1,...] give [3,-1,...].
        /// </summary>
        public static int[] CodeExponentsOp(int[] codeExponents1, int[] codeExponents2, CalculateCodeExponents operation)
        {
            if (codeExponents1.Length != NumberOfCodeExponents &&
                codeExponents2.Length != NumberOfCodeExponents)
            {
                throw new DimensionInvalidCodeExponentsSizeException("Code exponents arrays must have size " + NumberOfCodeExponents);
            }
            int[] codeExponents = new int[NumberOfCodeExponents];
            for (int idx = 0; idx < NumberOfCodeExponents; idx++)
            {
                codeExponents[idx] = operation (codeExponents1[idx], codeExponents2[idx]);
            }
            return codeExponents;
        }

        public static bool CodeExponentsEqual(int[] codeExponents1, int[] codeExponents2)
        {
            if (codeExponents1.Length != NumberOfCodeExponents &&
                codeExponents2.Length != NumberOfCodeExponents)
            {
                throw new DimensionInvalidCodeExponentsSizeException("Code exponents arrays must have size " + NumberOfCodeExponents);
            }
            bool same = true;
            // The loop condition stops at the first mismatch, so the value of same at that point
            // is the result.
            for (int idx = 0; idx < NumberOfCodeExponents && same; idx++)
            {
                same = (codeExponents1[idx] == codeExponents2[idx]);
            }
            return same;
        }

        /// <summary>
        /// Returns true as soon as any slot is not divisible by 2, negative values included; an
        /// all-zero array counts as even.
        /// </summary>
        public static bool CodeExponentIsOdd(int[] codeExponents1)
        {
            if (codeExponents1.Length != NumberOfCodeExponents)
            {
                throw new DimensionInvalidCodeExponentsSizeException("Code exponents arrays must have size " + NumberOfCodeExponents);
            }
            bool tmp = false;
            for (int idx = 0; idx < NumberOfCodeExponents && tmp == false; idx++)
            {
                tmp = Modulo_(codeExponents1[idx], 2) != 0;
            }
            return tmp;
        }

        /// <summary>
        /// Divisor for Sqrt. Each slot is halved with Divide_, and the result is exact because Sqrt
        /// only divides after CodeExponentsAreEven holds.
        /// </summary>
        private static readonly int[] _codeExponentsForSqrt = new[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 };

        public static bool CodeExponentsAreEven(int[] codeExponents1)
        {
            return !CodeExponentIsOdd(codeExponents1);
        }

        /// <summary>
        /// Replaces this instance's exponents in place and returns this, so the instance methods
        /// Add, Multiply and the others change the receiver. The array is stored as given, not
        /// copied.
        /// </summary>
        public Dimension CodeNew(int[] newCodeExponents)
        {
            CodeExponents = newCodeExponents;
            return this;
        }

        #endregion Logic
    }
}
