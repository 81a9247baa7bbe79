using libunits;

namespace caldaza.SotUtils
{
    public partial class SotReader
    {
        private abstract partial class ChannelReader<T>
        {
            /// <summary>
            /// The server writes the samples in the channel's unit, which it is handed. Without the
            /// engineering unit they are scaled to the base unit of the channel's dimension with the
            /// unit's scale factor and offset from the unit table (y = s*x + o, a scale factor of 0
            /// counting as 1, as the unit table's ConvertToMKS does).
            /// </summary>
            private void ConvertToTargetUnit(SotChannelInfo channelInfo, float[] data, bool convertToEngineeringUnit)
            {
                if (convertToEngineeringUnit)
                {
                    return;
                }

                var unit = (IUnit)_parent.UnitTable[channelInfo.unit, channelInfo.dimension];
                float scaleFactor = unit.ScaleFactor == 0.0f ? 1.0f : unit.ScaleFactor;
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] = data[i] * scaleFactor + unit.Offset;
                }
            }
        }
    }
}
