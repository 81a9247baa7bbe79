/*
 * Forwards setup operations to a manager and its components. These operations activate a setup tab
 * item through an event, find the acquisition component among the manager's modules, and move
 * setups between a project database and shared memory through an unmanaged wrapper. Before a setup
 * is written, its "VpDisk" parameter is rebuilt from an acquisition file's version and from
 * whether active channels times sample frequency exceed a configured capacity. The setup then goes
 * to shared memory, the wrapper updates the database from it, and viewers are refreshed afterwards
 * on a thread-pool thread. Most methods log failures and return null or false instead of throwing.
 */
using System;
using zalteNia;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;
using mpNetDispatch;
using System.Collections.Generic;
using System.Data.SQLite;
using ELSAVIO.Common;
using System.Threading;

namespace lorbeVio
{
    /// <summary>
    /// Pass calls to Manager.
    /// </summary>
    public static partial class CNetManagerOperations
    {
        /// <summary>
        /// Activate setup tab item
        /// </summary>
        /// <param name="Manager"></param>
        /// <param name="strTab"></param>
        /// <param name="strItem"></param>
        /// <returns></returns>
        public static bool ActivateSetupTabItem
            (
            INetManager Manager,
            string strTab,
            string strItem
            )
        {

            // The result parameter is seeded with false, so the method returns false unless the
            // event handler replaces the value.
            bool bReturn = false;
            object tabParameter = new CEventParameter();
            object itemParameter = new CEventParameter();
            // One empty parameter object is shared by reference across every unused slot of the
            // event call.
            object emptyParameter = new CEventParameter();
            object resultParameter = new CEventParameter();

            ((dynamic)tabParameter).Type = netEventParameterType.EVENT_STRING;
            ((dynamic)tabParameter).Value = strTab;

            ((dynamic)itemParameter).Type = netEventParameterType.EVENT_STRING;
            ((dynamic)itemParameter).Value = strItem;

            ((dynamic)resultParameter).Type = netEventParameterType.EVENT_BOOLEAN;
            ((dynamic)resultParameter).Value = bReturn;

            // The event goes to the acquisition configuration component: tab in the first slot,
            // item in the second, and the result in the fourth, read back afterwards.
            Manager.SendEvent(ComponentsIDs.AcquisitionConfigProgId, ManagerEvent.MM_EVENT_ACTIVATE_SETUP_TAB_ITEM, ref tabParameter,
                        ref itemParameter, ref emptyParameter, ref resultParameter, ref emptyParameter, ref emptyParameter, ref emptyParameter, ref emptyParameter, ref emptyParameter, ref emptyParameter);


            // Convert.ToBoolean reads whatever value the handler left, which may be a non-bool
            // type.
            bReturn = Convert.ToBoolean(((dynamic)resultParameter).Value);

            return bReturn;
        }

        /// <summary>
        /// Walks the manager's components from index 1 through Count inclusive and returns the
        /// first one whose lower-cased ProgId matches, cast with "as". It returns null when the
        /// manager is null, the list is empty, nothing matches, or the matching object does not
        /// implement the interface.
        /// </summary>
        public static INetAcquisitionFunctions GetAcquisitionFunctionsLayer(INetManager Manager)
        {
            int lNetModuleIndex = 0;
            IComponentInterface component = null;
            INetAcquisitionFunctions acqFunctions = null;
            Object COMObject = null;
            string strProgID = string.Empty;

            if (Manager != null)
            {
                INetModules components = Manager.Components;
                if (components != null && components.Count() > 0)
                {
                    lNetModuleIndex = 1;
                    while (lNetModuleIndex <= components.Count())
                    {
                        // Item takes its index by ref as object, so the int is boxed on each pass.
                        object moduleIndex = lNetModuleIndex;
                        component = components.Item(ref moduleIndex);
                        if (component != null)
                        {
                            strProgID = component.ProgId;
                            // Lower-casing makes the match case-insensitive against the lower-case
                            // literal below.
                            strProgID = strProgID.ToLower();
                            if (!string.IsNullOrEmpty(strProgID))
                            {
                                if (strProgID == "mp_soa_cmd_acquisition.application")
                                {
                                    COMObject = component.Object;
                                    acqFunctions = COMObject as INetAcquisitionFunctions;
                                    break;
                                }
                            }
                            component = null;
                        }
                        lNetModuleIndex++;
                    }
                }
            }

            return acqFunctions;
        }

