/*
 * Sends data to viewer components hosted by a zalteNia manager. Each Show or Redraw method uses
 * GetMostRecentComponentPage to pick the most recently used component with a fixed prog id, then
 * casts it to CNetPaneComponent and calls one of its redraw methods. When no such component
 * exists, the call does nothing. GetMostRecentComponentPage asks each candidate for its usage time
 * stamp through GetComponentCurrentLifeTime and keeps the one with the smallest age. Errors,
 * including a failed cast, are logged and not passed on.
 */
using System;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

using System.Collections.Generic;

using System.Linq;

using lorbeVio;

namespace ELSAVIO.ProjectBrowser
{
    public static class Viewers
    {
        #region public methods

        /// <summary>
        /// Switches the waterfall page offline and prepares its 3D view for ctrlType before
        /// drawing, in that order.
        /// </summary>
        public static void ShowWaterfallMeasurements(zalteNia.INetManager manager, zalteNia.INetSqLiteCollection Measurements, eControlType ctrlType)
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_waterfall.application");
                if (page != null)
                {
                    page.OnlineMode = false;
                    page.Init3D(ctrlType);
                    page.RedrawMeasurements(Measurements);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }

        /// <summary>
        /// Unlike the chart and waterfall methods, this one leaves OnlineMode as it is.
        /// </summary>
        public static void ShowMultiChartMeasurements(zalteNia.INetManager manager, zalteNia.INetSqLiteCollection cMeasurements)
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_multicharts.application");
                if (page != null)
                {
                    page.RedrawMeasurements(cMeasurements);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }

        /// <summary>
        /// Uses the same multicharts page as ShowMultiChartMeasurements, but draws recorder
        /// channels instead.
        /// </summary>
        public static void ShowMultiChartRecorderMeasurements(zalteNia.INetManager manager, zalteNia.INetSqLiteCollection Recorders)        
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_multicharts.application");
                if (page != null)
                {
                    page.RedrawRecorders(Recorders);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }        
        #endregion

        #region wmp 3
        
        public static void ShowChartMeasurements(zalteNia.INetManager manager, zalteNia.INetSqLiteCollection cMeasurements)
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_chart.application");
                if (page != null)
                {
                    page.OnlineMode = false;
                    page.RedrawMeasurements(cMeasurements);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }

        /// <summary>
        /// Uses the same chart page as ShowChartMeasurements, but feeds it recorder channels
        /// instead of measurements.
        /// </summary>
        public static void ShowChartRecorderMeasurements(zalteNia.INetManager manager, zalteNia.INetSqLiteCollection recorderChannels)
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_chart.application");
                if (page != null)
                {
                    page.OnlineMode = false;
                    page.RedrawRecorders(recorderChannels);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }
        #endregion wmp 3

        #region mdp
        
        /// <summary>
        /// Geometry and mode views both go to the animation page; geometryId and projectId are
        /// passed through unchanged.
        /// </summary>
        public static void ShowGeometry(zalteNia.INetManager manager, string geometryId, string projectId)
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_animation.application");
                if (page != null)
                {
                    page.RedrawGeometries(geometryId, projectId);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }
        
        public static void ShowMode(
            zalteNia.INetManager manager,
            List<string> modeIds,
            string workspaceId,
            string database)
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_animation.application");
                if (page != null)
                {
                    page.RedrawModes(modeIds, workspaceId, database);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }
        #endregion mdp

        #region gps
        
        /// <summary>
        /// Redraws a track given by databaseFilename and trackId, whereas ShowGpsTrack passes
        /// channel data; both use the gpsviewer page.
        /// </summary>
        internal static void RedrawGpsTrack(zalteNia.INetManager manager, string databaseFilename, string trackId)
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_gpsviewer.application");
                if (page != null)
                {
                    page.RedrawGpsTrack(databaseFilename, trackId);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }

        internal static void ShowGpsTrack(zalteNia.INetManager manager, zalteNia.INetSqLiteCollection channels, ChannelType channelType)
        {
            try
            {
                var page = (CNetPaneComponent)GetMostRecentComponentPage(manager, "mp_soa_ui_gpsviewer.application");
                if (page != null)
                {
                    page.ShowGpsTrack(channels, channelType);
                }
            }
            catch (Exception e) { Logger.Error(e); }
        }
        #endregion gps

