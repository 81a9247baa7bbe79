/*
 * Sends commands and queries to a manager's components by packing values into CEventParameter
 * objects passed by reference. ImportWorkspace creates the project command component, fills the
 * command, file and loader slots, sends a remote-command event, and reads a boolean back from a
 * result slot. GetMostRecentComponentPage walks the manager's components, keeps those whose ProgId
 * is allowed, and asks each one through GetComponentCurrentLifeTime for its creation ticks. It
 * returns the component with the smallest age. Exceptions are logged with a code and turned into
 * false or null.
 */
using System;
using System.Linq;
using ELSAVIO.Common;
using System.Collections.Generic;
using System.Windows.Forms;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System.Resources;

namespace lorbeVio
{
    /// <summary>
    /// Provides generic Manager operations
    /// </summary>
    public static partial class CNetManagerOperations
    {
        /// <summary>
        /// changes the active Workspace of the manager
        /// </summary>
        public static bool ImportWorkspace(zalteNia.INetManager _Manager, string strFile, string strLoader)
        {
            try
            {
                // A null manager returns false without logging anything.
                if (_Manager == null) 
                    return false;

                // The component must exist before SendEvent addresses it by the same ProgId.
                _Manager.CreateComponent("mp_soa_cmd_project.application", true);

                //  set file and loader - 
                //  these args are simply used when passing
                //  other args - cannot pass null for 
                //  unused fields
                object oArg1 = new mpNetDispatch.CEventParameter();
                object oArg2 = new mpNetDispatch.CEventParameter();
                object oArg3 = new mpNetDispatch.CEventParameter();
                object oArg4 = new mpNetDispatch.CEventParameter();
                // oArg5 gets no Type or Value here; it is the slot the result is read back from
                // after the call.
                object oArg5 = new mpNetDispatch.CEventParameter();

                //  set command
                ((dynamic)oArg2).Type = ELSAVIO.Common.Enums.netEventParameterType.EVENT_BOOLEAN;
                ((dynamic)oArg2).Value = 6;

                // When strFile is null or empty, oArg3 is passed with its default type and value;
                // the same applies to strLoader and oArg4.
                if (!string.IsNullOrEmpty(strFile))
                {
                    ((dynamic)oArg3).Type = ELSAVIO.Common.Enums.netEventParameterType.EVENT_STRING;
                    ((dynamic)oArg3).Value = strFile;
                }

                if (!string.IsNullOrEmpty(strLoader))
                {
                    ((dynamic)oArg4).Type = ELSAVIO.Common.Enums.netEventParameterType.EVENT_STRING;
                    ((dynamic)oArg4).Value = strLoader;
                }

                // The slots are passed in the order command, file, loader and result, followed by
                // oArg1 for the six trailing slots.
                _Manager.SendEvent("mp_soa_cmd_project.application", ELSAVIO.Common.Enums.ManagerEvent.MM_EVENT_REMOTE_CMD,
                    ref oArg2, ref oArg3, ref oArg4,  ref oArg5, ref oArg1, ref oArg1, ref oArg1, ref oArg1, 
                    ref oArg1, ref oArg1);

                //   get result
                mpNetDispatch.CEventParameter oResult = oArg5 as mpNetDispatch.CEventParameter;

                // Only an EVENT_INTEGER result counts: a Value of 1 gives true and 0 gives false.
                // Any other result type gives false.
                return (oResult.Type == ELSAVIO.Common.Enums.netEventParameterType.EVENT_INTEGER) ?
                    Convert.ToBoolean(oResult.Value) : false;
            }
            catch (System.Exception oE)
            {
                // Any exception, including one from the dynamic member assignments, ends in false.
                Logger.Error(oE, 2439, "ImportWorkspace");
                return false;
            }
        }

