/*
 * Static helpers that turn setup values into acquisition and processing counts. They derive
 * average counts from frame and result counts, an average count from a time span, acquisition time
 * from block size and sample rate, and frame counts after overlap or resampling. Each method keeps
 * its arithmetic inside a try block that logs any exception through Logger.Error and returns the
 * value reached so far. GetAcquisitionTime delegates its time value to GetProcessingTime; the
 * other methods stand alone.
 */
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System;

namespace ELSAVIO.Common.Acquisition
{
  public class ProcessingFunctions
  {
    /// <summary>
    /// With one result the count equals frames; otherwise it is the requested average count capped
    /// at frames, truncated. Example: averages 10, frames 4, results 3 gives 4, while averages 3
    /// gives 3. Non-positive frames, or results below 1, return the rounded frames unchanged.
    /// </summary>
    public static long UpdateAveragesAfterFramesChanged(float computationAveragesNumber, float frames, float resultCount)
    {
      // Convert.ToInt32 rounds to the nearest integer with ties to even, while the (long) casts
      // below truncate. Frames 2.7 gives 3 on an early return but 2 through a cast.
      long fVars = System.Convert.ToInt32(frames);

      try
      {
        if (frames <= 0) { return fVars; }
        if (resultCount < 1) { return fVars; }
        if (resultCount == 1)
        {
          fVars = (long)frames;
        }
        else if (computationAveragesNumber > frames)
        {
          fVars = (long)frames;
        }
        else
        {
          fVars = (long)computationAveragesNumber;
        }

        // Truncating a fractional or non-positive count, such as 0.5, yields 0 or less, which is
        // lifted to 1.
        if (fVars <= 0)
        {
          return 1;
        }
      }
      catch (System.Exception e) { Logger.Error(e); }

      return fVars;
    }

    /// <summary>
    /// Splits frames over the result count and rounds up. Example: 10 frames over 3 results gives
    /// ceil(3.33) = 4, and one result keeps all 10.
    /// </summary>
    public static long UpdateAveragesAfterResultCountChanged(float frames, float resultCount)
    {
      long fVars = System.Convert.ToInt32(frames);

      try
      {
        if (frames <= 0) { return fVars; }
        if (resultCount < 1) { return fVars; }
        if (resultCount == 1)
        {
          fVars = (long)frames;
        }
        else
        {
          fVars = (long)System.Math.Ceiling(frames / resultCount);
        }

        if (fVars <= 0)
        {
          return 1;
        }
      }
      catch (System.Exception e) { Logger.Error(e); }

      return fVars;
    }

    /// <summary>
    /// Counts whole blocks in the span from start to stop as floor((stop - start) * sampleFrequency
    /// / blockSize). Post-processing mode takes newBlocksize, otherwise computationBlocksize.
    /// Example: 2 s at 1024 Hz with block 512 gives 4. A result of 0 or less, including after an
    /// exception, becomes 1 at the end.
    /// </summary>
    public static int ComputeAvgCount(bool postProcessingMode, AverageType avgType, long computeAverageNumber, long computationBlocksize,
      float sampleFrequency, int averageNumber, float start, float stop, long newBlocksize, object averageCount = null)
    {
      int result = 0;
      try
      {
        long blockSize = 0;

        if (postProcessingMode)
        {
          blockSize = newBlocksize;
        }
        else
        {
          blockSize = computationBlocksize;
        }

        // This return happens inside the try, so averageNumber comes back as given, without the
        // clamp to 1.
        if (sampleFrequency <= 0)
        {
          result = averageNumber;
          return result;
        }

        // Convert.ToDecimal keeps about seven significant digits, so a product such as 3.9999998
        // becomes 4 before Math.Floor. A zero block size makes the product infinite or NaN, and
        // ToDecimal throws for that; the method then logs and returns 1.
        result = System.Convert.ToInt32(System.Math.Floor(System.Convert.ToSingle(System.Convert.ToDecimal((stop - start) * (sampleFrequency / System.Convert.ToSingle(blockSize))))));

        if (avgType != AverageType.AVG_UNKNOWN)
        {
          if (computeAverageNumber > 0)
          {
            if (averageCount != null)
            {
              System.Convert.ToInt32(averageCount);
            }
          }
        }
      }
      catch (System.Exception e) { Logger.Error(e); }

      if (result <= 0)
      {
        result = 1;
      }

      return result;
    }

