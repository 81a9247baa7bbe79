/*
 * Dispatch contracts for measurement data. The measurement interface inherits database, header and
 * row behaviour from several bases and adds a virtual database name. The header-methods interface
 * holds the sample arrays, scalar and measurement arithmetic, spectral operations, RMS and
 * histogram helpers, parameters and transfer through shared memory.
 */
using System;
using System.Runtime.InteropServices;
using System.IO.MemoryMappedFiles;

namespace zalteNia
{
	[ComVisible(true)]
	[Guid("1C303239-D179-4146-8404-037305252F49"),
		InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetMeasurement : INetBusinessObjectBase, INetSqlMeasurement, INetMeasurementStaticHeader, INetMeasurementHeaderMethods, INetDatabaseRowBusinessObject
	{
        String VirtualDatabaseName { get; set; }
	}



	/// <summary>
	/// This interface is COM-visible with its own GUID, so clients can query for these methods
	/// separately from the measurement interface.
	/// </summary>
	[ComVisible(true)]
	[Guid("C341AE56-999C-431d-91BE-77A4691CA40B"),
	InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface INetMeasurementHeaderMethods
	{
		bool CopyFromNetStructure(ref Object NetMeasurementHeader);
		bool CopyToNetStructure(ref Object NetMeasurementHeader);

		/// <summary>
		/// The indexers are hidden from COM because they use a generic type, which COM cannot
		/// expose; COM clients use the X, YReal and YImag arrays instead.
		/// </summary>
		[ComVisible(false)]
		IIndexer<Int32, Single> X { get; }

		float[] XArray { get; set; }
		float[] YArray { get; set; }

		[ComVisible(false)]
		IIndexer<int, Single> YReal { get; }

		float[] YRealArray { get; set; }

		[ComVisible(false)]
		IIndexer<int, Single> YImag { get; }

		float[] YImagArray { get; set; }
		Single Amplitude(Int32 anIndex);
		Single Phase(Int32 iIndex);

		INetParameters Parameters { get; }


		//Methods
		INetMeasurement Clone();
		INetMeasurement DeepClone();

		/// <summary>
		/// Arithmetic comes in three operand forms: a real scalar, a complex scalar given as real
		/// and imaginary parts, and another measurement. Each form returns an INetMeasurement.
		/// </summary>
		INetMeasurement Add(Single aScalar, INetMeasurement inmN);
		INetMeasurement Add(Single fRealPart, Single fImaginaryPart, INetMeasurement inmN);
		INetMeasurement Add(INetMeasurement inmA, INetMeasurement inmB);
		INetMeasurement Subtract(Single aScalar, INetMeasurement inmN);
		INetMeasurement Subtract(Single fRealPart, Single fImaginaryPart, INetMeasurement inmN);
		INetMeasurement Subtract(INetMeasurement inmA, INetMeasurement inmB);
		INetMeasurement Multiply(Single aScalar, INetMeasurement inmN);
		INetMeasurement Multiply(Single fRealPart, Single fImaginaryPart, INetMeasurement inmN);
		INetMeasurement Multiply(INetMeasurement inmA, INetMeasurement inmB);
		/// <summary>
		/// Divide and the one-argument Subtract and Multiply take only a single operand, unlike the
		/// overloads above that also name the measurement explicitly.
		/// </summary>
		INetMeasurement Divide(Single aScalar);
		INetMeasurement Divide(Single fRealPart, Single fImaginaryPart);
		INetMeasurement Divide(INetMeasurement other);
		INetMeasurement Subtract(INetMeasurement inmN);
		INetMeasurement Multiply(INetMeasurement other);
		INetMeasurement FFT();
		INetMeasurement CalcComplexConjugate();
		/// <summary>
		/// other defaults to null, so PSD can be called with no argument.
		/// </summary>
		INetMeasurement PSD(INetMeasurement other = null);
		INetMeasurement FRF(INetMeasurement AutoPower, ELSAVIO.Common.Enums.FrfMode Type);
		INetMeasurement Coherence(INetMeasurement AutoPower1, INetMeasurement AutoPower2);
		INetMeasurement Window();
		INetMeasurement WhiteNoise();
		INetMeasurement Integrate();
		INetMeasurement Differentiate();
		INetMeasurement Invert();
		Single Rms();
		/// <summary>
		/// Histogram takes a class count and a minimum and maximum value, and HistogramAdd takes
		/// another histogram measurement.
		/// </summary>
		INetMeasurement Histogram(Int32 NumberOfClasses, Single MinimumValue, Single MaximumValue);
		INetMeasurement HistogramAdd(INetMeasurement Histogram);
		/// <summary>
		/// Rms2 and Rms3 take a start and end index, and Rms3 also takes a scale mode; plain Rms
		/// takes no arguments.
		/// </summary>
		Single Rms2(Int32 StartIndex, Int32 EndIndex);
		bool CopyHeader(INetMeasurement target);
		INetMeasurement SQR();
		Single Rms3(Int32 StartIndex, Int32 EndIndex, ELSAVIO.Common.Enums.ScaleMode2 Scale);
		INetMeasurement Concatenate(INetMeasurement other);
		INetMeasurement Compress(Int32 lCompressBlocksize);
		INetSignalRange SignalRange { get; }


		string[] Properties { get; }
		INetProperty Property(object Index);
		string StorageVersion { get; }

		bool IsTranslate(string strMember);

		 /// <summary>
		 /// ToSharedMemory returns a string and has flags for including the header (default true)
		 /// or writing only the header (default false). InitFromSharedMemory takes a shared-memory
		 /// name, and IsSharedMemoryOpen and SharedMemoryClose report and end the open state.
		 /// </summary>
		 string ToSharedMemory(bool includeHeader = true, bool headerOnly = false);
		 bool IsSharedMemoryOpen { get; }
		 bool SharedMemoryClose();
		 bool InitFromSharedMemory(string sharedmemoryName);

	}
}
