/*
 * Reads channel data from a throughput file through a COM automation object. Open creates that
 * object and opens the file, derives the sample count and rate from the setup, and caches the info
 * of every active input and tacho channel. Close releases the COM objects and clears that state,
 * and Open calls it itself on any failure. A read checks and clamps the sample range, then picks a
 * reader by result type. That reader finds the cached channel by number, has the COM object write
 * its samples into a named shared-memory block, copies them out and wraps them in a channel
 * object. Open must succeed before any read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using LibSotInterface;
using LibUnits;
using LibWorkspace;
using ELSAVIO.Common;
using Accessor = System.IO.MemoryMappedFiles.MemoryMappedViewAccessor;

namespace caldaza.SotUtils
{
    public partial class SotReader : IDisposable
    {
        /// <summary>
        /// Set to the full path only after the COM object reports the file as open.
        /// </summary>
        public string Filename { get; private set; } = "";
        public int NumberOfInputChannels { get; private set; }
        public int NumberOfTachoChannels { get; private set; }
        /// <summary>
        /// Samples per channel: the scan count times the acquisition block size, computed in Open.
        /// </summary>
        public long NumberOfSamples { get; private set; }
        public double SampleFrequency { get; private set; }
        /// <summary>
        /// The name and number lists are parallel, so one index refers to the same channel in both;
        /// all four lists are null before Open and after Close.
        /// </summary>
        public IReadOnlyList<string> InputChannelNames { get; private set; }
        public IReadOnlyList<int> InputChannelNumbers { get; private set; }
        public IReadOnlyList<string> TachoChannelNames { get; private set; }
        public IReadOnlyList<int> TachoChannelNumbers { get; private set; }

        private bool _disposed;

        /// <summary>
        /// Created on first access through UnitTable and released and nulled by Close, so the next
        /// access creates a new instance.
        /// </summary>
        private IUnitTable _unitTable;
        private IUnitTable UnitTable
        {
            get
            {
                if (_unitTable == null)
                {
                    _unitTable = CNetComFunctions.CreateX86ComLibrary(
                        "mm_office.server_unittable", out int _) as IUnitTable;

                    if (_unitTable == null)
                    {
                        throw new InvalidOperationException("Failed to initialize unit table.");
                    }
                }
                return _unitTable;
            }
        }

        /// <summary>
        /// Created by the first Open and reused by later Opens until Close releases it; null means
        /// no file is open.
        /// </summary>
        private IAutomation _sotInterface;

        /// <summary>
        /// Only active channels, kept in COM index order; the channel readers search these lists by
        /// channel number, not by position.
        /// </summary>
        private readonly List<SotChannelInfo> _inputChannels = new List<SotChannelInfo>();
        private readonly List<SotChannelInfo> _tachoChannels = new List<SotChannelInfo>();

        /// <summary>
        /// Dispose(false) only sets the flag, so the COM objects are released only through Dispose
        /// or an explicit Close.
        /// </summary>
        ~SotReader()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the first call does any work; later calls see _disposed and return.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    Close();
                }

                _disposed = true;
            }
        }

        /// <summary>
        /// Can be called repeatedly: each COM object is closed or released only while its field is
        /// still set, then nulled. Every count and list is reset.
        /// </summary>
        public void Close()
        {
            if (_sotInterface != null)
            {
                _sotInterface.Close();
                CNetComFunctions.ReleaseX86ComLibrary(_sotInterface);
                _sotInterface = null;
            }

            if (_unitTable != null)
            {
                CNetComFunctions.ReleaseX86ComLibrary(_unitTable);
                _unitTable = null;
            }

            NumberOfInputChannels = 0;
            NumberOfTachoChannels = 0;
            NumberOfSamples = 0;
            SampleFrequency = 0;
            InputChannelNames = null;
            InputChannelNumbers = null;
            TachoChannelNames = null;
            TachoChannelNumbers = null;
            _inputChannels.Clear();
            _tachoChannels.Clear();
        }

        public void Open(string filename)
        {
            try
            {
                if (string.IsNullOrEmpty(filename))
                {
                    throw new ArgumentException("Throughput filename must not be empty.", nameof(filename));
                }

                // An existing automation object is reused, so opening a second file without Close
                // goes through the same COM instance.
                if (_sotInterface == null)
                {
                    _sotInterface = CNetComFunctions.CreateX86ComLibrary(
                        "obvoTec.Automation", out int _) as IAutomation;
                }

                // Relative names are resolved against the current directory before the existence
                // check, so both the COM object and Filename receive an absolute path.
                filename = Path.GetFullPath(filename);

                if (!File.Exists(filename))
                {
                    throw new FileNotFoundException("Throughput file was not found.", filename);
                }

                _sotInterface.Open(filename);

                // The result of Open is not checked directly; IsOpened is the only signal that the
                // file opened.
                if (!_sotInterface.IsOpened)
                {
                    throw new InvalidOperationException("Failed to open throughput file \"" + filename + "\".");
                }

                Filename = filename;

                var setup = _sotInterface.ReadSetup() as ISetup;

                if (setup.InputChannels.Count != setup.Transducers.Count)
                {
                    throw new InvalidOperationException("Failed to open throughput file: Invalid setup. InputChannels.Count does not match Transducers.Count.");
                }

                // These counts come from the COM object, not from the filtered lists built below,
                // so they need not equal those list lengths.
                NumberOfInputChannels = _sotInterface.TotalUsedInputChannels;
                NumberOfTachoChannels = _sotInterface.TotalUsedRpmChannels;
                SampleFrequency = setup.Acquisition.SampleFrequency;

                if (SampleFrequency <= 0)
                {
                    throw new InvalidOperationException("Failed to open throughput file: Invalid sample frequency.");
                }

                _sotInterface.GetMaxScans(out int maxScans);
                // The long cast keeps the product from overflowing int: 100000 scans of block size
                // 4096 give 409600000 samples.
                NumberOfSamples = ((long)maxScans) * setup.Acquisition.Blocksize;

                _inputChannels.Clear();

                // Every input slot is queried, and only those whose query succeeds and whose usage
                // is not inactive are kept.
                for (int i = 0; i < _sotInterface.TotalInputChannels; ++i)
                {
                    if (TryGetInputChannelInfo(i, out SotChannelInfo channelInfo))
                    {
                        _inputChannels.Add(channelInfo);
                    }
                }

                _tachoChannels.Clear();

                for (int i = 0; i < _sotInterface.TotalRpmChannels; ++i)
                {
                    if (TryGetTachoChannelInfo(i, out SotChannelInfo channelInfo))
                    {
                        _tachoChannels.Add(channelInfo);
                    }
                }

                // The public lists are read-only snapshots of the cached channel info, built in
                // the same order as the cache.
                InputChannelNumbers = _inputChannels
                    .Select(ci => ci.number)
                    .ToList().AsReadOnly();

                InputChannelNames = _inputChannels
                    .Select(ci => ci.name)
                    .ToList().AsReadOnly();

                TachoChannelNumbers = _tachoChannels
                    .Select(ci => ci.number)
                    .ToList().AsReadOnly();

                TachoChannelNames = _tachoChannels
                    .Select(ci => ci.name)
                    .ToList().AsReadOnly();
            }
            catch
            {
                // Any failure, including one after a new file opened, releases the COM objects and
                // wipes all state, even state left from an earlier file. The original exception is
                // then rethrown.
                Close();
                throw;
            }
        }

        /// <summary>
        /// channelNumber is a value from InputChannelNumbers, not an index into it. The defaults
        /// read every sample and convert it to the engineering unit.
        /// </summary>
        public SotInputChannel ReadInputChannel(int channelNumber, long startSampleIndex = 0, long numberOfSamples = -1,
            bool convertToEngineeringUnit = true)
        {
            return ReadChannel<SotInputChannel>(channelNumber, startSampleIndex, numberOfSamples, convertToEngineeringUnit);
        }

        /// <summary>
        /// Channels are read one after another in array order, and a duplicate number is read
        /// again. The first failing read throws and discards all results gathered so far.
        /// </summary>
        public SotInputChannel[] ReadInputChannels(int[] channelNumbers, long startSampleIndex = 0,
            long numberOfSamples = -1, bool convertToEngineeringUnit = true)
        {
            if (channelNumbers == null)
            {
                throw new ArgumentNullException(nameof(channelNumbers));
            }

            return channelNumbers.Select(
                n => ReadInputChannel(n, startSampleIndex, numberOfSamples, convertToEngineeringUnit)).ToArray();
        }

        public SotTachoChannel ReadTachoChannel(int channelNumber, long startSampleIndex = 0, long numberOfSamples = -1,
            bool convertToEngineeringUnit = true)
        {
            return ReadChannel<SotTachoChannel>(channelNumber, startSampleIndex, numberOfSamples, convertToEngineeringUnit);
        }

        public SotTachoChannel[] ReadTachoChannels(int[] channelNumbers, long startSampleIndex = 0,
            long numberOfSamples = -1, bool convertToEngineeringUnit = true)
        {
            if (channelNumbers == null)
            {
                throw new ArgumentNullException(nameof(channelNumbers));
            }

            return channelNumbers.Select(
                n => ReadTachoChannel(n, startSampleIndex, numberOfSamples, convertToEngineeringUnit)).ToArray();
        }

        /// <summary>
        /// Checks that a file is open and clamps the range, then lets T choose the channel reader
        /// that does the work.
        /// </summary>
        private T ReadChannel<T>(int channelNumber, long startSampleIndex, long numberOfSamples, bool convertToEngineeringUnit)
        {
            if (_sotInterface == null)
            {
                throw new InvalidOperationException("No throughput file has been opened.");
            }

            if (!_sotInterface.IsOpened)
            {
                throw new InvalidOperationException("No throughput file has been opened.");
            }

            // A start equal to NumberOfSamples passes this check and leaves zero samples to read.
            if (startSampleIndex < 0 || startSampleIndex > NumberOfSamples)
            {
                throw new ArgumentOutOfRangeException(nameof(startSampleIndex), string.Format(
                    "Starting index must be between 0 and {0}", NumberOfSamples));
            }

            // Negative or too large counts mean "to the end": with 1000 samples and start 200, a
            // request of -1 or 900 becomes 800.
            long maxNumber = NumberOfSamples - startSampleIndex;

            if (numberOfSamples < 0 || numberOfSamples > maxNumber)
            {
                numberOfSamples = maxNumber;
            }

            // A fresh reader is created for every read; it holds only a reference to this
            // SotReader.
            var channelReader = ChannelReaderFactory.Create<T>(this);
            return channelReader.ReadRecorderChannel(channelNumber, startSampleIndex, numberOfSamples, convertToEngineeringUnit);
        }
        
        /// <summary>
        /// Filled by reference from the COM channel info queries. The dateTime field is only set
        /// for input channels and stays default for tacho channels.
        /// </summary>
        private struct SotChannelInfo
        {
            public int number;
            public string name;
            public string dimension;
            public string unit;
            public DateTime dateTime;
        }

        /// <summary>
        /// The out value starts as a default struct whose fields the COM call fills by reference.
        /// The method returns true only when the call succeeds and reports an active usage.
        /// </summary>
        private bool TryGetInputChannelInfo(int channelIndex, out SotChannelInfo channelInfo)
        {
            channelInfo = new SotChannelInfo();

            InputUsage inputUsage = InputUsage.INACTIVE_INPUT;

            bool result = _sotInterface.InputChannelInfo(channelIndex, ref inputUsage,
                ref channelInfo.name, ref channelInfo.dimension,
                ref channelInfo.unit, ref channelInfo.number, ref channelInfo.dateTime);

            return result && (inputUsage != InputUsage.INACTIVE_INPUT);
        }

        private bool TryGetTachoChannelInfo(int channelIndex, out SotChannelInfo channelInfo)
        {
            channelInfo = new SotChannelInfo();

            // Starting from the inactive value means a tacho channel is kept only if the call
            // reports another usage.
            TachoUsage inputUsage = TachoUsage.INACTIVE_TACHO;

            bool result = _sotInterface.TachoChannelInfo(channelIndex, ref inputUsage,
                ref channelInfo.name, ref channelInfo.dimension,
                ref channelInfo.unit, ref channelInfo.number);

            return result && (inputUsage != TachoUsage.INACTIVE_TACHO);
        }

        private static class ChannelReaderFactory
        {
            /// <summary>
            /// Maps each result type to a function that builds its reader around the given
            /// SotReader.
            /// </summary>
            private static readonly Dictionary<Type, Func<SotReader, object>> _channelTypes
                 = new Dictionary<Type, Func<SotReader, object>>
            {
                [typeof(SotInputChannel)] = (parent) => new InputChannelReader(parent),
                [typeof(SotTachoChannel)] = (parent) => new TachoChannelReader(parent)
            };

            /// <summary>
            /// A T missing from the map throws. The cast holds because each registered creator
            /// builds a reader that implements IChannelReader for that same type.
            /// </summary>
            public static IChannelReader<T> Create<T>(SotReader parent)
            {
                if (parent == null)
                {
                    throw new ArgumentNullException(nameof(parent));
                }

                if (!_channelTypes.TryGetValue(typeof(T), out var creator))
                {
                    throw new InvalidOperationException(string.Format("Invalid channel type {0}.", typeof(T)));
                }

                return (IChannelReader<T>)creator(parent);
            }
        }

        /// <summary>
        /// Lets the factory hand out a reader typed by result while its map stores untyped
        /// creators.
        /// </summary>
        private interface IChannelReader<T>
        {
            T ReadRecorderChannel(int channelNumber, long start, long count, bool convertToEngineeringUnit);
        }

        private abstract partial class ChannelReader<T> : IChannelReader<T> where T : SotRecorderChannel, new()
        {
            /// <summary>
            /// Gives access to the parent's channel caches, COM object and sample frequency.
            /// </summary>
            protected readonly SotReader _parent;

            /// <summary>
            /// Each subclass supplies its channel list, its COM read call and its error texts;
            /// everything else is shared.
            /// </summary>
            protected abstract IList<SotChannelInfo> ChannelInfoList { get; }
            protected abstract bool ReadToSharedMemory(int channelNumber, string unit, long start, long count, string shmName);
            protected abstract string GetChannelNotFoundExceptionText(int channelNumber);
            protected abstract string GetReadFailedExceptionText(int channelNumber);

            protected ChannelReader(SotReader parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// Order matters: look up the cached info, read the raw samples, convert them in place,
            /// then wrap them.
            /// </summary>
            public T ReadRecorderChannel(int channelNumber, long start, long count, bool convertToEngineeringUnit)
            {
                var channelInfo = GetChannelInfo(channelNumber);
                float[] recorderData = ReadRecorderData(channelInfo, start, count);

                // Convert to other units if required.
                ConvertToTargetUnit(channelInfo, recorderData, convertToEngineeringUnit);

                // The time axis comes from the sample rate: at 1000 samples per second a start of
                // 500 gives XStart 0.5 and XIncrement 0.001. Unit names the converted unit or,
                // without conversion, the dimension.
                var channel = new T
                {
                    Name = channelInfo.name,
                    Number = channelInfo.number,
                    XStart = start / _parent.SampleFrequency,
                    XIncrement = 1.0 / _parent.SampleFrequency,
                    Y = recorderData,
                    Unit = convertToEngineeringUnit ? channelInfo.unit : channelInfo.dimension,
                    Size = count
                };

                // Only input channels carry a recording time.
                if (channel is SotInputChannel sic)
                {
                    sic.RecordingDateTime = channelInfo.dateTime;
                }

                return channel;
            }

            /// <summary>
            /// Single throws both when no channel has the number and when several have it. Either
            /// case becomes an InvalidOperationException with the not-found text.
            /// </summary>
            private SotChannelInfo GetChannelInfo(int channelNumber)
            {
                try
                {
                    return ChannelInfoList.Single(ci => ci.number == channelNumber);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(GetChannelNotFoundExceptionText(channelNumber), ex);
                }
            }

            private float[] ReadRecorderData(SotChannelInfo channelInfo, long start, long count)
            {
                // A fresh GUID gives every read its own shared-memory name, so separate reads
                // never share a block.
                string shmName = Guid.NewGuid().ToString();

                // The mapping must exist before the COM call writes into it by name and stay open
                // until it is copied. Its size is count times 4 bytes, so 800 samples take 3200
                // bytes.
                using (MemoryMappedFile mmf = MemoryMappedFile.CreateOrOpen(shmName, count * sizeof(float)))
                {
                    if (!ReadToSharedMemory(channelInfo.number, channelInfo.unit, start, count, shmName))
                    {
                        throw new InvalidOperationException(GetReadFailedExceptionText(channelInfo.number));
                    }

                    using (Accessor va = mmf.CreateViewAccessor(0, count * sizeof(float)))
                    {
                        float[] result = new float[count];

                        // ReadArray returns the number of elements copied; anything short of count
                        // is treated as a failed read.
                        if (va.ReadArray(0, result, 0, (int)count) != count)
                        {
                            throw new InvalidOperationException(GetReadFailedExceptionText(channelInfo.number));
                        }

                        return result;
                    }
                }
            }
        }

        private class InputChannelReader : ChannelReader<SotInputChannel>
        {
            /// <summary>
            /// Input readers search only the active input channels cached by Open.
            /// </summary>
            protected override IList<SotChannelInfo> ChannelInfoList => _parent._inputChannels;

            public InputChannelReader(SotReader parent) : base(parent)
            {
            }

            protected override bool ReadToSharedMemory(int channelNumber, string unit, long start, long count, string shmName)
            {
                // The channel's cached unit string is passed along with the range and the
                // shared-memory name.
                return _parent._sotInterface.ReadRecorderInputChannel(channelNumber, unit, start, count, shmName);
            }

            protected override string GetChannelNotFoundExceptionText(int channelNumber)
            {
                return string.Format("Input channel {0} not found.", channelNumber);
            }

            protected override string GetReadFailedExceptionText(int channelNumber)
            {
                return string.Format("Failed to read data for input channel {0}.", channelNumber);
            }
        }

        private class TachoChannelReader : ChannelReader<SotTachoChannel>
        {
            /// <summary>
            /// Tacho readers search only the active tacho channels cached by Open.
            /// </summary>
            protected override IList<SotChannelInfo> ChannelInfoList => _parent._tachoChannels;

            public TachoChannelReader(SotReader parent) : base(parent)
            {
            }

            protected override bool ReadToSharedMemory(int channelNumber, string unit, long start, long count,
                string shmName)
            {
                // Same contract as the input read: the COM object fills the named shared-memory
                // block and returns false on failure.
                return _parent._sotInterface.ReadRecorderTachoChannel(channelNumber, unit, start, count, shmName);
            }

            protected override string GetChannelNotFoundExceptionText(int channelNumber)
            {
                return string.Format("Tacho channel {0} not found.", channelNumber);
            }

            protected override string GetReadFailedExceptionText(int channelNumber)
            {
                return string.Format("Failed to read data for tacho channel {0}.", channelNumber);
            }
        }
    }
}
