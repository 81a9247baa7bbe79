/*
 * Lists column choices, with None as the default zero value.
 */
namespace ELSAVIO.Project
{
    internal enum Column
    {
        None,
        Name,
        FullPathName
    }
}