        #region 2.7.7
        /// <summary>
        /// returns the component with the most recent creation time;
        /// if progId is specified, return the component with the most recent 
        /// creation time of type progId
        /// </summary>
        public static zalteNia.IComponentInterface GetMostRecentComponentPage(zalteNia.INetManager manager,
            string progId = null)
        {
            zalteNia.IComponentInterface oReturn = null;

            try
            {
                // nDiff is a component's age in seconds and nMinDiff is the smallest age seen so
                // far; -1 means not yet set.
                double nDiff = -1;
                double nMinDiff = -1;
                DateTime dtTimeNow = System.DateTime.Now;
                long lTicks = 0;
                int nCount = 0;

                List<string> aProgIds = new List<string>();
                //  GLOG 8265: don't return any component other than
                //  an source document editor
                aProgIds.Add("mp_soa_ui_chart.application");
                    
                // A progId outside the allowed list returns null before any component is
                // inspected.
                if (progId != null)
                {
                    if (!aProgIds.Contains(progId))
                        return null;
                }

                // Components are indexed from 1 to Count() inclusive, and Count() is evaluated
                // again on every pass.
                for (int i = 1; i <= manager.Components.Count(); i++)
                {
                    // The index is boxed into an object because Item takes its key by reference.
                    object oItem = i;
                    zalteNia.IComponentInterface cComponent =
                        manager.Components.Item(ref oItem);

                    if (cComponent == null)
                        continue;

                    string prgId = cComponent.ProgId;

                    if (String.IsNullOrWhiteSpace(prgId))
                        continue;

                    // With no progId, any allowed id matches ignoring case; otherwise only progId
                    // itself matches, also ignoring case.
                    if ((progId == null && aProgIds.Contains(prgId, StringComparer.OrdinalIgnoreCase))
                        || String.Equals(prgId, progId, StringComparison.OrdinalIgnoreCase))
                    {
                        nCount++;

                        // A component whose lifetime query fails is skipped, but it has already
                        // been counted.
                        if (!CNetManagerOperations.GetComponentCurrentLifeTime(
                            cComponent, out lTicks))
                            continue;

                        // The ticks are read as DateTime ticks. For example, a component created
                        // 90 seconds ago gives nDiff = 90.
                        nDiff = (dtTimeNow
                            - new DateTime(lTicks)).TotalSeconds;

                        if (nCount == 1)
                        {
                            nMinDiff = nDiff;
                            oReturn = cComponent;
                        }

                        // The comparison is strict, so on equal ages the component found first is
                        // kept. For example, an age of 30 replaces a stored 90.
                        if (nMinDiff > nDiff)
                        {
                            nMinDiff = nDiff;
                            oReturn = cComponent;
                        }
                    }
                }
            }
            catch (System.Exception oE)
            {
                // oReturn is declared outside the try, so after an exception the best component
                // found so far is still returned.
                Logger.Error(oE, 2501, "GetMostRecentComponentPage");
            }

            return oReturn;
        }

        /// <summary>
        /// gets the time of creation of the specified component
        /// </summary>
        private static bool GetComponentCurrentLifeTime(zalteNia.IComponentInterface cComponent,
            out long lTicks)
        {
            // The out value is set before the try so it is assigned on every path, including a
            // failure.
            lTicks = 0;

            try
            {
                // The single oNull object fills all nine trailing slots.
                object oNull = new mpNetDispatch.CEventParameter()
                {
                    Type = netEventParameterType.EVENT_INTEGER
                };

                mpNetDispatch.CEventParameter oReturnParameter = new mpNetDispatch.CEventParameter()
                {
                    Type = netEventParameterType.EVENT_DOUBLE
                };
                // oReturn and oReturnParameter refer to the same object, so the value the
                // component writes is read through the typed variable.
                object oReturn = oReturnParameter;

                if (cComponent == null)
                    return false;

                cComponent.OnEvent(ManagerEvent.MM_EVENT_GET_WINDOW_LIFETIME, ref oReturn,
                    ref oNull, ref oNull, ref oNull, ref oNull, ref oNull, ref oNull, ref oNull, ref oNull, ref oNull);

                lTicks = Convert.ToInt64(oReturnParameter.Value);

                return true;
            }
            catch (System.Exception oE)
            {
                // Returning false makes GetMostRecentComponentPage skip this component.
                Logger.Error(oE, 2542, "GetComponentCurrentLifeTime");
                return false;
            }
        }
        #endregion
    }
}