    /// <summary>
    /// The first tuple item is true on every path. A frameCount of 0 or less counts as 1 frame.
    /// Example: block 1024, 2048 Hz and 10 frames give (true, 10, 5).
    /// </summary>
    public static (bool, int, float) GetAcquisitionTime(int computationBlocksize, float sampleFrequency, int frameCount) // 0 (Boolean), 1 frameCount (Integer), 2 acquisitionTime (Single)
    {
      (bool, int, float) fNames = (true, frameCount, 0);

      try
      {
        float fVals = 0;

        int fFrameCount = 0;
        float fAcquisitionTime = 0;

#region avgCount
        fVals = frameCount;
        if (fVals <= 0)
        {
          fVals = 1;
        }
#endregion

        fAcquisitionTime = GetProcessingTime(computationBlocksize, sampleFrequency, fVals);

        fFrameCount = System.Convert.ToInt32(fVals);

        fNames = (true, fFrameCount, fAcquisitionTime);
      }
      catch (System.Exception e) { Logger.Error(e); }

      return fNames;
    }

    /// <summary>
    /// Gives frames times block size over sample frequency. The frame count is rounded, raised by
    /// one if it landed more than 0.01 below the input, and kept at least 1. Example: 2.3 rounds to
    /// 2, becomes 3, and with block 512 at 1024 Hz gives 1.5.
    /// </summary>
    public static float GetProcessingTime(int computationBlocksize, float sampleFrequency, float frames)
    {
      float result = 0;

      try
      {
#region procTime

        float fQ = sampleFrequency;
        long fProc = computationBlocksize;
        long fFrame = System.Convert.ToInt32(frames);

#region calculation norms - correction factors
        // The 0.01 tolerance keeps near-integers from rounding up: 2.005 rounds to 2 and stays 2.
        if ((System.Convert.ToSingle(fFrame) < (frames - 0.01)))
        {
          fFrame = fFrame + 1;
        }

        if (fFrame < 1)
        {
          fFrame = 1;
        }
#endregion

        // A zero sample frequency makes this float division give infinity rather than throw.
        result = System.Convert.ToSingle((fFrame * fProc) / fQ);
#endregion
      }
      catch (System.Exception e) { Logger.Error(e); }

      return result;
    }

    /// <summary>
    /// The first frame counts once, and each further frame counts 100 / (100 - overlap) times; the
    /// total is truncated. Example: 10 frames at 50% give (10 - 1) * 2 + 1 = 19. An overlap outside
    /// the open range 0 to 100, or a non-positive frameCount, returns frameCount unchanged.
    /// </summary>
    public static int ComputeOverlapFrameCount(int frameCount, float overlapPercent)
    {
      int result = frameCount;
      try
      {
        float fVars = 0;
        if ((overlapPercent <= 0) || (overlapPercent >= 100)) { return result; }
        fVars = overlapPercent;

        if (frameCount <= 0) { return result; }

        result = frameCount;

        if ((100 - overlapPercent) <= 0) { return result; }
        fVars = 100 / (100 - overlapPercent);

        result = System.Convert.ToInt32(System.Math.Truncate((result - 1) * fVars + 1));
      }
      catch (System.Exception e) { Logger.Error(e); }

      return result;
    }

    /// <summary>
    /// Scales frames by the resampling rate over the sample rate, truncates, and keeps at least 1.
    /// Example: 100 frames at 48000 Hz resampled to 12000 Hz gives 25. With resampling off the
    /// ratio is 1. A non-positive sampleFrequency returns frames unchanged.
    /// </summary>
    public static int ComputeResamplingFrameCount(int frames, float sampleFrequency, bool resampling, float resamplingSampleFrequency)
    {
      int result = frames;

      try
      {
        if (sampleFrequency <= 0) { return result; }
        float fQs = sampleFrequency;
        if (resampling) { fQs = resamplingSampleFrequency; }

        float fF = fQs / sampleFrequency;
        if (fF <= 0) { fF = 1; }

        result = System.Convert.ToInt32(System.Math.Truncate(frames * fF));
        if (result <= 0) { result = 1; }
      }
      catch (System.Exception e) { Logger.Error(e); }

      return result;
    }
  }
}
