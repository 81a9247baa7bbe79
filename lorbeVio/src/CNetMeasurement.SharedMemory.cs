/*
 * Moves one measurement, or a batch of them, in and out of named memory-mapped files, and adds
 * reflection-based property lookup, header version access, octave detection and a harmonic
 * distortion figure. ToSharedMemory closes any earlier map, sizes a new one from a
 * CNetTransferMeasurement, names it with a fresh GUID and writes a byte count, an optional shared
 * header, the measurement header, the parameter strings and the float arrays. InitFromSharedMemory
 * and FromSharedMemory read that same layout back by a running offset. m_MemFile is the map shared
 * by ToSharedMemory, IsSharedMemoryOpen and SharedMemoryClose; it stays open until
 * SharedMemoryClose, so other readers can open it by name in the meantime.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.IO;
using System.Text;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Reflection;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Double;
using MathNet.Numerics.Statistics;
using zalteNia;
using ELSAVIO.Common.Enums;
using FunctionType = ELSAVIO.Common.Enums.FunctionType;

namespace lorbeVio
{
	public partial class CNetMeasurement : 
		CNetBusinessObjectBase, 
		INetMeasurement,
		INetBusinessObjectBase,
		INetSqlMeasurement,
		INetMeasurementStaticHeader,
		INetMeasurementHeaderMethods,
		INetDatabaseRowBusinessObject
	{
        #region Properties

		/// <summary>
		/// Returns a CNetProperty for a public property picked by int position or by name, or null
		/// when there is no cache, Index is null, the int is out of range or Index is any other
		/// type. The type test is exact, so a long or short index such as (long)2 matches neither
		/// branch and gives null. The int position follows the enumeration order of
		/// _Properties.Values. An unknown string name makes the dictionary indexer throw
		/// KeyNotFoundException rather than return null.
		/// </summary>
		public INetProperty Property(object Index)
		{
			CNetProperty pNetProperty = null;
			int iIndex = 0;
			String strIndex = "";
			Type intType = typeof(int);
			Type stringType = typeof(System.String);

			//Initialize all public properties
			InitializeProperties();
			// _Properties stays null only when InitializeProperties could not get a property list.
			if(_Properties == null)
				goto CleanUp;

			/*
			 * If collection is indexed
			 */
			if(Index != null)
			{	
				/*
				 * Check Index Type and handle appropriately
				 */
				Type indexType = Index.GetType();
				if(indexType.Equals(intType))
				{
					iIndex = Convert.ToInt32( Index );
					if(iIndex < 0 || iIndex >= _Properties.Count)
						goto CleanUp;

					PropertyInfo p = _Properties.Values
						.ElementAt( iIndex );
					pNetProperty = new CNetProperty( p, this );
				}
				else if(indexType.Equals(stringType))
				{
					strIndex = (string)Index;
					PropertyInfo p = _Properties[strIndex];
					pNetProperty = new CNetProperty( p, this );
				}
			}

