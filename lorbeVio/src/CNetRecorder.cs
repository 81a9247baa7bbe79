/*
 * Holds one recorder as a COM-visible business object: a file path and a workspace id, plus the Id
 * kept by CNetBusinessObjectBase. A recorder can be built empty, from a file path, or from a
 * database row. In the row case, InitDataRow copies the id, full path and workspace id columns out
 * of the stored row, and any error is logged instead of thrown.
 */
namespace lorbeVio
{
    using System;
    using ELSAVIO.Common.Enums;
    using ELSAVIO.Common.Database;
    using zalteNia;
    using System.Data;
    using System.Runtime.InteropServices;
    using ELSAVIO.Common.Logging;

    //**********************************************************************************************/
    /// <summary>
    /// Recorder class.
    /// </summary>
    //**********************************************************************************************/
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("5E26F66E-1741-4E6C-BB35-64D43FAC629C")]
    [ComVisible(true)]
    public class CNetRecorder : CNetBusinessObjectBase, INetRecorder
    {
        // Data
        private string _Filename = string.Empty;
        /// <summary>
        /// Only InitDataRow sets WorkspaceId in this class, so recorders built empty or from a file
        /// path keep an empty workspace id.
        /// </summary>
        private string workspaceId = string.Empty;

        // Default datarow
        private DataRow _dr = null;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CNetRecorder()
        {
        }

        /// <summary>
        /// Constructor from a data row.
        /// </summary>
        public CNetRecorder(DataRow dr)
        {
            try
            {
                // The row is stored before loading because InitDataRow reads the field _dr and
                // takes no parameter.
                _dr = dr;
                InitDataRow();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, 33, ".ctor");
            }
        }

        private void InitDataRow()
        {
            try
            {
                // Each column is looked up by the name of its enum member, and Convert.ToString
                // turns a null field value into an empty string.
                this.Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, RecordersColumns._Id.ToString(), null));
                this._Filename = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, RecordersColumns._FullPathName.ToString(), null));
                this.WorkspaceId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, RecordersColumns._WorkspaceId.ToString(), null));
                Id = Id;
            }
            catch (Exception ex)
            {
                // The exception stops loading but is not rethrown, so the recorder still exists
                // and keeps any field set before the failure.
                Logger.Error(ex, 49, "InitDataRow");
            }
        }

        /// <summary>
        /// Constructor from a filename.
        /// </summary>
        /// <param name="Filename">The filename.</param>
        //**********************************************************************************************/
        public CNetRecorder(string Filename)
        {
            // Only the path is set here; no data row is kept and the workspace id stays empty.
            this._Filename = Filename;
        }

        /// <summary>
        /// Overload filename
        /// </summary>
        //**********************************************************************************************/
        public string Filename
        {
            get { return _Filename; }
            set { this._Filename = value; }
        }

        /**********************************************************************************************/
        /// <summary>
        /// Gets the workspace id.
        /// </summary>
        /// <value>The workspace id.</value>
        /**********************************************************************************************/
        public string WorkspaceId { get => workspaceId; protected set => workspaceId = value; }
    }
}
