using System;
using ELSAVIO.Common;

using lorbeVio;

using zalteNia;

using mpNetDispatch;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System.Collections.Generic;
using System.Diagnostics;

using System.Linq;

namespace ELSAVIO.Mainframe
{

    //---------------------------------------------------------------------------------------
    //	CNetManager class													( MAIN CLASS) 
    //---------------------------------------------------------------------------------------

    /// <summary>
    /// CNetManager class. This is the Main Mainframe Class. 
    /// </summary>
    public partial class CNetManager : IDisposable, INetManager

    {
        /// <summary>
        /// This function creates a component based on its ProgID. 
        /// The Mainframe searches for a DLL with this ProgID, creates an instance of it, 
        /// registers it on the IDispatch chain (next links of the IDispatch chain)
        ///     and calls the IComponentInterface.Init function of that component. 
        /// Via the Init function, the new component obtains a reference to the Mainframe INetManager Interface (this) 
        /// and can then itself access other components and register with the Mainframe 
        ///         via the INetMainframe.RegisterComponent function.
        /// </summary>
        /// <param name="progId">string containing the registered ProgID of the component as in the registry</param>
        /// <param name="visible">true or false</param>
        /// <param name="arguments">A small piece of xml Action Info, "eg: &lt;ActionInfo version="1.0"&gt;&lt;Type functionname="transformdata"/&gt;&lt;/ActionInfo&gt;"</param>
        public IComponentInterface CreateComponent(string progId, bool visible = true, string arguments = "", string arguments2 = "", string arguments3 = "", string arguments4 = "")
        {

            string actioninfoString = null;

            bool UseLocalInit = true;

            object oEmptyParam = new CEventParameter();

            object oStringParam = new CEventParameter();
            object oStringParam2 = new CEventParameter();

            object oStringParam3 = new CEventParameter();
            object oStringParam4 = new CEventParameter();

            if (components == null)
                throw new InvalidOperationException("_Components is missing");

            if (string.IsNullOrWhiteSpace(progId))
                throw new ArgumentNullException("strProgId");

            // Returns null when IsInsideComponent claims the request. Callers must therefore
            // accept a null component even for a valid progId.
            if (IsInsideComponent(progId, arguments, arguments2, arguments3, arguments4))
                return null;

            int nNoOfCom = components.Count();

            // if its a viewer that will be docked...  clean the unhosted viewers...
            if (this.IsDockPaneViewerTypes(progId.ToLower())) { CleanViewerHoster(); }

            bool isEnvelopRequired = false;
            bool bOLEComponent = false;
            IComponentInterface pComponentInterface = null;
            // check if the component is already available in case it is called once again
            bool bComponentAvailable = IsComponentAvailable(progId, out pComponentInterface, out bOLEComponent);

            if (!string.IsNullOrWhiteSpace(arguments))
            {
                actioninfoString = Globals.GetActionInfoVersionRegistry(arguments);

                if (string.IsNullOrEmpty(actioninfoString))
                    actioninfoString = Globals.GetActionInfoVersionXml(arguments);
            }

            if (!bOLEComponent)
            {
                if (pComponentInterface != null)
                {
                    // Action info is sent only when the registry or xml lookup produced a string.
                    // Blank arguments, or a lookup with no result, send nothing to the reused
                    // component.
                    if ((!string.IsNullOrWhiteSpace(arguments)) && (!string.IsNullOrWhiteSpace(actioninfoString)))
                    {
                        #region actioninfoxml

                        ((dynamic)oStringParam).Type = netEventParameterType.EVENT_STRING;
                        ((dynamic)oStringParam).Value = actioninfoString;

                        if (!string.IsNullOrEmpty(arguments2))
                        {
                            ((dynamic)oStringParam2).Type = netEventParameterType.EVENT_STRING;
                            ((dynamic)oStringParam2).Value = arguments2;
                        }

                        if (!string.IsNullOrEmpty(arguments3))
                        {
                            ((dynamic)oStringParam3).Type = netEventParameterType.EVENT_STRING;
                            ((dynamic)oStringParam3).Value = arguments3;
                        }

                        if (!string.IsNullOrEmpty(arguments4))
                        {
                            ((dynamic)oStringParam4).Type = netEventParameterType.EVENT_STRING;
                            ((dynamic)oStringParam4).Value = arguments4;
                        }

                        // call the component to perform the function passed in by Manager Event.
                        pComponentInterface.OnEvent(ManagerEvent.MM_EVENT_ACTION, ref oStringParam, ref oStringParam2, ref oStringParam3, ref oStringParam4, ref oEmptyParam, ref oEmptyParam, ref oEmptyParam, ref oEmptyParam, ref oEmptyParam, ref oEmptyParam);


                        #endregion
                    }

                    UseLocalInit = false;
                }
            }

            // A reused non-OLE component never gets here. An OLE component always does, even when
            // it was found, so it is created again instead of being reused.
            if (UseLocalInit == true)
            {
                // make the component not available !
                bComponentAvailable = false;
                pComponentInterface = null;

                string strAppFilename = string.Empty;

                if (IsMenuExtras(progId.ToLower(), out strAppFilename))
                {
                    Process oProcess = StartOLEComponent(strAppFilename);

                    if (oProcess != null)
                    {
                        pComponentInterface = GetLinkOLEComponent(oProcess);
                        if (pComponentInterface == null)
                            oProcess.Kill();
                    }// if  ( oProcess != null )
                }

                if (pComponentInterface == null)
                {
                    if (IsMenuExtrasStandalone(progId.ToLower(), out strAppFilename))
                    {
                        System.Diagnostics.Process.Start(ProcessCreator.AddQuotesIfRequired(strAppFilename));
                        // Returns null on purpose. A standalone program runs without a component,
                        // so nothing is registered, made visible or sent action info.
                        return pComponentInterface;
                    }

                }

                if (pComponentInterface == null)
                {
                    ELSAVIO.Common.NetEnvelopHosters.envelopType Envelopedtype = NetEnvelopHosters.IsEnvelopRequiredFromProgId(progId);
                    // if pComponentObject hasn't been allocated yet, then check if it's a .NET assembly that needs to be hosted in an envelope
                    // and that it is matching the requirement for its use (for standalone form, winform or user control within)
                    isEnvelopRequired = Envelopedtype != 0;


                    eControlType controlType;

                    if (IsDockPaneViewerTypes(progId.ToLower(), out controlType))
                    {
                        int paneId = 0;
                        pComponentInterface = netMainframe.ViewersManager.AddPage(this, 1, 1, progId.ToLower(), out paneId, controlType, -1);
                    }

                    // A docked viewer comes back from AddPage ready for use and returns at once.
                    // It is not added to components here, and its visibility, action info and tab
                    // are not set.
                    if (pComponentInterface != null)
                        return pComponentInterface;

                    if (pComponentInterface == null)
                        pComponentInterface = Globals.CreateSOAComponent(progId, this, isEnvelopRequired);
                }

            }


            if (UseLocalInit == true)
            {
                if (pComponentInterface != null)
                {

                    // Attach the new Component
                    // current IDispatch interface must know about this new component

                    if (!bComponentAvailable)
                    {
                        object pvtrMissing = Type.Missing;
                        components.Add(ref pComponentInterface, ref pvtrMissing, ref pvtrMissing, ref pvtrMissing);
                    }

                    // An enveloped .NET component keeps its own visibility, so the visible
                    // argument applies only to components that need no envelope.
                    if (!isEnvelopRequired)
                        pComponentInterface.Visible = visible;

                    // if the class has a different Xml linked to its ProgId, call it 
                    if (!string.IsNullOrWhiteSpace(arguments))
                    {
                        // actioninfoString is non-null here only because arguments is non-blank,
                        // which made one of the lookups above run. It may still be empty, and then
                        // no event is sent.
                        if (actioninfoString.Length > 0)
                        {
                            #region actioninfoxml

                            ((dynamic)oStringParam).Type = netEventParameterType.EVENT_STRING;
                            ((dynamic)oStringParam).Value = actioninfoString;

                            if (!string.IsNullOrEmpty(arguments2))
                            {
                                ((dynamic)oStringParam2).Type = netEventParameterType.EVENT_STRING;
                                ((dynamic)oStringParam2).Value = arguments2;
                            }
                            if (!string.IsNullOrEmpty(arguments3))
                            {
                                ((dynamic)oStringParam3).Type = netEventParameterType.EVENT_STRING;
                                ((dynamic)oStringParam3).Value = arguments3;
                            }

                            if (!string.IsNullOrEmpty(arguments4))
                            {
                                ((dynamic)oStringParam4).Type = netEventParameterType.EVENT_STRING;
                                ((dynamic)oStringParam4).Value = arguments4;
                            }

                            // call the component to perform the function passed in by Manager Event.
                            pComponentInterface.OnEvent(ManagerEvent.MM_EVENT_ACTION, ref oStringParam, ref oStringParam2, ref oStringParam3, ref oStringParam4, ref oEmptyParam, ref oEmptyParam, ref oEmptyParam, ref oEmptyParam, ref oEmptyParam, ref oEmptyParam);


                            #endregion
                        }
                    }// if ( arguments != string.Empty) 
                }

            }//if (UseLocalInit == true)



            if (UseLocalInit == true)
            {
                if (pComponentInterface != null)
                {
                    string strProgId = progId.ToLower();

                    // Only progIds listed in TabWindows get a tab, and a new tab is added only
                    // when none carries that id. An existing tab is selected instead, by
                    // TabExists.
                    if (TabWindows.ContainsKey(strProgId))
                    { 
                        if (!TabExists(TabWindows[strProgId].Item3))
                            AddNewComponentToTabControl(progId, pComponentInterface.hWnd);
                    }
                }
            }


            return pComponentInterface;
        }