        //Read Setup from database
        public static INetSetup ReadNetSetupFromDatabase(string databaseFilename, string setupId, IUnManagedSetupSqLiteWrapper unManagedSetupSqLiteWrapper)
        {
            // Every exit, including the early returns for empty arguments, passes through the
            // finally block. So CloseSetupSharedMemory is called even when ExportToSharedMemory
            // never ran.
            try
            {
                if (string.IsNullOrEmpty(databaseFilename))
                {
                    Logger.Warn("databaseFilename is empty");
                    return null;
                }

                if (string.IsNullOrEmpty(setupId))
                {
                    Logger.Error("setupId is invalid");
                    return null;
                }

                //read from database through the unmanaged(SqLite is a VC# assembly) 
                //dll and write in shared memory through C#
                string sharedMemoryName = unManagedSetupSqLiteWrapper.ExportToSharedMemory(databaseFilename, setupId);
                // An empty name means the wrapper produced no shared memory to read, so null is
                // returned.
                if(string.IsNullOrEmpty(sharedMemoryName))
                {
                    Logger.Error("sharedMemoryName is empty");
                    return null;
                }

                CNetSetup netSetup = new CNetSetup();
                if(!netSetup.ReadFromSharedMemory(sharedMemoryName))
                {
                    Logger.Error("ReadFromSharedMemory failed");
                    return null;
                }

                // The database id is kept on the setup because WriteNetSetupToDatabase later
                // passes it to the wrapper to select the row to update.
                netSetup.DatabaseId = setupId;

                return netSetup;
            }
            catch(Exception e)
            {
                Logger.Error(e);
                return null;
            }
            finally
            {
                //close shared memory through SQLite dll (it was opened in ExportToSharedMemory
                //but the reader handle is in SOA.
                unManagedSetupSqLiteWrapper.CloseSetupSharedMemory();
            }
        }

