/*
 * An internal enum with one member, To, set to 1.
 */
namespace ELSAVIO.Common.Logging
{
    internal enum RecipientType
    {
        To = 1
    }
}
