/*
 * Sound section settings: activation and name, and int selectors for intensity, power and
 * transmission loss. It also holds density, distance, segment size, a float pressure level array,
 * an ISO_374x standard, surface and reflecting planes, radius, length, width and height, segments,
 * and Mikes, MikePos and Roving ints.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionSound : ISectionBasics
    {
        bool Activated { get; }

        string Name { get; }

        int SoundIntensity { get; }

        int SoundPower { get; }

        int SoundTransmissionLoss { get; }

        float Density { get; }

        float Distance { get; }

        float SegmentHeight { get; }

        float SegmentWidth { get; }

        float[] SoundPressureLevel { get; }

        ISO_374x Standard { get; }

        int Surface { get; }

        int ReflectingPlanes { get; }

        float Radius { get; }

        float Length { get; }

        float Width { get; }

        float Height { get; }

        /// <summary>
        /// The element type Segment is nested inside SectionSoundStruct.
        /// </summary>
        SectionSoundStruct.Segment[] Segments { get; }

        int Mikes { get; }

        int MikePos { get; }

        int Roving { get; }
    }
}