        public bool TabExists(Int32 id)
        {

            if (AxTabControlMain.ItemCount == 0)
                return false;

            for (var i = 0; i < AxTabControlMain.ItemCount; i++)
            {
                // Every tab must carry an Int32 Tag. A null or other Tag makes this cast throw.
                if ((Int32)AxTabControlMain.Item(i).Tag == id)
                {
                    // Besides checking, this selects the matching tab as a side effect, so callers
                    // bring that tab to the front.
                    if (!AxTabControlMain.Item(i).Selected)
                        AxTabControlMain.Item(i).Selected = true;
                    return true;
                }
            }

            return false;
        }

        public void CleanViewerHoster()
        {
            // Reentrancy guard: closing panes can call back into CreateComponent and then
            // CleanViewerHoster. The finally block clears the flag even when an exception was
            // caught.
            if (cleanViewerHosterInProgress)
                return;

            try
            {
                cleanViewerHosterInProgress = true;
                // Look for unused unhosted Viewers and close these
                List<string> zombiePanes = CNetManagerOperations.CleanupZombiePanesByCheckingName(this);
                if (zombiePanes.Count > 0)
                {
                    foreach (var item in zombiePanes)
                        Logger.Error("Found " + item);

                    List<eControlType> zombies = new List<eControlType>();
                    // Check which panes are hidden and get their control Types...  
                    if (zombiePanes.Contains("mp_soa_ui_multicharts.application")) { zombies.Add(eControlType.eMultiCharts); }
                    if (zombiePanes.Contains("mp_soa_ui_chart.application")) { zombies.Add(eControlType.eChart); }
                    if (zombiePanes.Contains("mp_soa_ui_gpsviewer.application")) { zombies.Add(eControlType.eGPSViewer); }
                    // One waterfall pane covers two control types, so both are closed together.
                    if (zombiePanes.Contains("mp_soa_ui_waterfall.application")) { zombies.Add(eControlType.eWaterfall); zombies.Add(eControlType.eSpectrogram); }
                    if (zombiePanes.Contains("mp_soa_ui_animation.application")) { zombies.Add(eControlType.eAnimation); }
                    if (zombiePanes.Contains("mpascalar.application")) { zombies.Add(eControlType.eScalar); }


                    // Called even when none of the names above matched. In that case the list is
                    // empty.
                    netMainframe.ViewersManager.CloseAllViewerServerPanels(zombies);

                }

            }
            catch (Exception ex)
            {
                // Failures are only logged, so a failed cleanup never stops the component from
                // being created.
                Logger.Error(ex.Message);
            }

            finally
            {
                cleanViewerHosterInProgress = false;
            }

        }





