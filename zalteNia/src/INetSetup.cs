using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace zalteNia
{
    /// <summary>
    /// Specifies the methods and properties associated with a setup in a MIDAS `Enterprise` session
    /// </summary>
    [Guid("37E00FDB-A302-428f-9533-543A4D9A34AC")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface INetSetup : INetBusinessObjectBase
    {
        /// <summary>
        /// Gets or sets a flag that determines whether the setup has been modified since it was last saved. 
        /// </summary>
        /// <value>Flag that indicates whether setup has been modified</value>
        /// <returns>True if the configuration has been modified, or false otherwise</returns>
        /// <remarks>
        /// <para>This property is used when saving the configuration to the database or to shared memory or to file. It will indicate to the client to save or to ignore the current configuration, and/or whether you should consider this as a new or an existing record.</para>
        /// 
        /// <para>If set to True when saving the configuration to the database, a new record will be created. If set to False then the current configuration will overwrite the existing record if it exists for this configuration.</para>
        /// <para>If set to True when saving the configuration to shared memory, then the configuration will be saved to shared memory. If set to False then this configuration will ignore the save configuration to shared memory call.</para>
        /// <para>If set to True when saving the configuration to file, then the configuration will be saved to file. If set to False then this configuration will ignore the save configuration to file call.</para>
        /// </remarks>
        bool Modified { get; set; }

        /// <summary>
        /// Gets or sets a flag indicating if the setup loaded should be considered as the default. 
        /// </summary>
        /// <value>Flag that indicates setup is default variable</value>
        /// <returns>True if the configuration should be set as the default configuration</returns>
        /// <remarks>
        /// <para>
        /// The setup loaded when initializing a MIDAS session can be loaded by the client if this property is set to true. Indeed, through the Controls object model, it is possible to define a default configuration for a Viewer or for a processing set-up. By setting this flag when saving ( Manager::DatabaseSetup(write) ) a configuration to the database the user can force the configuration to be loaded as the default process configuration by the client applications. 
        /// </para>
        /// <para>
        /// If the MIDAS session has been intialized with the MIDAS shared memory setup, then it is possible to force all viewers and process in charge of a given source signal to load the configuration that has been saved to shared memory, by setting this property to true.
        /// </para>
        /// </remarks>
        bool Default { get; set; }

        /// <summary>
        /// Returns setup metadata space version. Metadata is stored as a gzip stream into shared memory or database.
        /// </summary>
        string StorageVersion { get; }

        /// <summary>
        /// Cleans a setup, i.e., the function Closes the current database, deletes, opens and initializes
        /// a new database connection. Check StorageVersion in order to keep the metadata, since this call
        /// will delete all metadata.
        /// </summary>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        /// <remarks>
        /// "When using SN II, all measurements and computations are performed within the scope of a 
        ///  ""setup"" [...] The setup object defines which signals to acquire, which measurements 
        /// to perform, which units to use, and which post processing commands to automatically 
        /// execute after each measurement is completed. This configuration is continuously stored 
        /// in a database, and as all other PrimeLab software modules (starting with PrimeLab 3.11)
        /// are setup-driven, the operator can move the database between different computers and 
        /// continue measuring and analyzing from the latest stored configuration.” (SN II User Manual)
        /// </remarks>
        bool Clean();

        /// <summary>
        /// Replicates the values of the source setup with the current one.
        /// </summary>
        /// <param name="Input">The setup object to copy from.</param>
        /// <returns>Boolean value indicating the execution status; true if successful; otherwise false.</returns>
        bool Copy(INetSetup Input);

        /// <summary>
        /// DatabaseId and VirtualDatabaseName identify the setup's stored record and its virtual
        /// database.
        /// </summary>
        string DatabaseId { get; set; }
        string VirtualDatabaseName{ get; set; }

        /// <summary>
        /// Gets or sets the name of the setup.
        /// </summary>
        /// <value>The name of the setup.</value>
        /// <returns>Name of the setup.</returns>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the creator of the setup.
        /// </summary>
        /// <value>The creator of the setup.</value>
        /// <returns>Name of the setup creator.</returns>
        string Creator { get; set; }

        /// <summary>
        /// Gets or sets the name of the workspace saved with the setup.
        /// </summary>
        /// <value>Name of the workspace where the setup will be saved.</value>
        /// <returns>Name of the workspace where the setup will be saved.</returns>
        string WorkspacePrefixName { get; set; }

        /// <summary>
        /// Grouping flags and sub-section accessors follow; the sections are get-only, so callers
        /// edit them in place and cannot swap them out.
        /// </summary>
        bool GroupDataInSameWs { get; set; }
        bool GroupChannels { get; set; }
        string ParametersLayout { get; set; }
        bool GroupFunctions { get; set; }
        bool Geometry { get; set; }
        netDataMode DataMode { get; set; }
        SetupMaster Master { get; set; }
        DataSource DataSource { get; set; }
        bool AutoMetadata { get; set; }
        INetParameters Parameters { get; }
        INetTransducers Transducers { get; }
        INetInputChannels InputChannels { get; }
        INetFrontends Frontends { get; }
        INetAcquisition Acquisition { get; }
        INetSourceChannels SourceChannels { get; }
        INetRpm Rpm { get; }
        INetSinRed SinRed { get; }
        INetSRS SRS { get; }
        INetSteppedSine SteppedSine { get; }
        INetProcessing Processing { get; }
        INetSaving Saving { get; }
        INetThroughput Throughput { get; }
        INetOctave Octave { get; }
        INetTimeFilter TimeFilter { get; }
        INetImpact Impact { get; }
        INetResampling Resampling { get; }
        INetPostProcessing PostProcessing { get; }
        INetShockCapture ShockCapture { get; }
        INetStrainChannels StrainChannels { get; }
        INetTempChannels TempChannels { get; }
        INetSound Sound { get; }
        /// <summary>
        /// Loads the object's data from the specified file or from one or two other input arguments depending on the format. 
        /// </summary>
        /// <param name="strFilename">The name of the input file or for backward compatibility the database filename. </param>
        /// <param name="xmlSetupFormat">If true then the file being loaded has xmlFormat; otherwise the file being loaded has sqlLiteFormat </param>
        /// <returns>Boolean value indicating the execution status; true if successful; otherwise false.</returns>
        /// <remarks>
        /// <para>
        /// This function provides dual format functionality. The file format is determined by the "xmlSetupFormat" flag. 
        /// </para>
        /// <para>
        /// To read from a setup stored in the setup database an sqlLite database format should be used. Specify the setup database filename, the setup ID string, and set the "xmlSetupFormat" flag to false. If the database file does not exist, its created. If setup ID  does not exist, its created.
        /// </para>
        /// <para>
        /// To read from a setup stored in the "old" setup file structure an xml file format should be used. Specify the xml filename and set the "xmlSetupFormat" flag to true. 
        /// </para>
        /// <para>
        /// Note that if you specify the "setup databasename" with the .mset file format, it will be replaced by the mset filename used and the five input argument variant of the function should be used.
        /// </para>
        /// 
        /// <para>
        /// Processing metadata, including FRF arrangements, functions, row selection etc, is saved along with the setup, and will be reconstructed when the setup is loaded if specified flags are set. 
        /// </para>
        /// </remarks>
        bool Load(string strFilename, bool xmlSetupFormat = false);

        /// <summary>
        /// Saves the object's data to the specified file or to one or two input arguments based on output format. 
        /// </summary>
        /// <param name="strFilename">The name of the input file to write to. </param>
        /// <param name="VirtualChannelsSystem"> Future use
        /// </param>
        /// <returns>Boolean value indicating the execution status; true if successful; otherwise false.</returns>
        /// <remarks>
        /// This save call saves to a setup file in a sqlLite (.mset) format. Saving to an ".sset" format has been deprecated.
        /// 
        /// To save to an ".sset" format use the SaveXmlFormat function.
        /// </remarks>
        bool Save(string strFilename, bool VirtualChannelsSystem);

        /// <summary>
        /// Deprecated. Will throw a DeprecationException. Saves the SN Setup object to a file in "xml" file format. 
        /// </summary>
        /// <param name="strFilename">The path to the "xml" file to write to. If path does not exist then the necessary directories will be created. </param>
        /// <param name="VirtualChannelsSystem">Future use. Not used currently </param>
        /// <returns>Boolean value indicating the execution status; true if successful; otherwise false.</returns>
        bool SaveXmlFormat(string strFilename, bool VirtualChannelsSystem);

        /// <summary>
        /// Declared without new, so these sit beside any same-named base members; which one a
        /// caller gets depends on the interface it goes through.
        /// </summary>
        string[] Properties { get; }
        INetProperty Property(dynamic Index);
        string Translate(long t, System.Type PropType);
        int Translate(string t, System.Type PropType);

        /// <summary>
        /// Writes the current Setup into the "Setup" shared memory.
        /// </summary>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        /// <remarks>
        /// <para>
        /// The current Setup can then be read from another MIDAS Application, by calling 
        /// SetupMgr::ReadFromSharedMemory, in order to update the Setup with the user's 
        /// preferences.
        /// </para>
        /// </remarks>
        bool WriteToSharedMemory();

        /// <summary>
        /// Reads the contents of a setup shared memory into the setup object; unlike WriteToSharedMemory, which
        /// writes the entire setup to shared memory, ReadFromSharedMemory will only attempt to write to the setup the properties
        /// that BizSetup has marked as Shared. BizSetup by default sets some properties to Shared, because they should
        /// be shared with MIDAS applications.
        /// All objects will be updated in the process. If strShmName = "" then the session will read from the
        /// the default setup whose name can be found in the Environment object.
        /// </summary>
        /// <param name="strShmName">The shared memory name.</param>
        /// <returns>Success: returns True, otherwise it returns False</returns>
        /// <remarks>
        /// <para>
        /// This function can be used to update a session's Setup, with the default preferences, or
        /// the preferences of another application, at anytime.
        /// </para>
        /// </remarks>
        bool ReadFromSharedMemory(string strShmName); 

        /// <summary>
        /// Returns the name of the setup shared memory last written to. if a given session
        /// called WriteToSharedMemory or ReadFromShareMemory. If that session did not act on shared memory, 
        /// in a way or another, it will return an empty string.
        /// </summary>
        /// <returns>The name of the last shared memory this session wrote to or read from.</returns>
        /// <remarks>
        /// <para>
        /// This is a read-only property, because MIDAS implicitly makes use of settings shared memory. This
        /// name could then be used to broadcast the shared memory name to other COM servers, when
        /// not managed by the MIDAS controls.
        /// </para>
        /// </remarks>
        string SharedMemoryWriterName { get; }

        /// <summary>
        /// Returns the name of the last shared memory this session wrote to or read from.
        /// </summary>
        /// <returns>The name of the last shared memory this session wrote to or read from.</returns>
        string GetSharedMemoryWriterName();

        /// <summary>
        /// Equals takes INetSetup and does not override object.Equals, so a caller must hold the
        /// interface type to reach this overload.
        /// </summary>
        bool Equals(INetSetup other);

        /// <summary>
        /// Clone is redeclared with new so it returns INetSetup and not the base type.
        /// </summary>
        new INetSetup Clone();

        /// <summary>
        /// Tacho channels are a separate collection from the RPM section.
        /// </summary>
        INetTachoChannels TachoChannels { get; }

        /// <summary>
        /// Backups original values before the setup is applied across the system
        /// </summary>
        /// <param name="manager">Set-up manager</param>
        void BackupOriginalValues(INetManager manager);

        /// <summary>
        /// Restores original values from backup
        /// </summary>
        void RestoreOriginalValues();

        /// <summary>
        /// Gets back original value from backup
        /// </summary>
        /// <param name="propertyName">Name of the property which is searched in the backup</param>
        /// <returns>Value stored in the backup ot null if there no backup</returns>
        object GetOriginalValue(string propertyName);

        /// <summary>
        /// Sets a new value of the given base type's property 
        /// It will update setup and also the backup for the next revert
        /// </summary>
        /// <param name="baseType">Type of the base element e.g. zalteNia.MPInputChannels</param>
        /// <param name="propertyName">Name of the property to be updated</param>
        /// <param name="value">New value to be set</param>
        void SetValuePermanent(string baseType, string propertyName, object value);

        /// <summary>
        /// Sets a new value for given channel property. Old value is stored in the backup
        /// </summary>
        /// <param name="baseTye">Target channel</param>
        /// <param name="propertyName">Name of the property to be updated</param>
        /// <param name="value">New value to be applied</param>
        void SetChannelValuePermanent(INetBusinessObjectBase baseTye, string propertyName, object value);

        /// <summary>
        /// Sets a new value for given trigger property. Old value is stored in the backup
        /// </summary>
        /// <param name="baseTye">Target trigger</param>
        /// <param name="propertyName">Name of the property to be updated</param>
        /// <param name="value">New value to be applied</param>
        void SetTriggerValuePermanent(INetBusinessObjectBase baseTye, string propertyName, object value);

        /// <summary>
        /// Further get-only sections; like the ones above, each is owned by the setup and not
        /// replaced.
        /// </summary>
        INetPostAutomation PostAutomation { get; }
        INetTriggers Triggers { get; }
        INetGPSSetting GPSSetting { get; }
        INetCanDevices CanDevices { get; }
        INetCanSignals CanSignals { get; }

        /// <summary>
        /// Reset the acquisition modes of the FFTAuto in the current setup
        /// </summary>
        void ResetAcquisitionModes();

        /// <summary>
        /// Disable all RPM tachos in DC-DC modules
        /// </summary>
        void DisableAllHardwareTachos();

        /// <summary>
        /// Restore selection viewper panes to the state from setup
        /// </summary>
        /// <param name="manager">Setup manager</param>
        void RestoreSelectionlViewerPanes(INetManager manager);
    }
}
