/*
 * Performs element-wise complex arithmetic on measurement data, treating each measurement's
 * YRealArray and YImagArray as the real and imaginary parts of one complex value per index. Each
 * measurement-level method clones the first operand, so its other data is kept, and replaces only
 * the two Y arrays. Those arrays come from float-array helpers that build a new array when both
 * operands are present. When an operand is missing or the lengths differ, the helpers return null
 * or the other operand. Sum chains these steps to total a list of measurements.
 */
using zalteNia;
using System.Collections.Generic;
namespace lorbeVio;

internal class Sebastian
{
    #region Additions

    /// <summary>
    /// Real and imaginary parts add independently; e.g. (1+2i)+(3+4i) gives 4+6i at that index.
    /// </summary>
    public CNetMeasurement Add(CNetMeasurement A, CNetMeasurement B)
    {
        CNetMeasurement C = new CNetMeasurement();
        C = (CNetMeasurement)A.Clone();
        C.YRealArray = Add(A.YRealArray, B.YRealArray);
        C.YImagArray = Add(A.YImagArray, B.YImagArray);
        return C;
    }

    public CNetMeasurement Add(CNetMeasurement A, float bReal, float bImag)
    {
        CNetMeasurement C = new CNetMeasurement();
        C = (CNetMeasurement)A.Clone();
        C.YRealArray = Add(A.YRealArray, bReal);
        C.YImagArray = Add(A.YImagArray, bImag);
        return C;
    }

    /// <summary>
    /// A missing operand acts as zero: with one null array the other is returned itself, not a
    /// copy. Two null arrays or unequal lengths give null.
    /// </summary>
    public float[] Add(float[] A, float[] B)
    {
        if (A == null && B != null)
        {
            return B;
        }
        else if (B == null && A != null)
        {
            return A;
        }
        else if (A == null || A.Length != B.Length)
        {
            return null;
        }
        else if (A != null && B != null)
        {
            float[] r = new float[A.Length];
            for (int cnt = 0; cnt < A.Length; cnt++)
            {
                r[cnt] = A[cnt] + B[cnt];
            }
            return r;
        }
        return null;
    }

    /// <summary>
    /// Adds the scalar to every element into a new array; a null array stays null.
    /// </summary>
    public float[] Add(float[] A, float b)
    {
        if (A != null)
        {
            float[] r = new float[A.Length];
            for (int cnt = 0; cnt < A.Length; cnt++)
            {
                r[cnt] = A[cnt] + b;
            }
            return r;
        }
        return null;
    }
    #endregion

    #region Substractions
    public CNetMeasurement Substract(CNetMeasurement A, CNetMeasurement B)
    {
        CNetMeasurement C = new CNetMeasurement();
        C = (CNetMeasurement)A.Clone();
        C.YRealArray = Substract(A.YRealArray, B.YRealArray);
        C.YImagArray = Substract(A.YImagArray, B.YImagArray);
        return C;
    }

    public CNetMeasurement Substract(CNetMeasurement A, float bReal, float bImag)
    {
        CNetMeasurement C = new CNetMeasurement();
        C = (CNetMeasurement)A.Clone();
        C.YRealArray = Substract(A.YRealArray, bReal);
        C.YImagArray = Substract(A.YImagArray, bImag);
        return C;
    }

    /// <summary>
    /// A null left operand is treated as zero, so the result is B negated via Multiply(B, -1f),
    /// e.g. null minus [2, 3] gives [-2, -3]; a null right operand returns A itself.
    /// </summary>
    public float[] Substract(float[] A, float[] B)
    {
        if (A == null && B != null)
        {
            return Multiply(B, -1f);
        }
        else if (B == null && A != null)
        {
            return A;
        }
        else if (A == null || A.Length != B.Length)
        {
            return null;
        }
        else if (A != null && B != null)
        {
            float[] r = new float[A.Length];
            for (int cnt = 0; cnt < A.Length; cnt++)
            {
                r[cnt] = A[cnt] - B[cnt];
            }
            return r;
        }
        return null;
    }


    public float[] Substract(float[] A, float b)
    {
        if (A != null)
        {
            float[] r = new float[A.Length];
            for (int cnt = 0; cnt < A.Length; cnt++)
            {
                r[cnt] = A[cnt] - b;
            }
            return r;
        }
        return null;
    }

    #endregion

    #region Multiplications
    /// <summary>
    /// Uses (a+bi)(c+di) = (ac-bd) + (ad+bc)i per index; e.g. (1+2i)(3+4i) gives 3-8 = -5 real and
    /// 4+6 = 10 imaginary.
    /// </summary>
    public CNetMeasurement Multiply(CNetMeasurement A, CNetMeasurement B)
    {
        CNetMeasurement C = new CNetMeasurement();
        C = (CNetMeasurement)A.Clone();
        C.YRealArray = Substract(Multiply(A.YRealArray, B.YRealArray), Multiply(A.YImagArray, B.YImagArray));
        C.YImagArray = Add(Multiply(A.YRealArray, B.YImagArray), Multiply(A.YImagArray, B.YRealArray));
        return C;
    }