        /// <summary>
        /// Returns the matching component whose usage time stamp is newest, or null if none
        /// qualifies. A null progId accepts any listed viewer kind, while an unknown progId returns
        /// null at once.
        /// </summary>
        public static zalteNia.IComponentInterface GetMostRecentComponentPage(zalteNia.INetManager manager, string progId = null)
        {
            zalteNia.IComponentInterface aMostRecentComponent = null;

            try
            {
                // Ages in seconds of the current candidate and of the best one so far; -1 only
                // until the first match.
                double dLastLifeSec = -1;
                double dOldestLifeSec = -1;

                var dtNow = DateTime.Now;
                var ticks = 0L;
                int count = 0;

                var validChartPrograms = new List<string>();
                validChartPrograms.Add("mp_soa_ui_chart.application");
                validChartPrograms.Add("mp_soa_ui_waterfall.application");
                validChartPrograms.Add("mp_soa_ui_gpsviewer.application");
                validChartPrograms.Add("mp_soa_ui_animation.application");
                validChartPrograms.Add("mp_soa_ui_multicharts.application");

                // This check is case-sensitive, while components below are matched ignoring case,
                // so progId must be spelled exactly as listed.
                if (progId != null && !validChartPrograms.Contains(progId))
                {
                    return null;
                }

                // Iterate through every component and get the most recent component.
                // (i.e. the one with the shortest current lifetime).
                for (int iIndex = 1; iIndex <= manager.Components.Count(); iIndex++)
                {
                    // The component collection is indexed from 1 to Count and takes its index by
                    // ref as an object.
                    object oIndex = iIndex;

                    var c = manager.Components.Item(ref oIndex);

                    // Null entries, blank prog ids, non-matching kinds and components whose time
                    // stamp can't be read are skipped and not counted.
                    if (c == null)
                    {
                        continue;
                    }

                    var componentProgId = c.ProgId;

                    if (string.IsNullOrWhiteSpace(componentProgId))
                    {
                        continue;
                    }

                    if (progId != null ? !string.Equals(componentProgId, progId, StringComparison.OrdinalIgnoreCase)
                        : !validChartPrograms.Contains(componentProgId, StringComparer.OrdinalIgnoreCase))
                    {
                        continue; // not what we are looking for
                    }
                    if (!GetComponentCurrentLifeTime(c, out ticks))
                    {
                        continue;
                    }
                    count++;
                    // Age is now minus the reported ticks read as a DateTime: a component used 5 s
                    // ago has age 5, one used 30 s ago has age 30.
                    dLastLifeSec = (dtNow - new DateTime(ticks)).TotalSeconds;

                    // The first match seeds the best values; the following if is then false for it
                    // because the two ages are equal.
                    if (count == 1)
                    {
                        dOldestLifeSec = dLastLifeSec;
                        aMostRecentComponent = c;
                    }

                    // The strict comparison keeps the earlier component on ties. Example: ages 30,
                    // 5 and 12 select the second component.
                    if (dOldestLifeSec > dLastLifeSec)
                    {
                        dOldestLifeSec = dLastLifeSec;
                        aMostRecentComponent = c;
                    }
                }

            }
            catch (Exception e) { Logger.Error(e); }
            // Null when nothing matched, or when an exception was caught before any match; a match
            // found before an exception is still returned.
            return aMostRecentComponent;
        }

        #region local methods

        /// <summary>
        /// Gets the usage time stamp of a component in ticks
        /// </summary>
        /// <param name="cComponent"></param>
        /// <param name="lTicks"></param>
        /// <returns></returns>
        private static bool GetComponentCurrentLifeTime(zalteNia.IComponentInterface cComponent, out long lTicks)
        {
            // lTicks is 0 on every false return, including a null component or a call that throws.
            lTicks = 0;

            try
            {
                // One string-typed parameter is passed by ref in all nine trailing slots of
                // OnEvent; only the first, long-typed parameter carries the answer.
                object object0 = new mpNetDispatch.CEventParameter { Type = netEventParameterType.EVENT_STRING };

                mpNetDispatch.CEventParameter eventParamExtra = new mpNetDispatch.CEventParameter();
                eventParamExtra.Type = netEventParameterType.EVENT_LONG;

                object eventParameterUnready = eventParamExtra;

                if (cComponent == null)
                {
                    return false;
                }

                // Asks the component to report its usage time stamp; the value is then read from
                // eventParamExtra.
                cComponent.OnEvent(
                    ManagerEvent.MM_EVENT_COMPONENT_RETURN_USAGE,
                    ref eventParameterUnready,
                    ref object0,
                    ref object0,
                    ref object0,
                    ref object0,
                    ref object0,
                    ref object0,
                    ref object0,
                    ref object0,
                    ref object0);

                // Convert.ToInt64 turns a null Value into 0, which reads as year 1 and gives a
                // huge age, so such a component loses to any with a later time stamp.
                lTicks = Convert.ToInt64(eventParamExtra.Value);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }
        #endregion

    }
}
