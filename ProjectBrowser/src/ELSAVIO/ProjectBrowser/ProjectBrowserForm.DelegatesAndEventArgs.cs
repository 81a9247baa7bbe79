/*
 * Declares the action codes, delegate signatures and three event-argument classes that carry a
 * section/action pair and a payload between the project browser and its handlers. ActionEventArgs
 * carries a file name, an id and a row, plus a countdown event that a handler can signal.
 * ActionAddDataRowsEventArgs carries tables packed in a DataSet. ActionAddExternalDataEventArgs
 * carries a shared memory name and a workspace, which it resolves from the projects view model
 * when it is built. Each class follows the dispose pattern with a finalizer, and Close simply
 * calls Dispose.
 */
namespace ELSAVIO.ProjectBrowser
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Common.Enums;
    using lorbeVio;
    using cEnumerable = System.Linq.Enumerable;
    using sPBCfg = ELSAVIO.Common.PBCfg;

    public partial class ProjectBrowserForm : Form
    {
        #region Enums
        /// <summary>
        /// Setup and layout menu actions, each given an explicit integer code rather than relying
        /// on declaration order.
        /// </summary>
        private enum EventAction
        {
            SetupImport = 13,
            SetupExportSelected = 31,
            SetupExportCurrent = 14,
            SetupNew = 15,
            SetupSaveAsDefault = 17,
            SetupDuplicate = 19,
            LayoutImport = 22,
            LayoutExportSelected = 33,
            LayoutExportCurrent = 23,
            LayoutNew = 21,
            LayoutDelete = 25,
            LayoutSaveAsDefault = 24,
            LayoutSaveCurrentAs = 25,
            LayoutDuplicate = 190,
        }
        #endregion Enums

        #region Delegates
        /// <summary>
        /// Signature for acting on a project: the file, whether it is new, whether this is a
        /// refresh, and the row it came from.
        /// </summary>
        public delegate void DelegateProjectAction(string fileName, bool isNewProject, bool isRefresh, DataRow dataRow);

        private delegate void DelegateContextMenuItem();

        public delegate void DelegateRefreshActivity(sPBCfg.TabPagePanel tabPagePanel, string anyIdOrIgnore);

        public delegate void DelegateAddDataRowsActivity(sPBCfg.TabPagePanel aTabPagePanel, List<DataRow> aListODataRows);
        #endregion Delegates

        #region Event Args
        public partial class ActionEventArgs : EventArgs, IDisposable
        {
            #region Constructors
            /// <summary>
            /// The other constructors chain to this one. The countdown starts at one, so a thread
            /// waiting on it is released by a single Signal from the handler.
            /// </summary>
            public ActionEventArgs(ProjectBrowserSectionType section, ProjectBrowserActionType action, string fileName, string anyId, DataRow dataRow)
            {
                KeySectionAction = new KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>(section, action);
                FileName = fileName;
                AnyId = anyId;
                Row = dataRow;
                CountdownEvent = new CountdownEvent(1);
            }

            /// <summary>
            /// Action without a payload: file name, id and row all stay null.
            /// </summary>
            public ActionEventArgs(ProjectBrowserSectionType section, ProjectBrowserActionType action)
                : this(section, action, null, null, null)
            {
            }

            /// <summary>
            /// The host names the target (a file, workspace, measurement, ...) and may name an item
            /// in it; the handlers that take one id get the item, else the target.
            /// </summary>
            public ActionEventArgs(ProjectBrowserSectionType section, ProjectBrowserActionType action, string id, string itemId)
                : this(section, action, id, string.IsNullOrEmpty(itemId) ? id : itemId, null)
            {
            }
            #endregion Constructors

            #region Delegate Methods
            public override string ToString()
            {
                // Produces section:action:'file':'id':row. After the short constructor the file
                // and id print as empty quotes and the row prints as nothing.
                return (string.Format("{0}:{1}:'{2}':'{3}':{4}", KeySectionAction.Key, KeySectionAction.Value, FileName, AnyId, Row));
            }

            /// <summary>
            /// Only the managed path, reached from Dispose, releases the countdown event. The
            /// finalizer passes false and leaves it alone, and the flag turns any second call into
            /// a no-op.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    if (disposing)  // Managed
                    {
                        CountdownEvent.Dispose();
                    }

                    _disposed = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                // Cleanup has already run, so the finalizer is not needed for this instance.
                GC.SuppressFinalize(this);
            }

            public void Close()
            {
                Dispose();
            }

            /// <summary>
            /// Runs only if Dispose was never called, and then skips managed cleanup.
            /// </summary>
            ~ActionEventArgs()
            {
                Dispose(false);
            }
            #endregion Delegate Methods
        }

        public class ActionAddDataRowsEventArgs : EventArgs, IDisposable
        {
            #region Properties
            public KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType> KeySectionAction { get; private set; }
            public DataSet DataSet { get; private set; }
            #endregion Properties

            #region Fields
            private bool _disposed;
            #endregion Fields

            #region Constructors
            public ActionAddDataRowsEventArgs(KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType> aKeySectionAction, DataSet aDataSet)
            {
                KeySectionAction = aKeySectionAction;
                DataSet = aDataSet;
            }

            /// <summary>
            /// Wraps a single table in a new DataSet so consumers always read through
            /// DataSet.Tables. Tables.Add throws if the table already belongs to another DataSet.
            /// </summary>
            public ActionAddDataRowsEventArgs(KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType> aKeySectionAction, DataTable aDataTable)
            {
                KeySectionAction = aKeySectionAction;
                DataSet = new DataSet();
                DataSet.Tables.Add(aDataTable);
            }
            #endregion Constructors

            #region Delegate Methods
            public override string ToString()
            {
                // The first line is the section/action pair, followed by one indented line per
                // table with its row count, for example '   - Projects: 3 rows'.
                var stringBuilder = new StringBuilder(string.Format("{0}{1}", KeySectionAction, Environment.NewLine));
                foreach (DataTable aDataTable in DataSet.Tables)
                {
                    stringBuilder.Append($"   - {aDataTable.TableName}: {aDataTable.Rows.Count} rows{Environment.NewLine}");
                }
                return (stringBuilder.ToString());
            }

            /// <summary>
            /// Only the flag is set: the DataSet passed in is not disposed here.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    _disposed = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public void Close()
            {
                Dispose();
            }

            ~ActionAddDataRowsEventArgs()
            {
                Dispose(false);
            }
            #endregion Delegate Methods
        }

        public class ActionAddExternalDataEventArgs : EventArgs, IDisposable
        {
            #region Properties
            public KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType> KeySectionAction { get; private set; }
            public string SharedMemoryName { get; private set; }
            public CNetWorkspace Workspace { get; private set; }
            #endregion Properties

            #region Fields
            private bool _disposed;
            #endregion Fields

            #region Constructors
            public ActionAddExternalDataEventArgs(KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType> aKeySectionAction, string aSharedMemoryName, string aWorkspaceId)
            {
                KeySectionAction = aKeySectionAction;
                SharedMemoryName  = aSharedMemoryName;

                // Scans the Projects table of the view model for the row whose primary key equals
                // the workspace id. FirstOrDefault yields null when no row matches.
                var row = cEnumerable.FirstOrDefault(cEnumerable.OfType<DataRow>(VMPDB.ViewModel.Tables[Common.Database.Table.Projects.ToString()].Rows), x => sPBCfg.ColumnValuePrimaryKey(x) == aWorkspaceId);
                // For an unknown id, builds a bare workspace holding only the id, with the master
                // database as its project file. Otherwise the workspace is built from the found
                // row and the same database.
                Workspace = row == null ? new CNetWorkspace()
                                        { Id = aWorkspaceId, ProjectFilename = VMPDB.DatabaseMaster } :
                                        new  CNetWorkspace(row, VMPDB.DatabaseMaster);
            }
            #endregion Constructors

            #region Delegate Methods
            public override string ToString()
            {
                // Shows the section/action pair and the quoted shared memory name, leaving out the
                // workspace.
                return (string.Format("{0} '{1}'", KeySectionAction, SharedMemoryName));
            }

            protected virtual void Dispose(bool disposing)
            {
                if (!_disposed)
                {
                    // There is nothing to release: the workspace and the shared memory name are
                    // kept only as references.
                    _disposed = true;
                }
            }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public void Close()
            {
                Dispose();
            }

            /// <summary>
            /// Runs only if Dispose was never called. Since Dispose(bool) only sets the flag, this
            /// finalizer has no cleanup to perform.
            /// </summary>
            ~ActionAddExternalDataEventArgs()
            {
                Dispose(false);
            }
            #endregion Delegate Methods
        }
        #endregion Event Args
    }
}
