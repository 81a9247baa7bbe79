/*
 * Keeps the mainframe's default setup and pushes it to the hosted components. LoadDefaultSetup
 * reads a setup from the project database into _DefaultSetup. ActivateDefaultSetup reloads it when
 * the requested id differs, adjusts saving and averaging settings, then calls UpdateDefaultSetup.
 * UpdateDefaultSetup sends MM_EVENT_LOAD_SETUP to the mainframe, setup pages and acquisition
 * components, initializes acquisition, and on success hands the setup object to the viewers. Most
 * steps run while main-window input is blocked, and each unblocks it in a finally clause. The same
 * partial class also closes components, publishes the executable's directory in named shared
 * memory, forwards events on an STA thread and opens layouts.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Linq;
using ELSAVIO.Common;
using ELSAVIO.Common.Acquisition;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Exceptions;
using ELSAVIO.Common.Logging;
using zalteNia;
using lorbeVio;
using mpNetDispatch;

namespace ELSAVIO.Mainframe {
	// Methods of INetManager Interfacce
	// ------------------------------------
	// . hwnd
	// . WorkingProject
	// . CloseAllComponents
	// . LayoutOpen
	// . Panes
	// . LoadDefaultSetup
	// . UpdateDefaultSetup
	// . SendToFrmMain
	// . Acquisition
	// . DefaultSetup
	// . Components
	// ------------------------------------

	/// <summary>
	/// Wraping class for exposing .net assembly 
	/// Wrapped as COM class, unmanaged c++ can file as standard COM
	/// Internal reference to managed .net class are converted to interface for unmanaged code
	/// implements single instance of .NET Interface (cf Singleton pattern)
	/// raises event for c++ VirtualComponents (using standard event.cs mechanism)
	/// any .NET component declared from unmanaged code will receive the .NET interface.
	/// remarks: CmpUnmanaged CTOR called from VirtualComponent: CNetwrapper unMmanagedDomain(this);
	/// </summary>
	public partial class CNetManager : IDisposable, INetManager {

		#region INetManager #########################################################

		/// <summary>
		/// Copies the ten event arguments into a fresh EventData and runs DoThreadSendEvent on a
		/// new STA thread. The caller blocks twice: first until that thread ends, then until the
		/// single AutoResetEvent in ResetEvents is signalled. Whatever signals that event therefore
		/// decides when this call returns. The return value is true on every path that does not
		/// throw.
		/// </summary>
		public bool SendToFrmMain(ManagerEvent managerEvent,
								  ref System.Object varEvent1,
								  ref System.Object varEvent2,
								  ref System.Object varEvent3,
								  ref System.Object varEvent4,
								  ref System.Object varEvent5,
								  ref System.Object varEvent6,
								  ref System.Object varEvent7,
								  ref System.Object varEvent8,
								  ref System.Object varEvent9,
								  ref System.Object varEvent10) {

			var eventData = new EventData();
			// WaitHandle.WaitAll takes an array, so even a single event is wrapped in a
			// one-element array.
			eventData.ResetEvents = new AutoResetEvent[1];
			eventData.ResetEvents[0] = new AutoResetEvent(false);
			eventData.ManagerEvent = managerEvent;

			// Arguments are cast with "as", so an argument that is not an IEventParameter reaches
			// Copy as null.
			eventData._varEvent1.Copy(varEvent1 as IEventParameter);
			eventData._varEvent2.Copy(varEvent2 as IEventParameter);
			eventData._varEvent3.Copy(varEvent3 as IEventParameter);
			eventData._varEvent4.Copy(varEvent4 as IEventParameter);
			eventData._varEvent5.Copy(varEvent5 as IEventParameter);
			eventData._varEvent6.Copy(varEvent6 as IEventParameter);
			eventData._varEvent7.Copy(varEvent7 as IEventParameter);
			eventData._varEvent8.Copy(varEvent8 as IEventParameter);
			eventData._varEvent9.Copy(varEvent9 as IEventParameter);
			eventData._varEvent10.Copy(varEvent10 as IEventParameter);

			var myThreadDelegate = new ParameterizedThreadStart(DoThreadSendEvent);
			var myThread = new Thread(myThreadDelegate);
			// The apartment state must be set before Start; once the thread is running it can no
			// longer be changed.
			myThread.SetApartmentState(ApartmentState.STA);
			myThread.Start(eventData);

			myThread.Join();

			var eve = eventData.ResetEvents;
			WaitHandle.WaitAll(eve);
			return true;
		}

		/// <summary>
		/// Stores the mainframe window handle as a plain int in _MainframeHwnd, with no conversion
		/// either way.
		/// </summary>
		public int hWnd {
			get {
				return _MainframeHwnd;
			}
			set {
				_MainframeHwnd = value;
			}
		}

		public INetPanes Panes {
			get {
				return netMainframe.ViewersManager.Panes;
			}
		}

		/// <summary>
		/// Closes every entry of the components collection, walking from the last index down to 1,
		/// then replaces the collection with an empty CNetModules. An exception from one component
		/// is logged and the loop moves on to the next. The collection is replaced even after an
		/// outer exception, and the method returns true in all cases.
		/// </summary>
		public bool CloseAllComponents() {
			try {

				if (components != null) {

					IComponentInterface component = null;

					var nCount = components.Count();
					while (nCount > 0) {

						component = null;
						try {

							// The index is boxed before the decrement, so the collection is
							// addressed 1-based: with a count of 3 the items fetched are 3, 2 and
							// 1.
							object varIndex = nCount;
							--nCount;

							component = components.Item(ref varIndex);
							if (component != null) {
								component.Close();
								component = null;
							}
						} catch (Exception ex) {

							Logger.Error(string.Format("Exception close component{0}: {1}", component?.Name, ex.Message));
						}
					}
				}
			} catch (Exception ex) {

				Logger.Error(string.Format("Exception CloseAllComponents: {0}", ex));
			}
			components = null;
			components = new CNetModules(this);

			return (true);
		}

		/// <summary>
		/// Fixed mapping name, so any process that opens a mapping with the same name reads the
		/// same memory.
		/// </summary>
		private static string ApplicationPathNameShm => "828F996D-64A0-40d4-84D5-34D4129AA4EA";

		public string DirectoryApplicationName {
			get {
				var strFilename = Path.GetDirectoryName(Application.ExecutablePath);
				return (strFilename);
			}
		}

		/// <summary>
		/// Publishes the executable's directory in a 100-byte named mapping. A ushort byte count is
		/// written at offset 0 and the ASCII bytes start at offset 2. For "C:\App", bytes 0–1 hold
		/// 6 and bytes 2–7 hold the characters. The method returns false when the directory is
		/// empty or no mapping is obtained.
		/// </summary>
		private bool CreateApplicationPathNameSharedMemory() {

			var bRetval = false;

			var filename = string.Empty;
			filename = DirectoryApplicationName;
			if (string.IsNullOrEmpty(filename))
				return bRetval;
			// will rewrite shared memory if already existing
			CloseApplicationPathNameSharedMemory();
			// Encoding.ASCII replaces each non-ASCII character with '?', so the written length
			// equals the character count.
			var nameCharArray = Encoding.ASCII.GetBytes(filename);
			_ApplicationPathNameSharedMemory = MemoryMappedFile.CreateOrOpen(ApplicationPathNameShm, 100);
			if (_ApplicationPathNameSharedMemory == null)
				return bRetval;

			using (var accessor = _ApplicationPathNameSharedMemory.CreateViewAccessor()) {
				accessor.Write(0, (ushort)nameCharArray.Length);
				accessor.WriteArray(2, nameCharArray, 0, nameCharArray.Length);
			}

			bRetval = true;
			return bRetval;
		}

		/// <summary>
		/// Disposes the mapping and clears the field, so a second call does nothing; the result is
		/// always true.
		/// </summary>
		private bool CloseApplicationPathNameSharedMemory() {
			var bRetval = false;

			if (_ApplicationPathNameSharedMemory != null) {
				_ApplicationPathNameSharedMemory.Dispose();
				_ApplicationPathNameSharedMemory = null;
			}
			bRetval = true;
			return bRetval;
		}

		/// <summary>
		/// Reads the setup named by setupId from the database file WorkingProject.TargetFilename
		/// and replaces _DefaultSetup with the result. The method returns true only when a setup
		/// came back. If the read returns null, _DefaultSetup becomes null. If the read throws, the
		/// exception is logged and the previous value is kept.
		/// </summary>
		public bool LoadDefaultSetup(string setupId) {
			var bRetval = false;
			try {
				var sqlFileName = WorkingProject.TargetFilename;
				_DefaultSetup = CNetManagerOperations.ReadNetSetupFromDatabase(sqlFileName, setupId, UnManagedSetupSqLiteWrapper);
				if (_DefaultSetup != null)
					bRetval = true;
			} catch (Exception ex) {

				Logger.Error(string.Format("Exception LoadDefaultSetup: {0}", ex));
			}
			return bRetval;
		}



		/// <summary>
		/// Blocks main-window input, makes sure _DefaultSetup matches SetupId (reloading it if
		/// not), applies the two consistency checks and then runs UpdateDefaultSetup. Each failure
		/// jumps to Exit, which only logs, and the finally clause always restores input. The result
		/// is true only when every step succeeds.
		/// </summary>
		public bool ActivateDefaultSetup(string SetupId, bool updateProjectBrowser, string strDatabase = "", string strProjectId = "", bool bypassInitAcquisition = false) {

			var bRetVal = false;
			Logger.Info(string.Format("ActivateDefaultSetup  - Begin"));

			var hMainWindow = new IntPtr(ExeCOMServer.Instance.MainWindowHandle);

			try {
				CNetInputLocker.Block(hMainWindow, true);

				// A setup must already be loaded, even when a different SetupId is about to be
				// loaded over it.
				if (_DefaultSetup == null) {
					Logger.Error(string.Format("ActivateDefaultSetup  - DefaultSetup is invalid"));
					goto Exit;
				}
				if (string.IsNullOrEmpty(SetupId)) {
					Logger.Error(string.Format("ActivateDefaultSetup  - SetupId is null or empty"));
					goto Exit;
				}

				// check if loaded default setup is the expected one by parameter SetupId
				if (_DefaultSetup.DatabaseId.ToLower() != SetupId.ToLower()) {

					// The id comparison is case-insensitive, so "ABC" and "abc" count as the same
					// setup and trigger no reload.
					if (!LoadDefaultSetup(SetupId)) {
						Logger.Error(string.Format("ActivateDefaultSetup  - LoadDefaultSetup failed"));
						goto Exit;
					}
				}

				// These adjust _DefaultSetup before UpdateDefaultSetup broadcasts it, so
				// components receive the adjusted values. Their boolean results are not checked.
				ApplyCheckHarmonicOrderSaving();
				ApplyCheckProcessingAveragesResult();

				if (!UpdateDefaultSetup(updateProjectBrowser, bypassInitAcquisition)) {
					Logger.Error(string.Format("ActivateDefaultSetup  - UpdateDefaultSetup failed"));
					goto Exit;
				}
				Logger.Info(string.Format("ActivateDefaultSetup  - Success"));
				bRetVal = true;

			Exit:
				Logger.Info("Finished acrivate default setup");
			} finally {
				// Runs on success, on goto Exit and on exceptions alike, so input is never left
				// blocked by this method.
				CNetInputLocker.Block(hMainWindow, false);
			}

			Logger.Info(string.Format("ActivateDefaultSetup  - End"));
			return bRetVal;
		}

		// check if the programmation should be accepted
		private bool ApplyCheckProcessingAveragesResult() {

			// Changes the setup only when impact is activated and the trigger mode is free-run;
			// otherwise it returns true untouched. The mode is taken from the first trigger, or is
			// FREE_RUN when there are no triggers. In the impact case the number of results is
			// forced to 1 and the average count is recomputed. That count is then turned into a
			// frame count through resampling and overlap and used to refresh ComputeAverageNumber.
			// Exceptions are logged and yield false.
			var returnValue = false;

			try {
				if (_DefaultSetup == null)
					return returnValue;

				var netPostProcessing = _DefaultSetup.PostProcessing;
				var netAcquisition = _DefaultSetup.Acquisition;
				var netProcessing = _DefaultSetup.Processing;
				var netRpm = _DefaultSetup.Rpm;
				var netTriggers = _DefaultSetup.Triggers;
				var netImpact = _DefaultSetup.Impact;
				var netResampling = _DefaultSetup.Resampling;
				// compute value
				var nResult = netProcessing.NbOfResults;
				// Captured before AverageNumber is overwritten below, so ComputeAvgCount receives
				// the original value as its last argument.
				long nAverages = netProcessing.AverageNumber;

				var triggerMode = TriggerMode.FREE_RUN;
				if (netTriggers.Count() > 0)
					triggerMode = netTriggers[0].Mode;

				if (netImpact.Activated == true && triggerMode == TriggerMode.FREE_RUN) {
					nResult = 1;
					// Supplies the default stop time derived from block size, sample frequency and
					// average count.
					var (blMaxTimeReached, nCount, dStopTime) = ProcessingFunctions.GetAcquisitionTime(netAcquisition.ComputationBlocksize,
																									   netAcquisition.SampleFrequency,
																									   netProcessing.AverageNumber);

					float dStartTime = 0;
					// With post-processing active, the replay window replaces both the start time
					// of 0 and the computed stop time.
					if (netPostProcessing.Activated) {
						dStartTime = netPostProcessing.ReplayStart;
						dStopTime = netPostProcessing.ReplayStop;
					}

					netProcessing.AverageNumber = ProcessingFunctions.ComputeAvgCount(netPostProcessing.Activated,
																					  netProcessing.AverageType,
																					  netProcessing.AverageNumber,
																					  netAcquisition.ComputationBlocksize,
																					  netAcquisition.SampleFrequency,
																					  nResult,
																					  dStartTime,
																					  dStopTime,
																					  netAcquisition.ComputationBlocksize,
																					  nAverages);

					// The frame count starts from the new average number, is rescaled for
					// resampling and is then adjusted for overlap, in that order.
					var frames = netProcessing.AverageNumber;

					frames = ProcessingFunctions.ComputeResamplingFrameCount(frames,
																			 netAcquisition.SampleFrequency,
																			 netResampling.Active,
																			 netResampling.SampleFrequency);
					frames = ProcessingFunctions.ComputeOverlapFrameCount(frames, netProcessing.OverlapPercent);

					netProcessing.ComputeAverageNumber = Convert.ToInt32(ProcessingFunctions.UpdateAveragesAfterFramesChanged(netProcessing.ComputeAverageNumber,
																																Convert.ToSingle(frames),
																																Convert.ToSingle(nResult)));
					netProcessing.NbOfResults = nResult;

				}
				returnValue = true;
			} catch (Exception ex) {
				Logger.Error(ex, 2524, "ApplyCheckProcessingAveragesResult");
			}
			return returnValue;
		}

		// Expert mode Harmonics and Order don't exist
		private bool ApplyCheckHarmonicOrderSaving() {

			// When SinRed is activated, the order function is removed from the saved measurement
			// functions. Otherwise, when RPM is activated, the harmonic function is removed.
			// SinRed takes precedence, so at most one kind is removed per call. Names are compared
			// with the strings EnumTranslate produces for the enum values.
			var returnValue = false;
			try {
				if (_DefaultSetup == null)
					return returnValue;

				var netRpm = _DefaultSetup.Rpm;
				var netSinRed = _DefaultSetup.SinRed;
				var netSaving = _DefaultSetup.Saving;
				if (netSinRed.Activated == true) {
					var order = EnumTranslate.Translate((long)FunctionType.FTYPE_ORDER, typeof(FunctionType));

					// The existence check lets the removal run only when a match is present; only
					// the first match is removed.
					if (IsSaveFunctionAlreadyExist(netSaving.MeasFunctions, order) == true)
						RemoveSaveFunction(netSaving.MeasFunctions, order);
				} else if (netRpm.Activated == true) {
					var harmonics = EnumTranslate.Translate((long)FunctionType.FTYPE_HARMONIC, typeof(FunctionType));

					if (IsSaveFunctionAlreadyExist(netSaving.MeasFunctions, harmonics) == true)
						RemoveSaveFunction(netSaving.MeasFunctions, harmonics);
				}
				returnValue = true;
			} catch (Exception ex) {
				Logger.Error(ex, 2562, "ApplyCheckHarmonicOrderSaving");
			}
			return returnValue;
		}

		/// <summary>
		/// Searches by 0-based index and removes the first function whose name matches exactly. The
		/// loop stops right after Remove, so the shifted indexes are never read. The result is true
		/// only if something was removed; exceptions are logged and yield false.
		/// </summary>
		private bool RemoveSaveFunction(INetMeasFunctions measfunctions, string functionName) {

			var returnValue = false;

			try {
				for (var i = 0; i < measfunctions.Count(); i++) {
					object idx = i;
					var netMeasFunction = measfunctions[idx];

					if (netMeasFunction.Name == functionName) {

						measfunctions.Remove(ref idx);
						returnValue = true;
						break;
					}
				}
			} catch (Exception ex) {
				Logger.Error(ex, 2588, "RemoveSaveFunction");
			}
			return returnValue;
		}

		/// <summary>
		/// The comparison is exact and case-sensitive. An exception while enumerating is logged and
		/// reported as false.
		/// </summary>
		private bool IsSaveFunctionAlreadyExist(INetMeasFunctions measfunctions, string functionName) {

			var isSaveFunctionAlreadyExist = false;

			try {
				foreach (INetMeasFunction netMeasFunction in measfunctions) {
					if (netMeasFunction.Name == functionName) {
						isSaveFunctionAlreadyExist = true;
						break;
					}
				}
			} catch (Exception ex) {
				Logger.Error(ex, 2611, "IsSaveFunctionAlreadyExist");
			}
			return isSaveFunctionAlreadyExist;
		}

		/// <summary>
		/// Blocks input and optionally refreshes every project-browser section. It then sends the
		/// load-setup event to the mainframe, setup pages and acquisition, in that order, and
		/// initializes acquisition unless bypassInitAcquisition is set. The results of these calls
		/// are ignored, so the method returns true unless one throws. There is no catch, so an
		/// exception propagates after the finally clause unblocks input.
		/// </summary>
		public bool UpdateDefaultSetup(bool updateProjectBrowser, bool bypassInitAcquisition = false) {
			var bRetVal = false;
			Logger.Info(string.Format("UpdateDefaultSetup  - Begin"));

			var hMainWindow = new IntPtr(ExeCOMServer.Instance.MainWindowHandle);

			try {
				CNetInputLocker.Block(hMainWindow, true);

				//refresh   
				if (updateProjectBrowser) {
					Logger.Debug("-----------> Calling RefreshBrowserSetups");
					RefreshBrowserSetups(ProjectBrowserSectionType.eAll, ProjectBrowserActionType.Refresh);
				}

				Logger.Debug("-----------> Calling UpdateMainframe");
				UpdateMainframe();
				Logger.Debug("-----------> Calling UpdateSetupPages");
				UpdateSetupPages();
				Logger.Debug("-----------> Calling UpdateAcquisition");
				UpdateAcquisition();

				Logger.Debug("-----------> Calling SendEvent(MM_EVENT_INIT_ACQUISITION)");
				// Called with its default argument, so it does not block input again inside the
				// block already held here.
				if (!bypassInitAcquisition)
					ConfigureAcquisitionProcesses();

				Logger.Info(string.Format("ActivateDefaultSetup  - Success"));
				bRetVal = true;

				Logger.Info("Finished acrivate default setup");
			} finally {
				CNetInputLocker.Block(hMainWindow, false);
			}

			Logger.Info(string.Format("UpdateDefaultSetup  - End"));
			return bRetVal;
		}

		/// <summary>
		/// Initializing the acquisition
		/// </summary>
		/// <param name="blockMainWindowHandler">True when it needs to block and unbloc the window's input</param>
		public bool ConfigureAcquisitionProcesses(bool blockMainWindowHandler = false) {
			// Viewers receive the setup only when InitializeAcquisition succeeds, and that result
			// is returned. Input is blocked and restored only when the caller asks for it.
			var retVal = false;
			Logger.Info(string.Format("ConfigureAcquisitionProcesses  - Begin"));

			// Disable Keyboard and Mouse Raw data
			var hMainWindow = new IntPtr(ExeCOMServer.Instance.MainWindowHandle);

			try {
				if (blockMainWindowHandler) CNetInputLocker.Block(hMainWindow, true);

				retVal = CNetManagerOperations.InitializeAcquisition(this);
				if (retVal) {
					Logger.Debug("-----------> Calling UpdateViewersDefaultSetup");
					UpdateViewersDefaultSetup();
				} else {
					Logger.Error("ConfigureAcquisitionProcesses - SendEvent(MM_EVENT_INIT_ACQUISITION) failed.");
				}
			} finally {
				if (blockMainWindowHandler) CNetInputLocker.Block(hMainWindow, false);
			}

			Logger.Info(string.Format("ConfigureAcquisitionProcesses  - End"));
			return retVal;
		}

		/// <summary>
		/// Refreshes the setup from the shared memory named SharedNameWriter unless
		/// invokeReadSharedMemory is false, then updates the mainframe, acquisition and viewers.
		/// Unlike the other overload, it blocks no input, skips the setup pages and browser, and
		/// updates viewers whatever initialization returns. It returns false only on a null setup,
		/// an empty name or a failed read.
		/// </summary>
		public bool UpdateDefaultSetup(string SharedNameWriter, bool updateProjectBrowser, bool invokeReadSharedMemory = true, bool bypassInitAcquisition = false) {
			var bRetVal = false;
			if (_DefaultSetup == null)
				goto Exit;
			if (string.IsNullOrEmpty(SharedNameWriter))
				goto Exit;

			if (invokeReadSharedMemory == true && !_DefaultSetup.ReadFromSharedMemory(SharedNameWriter))
				goto Exit;

			// A set Geometry flag is consumed here: it is cleared and turned into an activated
			// impact before components see the setup.
			if (_DefaultSetup.Geometry == true) {
				_DefaultSetup.Geometry = false;
				_DefaultSetup.Impact.Activated = true;
			}
			//refresh   
			UpdateMainframe();

			UpdateAcquisition();

			if (!bypassInitAcquisition)
				CNetManagerOperations.InitializeAcquisition(this);
			UpdateViewersDefaultSetup();

			bRetVal = true;
		Exit:
			return bRetVal;
		}

		private bool UpdateMainframe() {
			// One empty parameter object is passed by reference in all ten slots.
			System.Object varObject = new CEventParameter();

			SendEvent(
				"mpnetanalyser.application",
				ManagerEvent.MM_EVENT_LOAD_SETUP,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject);
			return true;
		}

		/// <summary>
		/// Sends a boolean false parameter with MM_EVENT_UPDATE_VIEWER_DOFS to the four listed
		/// viewer types. ProgId is matched without lowercasing, so the comparison is
		/// case-sensitive. Exceptions are logged and not rethrown.
		/// </summary>
		public void UpdateViewersDofs() {
			try {

				System.Object varObject = new CEventParameter();
				IEventParameter dofs = new CEventParameter() {
					Type = netEventParameterType.EVENT_BOOLEAN,
					Value = (System.Object)false
				};
				var param = (System.Object)dofs;

				var progIdList = new System.Collections.Generic.List<string>() {
					"mp_soa_ui_chart.application",
					"mp_soa_ui_waterfall.application",
					"mp_soa_ui_multicharts.application",
					"mpascalar.application"
				};

				foreach (IComponentInterface component in Components) {
					if (progIdList.Contains(component.ProgId)) {

						component.OnEvent(
							ManagerEvent.MM_EVENT_UPDATE_VIEWER_DOFS,
							ref param,
							ref varObject,
							ref varObject,
							ref varObject,
							ref varObject,
							ref varObject,
							ref varObject,
							ref varObject,
							ref varObject,
							ref varObject);

					}
				}

			} catch (Exception ex) {
				Logger.Error(ex, 2826, "UpdateViewersDofs");
			}
		}

		/// <summary>
		/// Generates a temporary .dat filename, sends it as a string parameter to the
		/// acquisition-configuration page, then deletes the file if it exists. Because deletion
		/// follows SendEvent directly, any use of the file by the receiver must finish within that
		/// call. The method returns false only on an exception.
		/// </summary>
		public bool UpdateSetupPages() {
			try {
				Logger.Info(string.Empty);

				var filename = string.Empty;
				System.Object varFilename = new CEventParameter();
				var varObject = (System.Object)varFilename;
				filename = FileAssociation.GenerateDummyFilename(".dat");
				var cevp = (CEventParameter)varFilename;
				cevp.Type = netEventParameterType.EVENT_STRING;
				cevp.Value = filename;

				System.Object varObject2 = new CEventParameter();

				SendEvent(
					"mp_soa_ui_newacqconfig.application",
					ManagerEvent.MM_EVENT_LOAD_SETUP,
					ref varObject,
					ref varObject2,
					ref varObject2,
					ref varObject2,
					ref varObject2,
					ref varObject2,
					ref varObject2,
					ref varObject2,
					ref varObject2,
					ref varObject2);
				if (!string.IsNullOrEmpty(filename))
					if (File.Exists(filename))
						File.Delete(filename);
				return true;
			} catch (Exception ex) {
				Logger.Error(ex, 2861, "UpdateSetupPages");
				return false;
			}
		}

		/// <summary>
		/// The same empty parameter object is sent in all ten slots. The result is always true.
		/// </summary>
		public bool UpdateAcquisition() {
			System.Object varObject = new CEventParameter();

			SendEvent(
				"mp_soa_cmd_acquisition.application",
				ManagerEvent.MM_EVENT_LOAD_SETUP,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject,
				ref varObject
				);
			return true;
		}

		/// <summary>
		/// The first slot carries the setup object, the second a boolean false and the remaining
		/// eight an empty object parameter. Components are visited by 1-based index, and only the
		/// five listed types receive the event. The result is true when a setup exists and the
		/// collection is not empty, even if no component matched.
		/// </summary>
		public bool UpdateViewersDefaultSetup() {

			// MM_EVENT_LOAD_SETUP: Send CNetSetup to all viewers (SOA.Chart, ...)

			// event parameters
			var bRetVal = false;
			IComponentInterface component = null;
			var compPrgId = string.Empty;
			var i = (long)0;
			var progIdList = new System.Collections.Generic.List<string> { };

			// Param 1: netEventParameterType.EVENT_OBJECT
			IEventParameter varEvent = (CEventParameter)new CEventParameter();
			var varObjectNetEventParameterType = (CEventParameter)varEvent;
			varObjectNetEventParameterType.Type = netEventParameterType.EVENT_OBJECT;
			object param1 = varObjectNetEventParameterType;

			// Param 6: netEventParameterType.EVENT_BOOLEAN
			IEventParameter varObjectBooleanValue = (CEventParameter)new CEventParameter();
			var cevp6 = (CEventParameter)varObjectBooleanValue;
			cevp6.Type = netEventParameterType.EVENT_BOOLEAN;
			cevp6.Value = false;
			object param6 = varObjectBooleanValue;

			// Param 7: netEventParameterType.EVENT_OBJECT
			IEventParameter varObjectStringValue = (CEventParameter)new CEventParameter();
			var cevp7 = (CEventParameter)varObjectStringValue;
			cevp7.Type = netEventParameterType.EVENT_OBJECT;
			object param7 = varObjectStringValue;

			progIdList.Add("mp_soa_ui_chart.application");
			progIdList.Add("mp_soa_ui_waterfall.application");
			progIdList.Add("mp_soa_ui_gpsviewer.application");
			progIdList.Add("mp_soa_ui_multicharts.application");
			progIdList.Add("mpascalar.application");

			if (DefaultSetup == null)
				goto Exit;

			if (Components.Count() > 0) {

				var cevp = (CEventParameter)varEvent;
				cevp.Type = netEventParameterType.EVENT_OBJECT;
				cevp.Value = DefaultSetup; // INetSetup
				i = 1;
				while (i <= Components.Count()) {
					object varIndex = i;
					component = Components.Item(ref varIndex);

					if (component != null) {

						// SOAChart is plug-in !!! Defined ProgID is not equal ProdId returned from database.
						// So we need to call soaChart and soaWaterfall with the defined ProgID!!!
						compPrgId = component.ProgId;
						// ProgIds are lowercased before matching, so the lowercase list entries
						// match any casing.
						compPrgId = compPrgId.ToLower();
						if (!string.IsNullOrEmpty(compPrgId)) {
							if (progIdList.Contains(compPrgId)) {

								// Send to All
								Logger.Info("MM_EVENT_LOAD_SETUP for {0}", compPrgId);
								component.OnEvent(ManagerEvent.MM_EVENT_LOAD_SETUP, ref param1, ref param6, ref param7, ref param7, ref param7, ref param7, ref param7, ref param7, ref param7, ref param7);
							}
						}
					}
					i = i + 1;
				}

				bRetVal = true;
			}

		Exit:
			return bRetVal;
		}

		/// <summary>
		/// Sends the section and action as integers and the working-copy path as a string to the
		/// project browser; the remaining slots share one empty parameter.
		/// </summary>
		private void RefreshBrowserSetups(ProjectBrowserSectionType Section = ProjectBrowserSectionType.eAll, ProjectBrowserActionType Action = ProjectBrowserActionType.Refresh, string strWorkingCopy = "") {
			System.Object objNone = new CEventParameter();
			System.Object param1 = new CEventParameter();
			System.Object param2 = new CEventParameter();
			System.Object param3 = new CEventParameter();

			(param1 as IEventParameter).Type = netEventParameterType.EVENT_INTEGER;
			(param1 as IEventParameter).Value = (int)Section;

			(param2 as IEventParameter).Type = netEventParameterType.EVENT_STRING;
			(param2 as IEventParameter).Value = strWorkingCopy;

			(param3 as IEventParameter).Type = netEventParameterType.EVENT_INTEGER;
			(param3 as IEventParameter).Value = (int)Action;

			SendEvent("mp_soa_ui_browser.application",
					  ManagerEvent.MM_EVENT_REFRESH_PROJECTBROWSER,
					  ref param1,
					  ref param2,
					  ref param3,
					  ref objNone,
					  ref objNone,
					  ref objNone,
					  ref objNone,
					  ref objNone,
					  ref objNone,
					  ref objNone);
		}

		/// <summary>
		/// LayoutOpen method.
		/// </summary>
		public bool LayoutOpen(eLayoutOptions layoutOptions, eLayoutFlags layoutFlags, string strFilename, int nPaneId = -1) {
			// Opens the layout file, deserializes components, then docking panes, then the main
			// frame, and closes the layout. Only the main frame's result is returned. When Open
			// fails the layout is not closed and false is returned.
			var bRetval = false;
			var layout = CreateLayout();
			if (layout.Open(strFilename)) {
				layout.Components.Deserialize();
				layout.DockingPanes.Deserialize();
				bRetval = layout.MainFrame.Deserialize();
				layout.Close();
			}
			return (bRetval);
		}
		#endregion #########################################################
	}
}
