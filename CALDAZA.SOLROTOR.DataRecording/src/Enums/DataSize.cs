/*
 * Encodings for SectionRecorderInputStruct.dataSize; with no base type, each is a four-byte int.
 */
namespace CALDAZA.SOLROTOR.Data.Recording.Enums
{
    internal enum DataSize
    {
        DATA_SIZE_16,
        DATA_SIZE_32,
        DATA_SIZE_FLOAT32
    } ;
}