        //Write to Database and update viewers implementation
        public static void WriteNetSetupToDatabaseAndUpdateViewers
            (
            INetManager Manager,
            INetSetup Setup,
            string strProjectDatabase,
            string strProjectId
            )
        {
            // The database write runs synchronously. Its boolean result is not checked, so the
            // viewer update is queued whether or not the write succeeded.
            try
            {
                Logger.Info(string.Empty);

                //Updates are made on both Database and SharedMemory
                WriteNetSetupToDatabase(Setup, strProjectDatabase, strProjectId, Manager.UnManagedSetupSqLiteWrapper);

                //Async update through shared memory IPC
                ThreadPool.QueueUserWorkItem(UpdateFromSharedMemory, Manager);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        //Split c++/cli in CxSoaSql
        //called from WriteNetSetupToDatabaseAndUpdateViewers
        private static void UpdateFromSharedMemory(object Manager)
        {
            // Runs on a thread-pool thread, where an unhandled exception would end the process, so
            // everything is caught and logged here.
            try
            {
                Logger.Info("Async");
                
                ((INetManager)Manager).UpdateViewersDefaultSetup();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Work around because simple handling doesn't work this way at least for now
        /// </summary>
        public static bool WriteNetSetupToDatabase
            (
            INetSetup Setup,
            string strProjectDatabase,
            string strProjectId,
            IUnManagedSetupSqLiteWrapper unManagedSetupSqLiteWrapper
            )
        {
            // The setup's parameters are changed in place by SetVpDisk before serialization, so
            // the VpDisk flag reaches both shared memory and the database. The result is false for
            // a null setup, a failed shared-memory write or any exception, including format errors
            // from the VpDisk options.
            bool success = false;

            Logger.Info("Enter");

            try
            {
                if (Setup == null)
                {
                    Logger.Warn("Setup is null");
                    return false;
                }

                //SetVpDisk before writing to shared memory
                SetVpDisk(Setup);

                if (!Setup.WriteToSharedMemory())
                {
                    Logger.Warn("Setup.WriteToSharedMemory() failed");
                    return false;
                }

                // The wrapper copies from the setup's named shared memory into the project
                // database, keyed by project id and the setup's database id.
                success = unManagedSetupSqLiteWrapper.UpdateFromSharedMemory(strProjectDatabase, Setup.SharedMemoryWriterName, strProjectId, Setup.DatabaseId);
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            finally
            {
                Logger.Info($"Exit");
            }

            return success;
        }

        //IsVpDiskAvailable - support functions
        public static bool IsVpDiskAvailable()
        {
            bool isVpDiskAvailable = false;
            try
            {
                string strFile = XMLUse.Current.E1432FileFromRegistry;
                strFile = strFile.ToLower();
                string[] names = strFile.Split('\\');
                if (strFile.Contains("vibpilot_acq"))
                {
                    System.Diagnostics.FileVersionInfo myFileVersionInfo = System.Diagnostics.FileVersionInfo.GetVersionInfo(strFile);
                    string version;
                    version = myFileVersionInfo.ProductVersion;

                    if (!Version.TryParse(version, out Version fileVersion))
                    {
                        return isVpDiskAvailable;
                    }

                    if (fileVersion < new Version(2, 1, 3, 34))
                        return isVpDiskAvailable;
                    else
                        isVpDiskAvailable = true;
                }
            }
            catch (Exception exception)
            {
                // A null path or an unreadable file ends here, and false is returned.
                Logger.Error(exception);
            }
            finally
            {
            }

            return isVpDiskAvailable;
        }

        //IsVpDiskAvailable - support functions
        private static int ActiveChannels(INetSetup setup)
        {
            // Counts input channels whose usage is anything other than INPUT_INACTIVE. If the
            // collection throws, the count reached so far is returned.
            int NumberOfActiveChannels = 0;
            try
            {
                for (int i = 1; i <= setup.InputChannels.Count(); i++)
                {
                    // Adjust for zero base
                    object ArrayIndex = i - 1;
                    if (setup.InputChannels[ArrayIndex].Usage != InputUsage.INPUT_INACTIVE)
                        NumberOfActiveChannels++;
                }
            }
            catch (Exception exception1)
            {
                Logger.Error(exception1);
            }

            return NumberOfActiveChannels;
        }

        //IsVpDiskAvailable - support functions
        private static void SetVpDisk(INetSetup setup)
        {
            // Every parameter whose name contains "VpDisk" is removed first, so a setup that fails
            // the later checks ends with no VpDisk parameter at all.
            INetParameter netParameter = null;
            long parameterIndex = 0;
            Object Index = null;
            Object newParameter = null;
            Object missing = System.Type.Missing;

            //delete parameter if there
            parameterIndex = setup.Parameters.Count() - 1;

            // Walking backwards keeps the indices of entries not yet visited valid while entries
            // are removed.
            for (; parameterIndex >= 0; parameterIndex--)
            {
                Index = parameterIndex;
                netParameter = setup.Parameters[Index];
                if (netParameter.Name.Contains("VpDisk"))
                    setup.Parameters.Remove(ref Index);
            }

            if (!IsVpDiskAvailable())
                return;

            if (!setup.Throughput.Activated)
                return;

            // A null option converts to 0. A non-numeric option throws a FormatException, which
            // propagates to the caller's catch.
            int VpDiskChannels = Convert.ToInt32(XMLUse.Current.OptionVpDiskChannels);
            float VpDiskSampleFrequency = Convert.ToSingle(XMLUse.Current.OptionVpDiskSampleFrequency);

            int NumberOfActiveChannels = ActiveChannels(setup);

            //expand INI
            if ((XMLUse.Current.OptionVpDiskChannels != "0") && (VpDiskChannels <= 0))
                VpDiskChannels = 96;

            // The same fallback applies to the frequency, giving 2 × 25600 = 51200.
            if ((XMLUse.Current.OptionVpDiskSampleFrequency != "0") && (VpDiskSampleFrequency <= 0.0))
                VpDiskSampleFrequency = (float)(2 * 25600);

            //write on overflow
            if ((NumberOfActiveChannels * setup.Acquisition.SampleFrequency) > (VpDiskChannels * VpDiskSampleFrequency))
            {
                netParameter = new CNetParameter();
                netParameter.Name = "VpDisk";
                netParameter.Value = "+";
                newParameter = netParameter;
                // Type.Missing fills the optional arguments of the COM-style Add call.
                setup.Parameters.Add(ref newParameter, ref missing, ref missing, ref missing);
            }

        }

        //Remove posteval dependency
        public static bool Uninitialize(INetManager manager)
        {
            //using the correct function to exit project and properly clean up existing components including the layout

            bool success = ExitProject(manager);
            // The remaining components are closed only when the project exit reports success, and
            // that same result is returned.
            Logger.Info($"ExitProject returned {success} in Uninitialize ");

            if(success)
            {
                CloseAllExceptViewersAndBrowserAndLayoutAndAcquisition(manager);
            }
            return success;
        }
    }
}
