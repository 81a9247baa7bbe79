/*
 * Gives boxed access to values through ValueAtIndex and typed Single, Int16 and Int32 access by
 * index, alongside TypeOfValue, its byte size and NumberOfValues.
 */
using System;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionDataRecorderInput : IGetTableOfContentOrSection, IParentAndReader
    {
        Type TypeOfValue { get; }

        int SizeOfTypeOfValue { get; }

        int NumberOfValues { get; }

        object ValueAtIndex(int index);

        float SingleValueAtIndex(int index);

        short Int16ValueAtIndex(int index);

        int Int32ValueAtIndex(int index);
    }
}
