/*
 * Carries the working folder path that FileDialogs passes to CurrentWorkingFolderChanged. The path
 * can be changed after construction, and ToString shows it in single quotes after a label.
 */
using System;

namespace pelsaVio
{
    public class CurrentWorkingFolderChangedEventArgs : EventArgs
    {
        string _currentWorkingFolder;

        public CurrentWorkingFolderChangedEventArgs(string currentWorkingFolder)
        {
            _currentWorkingFolder = currentWorkingFolder;
        }

        public string CurrentWorkingFolder
        {
            get
            {
                return _currentWorkingFolder;
            }
            set
            {
                _currentWorkingFolder = value;
            }
        }

        public override string ToString()
        {
            return string.Format("currentWorkingFolder: '{0}'", CurrentWorkingFolder);
        }
    }

}
