using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using zalteNia;
using lorbeVio.Enums;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Extensions;
using ELSAVIO.Common.Logging;
using MathNet.Numerics;
using Database = ELSAVIO.Common.Database;
using Enums = lorbeVio.Enums;
using FunctionType = ELSAVIO.Common.Enums.FunctionType;
using Measurements = ELSAVIO.Common.Database.MeasurementsColumns;

namespace lorbeVio
{
    public partial class CNetMeasurement : CNetBusinessObjectBase, INetMeasurement
    {
        /// <summary>
        /// writes data into one specific row of measurements table
        /// </summary>
        /// <param name="dr">containing all individual column values</param>
        /// <param name="commitType">INSERT or UPDATE row in table?</param>
        /// <returns>bool value related to success of operation</returns>
        public bool ToDataRow(DataRow dr, eCommitType commitType)
        {
            const int defaultVal = 0;

            try
            {
                string id = Id;

                switch (commitType)
                {
                    case eCommitType.Insert: /* insert mode */
                        // An insert always gets a fresh id, and it is stored back into Id so this
                        // object and the new row share the same key. An update keeps the existing
                        // Id.
                        id = DBHelper.CreateNewId();
                        Id = id;
                        break;
                }

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._SoftwareRevision.ToString(),
                    GetSoftwareRevision());

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._VersionNumber.ToString(),
                    _DATATABLE_MEASUREMENTS_VERSION1.ToString());

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Id.ToString(), id);

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Flags.ToString(), DBH.FlagsDefaultValue);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._NameId.ToString(),
                    (NameIds) NameIds.Measurements);

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._WorkspaceId.ToString(), WorkspaceId);

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Name.ToString(), _Header.szName);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._FunctionType.ToString(), _Header.FunctionType);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._RespDofNegative.ToString(),
                    _Header.boolRespDofNegative);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._ResponseChannel.ToString(),
                    _Header.sRespChan);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Response.ToString(),
                    _Header.szRespLabel);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._ReferenceChannel.ToString(),
                    _Header.sRefChan);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Reference.ToString(),
                    _Header.szRefLabel);

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._XAxisType.ToString(), _Header.xAxisType);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._XStart.ToString(), _Header.fXStart);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._XIncrement.ToString(), _Header.fXIncr);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._XDimension.ToString(), _Header.szXDimension);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._UnitX.ToString(), _Header.szXUnit);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Size.ToString(), _Header.lNPoints);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Complex.ToString(), _Header.boolYComplex);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._YDimension.ToString(), _Header.szYDimension);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._UnitY.ToString(), _Header.szYUnit);

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._AverageType.ToString(), _Header.AverageType);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._AveragingParameter.ToString(), _Header.fAvgParam);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Averages.ToString(), _Header.siAvgCount);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Overlap.ToString(), _Header.fOverlap);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._WindowType.ToString(), _Header.WindowType);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._WindowParameter.ToString(), _Header.fWinParam);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._MeasurementTime.ToString(),
                    _Header.szMeasTime);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._TestId.ToString(), _Header.szTestId);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._FunctionQualifier.ToString(),
                    _Header.szFunctionQualifier);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._AcousticWeighting.ToString(),
                    _Header.szAcousticWeighting);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Environment.ToString(), _Header.szEnvironment);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._UserId.ToString(), _Header.szUserId);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Order.ToString(), _Header.fOrder);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._RPM.ToString(), _Header.fRPM);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Z.ToString(), _Header.fZ);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._ZDimension.ToString(), _Header.szZDimension);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._UnitZ.ToString(), _Header.szZUnit);

                var dataParameters = _Parameters.WriteBlob();
                if (dataParameters != null && dataParameters.Length > 0)
                {
                    DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Parameters.ToString(), dataParameters);
                    // The header's parameter byte count is set to one more than the blob length,
                    // and the parameter count is updated. This only happens when the blob is
                    // non-empty, so an empty parameter set leaves both header fields as they were.
                    _Header.lParametersByteCount = dataParameters.Length + 1;
                    _Header.lNbParameters = _Parameters.Count();
                }

                var dataSignalRange = _SignalRange.WriteBlob();
                if (dataSignalRange != null && dataSignalRange.Length > 0)
                {
                    if ((dataSignalRange != null)) DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._SignalRange.ToString(), dataSignalRange);
                }

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._BandwidthCorrectionFactor.ToString(),
                    _Header.fBandwidthCorrectionFactor);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._OctaveType.ToString(), _Header.octaveType);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Power.ToString(), _Header.lPower);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Overload.ToString(), _Header.Overload);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._StorageUnitX.ToString(),
                    _Header.szStorageUnitX);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._StorageUnitY.ToString(),
                    _Header.szStorageUnitY);

                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._ClsidLoader.ToString(), _Header.szClsidLoader);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._ChannelFileID.ToString(),
                    _Header.szChannelFileID);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._IsUncompleted.ToString(), _Header.bIsUncompleted);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._IsUsefullData.ToString(),
                    _Header.bIsUsefullData);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._CompressionFactor.ToString(),
                    _Header.fCompressionFactor);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._CheckOnUnicId.ToString(), _Header.bCheckOnUnicId);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._FileSamples.ToString(), _Header.lFileSamples);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._Usage.ToString(), _Header.Usage);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._OriginWorkspace.ToString(),
                    _Header.szOriginWorkspace);
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._dBRef.ToString(), _Header.fdBRef);

                //restore stored data
                if (_dr != null)
                {
                    // This runs after the row fields are written, so the row gets the header's
                    // current origin workspace and dB reference. Only the in-memory header is then
                    // reloaded from the stored row _dr.
                    _Header.szOriginWorkspace =
                        Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, Measurements._OriginWorkspace.ToString(),null));
                    _Header.fdBRef =
                        Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(_dr, Measurements._dBRef.ToString(), null));
                }
                //--------- end of restore

                if (_Header.xAxisType != (int)AxisType.AXIS_EQUIDISTANT)
                {

                    //XArray is 4 bytes per value; 4 bytes for size number
                    byte[] ArrayX = GetDatabaseXArray;
                    // The x array is only written for non-linear axes. A linear axis is fully
                    // described by XStart and XIncrement, so its XArray column is left untouched.
                    DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._XArray.ToString(),ArrayX);
                }


                //YArray is 4 bytes per value; 4 bytes for size number
                byte[] ArrayY = GetDatabaseYRealArray;
                DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._YRealArray.ToString(), ArrayY);

                if (_Header.boolYComplex)
                {
                    // The imaginary column is only written for complex data. Real-only data leaves
                    // Imagdata as it was in the row.
                    byte[] ArrayY2 = GetDatabaseYImagArray;
                    DatabaseWrapper.SetDataRowFieldValue(dr, Measurements._YImagArray.ToString(), ArrayY2);
                }


                return true;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            // Any exception is logged and reported as false. The row may already hold some of the
            // new values at that point.
            return false;
        }

        /// <summary>
        /// save current settings to database file
        /// </summary>
        /// <param name="commitType">0 INSERT, 1 UPDATE</param>
        /// <param name="projectFilename">used to initialize new sqlite connection</param>
        /// <returns>true for success</returns>
        public bool CommitToDatabase(eCommitType commitType, string projectFilename)
        {
            bool ret = true;
            try
            {
                // The using block disposes the connection on every path, including when the commit
                // throws.
                using (SQLiteConnection conn = DBH.NewSqliteConnection(projectFilename))
                {
                    conn.Open();
                    ret = DatabaseWrapper.CommitRowToDatabase(conn, Table.Measurements, this, commitType);
                    if (!ret) Logger.Error("[Measurement]: CommitToDatabase - failed to commit measurement item");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                ret = false;
            }
            return ret;
        }


        /// <summary>
        /// if x axis is linear (AxisType.AXIS_EQUIDISTANT), 
        /// this and some other (hopefully constantly distanced) x axis types
        /// are stored in XStart and Increment
        /// This piece of code converts array XDoubleArray (if not empty)
        /// or array the x component of this CNetMeasurement (if XDoubleArray is null) into a linear x axis (if possible)
        /// </summary>
        /// <param name="XDoubleArray">
        /// x-Axis values as double array to make more accurate
        /// or 
        /// leave empty, won't be initialized</param>
        /// <returns>bool true: success</returns>
        public bool TryMakeEquidistant(double[] XDoubleArray)
        {
            bool allIncrementsEqual;
            // Without a caller array, the float XArray is widened to double so the increment
            // checks below lose less precision.
            if (XDoubleArray == null)
            {
                // make double to increase accuracy
                XDoubleArray = new double[Size];
                for (int i = 0; i < Size; i++)
                {
                    XDoubleArray[i] = XArray[i];
                }
            }

            switch (XAxisType)
            {
                case AxisType.AXIS_EQUIDISTANT:
                    return true;

                case AxisType.AXIS_CATEGORIES:
                    return false;

                case AxisType.AXIS_LOGARITHMIC:
                    return false;

                case AxisType.AXIS_UNKNWON:
                    return false;

                // AT_SPECTRUM has no statements of its own and falls through to the user-defined
                // case.
                case AxisType.AXIS_OCTAVES:

                case AxisType.AXIS_ARBITRARY: // XArray is filled at AxisType.AXIS_ARBITRARY x axis
                    // calculate the average increment of x axis values
                    double averageIncr = (XDoubleArray.Last() - XDoubleArray.First())/(_Header.lNPoints - 1);
                    double currentIncr = XDoubleArray[1] - XDoubleArray[0];
                    double relativeDivergence = Math.Abs((averageIncr - currentIncr))/Math.Max(averageIncr, currentIncr);
                    // If the first step differs from the mean step by more than 1 %, the axis is
                    // rejected without checking the rest. For a mean step of 1 and a first step of
                    // 1.02, the divergence is 0.02 / 1.02 ≈ 0.0196, so the method returns false.
                    if (relativeDivergence > 0.01) // if values diverge too much on start, other increments don't have to be tested
                    {
                        return false;
                    }

                    // calc increments
                    allIncrementsEqual = true;
                    double xIncr = averageIncr;

                    // x-values of users are rounded anyway because they are only shown in client
                    if (XDimension == "s")
                    {
                        // savety measures to prevent a xIncr of 0
                        double invertAverageIncrRounded = Math.Round((1d/averageIncr), 0);
                        double invertAverageIncrExactly = 1d/averageIncr;
                        double invertRoundDifference =
                            Math.Abs(invertAverageIncrRounded - invertAverageIncrExactly);
                        if (invertRoundDifference < (0.001*invertAverageIncrExactly) && invertAverageIncrRounded > 0d)
                        {
                            // The snapped step is narrowed to float here because it is stored as
                            // the float XIncrement below.
                            xIncr = (float) (1d/invertAverageIncrRounded);
                        }
                    }
                    double xStart = XDoubleArray[0];

                    // small rounding issues could arise
                    // iterate over every x value and test if it changes the previous x increment abnormally
                    for (int i = 0; i < Size - 1; i++)
                    {
                        // Each real x value must lie within 1 % of start + i * step, measured
                        // relative to the predicted value. The first mismatch stops the loop. The
                        // last point is not checked.
                        double tempxValue = xStart + i*xIncr;
                        if (Math.Abs((tempxValue - XDoubleArray[i])/tempxValue) > 0.01)
                        {
                            allIncrementsEqual = false;
                            break;
                        }
                    }
                    if (allIncrementsEqual)
                    {
                        // Only a fully matching axis is switched to linear. After that, XStart and
                        // XIncrement stand in for the stored x values.
                        XAxisType = AxisType.AXIS_EQUIDISTANT;
                        XIncrement = (float) xIncr;
                        XStart = (float) xStart;
                    }
                    break;

                default:
                    allIncrementsEqual = false;
                    break;

            }

            // Linear axes return true before this point, and the other named non-spectrum types
            // return false. Here the result is only true if a spectrum or user-defined axis was
            // converted.
            return allIncrementsEqual;
        }

        #region addition

        /// <summary>
        /// Add(inN). Adds data from 'inN' to 'this'_real (imaginary stays unchanged) and returns this measurement.
        /// </summary>
        /// <param name="aScalar"></param>
        /// <param name="inmN"></param>
        /// <returns>INetMeasurement</returns>
        public INetMeasurement Add(float aScalar, INetMeasurement inmN)
        {
            CNetMeasurement cnmThis = null;

            // The result is built from inmN's header and data, and aScalar is added to the real
            // part only. The imaginary part is left unchanged.
            cnmThis = ((CNetMeasurement) inmN).CreateResultCNetMeasurement(inmN);

            for (int i = 0; i < cnmThis.FileSamples; ++i)
            {
                cnmThis.YRealArray[i] += aScalar;
            }

            return cnmThis;

        }


        /// <summary>
        /// Add(inN). Adds data from 'inN' to 'this'_complex measurement and returns this complex measurement.
        /// </summary>
        /// <param name="aRealScalar"></param>
        /// <param name="anImagScalar"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Add(float aRealScalar, float anImagScalar, INetMeasurement inmN)
        {
            // The scalar is added to both the real and imaginary arrays, so the result is always
            // treated as complex.
            var cnmThis = ((CNetMeasurement) inmN).CreateComplexResultCNetMeasurement();

            for (int i = 0; i < cnmThis.FileSamples; ++i)
            {
                cnmThis.YRealArray[i] += aRealScalar;
                cnmThis.YImagArray[i] += anImagScalar;
            }

            return cnmThis;

        }// Add()


        /// <summary>
        /// Add(inmB): Creates new measurement and returns new measurement with added complex spectra inmA and inmB.
        /// Note: Cloned 'this' is only used to replicate, but not to contribute to the result.
        /// </summary>
        /// <param name="inmA"></param>
        /// <param name="inmB"></param>
        /// <returns></returns>
        public INetMeasurement Add(INetMeasurement inmA, INetMeasurement inmB)
        {
            // The header and length come from inmA. inmB is indexed up to that FileSamples count,
            // so it must hold at least that many points.
            CNetMeasurement cnmThis = ((CNetMeasurement) inmA).CreateResultCNetMeasurement(inmB);

            for (int i = 0; i < cnmThis.FileSamples; ++i)
            {
                cnmThis.YRealArray[i] += inmB.YRealArray[i];
            }

            // Imaginary parts are only summed when both are complex. A real inmB adds to the real
            // parts only.
            if (cnmThis.Complex && inmB.Complex)
            {
                for (int i = 0; i < cnmThis.FileSamples; ++i)
                {
                    cnmThis.YImagArray[i] += inmB.YImagArray[i];
                }

            }

            return cnmThis;

        } //public INetMeasurement Add(INetMeasurement inmA, INetMeasurement inmB)


        /// <summary>
        /// Adds contents of 'this' and 'INetMeasurement' measurement including checking and adjusting commom header
        /// information and share/unshare y value range.
        /// </summary>
        /// <param name="aComplex"></param> 
        /// <param name="inmN">measurement to add to this</param>
        /// <returns> (cloned) measurement</returns>
        public INetMeasurement Add(Complex aComplex, INetMeasurement inmN)
        {
            return Add((float) aComplex.Real, (float) aComplex.Imaginary, inmN);
        }


        /// <summary>
        /// An array of measurement values (complex data) is added to this' measurment.
        /// All properties of
        /// this measurement are kept, +INetmeasurement: In addition to the complex data of this measurement, the x-Axis
        /// and other properties of the INetMeasurement measurement are copied.
        /// Used for PAWR validation on openLogger.
        /// </summary>
        /// <param name="aComplex"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public INetMeasurement Add(MathNet.Numerics.Complex32 aComplex, INetMeasurement inmN)
        {
            return Add(aComplex.Real, aComplex.Imaginary, inmN);
        } //public INetMeasurement Add(MathNet.Numerics.Complex32 aComplex, INetMeasurement inmN)

       
        /// <summary>
        /// Adds cnmThis (9numerically. Adds aScalar to each element of data array .YRealArray) to 'this' including
        ///     checking and adjusting commom header information and share/unshare y value range.
        ///     
        ///     This is the brand new base method behind other methods Measurement_Add, Add_in and operator +.
        ///     It has replaced the old code on 30-Nov-2016
        ///     
        /// </summary>
        /// <param name="aScalar"></param>
        /// <returns>added x vector (spectrum etc.)</returns>
        public INetMeasurement Add(float aScalar)
        {
            return Add(aScalar, this);
        }


        /// <summary>
        /// An array of measurement values (complex data) is added to this' measurment.
        /// All properties of
        /// this measurement are kept, +INetmeasurement: In addition to the complex data of this measurement, the x-Axis
        /// and other properties of the INetMeasurement measurement are copied.
        /// Used for PAWR validation on openLogger.
        /// twinCAT (will die) has Add2D (aRealArray, aImagArray) as binary method without cloning. This aadds the one eft behind.
        /// </summary>
        /// <param name="aRealArray"></param>
        /// <param name="anImagArray"></param>
        /// <returns>added x vector (spectrum etc.)</returns>
        public INetMeasurement Add(float[] aRealArray, float[] anImagArray)
        {
            // The result takes its header from this object. FileSamples is taken from aRealArray,
            // so anImagArray must be at least as long.
            INetMeasurement inmN = CreateComplexResultCNetMeasurement(); // initialize measurement and do copy or not (share/unshare)
            inmN.YRealArray = aRealArray;
            inmN.YImagArray = anImagArray;
            inmN.FileSamples = aRealArray.Length;
            // This is then a point-by-point sum of this and the arrays wrapped in inmN.
            return Add(this, inmN);
        }


        /// <summary>
        /// adds aRealScalar and anImagScalar to this (10)
        /// </summary>
        /// <param name="aRealScalar">s</param>
        /// <param name="anImagScalar">i</param>
        /// <returns>s+i*j</returns>
        public INetMeasurement Add(float aRealScalar, float anImagScalar)
        {
            return Add(aRealScalar, anImagScalar, this);
        }


        /// <summary>
        /// Adds all data of two complex measurements: 'this'+'.YRealArray and .YImagArray' using Math.NET Complex.
        /// (11)
        /// </summary>
        /// <param name="aComplex"></param>
        /// <returns></returns>
        public INetMeasurement Add(Complex aComplex)
        {
            return Add((float) aComplex.Real, (float) aComplex.Imaginary, this);
        }


        // shorthand method for complex numbers
        public INetMeasurement Add(MathNet.Numerics.Complex32 aComplex)
        {
            return Add(aComplex.Real, aComplex.Imaginary, this);
        }

        #region operators

        /// <summary>
        /// binary operator, returns new result measurement OP
        /// the results of the addition of corresponding {OP}-elements of two INetMeasurement arrays
        /// allows e.g. cnmOP = cnmA {OP} cnmB
        /// </summary>
        /// <param name="cnmA"></param>
        /// <param name="cnmB"></param>
        /// <returns>cnmA and cnmB added as INetMeasurement</returns>
        public static INetMeasurement operator +(CNetMeasurement cnmA, CNetMeasurement cnmB)
        {
            // Both the header and the point count of the result come from the left operand.
            return cnmA.Add(cnmA, cnmB);
        }

        /// <summary>
        ///  cnmN = aScalar OP cnmN
        /// allows to perform a translated copy of measurement cnmN'
        /// or to add a scalar to all points (offset)
        /// </summary>
        /// <param name="aScalar"></param>
        /// <param name="cnmN"></param>
        /// <returns>cnmN + aScalar</returns>
        public static INetMeasurement operator +(float aScalar, CNetMeasurement cnmN)
        {
            return cnmN.Add(aScalar, cnmN);
        }

        /// <summary>
        /// cnmN = cnmN OP aScalar
        /// allows to perform a translated copy of measurement cnmN'
        /// or to add a scalar to all points (offset)
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aScalar"></param>
        /// <returns>cnmN + aScalar</returns>
        public static INetMeasurement operator +(CNetMeasurement cnmN, float aScalar)
        {
            return cnmN.Add(aScalar, cnmN);
        }

        /// <summary>
        /// same as above 'scalar' but this time cnmN is to the right
        /// </summary>
        /// <param name="cnmN"> x </param>
        /// <param name="aScalar"> n </param>
        /// <returns></returns>
        public static INetMeasurement operator +(CNetMeasurement cnmN, double aScalar)
        {
            return cnmN.Add((float) aScalar, cnmN);
        }

        /// <summary>
        /// same as above 'scalar'
        /// </summary>
        /// <param name="aScalar"></param>
        /// <param name="cnmN"></param>
        /// <returns></returns>
        public static INetMeasurement operator +(double aScalar, CNetMeasurement cnmN)
        {
            return cnmN.Add((float) aScalar, cnmN);
        }

        /// <summary>
        /// same as above 'scalar'
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aComplexScalar"></param>
        /// <returns></returns>
        public static INetMeasurement operator +(CNetMeasurement cnmN, Complex aComplexScalar)
        {
            return cnmN.Add(aComplexScalar,
                cnmN);
        }

        /// <summary>
        /// same as above 'scalar'
        /// </summary>
        /// <param name="aComplexScalar">n</param>
        /// <param name="cnmN">x</param>
        /// <returns></returns>
        public static INetMeasurement operator +(Complex aComplexScalar, CNetMeasurement cnmN)
        {
            return cnmN.Add(aComplexScalar,
                cnmN);
        }


        /// <summary>
        /// same as above '(.., Complex aComplexScalar)'
        /// </summary>
        /// <param name="cnmN"></param>
        /// <param name="aComplexScalar"></param>
        /// <returns></returns>
        public static INetMeasurement operator +(CNetMeasurement cnmN, MathNet.Numerics.Complex32 aComplexScalar)
        {
            return cnmN.Add(aComplexScalar, cnmN);
        }

        /// <summary>
        /// 'reverse order', see above
        /// </summary>
        /// <param name="aComplexScalar"></param>
        /// <param name="cnmN"></param>
        /// <returns></returns>
        public static INetMeasurement operator +(MathNet.Numerics.Complex32 aComplexScalar, CNetMeasurement cnmN)
        {
            return cnmN.Add(aComplexScalar, cnmN);
        }

        #endregion operators and locals

        #endregion

        #region coherence

        public INetMeasurement Coherence(INetMeasurement anAutoPSDINetMeasurementA, INetMeasurement anAutoPSDINetMeasurementB)
        {
            // Coherence needs two auto power spectral densities. Anything else, or a null input,
            // gives null rather than a result.
            if (anAutoPSDINetMeasurementA == null
                || anAutoPSDINetMeasurementA.FunctionType != FunctionType.FTYPE_PSD
                || anAutoPSDINetMeasurementB == null
                || anAutoPSDINetMeasurementB.FunctionType != FunctionType.FTYPE_PSD)
            {
                return null;
            }

            // The clone holds the cross spectrum whose magnitude goes into the numerator, so the
            // call must be made on a cross spectrum.
            var cnmThis = (CNetMeasurement) Clone();

            // Only the points all three spectra share are kept, so the shortest of them limits
            // the result. The loop indexes all three, so this is set before it.
            cnmThis.FileSamples = Math.Min(cnmThis.FileSamples, MinimumFileSamples(anAutoPSDINetMeasurementA, anAutoPSDINetMeasurementB));
            cnmThis.CalcCoherence(anAutoPSDINetMeasurementA, anAutoPSDINetMeasurementB);

            // The common header is adapted to a real cross-spectrum type. The y dimension is then
            // forced to "1", because coherence has no unit.
            cnmThis.AdaptHeaderCommon(FunctionType.FTYPE_CROSSPSD);
            cnmThis.AdaptHeader4Coherence();

            cnmThis.AdaptDimension(Computation.Coherence, null, SumOrDifference.None);

            return cnmThis;

        } //public INetMeasurement Coherence(INetMeasurement anAutoPSDINetMeasurementA, INetMeasurement anAutoPSDINetMeasurementB)


        void CalcCoherence(INetMeasurement anAutoPSDINetMeasurementA, INetMeasurement anAutoPSDINetMeasurementB)
        {
            for (int i = 0; i < FileSamples; i++)
            {
                // Coherence is |Gxy|² / (Gxx · Gyy). For example, Gxy = 3 + 4i gives 25, and with
                // Gxx = 5 and Gyy = 5 the result is 1.
                float pawrCohxy = YRealArray[i]*YRealArray[i] + YImagArray[i]*YImagArray[i]; // calc numerator
                // A zero auto spectrum value is skipped rather than divided by. That point then
                // keeps an unscaled numerator.
                if (anAutoPSDINetMeasurementA.YRealArray[i] != 0) pawrCohxy /= anAutoPSDINetMeasurementA.YRealArray[i];
                if (anAutoPSDINetMeasurementB.YRealArray[i] != 0) pawrCohxy /= anAutoPSDINetMeasurementB.YRealArray[i];

                // adjust rounding errors
                if (pawrCohxy < 0 && pawrCohxy > -1e-3f) pawrCohxy = 0;
                if (pawrCohxy > 1 && pawrCohxy < 1.001f) pawrCohxy = 1;

                YRealArray[i] = pawrCohxy;
            }

        } //void calc_coherence(INetMeasurement anAutoPSDINetMeasurementA, INetMeasurement anAutoPSDINetMeasurementB)


        void AdaptHeader4Coherence()
        {
            YDimension = "1";
        }

        #endregion coherence

        /// <summary>
        /// reducing the amount of data for each measurement
        /// from user input: Make_Displayable() sets a variable aCompressBlocksize == of RepSize / RepSize of the frame == e.g. 512 points
        /// 
        /// if XAxisType == AxisType.AXIS_ARBITRARY or similar XArray is affected as well
        /// 
        /// Return:  == this (only for consistency with nb 2)
        /// 
        /// Implementation directly into this means that 'cnmThis_not cloned', but then already done by client software.
        /// (To keep solution a little bit flexible, x value calculation has been (re)activated.)
        /// </summary>
        /// <param name="inmN"></param>
        /// <param name="aCompressBlocksize"></param>
        /// <returns>compressed data</returns>
        public INetMeasurement Compress(INetMeasurement inmN, int aCompressBlocksize)
        {
            // The result comes from this object, not from inmN, and is then compressed in place.
            CNetMeasurement cnmThis = CreateResultCNetMeasurement();
            return cnmThis.Compress(aCompressBlocksize);
        }


        /// <summary>
        /// method extracted from above method identical to 'this' to be used by client software. With this avoid clone done by client software.
        /// </summary>
        /// <param name="aCompressBlocksize"></param>
        /// <returns></returns>
        public INetMeasurement Compress(int aCompressBlocksize)
        {
            if (aCompressBlocksize < 2)
            {
                Logger.Error("Blocksize for compression must be >= 2.");
                // A block size below 2 gives null, because each block is reduced to one min/max
                // pair.
                return null;
            }
            if (aCompressBlocksize > Size)
            {
                Logger.Info("Blocksize for compression must be smaller than measurement size - doing nothing.");
                // A block size larger than the data is not an error. The unchanged measurement is
                // returned, not null.
                return this;
            }
            // Only linear axes are accepted, because the new x spacing is expressed by scaling
            // XIncrement alone.
            if (XAxisType != AxisType.AXIS_EQUIDISTANT)
            {
                Logger.Error("Type of X axis is not {0}.", AxisType.AXIS_EQUIDISTANT);
                return null;
            }
            if (Size < 2)
            {
                Logger.Error("'FileSamples/Frequency' must be > 2.");
                return null;
            }

            // This is the number of points per min/max block. For example, Size 4096 with a block
            // size of 8 gives 4096 / 4 = 1024. Integer division drops any remainder.
            int iPointPairs = Size/(aCompressBlocksize/2);

            // limitation of u/s+k possible repsize/framesize
            if (iPointPairs > DefaultBlockSize/2)
            {
                iPointPairs = DefaultBlockSize/2;
            }

            // The real array is handled first, and Size is set from it. The imaginary pass is
            // skipped when there is no imaginary array.
            ComputeMinMaxAndAssignToResultBuffer(YRealArray, iPointPairs);
            ComputeMinMaxAndAssignToResultBuffer(YImagArray, iPointPairs);

            // Size here is already the value set by the min/max pass. Integer division truncates
            // the scale factor.
            XIncrement *= (Size/iPointPairs);

            return this;

        }


        /// <summary>
        /// anInputAndResultBuffer. 'compressed' data, stored in this just calculated - as long as the extensions work
        /// 
        /// Fairly fast with structured programming (to keep the modularity of x and y lines)
        /// </summary>
        /// <param name="anInputAndResultBuffer"></param> buffer with all data, overwritten by calc.d result
        /// <param name="aBlockSize"></param>
        /// <returns></returns>
        void ComputeMinMaxAndAssignToResultBuffer(float[] anInputAndResultBuffer, int aBlockSize)
        {
            if (anInputAndResultBuffer == null) return;

            //split spectrum data into blocks, then prozess each block to get min & max
            int i = 0;
            // Results are written back into the same buffer from index 0. Because each block
            // yields two values and each block holds at least two, writes never overtake unread
            // blocks.
            foreach (var imsAkt in anInputAndResultBuffer.Split(aBlockSize))
            {
                //initially: take density bin instead of total, independent of block length
                float fMin = imsAkt.Min();
                float fMax = imsAkt.Max();

                // IndexOf finds the first occurrence, so equal values in a block resolve to their
                // earliest position.
                int iMinpos = Array.IndexOf(imsAkt.ToArray(), fMin);
                int iMaxpos = Array.IndexOf(imsAkt.ToArray(), fMax);

                // Min and max are written in the order they occur in the block, so the compressed
                // trace keeps the direction of each swing.
                if (iMaxpos > iMinpos)
                {
                    anInputAndResultBuffer[i++] = fMin;
                    anInputAndResultBuffer[i++] = fMax;
                }
                else
                {
                    anInputAndResultBuffer[i++] = fMax;
                    anInputAndResultBuffer[i++] = fMin;
                }
            }

            // Size becomes twice the number of blocks.
            Size = i;

        } //void compress()


        /// <summary>
        /// calculate/differentiate new measurement
        /// only valid for time domain data
        /// new measurement has "mass"1 (other mass is very close to 0, hence regarded 0 in calcs1 - x*y to big or to small for double accuracy
        /// mass and Y dimension have to be able to be brought together...
        /// given unit of y '.YUnit' not yet converted for y unit correctness
        /// </summary>
        /// <returns>
        /// differentiated/integrated measurement >> normal measurement wiht other AverageType and .YUnit
        /// </returns>
        public INetMeasurement Differentiate()
        {
            CNetMeasurement cnmThis = (CNetMeasurement) Clone();

            // Time-domain types go through CalcJWN(1). All other types use the generic difference,
            // and the clone is changed in both cases.
            if (cnmThis.FunctionType == FunctionType.FTYPE_TIME ||
                cnmThis.FunctionType == FunctionType.FTYPE_CEPSTRUM ||
                cnmThis.FunctionType == FunctionType.FTYPE_TIME_HISTORY ||
                cnmThis.FunctionType == FunctionType.FTYPE_TIMEVALUES || cnmThis.FunctionType == FunctionType.FTYPE_TEST_PROGRESS)

            {
                cnmThis.CalcJWN(1);
            }
            else
            {
                cnmThis.CalcSumIntegrateDifferentiate(SumOrDifference.Difference);
            }

            return cnmThis;

        }


        /// <summary>
        /// supports linear axes for this and/or inN
        /// provisional test version for translate and differentiate f_in an inN_like samples (2 linear axes considered only)
        /// </summary>
        /// <param name="inmN"> used to define minimum number of X,Y pairs or
        /// just for aligning x axes
        /// </param>
        /// <returns></returns>
        public INetMeasurement Divide(INetMeasurement inmN)
        {
            if (inmN == null)
            {
                Logger.Error("1st Parameter (INetMeasurement) must not be null.");
                return null;
            }

            // Real-only division works in place on this object. A zero divisor element follows
            // float rules and gives Infinity or NaN, not an exception.
            if (!Complex && !inmN.Complex)
            {
                // implemented to be fast because operates directly only on Y0 and YReal arrays
                for (int i = 0; i < FileSamples; ++i)
                {
                    this.YRealArray[i] = this.YRealArray[i]/inmN.YRealArray[i];
                }
            }
            else
            {
                // If either side is complex, both imaginary arrays are read, so each must exist
                // and cover FileSamples points.
                for (int i = 0; i < FileSamples; ++i)
                {
                    // divide each element
                    Complex ans = System.Numerics.Complex.Divide(new Complex(YRealArray[i], YImagArray[i]),
                        new Complex(inmN.YRealArray[i], inmN.YImagArray[i]));

                    this.YRealArray[i] = (float)(ans.Real);
                    this.YImagArray[i] = (float)(ans.Imaginary);
                }
            }

            // Weighting is combined after the data division but before the header and dimensions
            // are adapted.
            DivideSpecificsForAcoustic(inmN); // Weighting etc

            AdaptHeaderCommon(FunctionType.FTYPE_UNKNOWN);
            AdaptDimension(Computation.Divide, inmN, SumOrDifference.None); // 'none' because addunit does not have an argument sumordiff because it would not make any sense

            ComputeOASPL();

            return this;

        } //public INetMeasurement Divide(INetMeasurement inmN)


        /// <summary>
        /// Ergänzungsmethoden für Acoustics (Versuchsweise)
        /// </summary>
        /// <param name="inmN"></param>
        void DivideSpecificsForAcoustic(INetMeasurement inmN)
        {
            // Only an acoustic divisor affects weighting. For any other divisor this measurement's
            // weighting is kept as it is.
            if (inmN.FunctionType != FunctionType.FTYPE_WEIGHTING)
            {
                return;
            }

            if (string.IsNullOrEmpty(AcousticWeighting))
            {
                // If this side has no weighting, "?" marks it as unknown.
                AcousticWeighting = "?";
                return;
            }

            // If common header for weighting is not equal for both data sets but set for one, use simply no weighting for both (no checking for different weighting done anyway)
            //   common header information is still not perfect but improved now.

            if (string.IsNullOrEmpty(inmN.AcousticWeighting))
            {
                return;
            }

            if (AcousticWeighting.Length == inmN.AcousticWeighting.Length)
            {
                // Equal weightings cancel to an empty string, and different weightings of the same
                // length become "?". For example, "A" / "A" gives "".
                AcousticWeighting = string.Equals(AcousticWeighting, inmN.AcousticWeighting)
                    ? string.Empty
                    : "?";
            }
            else if (AcousticWeighting.Contains(inmN.AcousticWeighting))
            {
                // A weighting contained in this one is removed from it. For example, "AB" / "B"
                // gives "A".
                AcousticWeighting = AcousticWeighting.Replace(inmN.AcousticWeighting, string.Empty);
            }

        } //void DivideSpecificsForAcoustic(INetMeasurement inmN)


        /// <summary>
        /// Divide(aScalar, inN). Divides aScalar by all elements of INetMeasurement's vector. Yri = aScalar / Yri
        /// Scale inN to aScalar. Data stored in cloned measurement. Y(aScalar)/Yi
        /// </summary>
        /// <param name="aScalar"></param>
        /// <param name="inmN"></param>
        /// <returns></returns>
        public static INetMeasurement Divide(float aScalar, INetMeasurement inmN)
        {
            CNetMeasurement cnmThis = ((CNetMeasurement) inmN).CreateResultCNetMeasurement(inmN);

            if ((inmN.Complex == false))
            {
                for (int i = 0; i < cnmThis.FileSamples; i++)
                {
                    // A zero element gives 0 instead of dividing aScalar by zero.
                    cnmThis.YRealArray[i] = cnmThis.YRealArray[i] == 0
						? 0
                        : aScalar / cnmThis.YRealArray[i];
                }
            }
            else
            {
                Complex tempComplex = new Complex(aScalar, 0); // is always real!
                for (int i = 0; i < cnmThis.FileSamples; ++i)
                {
                    // divide each element
                    Complex ans = System.Numerics.Complex.Divide(tempComplex, new Complex(inmN.YRealArray[i], inmN.YImagArray[i]));

                    cnmThis.YRealArray[i] = (float) (ans.Real);
                    cnmThis.YImagArray[i] = (float) (ans.Imaginary);
                }
            }

            //update data format
            cnmThis.AdaptDimension(Computation.Invert, null, SumOrDifference.None);

            return cnmThis;
        }


        /// <summary>
        /// Scales INetMeasurement's vectorwhats up with aScalar by division, e.g. Yri=Yri/Scalar.
        /// </summary>
        /// <param name="aScalar">(aComplexScalar/comfac) works also by conversion of aComplexScalar </param>
        /// <returns>divided measurement data</returns>
        public INetMeasurement Divide(float aScalar)
        {
            if ((Complex == false))
            {
                for (int i = 0; i < FileSamples; i++)
                {
                    // Dividing by zero returns 0 for every real point. The complex path below has
                    // no such check.
                    YRealArray[i] = aScalar == 0 ? 0 : YRealArray[i]/aScalar;
                }
            }
            else
            {
                Complex tempComplex = new Complex((double) aScalar, 0); // is always real!
                for (int i = 0; i < FileSamples; ++i)
                {
                    // divide each element
                    Complex ans = System.Numerics.Complex.Divide(new Complex(YRealArray[i], YImagArray[i]), tempComplex);

                    YRealArray[i] = (float) (ans.Real);
                    YImagArray[i] = (float) (ans.Imaginary);
                }
            }

            return (this);
        }


        public static INetMeasurement Divide(INetMeasurement inmN, float aScalar)
        {
            // This leaves inmN unchanged and returns a scaled copy. A zero scalar gives 0 for real
            // data.
            CNetMeasurement cnmThis = ((CNetMeasurement) inmN).CreateResultCNetMeasurement(inmN);

            if ((inmN.Complex == false))
            {
                for (int i = 0; i < cnmThis.FileSamples; i++)
                {
                    cnmThis.YRealArray[i] = aScalar == 0 ? 0 : cnmThis.YRealArray[i]/aScalar;
                }
            }
            else
            {
                Complex tempComplex = new Complex((double) aScalar, 0); // is always real!
                for (int i = 0; i < cnmThis.FileSamples; i++)
                {
                    // divide each element
                    Complex ans = System.Numerics.Complex.Divide(new Complex(inmN.YRealArray[i], inmN.YImagArray[i]), tempComplex);

                    cnmThis.YRealArray[i] = (float) (ans.Real);
                    cnmThis.YImagArray[i] = (float) (ans.Imaginary);
                }
            }

            return cnmThis;
        } //public static INetMeasurement Divide(INetMeasurement inmN, float aScalar)

    }
}
