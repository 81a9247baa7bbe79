/*
 * Wraps a late-bound COM component, started either as a separate executable or as an x86 library,
 * and forwards the component interface calls to it through reflection on members named with the
 * "IMMComponent_" prefix. Initialize stores the manager and the class name, CreateExe or CreateDll
 * builds the control and its Type from that name used as a ProgID, and Configure then hands the
 * manager to the component. Each forwarded call first runs IsValidCOMObject, and a COMException
 * during a call runs CleanupZombieComponent, which removes the entry from the manager's
 * collection, kills the recorded process and drops the references. Dispose releases the COM object
 * and may kill the process whose name matches the registered file, on a background thread and
 * after a short delay.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.IO;
using System.Diagnostics;
using System.Threading;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;
using zalteNia;
using System.Security.Principal;

namespace lorbeVio
{
    /// <summary>
    /// AutoDual exposes a dual class interface to COM clients, and the fixed Guid is the class
    /// identifier they see.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("6498B785-2BDA-48b7-817D-5F0E5F9650C7")]
    [ComVisible(true)]
    public class VB6Component : MarshalByRefObject, IDisposable, IComponentInterface
    {
        #region private members
        
        /// <summary>
        /// The live COM object. Null means it was never created or was dropped after its process
        /// died or a cleanup ran, and IsValidCOMObject then makes most members return their default
        /// value.
        /// </summary>
        private dynamic _VB6Control = null;
        /// <summary>
        /// Target type for every InvokeMember call. When it is null, the forwarding members return
        /// their default value without calling anything.
        /// </summary>
        private Type _VB6DocType = null;
        private INetManager _Manager = null;
        private string _ComponentClassName = string.Empty;
        /// <summary>
        /// Process id, recorded only by CreateExe. Zero turns off the per-call process check in
        /// IsValidCOMObject, which sets it back to zero once the process is gone.
        /// </summary>
        private int _Pid = 0;
        private string _ComponentName = string.Empty;
        /// <summary>
        /// Filled from ProgId the first time Name is set. ReleaseComponentFromMemory uses it to
        /// decide whether a matching process has to be found before the object is released.
        /// </summary>
        private string _ComponentProgId = string.Empty;
        /// <summary>
        /// True only while the Visible setter is calling the component. During that time
        /// ReleaseComponentFromMemory returns without releasing, and the request stays pending.
        /// </summary>
        private bool _VisibleInAction = false;
        /// <summary>
        /// Set by Dispose and cleared by ReleaseComponentFromMemory, so one request leads to at
        /// most one release.
        /// </summary>
        private bool _DisconnectionRequested = false;
        
        #endregion

        #region constructor / destructor
        
        /// <summary>
        /// A public parameterless constructor is required for COM activation. All setup happens in
        /// Initialize and in the Create methods.
        /// </summary>
        public VB6Component()
        {
            
        }

        /// <summary>
        /// Creates nothing. It clears any previous control and type, stores the manager and the
        /// class name, and always returns true.
        /// </summary>
        public bool Initialize(INetManager Manager, string ComponentClassName)
        {
           Logger.Debug(ComponentClassName);

            _VB6Control = null;
            _VB6DocType = null;
            _ComponentClassName = ComponentClassName;
            _Manager = Manager;

            return true;
        }
        /// <summary>
        /// Both the finalizer and Dispose reach the same release code, because Dispose(bool) does
        /// the same work whatever the flag.
        /// </summary>
        ~VB6Component()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            // SuppressFinalize runs after the release so the finalizer does not repeat it. Any
            // exception from that call is swallowed.
            Dispose(true);

            try
            {
                System.GC.SuppressFinalize(this);
            }
            catch (Exception) { }
        }

        protected virtual void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
            }

            // The request flag has to be set before the release call, which returns at once
            // without it.
            _DisconnectionRequested = true;
            ReleaseComponentFromMemory();
        }
        
        /// <summary>
        /// Returns false and changes nothing when a Visible set is in progress or no disconnection
        /// was requested. Otherwise it drops all references and returns true, even when the release
        /// itself threw and the exception was only logged.
        /// </summary>
        protected bool ReleaseComponentFromMemory()
        {
            Logger.Debug(_ComponentClassName);

            bool bReleased = false;
            int iPid = -1;
            string strProgId = string.Empty;

            // This check comes before the request flag is cleared, so a Dispose made during a
            // Visible set stays pending.
            if (this._VisibleInAction == true) return false;

            if (this._DisconnectionRequested == false) return false;
            else this._DisconnectionRequested = false;

            try
            {
                // Without a recorded ProgId the object is always released. With one, it is
                // released only when a running process matches the registered file.
                bool bReleaseComObject = true;

                if (!string.IsNullOrEmpty(_ComponentProgId))
                {
                    bReleaseComObject = false;

                    strProgId = _ComponentProgId;
                    if (!string.IsNullOrEmpty(strProgId))
                        iPid = VB6Component.GetComponentPid(strProgId);

                    if (iPid != -1)
                        bReleaseComObject = true;
                }

                //if COMObject exists in memory
                try
                {
                    if (iPid != -1)
                    {
                        //DISPOZICIJE will raise an error here.. causing it to re-enter "BindingFlags.InvokeMethod!!
                        if (_VB6Control == null) 
			    bReleaseComObject = false;
                    }
                }
                catch (COMException ce)
                {
                    bReleaseComObject = false;
                    // The message is upper-cased before the test. Every other COMException is
                    // rethrown and ends up in the outer catch, where it is logged.
                    if (ce.Message.ToUpper().Contains("0X800706BA"))
                    {
                        // RPC Server is unavailable.. Ignore .. ?
                    }
                    else throw;
                }

                if (bReleaseComObject)
                {
                    if (_VB6Control != null)
                    {
                        // For a single-instance component, the pid is looked up again from the
                        // ProgId the component reports. When that lookup yields nothing, the
                        // earlier iPid is kept. CanMultiInstance is false when the call fails, so
                        // a failing component takes this path.
                        if (!CanMultiInstance)
                        {
                            strProgId = ProgId;
                            if (!string.IsNullOrEmpty(strProgId))
                                iPid = VB6Component.GetComponentPid(strProgId);
                        }

                        // The COM object is released before any process is killed.
                        CNetComFunctions.ReleaseX86ComLibrary(_VB6Control);

                        if (iPid != -1)
                        {
                            //Release using separate thread
                            int PidAsynch = iPid;
                            Thread notificationThread = new Thread(() =>
                                DoAsynchComponentRelease(PidAsynch));
                            // DoAsynchComponentRelease waits 100 ms and then terminates the
                            // process, so this method returns without waiting.
                            notificationThread.Start();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // These resets run whether the release succeeded, was skipped or threw.
            _VB6Control = null;
            _VB6DocType = null;
            _ComponentClassName = string.Empty;
            _ComponentProgId = string.Empty;
            _ComponentName = string.Empty;
            _Manager = null;

            bReleased = true;
            
            return bReleased;
        }
		
        /// <summary>
        /// Returns true only when the passed control is null. A COMException raised during the
        /// check is rethrown unless its message contains the tested text.
        /// </summary>
        private bool IsRPCServerUnavailable(dynamic _VB6Control)
        {
            bool bIsRPCServerUnavailable = false;
            //will raise an error here.. normally because RPC Server is unavailable.
            try
            {
                if (_VB6Control == null) bIsRPCServerUnavailable = true;
            }
            catch (COMException ce)
            {

                if (ce.Message.ToUpper().Contains("0x800706BA"))
                {
                    bIsRPCServerUnavailable = true;
                }
                else throw;
            }
            return bIsRPCServerUnavailable;
        }

        private void DoAsynchComponentRelease(int Pid)
        {
            try
            {
                // A pid of zero or less is ignored.
                if (Pid <= 0) return;

                //sleep for a short time
                System.Threading.Thread.Sleep(100);
                // IsProcessRunning gives null for a process that is gone, and TerminateProcess
                // ignores null.
                System.Diagnostics.Process p = IsProcessRunning(Pid);
                TerminateProcess(p);
            }
            catch (Exception ex)
            {
                // Exceptions are logged here, because this runs on its own thread and nothing else
                // would catch them.
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Does nothing for null or for a process that has already exited. A process named "vb6",
        /// in any letter case, is never killed.
        /// </summary>
        private void TerminateProcess(Process p)
        {
            if (p != null && !p.HasExited)
            {
                if (p.ProcessName.ToLower() != "vb6")
                    p.Kill();
            }
        }
	
        #endregion

        #region IComponent Interface
        
        public string Name
        {
            get
            {
                // The name comes from the cached field, not from the component, but it is returned
                // only while the object is valid and its type is known.
                if (!IsValidCOMObject())
                    return "";

                try
                {
                    if (_VB6DocType == null) return "";

                    return _ComponentName;
                }
                catch (COMException)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                    return "";
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return "";
                }
            }
            set
            {
                // CleanupZombieComponent needs a non-empty name. The value stored here is what
                // later lets a dead component be removed from the manager's collection.
                string strValue = "";

                if (!IsValidCOMObject())
                    return;

                strValue = value;

                if (_VB6DocType == null) return;

                try
                {
                    //If ComponentProgId is NOT available - initialize..
                    if (string.IsNullOrEmpty(_ComponentProgId))
                        _ComponentProgId = this.ProgId;

                    // The name is cached before the call to the component, so it stays set even if
                    // that call fails and the error is only logged.
                    _ComponentName = strValue;
                    _VB6DocType.InvokeMember(
                        "IMMComponent_Name",
                        System.Reflection.BindingFlags.SetProperty,
                        null,
                        _VB6Control,
                        new object[] { strValue });
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
            }
        }
        
        public string ProgId
        {
            // Read from the component on every call. Only COMException is caught, so any other
            // exception, such as a bad cast, reaches the caller.
            get
            {
                if (!IsValidCOMObject())
                {
                    return "";
                }
                else if (_VB6DocType == null) return "";

                try
                {
                    // http://stackoverflow.com/questions/1992199/c-sharp-error-ambiguous-invocation-using-dynamic-type
                    return (string)(_VB6DocType.InvokeMember(
                        "IMMComponent_ProgId",
                        System.Reflection.BindingFlags.GetProperty,
                        null,
                        _VB6Control,
                        null));
                }
                catch (COMException)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                    return "";
                }
            }
            // Assignments are ignored.
            set { }
        }
        
        public string Version
        {
            get
            {
                // Returns an empty string when the object is invalid or the type is unknown. A
                // COMException triggers cleanup, and any other error is logged.
                if (!IsValidCOMObject())
                {
                    return "";
                }

                try
                {
                    //If component was not found - ignore silently.. Usually indicates that component is not installed
                    if (_VB6DocType == null) return "";

                    return ((string)(_VB6DocType.InvokeMember(
                        "IMMComponent_Version",
                        System.Reflection.BindingFlags.GetProperty,
                        null,
                        _VB6Control,
                        null)));
                }
                catch (COMException)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                    return "";
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return "";
                }
            }
        }
        
        /// <summary>
        /// The ten arguments are passed in order. A COMException triggers cleanup and is swallowed,
        /// while any other exception reaches the caller.
        /// </summary>
        public void Execute(object varParameter1, object varParameter2, object varParameter3, object varParameter4, object varParameter5, object varParameter6, object varParameter7, object varParameter8, object varParameter9, object varParameter10)
        {
            Logger.Debug(_ComponentClassName);
            if (!IsValidCOMObject())
                return;

            //If component was not found - ignore silently.. Usually indicates that component is not installed
            if (_VB6DocType == null) return;

            try
            {
                _VB6DocType.InvokeMember(
                    "IMMComponent_Execute",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    _VB6Control,
                    new object[] {
                        varParameter1,
                        varParameter2,
                        varParameter3,
                        varParameter4,
                        varParameter5,
                        varParameter6,
                        varParameter7,
                        varParameter8,
                        varParameter9,
                        varParameter10
                        });
            }
            catch (COMException)
            {
                CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                return;
            }

        }
        
        public bool Close()
        {
            Logger.Debug(_ComponentClassName);
            // Returns true when there is nothing to stop. Otherwise it returns the component's own
            // result, and any failure, including a null result that cannot be cast, gives false.
            if (!IsValidCOMObject())
            {
                return true;
            }

            try
            {
                if (_VB6DocType == null) return true;

                return ((bool)(_VB6DocType.InvokeMember(
                    "IMMComponent_Stop",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    _VB6Control,
                    null)));
            }
            catch (COMException)
            {
                CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                return false;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                return false;
            }
        }
        
        public bool Visible
        {
            get
            {
                // Gives false when the object is invalid, the type is unknown or the call fails.
                if (!IsValidCOMObject())
                {
                    return false;
                }

                try
                {
                    if (_VB6DocType == null) return false;

                    return ((bool)(_VB6DocType.InvokeMember(
                        "IMMComponent_Visible",
                        System.Reflection.BindingFlags.GetProperty,
                        null,
                        _VB6Control,
                        null)));
                }
                catch (COMException)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                    return false;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return false;
                }
            }
            // Unlike the getter, this setter skips IsValidCOMObject and checks only the type.
            set
            {
                bool bValue = value;

                //If component was not found - ignore silently.. Usually indicates that component is not installed
                if (_VB6DocType == null) return;

                //Indicate that we are in the process of making the control visible
                _VisibleInAction = true;

                try
                {
                    _VB6DocType.InvokeMember(
                        "IMMComponent_Visible",
                        System.Reflection.BindingFlags.SetProperty,
                        null,
                        _VB6Control,
                        new object[] { bValue });
                }
                catch (COMException)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
  
                // Both catches swallow their exceptions, so the flag is always cleared here.
                _VisibleInAction = false;

            }
        }

        /// <summary>
        /// The ref arguments are copied into a new array, and nothing copies them back, so changes
        /// the component makes to them do not reach the caller's variables.
        /// </summary>
        public void OnEvent(ManagerEvent managerEvent,
            ref object pvarEvent1,
            ref object pvarEvent2,
            ref object pvarEvent3,
            ref object pvarEvent4,
            ref object pvarEvent5,
            ref object pvarEvent6,
            ref object pvarEvent7,
            ref object pvarEvent8,
            ref object pvarEvent9,
            ref object pvarEvent10)
        {
            try
            {
                Logger.Debug(_ComponentClassName + ", Event: "
                    + managerEvent.ToString() + ", "
                    + Events.GetParametersString(pvarEvent1, pvarEvent2, pvarEvent3, pvarEvent4, pvarEvent5, pvarEvent6, pvarEvent7
                    , pvarEvent8, pvarEvent9, pvarEvent10));

                // The parameters are logged before the validity check, so events sent to a dead
                // component are still recorded.
                if (!IsValidCOMObject())
                    return;

                //If component was not found - ignore silently
                if (_VB6DocType == null) return; 

                try
                {
                    _VB6DocType.InvokeMember(
                        "IMMComponent_OnEvent",
                        System.Reflection.BindingFlags.InvokeMethod,
                        null,
                        _VB6Control,
                        new object[] { 
                        managerEvent,
                        pvarEvent1,
                        pvarEvent2,
                        pvarEvent3,
                        pvarEvent4,
                        pvarEvent5,
                        pvarEvent6,
                        pvarEvent7,
                        pvarEvent8,
                        pvarEvent9,
                        pvarEvent10
                        });
                }
                catch (COMException)
                {
                    // A COMException triggers cleanup and returns normally. The outer catch logs
                    // any other exception and rethrows it.
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                throw;
            }
        }
        
        /// <summary>
        /// There is no IsValidCOMObject check here. A null result gives 0, and a result that is not
        /// an Int32 fails the cast, which is logged and also gives 0.
        /// </summary>
        public Int32 hWnd
        {
            get
            {
                int lHWnd = 0;

                try
                {
                    if (_VB6DocType == null) return 0;

                    object lHWndObj = _VB6DocType.InvokeMember(
                        "IMMComponent_hWnd",
                        System.Reflection.BindingFlags.GetProperty,
                        null,
                        _VB6Control,
                        null);

                    if (lHWndObj != null)
                        lHWnd = (Int32)lHWndObj;


                    return lHWnd;
                }
                catch (COMException)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                    return 0;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return 0;
                }
            }
        }
        
        /// <summary>
        /// Null after a release, because ReleaseComponentFromMemory clears the field.
        /// </summary>
        public INetManager Manager 
            { get { return _Manager; } }
        
        public Object Object
        {
            get
            {
                // Returns whatever object the component exposes, or null when the object is
                // invalid, the type is unknown or the call fails.
                if (!IsValidCOMObject())
                {
                    return null;
                }

                try
                {
                    if (_VB6DocType == null) return null;

                    Object oVB6Object = null;

                    oVB6Object = _VB6DocType.InvokeMember(
                        "IMMComponent_Object",
                        System.Reflection.BindingFlags.GetProperty,
                        null,
                        _VB6Control,
                        null);

                    return oVB6Object;
                }
                catch (COMException)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                    return null;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return null;
                }

            }
        }
        
        public bool CanMultiInstance
        {
            get
            {
                // False on every failure path. ReleaseComponentFromMemory reads this value to
                // choose how to look up the pid.
                if (!IsValidCOMObject())
                {
                    return false;
                }

                try
                {
                    if (_VB6DocType == null) return false;

                    return (Boolean)(_VB6DocType.InvokeMember(
                        "IMMComponent_CanMultiInstance",
                        System.Reflection.BindingFlags.GetProperty,
                        null,
                        _VB6Control,
                        null));
                }
                catch (COMException)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                    return false;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                    return false;
                }
            }
        }
        
        /// <summary>
        /// NetStorage and ReadOptions are not passed on; the component receives one null argument.
        /// A COMException triggers cleanup, and other exceptions reach the caller.
        /// </summary>
        public void ReadProperties(INetStorage NetStorage, eLayoutOptions ReadOptions)
        {
            Logger.Debug(_ComponentClassName);
            if (!IsValidCOMObject())
                return;

            //If component was not found - ignore silently.. Usually indicates that component is not installed
            if (_VB6DocType == null) return;

            try
            {
                _VB6DocType.InvokeMember(
                    "IMMComponent_ReadProperties",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    _VB6Control,
                    new object[] { null });
            }
            catch (COMException)
            {
                CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
            }

        }
        
        /// <summary>
        /// As with ReadProperties, the component receives one null argument instead of the storage
        /// and the options.
        /// </summary>
        public void WriteProperties(INetStorage NetStorage, eLayoutOptions WriteOptions)
        {
            Logger.Debug(_ComponentClassName);
            if (!IsValidCOMObject())
                return;

            //If component was not found - ignore silently.. Usually indicates that component is not installed
            if (_VB6DocType == null) return;

            try
            {
                _VB6DocType.InvokeMember(
                    "IMMComponent_WriteProperties",
                    System.Reflection.BindingFlags.InvokeMethod,
                    null,
                    _VB6Control,
                    new object[] { null });
            }
            catch (COMException)
            {
                CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
            }

        }
        #endregion


        #region Misc Methods
        
        /// <summary>
        /// True when the current Windows identity belongs to the built-in Administrators role.
        /// </summary>
        private static bool IsAdministrator()
        {
            WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Find the COM Registration for the text based progID. Return the Uri component.
        /// </summary>
        /// <param name="strProgID"></param>
        /// <returns></returns>
        private static string GetAutomationFactoryLocation(string strProgID)
        {
            string strCodeBase;
            string strGuid;

            //first get the guid from the progid
            strGuid = CNet64BitComActivator.FindGuidFromProgID(strProgID);

            //then look it up by the GUID in the Wow6432Node
            strCodeBase = CNet64BitComActivator.FindGuidCodeBase(strGuid);

            System.Uri xCodeBase = new Uri(strCodeBase);

            return xCodeBase.LocalPath;
        }
        
        /// <summary>
        /// Returns true only when both the control and its type are obtained, and only then records
        /// the pid. If the type lookup fails, the control stays set but false is returned.
        /// </summary>
        public bool CreateExe()
        {
            Logger.Debug(_ComponentClassName);

            bool bCreated = false;

            if (string.IsNullOrEmpty(_ComponentClassName)) return false;

            try
            {
                _VB6Control = CNetComFunctions.CreateActiveXExe(_ComponentClassName);

            }
            catch (Exception ex)
            {
                // A creation error is logged and treated as "not created"; the null check below
                // reports it.
                Logger.Error(ex);
            }

            if (_VB6Control == null)
            {
                Logger.Error(string.Format("VB6Control({0}) not created", _ComponentClassName));
            }
            else
            {
                Logger.Info(string.Format("VB6Control({0}) created", _ComponentClassName));
                _VB6DocType = Type.GetTypeFromProgID(_ComponentClassName);
                if (_VB6DocType != null)
                {
                    Logger.Info(string.Format("GetTypeFromProgID - VB6Control({0}) succeeded", _ComponentClassName));
                    // The pid is found by matching the process name against the registered file
                    // name, so with several matching processes it may not be this instance's
                    // process.
                    _Pid = VB6Component.GetComponentPid(_ComponentClassName);
                    bCreated = true;
                }
            }

            return bCreated;
        }
        
        /// <summary>
        /// The pid returned through lPID is discarded, so _Pid keeps its earlier value and the
        /// process check in IsValidCOMObject stays off for a new object. Exceptions from the
        /// creation call reach the caller.
        /// </summary>
        public bool CreateDll()
        {
            Logger.Debug(_ComponentClassName);

            bool bCreated = false;
            System.Int32 lPID;

            if (string.IsNullOrEmpty(_ComponentClassName)) return bCreated;

            _VB6Control = CNetComFunctions.CreateX86ComLibrary(_ComponentClassName, out lPID);
            
            if (_VB6Control == null) return bCreated;

            _VB6DocType = Type.GetTypeFromProgID(_ComponentClassName);

            if (_VB6DocType == null) return bCreated;

            bCreated = true;

            return bCreated;
        }
        
        /// <summary>
        /// Needs the control, the type and the manager, and returns false if any of them is
        /// missing. A COMException triggers cleanup and returns false, while other exceptions reach
        /// the caller.
        /// </summary>
        public bool Configure()
        {
            Logger.Debug(_ComponentClassName);

            bool bConfigured = false;

            if (_VB6Control == null) 
                return bConfigured;

            if (_VB6DocType == null) return bConfigured;

            if (_Manager == null) return bConfigured;


            try
            {
                _VB6DocType.InvokeMember("IMMComponent_Manager",
                System.Reflection.BindingFlags.SetProperty,
                null,
                _VB6Control,
                new object[] { _Manager });

                bConfigured = true;
            }
            catch (COMException)
            {
                CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                return bConfigured;
            }
            
            return bConfigured;

        }

        #region COM Helpers
        /// <summary>
        /// When a recorded pid no longer belongs to a running process, it clears the pid, control
        /// and type and returns false. Otherwise the object counts as valid exactly when the
        /// control is not null.
        /// </summary>
        private bool IsValidCOMObject()
        {
            bool bIsValidCOMObject = false;
            bool bCleanupZombieComponent = false;
            try
            {
                //check PID on every call
                if (_Pid != 0)
                {
                    System.Diagnostics.Process p = IsProcessRunning(_Pid);
                    if (p == null)
                    {
                        // The pid is cleared before cleanup, so CleanupZombieComponent finds it at
                        // zero and skips killing a process that is already gone.
                        _Pid = 0;
                        _VB6Control = null;
                        _VB6DocType = null;
                        bCleanupZombieComponent = true;

                        return bIsValidCOMObject;
                    }
                }
                //Valid if control object is not nothing
                if (_VB6Control != null) bIsValidCOMObject = true;
            }
            catch (COMException)
            {
                bCleanupZombieComponent = true;
            }
            finally
            {
                // The finally also runs after the early return above, so the dead-process case
                // always reaches cleanup.
                if (bCleanupZombieComponent)
                {
                    CleanupZombieComponent(this._ComponentClassName, this._ComponentName, this._Pid);
                }
            }
            return bIsValidCOMObject;
        }

        /// <summary>
        /// Resolves a name only when the component's GUID is registered in the Wow6432Node. The
        /// result is the lower-case file name, or empty when the ProgId is empty or cannot be
        /// resolved.
        /// </summary>
        private static string GetComponentFilename(string ProgId)
        {
            string strfilename = string.Empty;
            if (string.IsNullOrEmpty(ProgId))
                return strfilename;

            //Use COM Registry to find 
            string strGuid = CNet64BitComActivator.FindGuidFromProgID(ProgId);
            if (!string.IsNullOrEmpty(strGuid))
            {
                if (CNet64BitComActivator.IsGuidExistsInWow6432Node(strGuid))
                    strfilename = CNet64BitComActivator.FindGuidCodeBase(strGuid);
            }

            //If registry entry (or guid file) can't be found - invalid ProgId was passed.. or Component not registered
            if (string.IsNullOrEmpty(strfilename))
                return strfilename;

            // For example, a code base "C:\Apps\Comp.EXE" becomes "comp.exe".
            strfilename = System.IO.Path.GetFileName(strfilename);
            strfilename = strfilename.ToLower();

            return strfilename;
        }
        
        /// <summary>
        /// Returns -1 when the file is unknown or no process matches. Matching is by exact name: the
        /// first process whose lower-case name equals the file name without extension wins. For example, process
        /// "comp" matches file "comp.exe".
        /// </summary>
        public static Int32 GetComponentPid(string strProgId)
        {
            Int32 PID = -1;

            string strfilename = GetComponentFilename(strProgId);
            if (string.IsNullOrEmpty(strfilename))
                return PID;

            //Search all processes for a matching module name
            Process[] processList = Process.GetProcesses();
            foreach (Process theprocess in processList)
            {
                string strtemp = theprocess.ProcessName;

                strtemp = strtemp.ToLower();
                // Compares against the lower-cased process name. GetProcesses returns processes in
                // no fixed order, so when several match, which one is found first is not defined.
                if (System.IO.Path.GetFileNameWithoutExtension(strfilename) == strtemp)
                {
                    PID = theprocess.Id;
                    break;
                }
            }
            return PID;
        }
        
        /// <summary>
        /// Returns null when no process has this id, because GetProcessById throws in that case. A
        /// returned process may have exited since, which TerminateProcess checks.
        /// </summary>
        public static Process IsProcessRunning(Int32 ProcessId)
        {
            Process p = null;
            try
            {
                p = Process.GetProcessById(ProcessId);
            }
            catch (System.InvalidOperationException)
            {
                //process dead
                return p;
            }
            catch (ArgumentException)
            {
                //process dead
                return p;
            }
            return p;
        }
        
        /// <summary>
        /// Does nothing and returns false unless the manager, ProgId and name are all present, so
        /// the references are kept in that case. Callers pass the class name as ProgId.
        /// </summary>
        private bool CleanupZombieComponent(string ProgId, string Name, int Pid)
        {
            bool bCleanupZombieComponent = false;

            if (_Manager == null) return bCleanupZombieComponent;

            if (string.IsNullOrEmpty(ProgId)) return bCleanupZombieComponent;
            if (string.IsNullOrEmpty(Name)) return bCleanupZombieComponent;

            //remove from TaskPane
            if (_Manager.Components.Count() > 0)
            {
                object ovarKey = Name;
                try
                {
                    // Remove runs with ReleaseAtRemove off, and the finally sets it back to true
                    // even if Remove throws.
                    _Manager.Components.ReleaseAtRemove = false;
                    _Manager.Components.Remove(ref ovarKey);
                }
                finally
                {
                    _Manager.Components.ReleaseAtRemove = true;
                }
            }

            //Shut down the process if still running
            if (_Pid > 0)
            {
                // The kill uses the _Pid field, not the Pid argument. The argument is only logged.
                System.Diagnostics.Process p = IsProcessRunning(_Pid);
                TerminateProcess(p);
            }

            // Dropping these makes IsValidCOMObject report the object invalid from now on.
            _VB6DocType = null;
            _VB6Control = null;

            //logging
            Logger.Text("", false);
            Logger.Warn(string.Format("CleanupZombieComponent = ProgID: {0} => Name: {1}, Pid: {2}", ProgId, Name, Pid));
            Logger.Text("", false);

            bCleanupZombieComponent = true;

            return bCleanupZombieComponent;
        }

        #endregion
        
        #endregion
    }
}
