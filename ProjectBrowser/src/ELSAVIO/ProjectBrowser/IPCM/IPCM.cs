/*
 * Exposes project browser calls over a named pipe. The host class registers one
 * OperatingDeflectionShapeToProjectBrowserImpl as the service for
 * IOperatingDeflectionShapeToProjectBrowser, then opens the pipe. That implementation inherits
 * AddAnyDataRows and GetProjectInformations from AnyToProjectBrowserImpl. AddAnyDataRows turns a
 * supported table name into a section and action pair and hands it, with the data set, to
 * ProjectBrowserForm.Instance. The five deflection-shape getters each return a new result marked
 * not valid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using CALDAZA.SOLROTOR.Common.IPCM;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using ServiceWire.NamedPipes;
using static CALDAZA.SOLROTOR.Common.IPCM.IPCMHost;
using static ELSAVIO.ProjectBrowser.ProjectBrowserForm;

namespace ELSAVIO.ProjectBrowser.IPCM
{
    public class IPCMHostOperatingDeflectionShapeToProjectBrowser : IPCMHost
    {
        /// <summary>
        /// Registers the service first and opens the pipe last, so the channel opens with the
        /// implementation already attached.
        /// </summary>
        public IPCMHostOperatingDeflectionShapeToProjectBrowser(PipeHost aPipeHost)
            : base(aPipeHost)
        {
            // Add service services(callbacks) to HostNamedPipe for measurement informations!
            var serviceImplementation = new OperatingDeflectionShapeToProjectBrowserImpl();

            HostNamedPipe.AddService<IOperatingDeflectionShapeToProjectBrowser>(serviceImplementation);

            // Open communication channel
            HostNamedPipe.Open();
        }
    }

    public class AnyToProjectBrowserImpl : IAnyToProjectBrowser
    {
        public void ClientIsActive(PipeClient aPipeClient, bool isActive)
        {
        }

        #region IAnyToProjectBrowser

        #region AddAnyDataRows

        /// <summary>
        /// Only table names equal to a member name here are accepted by AddAnyDataRows; adding a
        /// member also needs a matching entry in MapTableSection.
        /// </summary>
        [SuppressMessage("Style", "IDE1006:Benennungsstile")]
        private enum AddAnyDataRowsSupportedTables
        {
            Modes = 10,
        }

        /// <summary>
        /// Static, so every instance shares it; AddAnyDataRows reads it with the indexer, which
        /// throws KeyNotFoundException for a key that has no entry.
        /// </summary>
        static private Dictionary<AddAnyDataRowsSupportedTables, KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>> MapTableSection = new Dictionary<AddAnyDataRowsSupportedTables, KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>>
        {
            { AddAnyDataRowsSupportedTables.Modes,          new KeyValuePair<ProjectBrowserSectionType, ProjectBrowserActionType>(ProjectBrowserSectionType.eMode,              ProjectBrowserActionType.AddDataRows)},
        };

        public void AddAnyDataRows(DataSet aDataSet, string aDataTableName)
        {
            Logger.Trace("--> AddAnyDataRows(DataSet aDataSet, string aDataTableName)");

            // The parse is case-sensitive: "Modes" selects the Modes entry, while "modes" or
            // "Measurements" fall through to the warning and nothing is passed on.
            if (Enum.TryParse(aDataTableName, false, out AddAnyDataRowsSupportedTables result))
            {
                Logger.Trace("--> Trigger 'ActionAddDataRows'");
                // The mapped pair (eMode, AddDataRows) and the data set reach the form only
                // through this property assignment; the method returns nothing in either branch.
                ProjectBrowserForm.Instance.ActionAddDataRows = new ActionAddDataRowsEventArgs(MapTableSection[result], aDataSet);
            }
            else
            {
                Logger.Warn($"--> Table '{aDataTableName}' currently not supported.");
            }
        }

        #endregion
        #region GetProjectInformations

        /// <summary>
        /// Passes the two-string tuple from VMPDB.RORDB through unchanged.
        /// </summary>
        public (string, string) GetProjectInformations()
        {
            return VMPDB.RORDB.GetProjectInformations();
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// This is the class the host registers; its AddAnyDataRows and GetProjectInformations come
    /// from the base class.
    /// </summary>
    public class OperatingDeflectionShapeToProjectBrowserImpl :
        AnyToProjectBrowserImpl,
        IOperatingDeflectionShapeToProjectBrowser
    {
        #region IOperatingDeflectionShapeToProjectBrowser

        #region GetOperatingDeflectionShapeDataBase

        /// <summary>
        /// Like the four getters below, it ignores its arguments and returns a new object with
        /// IsValid false.
        /// </summary>
        public OperatingDeflectionShapeData GetOperatingDeflectionShapeDataBase(bool masterOnly = true)
        {
            return new OperatingDeflectionShapeData
            {
                IsValid = false
            };
        }

        #endregion
        #region GetOperatingDeflectionShapeDataGeometries

        public OperatingDeflectionShapeData GetOperatingDeflectionShapeDataGeometries(bool masterOnly = true)
        {
            return new OperatingDeflectionShapeData
            {
                IsValid = false
            };
        }

        #endregion
        #region GetOperatingDeflectionShapeDataWorkspaces

        public OperatingDeflectionShapeData GetOperatingDeflectionShapeDataWorkspaces(bool masterOnly = true)
        {
            return new OperatingDeflectionShapeData
            {
                IsValid = false
            };
        }

        #endregion
        #region GetOperatingDeflectionShapeDataMeasurements

        public OperatingDeflectionShapeData GetOperatingDeflectionShapeDataMeasurements(string aWorkspaceId, bool masterOnly = true)
        {
            return new OperatingDeflectionShapeData
            {
                IsValid = false
            };
        }

        #endregion
        #region GetOperatingDeflectionShapeDataModes

        public OperatingDeflectionShapeData GetOperatingDeflectionShapeDataModes(string aWorkspaceId, bool masterOnly = true)
        {
            return new OperatingDeflectionShapeData
            {
                IsValid = false
            };
        }

        #endregion

        #endregion
    }
}
