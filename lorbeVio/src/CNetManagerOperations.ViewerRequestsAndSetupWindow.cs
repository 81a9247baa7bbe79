/*
 * Sends requests through an INetManager to the acquisition application and the setup configuration
 * component, reading each answer back from the parameter objects passed by ref.
 * CleanClientViewerRequests and InitializeAcquisitionButtons accept a reply only when it carries a
 * boolean type, which they check dynamically. ActivateSetupWindow creates the setup component if
 * it is missing, then syncs the setup tab's visibility with the toolbar button's checked state.
 * All three methods return false at once when the manager is null.
 */
using System;
using System.Windows.Forms;

using zalteNia;

using mpNetDispatch;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using XtremeCommandBars;

namespace lorbeVio
{
    public static partial class CNetManagerOperations
    {


        /// <summary>
        /// Clean client/viewer relation if needed for acquisition
        /// </summary>
        public static bool CleanClientViewerRequests(INetManager manager, string clientId, string viewerId)
        {
            bool bRetVal = false;


            try
            {
                // The command code goes in the first slot, and the reply is expected back in
                // oArg1.
                object oCommand = new CEventParameter {Type = netEventParameterType.EVENT_LONG, Value = 48};
                object oArg1 = new CEventParameter();
                object oClient = new CEventParameter {Type = netEventParameterType.EVENT_STRING, Value = clientId};
                object oViewer = new CEventParameter {Type = netEventParameterType.EVENT_STRING, Value = viewerId};
                object oEmpty = new CEventParameter();

                if (manager == null) return false;


                Logger.Info(string.Empty);

                // SendEvent needs all ten argument slots, so the unused ones share the single
                // oEmpty object.
                manager.SendEvent("mp_soa_cmd_acquisition.application", ManagerEvent.MM_EVENT_CLIENT_VIEWER_LINK,
                                  ref oCommand, ref oArg1, ref oClient,
                                  ref oViewer, ref oEmpty, ref oEmpty, ref oEmpty, ref oEmpty, ref oEmpty, ref oEmpty);


                // Only a boolean true reply counts as success; a missing or non-boolean reply
                // falls through and the method returns false.
                if (oArg1 != null && ((dynamic) oArg1).Type == netEventParameterType.EVENT_BOOLEAN && (bool) ((dynamic) oArg1).Value)
                    return true;
                
                
                //there was an error getting request
                if (oArg1 != null && ((dynamic) oArg1).Type == netEventParameterType.EVENT_BOOLEAN && !(bool) ((dynamic) oArg1).Value)
                    Logger.Error("Acquisition could not clean requests");
               
            }
            catch (Exception oE)
            {
                // Exceptions are logged and swallowed here, so callers only ever see false.
                Logger.Error(oE, 1012, "CleanClientViewerRequests");
            }

            return bRetVal;
        }

        /// <summary>
        /// Asks acquisition plugin to initliaze UI acquisition buttons if there is any acquisition statup in process
        /// </summary>
        /// <returns>Returns false in the case there was a real error in acquisition</returns>
        public static bool InitializeAcquisitionButtons(INetManager Manager)
        {
            bool Acquisition = false;
            object commandEvent = new CEventParameter();
            object eventParam1 = new CEventParameter();


            if (Manager == null) return false;

           
            // Here the reply comes back in commandEvent itself, and one eventParam1 object fills
            // the other nine slots.
            Manager.SendEvent("mp_soa_cmd_acquisition.application", 
                ManagerEvent.MM_EVENT_INIT_ACQUISITION_BUTTONS,
                ref commandEvent, ref eventParam1,
                ref eventParam1, ref eventParam1,
                ref eventParam1, ref eventParam1,
                ref eventParam1, ref eventParam1,
                ref eventParam1, ref eventParam1);


            //answer can be true or false
            if (commandEvent != null && ((dynamic)commandEvent).Type == netEventParameterType.EVENT_BOOLEAN)
                Acquisition = (bool)((dynamic)commandEvent).Value;

            // False covers both an explicit false reply and a reply that is not a boolean.
            return Acquisition;
        }

        public static bool ActivateSetupWindow(INetManager Manager, TabToolBar TabSetupToolbar, bool visible = true)
        {

            bool Result = false;

            IComponentInterface oTempComponent = null;
            bool bActivatesetuppage = false;
            long count = 0;
            long i = 0;
            object ID=null;
            object dummy=new CEventParameter();

            bActivatesetuppage = false;

            if (Manager == null) return Result;
            count =  Manager.Components.Count();

            // The component collection is indexed from 1 through Count, and the index is passed as
            // a boxed object by ref.
            for (i = 1; i <= count; i++)
            {
                ID = i;
                oTempComponent = (IComponentInterface)Manager.Components.Item(ref ID);

                if (oTempComponent != null)
                {
                    // Upper-casing both sides makes the ProgId match ignore case.
                    if (oTempComponent.ProgId.ToUpper() == "mp_soa_ui_newacqconfig.application".ToUpper())
                    {
                        bActivatesetuppage = true;
                        break;
                    }
                }
            }

            // The component is created only when the search finds none, and visible applies only
            // to a newly created component.
            if (!bActivatesetuppage)
                Manager.CreateComponent("mp_soa_ui_newacqconfig.application", visible);

            INetMainframeToolbars Toolbars = Manager.Toolbars;

            long lToolbarID = -1;
            lToolbarID = Toolbars.GetToolbarID("Analyzer");

            
            var setupToolbar = false;
            // The tab mirrors the current checked state of BtnSetupToolbar on the Analyzer
            // toolbar, and that same state is then written back to the button.
            if (Toolbars.GetToolbarButtonByKeyCheck(lToolbarID, "BtnSetupToolbar")) setupToolbar = true;

            TabSetupToolbar.Visible = setupToolbar;
            Toolbars.SetToolbarButtonByKeyCheck(lToolbarID,"BtnSetupToolbar",setupToolbar);
            

            //this update is needed anyway
            Manager.UpdateSetupPages();

            // Once the manager is non-null the result is always true, and errors propagate as
            // exceptions instead.
            Result = true;

            return Result;

        }
    }
}
