using lorbeVio.DSP;
using zalteNia;
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace lorbeVio.DSP
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Finds local maxima in a measurement's magnitude, keeps those that drop by a relative epsilon
    /// on both sides before the next peak, then optionally filters by Q factor and returns the
    /// highest ones. Any exception is logged and null is returned.
    /// </summary>
    public class Peaks
    {
        /// <summary>
        /// Calculates peaks in a complex data array using the method of adding up qualities.
        /// </summary>
        /// <param name="measurement">The measurement containing the complex data array</param>
        /// <param name="level">The level value to search peaks above</param>
        /// <param name="numberOfPeaks">The return peaks list is sorted by level. This is the number of peaks indices to return. If numberOfPeaks is bigger than the found peaks, all available peaks are returned</param>
        /// <param name="useLevel">if true, only the peaks above the level are returned. If false the level is disregarded and only epsilon is used.</param>
        /// <param name="maxQFactor">if > 0 this filters any peaks with a q factor below value. It does not change find peak indices. It removes the peaks from the return list</param>
        /// <param name="sortByFrequency">Usually the peaks are sorted by peak level. If this is true, the peaks indices are sorted by Frequency (index in array order)</param>
        /// <param name="rangeMin">The minimum x value where peaks should start to be searched.</param>
        /// <param name="rangeMax">The maximum x value where peaks should start to be searched</param>
        /// <returns>A lin of int with the indices of the found peaks or null.</returns>
        public static List<int> CalculatePeakValues(INetMeasurement measurement, bool useLevel, float level, float epsilon, int numberOfPeaks = 0, float rangeMin = -1f, float rangeMax = -1f, float maxQFactor = 0f, bool sortByFrequency = false)
        {
            try
            {
                // Zero means no limit; the count is later clamped to the number of peaks actually
                // kept.
                if (numberOfPeaks == 0)
                    numberOfPeaks = measurement.Size;
                var xArray = new float[measurement.Size];
                var yArray = new float[measurement.Size];

                // For complex data the magnitude is used, e.g. real 3 and imaginary 4 give 5.
                if (!measurement.Complex)
                    yArray = measurement.YRealArray;
                else
                {
                    for (var i = 0; i < measurement.Size; i++)
                        yArray[i] = Convert.ToSingle(Math.Sqrt(Math.Pow(measurement.YRealArray[i], 2) +
                                                               Math.Pow(measurement.YImagArray[i],
                                                                   2)));
                }

                // Frequency axes are rebuilt from start and increment, e.g. start 10, increment
                // 2.5 gives 10, 12.5, 15; other axis types use the stored x array as is.
                if (measurement.XAxisType == ELSAVIO.Common.Enums.AxisType.AXIS_EQUIDISTANT)
                {
                    for (var i = 0; i < measurement.Size; i++)
                    {
                        xArray[i] = measurement.XStart + measurement.XIncrement * i;
                    }
                }
                else
                {
                    xArray = measurement.XArray;
                }


                var peakValues = new List<int>(); // The peaks are stored in this array

                // *** Peak test: is datapoint a peak at all? ***

                for (var i = 1; i < measurement.Size - 1; i++)
                {
                    // -1 disables the bound, so -1 itself can never be used as a real range limit.
                    if (rangeMin != -1 && xArray[i] < rangeMin)
                        continue;
                    if (rangeMax != -1 && xArray[i] > rangeMax)
                        continue;
                    if (useLevel && yArray[i] < level) // Only datapoints higher than the level are checked
                        continue;
                    // The first and last points are never tested, and flat tops count as peaks, so
                    // a plateau yields several adjacent indices.
                    if (yArray[i - 1] <= yArray[i] && yArray[i] >= yArray[i + 1])
                    {
                        peakValues.Add(i);
                    }
                }

                // *** Quality test: data point must attain to the conditions ***

                var allPeaksFulfilQuality = false; // True if all data point comply with the quality criteria
                // Position in peakValues where the next quality pass resumes; it is stepped back
                // after a removal so the neighbours of the removed peak are rechecked.
                var q = 0; // Counter index for the quality function

                while (!allPeaksFulfilQuality)
                {
                    var quality = false; // True if the data point is higher than epsilon
                    var localMinFoundRight = false; // True if right local minimum was found
                    var localMinFoundLeft = false; // True if left local minimum was found
                    var indexDesiredValue = -1; // Index of desired data point to be analyzed in quality function
                    // The right search runs up to the next peak, or to the last sample for the
                    // final peak.
                    var indexLaterValue = measurement.Size - 1; // Index of forward-lying data point
                    // With -1 the left search runs down to index 0 for the first peak.
                    var indexFormerValue = -1; // Index of the preceding data point

                    // Finish the search if there are no or only one peak in data array
                    if (peakValues.Count < 2)
                        allPeaksFulfilQuality = true;

                    // Check if index q is not negative
                    if (q < 0)
                        q = 0;

                    // q is stepped through the collected peaks
                    for (var i = q; i < peakValues.Count; i++)
                    {
                        // Remembers where to resume after a removal breaks out of this loop.
                        q = i;
                        // Get index of preceding data point
                        if (i > 0)
                            indexFormerValue = peakValues[i - 1];

                        // Get index of desired data point
                        indexDesiredValue = peakValues[i];

                        // *** Find lower neighbouring local minimums of desired data point ***

                        // Get index of forward-lying data point
                        if (i == peakValues.Count - 1)
                            indexLaterValue = measurement.Size - 1;
                        else
                            indexLaterValue = peakValues[i + 1];

                        // Search for local minimum on desired data point's right side
                        for (int p = indexDesiredValue + 1; p <= indexLaterValue; p++)
                        {
                            // The dip must reach (1 - epsilon) times the peak, e.g. peak 10 with
                            // epsilon 0.1 needs a point at or below 9.
                            if (yArray[p] <= yArray[indexDesiredValue] - epsilon * yArray[indexDesiredValue])
                            {
                                localMinFoundRight = true;
                                break;
                            }
                        }

                        // Search for local minimum on desired data point's left side
                        for (int p = indexDesiredValue - 1; p > indexFormerValue; p--)
                        {
                            if (yArray[p] <= yArray[indexDesiredValue] - epsilon * yArray[indexDesiredValue])
                            {
                                localMinFoundLeft = true;
                                break;
                            }
                        }

                        // A peak passes only if it is separated from both neighbouring peaks by
                        // such a dip.
                        if (localMinFoundRight && localMinFoundLeft)
                            quality = true;

                        // Check if desired data point was the last element the peak values list: if so, the searches are finished, thus set all peak found to true to exit the loop
                        if (indexDesiredValue == peakValues[peakValues.Count - 1])
                            allPeaksFulfilQuality = true;

                        // *** Remove if desired data point is not a peak ***
                        if (!quality || allPeaksFulfilQuality)
                        {
                            // Leaves with the failing peak's flags and indices so the code below
                            // can remove it or its weaker neighbour.
                            break; // Quality test results negative, get next local minimum
                        }


                        // Reset Quality parameter
                        localMinFoundLeft = false;
                        localMinFoundRight = false;
                        quality = false;
                    }

                    // Finish and reset search if no peak found
                    if (indexDesiredValue == -1 || indexLaterValue == -1)
                    {
                        // Only reached when the loop body never ran, e.g. when q points past the
                        // end of the list.
                        break;
                    }
                    // Delete right peaks
                    if (!localMinFoundRight)
                    {
                        // Delete the peak with the smaller y value of the two peaks found on the borders
                        if (allPeaksFulfilQuality)
                            peakValues.Remove(indexLaterValue);
                        // Of the two peaks with no dip between them, the lower one is dropped; on
                        // a tie the current peak goes.
                        peakValues.Remove(yArray[indexDesiredValue] > yArray[indexLaterValue]
                            ? indexLaterValue
                            : indexDesiredValue);

                        // Steps back so the next pass re-tests the previous peak against its new
                        // neighbour.
                        q--; // In case a peak was found, indices are reset to avoid runtime errors
                    }

                    // Delete left peaks
                    if (!localMinFoundLeft)
                    {
                        // Delete the peak with the smaller y value of the two peaks found on the borders
                        if (indexFormerValue == -1)
                            peakValues.Remove(indexDesiredValue);
                        else if (yArray[indexDesiredValue] > yArray[indexFormerValue])
                            peakValues.Remove(indexFormerValue);
                        else
                            peakValues.Remove(indexDesiredValue);

                        // Same step back as for the right side; q is clamped to 0 at the top of
                        // the loop.
                        q--; // In case a peak was found, indices are reset to avoid runtime errors
                    }
                }

                // Peaks whose Q cannot be computed come back as NaN and are removed along with
                // those above maxQFactor.
                if (maxQFactor > 0)
                {
                    // Walks backwards so RemoveAt does not shift the indices still to be visited.
                    for (var i = peakValues.Count - 1; i >= 0; i--)
                    {
                        var qF = QFactor.CalculateQFactor(xArray, yArray, peakValues[i]);
                        if (float.IsNaN(qF) || qF > maxQFactor)
                            peakValues.RemoveAt(i);
                    }
                }

                int peakValuesCount = peakValues.Count;

                // Selection of the highest peaks: each round picks the largest remaining value and
                // marks its slot -1 so it is not picked again.
                List<int> tmpPeakArray = new List<int>();
                float max = 0;
                int maxIndex = 0;

                if (peakValuesCount < numberOfPeaks)
                    numberOfPeaks = peakValuesCount;
                for (int j = 0; j < numberOfPeaks; j++)
                {
                    for (int x = 0; x < peakValuesCount; x++)
                    {
                        if (peakValues[x] == -1)
                        {
                            continue;
                        }

                        // Seeds the maximum with the first slot not yet taken.
                        max = yArray[peakValues[x]];
                        maxIndex = x;
                        break;
                    }


                    for (var x = 0; x < peakValuesCount; x++)
                    {
                        var test = peakValues[x];
                        if (test == -1)
                        {
                            continue;
                        }

                        // Strict comparison keeps the earlier index when levels are equal.
                        if (yArray[test] <= max)
                            continue;

                        max = yArray[test];
                        maxIndex = x;
                    }



                    tmpPeakArray.Add(peakValues[maxIndex]);
                    peakValues[maxIndex] = -1;
                }

                peakValues = tmpPeakArray;
                // The result is ordered by level, highest first, unless frequency order is
                // requested.
                if (!sortByFrequency)
                {
                    return peakValues;
                }
                peakValues.Sort();
                return peakValues;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return null;
            }
        }
    }
}
