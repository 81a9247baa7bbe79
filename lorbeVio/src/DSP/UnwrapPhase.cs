using System;
using System.Collections.Generic;

namespace lorbeVio.DSP
{
    /// <summary>
    /// Removes jumps of half a turn or more between consecutive phase samples by shifting the rest
    /// of the array a full turn.
    /// </summary>
    public static class UnwrapPhase
    {
        /// <summary>
        /// 360 degrees = 2PI radians
        /// 180 degrees = PI radians
        /// </summary>
        public static double[] Degrees(double[] inPhaseDeg)
        {
            //this method calculates a phase unwrapped version of the input phase (ch1)

            //180 - (-180)
            //360 - 0
            //(-180)  -    180
            // 0     -     360
            var size = (uint)inPhaseDeg.Length;
            // An empty input makes the assignment to index 0 throw IndexOutOfRangeException.
            double[] unwrappedPhase = new double[size];

            double[] outPhase = new double[size];
            inPhaseDeg.CopyTo(outPhase, 0);

            unwrappedPhase[0] = outPhase[0];
            for (uint i = 1; i < size; i++)
            {
                double diff = Math.Abs(outPhase[i - 1] - outPhase[i]);

                // An upward jump, e.g. -170 to 170, shifts every later sample by -360, so 170
                // becomes -190; a downward jump shifts them by +360.
                if (diff >= 180)
                {
                    if (outPhase[i] > outPhase[i - 1])
                    {
                        // The shift applies to all later samples so that their offsets add up;
                        // this makes the method quadratic in the worst case.
                        for (uint j = i; j < size; j++)
                            outPhase[j] += -360;
                    }
                    else
                    {
                        for (uint j = i; j < size; j++)
                            outPhase[j] += 360;
                    }
                }
                unwrappedPhase[i] = outPhase[i];
            }

            return unwrappedPhase;
        }

        /// <summary>
        /// 2pi radians = 360 degrees
        /// pi radians = 180 degrees
        /// </summary>
        public static double[] Radians(double[] inPhaseRad)
        {
            //this method calculates a phase unwrapped version of the input phase (ch1)

            //pi - (-pi)
            //2pi - 0
            //(-pi)  -    pi
            // 0     -     2pi
            const double pi = Math.PI; // 180 degrees
            // Same procedure as Degrees, with pi as the jump threshold and 2pi as the shift.
            const double twoPI = Math.PI * 2; // 360 degrees

            var size = (uint)inPhaseRad.Length;
            var outPhase = new double[size];
            inPhaseRad.CopyTo(outPhase, 0);

            var unwrappedPhase = new double[size];

            unwrappedPhase[0] = outPhase[0];
            for (uint i = 1; i < size; i++)
            {
                double diff = Math.Abs(outPhase[i - 1] - outPhase[i]);

                if (diff >= pi)
                {
                    if (outPhase[i] > outPhase[i - 1])
                    {
                        for (uint j = i; j < size; j++)
                            outPhase[j] += -twoPI;
                    }

                    else
                    {
                        for (uint j = i; j < size; j++)
                            outPhase[j] += twoPI;
                    }
                }
                unwrappedPhase[i] = outPhase[i];
            }


            return unwrappedPhase;
        }
    }
}
