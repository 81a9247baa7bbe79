/*
 * Runs project commands and closes components through the net manager passed to each method. The
 * project methods first create the project component by ProgId. They then wrap an integer mode and
 * a flag or file path in CEventParameter objects and send them through the same close-project
 * event. Each reads a boolean answer back from a by-ref slot. The two closing helpers walk the
 * manager's component list from the last index to the first and close components chosen by ProgId.
 * Exceptions are logged with a numeric code and the method name and turned into a default result.
 */
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using mpNetDispatch;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace lorbeVio
{
    public static partial class CNetManagerOperations
    {
        /// <summary>
        /// Asks the project component whether the current project may be closed.
        /// </summary>
        private static bool ExitProject(zalteNia.INetManager manager)
        {
            // Stays false when the event throws, when the flag parameter comes back null, or when
            // it no longer has a boolean type.
            bool bExit = false;

            try
            {
                // A missing manager or license set counts as permission to exit, without touching
                // the project component.
                if (manager == null) return true;
                if (manager.Licenses == null) return true;

                // The event below is addressed to this ProgId, so the component is created before
                // it is sent.
                manager.CreateComponent("mp_soa_cmd_project.application", true);

                // The one oReturnParm object fills all eight trailing by-ref slots of the ten-slot
                // SendEvent signature.
                object oReturnParm = new CEventParameter();
                object oTypeParm = new CEventParameter();
                object oTempBoolParm = new CEventParameter();

                if (manager == null) return true;

                ((dynamic)oTypeParm).Type = netEventParameterType.EVENT_INTEGER;
                ((dynamic)oTypeParm).Value = 8;
                ((dynamic)oTempBoolParm).Type = netEventParameterType.EVENT_BOOLEAN;
                ((dynamic)oTempBoolParm).Value = false;

                // Sends mode 8 together with a flag preset to false; whatever the component writes
                // back into oTempBoolParm through its ref slot becomes the answer.
                manager.SendEvent("mp_soa_cmd_project.application",
                    ManagerEvent.MM_EVENT_CLOSE_PROJECT, ref oTypeParm, ref oTempBoolParm,
                    ref oReturnParm, ref oReturnParm, ref oReturnParm, ref oReturnParm,
                    ref oReturnParm, ref oReturnParm, ref oReturnParm, ref oReturnParm);

                // The answer is taken only when the returned parameter still carries a boolean
                // type.
                if (((dynamic)oTempBoolParm) != null)
                {
                    if (((dynamic)oTempBoolParm).Type == netEventParameterType.EVENT_BOOLEAN)
                        bExit = (bool)((dynamic)oTempBoolParm).Value;
                }
            }
            catch (System.Exception oE)
            {
                // After a logged failure bExit is still false, so an exception means the project
                // may not be closed.
                Logger.Error(oE, 2187, "ExitProject");
            }
            return bExit;
        }

        /// <summary>
        /// Closes every component except pane components and those with the layout, browser or
        /// acquisition ProgIds.
        /// </summary>
        private static void CloseAllExceptViewersAndBrowserAndLayoutAndAcquisition(zalteNia.INetManager manager)
        {
            try
            {
                zalteNia.IComponentInterface oC = null;

                // Without a license set, nothing is closed.
                if (manager.Licenses == null) return;

                int lItems = manager.Components.Count();
                if (lItems <= 0)
                    return;

                object oItem = null; //stupid vb object refs!!!
                // Walking from the last index down means that a removal at index i leaves the
                // lower indices still to be visited unchanged.
                for (int i = lItems - 1; i >= 0; i--)
                {
                    // Item takes the index by ref as an object, so the int is boxed into oItem on
                    // each pass.
                    oItem = i;
                    oC = manager.Components.Item(ref oItem);
                    // Pane components and null entries are both skipped and never closed.
                    if (oC is CNetPaneComponent)
                        continue;
                    if (oC == null)
                        continue;

                    if ((oC.ProgId == "mp_soa_cmd_layout.application")
                        || (oC.ProgId == "mp_soa_ui_browser.application")
                        || (oC.ProgId == "mp_soa_cmd_acquisition.application"))
                        continue;
                    else
                        oC.Close();
                }
            }
            catch (System.Exception oE)
            {
                Logger.Error(oE, 2235, "CloseAllExceptViewersAndBrowserAndLayoutAndAcquisition");
            }
        }

        /// <summary>
        /// Uses the same backward walk, but closes only components with the acquisition ProgId, and
        /// closes every match rather than just the first.
        /// </summary>
        public static void CloseAcquisitionComponent(zalteNia.INetManager manager)
        {
            try
            {
                zalteNia.IComponentInterface oC = null;

                if (manager.Licenses == null) return;

                int lItems = manager.Components.Count();
                if (lItems <= 0)
                    return;

                object oItem = null; //stupid vb object refs!!!
                for (int i = lItems - 1; i >= 0; i--)
                {
                    oItem = i;
                    oC = manager.Components.Item(ref oItem);
                    if (oC is CNetPaneComponent)
                        continue;
                    if (oC == null)
                        continue;

                    if (oC.ProgId == "mp_soa_cmd_acquisition.application")
                        oC.Close();
                }
            }
            catch (System.Exception oE)
            {
                Logger.Error(oE, 2279, "CloseAcquisitionComponent");
            }
        }

        /// <summary>
        /// Returns the success flag that the project component reports for mode 9. It returns false
        /// for a null manager, a reply that is not boolean, or an exception.
        /// </summary>
        public static bool InitializeProject(zalteNia.INetManager _Manager, string strFile)
        {
            try
            {
                if (_Manager == null)
                    return false;

                _Manager.CreateComponent("mp_soa_cmd_project.application", true);

                object TempParmType = new CEventParameter();

                object oSetMode = new CEventParameter();
                object oFile = new CEventParameter();
                object oSuccess = new CEventParameter();

                ((dynamic)oSetMode).Type = netEventParameterType.EVENT_INTEGER;
                ((dynamic)oSetMode).Value = 9;

                // With a null or empty path, oFile is sent as a fresh, untyped CEventParameter.
                if (!string.IsNullOrEmpty(strFile))
                {
                    ((dynamic)oFile).Type = netEventParameterType.EVENT_STRING;
                    ((dynamic)oFile).Value = @strFile;
                }

                // The file goes in the second slot and oSuccess in the third, where the component
                // writes the outcome; TempParmType fills the other seven slots.
                _Manager.SendEvent("mp_soa_cmd_project.application",
                    ManagerEvent.MM_EVENT_CLOSE_PROJECT, ref oSetMode, ref oFile,
                    ref oSuccess, ref TempParmType, ref TempParmType, ref TempParmType,
                    ref TempParmType, ref TempParmType, ref TempParmType, ref TempParmType);

                CEventParameter parameter = oSuccess as CEventParameter;

                // Convert.ToBoolean takes the boxed Value in any convertible form, for example a
                // bool or a number.
                if (parameter.Type == netEventParameterType.EVENT_BOOLEAN)
                    return System.Convert.ToBoolean(parameter.Value);

                return false;
            }
            catch (System.Exception oE)
            {
                // Every exception, including one from the dynamic property sets, is logged and
                // reported as failure.
                Logger.Error(oE, 2334, "InitializeProject");
                return false;
            }


        }

        /// <summary>
        /// Follows the same steps as InitializeProject and differs only in sending mode 10 through
        /// the same close-project event.
        /// </summary>
        public static bool OpenProject(zalteNia.INetManager _Manager, string strFile)
        {
            try
            {
                if (_Manager == null)
                    return false;

                _Manager.CreateComponent("mp_soa_cmd_project.application", true);

                object TempParmType = new CEventParameter();

                object oSetMode = new CEventParameter();
                object oFile = new CEventParameter();
                object oSuccess = new CEventParameter();

                ((dynamic)oSetMode).Type = netEventParameterType.EVENT_INTEGER;
                ((dynamic)oSetMode).Value = 10;

                if (!string.IsNullOrEmpty(strFile))
                {
                    ((dynamic)oFile).Type = netEventParameterType.EVENT_STRING;
                    ((dynamic)oFile).Value = @strFile;
                }

                _Manager.SendEvent("mp_soa_cmd_project.application",
                    ManagerEvent.MM_EVENT_CLOSE_PROJECT, ref oSetMode, ref oFile,
                    ref oSuccess, ref TempParmType, ref TempParmType, ref TempParmType,
                    ref TempParmType, ref TempParmType, ref TempParmType, ref TempParmType);

                // The success flag comes back in the third slot, as in InitializeProject.
                CEventParameter parameter = oSuccess as CEventParameter;

                if (parameter.Type == netEventParameterType.EVENT_BOOLEAN)
                    return System.Convert.ToBoolean(parameter.Value);

                return false;
            }
            catch (System.Exception oE)
            {
                // Failures are logged under their own code, so they can be told apart from
                // InitializeProject failures.
                Logger.Error(oE, 2383, "OpenProject");
                return false;
            }
        }

    }//end class
}//end namespace
