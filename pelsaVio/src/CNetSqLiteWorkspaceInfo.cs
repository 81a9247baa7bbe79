/*
 * Holds three strings for a workspace, namely its own id, the id of its project and a database
 * name, as a COM-visible data holder with no logic of its own.
 */
using System;
using lorbeVio;
using System.Runtime.InteropServices;

namespace pelsaVio
{
    ///<summary>
    /// Workspace info
    ///</summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("D6789C75-B725-4c03-B755-D12532291E88")]
    [ComVisible(true)]
    public class CNetSqLiteWorkspaceInfo
    {
        #region PRIVATE MEMBERS==============================================================

        /// <summary>
        /// Each field starts as string.Empty rather than null, so a new instance reads empty values
        /// until set; the setters store whatever they are given, null included.
        /// </summary>
        private string _strProjectId = string.Empty;
        private string _strId = string.Empty;
        private string _strDatabaseName = string.Empty;

        #endregion
        #region CONSTRUCTION=================================================================
        /// <summary>
        /// default constructor
        /// </summary>
        public CNetSqLiteWorkspaceInfo()
        {
        }
        #endregion
        #region PUBLIC PROPERTIES=================================================================

        public string DatabaseName
            {
            get { return _strDatabaseName; }
            set { _strDatabaseName = value; }
            }

        public string Id
            {
            get { return _strId; }
            set { _strId = value; }
            }
        /// <summary>
        /// A plain string that nothing in this class checks against any project.
        /// </summary>
        public string ProjectId
            {
            get { return _strProjectId; }
            set { _strProjectId = value; }
            }

        #endregion
    }
}
