/*
 * Hosts one external pane component that is loaded on demand. Create first checks a license for
 * some ProgIds, then reads mpNetComponents.xml to learn the CPU type, class name and location.
 * CreateComponent then builds the inner object in one of three ways: in-process for x64, inside a
 * separately started hoster process for enveloped x64 components, or as an x86 COM object. Almost
 * every public member forwards to that object, either through IComponentInterface directly or by
 * reflection with InvokeMember, switching on Cpu. Before a successful Create, and after Dispose or
 * a failed process check clears Component, these members return defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using XtremeDockingPane;
using mpNetDispatch;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;
using System.Diagnostics;
using System.Linq;

namespace lorbeVio
{
    /// <summary>
    /// Adapts calls from the pane container to the inner component according to Cpu. Members that
    /// switch on Cpu take no action for xUnknown.
    /// </summary>
    public class CNetPaneComponentBase : ComponentBase
    {
        internal const string ClassId = "39963E65-4B4B-44D4-8D30-6C446237E8E9";

        /// <summary>
        /// Passed to CreateComponent, which gives it to chart components and to each LoadFormat
        /// call.
        /// </summary>
        public eControlType ControlType { get; set; } = 0;

        /// <summary>
        /// Stays null until CreateComponent gets an object back. Dispose and
        /// IsComponentProcessRunning set it to null again, and every forwarding member tests it
        /// before use.
        /// </summary>
        private IComponentInterface? Component { get; set; } = null;

        /// <summary>
        /// Filled by GetCpuModeFromProgId from the matching ClassName element. It is used as the
        /// type name for CreateInstanceFromAndUnwrap or for the x86 COM class, and it keeps its
        /// earlier value when the element is missing or empty.
        /// </summary>
        private string _strClassName = string.Empty;
        /// <summary>
        /// Assembly path from the matching Location element; a bare file name is placed under
        /// RegistryItem.BinariesPath. Only the in-process x64 branch loads from it.
        /// </summary>
        private string _strLocation = string.Empty;

        /// <summary>
        /// Receives the process id from CreateX86ComLibrary; -1 means it is not known.
        /// </summary>
        private int _pid = -1;

        /// <summary>
        /// Replaced by the constructor's title and applied to chart components during creation. The
        /// Title setter updates it only while a component exists and Cpu is x86 or x64.
        /// </summary>
        private string _Title = "TestPane";

        /// <summary>
        /// Assigned in Create from the configuration before creation starts. CreateComponent and
        /// all the forwarding switches branch on it, so with xUnknown nothing is created.
        /// </summary>
        public netCpuType Cpu { get; set; } = netCpuType.xUnknown;
        /// <summary>
        /// Rows and Columns are handed to a chart component as Create(Columns, Rows), columns
        /// first.
        /// </summary>
        public int Rows { get; set; } = -1;
        public int Columns { get; set; } = -1;

        /// <summary>
        /// Makes Dispose run its cleanup only once; a second call returns immediately.
        /// </summary>
        private bool _bDisposed = false;

        /// <summary>
        /// Only stores settings; no component exists until Create is called. The title given here
        /// always replaces the field's initial value and is "Not set" when omitted.
        /// </summary>
        public CNetPaneComponentBase(
            ref INetManager manager,
            int iRows,
            int iColumns,
            eControlType controlType,
            string name,
            string progId,
            string strTitle = "Not set")
        {
            Manager = manager;

            Rows = iRows;
            Columns = iColumns;
            ControlType = controlType;

            ProgId = progId;
            // Component is still null at this point, so the Name setter only sets the base name.
            Name = name;
            _Title = strTitle;
        }

        /// <summary>
        /// Searches every NetComponent element for one whose ProgID matches strProgId, ignoring
        /// case, and returns its CPU type. As a side effect it fills _strClassName and
        /// _strLocation. An empty strProgId returns xUnknown without reading the file. A blank
        /// config path or a missing file throws, and Create catches that.
        /// </summary>
        private netCpuType GetCpuModeFromProgId(string strProgId)
        {
            netCpuType result = netCpuType.xUnknown;

            XDocument? xmlDoc = null;
            string? xmlDocFileName = string.Empty;

            if (string.IsNullOrEmpty(strProgId))
                return result;

            // The configuration folder comes from RegistryItem.ConfigDefaultPath, and the file
            // name mpNetComponents.xml is appended to it.
            var strConfigPath = RegistryItem.ConfigDefaultPath;

            if (string.IsNullOrWhiteSpace(strConfigPath))
                throw new ArgumentNullException("ConfigPath");

            xmlDocFileName = Path.Combine(strConfigPath, "mpNetComponents.xml");
            
            if (!File.Exists(xmlDocFileName))
                throw new FileNotFoundException(@"Configuration file not found.", xmlDocFileName);

            // Load settings from file
            xmlDoc = XDocument.Load(xmlDocFileName);

            if (xmlDoc == null)
                throw new NullReferenceException(@"IsNETComponent: xmlDoc reference null.");

            var vComponents = from iComponents in xmlDoc.Descendants("NetComponent") select iComponents;

            if (vComponents == null)
                throw new NullReferenceException(@"IsNETComponent: vComponents reference null.");

            foreach (var ixmlElement in vComponents)
            {
                // Check for empty ProgID in xmlElement
                var strWkProgId = ixmlElement.Element("ProgID")!.Value;

                if (!string.IsNullOrWhiteSpace(strWkProgId))
                {
                    // Compare ProgId
                    if (string.Equals(strWkProgId.ToLower(), strProgId.ToLower()))
                    {
                        // CPU
                        if (ixmlElement.Elements("Cpu").Any())
                        {
                            var strCpuValue = ixmlElement.Element("Cpu")!.Value;

                            if (!string.IsNullOrEmpty(strCpuValue))
                                switch (strCpuValue.ToLower())
                                {
                                    case "x64":
                                        result = netCpuType.x64;
                                        break;
                                    case "x32":
                                        result = netCpuType.x86;
                                        break;
                                }
                        }

                        // Main Class Name
                        if (ixmlElement.Elements("ClassName").Any())
                        {
                            var strClassNameValue = ixmlElement.Element("ClassName")!.Value;

                            if (!string.IsNullOrEmpty(strClassNameValue))
                                _strClassName = strClassNameValue;
                        }

                        // Location
                        if (ixmlElement.Elements("Location").Any())
                        {
                            var strLocationValue = ixmlElement.Element("Location")!.Value;

                            if (!string.IsNullOrEmpty(strLocationValue))
                                _strLocation = strLocationValue;

                            // Check if the file Name is not included in the location
                            if (Path.GetFileName(_strLocation) == _strLocation)
                            {
                                _strLocation = Path.Combine(RegistryItem.BinariesPath, _strLocation);
                            }
                        }

                        // The loop stops at the first matching entry that supplied a CPU, class
                        // name and location. Otherwise it keeps scanning, and later matching
                        // entries can overwrite the values found so far.
                        if (result != netCpuType.xUnknown && !string.IsNullOrEmpty(_strClassName)
                                                               && !string.IsNullOrEmpty(_strLocation))
                        {
                            break;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Builds Component according to Cpu, then initializes and configures it. Returns true once
        /// a component exists and Initialize succeeded. Returns false if nothing was created,
        /// Initialize failed or anything threw. strCOMProgId carries the configured class name, not
        /// the ProgId.
        /// </summary>
        private bool CreateComponent(string progId, string strCOMProgId, string strLocation,
            eControlType controlType = eControlType.Unknown)
        {
            bool result = false;

            bool envelopRequired = false;

            int envelopPid = -1;

            try
            {
                switch (Cpu)
                {
                    case netCpuType.x64:
                        // Software developer envelope code
                        envelopRequired = Convert.ToBoolean(NetEnvelopHosters.IsEnvelopRequiredFromProgId(progId));
                        if (envelopRequired)
                        {
                            string componetAssemblyFileName = NetEnvelopHosters.GetComponentAssemblyFileName(progId);
                            string componetAssemblyClassName = NetEnvelopHosters.GetComponentAssemblyClassName(componetAssemblyFileName);

                            ProcessStartInfo processStartInfo = new ProcessStartInfo();
                            Process? hosterProcess = null;

                            processStartInfo.FileName = Path.Combine(XMLUse.Current.ProgramPath,
                                @"mpNetComponentHoster.exe");

                            // Starts mpNetComponentHoster.exe from XMLUse.Current.ProgramPath.
                            // WaitForInputIdle then blocks until that process is waiting for
                            // input, before the automation object is requested from it.
                            hosterProcess = Process.Start(processStartInfo);

                            hosterProcess.WaitForInputIdle();

                            // Connects to the running hoster through its automation ProgId. If the
                            // object is not an INetApplicationHoster, Component stays null and the
                            // method returns false without logging an error.
                            if (CNetComFunctions.CreateActiveXExe(@"mpNetComponentHoster.Application") is INetApplicationHoster hoster)
                            {
                                // Keeps the hoster's process id so the catch block can pass it to
                                // CleanZombie when creation fails later.
                                envelopPid = hoster.Pid;
                                Component = hoster.CreateTabbedComponentInstance(progId, Name, componetAssemblyFileName,
                                    componetAssemblyClassName, Manager);
                            }
                            // End of software developer envelope code
                        }
                        else
                            Component =
                                (IComponentInterface?)AppDomain.CurrentDomain.CreateInstanceFromAndUnwrap(strLocation,
                                    strCOMProgId);
                        break;
                    case netCpuType.x86:
                        // x86 components are created out of process through CreateCOMObject, which
                        // also records _pid.
                        Component = CreateCOMObject(strCOMProgId);
                        break;
                }

                if (Component != null)
                {
                    // Creation suceeded
                    Logger.Info($@"<CreateCOMComponent> CreateCOMObject({strCOMProgId}) succeeded");

                    // Initialize
                    bool flag = true;
                    // Enveloped components skip Initialize and the Name assignment below, because
                    // the hoster already received Manager, progId and Name in
                    // CreateTabbedComponentInstance.
                    if (!envelopRequired) 
                        flag = Component.Initialize(Manager, progId);

                    if (flag) //true if succeeded
                        Logger.Info($@"<CreateCOMComponent> Initialize({progId}) succeeded");
                    else
                    {
                        // Turns off error message boxes while the failed Initialize is logged,
                        // then restores the previous setting, so the user sees no dialog for this
                        // case.
                        bool oldShowMessageBoxOnErrors = Logger.showMessageBoxOnErrors;

                        Logger.showMessageBoxOnErrors = false;

                        Logger.Error($@"<CreateCOMComponent> Initialize({progId}) failed");

                        Logger.showMessageBoxOnErrors = oldShowMessageBoxOnErrors;

                        // Returns false while Component is still set to the object that failed
                        // initialization.
                        return false;
                    }

                    // Name
                    if (!envelopRequired)
                        Component.Name = Name;

                    Logger.Info($@"<CreateCOMComponent> Name({Name}) succeeded");

                    // Create Multi
                    if (Component is IChartComponentInterface chartComponentInterface1)
                    {
                        chartComponentInterface1.ControlType = controlType;
                        chartComponentInterface1.Create(Columns, Rows);
                        Logger.Info(@"CreateMultiChartCOMComponent = [Create] Completed.");

                        chartComponentInterface1.Title = _Title;
                        Logger.Info($@"CreateMultiChartCOMComponent = [Create] Title = {_Title}.");

                        // LoadFormat
                        result = chartComponentInterface1.LoadFormat(controlType, "");
                        Logger.Info($@"<CreateCOMComponent> LoadFormat: {result}");
                    }
                    if (Component is IWaterfallComponentInterface waterfallComponentInterface)
                    {
                        // LoadFormat
                        result = waterfallComponentInterface.LoadFormat(controlType, "");
                        Logger.Info($@"<CreateCOMComponent> LoadFormat: {result}");
                    }
                    if (Component is IGPSViewerComponentInterface gpsViewerComponentInterface2)
                    {
                        // LoadFormat
                        result = gpsViewerComponentInterface2.LoadFormat(controlType, "");
                        Logger.Info($@"<CreateCOMComponent> LoadFormat: {result}");
                    }

                    // The LoadFormat results are only logged; reaching this point always gives
                    // true.
                    result = true;
                }
            }
            catch (Exception exception)
            {
                // Any exception is logged, shown to the user together with the class name, and
                // then CleanZombie is called with envelopPid. envelopPid is still -1 unless a
                // hoster had connected.
                Logger.Error(exception, 240, nameof(CreateComponent));

                MessageBox.Show(@"Could not load " + strCOMProgId + ":\r\n" + exception);

                NetEnvelopHosters.CleanZombie(envelopPid);
            }

            return result;
        }

        /// <summary>
        /// Hides the base Name. The getter prefers the component's own name and falls back to the
        /// base name when there is no component or its name is empty. The setter updates both.
        /// </summary>
        public string Name
        {
            // Get the component object's friendly name - this is separate from the target collection object
            get
            {
                var strReturn = string.Empty;

                if (Component != null)
                    strReturn = Component.Name;

                if (string.IsNullOrEmpty(strReturn))
                    strReturn = base.Name;

                return strReturn;
            }
            // Set the component object's friendly name - this is separate from the target collection object
            // Everytime a Pane component is created, we set the Name in the data to match the container name
            set
            {
                // Set the base object's name
                base.Name = value;

                if (Component != null)
                    Component.Name = value;
            }
        }

        // Retrieve a Component object from the assembly
        // All Component Panes will have a separate instance of a Component object
        public override bool Create()
        {
            try
            {
                // See if geometry editor is licensed, if not, don't create window
                if (ProgId == @"mp_soa_editor_geometry.application")
                {
                    if (!Manager.IsLicensed(3))
                    {
                        Logger.Info(@"Geometry editor is not licensed, cancel creation");
                        MessageBox.Show(@"Geometry editor is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                // See if reports is licensed, if not, don't create window
                else if (ProgId == @"mp_soa_quickreport.application")
                {
                    if (!Manager.IsLicensed(26))
                    {
                        Logger.Info(@"Reporting is not licensed, cancel creation");
                        MessageBox.Show(@"Reporting is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                // See if Shaker Qualification is licensed, if not, don't create window
                else if (ProgId == @"mp_soa_shakerqualification.application")
                {
                    if (!Manager.IsLicensed(78))
                    {
                        Logger.Info(@"Shaker Qualification is not licensed, cancel creation");
                        MessageBox.Show(@"Shaker Qualification is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                else if (ProgId == @"mp_soa_ui_nyquist.application")
                {
                    if (!Manager.IsLicensed(1))
                    {
                        Logger.Info(@"Nyquist is not licensed, cancel creation");
                        MessageBox.Show(@"Nyquist pane is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                else if (ProgId == @"mp_soa_ui_animation.application")
                {
                    if (!Manager.IsLicensed(2))
                    {
                        Logger.Info(@"Animation is not licensed, cancel creation");
                        MessageBox.Show(@"Animation pane is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                else if (ProgId == @"mp_balancingtool.application")
                {
                    if (!Manager.IsLicensed(74))
                    {
                        Logger.Info(@"Balancing is not licensed, cancel creation");
                        MessageBox.Show(@"Balancing is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                else if (ProgId == @"mp_soa_ui_rpmextractor.application")
                {
                    // RPM extraction is refused only when both features are missing; either one is
                    // enough.
                    if (!Manager.IsLicensed(8) && !Manager.IsLicensed(33))
                    {
                        Logger.Info(@"RPM Extration is not licensed, cancel creation");
                        MessageBox.Show(@"RPM Extration is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                // Impedance Tube licensing
                else if (ProgId == @"mp_impedancetube.application")
                {
                    if (!Manager.IsLicensed(81))
                    {
                        Logger.Info(@"Impedance Tube is not licensed, cancel creation");
                        MessageBox.Show(@"Impedance Tube is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }
                //GPS Viewer licensing
                else if (ProgId == @"mp_soa_ui_gpsviewer.application")
                {
                    if (!Manager.IsLicensed(82))
                    {
                        Logger.Info(@"GPS Viewer is not licensed, cancel creation");
                        MessageBox.Show(@"GPS Viewer is not licensed on this computer!", @"Missing license feature", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                }

                // Must come before CreateComponent: it sets Cpu, which CreateComponent switches
                // on, and it fills the class name and location passed next.
                Cpu = GetCpuModeFromProgId(ProgId);

                return CreateComponent(ProgId, _strClassName, _strLocation, ControlType);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 372, nameof(Create));
                return false;
            }
        }

        /////////////////////////////////////////////////////////////////////////////////
        #region Component Property Set Wrappers - Access Component directly using reflection calls
        /////////////////////////////////////////////////////////////////////////////////

        // Set Component View title
        public string Title
        {
            // Reads the component's Title property by reflection for both x86 and x64. With no
            // component or an unknown Cpu it returns an empty string.
            get
            {
                var strReturn = string.Empty;

                if (Component == null)
                    return strReturn;

                // Proper cast to new ComponentBase type
                switch (Cpu)
                {
                    case netCpuType.x86:
                    case netCpuType.x64:
                        Type? t = Component.GetType();

                        if (t != null)
                            if (Component != null)
                                strReturn = (string)t.InvokeMember("Title", BindingFlags.GetProperty, null,
                                    Component,
                                    null);

                        break;
                }

                return strReturn;
            }

            // Sends the title to the component by reflection and caches it in _Title. With no
            // component or an unknown Cpu it does nothing, not even caching.
            set
            {
                if (Component == null)
                    return;

                // Proper cast to new ComponentBase type
                switch (Cpu)
                {
                    case netCpuType.x86:
                    case netCpuType.x64:
                        _Title = value;

                        Type? t = Component.GetType();

                        if (t != null)
                            if (Component != null)
                                t.InvokeMember("Title", BindingFlags.SetProperty, null, Component, new object[] { value });

                        break;
                }
            }
        }

        // We need to duplicate the execute procedure because we are calling a separate standard component
        // with a specific interface and a separate manager object used in that manager.
        public new void Execute(
            object varParameter1,
            object varParameter2,
            object varParameter3,
            object varParameter4,
            object varParameter5,
            object varParameter6,
            object varParameter7,
            object varParameter8,
            object varParameter9,
            object varParameter10)
        {
            try
            {
                if (Component == null)
                    return;

                Component.Execute(varParameter1, varParameter2, varParameter3, varParameter4, varParameter5,
                    varParameter6, varParameter7, varParameter8, varParameter9, varParameter10);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 452, nameof(Execute));
            }
        }

        // Close whatever 
        public new bool Close()
        {
            bool fRetVal = false;
            if (Manager == null)
                return fRetVal;

            // A nested call made while a close is running returns false at once. The finally block
            // clears the flag on every exit path.
            if (_closingInProgress)
                return fRetVal;

            _closingInProgress = true;

            try
            {
                Type? t = null;

                if (Component == null)
                    return fRetVal;

                // Check if handel is still available
                var windowHandle = hWnd;

                if (windowHandle == 0)
                    return fRetVal;

                if (!NativeMethods.IsWindow(new System.IntPtr(windowHandle)))
                    return fRetVal;

                // Set to true in advance, so the x86 path counts as success even when its own
                // catch logs an error. An unknown Cpu also counts as success and goes on to
                // removal.
                fRetVal = true;

                // Proper cast to new ComponentBase type
                switch (Cpu)
                {
                    case netCpuType.x64:
                        fRetVal = Component.Close();
                        break;
                    case netCpuType.x86:
                        t = Component.GetType();
                        if (t != null)
                        {
                            try
                            {
                                // For viewer-type ProgIds, the page is found by Name in the
                                // viewers manager and closed through Manager.ClosePage by its
                                // handle. Other ProgIds get a reflection call to Close.
                                if (Convert.ToBoolean(Manager.IsViewersType(ProgId)))
                                {
                                    Pane? pnPane = Manager.Mainframe.ViewersManager.GetPage(Name);
                                    if (pnPane != null)
                                    {
                                        Manager.ClosePage(pnPane.Handle);
                                    }
                                }
                                else
                                {
                                    if (Component != null)
                                        t.InvokeMember("Close", BindingFlags.InvokeMethod, null, Component, null);
                                }
                            }
                            catch (Exception exception)
                            {
                                Logger.Error(Component != null ? Component.Name : string.Empty, exception);
                            }
                        }

                        break;
                }

                // Only the x64 path can set false here; in that case the entry stays in
                // Manager.Components.
                if (!fRetVal) return fRetVal;
                if (!string.IsNullOrEmpty(Name))
                {
                    object oKey = Name;

                    // Remove the pane from the component collection?? This will delete the pane!!
                    Manager.Components.Remove(ref oKey);
                }

                return fRetVal;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 541, nameof(Close));
                return true;
            }
            finally
            {
                _closingInProgress = false;
            }
        }
        /// <summary>
        /// Set only for the duration of Close.
        /// </summary>
        private bool _closingInProgress = false;

        // get visability
        public bool Visible
        {

            get
            {
                if (Component == null)
                    return true;

                try
                {
                    return true;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, 564, nameof(Visible));
                    return true;
                }
            }

            // The x64 path sets the property through the interface and the x86 path through
            // reflection. Any other Cpu returns without a change.
            set
            {
                if (Component == null)
                    return;

                switch (Cpu)
                {
                    case netCpuType.x64:
                        Component.Visible = value;
                        return;
                    case netCpuType.x86:
                        break;

                    default:
                        return;
                }

                Type? t = Component.GetType();

                if (t != null)
                    if (Component != null)
                        t.InvokeMember("Visible", BindingFlags.SetProperty, null, Component, new object[] { value });
            }
        }

        // Send an event to the component manager object in the component dialog
        public void OnEvent(ManagerEvent managerEvent, ref object pvarEvent1, ref object pvarEvent2,
            ref object pvarEvent3, ref object pvarEvent4, ref object pvarEvent5, ref object pvarEvent6,
            ref object pvarEvent7, ref object pvarEvent8, ref object pvarEvent9, ref object pvarEvent10)
        {
            try
            {
                Logger.Debug($"{_strClassName}, Event: {managerEvent.ToString()}, {Events.GetParametersString(pvarEvent1, pvarEvent2, pvarEvent3, pvarEvent4, pvarEvent5, pvarEvent6, pvarEvent7, pvarEvent8, pvarEvent9, pvarEvent10)}");
                Type? t = null;
                object fmx = Type.Missing;

                if (Component == null)
                    return;

                // Proper cast to new ComponentBase type
                switch (Cpu)
                {
                    case netCpuType.x64:
                        Component.OnEvent(managerEvent, ref pvarEvent1, ref pvarEvent2, ref pvarEvent3,
                            ref pvarEvent4, ref pvarEvent5, ref pvarEvent6, ref pvarEvent7, ref pvarEvent8,
                            ref pvarEvent9, ref pvarEvent10);
                        break;
                    case netCpuType.x86:
                        t = Component.GetType();

                        if (t != null)
                            if (Component != null)
                                t.InvokeMember("OnEvent", BindingFlags.InvokeMethod, null, Component,
                                    new[]
                                    {
                                        managerEvent, pvarEvent1, pvarEvent2, pvarEvent3, pvarEvent4, pvarEvent5,
                                        pvarEvent6,
                                        pvarEvent7, pvarEvent8, pvarEvent9, pvarEvent10
                                    });
                        break;
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 657, nameof(OnEvent));
                throw;
            }
        }

        // Get the window handle of the object dialog
        public int hWnd
        {
            get
            {
                int iReturn = 0;

                if (Component == null)
                    return iReturn;

                try
                {
                    // Proper cast to new ComponentBase type
                    switch (Cpu)
                    {
                        case netCpuType.x64:
                            iReturn = Component.hWnd;
                            break;
                        case netCpuType.x86:
                            Type? t = Component.GetType();

                            if (t != null)
                                if (Component != null)
                                    iReturn = (int)t.InvokeMember("hWnd", BindingFlags.GetProperty, null, Component, null);
                            break;
                    }

                    return iReturn;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, 693, nameof(hWnd));
                    return 0;
                }
            }
        }

        // Get the object
        public object? Object
        {
            get
            {
                object? objReturn = null;

                if (Component == null)
                    return objReturn;

                try
                {
                    // Proper cast to new ComponentBase type
                    switch (Cpu)
                    {
                        case netCpuType.x64:
                            objReturn = Component.Object;
                            break;
                        case netCpuType.x86:
                            Type? t = Component.GetType();
                            if (t != null)
                                if (Component != null)
                                    objReturn = t.InvokeMember("Object", BindingFlags.GetProperty, null, Component,
                                        null);
                            break;
                    }

                    return objReturn;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, 732, nameof(Object));
                    return null;
                }
            }
        }

        // Get multi instancing
        public bool CanMultiInstance
        {
            get
            {
                var blnReturn = false;

                if (Component == null)
                    return blnReturn;

                try
                {
                    // Proper cast to new ComponentBase type
                    switch (Cpu)
                    {
                        case netCpuType.x64:
                            blnReturn = Component.CanMultiInstance;
                            break;
                        case netCpuType.x86:
                            Type? t = Component.GetType();

                            if (t != null)
                                if (Component != null)
                                    blnReturn = (bool)t.InvokeMember("CanMultiInstance", BindingFlags.GetProperty, null,
                                        Component, null);
                            break;
                    }

                    return blnReturn;
                }
                catch (Exception exception)
                {
                    Logger.Error(exception, 772, nameof(CanMultiInstance));
                    return false;
                }
            }
        }

        // Set value display all
        public void SetValueDisplayAll()
        {
            try
            {
                if (Component == null)
                    return;
                ((IChartComponentInterface)Component).SetValueDisplayAll();
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 790, nameof(SetValueDisplayAll));
            }
        }

        // Set time format all
        public void SetTimeFormatAll(int timeFormat)
        {
            try
            {
                if (Component == null)
                    return;
                ((IChartComponentInterface)Component).SetTimeFormatAll(timeFormat);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 805, nameof(SetTimeFormatAll));
            }
        }

        // Apply Format
        public void ApplyFormat(INetStorage? netStorage = null)
        {
            try
            {
                if (Component == null)
                    return;

                // Proper cast to new ComponentBase type
                switch (Cpu)
                {
                    case netCpuType.x64:
                        ComponentApplyFormat(Component, netStorage);
                        break;
                    case netCpuType.x86:
                        Type? t = Component.GetType();
                        if (t != null)
                            if (Component != null)
                                t.InvokeMember("ApplyFormat", BindingFlags.InvokeMethod, null, Component,
                                    new object?[] { netStorage });
                        break;
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 835, nameof(ApplyFormat));
            }
        }

        // Read Properties
        public void ReadProperties(
            INetStorage NetStorage,
            eLayoutOptions ReadOptions)
        {
            if (Component == null)
                return;

            // Proper cast to new ComponentBase type
            switch (Cpu)
            {
                case netCpuType.x64:
                    Component.ReadProperties(NetStorage, ReadOptions);
                    break;
                case netCpuType.x86:
                    Type? t = Component.GetType();

                    if (t != null)
                        if (Component != null)
                            t.InvokeMember("ReadProperties", BindingFlags.InvokeMethod, null, Component,
                                new object[] { NetStorage, ReadOptions });

                    break;
            }
        }

        // Write Properties
        public void WriteProperties(
            INetStorage NetStorage,
            eLayoutOptions WriteOptions)
        {
            if (Component == null)
                return;

            // Proper cast to new ComponentBase type
            switch (Cpu)
            {
                case netCpuType.x64:
                    Component.WriteProperties(NetStorage, WriteOptions);
                    break;
                case netCpuType.x86:
                    Type? t = Component.GetType();

                    if (t != null)
                        if (Component != null)
                            t.InvokeMember("WriteProperties", BindingFlags.InvokeMethod, null, Component,
                                new object[] { NetStorage, WriteOptions });

                    break;
            }
        }

        // OnlineMode
        public bool OnlineMode
        {
            get
            {
                bool blnRetVal = false;

                if (Component == null) return blnRetVal;

                if (Component is IChartComponentInterface chartComponentInterface)
                    blnRetVal = chartComponentInterface.OnlineMode;
                else if (Component is IWaterfallComponentInterface waterfallComponentInterface)
                    blnRetVal = waterfallComponentInterface.OnlineMode;
                else if (Component is IGPSViewerComponentInterface gpsViewerComponentInterface1)
                    blnRetVal = gpsViewerComponentInterface1.OnlineMode;

                return blnRetVal;
            }
            set
            {
                if (Component == null) return;

                if (Component is IChartComponentInterface chartComponentInterface)
                    chartComponentInterface.OnlineMode = value;
                else if (Component is IWaterfallComponentInterface waterfallComponentInterface)
                    waterfallComponentInterface.OnlineMode = value;
                else if (Component is IGPSViewerComponentInterface gpsViewerComponentInterface1)
                    gpsViewerComponentInterface1.OnlineMode = value;
            }
        }

        // RedrawMeasurements
        public bool RedrawMeasurements(INetSqLiteCollection cMeasurements)
        {
            try
            {
                if (Component == null) return false;
                if (Component is IChartComponentInterface chartComponentInterface)
                    return chartComponentInterface.RedrawMeasurements(cMeasurements);
                if (Component is IWaterfallComponentInterface waterfallComponentInterface)
                    return waterfallComponentInterface.RedrawMeasurements(cMeasurements);
                return false;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 936, nameof(RedrawMeasurements));
                return false;
            }
        }

        /// <summary>
        /// Casts directly with no try/catch, so a non-waterfall component throws
        /// InvalidCastException to the caller. Returns false only when there is no component.
        /// </summary>
        public bool Init3D(eControlType controlType)
        {
            bool blnRetVal = false;
            if (Component == null) return blnRetVal;
            blnRetVal = ((IWaterfallComponentInterface)Component).Init3D(controlType);
            return blnRetVal;
        }

        /// <summary>
        /// Same rule as Init3D, with the GPS viewer interface and its InitGPS method.
        /// </summary>
        public bool InitGPSViewer(eControlType controlType)
        {
            bool flag = false;
            if (Component == null) return flag;
            flag = ((IGPSViewerComponentInterface)Component).InitGPS(controlType);
            return flag;
        }

        /// <summary>
        /// The negated type pattern also catches a null Component, so null and non-animation
        /// components both return false.
        /// </summary>
        public bool RedrawGeometries(string geometryId, string projectId)
        {
            try
            {
                if (Component is not IAnimationComponentInterface animationComponentInterface)
                    return false;
                return animationComponentInterface.RedrawGeometries(geometryId, projectId);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 981, nameof(RedrawGeometries));
                return false;
            }
        }

        /// <summary>
        /// Forwards the mode ids, workspace and database to an animation component; other types or
        /// errors return false.
        /// </summary>
        public bool RedrawModes(List<string> modeIds, string workspaceId, string database)
        {
            try
            {
                if (Component is not IAnimationComponentInterface animationComponentInterface) return false;
                return animationComponentInterface.RedrawModes(modeIds, workspaceId, database);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 1001, nameof(RedrawModes));
                return false;
            }
        }

        /// <summary>
        /// GPS viewer only; any other component, null included, returns false, and exceptions are
        /// logged.
        /// </summary>
        public bool RedrawGpsTrack(string databaseFilename, string trackId)
        {
            try
            {
                if (Component is not IGPSViewerComponentInterface viewerComponentInterface) 
                    return false;
                return viewerComponentInterface.RedrawGpsTrack(databaseFilename, trackId);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 1021, nameof(RedrawGpsTrack));
                return false;
            }
        }

        /// <summary>
        /// Shows the given channels on a GPS viewer; other components return false.
        /// </summary>
        public bool ShowGpsTrack(INetSqLiteCollection channels, ChannelType channelType)
        {
            try
            {
                if (Component is not IGPSViewerComponentInterface gpsViewerComponentInterface) 
                    return false;
                return gpsViewerComponentInterface.ShowGpsTrack(channels, channelType);
            }
            catch (Exception e)
            {
                Logger.Error(e, 1041, nameof(ShowGpsTrack));
                return false;
            }
        }

        /// <summary>
        /// Logs the pane id and attaches only components that implement IViewerComponentInterface.
        /// All other cases, including errors, return false.
        /// </summary>
        public bool AttachToPanel(int paneId)
        {
            Logger.Info(@"AttachToPanel PaneId:" + paneId);

            bool fRetVal = false;

            try
            {
                if (Component == null)
                    return fRetVal;

                if (Component is IViewerComponentInterface viewerComponentInterface)
                {
                    fRetVal = viewerComponentInterface.AttachToPanel(paneId);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 1062, nameof(AttachToPanel));
            }

            return fRetVal;
        }

        // RedrawRecorders
        public bool RedrawRecorders(INetSqLiteCollection cRecorders)
        {
            try
            {
                return Component != null && ((IChartComponentInterface)Component).RedrawRecorders(cRecorders);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 1079, nameof(RedrawRecorders));
                return false;
            }
        }

        /// <summary>
        /// Throws ArgumentException for a blank class name; inside CreateComponent this reaches the
        /// catch that shows a message box. The library call sets _pid through its out parameter.
        /// </summary>
        public IComponentInterface? CreateCOMObject(string ComponentClassName)
        {
            if (string.IsNullOrWhiteSpace(ComponentClassName)) throw new ArgumentException("ComponentClassName can not be null or empty");

            IComponentInterface?
                component = CNetComFunctions.CreateX86ComLibrary(ComponentClassName, out _pid) as IComponentInterface;

            // For X86 object, get it's process ID
            if ((component != null) && (_pid == -1))
            {
                // When no pid came back and Cpu is x86, the pid is read from the component's Pid
                // property. Process.GetProcessById throws for an id with no process, which the
                // empty catch absorbs, leaving _pid at -1.
                if (Cpu == netCpuType.x86)
                {
                    try
                    {
                        Type? type = component.GetType();

                        if (type != null)
                        {
                            int pid = (int)type.InvokeMember("Pid", BindingFlags.GetProperty, null, component, null);

                            if (Process.GetProcessById(pid) != null)
                                _pid = pid;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return component;
        }

        /*
         Cleans up this object.
         */
        public void Dispose()
        {
            if (_bDisposed)
                return;

            try
            {
                int hosterPid = 0;

                if (Component != null)
                {
                    // Proper cast to new ComponentBase type
                    switch (Cpu)
                    {
                        case netCpuType.x64:
                            DisposeComponent(Component);
                            break;
                        case netCpuType.x86:
                            hosterPid = GetCompProcessHoster(Component);

                            DisposeComponent(Component);

                            if (Component != null)
                                CNetComFunctions.ReleaseX86ComLibrary(Component);

                            // all done
                            break;
                    }
                    _bDisposed = true;
                    Component = null;
                }
                // One empty event parameter object is passed by ref for the nine unused slots.
                object evt = new CEventParameter();
                object evt1 = new CEventParameter { Type = netEventParameterType.EVENT_STRING, Value = ProgId };
                Manager.SendEvent(@"mpnetanalyser.application", ManagerEvent.MM_EVENT_REMOVE_COMPONENT, ref evt1, ref evt, ref evt, ref evt, ref evt, ref evt, ref evt, ref evt, ref evt, ref evt);
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 1156, nameof(Dispose));
            }
            finally
            {
                // Runs even after an exception, so the object always ends up disposed with
                // Component cleared.
                Component = null;
                _bDisposed = true;
            }
        }

        /// <summary>
        /// The parameter hides the Component property. Calls Dispose by reflection and returns
        /// false only for a null component; exceptions reach Dispose's catch.
        /// </summary>
        private bool DisposeComponent(IComponentInterface? Component)
        {
            if (Component == null)
                return false;

            Type? t = Component.GetType();

            if (t != null)
                if (Component != null)
                    t.InvokeMember("Dispose", BindingFlags.InvokeMethod, null, Component, null);

            return true;
        }

        /// <summary>
        /// Calls ApplyFormat by reflection with the given storage. Returns true when the call
        /// completed, and false when there is no component or the call threw, which is logged.
        /// </summary>
        private bool ComponentApplyFormat(IComponentInterface? Component, INetStorage? stg)
        {
            bool iRetVal = false;

            if (Component == null)
                return iRetVal;

            try
            {
                Type? t = Component.GetType();

                if (t != null)
                    if (Component != null)
                        t.InvokeMember("ApplyFormat", BindingFlags.InvokeMethod, null, Component, new object?[] { stg });
                iRetVal = true;
            }
            catch (Exception exception)
            {
                Logger.Error(exception, 1198, nameof(ComponentApplyFormat));
            }

            return iRetVal;
        }

        /// <summary>
        /// Returns 0 unless Cpu is x86; otherwise it reads the component's Pid property by
        /// reflection. Any exception from that read reaches the caller.
        /// </summary>
        private int GetCompProcessHoster(IComponentInterface? Component)
        {
            int iRetVal = 0;

            if (Cpu != netCpuType.x86)
                return iRetVal;

            Type? t = Component.GetType();

            if (t != null)
                if (Component != null)
                    iRetVal = (int)t.InvokeMember("Pid", BindingFlags.GetProperty, null, Component, null);

            return iRetVal;
        }

        /// <summary>
        /// True only when a process with this id exists and has not exited. GetProcessById throws
        /// for an unknown id, and the empty catch turns that into false. On false, Component is
        /// cleared, so every forwarding member becomes a no-op from then on.
        /// </summary>
        public bool IsComponentProcessRunning(int pid)
        {
            bool bRetVal = false;

            try
            {
                Process? process = Process.GetProcessById(pid);

                if (process != null)
                {
                    if (process.HasExited == false)
                        bRetVal = true;
                }
            }
            catch
            {
            }

            if (bRetVal == false)
            {
                pid = -1;
                Component = null;
            }

            return bRetVal;
        }

        #endregion
    }
}
