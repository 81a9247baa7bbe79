/*
 * Static helpers that act on a manager's component collection, which is read from 1 to Count
 * through an index boxed as an object and passed by ref. They ask the acquisition component for a
 * default setup by event, remove components whose panes or names no longer exist, and list or
 * detect components whose lower-cased ProgId appears in a caller's list. They also set drop
 * locking on chart viewers and launch user add-in files, either in process or through a separate
 * hoster process. GetAvailableViewers and IsComponentPageAvailable first call
 * CleanupZombiePanesByCheckingName, so both may remove components before they scan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VB= System.Collections;
using System.Runtime.InteropServices;
using XtremeDockingPane;
using AxXtremeCommandBars;
using XtremeCommandBars;
using syraRio;
using zalteNia;
using mpNetDispatch;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;
using MathNet.Numerics.Statistics;
using System.Diagnostics;
using System.Dynamic;

namespace lorbeVio {
	public static partial class CNetManagerOperations {

		/// <summary>
		/// Returns null unless three things hold: a component with the acquisition ProgId exists
		/// (compared through ToUpper), the event's return slot comes back as boolean true, and the
		/// setup slot holds a non-null CNetSetup. Every failed check except the missing component
		/// is logged.
		/// </summary>
		public static INetSetup CreateDefaultSetup(INetManager Manager) {
			CNetSetup iRetval = null;
			IComponentInterface aComponent = null;
			bool bAcquisitionExists = false;
			long aCount = 0;
			long i = 0;
			object vParent;
			dynamic aVarParams = new CEventParameter();
			dynamic aVarReturn = new CEventParameter();
			dynamic aVarSetup = new CEventParameter();
			dynamic aVarNA = new CEventParameter();
            bAcquisitionExists = false;
			aCount = Manager.Components.Count();
			for (i = 1; i <= aCount; i++) {
				vParent = i;
				// Item takes its index by ref as an object, so the loop counter is boxed into
				// vParent first.
				aComponent = Manager.Components.Item(ref vParent);
				if (aComponent != null) {
					if (aComponent.ProgId.ToUpper() == "mp_soa_cmd_acquisition.application".ToUpper()) {                        
                        bAcquisitionExists = true;
						break;
					}
				}
            }
			if (!bAcquisitionExists) { return iRetval; }

          
            // Integer 1 goes in the first slot, and the code reads the setup from aVarSetup and
            // success from aVarReturn afterwards; one aVarNA object fills all seven unused slots.
            aVarParams.Type = netEventParameterType.EVENT_INTEGER;
            aVarParams.Value = 1;
			Manager.SendEvent("mp_soa_cmd_acquisition.application", 
				ManagerEvent.MM_EVENT_SET_DEFAULT_SETUP, ref aVarParams, ref aVarSetup, ref aVarReturn, ref aVarNA, ref aVarNA, ref aVarNA, ref aVarNA, ref aVarNA, ref aVarNA, ref aVarNA);

			if (aVarReturn.Type != netEventParameterType.EVENT_BOOLEAN) {
                Logger.Error("CreateDefaultSetup - aVarReturn.Type not boolean");
                return iRetval; //success is a Boolean
			}
            // aVarReturn is dynamic, so it is cast back to CEventParameter for typed access to
            // Value.
            CEventParameter aParam0 = aVarReturn as CEventParameter;
            bool bSuccess = Convert.ToBoolean(aParam0.Value);
            if (!bSuccess) {
                Logger.Error("@@CreateDefaultSetup - aVarReturn.value = false");
                return iRetval;
			}
            if (aVarSetup.Type != netEventParameterType.EVENT_OBJECT) {
                Logger.Error("@@CreateDefaultSetup - aVarSetup.Type not object");
                return iRetval; //   mp_ListSetup is Index 7
            }
            if (aVarSetup.Value==null) {
                Logger.Error("@@CreateDefaultSetup - aVarSetup.Value is nothing");
                return iRetval;
            }
            iRetval = aVarSetup.Value as CNetSetup;
            if (iRetval == null) {
                Logger.Error("@@CreateDefaultSetup - Setup is nothing");
            }
            return iRetval;
        }

		/// <summary>
		/// Returns false for a null manager or an empty type list, and true otherwise, even when
		/// there are no components. Components of a listed type whose Name has no matching pane are
		/// collected during the scan and removed afterwards.
		/// </summary>
		private static bool CleanupZombiePanes(INetManager Mng, List<string>  ViewerTypes) {

        if (Mng == null) { return false; }
			if (ViewerTypes == null || ViewerTypes.Count== 0) { return false;}

        object aVarViewer;
			if (Mng.Components.Count() <= 0) { return true; }
			int aCount1 = Mng.Mainframe.ViewersManager.Panes.Count();
			Dictionary<string, INetPane> PaneDict = new Dictionary<string, INetPane>();
			for (int x = 0; x < aCount1; x++) {
				object i = x;
				INetPane aPane = Mng.Mainframe.ViewersManager.Panes[i];
				// Component names of panes become dictionary keys, so a repeated name makes Add
				// throw here, outside the try below.
				PaneDict.Add(((IComponentInterface)aPane.Component).Name, aPane);
			}
			Dictionary<string, IComponentInterface> ComponentsToRemove = new Dictionary<string, IComponentInterface>();

			for (int j = 1; j <= Mng.Components.Count(); j++) { 
				aVarViewer = j;
				IComponentInterface aComp = Mng.Components.Item(ref aVarViewer);
				if (aComp == null) { continue; }
				string s1 = aComp.ProgId;
				// The lower-cased ProgId is matched with Contains, so ViewerTypes entries only
				// match when written in lower case.
				s1 = s1.ToLower();
				if (string.IsNullOrEmpty(s1)) { continue; }		
                if (!ViewerTypes.Contains(s1)) { continue; }

				try {
					string sCompName = aComp.Name;
					if (PaneDict.Count>0)
						if (IsPaneFound(PaneDict, sCompName)) { continue; }
					// A repeated component name makes Add throw; the exception is caught and
					// logged, and the first entry stays queued.
					ComponentsToRemove.Add(sCompName, aComp);
				}
				catch (System.Exception ex) {
					Logger.Error(ex, 165, "CleanupZombiePanes");
				}

			}

			// Removal waits until the scan ends and uses the name as key, so the indexes used in
			// the loop above do not shift while it runs.
			foreach (string s in ComponentsToRemove.Keys) {
				object keyObj = s;
				Mng.Components.Remove(ref keyObj);
			}
			return true;
		}

		/// <summary>
		/// Walks from the last component to the first and removes each one whose Name getter
		/// throws, returning the ProgIds of those removed. Counting down keeps the indexes of
		/// components not yet visited valid after each Remove.
		/// </summary>
		public static List<string> CleanupZombiePanesByCheckingName(INetManager mng) {
			IComponentInterface aComp = null;
			object vParent = null;

			List<string> strAttachedRemove = new List<string>();

			for (int j = mng.Components.Count(); j > 0; j--) {
				vParent = j;
				aComp = mng.Components.Item(ref vParent);
				if (aComp == null) { continue; }
				try {
					string s = aComp.Name;
				}
				catch (System.Exception) {
					// ReleaseAtRemove is off only for this Remove and is switched back on right
					// after it; the ProgId is read before the component leaves the collection.
					mng.Components.ReleaseAtRemove = false;
					object iSelIndex = j;
					strAttachedRemove.Add(aComp.ProgId);
                    mng.Components.Remove(ref iSelIndex);
					mng.Components.ReleaseAtRemove = true;
				}
				aComp = null;
			}
            return strAttachedRemove;
		}

		/// <summary>
		/// A linear scan over the keys that gives the same answer as ContainsKey.
		/// </summary>
		private static bool IsPaneFound(Dictionary<string, INetPane> Panes, string Name) {

			foreach (string k in Panes.Keys) {
				if (k == Name) { return true; }
			}
			return false;
		}

		/// <summary>
		/// Adds one entry per matching component, so a ProgId appears as often as there are
		/// components with it. The list is empty for a null manager, an empty type list, or no
		/// components left after cleanup.
		/// </summary>
		public static List<string>  GetAvailableViewers(INetManager Mng, List<string> ViewerTypes) {

			long i = 0;
			IComponentInterface aComp = null;
			string s1 = string.Empty;
			List<string> AvailableViewers = new List<string>();

			if (Mng == null) { return AvailableViewers; }
			if (ViewerTypes == null || ViewerTypes.Count == 0) { return AvailableViewers; }
			CleanupZombiePanesByCheckingName(Mng);
			if (Mng.Components.Count() <= 0) { return AvailableViewers; }
			// Count is read again on every pass.
			for (i = 1; i <= Mng.Components.Count(); i++) {
				object vParent = i;
				aComp = Mng.Components.Item(ref vParent);
				if (aComp != null) {
                    s1 = aComp.ProgId;
					s1 = s1.ToLower();
					if (!string.IsNullOrEmpty(s1)) {
						if (ViewerTypes.Contains(s1)) AvailableViewers.Add(s1);
					}
					aComp = null;
				}
			}
			return AvailableViewers;
		}

		/// <summary>
		/// Stops at the first component whose lower-cased ProgId is in ViewerTypes.
		/// </summary>
		public static bool IsComponentPageAvailable(INetManager Mng, List<string> ViewerTypes) {

			bool bViewerPage = false;
			long i = 0;
			IComponentInterface aComp = null;
			string s1 = string.Empty;

			if (Mng == null) { return false; }
			if (ViewerTypes == null || ViewerTypes.Count==0 ) { return false; }
			CleanupZombiePanesByCheckingName(Mng);
			if (Mng.Components.Count() <= 0) { return false; }
			for (i = 1; i <= Mng.Components.Count(); i++) {
				object vParent = i;
				aComp = Mng.Components.Item(ref vParent);
				if (aComp != null) {                
					s1 = aComp.ProgId;
					s1 = s1.ToLower();
                    if (!string.IsNullOrEmpty(s1)) {
                        if (ViewerTypes.Contains(s1)) { bViewerPage = true; break; }
                    }                    
					aComp = null;
				}
			}
			return bViewerPage;
		}

		/// <summary>
		/// Sets LockDropAction to status on chart and scalar viewers. A multicharts component holds
		/// a collection whose viewers are each set one by one. Any exception, including one from a
		/// null Mng, is logged and ends the whole loop.
		/// </summary>
		public static void LockDragDropToViewers(INetManager Mng, bool status) {
			try {
				List<string> ViewerTypes = new List<string>{
					"mp_soa_ui_chart.application",
					"mp_soa_ui_multicharts.application",
					"mpascalar.application"};

				for (long i = 1; i <= Mng.Components.Count(); i++) {
					object aVarViewer = i;
					IComponentInterface aComp = Mng.Components.Item(ref aVarViewer);
					if (aComp != null) {
						object aViewer = null;
						string s1 = aComp.ProgId;
						s1 = s1.ToLower();
						if (!string.IsNullOrEmpty(s1)) {
							switch (s1) {
								case "mp_soa_ui_multicharts.application":
									if (!ViewerTypes.Contains(s1)) { continue; }
									VB6Collection aViewers = aComp.Object as VB6Collection;
									// If Object is not a VB6Collection, aViewers is null and the
									// foreach throws into the catch below.
									foreach (var aChartViewer in aViewers) {
										dynamic chartViewer = aChartViewer;
										chartViewer.LockDropAction = status;
									}
									// continue skips the shared assignment after the switch,
									// because each viewer in the collection is already set.
									continue;

								case "mp_soa_ui_chart.application":
								case "mpascalar.application":
									aViewer = aComp.Object;
									break;
								default:
									continue;
							}
							dynamic d1 = aViewer;
							d1.LockDropAction = status;
						}
					}
				}
			}
			catch (System.Exception ex) { Logger.Error(ex, 367, "LockDragDropToViewers");}
		}

		/// <summary>
		/// Returns null for an empty file name, a null manager, or when no add-in class name is
		/// found. Add-ins that need no envelope load in process. Otherwise closed entries are
		/// pruned first. A multi-instance add-in gets a new hoster process that creates it; a
		/// single-instance add-in has its existing instance brought to the top, and null is
		/// returned.
		/// </summary>
		public static INetAddInInterface LaunchUserAddinFile(List<Tuple<string, INetAddInExtendeded, INetApplicationHoster, int>> extendedUserAddins,
			string fileName, INetManager Manager, bool skipOnLoad=false) {
			INetAddInInterface iRetval = null;
            int aPid = -1;		

			try {
				if (string.IsNullOrEmpty(fileName)) return iRetval;
				if (Manager == null) return iRetval;

				string sutstr = NetEnvelopHosters.GetAddinAssemblyClassName(fileName);
				if (string.IsNullOrEmpty(sutstr)) return iRetval;

				NetEnvelopHosters.envelopType bEnvelop = NetEnvelopHosters.IsEnvelopRequiredFromFilename(fileName);
				if (bEnvelop == NetEnvelopHosters.envelopType.envelopNone) {
					iRetval = CNetManagerOperations.LoadAssemblyFile(fileName, sutstr) as INetAddInInterface;
				}
				else {
					CleanupClosedExtendedUserAddins(ref extendedUserAddins);
					bool bMultiInstanceAddin = IsMultiInstanceUserAddin(in extendedUserAddins, fileName.ToLower());
					if (bMultiInstanceAddin) {
						ProcessStartInfo startInfo = new ProcessStartInfo();

						Process aProc = null;
						startInfo.FileName = Path.Combine(XMLUse.Current.ProgramPath, "mpNetComponentHoster.exe");
						aProc = Process.Start(startInfo);
						// The COM hoster object is only requested after the new process has
						// reached an idle input state.
						aProc.WaitForInputIdle();

						INetApplicationHoster iHoster = CNetComFunctions.CreateActiveXExe("mpNetComponentHoster.Application") as INetApplicationHoster;
						if (iHoster != null) {
							// aPid is stored before the add-in is created, so the catch can pass
							// it to CleanZombie; it stays -1 when the failure happens earlier.
							aPid = iHoster.Pid;
							iRetval = iHoster.CreateAddinInstance(fileName, sutstr, Manager, false);
						}

					}
					else {
						BringSingleInstanceUserAddinToTop(extendedUserAddins, fileName.ToLower());
					}
				}
			}
			catch (System.Exception ex) {
				Logger.ErrorWithMessageBox(ex, "", 423, "LaunchUserAddinFile");
				NetEnvelopHosters.CleanZombie(aPid);
				iRetval = null;
			}
			return iRetval;
		}
        
		/// <summary>
		/// Returns the first type GetSubclassesOfAssembly finds for the two add-in interfaces, as a
		/// string, or an empty string when it returns null or nothing.
		/// </summary>
		public static string GetUserAddinClassName(string fileName) {
			string iRetval = string.Empty;
			List<Type> classes = new List<Type>();
			classes.Add(typeof(INetAddInInterface));
			classes.Add(typeof(INetAddInExtendeded));
			var aClasses = (CNetClassMethods.GetSubclassesOfAssembly(fileName, classes));
			if (aClasses == null) { return iRetval; }
			if (!(aClasses.Count>0)) { return iRetval; }
			iRetval = aClasses[0].ToString();
			return iRetval;
		}

	}

}
