/*
 * Declares a COM dispatch contract that lists setup toolbar tabs and licensed toolbar items, and
 * reports on/off feature states keyed by name, optionally for a given setup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("9b5a4428-6717-49a9-9789-6d79db496196")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSetupTabsToolbar
    {
        List<string> GetSetupToolbarTabs();
        Dictionary<string, bool> ActualFeaturesStatus { get; set; }
        Dictionary<string, bool> GetFeaturesStatus(INetSetup setup = null);
        List<string> GetAllLicensedSetupToolbarItems();
    }
}
