/*
 * Declares an interface that receives project-browser data changes through one method, and a
 * kind-of-change enum whose default is None.
 */
namespace ELSAVIO.Common.IPCM.Interfaces
{
    using CALDAZA.SOLROTOR.Common.IPCM;

    public interface IProjectBrowserToOperatingDeflectionShape : IAnyFromProjectBrowser


    {
        void PutProjectBrowserDataModified(ProjectBrowserDataChangedEventArgs dataChangedEventArgs);
    }

    public enum KindOfDataChanging
    {
        None = 0,
        Added = 1,
        Deleted = 2
    }
}
