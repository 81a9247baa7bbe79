/*
 * Members shared by the section interfaces that extend it: version, section type, id and name,
 * long offsets and sizes that place the section, its header and its data, and a System.Type.
 */
using System;

namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ISectionBasics : IGetTableOfContentOrSection, IParentAndReader
    {
        int Version { get; }

        Enums.SectionName SectionType { get; }

        int SectionId { get; }

        string SectionName { get; }

        long Offset { get; }

        long Size { get; }

        long HeaderOffset { get; }

        long HeaderSize { get; }

        long DataOffset { get; }

        Type Type { get; }
    }
}
