/*
 * Table of contents: version, defined section count and a long Size.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    internal interface ITableOfContent : IGetTableOfContentOrSection, IParentAndReader
    {
        int Version { get; }

        int NumberOfDefinedSections { get; }

        long Size { get; }
    }
}