    /// <summary>
    /// Same complex product with a constant c+di; with bImag 0 it reduces to scaling both arrays by
    /// bReal, which Multiply(A, bReal) relies on.
    /// </summary>
    public CNetMeasurement Multiply(CNetMeasurement A, float bReal, float bImag)
    {
        CNetMeasurement C = new CNetMeasurement();
        C = (CNetMeasurement)A.Clone();
        C.YRealArray = Substract(Multiply(A.YRealArray, bReal), Multiply(A.YImagArray, bImag));
        C.YImagArray = Add(Multiply(A.YRealArray, bImag), Multiply(A.YImagArray, bReal));
        return C;
    }

    public CNetMeasurement Multiply(CNetMeasurement A, float bReal)
    {
        return Multiply(A, bReal, 0);
    }


    /// <summary>
    /// For equal-length non-null arrays, multiplies index by index into a new array; unequal
    /// lengths give null.
    /// </summary>
    public float[] Multiply(float[] A, float[] B)
    {
        if (A.Length != B.Length)
        {
            return null;
        }
        else if (A == null && B != null)
        {
            return B;
        }
        else if (B == null && A != null)
        {
            return A;
        }
        else if (A != null && B != null)
        {
            float[] r = new float[A.Length];
            for (int cnt = 0; cnt < A.Length; cnt++)
            {
                r[cnt] = A[cnt] * B[cnt];
            }
            return r;
        }
        return null;
    }

    public float[] Multiply(float[] A, float b)
    {
        if (A != null)
        {
            float[] r = new float[A.Length];
            for (int cnt = 0; cnt < A.Length; cnt++)
            {
                r[cnt] = A[cnt] * b;
            }
            return r;
        }
        return null;
    }

    #endregion

    #region Divisions
    /// <summary>
    /// Divides via (a+bi)/(c+di) = ((ac+bd) + (bc-ad)i)/(c²+d²), with s holding c²+d² per index.
    /// E.g. (1+2i)/(3+4i): s = 25, real (3+8)/25 = 0.44, imaginary (6-4)/25 = 0.08.
    /// </summary>
    public CNetMeasurement Divide(CNetMeasurement A, CNetMeasurement B)
    {
        CNetMeasurement C = new CNetMeasurement();
        C = (CNetMeasurement)A.Clone();
        float[] s = Add(Multiply(B.YRealArray, B.YRealArray), Multiply(B.YImagArray, B.YImagArray));
        C.YRealArray = Divide(Add(Multiply(A.YRealArray, B.YRealArray), Multiply(A.YImagArray, B.YImagArray)), s);
        C.YImagArray = Divide(Substract(Multiply(A.YImagArray, B.YRealArray), Multiply(A.YRealArray, B.YImagArray)), s);
        return C;
    }

    public CNetMeasurement Divide(CNetMeasurement A, float bReal, float bImag)
    {
        CNetMeasurement C = new CNetMeasurement();
        C = (CNetMeasurement)A.Clone();
        // For a zero divisor s is 0, and float division yields infinities or NaN rather than an
        // exception.
        float s = (bReal * bReal) + (bImag * bImag);
        C.YRealArray = Divide(Add(Multiply(A.YRealArray, bReal), Multiply(A.YImagArray, bImag)), s);
        C.YImagArray = Divide(Substract(Multiply(A.YImagArray, bReal), Multiply(A.YRealArray, bImag)), s);
        return C;
    }

    public CNetMeasurement Divide(CNetMeasurement A, float bReal)
    {
        return Divide(A, bReal, 0);
    }

    public float[] Divide(float[] A, float[] B)
    {
        if (A.Length != B.Length)
        {
            return null;
        }
        else if (A == null && B != null)
        {
            return B;
        }
        else if (B == null && A != null)
        {
            return A;
        }
        else if (A != null && B != null)
        {
            float[] r = new float[A.Length];
            for (int cnt = 0; cnt < A.Length; cnt++)
            {
                r[cnt] = A[cnt] / B[cnt];
            }
            return r;
        }
        return null;
    }

    /// <summary>
    /// Divides each element by b into a new array; a null array stays null.
    /// </summary>
    public float[] Divide(float[] A, float b)
    {
        if (A != null)
        {
            float[] r = new float[A.Length];
            for (int cnt = 0; cnt < A.Length; cnt++)
            {
                r[cnt] = A[cnt] / b;
            }
            return r;
        }
        return null;
    }

    #endregion

    #region Sum
    /// <summary>
    /// Needs at least one measurement, since an empty list throws at measurements[0]. The first is
    /// cloned for its non-Y data and zeroed with Multiply(A, 0, 0). Then every measurement, the
    /// first included, is added once; e.g. real values 1, 2 and 3 at an index sum to 6.
    /// </summary>
    public CNetMeasurement Sum(List<CNetMeasurement> measurements)
    {
        CNetMeasurement A = new CNetMeasurement();

        A = (CNetMeasurement)measurements[0].Clone();
        A = Multiply(A, 0, 0);

        foreach (CNetMeasurement B in measurements)
        {
            A = Add(A, B);
        }
        return A;
    }
    #endregion
}
