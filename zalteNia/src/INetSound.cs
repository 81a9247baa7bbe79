/*
 * Declares the COM dispatch contract for the object a setup exposes through its Sound member. It
 * covers intensity, power and transmission-loss selectors, an ISO_374x standard, surface and room
 * dimensions, microphone counts and positions, density, distance, and a background-noise
 * correction object.
 */
using ELSAVIO.Common.Enums;
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("A96FCA61-3611-43eb-9C54-8F64564CFD1A")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSound : INetBusinessObjectBase
    {
        new string[] Properties { get; }
        new INetProperty Property(dynamic index);
        new bool IsTranslate(string strMember);
        new string Translate(long t, System.Type propType);
        new int Translate(string t, System.Type propType);
        bool Copy(INetSound input);
        new INetSound Clone();
        bool Equals(INetSound other);


        string Name { get; set; }
        int SoundIntensity { get; set; }
        int SoundPower { get; set; }
        int SoundTransmissionLoss { get; set; }
        /// <summary>
        /// Sound pressure levels are set and read one index at a time as an X and Y pair, with the
        /// getter returning both through ref parameters. GetSoundPressureLevelBounds reports a row
        /// and column count.
        /// </summary>
        void SetSoundPressureLevel(int iIndex, float fX, float fY);
        void GetSoundPressureLevel(int iIndex, ref float fX, ref float fY);
        void GetSoundPressureLevelBounds(ref int iRows, ref int iCols);
        INetBackgroundNoiseCorrection BackgroundNoiseCorrection { get; }
        float Density { get; set; }
        float Distance { get; set; }
        float SegmentHeight { get; set; }
        float SegmentWidth { get; set; }
        bool Activated { get; set; }
        ISO_374x Standard { get; set; }
        int Surface { get; set; }
        int ReflectingPlanes { get; set; }
        float Radius { get; set; }
        float Length { get; set; }
        float Width { get; set; }
        float Height { get; set; }
        /// <summary>
        /// Segments are addressed by index, and each carries a used flag, a height and a width,
        /// which GetSegment returns through ref parameters.
        /// </summary>
        void SetSegment(int iIndex, bool bUsed, float fHeight, float fWidth);
        void GetSegment(int iIndex, ref bool bUsed, ref float fHeight, ref float fWidth);
        int Mikes { get; set; }
        int MikePos { get; set; }
        int Roving { get; set; }
        string DatabaseId { get; set; }
        string VirtualDatabaseName { get; set; }
    }
}
