using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Interface for Automation Object Used as "MostRecentFile" Handler.
    /// [Automated]
    /// </summary>
    [Guid("6867B3AD-EB32-4bca-B7F7-3230204C8F80")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetMostRecentFiles
    {
        /// <summary>
        /// Specifies the maximal number of entries allowed for the file list
        /// </summary>
        long MaxAllowed { get; set; }

        /// <summary>
        /// Adds a file to the list (on file open). If an entry already exists for the given file, this entry is
        /// set to the top of the list.
        /// </summary>
        /// <param name="Filemane">Filemane of opened file</param>
        /// <param name="manager">The manager to retrieve local systeminfo</param>
        /// <param name="bShow">flag if to show log</param>
        /// <returns>True if successful</returns>
        bool Push(string Filemane, INetManager manager, bool bShow = true);

        /// <summary>
        /// Returns the real last file that has been updated.
        /// </summary>
        string MostRecentFile { get; }

        /// <summary>
        /// Loads the most recent file list from the xml file.
        /// </summary>
        /// <returns></returns>
        bool Load();

        /// <summary>
        /// SaveModifs the current file list to the xml file.
        /// </summary>
        /// <returns></returns>
        bool Save();

        /// <summary>
        /// Returns the list of most recent files opened
        ///</summary>
        [ComVisible(false)]
        List<string> List();

        /// <summary>
        /// returns the most recent files opened xml file
        /// </summary>
        string MostRecentFileXmlFilename { get; }
    }
}
