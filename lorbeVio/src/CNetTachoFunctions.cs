/*
 * Builds lists of new, separate tacho channel objects from a setup, each paired with the name of
 * the channel it came from. One method copies the active online RPM channels from the setup's
 * tacho channel collection. The other creates generated RPM channels from input channels that are
 * in use and numbers them after the existing tacho channels. Both log and swallow exceptions and
 * return the tuples collected before any failure, so a caller can get a partial list.
 */
using System;
using System.Collections.Generic;
using zalteNia;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;

namespace lorbeVio
{
    public class CNetTachoFunctions
    {
        /// <summary>
        /// Returns the tacho channels that are defined online
        /// </summary>
        public static List<(string signalOrDecorativeName, INetTachoChannel)> GetOnlineTachoChannelsUsed(INetSetup setup)
        {
            var tuples = new List<(string, INetTachoChannel)>();

            try
            {
                bool postProcessingIsActive = setup.PostProcessing.Activated;
                // 1-based position of the current channel in the collection. It advances for every
                // channel, including inactive or non-online ones, so it always matches the list
                // position.
                int channelNumberInc = 1;

                foreach (INetTachoChannel tachoChannel in setup.TachoChannels)
                {
                    if (tachoChannel.Usage == netChannelUsage.CHANNEL_ACTIVE && tachoChannel.Mode == netChannelMode.CHANNEL_RPM_ONLINE)
                    {
                        int trueChannelNo = channelNumberInc;
                        // The name is built before the branch below and always uses the list
                        // position. For example, the third channel, named Front, gives "T3:Front"
                        // whether or not post-processing is active.
                        var name = $"T{trueChannelNo}:{tachoChannel.Name}";
                        CNetTachoChannel netTachoChannel2 = new CNetTachoChannel();

                        // Without post-processing, the copy keeps the channel's own Channel
                        // number; with it, the list position is used instead. Example: the third
                        // channel with Channel 7 gets 7 when post-processing is off and 3 when it
                        // is on.
                        if (!postProcessingIsActive) trueChannelNo = tachoChannel.Channel;
                        else trueChannelNo = channelNumberInc;

                        netTachoChannel2.Usage = netChannelUsage.CHANNEL_ACTIVE;
                        netTachoChannel2.Name = name;
                        netTachoChannel2.Channel = trueChannelNo;
                        netTachoChannel2.Mode = netChannelMode.CHANNEL_RPM_ONLINE;
                        netTachoChannel2.Master = tachoChannel.Master;
                        netTachoChannel2.Pulses = tachoChannel.Pulses;
                        netTachoChannel2.Hysteresis = tachoChannel.Hysteresis;
                        netTachoChannel2.Level = tachoChannel.Level;
                        netTachoChannel2.TriggerMode = tachoChannel.TriggerMode;
                        netTachoChannel2.Unit = tachoChannel.Unit;

                        // The tuple pairs the original name, without prefix, with the copy whose
                        // Name carries the "T<n>:" prefix.
                        tuples.Add((tachoChannel.Name, netTachoChannel2));
                    }
                    channelNumberInc += 1;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return tuples;
        }



        public static List<(string signalOrDecorativeName, INetTachoChannel)> GetGeneratedTachoChannelsUsed(INetSetup setup)
        {
            var tuples = new List<(string, INetTachoChannel)>();

            try
            { 
                // Counts every input that is not inactive, including the ones with an active Tacho
                // that are skipped below. Generated channel numbers therefore leave gaps for those
                // inputs.
                int numChannelsUsed = 0;
                for (long ii = 0; ii < setup.InputChannels.Count(); ii++)
                {
                    var ch = setup.InputChannels[ii];
                    if (ch.Usage != InputUsage.INPUT_INACTIVE)
                    {
                        numChannelsUsed++;
                        if (ch.Tacho != netChannelUsage.CHANNEL_ACTIVE)
                        {
                            // The name prefix is the 1-based input position, not the generated
                            // channel number.
                            int trueChannelNo = (int)(ii + 1);
                            var name = $"{trueChannelNo}:{ch.Name}";

                            var netTachoChannel = new CNetTachoChannel();

                            netTachoChannel.Usage = netChannelUsage.CHANNEL_ACTIVE;
                            netTachoChannel.Name = name;
                            // Generated channels are numbered after all tacho channels. Example:
                            // with 2 tacho channels, input 0 in use with Tacho active and input 2
                            // in use without it, the counter reaches 2 at input 2. The new channel
                            // gets Channel 4 and a name starting with "3:".
                            netTachoChannel.Channel = setup.TachoChannels.Count() + numChannelsUsed;
                            netTachoChannel.Mode = netChannelMode.CHANNEL_RPM_GENERATED;
                            netTachoChannel.Master = ch.TachoMaster;
                            netTachoChannel.Pulses = ch.TachoPulses;
                            netTachoChannel.Hysteresis = ch.Hysteresis;
                            netTachoChannel.Level = ch.TachoLevel;
                            netTachoChannel.TriggerMode = ch.TachoTriggerMode;
                            netTachoChannel.Unit = ch.TachoUnit;
                            tuples.Add((ch.Name, netTachoChannel));
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }

            return tuples;
        }
    }
}   
