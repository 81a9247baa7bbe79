// The automation interface of the recording server (obvoTec.Automation) that SotReader reads a
// throughput recording through, with the members SotReader calls.
using System;

namespace LibSotInterface
{
    public interface IAutomation
    {
        void Open(string filename);
        void Close();
        bool IsOpened { get; }
        object ReadSetup();
        int TotalInputChannels { get; }
        int TotalRpmChannels { get; }
        int TotalUsedInputChannels { get; }
        int TotalUsedRpmChannels { get; }
        /// <summary>
        /// The count comes back through an out argument, which every implementation must assign
        /// before it returns.
        /// </summary>
        void GetMaxScans(out int maxScans);
        /// <summary>
        /// Channel details travel through ref arguments, so the caller must give each variable a
        /// value before the call; unlike the tacho variant, this one also carries a DateTime.
        /// </summary>
        bool InputChannelInfo(int channelIndex, ref InputUsage usage, ref string name, ref string dimension,
            ref string unit, ref int number, ref DateTime dateTime);
        bool TachoChannelInfo(int channelIndex, ref TachoUsage usage, ref string name, ref string dimension,
            ref string unit, ref int number);
        /// <summary>
        /// Start and count are long, and the destination is named by a string instead of being
        /// passed as a buffer.
        /// </summary>
        bool ReadRecorderInputChannel(int channelNumber, string unit, long start, long count, string sharedMemoryName);
        bool ReadRecorderTachoChannel(int channelNumber, string unit, long start, long count, string sharedMemoryName);
    }
}
