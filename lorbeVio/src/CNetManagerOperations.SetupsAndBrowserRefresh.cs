/*
 * Drives acquisition and setup components through an INetManager by packing values into
 * CEventParameter objects and passing ten by-ref slots to SendEvent, or to a component's OnEvent.
 * Several methods find a component by walking Manager.Components with a 1-based index and
 * comparing ProgId case-insensitively through ToUpper. Replies come back through the by-ref slots,
 * and the caller reads their Type and Value after the call. CreateNewUserSetup runs
 * InvokeNewSetup, a grid refresh event and InitializeAcquisition in that order. The browser
 * methods at the end each forward a fixed section and action pair, plus an ID, to RefreshBrowser.
 */
using System;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using mpNetDispatch;

namespace lorbeVio
{
    public static partial class CNetManagerOperations
    {
        /// <summary>
        /// Sends the close request with CloseApplication as a boolean in the first slot and returns
        /// the boolean found in the second slot afterwards. Returns false when Manager is null or
        /// when the reply is not marked EVENT_BOOLEAN.
        /// </summary>
        public static bool CloseAcquisitionProcess(INetManager Manager, bool CloseApplication = false)
        {
            bool functionReturnValue = false;

            // oNothing fills eight slots, so all of them alias one variable, and a reassignment of
            // any of those slots by the callee is seen through all of them.
            object oTemp = new CEventParameter();
            object oNothing = new CEventParameter();
            object oParam = new CEventParameter();

            if (Manager == null)
            {
                return functionReturnValue;
            }

            {
                var withBlock = (CEventParameter)oParam;
                withBlock.Type = netEventParameterType.EVENT_BOOLEAN;
                withBlock.Value = CloseApplication;
            }

            Manager.SendEvent("mp_soa_cmd_acquisition.application", ManagerEvent.MM_EVENT_CLOSE_ACQUISITION_PROCESSES, ref oParam, ref oTemp, ref oNothing, 
                ref oNothing, ref oNothing, ref oNothing, ref oNothing, ref oNothing, ref oNothing, ref oNothing);

            // oTemp is passed by ref, so the callee may replace it or set it to null. A missing
            // reply or a non-boolean reply leaves the result false.
            if (oTemp != null)
            {
                if (((CEventParameter)oTemp).Type == netEventParameterType.EVENT_BOOLEAN)
                {
                    functionReturnValue = (bool)(((CEventParameter)oTemp).Value);
                }
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns true as soon as a component with the new-acquisition-config ProgId reports that
        /// setups were created. Returns false when Manager is null, when no such component answers
        /// true, or when an exception is logged.
        /// </summary>
        public static bool IsAcqSetupsCreated(INetManager Manager)
        {
            bool functionReturnValue = false;

            try
            {
                if (Manager == null)
                {
                    return functionReturnValue;
                }

                object temp = new mpNetDispatch.CEventParameter();
                object oTemp = null;
                object vIndex = null;
                zalteNia.IComponentInterface mComponent = null;
                // The index runs from 1 to Count inclusive, so a Count of 3 visits items 1, 2 and
                // 3, and a Count of 0 skips the loop.
                long lMax = Manager.Components.Count();
                long lCount = 1L;

                while (lCount <= lMax)
                {
                    // Item takes its index as a by-ref object, so the long counter is boxed into
                    // vIndex on each pass.
                    vIndex = lCount;
                    mComponent = Manager.Components.Item(ref vIndex);
                    if (mComponent != null)
                    {
                        if (mComponent.ProgId.ToUpper() == "mp_soa_ui_newacqconfig.application".ToUpper())
                        {
                            // The parameter is preset to false, so a component that leaves it
                            // unchanged is read as having no setups.
                            oTemp = new CEventParameter();

                            var withBlock = (CEventParameter)oTemp;
                            bool oTempCreated = false;
                            withBlock.Type = netEventParameterType.EVENT_BOOLEAN;
                            withBlock.Value = oTempCreated;
                            // The event is addressed by ProgId and not sent to mComponent itself,
                            // so the matched component only decides whether and how often the
                            // query is sent.
                            Manager.SendEvent("mp_soa_ui_newacqconfig.application", ManagerEvent.MM_EVENT_GET_SETUPS_CREATED,
                                ref oTemp, ref temp, ref temp, ref temp, ref temp, ref temp,ref temp, ref temp, ref temp, ref temp);
                            // Convert.ToBoolean turns a null Value into false. A value it cannot
                            // convert throws, and the catch below logs the exception and returns
                            // false.
                            oTempCreated = Convert.ToBoolean(((CEventParameter)oTemp).Value);

                            if (oTempCreated == true)
                            {
                                functionReturnValue = true;
                                break;
                            }
                        }

                        mComponent = null;
                    }
                    lCount++;
                }
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 1163, nameof(IsAcqSetupsCreated));
            }

            return functionReturnValue;
        }

        /// <summary>
        /// Returns true in every case that does not throw. Nothing is sent unless Default.sos
        /// exists in the user setup folder.
        /// </summary>
        public static bool CreateNewUserSetup(INetManager Manager)
        {
            string sInitialDir = String.Empty;

            string sDefaultName = String.Empty;

            object oTemp = new mpNetDispatch.CEventParameter();

            sInitialDir = RegistryItem.UserDataSetupPath;
            // CreateDirectory does nothing when the folder already exists, so this call only
            // ensures the folder is there.
            System.IO.Directory.CreateDirectory(sInitialDir);

            // Plain concatenation, so the setup path needs a trailing separator: a path ending in
            // "Setups\" gives "Setups\Default.sos", while one ending in "Setups" gives
            // "SetupsDefault.sos".
            sDefaultName = sInitialDir + "Default.sos";

            if (System.IO.File.Exists(sDefaultName))
            {
                // The boolean from InvokeNewSetup is not checked, so the grid refresh and
                // InitializeAcquisition run even if it returned false.
                InvokeNewSetup(Manager, sDefaultName, "User");

                oTemp = new CEventParameter();
                // The same oTemp variable fills all ten slots.
                Manager.SendEvent("mp_soa_ui_newacqconfig.application", ManagerEvent.MM_EVENT_REFRESH_GRIDS_ALL, 
                    ref oTemp , ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp);

                InitializeAcquisition(Manager);
            }

            return true;
        }

        /// <summary>
        /// Finds the acquisition component, creating it when none is listed, and calls its OnEvent
        /// directly with the integer 1, the file name and the default name. Returns false only for
        /// a null Manager and true otherwise, even when no component could be obtained.
        /// </summary>
        public static bool InvokeNewSetup(INetManager Manager, string strFilename, string strDefaultName)
        {

            bool functionReturnValue = false;
            bool bExists = false;
            zalteNia.IComponentInterface mComponent = null;

            object vIndex = null;

            if (Manager == null)
            {
                return functionReturnValue;
            }

            long lMax = Manager.Components.Count();
            long lCount = 1L;

            object oNothing = new mpNetDispatch.CEventParameter();
            object temp = new mpNetDispatch.CEventParameter();
            object temp_2 = new mpNetDispatch.CEventParameter();
            object temp_3 = new mpNetDispatch.CEventParameter();
            while (lCount <= lMax)
            {
                vIndex = lCount;
                mComponent = Manager.Components.Item(ref vIndex);
                if (mComponent != null)
                {
                    if (mComponent.ProgId.ToUpper() == "mp_soa_cmd_acquisition.application".ToUpper())
                    {
                        bExists = true;
                        break;
                    }

                    // Resetting mComponent means it is null after a search that finds no match,
                    // and it is only non-null when the loop broke on a match.
                    mComponent = null;
                }
                lCount++;
            }

            if (!bExists)
            {
                mComponent = Manager.CreateComponent("mp_soa_cmd_acquisition.application", true);
            }

            if (mComponent != null)
            {
                string Arg2 = strFilename;
                string Arg3 = strDefaultName;


                // The slots are ordered as integer 1, then the file name, then strDefaultName. The
                // last seven slots all share temp.
                temp_2 = new CEventParameter();
                {
                    var withBlock = (CEventParameter)temp_2;
                    withBlock.Type = netEventParameterType.EVENT_INTEGER;
                    withBlock.Value = 1;
                }


                temp_3 = new CEventParameter();
                {
                    var withBlock = (CEventParameter)temp_3;
                    withBlock.Type = netEventParameterType.EVENT_STRING;
                    withBlock.Value = Arg2;
                }


                oNothing = new CEventParameter();
                {
                    var withBlock = (CEventParameter)oNothing;
                    withBlock.Type = netEventParameterType.EVENT_STRING;
                    withBlock.Value = Arg3;
                }

                mComponent.OnEvent(ManagerEvent.MM_EVENT_UPDATE_TABLE_ROW, ref temp_2, ref temp_3, ref oNothing, 
                    ref temp, ref temp, ref temp, ref temp, ref temp, ref temp, ref temp);
            }

            functionReturnValue = true;
            return functionReturnValue;
        }

        /// <summary>
        /// Returns true once SendEvent returns, without reading any reply. A null manager or a
        /// throwing call is logged and gives false.
        /// </summary>
        public static bool RetrieveOnlineSavedMeasurements(INetManager manager)
        {
            try
            {
                object xData = new mpNetDispatch.CEventParameter();
                object oTemp = new mpNetDispatch.CEventParameter();

                manager.SendEvent("mp_soa_cmd_acquisition.application", ManagerEvent.MM_EVENT_RETRIEVEONLINESAVEDMEASUREMENTS, 
                        ref xData,ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp, ref oTemp);

                return true;
            }
            catch (Exception exc)
            {
                Logger.Error(exc, 1297, "RetrieveOnlineSavedMeasurements");
                return false;
            }
        }

        /// <summary>
        /// Sends an Add action for the projects section with an empty ID.
        /// </summary>
        public static void AddNewWorkspace(INetManager manager)
        {
            RefreshBrowser(manager, ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Add, "");
        }
        
        public static void RefreshBrowserAll(INetManager manager)
        {
            RefreshBrowser(manager, ProjectBrowserSectionType.eAll, ProjectBrowserActionType.Refresh, "");
        }

        /// <summary>
        /// These wrappers differ only in the section and action they pass. The ID string is
        /// forwarded unchanged.
        /// </summary>
        public static void RefreshBrowserWorkspaceAdded(INetManager manager, string workspaceDatabaseID)
        {
            RefreshBrowser(manager, ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Added, workspaceDatabaseID);
        }
        
        public static void RefreshBrowserMeasurementsAdded(INetManager manager, string workspaceDatabaseID)
        {
            RefreshBrowser(manager, ProjectBrowserSectionType.eMeasurements, ProjectBrowserActionType.Added, workspaceDatabaseID);
        }

        public static void RefreshBrowserWorkspaceRefresh(INetManager manager, string workspaceDatabaseID)
        {
            RefreshBrowser(manager, ProjectBrowserSectionType.eProjects, ProjectBrowserActionType.Refresh, workspaceDatabaseID);
        }

        /// <summary>
        /// Uses eMeasurement, which is not the eMeasurements section used by
        /// RefreshBrowserMeasurementsAdded.
        /// </summary>
        public static void RefreshBrowserMeasurementRefresh(INetManager manager, string measurementDatabaseID)
        {
            RefreshBrowser(manager, ProjectBrowserSectionType.eMeasurement, ProjectBrowserActionType.Refresh, measurementDatabaseID);
        }

        public static void RefreshBrowserMeasurementDelete(INetManager manager, string measurementDatabaseID)
        {
            RefreshBrowser(manager, ProjectBrowserSectionType.eMeasurement, ProjectBrowserActionType.Delete, measurementDatabaseID);
        }

        /// <summary>
        /// Passes a project ID, not a workspace ID, for the geometries section.
        /// </summary>
        public static void RefreshBrowserGeometriesAdded(INetManager manager, string projectDatabaseID)
        {
            RefreshBrowser(manager, ProjectBrowserSectionType.eGeometries, ProjectBrowserActionType.Added, projectDatabaseID);
        }
    }
}
