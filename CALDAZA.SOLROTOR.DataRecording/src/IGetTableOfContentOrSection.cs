/*
 * Declares Get and GetData, both of which take a long stream position.
 */
namespace CALDAZA.SOLROTOR.Data.Recording
{
    public interface IGetTableOfContentOrSection
    {
        void Get(long aStreamPosition);

        void GetData(long aStreamPosition);
    }
}
