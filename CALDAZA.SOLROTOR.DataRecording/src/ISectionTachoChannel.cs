/*
 * Tacho channel section: an ADateTime double, origin workspace and rotate method.
 */
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionTachoChannel : ISectionBasics
    {
        double ADateTime { get; }

        string OriginWorkspace { get; }

        RotateMethod RotateMethod { get; }
    }
}
