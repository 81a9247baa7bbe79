/*
 * Exposes a SOT named Parent and a BinaryReader named BR.
 */
using System.IO;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface IParentAndReader
    {
        SOT Parent { get; }

        BinaryReader BR { get; }
    }
}
