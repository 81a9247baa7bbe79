using System.Collections.Generic;

namespace lorbeVio
{
    using System;
    using ELSAVIO.Common.Enums;
    using zalteNia;
    using System.Runtime.InteropServices;

    /**********************************************************************************************/
    /// <summary>
    /// C# version of UI dockable docked pane
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid(CNetPaneComponent.ClassId)]
    [ComVisible(true)]
    public class CNetPaneComponent : INetPaneComponent, IComponentInterface, IDisposable
    {
        /* Data */
        internal const string ClassId = "39963E65-4B4B-44D4-8D30-6C446237E8E9";

        /// <summary>
        /// Main API through BaseClass
        /// </summary>
        private readonly CNetPaneComponentBase netPaneComponentBase = null;

        /**********************************************************************************************/
        /// <summary>
        /// C# Specific constructor
        /// </summary>
        public CNetPaneComponent(ref INetManager manager, int iRows, int iColumns, eControlType ControlType, string name, string progId, string strTitle = "Not set")
        {
            // Every member below forwards to this base object, so the wrapper holds no state of
            // its own and all behaviour lives in CNetPaneComponentBase.
            netPaneComponentBase = new CNetPaneComponentBase(ref manager, iRows, iColumns, ControlType, name, progId, strTitle);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Returns/sets the Component's Cpu.
        /// </summary>
        /// <value>The Cpu.</value>
        /**********************************************************************************************/
        public netCpuType Cpu { get { return netPaneComponentBase.Cpu; } set { netPaneComponentBase.Cpu = value; } }

        /**********************************************************************************************/
        /// <summary>
        /// Returns the Component's Rows.
        /// </summary>
        /// <value>The Rows.</value>
        /**********************************************************************************************/
        public int Rows { get { return netPaneComponentBase.Rows; } }

        /**********************************************************************************************/
        /// <summary>
        /// Returns the Component's Columns.
        /// </summary>
        /// <value>The Columns.</value>
        /**********************************************************************************************/
        public int Columns { get { return netPaneComponentBase.Columns; } }

        /// <summary>
        /// Name is the only member that checks for a missing base object; it reads as an empty
        /// string and ignores writes in that case.
        /// </summary>
        public string Name
        {
            get
            {
                string szName = string.Empty;
                if (netPaneComponentBase != null) szName = netPaneComponentBase.Name;
                return szName;
            }
            set { if (netPaneComponentBase != null) netPaneComponentBase.Name = value; }
        }

        /**********************************************************************************************/
        /// <summary>
        /// Creates the PaneComponent
        /// </summary>
        /// 
        /// <returns>''true'' if succedded, otherwise ''false''.</returns>
        /**********************************************************************************************/
        public bool Create()
        {
            // Creation is delegated; the pane has no window until this returns true.
            return netPaneComponentBase.Create();
        }

        /**********************************************************************************************/
        /// <summary>
        /// Returns/set the title of the component
        /// </summary>
        /**********************************************************************************************/
        public string Title { get { return netPaneComponentBase.Title; } set { netPaneComponentBase.Title = value; } }

        /**********************************************************************************************/
        /// <summary>
        /// Closes the PaneComponent.
        /// </summary>
        /// 
        /// <returns>''true'' if succedded, otherwise ''false''.</returns>
        /**********************************************************************************************/
        public bool Close()
        {
            // Closing is delegated; Dispose is a separate step and still has to be called.
            return netPaneComponentBase.Close();
        }

        /**********************************************************************************************/
        /// <summary>
        /// Returns/set the visibility of the component
        /// </summary>
        /**********************************************************************************************/
        public bool Visible { get { return netPaneComponentBase.Visible; } set { netPaneComponentBase.Visible = value; } }

        /**********************************************************************************************/
        /// <summary>
        /// Receives the event coming from the Manager. 
        /// </summary>
        /// <param name="managerEvent">Manager event.</param>
        /// <param name="pvarEvent1">First event var part.</param>
        /// <param name="pvarEvent10">10th event var part.</param>
        /**********************************************************************************************/
        public void OnEvent(ManagerEvent managerEvent, ref object pvarEvent1, ref object pvarEvent2, ref object pvarEvent3, ref object pvarEvent4, ref object pvarEvent5, ref object pvarEvent6, ref object pvarEvent7, ref object pvarEvent8, ref object pvarEvent9, ref object pvarEvent10)
        {
            // All ten event slots are passed by reference so the base can write results back to
            // the COM caller through them.
            netPaneComponentBase.OnEvent(managerEvent, ref pvarEvent1, ref pvarEvent2, ref pvarEvent3, ref pvarEvent4, ref pvarEvent5, ref pvarEvent6, ref pvarEvent7, ref pvarEvent8, ref pvarEvent9, ref pvarEvent10);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Returns the Component's HWND.
        /// </summary>
        /// <value>The HWND.</value>
        /**********************************************************************************************/
        public int hWnd { get { return netPaneComponentBase.hWnd; } }

        /**********************************************************************************************/
        /// <summary>
        /// Returns the pointer to internal object.
        /// </summary>
        /// <value>The object.</value>
        /// 
        /// <returns>A reference to the object.</returns>
        /**********************************************************************************************/
        public object Object { get { return netPaneComponentBase.Object; } }

        /**********************************************************************************************/
        /// <summary>
        /// Specifies whether the component can be multi instance.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is multi instance; otherwise, <c>false</c>.
        /// </value>
        /**********************************************************************************************/
        public bool CanMultiInstance { get { return netPaneComponentBase.CanMultiInstance; } }

        /**********************************************************************************************/
        /// <summary>
        /// Executes the component with the specified parameters.
        /// </summary>
        /// 
        /// <param name="varParameter1">     First parameter.</param>
        /// <param name="varParameter10">The 10th parameter.</param>
        /**********************************************************************************************/
        public void Execute(object varParameter1, object varParameter2, object varParameter3, object varParameter4, object varParameter5, object varParameter6, object varParameter7, object varParameter8, object varParameter9, object varParameter10)
        {
            // The ten loosely typed parameters are passed on unchanged; their meaning depends on
            // the base implementation.
            netPaneComponentBase.Execute(varParameter1, varParameter2, varParameter3, varParameter4, varParameter5, varParameter6, varParameter7, varParameter8, varParameter9, varParameter10);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Sets the value display all.
        /// </summary>
        /**********************************************************************************************/
        public void SetValueDisplayAll()
        {
            netPaneComponentBase.SetValueDisplayAll();
        }

        /**********************************************************************************************/
        /// <summary>
        /// Sets the time format all.
        /// </summary>
        /// 
        /// <param name="timeFormat">The new time format all.</param>
        /**********************************************************************************************/
        public void SetTimeFormatAll(int timeFormat)
        {
            netPaneComponentBase.SetTimeFormatAll(timeFormat);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Applies the format.
        /// </summary>
        /// 
        /// <param name="netStorage">Storage to which read</param>
        /**********************************************************************************************/
        public void ApplyFormat(INetStorage netStorage = null)
        {
            // A null storage is allowed and is passed through as null.
            netPaneComponentBase.ApplyFormat(netStorage);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Reads the properties.
        /// </summary>
        /// 
        /// <param name="NetStorage"> Storage from which read .</param>
        /// <param name="ReadOptions">The read options.</param>
        /**********************************************************************************************/
        public void ReadProperties(INetStorage NetStorage, eLayoutOptions ReadOptions)
        {
            // Reading and writing layout both go through the base, so the same options value
            // controls which parts are restored or saved.
            netPaneComponentBase.ReadProperties(NetStorage, ReadOptions);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Writes the properties.
        /// </summary>
        /// 
        /// <param name="NetStorage">  Storage to which write.</param>
        /// <param name="WriteOptions">The write options.</param>
        /**********************************************************************************************/
        public void WriteProperties(INetStorage NetStorage, eLayoutOptions WriteOptions)
        {
            netPaneComponentBase.WriteProperties(NetStorage, WriteOptions);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Fast access to online mode.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [online mode]; otherwise, <c>false</c>.
        /// </value>
        /**********************************************************************************************/
        public bool OnlineMode { get { return netPaneComponentBase.OnlineMode; } set { netPaneComponentBase.OnlineMode = value; } }

        /**********************************************************************************************/
        /// <summary>
        /// Global PROG_ID of the component.
        /// </summary>
        /// <value>The prog id.</value>
        /**********************************************************************************************/
        public string ProgId { get { return netPaneComponentBase.ProgId; } set { netPaneComponentBase.ProgId = value; } }

        /**********************************************************************************************/
        /// <summary>
        /// Global PROG_ID version of the component.
        /// </summary>
        /// <value>The version.</value>
        /**********************************************************************************************/
        public string Version { get { return netPaneComponentBase.Version; } set { netPaneComponentBase.Version = value; } }

        /**********************************************************************************************/
        /// <summary>
        /// Write/Read access to the manager.
        /// </summary>
        /// <value>The manager.</value>
        /// 
        /// <returns>A reference to the manager.</returns>
        /**********************************************************************************************/
        public INetManager Manager { get { return netPaneComponentBase.Manager; } set { netPaneComponentBase.Manager = value; } }

        /**********************************************************************************************/
        /// <summary>
        /// Redraws the calculation measurements.
        /// </summary>
        /// 
        /// <param name="cMeasurements">The measurements.</param>
        /// 
        /// <returns>True if redraw succeeded.</returns>
        /**********************************************************************************************/
        public bool RedrawMeasurements(INetSqLiteCollection cMeasurements)
        {
            // The measurements arrive as database filename and id pairs, not as loaded data.
            return netPaneComponentBase.RedrawMeasurements(cMeasurements);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Set up for 3D ppane
        /// </summary>
        /// <param name="controlType">Type of the control.</param>
        /// <returns>
        ///   <c>true</c> if the 3D pane was set up, <c>false</c> otherwise.
        /// </returns>
        /**********************************************************************************************/
        public bool Init3D(eControlType controlType)
        {
            // Only sets up the 3D view for the given control type; drawing happens through the
            // Redraw methods.
            return netPaneComponentBase.Init3D(controlType);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Inits the GPS viewer.
        /// </summary>
        /// 
        /// <param name="controlType">Type of the control.</param>
        /// 
        /// <returns>True if GPS viewer inited</returns>
        /**********************************************************************************************/
        public bool InitGPSViewer(eControlType controlType)
        {
            return netPaneComponentBase.InitGPSViewer(controlType);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Redraws the geometries.
        /// </summary>
        /// 
        /// <param name="geometryId">The geometry id or droped ids</param>
        /// <param name="projectId">The project id.</param>
        /// 
        /// <returns>'true' if redraw succedded.</returns>
        /**********************************************************************************************/
        public bool RedrawGeometries(string geometryId, string projectId)
        {
            // The geometry id argument may hold a single id or several dropped ids in one string.
            return netPaneComponentBase.RedrawGeometries(geometryId, projectId);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Redraws the modes.
        /// </summary>
        /// 
        /// <param name="modeIds">      List of the mode ids.</param>
        /// <param name="workspaceId">  The workspace id.</param>
        /// 
        /// <returns>'true' if redraw succedded.</returns>
        /**********************************************************************************************/
        public bool RedrawModes(List<string> modeIds, string workspaceId, string database)
        {
            // The mode ids are read from the given workspace in the named database.
            return netPaneComponentBase.RedrawModes(modeIds, workspaceId, database);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Redraws the GPS track.
        /// </summary>
        /// 
        /// <param name="databaseFilename">The database filename.</param>
        /// <param name="trackId">The track id.</param>
        /// 
        /// <returns>true if GPS track redraw succeeded.</returns>
        /**********************************************************************************************/
        public bool RedrawGpsTrack(string databaseFilename, string trackId)
        {
            // The track is looked up by id in the given database file.
            return netPaneComponentBase.RedrawGpsTrack(databaseFilename, trackId);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Shows the GPS track.
        /// </summary>
        /// 
        /// <param name="channels">   The channels.</param>
        /// <param name="channelType">Type of the channel.</param>
        /// 
        /// <returns>trus if GPS track show succeeded.</returns>
        /**********************************************************************************************/
        public bool ShowGpsTrack(INetSqLiteCollection channels, ChannelType channelType)
        {
            // The channel type tells the base how to read the channel pairs in the collection.
            return netPaneComponentBase.ShowGpsTrack(channels, channelType);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Attaches to panel.
        /// </summary>
        /// 
        /// <param name="paneId">The pane id.</param>
        /**********************************************************************************************/
        public bool AttachToPanel(int paneId)
        {
            // Returns false when the pane could not be attached to the panel with that id.
            return netPaneComponentBase.AttachToPanel(paneId);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Redraws the recorders.
        /// </summary>
        /// 
        /// <param name="cRecorders">The recorders.</param>
        /**********************************************************************************************/
        public bool RedrawRecorders(INetSqLiteCollection cRecorders)
        {
            return netPaneComponentBase.RedrawRecorders(cRecorders);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Creates the COM object.
        /// </summary>
        /// 
        /// <param name="ComponentClassName">Name of the component class.</param>
        /**********************************************************************************************/
        private IComponentInterface CreateCOMObject(string ComponentClassName)
        {
            // Private and only forwards; COM clients cannot reach it through the class interface.
            return netPaneComponentBase.CreateCOMObject(ComponentClassName);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting
        /// unmanaged resources.
        /// </summary>
        /**********************************************************************************************/
        public void Dispose()
        {
            // Disposal releases the base object's resources; this wrapper does not null its
            // reference, so later calls still reach the disposed base.
            netPaneComponentBase.Dispose();
        }

        /**********************************************************************************************/
        /// <summary>
        /// Determines whether this instance is component process running the specified pid.
        /// </summary>
        /// <param name="pid">The pid.</param>
        /// <returns>
        ///   <c>true</c> if the component process is running, <c>false</c> otherwise.
        /// </returns>
        /**********************************************************************************************/
        public bool IsComponentProcessRunning(int pid)
        {
            // Checks the process with the given id, not the current process.
            return netPaneComponentBase.IsComponentProcessRunning(pid);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Initializes the specified manager.
        /// </summary>
        /// <param name="manager">The manager.</param>
        /// <param name="progId">Prog identifier of the component</param>
        /// <returns>
        ///   <c>true</c> if initialized, <c>false</c> otherwise.
        /// </returns>
        /**********************************************************************************************/
        public bool Initialize(INetManager manager, string progId)
        {
            // Lets a manager and prog id be supplied after construction instead of through the
            // constructor.
            return netPaneComponentBase.Initialize(manager, progId);
        }
    }
}