        private bool IsMenuExtrasStandalone(string specialProgId, out string appFilename)
        {
            bool bStandaloneProcess = false;
            string[] strArray = null;
            appFilename = String.Empty;
            if (String.IsNullOrEmpty(specialProgId) == true)
                return bStandaloneProcess;

            // Expected form is "standalonefile|path". A name with this prefix and no "|" would
            // throw at index 1. Split never returns null or an empty array, so the two checks
            // below never trigger.
            strArray = specialProgId.Split('|');
            if (strArray == null)
                return bStandaloneProcess;

            if (strArray.Length <= 0)
                return bStandaloneProcess;

            if ("standalonefile" != strArray[0])
                return bStandaloneProcess;

            // The caller passes a lowercased progId, so the path arrives lowercase. It is trimmed
            // of the spaces around the separator.
            appFilename = strArray[1].Trim();
            bStandaloneProcess = true;

            return bStandaloneProcess;
        }

        private bool IsMenuExtras(string specialProgId, out string appFilename)
        {
            bool bStandloneProcess = false;
            string[] strArray = null;
            appFilename = String.Empty;
            if (String.IsNullOrEmpty(specialProgId) == true)
                return bStandloneProcess;

            strArray = specialProgId.Split('|');
            if (strArray == null)
                return bStandloneProcess;

            if (strArray.Length <= 0)
                return bStandloneProcess;

            // Expected form is "progidfile|path". This takes priority over standalonefile because
            // it is tested first in CreateComponent.
            if ("progidfile" != strArray[0])
                return bStandloneProcess;

            appFilename = strArray[1].Trim();
            bStandloneProcess = true;

            return bStandloneProcess;
        }


    }

}