CleanUp:
			return pNetProperty;
		}

        /// <summary>
        /// A stored version of 0 is read as unset, so the getter falls back to
        /// STORAGE_MEASUREMENT_HEADER_VERSION1 converted to an int; the setter writes to the header
        /// as given, including 0.
        /// </summary>
        public Int32 VersionNumber
		{
			get
			{
				if(_Header.lVersionNumber == 0)
					return Convert.ToInt32( STORAGE_MEASUREMENT_HEADER_VERSION1 );
				else
					return _Header.lVersionNumber;
			}
			set
			{
				_Header.lVersionNumber = value;
			}
		}


       

        /// <summary>
        /// Initialize all public Properties
        /// </summary>
        void InitializeProperties()
        {
			// Builds the name-to-PropertyInfo cache once, on first use, and returns at once on
			// later calls. Every public property of CNetMeasurement goes in except the names
			// listed in _ForbiddenPublicProperties, and that cache is what Property indexes into.
			PropertyInfo[] propertyInfoList = null;

			//Nothing to do if _Properties is not null (already initialized)
			if(_Properties != null)
				return;
          
			//Get all public properties
            propertyInfoList = typeof(CNetMeasurement).GetProperties();
            if(propertyInfoList == null)
				return;

            _Properties = new Dictionary<string, PropertyInfo>();
			foreach(PropertyInfo netProperty in propertyInfoList)
			{
				if(!(_ForbiddenPublicProperties.Contains(netProperty.Name)))
				{
					_Properties.Add(netProperty.Name, netProperty);
				}
			}
        }

		/// <summary>
		/// The setter changes STORAGE_MEASUREMENT_HEADER_VERSION1, so it also changes the value
		/// VersionNumber falls back to for headers whose version is 0.
		/// </summary>
		public string StorageVersion
		{
			get
			{
				return STORAGE_MEASUREMENT_HEADER_VERSION1;
			}
			set
			{
				STORAGE_MEASUREMENT_HEADER_VERSION1 = value;
			}
		}

		//http://msdn.microsoft.com/en-us/library/system.type.basetype.aspx
		private bool IsEnumType( object oValue, ref int enumValue )
		{
			// Returns true and sets enumValue only when the value's direct base type is
			// System.Enum and its full type name splits on '.' into exactly two parts. For
			// example, an enum named "Lib.Mode" passes, while "Lib.Sub.Mode" gives three parts and
			// returns false. On any false result enumValue is left untouched, and a null value
			// returns false.
			bool bType = false;
			Type baseType = typeof(System.Enum);
			Type type = null;

			if(oValue == null)
				goto CleanUp;
			
			type = oValue.GetType();
			if(baseType != type.BaseType)
				goto CleanUp;

			//Enumeration fully qualified name = <<libName>>.<<enumName>>
			String fullName = type.ToString();
			String[] names = fullName.Split('.');
			if(names == null)
				goto CleanUp;

			if(names.Count( )  != 2)
				goto CleanUp;

			// Convert to the enumerator to an int 
			enumValue = Convert.ToInt32(oValue);
			bType = true;

		CleanUp:
			return bType;
		}

		/// <summary>
		/// The member name is lower-cased before the lookup, so a match needs _TranslateProperties
		/// to hold the lower-case form unless its comparer ignores case. A null strMember throws.
		/// </summary>
		public bool IsTranslate(string strMember)
		{
			// Make lower case once
			string strLowerMember = (strMember.ToLower());
			return _TranslateProperties.Contains(strLowerMember);
		}

		#endregion
		
		#region core object methods 
        #region shared memory
        /// <summary>
        /// True from a successful ToSharedMemory until SharedMemoryClose; a failed ToSharedMemory
        /// closes the map again, so this also reads false afterwards.
        /// </summary>
        public bool IsSharedMemoryOpen
        {
            get
            {
                if (m_MemFile == null)
                    return false;

                return true;
            }
        }


        #region Octave Type 
        /// <summary>
        /// The listed power, PSD, ESD, intensity and related function types return true; every
        /// other value falls through to false.
        /// </summary>
        static public bool IsPowerFuntionType(FunctionType functionType)
        {
            switch (functionType)
            {
                case FunctionType.FTYPE_AUTOPOWER: //1003
                case FunctionType.FTYPE_CROSSPOWER: //1004
                case FunctionType.FTYPE_PSD: //1005
                case FunctionType.FTYPE_CROSSPSD: //1006
                case FunctionType.FTYPE_ESD: //1007
                case FunctionType.FTYPE_CROSSESD: //1008
                case FunctionType.FTYPE_SOUND_INTENSITY: //1025
                case FunctionType.FTYPE_SOUND_POWER: //1038
                case FunctionType.FTYPE_SPECTRUM2: //1044
                case FunctionType.FTYPE_CROSSHALFPOWER: //1067
                case FunctionType.FTYPE_LOFAR: //1070
                case FunctionType.FTYPE_DEMON: //1071
                case FunctionType.FTYPE_ODSFRF: //1072
                case FunctionType.FTYPE_SOUND_POWER_TIME_HISTORY: //6087
                case FunctionType.FTYPE_SOUND_PRESSURE_TIME_HISTORY: //6088
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Applies the static check to this measurement's own FunctionType.
        /// </summary>
        public bool IsPowerFuntionType()
        {
            return IsPowerFuntionType(FunctionType);
        }

        /// <summary>
        /// Reading the property can change state: when the header says OCTAVE_OFF but the x-axis is
        /// AXIS_OCTAVES, the getter infers the band type from the first X values and stores it in
        /// _Header before returning it.
        /// </summary>
        public Octave OctaveType
        {
            get
            {
                if (_Header.octaveType == Octave.OCTAVE_OFF && _Header.xAxisType == (Int32)AxisType.AXIS_OCTAVES)
                {
                    SetOctaveTypeBasedOnXValues();
                }
                return _Header.octaveType;
            }
            set
            {
                _Header.octaveType = value;
            }
        }


        /// <summary>
        /// An explicit octave type other than OCTAVE_OFF wins, a non-octave axis gives OCTAVE_OFF,
        /// and fewer than two points default to OCTAVE_3. Otherwise the ratio of the second to the
        /// first X value is matched, in order and within 0.01, against 2, 2^(1/3)≈1.260,
        /// 10^(1/20)≈1.122, 10^(1/40)≈1.059 and 10^(1/80)≈1.029. For example, x0=1000 and x1=1259.9
        /// give 1.2599, which is OCTAVE_3.
        /// </summary>
        static public Octave GetOctaveTypeBasedOnXValues(Octave octaveType, int size, int xAxisType, double x0, double x1)
        {
            if (octaveType != Octave.OCTAVE_OFF)
                return octaveType;

            Octave octave = Octave.OCTAVE_OFF;
            if (xAxisType != (Int32)AxisType.AXIS_OCTAVES)
                return Octave.OCTAVE_OFF;

            if (size < 2)
            {
                return Octave.OCTAVE_3;
            }

            // When x0 is 0 the double division yields Infinity or NaN instead of throwing; no
            // comparison then matches, so the result falls to the OCTAVE_3 default.
            double ratio = x1 / x0;
            if (Math.Abs(ratio - 2.00) < .01)
                octave = Octave.OCTAVE_1;
            else if (Math.Abs(ratio - Math.Pow(2.00, 1.00 / 3.00)) < .01)
                octave = Octave.OCTAVE_3;
            else if (Math.Abs(ratio - Math.Pow(10.00, 1.00 / 20.00)) < .01)
                octave = Octave.OCTAVE_6;
            else if (Math.Abs(ratio - Math.Pow(10.00, 1.00 / 40.00)) < .01)
                octave = Octave.OCTAVE_12;
            else if (Math.Abs(ratio - Math.Pow(10.00, 1.00 / 80.00)) < .01)
                octave = Octave.OCTAVE_24;
            else
                octave = Octave.OCTAVE_3;

            return octave;

        }

        /// <summary>
        /// X[0] is read before the size test in GetOctaveTypeBasedOnXValues, so X needs at least
        /// one element. With one point, 0 is passed as x1, but the size below 2 returns OCTAVE_3
        /// before x1 is used.
        /// </summary>
        private void SetOctaveTypeBasedOnXValues()
        {
            if (_Header.octaveType == Octave.OCTAVE_OFF && _Header.xAxisType == (Int32)AxisType.AXIS_OCTAVES)
            {
                _Header.octaveType = GetOctaveTypeBasedOnXValues(_Header.octaveType,
                    _Header.lNPoints, _Header.xAxisType, X[0], _Header.lNPoints > 1 ? X[1] : 0);
            }
        }
        #endregion


        /// <summary>
        /// Can be called any number of times and returns true in every case. Disposing releases
        /// this process's handle to the map, and m_MemFile is cleared so IsSharedMemoryOpen turns
        /// false.
        /// </summary>
        public bool SharedMemoryClose()
        {
            if (m_MemFile != null)
            {
                m_MemFile.Dispose();
                m_MemFile = null;
            }
            return true;
        }

		/// <summary>
		/// Marshals the whole _Header structure into its raw unmanaged byte layout.
		/// </summary>
		private byte[] GetHeaderToBytes()
		{
			byte[] headerBytes = null;

			headerBytes = UnManagedBusinessDataLayer
					.StructureToByteArray(_Header);
			return headerBytes;
		}

		private byte[] GetSignalRangeToBytes()
		{
			byte[] signalRangeBytes = null;

			signalRangeBytes = UnManagedBusinessDataLayer
					.StructureToByteArray(_SignalRange);
			return signalRangeBytes;
		}

		/// <summary>
		/// Works in two passes: the first sizes the buffer as each name's and each value's ASCII
		/// length plus one terminator byte, and the second copies the bytes in. The terminators are
		/// the zero bytes left by new byte[]. For example, Name "Unit" and Value "Pa" give 5 + 3 =
		/// 8 bytes, "Unit\0Pa\0". A parameter with an empty name is counted in the size but not
		/// copied, which leaves zero bytes at the end. Non-ASCII characters become '?' under ASCII
		/// encoding.
		/// </summary>
		private byte[] GetParametersToBytes()
		{
			byte[] parametersBytes = null;
			long lTotalBytes = 0;
			byte[] BytesName = null, BytesValue = null;
			int iOffset = 0;

			string parameterName = string.Empty;
			string parameterValue = string.Empty;
			foreach (CNetParameter parameter in Parameters)
			{
				parameterName = parameter.Name;
				parameterValue = parameter.Value;

				// -->Type of encoding is important. Need to agree with C++
				BytesName = System.Text.Encoding.ASCII.GetBytes(parameterName);
				BytesValue = System.Text.Encoding.ASCII.GetBytes(parameterValue);

				lTotalBytes += BytesName.Length + 1;
				lTotalBytes += BytesValue.Length + 1;
			}

			parametersBytes = new byte[lTotalBytes];
			if (parametersBytes == null)
				goto CleanUp;

			foreach (CNetParameter parameter in Parameters)
			{
				parameterName = parameter.Name;
				parameterValue = parameter.Value;

				BytesName = System.Text.Encoding.ASCII.GetBytes(parameterName);
				BytesValue = System.Text.Encoding.ASCII.GetBytes(parameterValue);

				if (BytesName != null && BytesName.Length > 0 && BytesValue != null)
				{
					Buffer.BlockCopy(BytesName, 0, parametersBytes, iOffset, BytesName.Length);
					iOffset = (iOffset + BytesName.Length + 1);

					Buffer.BlockCopy(BytesValue, 0, parametersBytes, iOffset, BytesValue.Length);
					iOffset = (iOffset + BytesValue.Length + 1);

				}
			}
			CleanUp:
			return parametersBytes;
		}
		/// <summary>
		/// Returns the new map's name, a GUID string, or an empty string on any failure, so callers
		/// must test for empty. The total is the transfer measurement's MemorySize plus the shared
		/// header size, and the map gets one more int's worth of room for the leading byte count.
		/// </summary>
		public string ToSharedMemory(Boolean includeHeader = true, Boolean headerOnly = false)
		{
			bool bSuccess = false;
			Int64 lTotalMemorySize = 0;
			MemoryMappedFile memoryFile = null;
			CNetShareMemoryManager.structHeader structShareMeasurementsHeader;
			string strMemoryName = string.Empty;
			Guid guidMemoryPrefix = Guid.NewGuid();

			// Any map from an earlier call is released first, because m_MemFile holds only one map
			// at a time.
			SharedMemoryClose();

			CNetTransferMeasurement oTransferMeasurement = new CNetTransferMeasurement();
			if (!oTransferMeasurement.Inititalize( this ))
				goto CleanUp;

			lTotalMemorySize += oTransferMeasurement.MemorySize;
			if (lTotalMemorySize <= 0)
				goto CleanUp;

			lTotalMemorySize += Marshal.SizeOf(typeof(CNetShareMemoryManager.structHeader));
			     
			// lMemorySize is converted to an int, so a total above Int32.MaxValue throws
			// OverflowException, which is not caught here.
			structShareMeasurementsHeader = new CNetShareMemoryManager.structHeader
			{
					lVersionNumber = VERSION_SHM_ID,
					lMeasurements = 1,
					lMemorySize = Convert.ToInt32(lTotalMemorySize)
			};

			// Get our shared memory name
			strMemoryName = guidMemoryPrefix.ToString();

			//  Now create the file if available
			m_MemFile = MemoryMappedFile.CreateNew(strMemoryName, lTotalMemorySize + Marshal.SizeOf(typeof(int)));
			if (m_MemFile == null)
				goto CleanUp;

			long lTotalSizeWritten = 0;
			using (MemoryMappedViewAccessor accessor = m_MemFile.CreateViewAccessor())
			{
				byte[] mbMemorySectionByteCount = BitConverter.GetBytes(lTotalMemorySize);
				accessor.WriteArray(0, mbMemorySectionByteCount, 0, mbMemorySectionByteCount.Length);
				lTotalSizeWritten += Marshal.SizeOf(typeof(int));

				//Write header if needed
				if (includeHeader)
				{
					// When includeHeader is false this slot is not written, so the measurement
					// header follows the leading count directly; the reading methods always expect
					// the shared header at that spot.
					accessor.Write(lTotalSizeWritten, ref structShareMeasurementsHeader);
					lTotalSizeWritten = lTotalSizeWritten + Marshal.SizeOf(typeof(CNetShareMemoryManager.structHeader));
				}

				//write Measurement Header byte[]
				byte[] writeBytes = oTransferMeasurement.GetHeaderToBytes();
				if (writeBytes == null)
					goto CleanUp;

				accessor.WriteArray(lTotalSizeWritten, writeBytes, 0, writeBytes.Length);
				lTotalSizeWritten = lTotalSizeWritten + writeBytes.Length;
             
				//Write Parameters
				writeBytes = oTransferMeasurement.GetParametersToBytes();
            if (writeBytes == null)
            	goto CleanUp;

            accessor.WriteArray(lTotalSizeWritten, writeBytes, 0, writeBytes.Length);
            lTotalSizeWritten = lTotalSizeWritten + writeBytes.Length;

            // The value arrays are written only when headerOnly is false and Size is positive;
            // otherwise the map ends after the parameter bytes.
            if (headerOnly == false && Size > 0)
            {
                // The X array is written only for non-equidistant axes. The readers decide the
                // same thing from the header's x-axis text, not from AxisType, so the two
                // conditions must stay in step or every later offset shifts.
                if (XAxisType != AxisType.AXIS_EQUIDISTANT) // --> 1100
                {
                    writeBytes = UnManagedBusinessDataLayer.ConvertFloatToByteArray(XArray);
                    accessor.WriteArray(lTotalSizeWritten, writeBytes, 0, writeBytes.Length);
                    lTotalSizeWritten += writeBytes.Length;
                }

                //Write Measurment YReal
                writeBytes = UnManagedBusinessDataLayer.ConvertFloatToByteArray(YRealArray);
                accessor.WriteArray(lTotalSizeWritten, writeBytes, 0, writeBytes.Length);
                lTotalSizeWritten += writeBytes.Length;

                // The imaginary part needs both Complex and a non-null array, while the readers go
                // by the header's boolYComplex flag alone.
                if (Complex && YImagArray != null)
                {
                    //Write Measurment YImag
                    writeBytes = UnManagedBusinessDataLayer.ConvertFloatToByteArray(YImagArray);
                    accessor.WriteArray(lTotalSizeWritten, writeBytes, 0, writeBytes.Length);
                    lTotalSizeWritten += writeBytes.Length;
                }
            }
         } // release pointer


			bSuccess = true;
		// A goto from inside the using block still disposes the accessor. On any failure the
		// half-written map is closed and the name is cleared, so no map stays open without a name
		// being returned.
		CleanUp:
			// free pointer
			if (!bSuccess)
			{
				SharedMemoryClose();
				strMemoryName = string.Empty;
			}
			return strMemoryName;
		}


		/// <summary>
		/// Loads this instance from a named map and succeeds only when the shared header reports
		/// exactly one measurement; any other count returns false without a change. A missing map
		/// is logged as a warning, and any other exception is logged as an error; both return
		/// false.
		/// </summary>
		public bool InitFromSharedMemory(string sharedmemoryName)
		{
			bool bSuccess = false;
			stNetMeasurementsHeader header = new stNetMeasurementsHeader();
			object Type = System.Type.Missing;
			int iOffset = 0;
			long lTotalMemorySize = 0;
			Dictionary<String, String> parameters = new Dictionary<String, String>();

			if (string.IsNullOrWhiteSpace(sharedmemoryName))
				goto CleanUp;
			try
			{
				using (MemoryMappedFile mmFile = MemoryMappedFile.OpenExisting(sharedmemoryName))
				{
					if (mmFile == null)
						goto CleanUp;

					// ByteCount (4 bytes) + Header
					lTotalMemorySize = Marshal.SizeOf(typeof(stNetMeasurementsHeader)) + Marshal.SizeOf(typeof(int));
					// The first view covers only the leading int-sized count and the shared
					// header, because lMemorySize is needed before the full view can be sized.
					// Reading stNetMeasurementsHeader here assumes its layout matches the
					// structHeader the writer puts at this offset.
					using (MemoryMappedViewAccessor headersAccessor = mmFile.CreateViewAccessor(0, lTotalMemorySize))
					{
						if (headersAccessor == null)
							goto CleanUp;

						iOffset = Marshal.SizeOf(typeof(int));
						headersAccessor.Read(iOffset, out header);
						iOffset += Marshal.SizeOf(typeof(stNetMeasurementsHeader));
					}

					//Return only one measurement
					if (header.lMeasurements == 1)
					{
						// The full view spans the count, the shared header and lMemorySize bytes
						// of payload; innerArray then holds only that payload, so the offsets
						// below start at 0.
						lTotalMemorySize = header.lMemorySize +
							Marshal.SizeOf(typeof(stNetMeasurementsHeader)) + Marshal.SizeOf(typeof(int));

						//Reset index
						iOffset = Marshal.SizeOf(typeof(stNetMeasurementsHeader)) + Marshal.SizeOf(typeof(int));

						// ByteCount (4 bytes) + Header + Parameters + XArray (opt.) + YReal + YImag (opt.)
						using (MemoryMappedViewAccessor accessor = mmFile.CreateViewAccessor(0, lTotalMemorySize))
						{
							if (accessor == null)
								goto CleanUp;

							// Read Inner Array of bytes
							byte[] innerArray = new byte[header.lMemorySize];
							accessor.ReadArray(iOffset, innerArray, 0, innerArray.Length);

							// ------------------------------------------
							// Extract and Convert Header byte[]
							iOffset = 0;
							byte[] headerBytes = new byte[Marshal.SizeOf(typeof(stUnManagedNetMeasurementHeader))];
							Buffer.BlockCopy(innerArray, iOffset, headerBytes, 0, headerBytes.Length);
							iOffset = iOffset + headerBytes.Length;

							// Transpose Header byte[] into UnManagedNetMeasurementHeader
							stUnManagedNetMeasurementHeader unmanagedMeasurement = 
								headerBytes.ByteArrayToStructure<stUnManagedNetMeasurementHeader>();


							// ------------------------------------------ 
							// Extract and Convert Parameter bytes (NbParameters * ByteCount) into Dictionary
							if (unmanagedMeasurement.lNbParameters > 0 && unmanagedMeasurement.lParametersByteCount != 0)
							{
								byte[] parameterBytes = new byte[unmanagedMeasurement.lParametersByteCount];

								int ParameterBytesLength = Convert.ToInt32(unmanagedMeasurement.lParametersByteCount);
								Buffer.BlockCopy(innerArray, iOffset, parameterBytes, 0, ParameterBytesLength);

								// Parameters are fetched with 1-based indexes. A duplicate
								// parameter name makes Dictionary.Add throw, which the outer catch
								// logs, and the method then returns false.
								for (int parameterIndex = 1; parameterIndex <= unmanagedMeasurement.lNbParameters; parameterIndex++)
								{
									string ParameterName = string.Empty;
									string ParameterValue = string.Empty;
									if (parameterBytes.GetBytesParameter(parameterIndex, unmanagedMeasurement.lNbParameters, out ParameterName, out ParameterValue))
										parameters.Add(ParameterName, ParameterValue);
								}

								//Always increases the byteOffset
								iOffset += ParameterBytesLength;
							}

							// ------------------------------------------
							// Extract and Convert XArray byte[]
							float[] valuesX = null;
							// Each float array takes 4 bytes per point; for example, 512 points
							// take 2048 bytes. X is present only when the header's axis text is
							// not "Equidistant".
							if (unmanagedMeasurement.szxAxisType != "Equidistant")
							{
								byte[] xBytes = new byte[Marshal.SizeOf(typeof(float)) * unmanagedMeasurement.lNPoints];
								Buffer.BlockCopy(innerArray, iOffset, xBytes, 0, xBytes.Length);
								valuesX = xBytes.ConvertByteToFloat();
								iOffset += xBytes.Length;
							}
							// ------------------------------------------
							// Extract and Convert YReal and YImag byte[]
							byte[] yRealBytes = new byte[Marshal.SizeOf(typeof(float)) * unmanagedMeasurement.lNPoints];
							Buffer.BlockCopy(innerArray, iOffset, yRealBytes, 0, yRealBytes.Length);
							float[] valuesYReal = yRealBytes.ConvertByteToFloat();
							iOffset += yRealBytes.Length;


							float[] valuesYImag = null;
							if (unmanagedMeasurement.boolYComplex)
							{
								byte[] yImagBytes = new byte[Marshal.SizeOf(typeof(float)) * unmanagedMeasurement.lNPoints];
								Buffer.BlockCopy(innerArray, iOffset, yImagBytes, 0, yImagBytes.Length);
								valuesYImag = yImagBytes.ConvertByteToFloat();
								iOffset += yImagBytes.Length;
							}

							//Init Measurement
							stNetMeasurementHeader managedHeader = this.InitUnManaged(unmanagedMeasurement);
							// The success result comes from Init, so a read that parses but fails
							// to initialise still returns false.
							bSuccess = Init(managedHeader, unmanagedMeasurement.SignalRange,
								parameters, valuesX, valuesYReal, valuesYImag);
						}
					}
				} //Dispose memory mapped file

			}
			catch (FileNotFoundException ex)
			{
				ELSAVIO.Common.Logging.Logger.Warn($"{sharedmemoryName} not available anymore", ex);
			}
			catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex, 2870, "InitFromSharedMemory");

            }
            CleanUp:

			return bSuccess;
		}


		/// <summary>
		/// Wraps workspaceId in a new CNetWorkspace and defers to the overload below.
		/// </summary>
		public static ParentedBindingList<CNetMeasurement> FromSharedMemory(string sharedmemoryName, string workspaceId = "")
		{
			CNetWorkspace workspace = new CNetWorkspace { Id = workspaceId };
			return FromSharedMemory(sharedmemoryName,  workspace);
		}

		/// <summary>
		/// Reads every measurement the shared header counts, stored back to back in one payload,
		/// and builds a new CNetMeasurement for each. It returns the list in every case: empty for
		/// a blank name, a missing map or an exception before the loop, and partly filled if an
		/// exception happens part way through.
		/// </summary>
		public static ParentedBindingList<CNetMeasurement> FromSharedMemory(string sharedmemoryName, CNetWorkspace workspace)
		{
			ParentedBindingList<CNetMeasurement> measurements = 
				new ParentedBindingList<CNetMeasurement>(workspace);
			
			stNetMeasurementsHeader header = new stNetMeasurementsHeader();
			int iOffset = 0;
			Dictionary<String, String> parameters = new Dictionary<String, String>();

			if (string.IsNullOrWhiteSpace(sharedmemoryName))
				return measurements;

			try
			{
				using (MemoryMappedFile mmFile = MemoryMappedFile.OpenExisting(sharedmemoryName))
				{
					if (mmFile == null)
						goto CleanUp;

					// ByteCount (4 bytes) + Header
					long lTotalMemorySize = Marshal.SizeOf(typeof(stNetMeasurementsHeader)) + Marshal.SizeOf(typeof(int));
					using (MemoryMappedViewAccessor headersAccessor = mmFile.CreateViewAccessor(0, lTotalMemorySize))
					{
						if (headersAccessor == null)
							goto CleanUp;

						iOffset = Marshal.SizeOf(typeof(int));
						headersAccessor.Read(iOffset, out header);
						iOffset = iOffset + Marshal.SizeOf(typeof(stNetMeasurementsHeader));
					}

					lTotalMemorySize = header.lMemorySize +
						Marshal.SizeOf(typeof(stNetMeasurementsHeader)) + Marshal.SizeOf(typeof(int));

					//Reset index
					iOffset = Marshal.SizeOf(typeof(stNetMeasurementsHeader)) + Marshal.SizeOf(typeof(int));

					// ByteCount (4 bytes) + Header + Parameters + XArray (opt.) + YReal + YImag (opt.)
					using (MemoryMappedViewAccessor accessor = mmFile.CreateViewAccessor(0, lTotalMemorySize))
					{
						if (accessor == null)
							goto CleanUp;

						// Read Inner Array of bytes
						byte[] innerArray = new byte[header.lMemorySize];
						accessor.ReadArray(iOffset, innerArray, 0, innerArray.Length);
						iOffset = 0;

						// The offset runs on across measurements, so each block's header,
						// parameters and arrays must be exactly as long as the header says or
						// every later measurement is misread.
						for (int measurementIndex = 0; measurementIndex < header.lMeasurements; measurementIndex++)
						{
							// ------------------------------------------
							// Extract and Convert Header byte[]
							byte[] headerBytes = new byte[Marshal.SizeOf(typeof(stUnManagedNetMeasurementHeader))];
							Buffer.BlockCopy(innerArray, iOffset, headerBytes, 0, headerBytes.Length);
							iOffset = iOffset + headerBytes.Length;

							// Transpose Header byte[] into UnManagedNetMeasurementHeader
							stUnManagedNetMeasurementHeader unmanagedMeasurement =
								headerBytes.ByteArrayToStructure<stUnManagedNetMeasurementHeader>();

							// ------------------------------------------ 
							// Extract and Convert Parameter bytes (NbParameters * ByteCount) into Dictionary
							parameters.Clear();
							if (unmanagedMeasurement.lNbParameters > 0 && unmanagedMeasurement.lParametersByteCount != 0)
							{
								byte[] parameterBytes = new byte[unmanagedMeasurement.lParametersByteCount];

								int ParameterBytesLength = Convert.ToInt32( unmanagedMeasurement.lParametersByteCount );
								Buffer.BlockCopy(innerArray, iOffset, parameterBytes, 0, ParameterBytesLength);

								for (int parameterIndex = 1; parameterIndex <= unmanagedMeasurement.lNbParameters; parameterIndex++)
								{
									string ParameterName = string.Empty;
									string ParameterValue = string.Empty;
									if (parameterBytes
										.GetBytesParameter(parameterIndex,
											unmanagedMeasurement.lNbParameters, out ParameterName, out ParameterValue))
										parameters.Add(ParameterName, ParameterValue);
								}

								//Always increases the byteOffset
								iOffset = (iOffset + ParameterBytesLength);
							}

							// ------------------------------------------
							// Extract and Convert XArray byte[]
							float[] valuesX = null;
							if (unmanagedMeasurement.szxAxisType != "Equidistant")
							{
								byte[] xBytes = new byte[Marshal.SizeOf(typeof(float)) * unmanagedMeasurement.lNPoints];
								Buffer.BlockCopy(innerArray, iOffset, xBytes, 0, xBytes.Length);
								valuesX = xBytes.ConvertByteToFloat();
								iOffset += xBytes.Length;
							}

							// ------------------------------------------
							// Extract and Convert YReal and YImag byte[]
							byte[] yRealBytes = new byte[Marshal.SizeOf(typeof(float)) * unmanagedMeasurement.lNPoints];
							Buffer.BlockCopy(innerArray, iOffset, yRealBytes, 0, yRealBytes.Length);
							float[] valuesYReal = yRealBytes.ConvertByteToFloat();
							iOffset += yRealBytes.Length;


							float[] valuesYImag = null;
							if (unmanagedMeasurement.boolYComplex)
							{
								byte[] yImagBytes = new byte[Marshal.SizeOf(typeof(float)) * unmanagedMeasurement.lNPoints];
								Buffer.BlockCopy(innerArray, iOffset, yImagBytes, 0, yImagBytes.Length);
								valuesYImag = yImagBytes.ConvertByteToFloat();
								iOffset += yImagBytes.Length;
							}
							//Init Measurement
							CNetMeasurement oNetReadMeasurement = new CNetMeasurement
								(unmanagedMeasurement, parameters, valuesX, valuesYReal, valuesYImag);
							measurements.Add( oNetReadMeasurement );
						}
                    }
				} //Dispose memory mapped file
			}
			catch (FileNotFoundException ex)
			{
                ELSAVIO.Common.Logging.Logger.Warn($"{sharedmemoryName} not available anymore", ex);
			}
			catch (Exception ex)
			{
                ELSAVIO.Common.Logging.Logger.Error(ex, 3001, "FromSharedMemory");
			}
			CleanUp:
			return measurements;
		}

		/// <summary>
		/// Serializes parameter names and values as raw UTF-16 bytes: each string takes two bytes
		/// per char plus one zero separator byte. For example, "Unit" takes 9 bytes. A null
		/// Measurement returns null, and parameters with empty names are counted in the size but
		/// skipped when copying.
		/// </summary>
		private byte[] GetParametersToByteArray(CNetMeasurement Measurement )
		{
			byte[] ParametersBytes = null;
			long TotalBytes = 0;
			byte[] BytesName=null, BytesValue = null;
			int iOffset = 0;
			if (Measurement == null)
				goto CleanUp;

			foreach (CNetParameter parameter in Measurement.Parameters)
			{
				TotalBytes = TotalBytes +  parameter.Name.Length * 2 + 1;
				TotalBytes = TotalBytes + parameter.Value.Length * 2 + 1;
			}

			ParametersBytes = new byte[TotalBytes];   
			if(ParametersBytes == null)   
        goto CleanUp;

			foreach (CNetParameter parameter in Measurement.Parameters)
			{ // convert mbstring to a byte array
				BytesName = GetBytes(parameter.Name);
				BytesValue = GetBytes(parameter.Value);
				if(BytesName != null && BytesName.Length > 0 && BytesValue != null)
				{
					Buffer.BlockCopy(BytesName, 0, ParametersBytes, iOffset, BytesName.Length);
					iOffset = iOffset + BytesName.Length + 1;

					Buffer.BlockCopy(BytesValue, 0, ParametersBytes, iOffset, BytesValue.Length);
					iOffset = iOffset + BytesValue.Length + 1;
				}
			}
		CleanUp:
			return ParametersBytes;
		}

		/// <summary>
		/// Copies the string's chars as raw two-byte units in the machine's byte order, with no
		/// terminator; for example, "Hz" becomes 4 bytes. A null string throws.
		/// </summary>
		static byte[] GetBytes(string str)
		{
			byte[] bytes = new byte[str.Length * 2];

			System.Buffer.BlockCopy(str.ToCharArray(), 0,
				bytes, 0, bytes.Length);
			return bytes;
		}
		#endregion
		#endregion

		/// <summary>
		/// Returns, as a percentage, the root of the summed squared magnitudes at multiples of the
		/// fundamental's bin spacing, divided by the magnitude at the fundamental. Any exception is
		/// logged and the result is 0.
		/// </summary>
		public double TotalHarmonicDistortion(float frequency)
		{
			double totalHarmonicDistortion = 0.0;
			double sumSquareHarmonic = 0.0;
			try
			{
				// For example, with XStart 0, XIncrement 10 and frequency 100, xiratio is 10 and
				// ivalue is 10, so the fundamental is bin 10 and the harmonics are bins 20, 30 and
				// so on up to Size. The (int) casts truncate.
				float xiratio = XStart / XIncrement;
				xiratio = frequency / XIncrement - xiratio;
				int ivalue = (int)(frequency / XIncrement);
				int ijumppoints = (int)xiratio;
				double normalRelativeToMaximum = 0.0;
				// Complex data uses the magnitude sqrt(re²+im²); real data uses the absolute
				// value.
				if (Complex)
				{
					normalRelativeToMaximum = Math.Sqrt(Math.Pow(_fYRealArray[ijumppoints], 2) +
						Math.Pow(_fYImagArray[ijumppoints], 2));
				}
				else
					normalRelativeToMaximum = Math.Abs(_fYRealArray[ijumppoints]);
				int i = 0;
				for (int index = ijumppoints + ivalue; index < Size; index = index + ivalue)
				{
					if (Complex)
					{
						sumSquareHarmonic += Math.Pow(_fYRealArray[index], 2) + 
							Math.Pow(_fYImagArray[index], 2);
					}
					else
						sumSquareHarmonic += Math.Pow(_fYRealArray[index], 2);
					i++;
					// The loop stops after 3500 harmonic bins. The cap also bounds the loop when
					// ivalue is 0, which happens when frequency is below XIncrement and leaves the
					// index unchanged.
					if (i >= 3500)
					{
						break;
					}
				} //for
				// A zero fundamental magnitude gives Infinity or NaN here, because double division
				// does not throw.
				totalHarmonicDistortion = Math.Sqrt(sumSquareHarmonic) / normalRelativeToMaximum;
				totalHarmonicDistortion = totalHarmonicDistortion * 100;
			}
			catch (Exception ex)
			{
                ELSAVIO.Common.Logging.Logger.Error(ex, 3101, "TotalHarmonicDistortion");
            }
            return totalHarmonicDistortion;
		}

	}

}
