/*
 * Keeps one measurement setup as a COM-visible object: a struct of plain settings sits next to a
 * graph of channel collections and single-instance section objects, all wired to this setup as
 * their parent. Init builds or resets that graph and forces the defaults. Every way of filling the
 * setup runs through Init before any value is applied: a data row, a file, an index file or shared
 * memory. SaveXml and LoadXmlFormat are the writing and reading halves of one hand-built XML
 * format. Both the file methods and the shared-memory pair use it, and the shared-memory pair
 * frames the UTF-16 document behind a 4-byte length. A separate group of methods keeps a
 * dictionary snapshot of selected values and a list of viewer UI states, so that later calls can
 * put them back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.Reflection;
using System.Globalization;
using zalteNia;
using mpNetDispatch;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;


namespace lorbeVio
{
    /// <summary>
    /// COM-visible setup object. AutoDual exposes the class members to late- and early-bound COM
    /// clients, so the public member order and the GUID form part of the COM contract.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("FA598973-3A60-431f-AFAF-FCF3EBDDEA97")]
    [ComVisible(true)]
    public class CNetSetup : CNetBusinessObjectBase, INetSetup
    {
        //--- Internals ---
        internal const int STORAGE_SETUPVERSION1 = 20130130; //Storage Setup Version 1

        //--- Members ---
        //*** Shared Memory, Components ***
        private String m_strTransferShmName = "";
        /// <summary>
        /// Holds the last mapping that WriteToSharedMemory created. Keeping this handle open keeps
        /// the mapping alive for readers in other processes. Disposing it lets the system drop the
        /// mapping once no reader holds it.
        /// </summary>
        private MemoryMappedFile m_TransferSharedMemory = null;

        //*** Setup members ***
        private stSetup m_Setup;

        /// <summary>
        /// Row handed to the data-row constructor. InitDataRow reads it once to fill the plain
        /// struct fields. The parameterless constructor leaves it null, and no other member of the
        /// class reads it afterwards.
        /// </summary>
        private System.Data.DataRow _dr;

        //*** Setup objects ***
        private CNetParameters m_Parameters = null;

        /// <summary>
        /// Transducer collection. Besides the normal load and save, the legacy trigger step in
        /// LoadXmlFormat indexes it by a one-based trigger channel. The order in which transducers
        /// were added therefore decides which unit a migrated trigger receives.
        /// </summary>
        private CNetTransducers m_Transducers = null;

        /// <summary>
        /// Input channel collection. SaveXml writes it only when virtualChannelsSystem is false.
        /// The snapshot methods store eight values of each channel under keys built from the
        /// channel's UniqueId.
        /// </summary>
        private CNetInputChannels m_InputChannels = null;

        /// <summary>
        /// Tacho channel collection. DisableAllHardwareTachos switches each item off in place
        /// without removing it. The snapshot methods back up and restore ten values per channel.
        /// </summary>
        private CNetTachoChannels m_TachoChannels = null;

        /// <summary>
        /// Trigger collection. It is the only collection that RestoreOriginalValues empties and
        /// rebuilds from the snapshot, where the other lists are updated item by item.
        /// </summary>
        private CNetTriggers m_Triggers = null;

        /// <summary>
        /// CAN device collection. On load, a CanDevice element without a DatabaseId child is
        /// skipped completely, so saved devices must keep that property in their Properties list to
        /// survive a round trip.
        /// </summary>
        private CNetCanDevices m_CanDevices = null;

        /// <summary>
        /// CAN signal collection. It is loaded under the same DatabaseId rule as the devices and
        /// written only outside virtual-channels mode.
        /// </summary>
        private CNetCanSignals m_CanSignals = null;

        /// <summary>
        /// GPS settings. Its accessor sits in the collection region, but it is one object that Init
        /// replaces with a new instance on every reset.
        /// </summary>
        private CNetGPSSetting m_GPSSetting = null;

        /// <summary>
        /// Frontend collection. SaveXml writes it whenever it holds items, in both channel modes,
        /// and LoadXmlFormat adds its items with list-changed notifications left on.
        /// </summary>
        private CNetFrontends m_Frontends = null;

        /// <summary>
        /// Source channel collection. Unlike the hardware channel lists, SaveXml also writes it in
        /// virtual-channels mode, and the snapshot keeps four values per channel.
        /// </summary>
        private CNetSourceChannels m_SourceChannels = null;

        /// <summary>
        /// Strain channel collection. It is left out of the document in virtual-channels mode, and
        /// the snapshot keeps only LeadWireResistance for each item.
        /// </summary>
        private CNetStrainChannels m_StrainChannels = null;

        /// <summary>
        /// Temperature channel collection. It is left out of the document in virtual-channels mode
        /// and takes no part in the value snapshot.
        /// </summary>
        private CNetTempChannels m_TempChannels = null;

        /// <summary>
        /// Acquisition section. Its trigger fields double as the old single-trigger storage that
        /// LoadXmlFormat moves into the Triggers collection when a document brings no Trigger
        /// elements.
        /// </summary>
        private CNetAcquisition m_Acquisition = null;

        /// <summary>
        /// Rpm section. Its Activated flag is one of the eight that ResetAcquisitionModes clears
        /// and that the snapshot keeps under the key "Rpm".
        /// </summary>
        private CNetRpm m_Rpm = null;

        /// <summary>
        /// SinRed section. Like the other sections below, it is saved and loaded as one object,
        /// with any repeated element overwriting it.
        /// </summary>
        private CNetSinRed m_SinRed = null;

        /// <summary>
        /// SRS section. Its Limits table goes into the document only while the table reports
        /// Modified.
        /// </summary>
        private CNetSRS m_SRS = null;

        /// <summary>
        /// SteppedSine section. It is saved and loaded as one object, and its Activated flag is
        /// part of the snapshot.
        /// </summary>
        private CNetSteppedSine m_SteppedSine = null;

        /// <summary>
        /// Processing section. LoadXmlFormat ignores a Processing element that has no child
        /// elements, so an empty element keeps the Init values.
        /// </summary>
        private CNetProcessing m_Processing = null;

        /// <summary>
        /// Throughput section. SaveXml skips those of its properties whose names contain
        /// ThroughputSetup.
        /// </summary>
        private CNetThroughput m_Throughput = null;

        /// <summary>
        /// Octave section. Its Processing value is cast to an enum type that is also named Octave,
        /// which is why that cast is fully qualified on load.
        /// </summary>
        private CNetOctave m_Octave = null;

        /// <summary>
        /// TimeFilter section. Its Type value is cast to an enum that is also named TimeFilter.
        /// </summary>
        private CNetTimeFilter m_TimeFilter = null;

        /// <summary>
        /// Impact section. It owns a Dofs collection whose items take Impact as their parent, not
        /// the setup.
        /// </summary>
        private CNetImpact m_Impact = null;

        /// <summary>
        /// Resampling section. Its switch is named Active, and ResetAcquisitionModes leaves it
        /// alone.
        /// </summary>
        private CNetResampling m_Resampling = null;

        /// <summary>
        /// PostProcessing section, which holds replay bounds, a file name and a location.
        /// </summary>
        private CNetPostProcessing m_PostProcessing = null;

        /// <summary>
        /// ShockCapture section, with separate upper and lower limit tables. Each table is saved
        /// only while it reports Modified.
        /// </summary>
        private CNetShockCapture m_ShockCapture = null;

        /// <summary>
        /// Sound section, with a BackgroundNoiseCorrection table that is saved only while it
        /// reports Modified.
        /// </summary>
        private CNetSound m_Sound = null;

        /// <summary>
        /// Saving section. It holds two sub-lists, MeasFunctions and TimeHistoryFunctions, which
        /// SaveXml writes after the plain properties.
        /// </summary>
        private CNetSaving m_Saving = null;

        /// <summary>
        /// PostAutomation section, which holds a mode, a file name and a condition.
        /// </summary>
        private CNetPostAutomation m_PostAutomation = null;

        /// <summary>
        /// Sub-object properties left out of the generic Properties/Property list. They are reached
        /// through their own accessors and serialized section by section instead.
        /// </summary>
        private List<string> m_ForbiddenPublicObjects = new List<string>()
        {
            nameof(Frontends),
            nameof(Parameters),
            nameof(Transducers),
            nameof(InputChannels),
            nameof(TachoChannels),
            nameof(SourceChannels),
            nameof(StrainChannels),
            nameof(TempChannels),
            nameof(Acquisition),
            nameof(Rpm),
            nameof(SinRed),
            nameof(SRS),
            nameof(SteppedSine),
            nameof(Processing),
            nameof(Throughput),
            nameof(Octave),
            nameof(TimeFilter),
            nameof(Impact),
            nameof(Resampling),
            nameof(PostProcessing),
            nameof(ShockCapture),
            nameof(Sound),
            nameof(Saving),
            nameof(PostAutomation),
            nameof(Triggers),
            nameof(CanDevices),
            nameof(CanSignals),
            nameof(GPSSetting)
        };

        /// <summary>
        /// Bookkeeping properties left out of the generic Properties/Property list. Equals also
        /// skips them, so two setups that differ only in ids or the Modified flag compare equal.
        /// </summary>
        private List<string> m_ForbiddenPublicProperties = new List<string>()
        {
            "Database",
            "DatabaseActivity",
            nameof(VirtualDatabaseName),
            nameof(Modified),
            nameof(Id),
            nameof(Properties),
            nameof(Prefix),
            nameof(UniqueId),
        };

        //--- Structures ---
        private struct stSetup
        {
            /// <summary>
            /// Plain values of the setup itself. The sub-objects live in the m_ fields above.
            /// MarshalAs gives each field a fixed COM shape: I4 for ints and enums, BStr for
            /// strings, and Bool as a 4-byte Win32 BOOL.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;
            /// <summary>
            /// Setup name. It is "Setup" after Init, escaped on save and unescaped on load.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szName;
            /// <summary>
            /// Creator text. It is empty after Init and escaped like the name.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szCreator;
            /// <summary>
            /// Workspace prefix. It is empty after Init and included in the value snapshot.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szWorkspacePrefixName;
            /// <summary>
            /// Grouping flag. It is false after Init and included in the value snapshot.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bGroupDataInSameWs;
            /// <summary>
            /// Grouping flag. It is true after Init, unlike the other two grouping flags.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bGroupChannels;
            /// <summary>
            /// Name of the parameters layout. Init sets the built-in "[None]".
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szParametersLayout;
            /// <summary>
            /// Grouping flag, false after Init.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bGroupFunctions;
            /// <summary>
            /// Geometry flag, false after Init.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bGeometry;
            /// <summary>
            /// Metadata flag. It is false after Init and part of the value snapshot.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bAutoMetadata;
            /// <summary>
            /// Master mode, MASTER_ON after Init. SaveXml writes no element for it, so only the
            /// data row or a setter changes it.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public SetupMaster Master;
            /// <summary>
            /// Data source, hardware after Init. SaveXml writes no element for it.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public DataSource DataSource;
            /// <summary>
            /// Data mode, continuous after Init. SaveXml writes no element for it.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public netDataMode DataMode;
            /// <summary>
            /// Database id. Each Init fills it with a new id. A data row, or a DatabaseId element
            /// in a loaded document, replaces it.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szDatabaseId;
            /// <summary>
            /// Virtual database name. Init sets it to empty, and neither SaveXml nor LoadXmlFormat
            /// carries it.
            /// </summary>
            [MarshalAs(UnmanagedType.BStr)]
            public String szVirtualDatabaseName;
            /// <summary>
            /// Default flag. LoadXmlFormat carries it across its own reset unless the document
            /// supplies a new value.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool bDefault;
        }

        //--- Constructor /destructor ---
        /// <summary>
        /// CNetSetup
        /// </summary>
        public CNetSetup()
        {
            // Reserves the shared-memory name at construction, so SharedMemoryWriterName stays the
            // same for the life of the object.
            m_strTransferShmName = GetSharedMemoryWriterName();
            // Builds the empty object graph with the forced defaults. A new setup starts with no
            // channels, no triggers, and every section at its constructor values.
            Init();
        }

        /// <summary>
        /// CNetSetup
        /// </summary>
        public CNetSetup(System.Data.DataRow dr)
        {
            // A database-backed setup keeps its row and takes no shared-memory name here. The name
            // is created lazily on first use of SharedMemoryWriterName.
            _dr = dr;
            // Builds the default object graph first, then overwrites the plain setup fields from
            // the row.
            InitDataRow();
        }

        /// <summary>
        /// CNetSetup
        /// </summary>
        ~CNetSetup()
        {
            // Finalizer path. It releases the transfer mapping if WriteToSharedMemory left one
            // open.
            CloseSharedMemory();
        }

        #region Properties

        /// <summary>
        /// Marks this setup as the default one. A loaded document with a Setup element replaces the
        /// value from its required Default child.
        /// </summary>
        public bool Default
        {
            get
            {
                // Every setter below writes the struct field and then raises Modified. Init relies
                // on this when it forces the defaults.
                return m_Setup.bDefault;
            }
            set
            {
                m_Setup.bDefault = value;
                // Raised even when the new value equals the old one, so any assignment, including
                // one from Init, marks the setup modified.
                Modified = true;
            }
        }

        /// <summary>
        /// StorageVersion
        /// </summary>
        public string StorageVersion
        {
            // Reports the storage version as text, for example "20130130", independent of what a
            // loaded file contained.
            get { return STORAGE_SETUPVERSION1.ToString(); } //Storage Version needed as additional property
        }

        /// <summary>
        /// Unlike Id and UniqueId, DatabaseId is not in the exclusion list. It therefore appears in
        /// Properties and Equals compares it, and two setups that differ only here are not equal.
        /// </summary>
        public String DatabaseId
        {
            get
            {
                return m_Setup.szDatabaseId;
            }
            set
            {
                m_Setup.szDatabaseId = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Left out of Properties and of Equals. The value lives only in memory and in the data
        /// row, because the XML format carries no element for it.
        /// </summary>
        public String VirtualDatabaseName
        {
            get
            {
                return m_Setup.szVirtualDatabaseName;
            }

            set
            {
                m_Setup.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Free text. SaveXml escapes XML special characters in it, LoadXmlFormat turns them back,
        /// and InitDataRow takes the row value as it is.
        /// </summary>
        public String Name
        {
            get
            {
                return m_Setup.szName;
            }
            set
            {
                m_Setup.szName = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Free text under the same escaping rule as Name. Init sets it to an empty string.
        /// </summary>
        public String Creator
        {
            get
            {
                return m_Setup.szCreator;
            }
            set
            {
                m_Setup.szCreator = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Empty after Init. It is part of the value snapshot, so RestoreOriginalValues puts the
        /// backed-up text back through this setter.
        /// </summary>
        public String WorkspacePrefixName
        {
            get
            {
                return m_Setup.szWorkspacePrefixName;
            }
            set
            {
                m_Setup.szWorkspacePrefixName = value;
                Modified = true;
            }
        }

        /// <summary>
        /// False after Init. It is part of the value snapshot under its own name.
        /// </summary>
        public bool GroupDataInSameWs
        {
            get
            {
                return m_Setup.bGroupDataInSameWs;
            }
            set
            {
                m_Setup.bGroupDataInSameWs = value;
                Modified = true;
            }
        }

        /// <summary>
        /// True after Init, the only grouping flag with that default.
        /// </summary>
        public bool GroupChannels
        {
            get
            {
                return m_Setup.bGroupChannels;
            }
            set
            {
                m_Setup.bGroupChannels = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Holds the layout name as text. A row-backed setup takes it from the ParametersLayout
        /// column, and a document from its ParametersLayout element.
        /// </summary>
        public String ParametersLayout
        {
            get
            {
                return m_Setup.szParametersLayout;
            }

            set
            {
                m_Setup.szParametersLayout = value;
                Modified = true;
            }
        }

        /// <summary>
        /// False after Init. It is written and read as the text True or False.
        /// </summary>
        public bool GroupFunctions
        {
            get
            {
                return m_Setup.bGroupFunctions;
            }
            set
            {
                m_Setup.bGroupFunctions = value;
                Modified = true;
            }
        }

        /// <summary>
        /// False after Init. It is written and read like the other flags.
        /// </summary>
        public bool Geometry
        {
            get
            {
                return m_Setup.bGeometry;
            }

            set
            {
                m_Setup.bGeometry = value;
                Modified = true;
            }
        }

        /// <summary>
        /// No XML element carries this value, and every document load resets it through Init, so
        /// after a file or shared-memory load it reads CONTINUOUS_MODE. Only the data row or a
        /// direct assignment sets another value.
        /// </summary>
        public netDataMode DataMode
        {
            get
            {
                return m_Setup.DataMode;
            }
            set
            {
                m_Setup.DataMode = value;
                Modified = true;
            }
        }

        /// <summary>
        /// As with DataMode, only the data row or a direct assignment changes it. File and
        /// shared-memory loads leave the Init value MASTER_ON.
        /// </summary>
        public SetupMaster Master
        {
            get
            {
                return m_Setup.Master;
            }
            set
            {
                m_Setup.Master = value;
                Modified = true;
            }
        }

        /// <summary>
        /// As with DataMode, the XML format has no element for it, so loads from a document leave
        /// DATA_SRC_HARDWARE.
        /// </summary>
        public DataSource DataSource
        {
            get
            {
                return m_Setup.DataSource;
            }
            set
            {
                m_Setup.DataSource = value;
                Modified = true;
            }
        }

        /// <summary>
        /// False after Init. It is part of the value snapshot under its own name.
        /// </summary>
        public bool AutoMetadata
        {
            get
            {

                return m_Setup.bAutoMetadata;
            }
            set
            {
                m_Setup.bAutoMetadata = value;
                Modified = true;
            }
        }

        /// <summary>
        /// The items are not written into the setup document. SaveXml stores only the name of the
        /// shared memory that the collection publishes itself, and LoadXmlFormat hands that name
        /// back to ReadShm.
        /// </summary>
        public INetParameters Parameters
        {
            get { return m_Parameters; }
        }

        /// <summary>
        /// Exposed through its interface. SaveXml casts each item back to CNetTransducer while
        /// iterating, so every item must be of that class.
        /// </summary>
        public INetTransducers Transducers
        {
            get { return m_Transducers; }
        }

        /// <summary>
        /// Interface access only. SaveXml iterates the items as CNetInputChannel, and the snapshot
        /// iterates them as INetInputChannel.
        /// </summary>
        public INetInputChannels InputChannels
        {
            get { return m_InputChannels; }
        }


        /// <summary>
        /// DisableAllHardwareTachos, the snapshot methods and SaveXml all iterate this same
        /// collection.
        /// </summary>
        public INetTachoChannels TachoChannels
        {
            get { return m_TachoChannels; }
        }

        /// <summary>
        /// Loaded frontends are added here with their Parent already set to this setup.
        /// </summary>
        public INetFrontends Frontends
        {
            get { return m_Frontends; }
        }

        /// <summary>
        /// Returns the instance from the latest Init, so it changes after Clean or any load.
        /// </summary>
        public INetAcquisition Acquisition
        {
            get { return m_Acquisition; }
        }

        /// <summary>
        /// The collection was constructed through the INetSetup interface with an empty second
        /// argument.
        /// </summary>
        public INetSourceChannels SourceChannels
        {
            get { return m_SourceChannels; }
        }

        /// <summary>
        /// Current Rpm instance. It is read back from the element named RPM.
        /// </summary>
        public INetRpm Rpm
        {
            get { return m_Rpm; }
        }

        /// <summary>
        /// Current SinRed instance, read back from SinRed elements.
        /// </summary>
        public INetSinRed SinRed
        {
            get { return m_SinRed; }
        }

        /// <summary>
        /// Current SRS instance, together with its Limits table.
        /// </summary>
        public INetSRS SRS
        {
            get { return m_SRS; }
        }

        /// <summary>
        /// Current SteppedSine instance.
        /// </summary>
        public INetSteppedSine SteppedSine
        {
            get { return m_SteppedSine; }
        }

        /// <summary>
        /// Current Processing instance. Its AverageParameter is read as a float and converted to an
        /// integer on load.
        /// </summary>
        public INetProcessing Processing
        {
            get { return m_Processing; }
        }

        /// <summary>
        /// Current Saving instance. It is the only section whose empty values are left out when it
        /// is saved.
        /// </summary>
        public INetSaving Saving
        {
            get { return m_Saving; }
        }

        /// <summary>
        /// Current Throughput instance. Its Length is parsed with the invariant culture and has no
        /// fallback.
        /// </summary>
        public INetThroughput Throughput
        {
            get { return m_Throughput; }
        }

        /// <summary>
        /// Current Octave instance.
        /// </summary>
        public INetOctave Octave
        {
            get { return m_Octave; }
        }

        /// <summary>
        /// Current TimeFilter instance.
        /// </summary>
        public INetTimeFilter TimeFilter
        {
            get { return m_TimeFilter; }
        }

        /// <summary>
        /// Current Impact instance, which owns the Dofs list.
        /// </summary>
        public INetImpact Impact
        {
            get { return m_Impact; }
        }

        /// <summary>
        /// Current Resampling instance.
        /// </summary>
        public INetResampling Resampling
        {
            get { return m_Resampling; }
        }

        /// <summary>
        /// Current PostProcessing instance.
        /// </summary>
        public INetPostProcessing PostProcessing
        {
            get { return m_PostProcessing; }
        }

        /// <summary>
        /// Current ShockCapture instance, which owns two limit tables.
        /// </summary>
        public INetShockCapture ShockCapture
        {
            get { return m_ShockCapture; }
        }

        /// <summary>
        /// Strain channel collection, reused across resets.
        /// </summary>
        public INetStrainChannels StrainChannels
        {
            get { return m_StrainChannels; }
        }

        /// <summary>
        /// Temperature channel collection, reused across resets.
        /// </summary>
        public INetTempChannels TempChannels
        {
            get { return m_TempChannels; }
        }

        /// <summary>
        /// Current Sound instance, which owns the noise correction table.
        /// </summary>
        public INetSound Sound
        {
            get { return m_Sound; }
        }

        /// <summary>
        /// Current PostAutomation instance.
        /// </summary>
        public INetPostAutomation PostAutomation
        {
            get { return m_PostAutomation; }
        }

        /// <summary>
        /// Name under which WriteToSharedMemory publishes the document. The parameterless
        /// constructor fills it at once, while a row-built setup gets it only when this getter
        /// first runs.
        /// </summary>
        public string SharedMemoryWriterName
        {
            get
            {
                // Lazily builds a name unique per object: "_SetupShm_" + a new GUID + "_" + local
                // time as yyyyMMdd_HHmmss. Once set, the name is kept, so repeated writes reuse
                // the same name.
                if (string.IsNullOrEmpty(m_strTransferShmName))
                {
                    // Local time is used, so the suffix follows the machine's clock and time zone.
                    DateTime dtNow = DateTime.Now;
                    string timestamp = string.Format("{0:yyyyMMdd_HHmmss}", dtNow);
                    Guid newGuid = Guid.NewGuid();
                    // The result is 62 characters long: 10 for the prefix, 36 for the hyphenated
                    // GUID, 1 for the underscore and 15 for the timestamp.
                    m_strTransferShmName = @"_SetupShm_" + newGuid + "_" + timestamp;
                }
                // Later calls return the same string, because the field is no longer empty.
                return m_strTransferShmName;
            }
        }

        #region ICollectionProperties implementation
        /// <summary>
        /// Built once by InitializeProperties. Its insertion order fixes the integer indexes that
        /// Property(int) accepts.
        /// </summary>
        private Dictionary<string, PropertyInfo> m_Properties;

        /// <summary>
        /// Lists the names that Property accepts as a string index. Bookkeeping names and
        /// sub-object properties are not among them.
        /// </summary>
        public String[] Properties //netCLR property
        {
            get
            {
                // Builds the reflection cache on first access, so this getter can be used before
                // any other call.
                InitializeProperties();

                // ToArray copies the keys, so each call returns a new array, and a caller cannot
                // change the cache through it.
                return m_Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// RestoreOriginalValues rebuilds this list with new trigger objects, so items taken from
        /// it before a restore are no longer members afterwards.
        /// </summary>
        public INetTriggers Triggers //netCLR collection
        {
            get { return m_Triggers; }
        }

        /// <summary>
        /// On load it is filled only with devices whose element carries a DatabaseId.
        /// </summary>
        public INetCanDevices CanDevices //netCLR collection
        {
            get { return m_CanDevices; }
        }

        /// <summary>
        /// Filled on load under the same DatabaseId rule. MessageID is parsed as a 64-bit number.
        /// </summary>
        public INetCanSignals CanSignals //netCLR collection
        {
            get { return m_CanSignals; }
        }

        /// <summary>
        /// Returns one object, not a list, although it is grouped with the collections. Init
        /// replaces it on every reset.
        /// </summary>
        public INetGPSSetting GPSSetting //netCLR collection
        {
            get { return m_GPSSetting; }
        }

        #endregion //ICollectionProperties implementation

        /// <summary>
        /// The row values are written straight into the struct and do not go through the setters.
        /// Modified keeps whatever state Init left it in.
        /// </summary>
        private void InitDataRow()
        {
            // Init runs first, so every sub-object exists and the defaults are in place. The row
            // then overrides only the plain struct fields, and all collections stay empty.
            Init();

            // Column values are converted with Convert. A column whose value cannot be converted
            // to bool or int makes the constructor throw.
            m_Setup.szName = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._Name.ToString()));
            // The row's Id column becomes the DatabaseId and replaces the new id that Init
            // created.
            m_Setup.szDatabaseId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._Id.ToString()));
            m_Setup.szVirtualDatabaseName = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._VirtualDatabaseName.ToString()));
            m_Setup.szCreator = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._Creator.ToString()));
            m_Setup.szWorkspacePrefixName = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._WorkspacePrefixName.ToString()));
            // The IsDefault column fills the Default flag, written straight to the field.
            m_Setup.bDefault = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._IsDefault.ToString()));
            m_Setup.bGroupDataInSameWs = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._GroupDataInSameWs.ToString()));
            m_Setup.bGroupChannels = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._GroupChannels.ToString()));
            m_Setup.bGroupFunctions = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._GroupFunctions.ToString()));
            m_Setup.bGeometry = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._Geometry.ToString()));
            m_Setup.bAutoMetadata = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._AutoMetadata.ToString()));
            // Enum columns are stored as integers and cast without a range check. An unknown
            // number becomes an unnamed enum value.
            m_Setup.Master = (SetupMaster)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._Master.ToString()));
            m_Setup.DataSource = (DataSource)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._DataSource.ToString()));
            m_Setup.DataMode = (netDataMode)Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._DataMode.ToString()));
            // The layout name comes from the row and replaces "[None]".
            m_Setup.szParametersLayout = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._ParametersLayout.ToString()));
            // The row decides the version number, so it can differ from STORAGE_SETUPVERSION1.
            // StorageVersion still returns the constant.
            m_Setup.lVersionNumber = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, SetupsColumns._VersionNumber.ToString()));
        }

        #endregion //Properties

        //--- Methodes ---

        private void Init()
        {
            // Resets the struct. Every string field is null until the forced defaults below run.
            m_Setup = new stSetup();
            // The version is set to the current storage constant. Only InitDataRow changes it
            // afterwards.
            m_Setup.lVersionNumber = STORAGE_SETUPVERSION1;
            // Written to the field directly, so this store raises no Modified. The Default setter
            // further down sets the same value through the property.
            m_Setup.bDefault = false;

            // Reset first, but the default setters further down raise Modified again. A freshly
            // initialized setup therefore reports Modified == true.
            Modified = false;

            // The collections are reused rather than replaced: cleared and re-parented. References
            // that callers already obtained through the interface properties stay valid after
            // Clean or Load.
            if (m_Parameters == null)
                m_Parameters = new CNetParameters((INetBusinessObjectBase)this);
            else
            {
                // Clear empties the list but keeps the collection object itself.
                m_Parameters.Clear();
                // Parent is assigned again, even though the constructor already received this
                // setup.
                m_Parameters.Parent = this;
            }

            // Transducers follow the same reuse rule as Parameters: built on the first Init and
            // cleared on the ones after it.
            if (m_Transducers == null)
                m_Transducers = new CNetTransducers(this);
            else
            {
                m_Transducers.Clear();
                m_Transducers.Parent = this;
            }


            // Input channels are reused the same way.
            if (m_InputChannels == null)
                m_InputChannels = new CNetInputChannels(this);
            else
            {
                m_InputChannels.Clear();
                m_InputChannels.Parent = this;
            }

            // Tacho channels are reused the same way.
            if (m_TachoChannels == null)
                m_TachoChannels = new CNetTachoChannels(this);
            else
            {
                m_TachoChannels.Clear();
                m_TachoChannels.Parent = this;
            }

            // Triggers are reused the same way. RestoreOriginalValues later clears and refills
            // this same object.
            if (m_Triggers == null)
                m_Triggers = new CNetTriggers(this);
            else
            {
                m_Triggers.Clear();
                m_Triggers.Parent = this;
            }

            // CAN devices are reused the same way.
            if (m_CanDevices == null)
                m_CanDevices = new CNetCanDevices(this);
            else
            {
                m_CanDevices.Clear();
                m_CanDevices.Parent = this;
            }

            // CAN signals are reused the same way.
            if (m_CanSignals == null)
                m_CanSignals = new CNetCanSignals(this);
            else
            {
                m_CanSignals.Clear();
                m_CanSignals.Parent = this;
            }

            // The source and strain collections are constructed through the INetSetup interface,
            // unlike the others, which take this directly.
            if (m_SourceChannels == null)
                m_SourceChannels = new CNetSourceChannels((INetSetup)this, "");
            else
            {
                m_SourceChannels.Clear();
                m_SourceChannels.Parent = this;
            }

            // Strain channels are built through the INetSetup interface, like the source channels.
            if (m_StrainChannels == null)
                m_StrainChannels = new CNetStrainChannels((INetSetup)this);
            else
            {
                m_StrainChannels.Clear();
                m_StrainChannels.Parent = this;
            }

            // Temperature channels are reused the same way.
            if (m_TempChannels == null)
                m_TempChannels = new CNetTempChannels(this);
            else
            {
                m_TempChannels.Clear();
                m_TempChannels.Parent = this;
            }

            // Frontends are the last collection reset before the single sections are rebuilt.
            if (m_Frontends == null)
                m_Frontends = new CNetFrontends(this);
            else
            {
                m_Frontends.Clear();
                m_Frontends.Parent = this;
            }

            // The single-instance sections are always replaced by fresh objects. Any earlier
            // reference to Acquisition, Rpm and the others is detached from this setup after Init.
            m_Acquisition = new CNetAcquisition();
            // Each new section gets its Parent right after construction, before any value is
            // loaded into it.
            m_Acquisition.Parent = this;

            m_GPSSetting = new CNetGPSSetting();
            // GPSSetting is created like a section, not reused like the collections above.
            m_GPSSetting.Parent = this;

            m_Rpm = new CNetRpm();
            // Rpm is replaced, which also resets its Activated flag to the constructor value.
            m_Rpm.Parent = this;

            m_SinRed = new CNetSinRed();
            m_SinRed.Parent = this;

            m_SRS = new CNetSRS();
            m_SRS.Parent = this;

            // SteppedSine is replaced the same way.
            m_SteppedSine = new CNetSteppedSine();
            m_SteppedSine.Parent = this;

            // Processing is replaced, so a Processing element without children later leaves these
            // constructor values.
            m_Processing = new CNetProcessing();
            m_Processing.Parent = this;

            m_Throughput = new CNetThroughput();
            m_Throughput.Parent = this;

            m_Octave = new CNetOctave();
            m_Octave.Parent = this;

            m_TimeFilter = new CNetTimeFilter();
            m_TimeFilter.Parent = this;

            // Impact is replaced, and with it its Dofs list, so loaded Dofs never mix with earlier
            // ones.
            m_Impact = new CNetImpact();
            m_Impact.Parent = this;

            m_Resampling = new CNetResampling();
            m_Resampling.Parent = this;

            m_PostProcessing = new CNetPostProcessing();
            m_PostProcessing.Parent = this;

            // ShockCapture is replaced together with its limit tables.
            m_ShockCapture = new CNetShockCapture();
            m_ShockCapture.Parent = this;

            // Sound is replaced together with its correction table.
            m_Sound = new CNetSound();
            m_Sound.Parent = this;

            // Saving starts with an empty name argument. The saved and loaded values fill it
            // later.
            m_Saving = new CNetSaving("");
            m_Saving.Parent = this;

            m_PostAutomation = new CNetPostAutomation();
            // PostAutomation is the last section created before the defaults are forced.
            m_PostAutomation.Parent = this;


            // Force default values

            Default = false;
            // Set through the property, which raises Modified again after the reset above.
            GroupDataInSameWs = false;
            // GroupChannels starts true. GroupDataInSameWs, GroupFunctions, Geometry and
            // AutoMetadata start false.
            GroupChannels = true;
            GroupFunctions = false;
            Geometry = false;
            AutoMetadata = false;
            // Default setup name. A data row or a loaded document replaces it.
            Name = @"Setup";
            Creator = "";
            // MASTER_ON also remains after any document load, because the XML format has no Master
            // element.
            Master = SetupMaster.MASTER_ON;
            // Hardware is the default data source.
            DataSource = ELSAVIO.Common.Enums.DataSource.DATA_SRC_HARDWARE;
            // "[None]" names the built-in parameters layout. It is not an empty value.
            ParametersLayout = "[None]"; //SOA built-in layout.
            // Continuous mode is the default data mode.
            DataMode = netDataMode.CONTINUOUS_MODE;
            WorkspacePrefixName = "";
            // Every initialization gets a new database id. Load replaces it only when the file
            // carries a DatabaseId element.
            DatabaseId = DBHelper.CreateNewId();
            // Reset to empty on every Init, which includes Clean and every load.
            VirtualDatabaseName = "";

        }

        /// <summary>
        /// Drops all channels, triggers and section values back to the Init defaults. It always
        /// returns true.
        /// </summary>
        public bool Clean()
        {
            // The same reset a new object gets, except that the collection objects are reused and
            // the shared-memory name is kept.
            Init();

            return true;
        }

        public bool Copy(INetSetup Input)
        {
            return true;
        }

        /// <summary>
        /// With xmlSetupFormat false, strFilename is an index file written by Save. Only the first
        /// Setup element is used, and its File child names the real setup document. With true,
        /// strFilename is the setup document itself.
        /// </summary>
        public bool Load(string strFilename, bool xmlSetupFormat = false)
        {
            // Every early exit below returns this false.
            bool bRet = false;
            // Stays null if the real document is missing or fails to parse.
            XDocument xmlDoc = null;

            // An empty name or a missing file returns false before Init, so the current setup
            // stays untouched.
            if (string.IsNullOrEmpty(strFilename)) return bRet;
            if (!File.Exists(strFilename)) return bRet;
            // The reset happens before the index is parsed. If the referenced file turns out to be
            // missing, the setup is left at defaults and false is returned.
            Init();
            // With xmlSetupFormat true, this path is the document to load.
            string file = strFilename;

            // Index format: file is replaced by the path named inside the index.
            if (!xmlSetupFormat)
            {
                // Parsing the index is outside the try block, so a malformed index file throws to
                // the caller.
                var xDocument = XDocument.Load(strFilename);
                // Descendants finds Setup elements at any depth under the index root.
                var setups = from iSetup in xDocument.Descendants("Setup") select iSetup;

                foreach (var iSetup in setups)
                {
                    file = iSetup.Element("File")?.Value;
                    // A missing File element gives null, and File.Exists(null) is false. Both
                    // cases end with an empty name and a false result.
                    if (!File.Exists(file))
                        file = string.Empty;
                    break;
                }
            }
            try
            {
                // An empty name from the index step skips the parse and leads to a false result.
                if (!string.IsNullOrEmpty(file))
                    xmlDoc = XDocument.Load(file);
            }
            catch (Exception e)
            {
                Logger.Error($"CNetSetup: Load => {e}");
            }

            // A load or parse failure of the real document was logged above. It ends here with
            // false.
            if (xmlDoc == null)
                return bRet;

            // LoadXmlFormat resets the setup once more before it fills values. The Init above
            // therefore only matters for the failure paths between it and this call.
            bRet = LoadXmlFormat(xmlDoc);

            // True only when LoadXmlFormat got through every required element.
            return bRet;
        }

        /// <summary>
        /// Rebuilds the whole setup from a parsed setup document. This is shared by Load and
        /// ReadFromSharedMemory. Most child elements are required: Element(name).Value on a missing
        /// element throws, the catch below turns that into false, and sections read before the
        /// failure stay filled.
        /// </summary>
        private bool LoadXmlFormat(XDocument xmlDoc)
        {
            // Debug entries mark the start and end of each load in the log.
            Logger.Debug("Beginn");
            bool bRet = false;
            // Type.Missing fills the optional key, before and after arguments of the COM-style Add
            // methods.
            object miss = Type.Missing;

            try
            {
                // Both callers already reject a null document. This guard returns before any reset
                // happens.
                if (xmlDoc == null) return bRet;

                //Preserve the setups Default property
                bool SetupDefault = m_Setup.bDefault;


                // Init clears every collection, so loading never merges into existing channels.
                Init();

                // Restores Default after the reset. A Setup element in the document overwrites it
                // again from its Default child, so the old flag survives only when the document
                // has no Setup element.
                m_Setup.bDefault = SetupDefault;

                // Descendants searches at any depth, so wrapper elements such as Frontends or
                // Transducers need not be matched explicitly.
                var setups = from iSetup in xmlDoc.Descendants("Setup") select iSetup;

                // Each Setup element is applied in turn. With several, the channel lists grow
                // across them, while the plain fields end with the last element's values.
                foreach (var iSetup in setups)
                {
                    // DatabaseId is optional. Without it, the id that Init generated stays.
                    if (iSetup.Elements("DatabaseId").Any())
                        m_Setup.szDatabaseId = iSetup.Element("DatabaseId").Value;

                    // Text fields were escaped by SaveXml and are unescaped here. Fields read
                    // without this call, such as Model or CalibrationType, come back exactly as
                    // stored.
                    m_Setup.szName = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iSetup.Element("Name").Value);
                    // Booleans were written with bool.ToString ("True"/"False"). Convert.ToBoolean
                    // accepts these in any letter case.
                    m_Setup.bDefault = Convert.ToBoolean(iSetup.Element("Default").Value);
                    m_Setup.szCreator = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iSetup.Element("Creator").Value);
                    m_Setup.szWorkspacePrefixName = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iSetup.Element("WorkspacePrefixName").Value);
                    m_Setup.bGroupDataInSameWs = Convert.ToBoolean(iSetup.Element("GroupDataInSameWs").Value);
                    m_Setup.bGroupChannels = Convert.ToBoolean(iSetup.Element("GroupChannels").Value);
                    m_Setup.szParametersLayout = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iSetup.Element("ParametersLayout").Value);
                    m_Setup.bGroupFunctions = Convert.ToBoolean(iSetup.Element("GroupFunctions").Value);
                    m_Setup.bGeometry = Convert.ToBoolean(iSetup.Element("Geometry").Value);
                    m_Setup.bAutoMetadata = Convert.ToBoolean(iSetup.Element("AutoMetadata").Value);

                    // The Parameters element carries a shared-memory name, not the parameters
                    // themselves. That mapping must still exist when this runs.
                    if (iSetup.Elements("Parameters").Any())
                    {
                        // The shared-memory name that Parameters reads from is taken from the
                        // document.
                        string strShmName = iSetup.Element("Parameters").Value;
                        Parameters.ReadShm(strShmName);
                    }

                    // Frontends are added with list-changed notifications left on, unlike the
                    // transducer and channel lists below.
                    var iFrontends = from iFrontend in iSetup.Descendants("Frontend") select iFrontend;

                    foreach (var iFrontend in iFrontends)
                    {
                        CNetFrontend netFrontend = new CNetFrontend();
                        if (netFrontend != null)
                        {
                            if (iFrontend.Elements("DatabaseId").Any())
                                netFrontend.DatabaseId = iFrontend.Element("DatabaseId").Value;

                            // Enum fields are stored as their integer values and cast without a
                            // range check.
                            netFrontend.Type = (netFrontendType)Convert.ToInt32(iFrontend.Element("Type").Value);
                            // Module and LogicalAddress are taken as raw text, without unescaping.
                            netFrontend.Module = iFrontend.Element("Module").Value;
                            netFrontend.Model = Convert.ToInt32(iFrontend.Element("Model").Value);
                            netFrontend.LogicalAddress = iFrontend.Element("LogicalAddress").Value;
                            // A non-numeric Slot or Cage throws FormatException. The catch at the
                            // end turns that into false, with everything read so far left in
                            // place.
                            netFrontend.Slot = Convert.ToInt32(iFrontend.Element("Slot").Value);
                            netFrontend.Cage = Convert.ToInt32(iFrontend.Element("Cage").Value);

                            object oFrontend = netFrontend;
                            // Parent is set before Add, so the collection sees a fully wired item.
                            netFrontend.Parent = this;
                            // The item goes in by ref as an object. The three Type.Missing slots
                            // leave the key and position choices to the collection.
                            Frontends.Add(ref oFrontend, ref miss, ref miss, ref miss);
                        }
                    }

                    var iTransducers = from iTransducer in iSetup.Descendants("Transducer") select iTransducer;

                    // List-changed notifications are paused during the bulk add and switched back
                    // on after the loop. This avoids one notification per transducer.
                    Transducers.RaiseListChangedEvent = false;

                    // Each Transducer element below the Setup element becomes one item, in
                    // document order. That is the order the legacy trigger step indexes later.
                    foreach (var iTransducer in iTransducers)
                    {
                        CNetTransducer netTransducer = new CNetTransducer();
                        if (netTransducer != null)
                        {
                            if (iTransducer.Elements("DatabaseId").Any())
                                netTransducer.DatabaseId = iTransducer.Element("DatabaseId").Value;

                            netTransducer.SerialNumber = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iTransducer.Element("SerialNumber").Value);
                            // Model is taken as raw text, without unescaping.
                            netTransducer.Model = iTransducer.Element("Model").Value;
                            netTransducer.InputMode = (InputMode)Convert.ToInt32(iTransducer.Element("InputMode").Value);
                            // GetSingle parses with en-US rules and keeps the object's own default
                            // when the text does not parse.
                            netTransducer.Sensitivity = GetSingle(iTransducer.Element("Sensitivity").Value, netTransducer.Sensitivity);
                            netTransducer.Unit = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(Convert.ToString(iTransducer.Element("Unit").Value));
                            netTransducer.CalibrationType = iTransducer.Element("CalibrationType").Value;
                            // The same local holds each date string in turn below.
                            string date = iTransducer.Element("CalibrationDate").Value;
                            // Dates are stored as ISO strings and converted back by CNetDateTime.
                            netTransducer.CalibrationDate = CNetDateTime.ConvertIsoStringToDateTime(date);
                            date = iTransducer.Element("CalibrationDue").Value;
                            netTransducer.CalibrationDue = CNetDateTime.ConvertIsoStringToDateTime(date);
                            netTransducer.Comment = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iTransducer.Element("Comment").Value);
                            netTransducer.CalibrationValue = GetSingle(iTransducer.Element("CalibrationValue").Value, netTransducer.CalibrationValue);
                            netTransducer.CalibrationBlocksize = GetSingle(iTransducer.Element("CalibrationBlocksize").Value, netTransducer.CalibrationBlocksize);
                            netTransducer.CalibrationSampleFrequency = GetSingle(iTransducer.Element("CalibrationSampleFrequency").Value, netTransducer.CalibrationSampleFrequency);
                            date = iTransducer.Element("MasterCalDate").Value;
                            netTransducer.MasterCalDate = CNetDateTime.ConvertIsoStringToDateTime(date);
                            date = iTransducer.Element("MasterCalDue").Value;
                            netTransducer.MasterCalDue = CNetDateTime.ConvertIsoStringToDateTime(date);
                            netTransducer.MasterCalSensitivity = GetSingle(iTransducer.Element("MasterCalSensitivity").Value, netTransducer.MasterCalSensitivity);
                            netTransducer.MasterCalComment = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iTransducer.Element("MasterCalComment").Value);
                            netTransducer.CalibrationComment = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iTransducer.Element("CalibrationComment").Value);

                            object oTransducer = netTransducer;
                            netTransducer.Parent = this;
                            // Added with its Parent already set, while notifications are paused.
                            Transducers.Add(ref oTransducer, ref miss, ref miss, ref miss);
                        }
                    }

                    Transducers.RaiseListChangedEvent = true;

                    var iInputChannels = from iInputChannel in iSetup.Descendants("InputChannel") select iInputChannel;

                    // Paused for the input channel loop, as for the transducers.
                    InputChannels.RaiseListChangedEvent = false;

                    // Input channels are appended in document order, the order in which SaveXml
                    // wrote them.
                    foreach (var iInputChannel in iInputChannels)
                    {
                        CNetInputChannel netInputChannel = new CNetInputChannel();
                        if (netInputChannel != null)
                        {
                            if (iInputChannel.Elements("DatabaseId").Any())
                                netInputChannel.DatabaseId = iInputChannel.Element("DatabaseId").Value;

                            // Channel names are unescaped like the other free text.
                            netInputChannel.Name = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iInputChannel.Element("Name").Value);
                            netInputChannel.Recorded = Convert.ToBoolean(iInputChannel.Element("Recorded").Value);
                            netInputChannel.Range = GetSingle(iInputChannel.Element("Range").Value, netInputChannel.Range);
                            netInputChannel.PreGain = GetSingle(iInputChannel.Element("PreGain").Value, netInputChannel.PreGain);
                            netInputChannel.Offset = GetSingle(iInputChannel.Element("Offset").Value, netInputChannel.Offset);
                            netInputChannel.AcqScaleFactor = GetSingle(iInputChannel.Element("AcqScaleFactor").Value, netInputChannel.AcqScaleFactor);
                            netInputChannel.TachoPulses = GetSingle(iInputChannel.Element("TachoPulses").Value, netInputChannel.TachoPulses);
                            netInputChannel.Hysteresis = GetSingle(iInputChannel.Element("Hysteresis").Value, netInputChannel.Hysteresis);
                            netInputChannel.TachoLevel = GetSingle(iInputChannel.Element("TachoLevel").Value, netInputChannel.TachoLevel);
                            // The tacho usage is stored as the enum's integer value.
                            netInputChannel.Tacho = (netChannelUsage)Convert.ToInt32(iInputChannel.Element("Tacho").Value);
                            netInputChannel.TachoMaster = Convert.ToBoolean(iInputChannel.Element("TachoMaster").Value);
                            netInputChannel.TachoTriggerMode = (TriggerMode)Convert.ToInt32(iInputChannel.Element("TachoTriggerMode").Value);
                            netInputChannel.TachoUnit = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iInputChannel.Element("TachoUnit").Value);
                            netInputChannel.Usage = (InputUsage)Convert.ToInt32(iInputChannel.Element("Usage").Value);
                            netInputChannel.Coupling = (Coupling)Convert.ToInt32(iInputChannel.Element("Coupling").Value);
                            netInputChannel.Differential = (Differential)Convert.ToInt32(iInputChannel.Element("Differential").Value);
                            netInputChannel.InputWeighting = (InputWeighting)Convert.ToInt32(iInputChannel.Element("InputWeighting").Value);
                            netInputChannel.BridgeExcitation = GetSingle(iInputChannel.Element("BridgeExcitation").Value, netInputChannel.BridgeExcitation);

                            object oInputChannel = netInputChannel;
                            netInputChannel.Parent = this;
                            // Added while notifications are paused. The flag is switched back on
                            // after the loop.
                            InputChannels.Add(ref oInputChannel, ref miss, ref miss, ref miss);
                        }
                    }

                    InputChannels.RaiseListChangedEvent = true;

                    var iTachoChannels = from iTachoChannel in iSetup.Descendants("TachoChannel") select iTachoChannel;

                    // Paused for the tacho channel loop.
                    TachoChannels.RaiseListChangedEvent = false;

                    foreach (var iTachoChannel in iTachoChannels)
                    {
                        CNetTachoChannel netTachoChannel = new CNetTachoChannel();
                        if (netTachoChannel != null)
                        {
                            if (iTachoChannel.Elements("DatabaseId").Any())
                                netTachoChannel.DatabaseId = iTachoChannel.Element("DatabaseId").Value;

                            netTachoChannel.Name = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iTachoChannel.Element("Name").Value);
                            netTachoChannel.Pulses = GetSingle(iTachoChannel.Element("Pulses").Value, netTachoChannel.Pulses);
                            netTachoChannel.Hysteresis = GetSingle(iTachoChannel.Element("Hysteresis").Value, netTachoChannel.Hysteresis);
                            netTachoChannel.Level = GetSingle(iTachoChannel.Element("Level").Value, netTachoChannel.Level);
                            netTachoChannel.Master = Convert.ToBoolean(iTachoChannel.Element("Master").Value);
                            netTachoChannel.Unit = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iTachoChannel.Element("Unit").Value);
                            netTachoChannel.Usage = (netChannelUsage)Convert.ToInt32(iTachoChannel.Element("Usage").Value);
                            netTachoChannel.Mode = (netChannelMode)Convert.ToInt32(iTachoChannel.Element("Mode").Value);
                            // Channel is a plain integer, read without a range check.
                            netTachoChannel.Channel = Convert.ToInt32(iTachoChannel.Element("Channel").Value);
                            netTachoChannel.TriggerMode = (TriggerMode)Convert.ToInt32(iTachoChannel.Element("TriggerMode").Value);

                            object oTachoChannel = netTachoChannel;
                            netTachoChannel.Parent = this;
                            TachoChannels.Add(ref oTachoChannel, ref miss, ref miss, ref miss);
                        }
                    }

                    TachoChannels.RaiseListChangedEvent = true;

                    var iTriggers = from iTrigger in iSetup.Descendants("Trigger") select iTrigger;

                    // Paused for the trigger loop.
                    Triggers.RaiseListChangedEvent = false;

                    foreach (var iTrigger in iTriggers)
                    {
                        CNetTrigger netTrigger = new CNetTrigger();
                        if (netTrigger != null)
                        {
                            // A trigger without a DatabaseId element is skipped entirely and never
                            // added. CAN devices and CAN signals below follow the same rule.
                            if (iTrigger.Elements("DatabaseId").Any())
                            {
                                netTrigger.DatabaseId = iTrigger.Element("DatabaseId").Value;
                                // Mode is cast from its integer without a range check.
                                netTrigger.Mode = (TriggerMode)Convert.ToInt32(iTrigger.Element("Mode").Value);
                                // The channel is read as an integer. The legacy step below treats
                                // the Acquisition trigger channel as one-based.
                                netTrigger.Channel = Convert.ToInt32(iTrigger.Element("Channel").Value);
                                netTrigger.Level = GetSingle(iTrigger.Element("Level").Value, netTrigger.Level);
                                netTrigger.Pretrigger = GetSingle(iTrigger.Element("Pretrigger").Value, netTrigger.Level); // Pretrigger instead of Delay
                                netTrigger.Hysteresis = GetSingle(iTrigger.Element("Hysteresis").Value, netTrigger.Level);
                                netTrigger.Unit = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iTrigger.Element("Unit").Value);

                                object oTrigger = netTrigger;
                                netTrigger.Parent = this;
                                Triggers.Add(ref oTrigger, ref miss, ref miss, ref miss);
                            }
                        }
                    }

                    Triggers.RaiseListChangedEvent = true;

                    var iCanDevices = from iCanDevice in iSetup.Descendants("CanDevice") select iCanDevice;

                    // Paused for the CAN device loop.
                    CanDevices.RaiseListChangedEvent = false;

                    foreach (var iCanDevice in iCanDevices)
                    {
                        CNetCanDevice netCanDevice = new CNetCanDevice();
                        if (netCanDevice != null)
                        {
                            if (iCanDevice.Elements("DatabaseId").Any())
                            {
                                netCanDevice.DatabaseId = iCanDevice.Element("DatabaseId").Value;
                                // BusNumber is read as an integer.
                                netCanDevice.BusNumber = Convert.ToInt32(iCanDevice.Element("BusNumber").Value);
                                netCanDevice.DbPath = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iCanDevice.Element("DbPath").Value);
                                // The baud rate is cast from its integer value.
                                netCanDevice.BaudRate = (CanDeviceBaudRate)Convert.ToInt32(iCanDevice.Element("BaudRate").Value);
                                netCanDevice.CANDevice = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iCanDevice.Element("CANDevice").Value);
                                netCanDevice.Mode = (CanDeviceMode)Convert.ToInt32(iCanDevice.Element("Mode").Value);
                                // CanFD is read as True or False text.
                                netCanDevice.CanFD = Convert.ToBoolean(iCanDevice.Element("CanFD").Value);
                                netCanDevice.FDConfigString = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iCanDevice.Element("FDConfigString").Value);

                                object oCanDevice = netCanDevice;
                                netCanDevice.Parent = this;
                                CanDevices.Add(ref oCanDevice, ref miss, ref miss, ref miss);
                            }
                        }
                    }

                    CanDevices.RaiseListChangedEvent = true;

                    var iCanSignals = from iCanSignal in iSetup.Descendants("CanSignal") select iCanSignal;

                    // Paused for the CAN signal loop.
                    CanSignals.RaiseListChangedEvent = false;

                    foreach (var iCanSignal in iCanSignals)
                    {
                        CNetCanSignal netCanSignal = new CNetCanSignal();
                        if (netCanSignal != null)
                        {
                            if (iCanSignal.Elements("DatabaseId").Any())
                            {
                                netCanSignal.DatabaseId = iCanSignal.Element("DatabaseId").Value;
                                // BusNumber is read as an integer, with no check against the
                                // devices loaded above.
                                netCanSignal.BusNumber = Convert.ToInt32(iCanSignal.Element("BusNumber").Value);
                                netCanSignal.MessageName = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iCanSignal.Element("MessageName").Value);
                                // The message id is read as a 64-bit value. Extended CAN
                                // identifiers exceed 16 bits, and an Int32 parse could not hold
                                // every value of the property.
                                netCanSignal.MessageID = Convert.ToInt64(iCanSignal.Element("MessageID").Value);
                                netCanSignal.MessageFormat = (CanSignalMessageFormat)Convert.ToInt32(iCanSignal.Element("MessageFormat").Value);
                                netCanSignal.ChannelName = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iCanSignal.Element("ChannelName").Value);
                                netCanSignal.DisplayName = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iCanSignal.Element("DisplayName").Value);
                                netCanSignal.Interpolation = (CanSignalInterpolation)Convert.ToInt32(iCanSignal.Element("Interpolation").Value);
                                netCanSignal.UnitDBC = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iCanSignal.Element("UnitDBC").Value);
                                netCanSignal.Unit = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iCanSignal.Element("Unit").Value);
                                // Start bit and bit length are plain integers read without range
                                // checks.
                                netCanSignal.StartBit = Convert.ToInt32(iCanSignal.Element("StartBit").Value);
                                netCanSignal.LengthBits = Convert.ToInt32(iCanSignal.Element("LengthBits").Value);
                                netCanSignal.Endianess = (CanSignalEndianess)Convert.ToInt32(iCanSignal.Element("Endianess").Value);
                                netCanSignal.ValueType = (CanSignalValueType)Convert.ToInt32(iCanSignal.Element("ValueType").Value);
                                // Scaling values use GetDouble, so full double precision survives
                                // a round trip.
                                netCanSignal.UnitFactor = GetDouble(iCanSignal.Element("UnitFactor").Value, netCanSignal.UnitFactor);
                                netCanSignal.UnitOffset = GetDouble(iCanSignal.Element("UnitOffset").Value, netCanSignal.UnitOffset);
                                // UpdateRate uses GetSingle, while the two scaling values above
                                // use GetDouble.
                                netCanSignal.UpdateRate = GetSingle(iCanSignal.Element("UpdateRate").Value, netCanSignal.UpdateRate);
                                netCanSignal.MultiplexerStartBit = Convert.ToInt32(iCanSignal.Element("MultiplexerStartBit").Value);
                                netCanSignal.MultiplexerLengthBits = Convert.ToInt32(iCanSignal.Element("MultiplexerLengthBits").Value);
                                netCanSignal.MultiplexerEndianess = (CanSignalEndianess)Convert.ToInt32(iCanSignal.Element("MultiplexerEndianess").Value);
                                netCanSignal.MultiplexerValueType = (CanSignalValueType)Convert.ToInt32(iCanSignal.Element("MultiplexerValueType").Value);
                                // The multiplexer value is read as a plain integer.
                                netCanSignal.MultiplexerValue = Convert.ToInt32(iCanSignal.Element("MultiplexerValue").Value);

                                object oCanSignal = netCanSignal;
                                netCanSignal.Parent = this;
                                CanSignals.Add(ref oCanSignal, ref miss, ref miss, ref miss);
                            }
                        }
                    }

                    CanSignals.RaiseListChangedEvent = true;


                    // The local named GPSSetting hides the property of the same name, so the
                    // section itself is reached through this below.
                    var GPSSetting = from iGPSSetting in iSetup.Descendants("GPSSetting") select iGPSSetting;

                    foreach (var iGPSSetting in GPSSetting)
                    {
                        if (GPSSetting != null)
                        {
                            // Elements here runs over the whole query. The check passes when any
                            // GPSSetting element has a DatabaseId child, and each matched element
                            // must then carry all the children read below.
                            if (GPSSetting.Elements("DatabaseId").Any())
                            {
                                // GPSSetting is a single object, so each element found overwrites
                                // the same instance. The last one in document order wins.
                                this.GPSSetting.DatabaseId = iGPSSetting.Element("DatabaseId").Value;
                                this.GPSSetting.StoreInMetadata = Convert.ToBoolean(iGPSSetting.Element("StoreInMetadata").Value);
                                this.GPSSetting.StoreTrack = Convert.ToBoolean(iGPSSetting.Element("StoreTrack").Value);
                                this.GPSSetting.StoreLatitudeOverTime = Convert.ToBoolean(iGPSSetting.Element("StoreLatitudeOverTime").Value);
                                this.GPSSetting.StoreLongitudeOverTime = Convert.ToBoolean(iGPSSetting.Element("StoreLongitudeOverTime").Value);
                                this.GPSSetting.StoreVelocityOverTime = Convert.ToBoolean(iGPSSetting.Element("StoreVelocityOverTime").Value);
                                this.GPSSetting.StoreAltitudeOverTime = Convert.ToBoolean(iGPSSetting.Element("StoreAltitudeOverTime").Value);
                                this.GPSSetting.StoreHeadingOverTime = Convert.ToBoolean(iGPSSetting.Element("StoreHeadingOverTime").Value);
                                this.GPSSetting.StoreAllMessages = Convert.ToBoolean(iGPSSetting.Element("StoreAllMessages").Value);
                            }
                        }
                    }

                    // Source channels are added with notifications left on.
                    var iSourceChannels = from iSourceChannel in iSetup.Descendants("SourceChannel") select iSourceChannel;

                    foreach (var iSourceChannel in iSourceChannels)
                    {
                        CNetSourceChannel netSourceChannel = new CNetSourceChannel();
                        if (netSourceChannel != null)
                        {
                            if (iSourceChannel.Elements("DatabaseId").Any())
                                netSourceChannel.DatabaseId = iSourceChannel.Element("DatabaseId").Value;

                            netSourceChannel.Name = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iSourceChannel.Element("Name").Value);
                            // Usage and Mode are cast from integers without range checks.
                            netSourceChannel.Usage = (SourceUsage)Convert.ToInt32(iSourceChannel.Element("Usage").Value);
                            netSourceChannel.Mode = (SourceMode)Convert.ToInt32(iSourceChannel.Element("Mode").Value);
                            netSourceChannel.Level = GetSingle(iSourceChannel.Element("Level").Value, netSourceChannel.Level);
                            netSourceChannel.BurstPercent = GetSingle(iSourceChannel.Element("BurstPercent").Value, netSourceChannel.BurstPercent);
                            netSourceChannel.RampTime = GetSingle(iSourceChannel.Element("RampTime").Value, netSourceChannel.RampTime);
                            netSourceChannel.SineFrequency = GetSingle(iSourceChannel.Element("SineFrequency").Value, netSourceChannel.SineFrequency);
                            netSourceChannel.SinePhase = GetSingle(iSourceChannel.Element("SinePhase").Value, netSourceChannel.SinePhase);
                            netSourceChannel.Bandwidth = GetSingle(iSourceChannel.Element("Bandwidth").Value, netSourceChannel.Bandwidth);
                            netSourceChannel.EndFrequency = GetSingle(iSourceChannel.Element("EndFrequency").Value, netSourceChannel.EndFrequency);
                            netSourceChannel.SweepType = (SweepType)Convert.ToInt32(iSourceChannel.Element("SweepType").Value);
                            netSourceChannel.StartFrequency = GetSingle(iSourceChannel.Element("StartFrequency").Value, netSourceChannel.StartFrequency);
                            netSourceChannel.StartPhase = GetSingle(iSourceChannel.Element("StartPhase").Value, netSourceChannel.StartPhase);
                            netSourceChannel.Filename = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iSourceChannel.Element("Filename").Value);
                            netSourceChannel.SweepRate = GetSingle(iSourceChannel.Element("SweepRate").Value, netSourceChannel.SweepRate);
                            // SweepTime is an integer, unlike the float frequencies around it.
                            netSourceChannel.SweepTime = Convert.ToInt32(iSourceChannel.Element("SweepTime").Value);
                            // CtrlChannel is an integer read without a range check.
                            netSourceChannel.CtrlChannel = Convert.ToInt32(iSourceChannel.Element("CtrlChannel").Value);
                            netSourceChannel.CtrlDamping = GetSingle(iSourceChannel.Element("CtrlDamping").Value, netSourceChannel.CtrlDamping);
                            netSourceChannel.CtrlStart = GetSingle(iSourceChannel.Element("CtrlStart").Value, netSourceChannel.CtrlStart);
                            netSourceChannel.CtrlMin = GetSingle(iSourceChannel.Element("CtrlMin").Value, netSourceChannel.CtrlMin);
                            netSourceChannel.CtrlMax = GetSingle(iSourceChannel.Element("CtrlMax").Value, netSourceChannel.CtrlMax);
                            netSourceChannel.CtrlFactor = GetSingle(iSourceChannel.Element("CtrlFactor").Value, netSourceChannel.CtrlFactor);

                            object oSourceChannel = netSourceChannel;
                            netSourceChannel.Parent = this;
                            // Added with its Parent set, like the other channel types.
                            SourceChannels.Add(ref oSourceChannel, ref miss, ref miss, ref miss);
                        }
                    }

                    // Strain channel elements carry no Name child, and none is read.
                    var iStrainChannels = from iStrainChannel in iSetup.Descendants("StrainChannel") select iStrainChannel;

                    foreach (var iStrainChannel in iStrainChannels)
                    {
                        CNetStrainChannel netStrainChannel = new CNetStrainChannel();
                        if (netStrainChannel != null)
                        {
                            if (iStrainChannel.Elements("DatabaseId").Any())
                                netStrainChannel.DatabaseId = iStrainChannel.Element("DatabaseId").Value;

                            netStrainChannel.MinRange = GetSingle(iStrainChannel.Element("MinRange").Value, netStrainChannel.MinRange);
                            netStrainChannel.MaxRange = GetSingle(iStrainChannel.Element("MaxRange").Value, netStrainChannel.MaxRange);
                            netStrainChannel.Config = (netStrainGageBridgeType)Convert.ToInt32(iStrainChannel.Element("Config").Value);
                            netStrainChannel.VexSource = (netStrainVexSourceType)Convert.ToInt32(iStrainChannel.Element("VexSource").Value);
                            netStrainChannel.VexValue = GetSingle(iStrainChannel.Element("VexValue").Value, netStrainChannel.VexValue);
                            netStrainChannel.GageFactor = GetSingle(iStrainChannel.Element("GageFactor").Value, netStrainChannel.GageFactor);
                            netStrainChannel.InitBridgeVoltage = GetSingle(iStrainChannel.Element("InitBridgeVoltage").Value, netStrainChannel.InitBridgeVoltage);
                            netStrainChannel.GageResistance = GetSingle(iStrainChannel.Element("GageResistance").Value, netStrainChannel.GageResistance);
                            netStrainChannel.PoissonRatio = GetSingle(iStrainChannel.Element("PoissonRatio").Value, netStrainChannel.PoissonRatio);
                            netStrainChannel.LeadWireResistance = GetSingle(iStrainChannel.Element("LeadWireResistance").Value, netStrainChannel.LeadWireResistance);
                            // SenseLines is read as an integer.
                            netStrainChannel.SenseLines = Convert.ToInt32(iStrainChannel.Element("SenseLines").Value);
                            netStrainChannel.Gain = GetSingle(iStrainChannel.Element("Gain").Value, netStrainChannel.Gain);
                            netStrainChannel.LowPassFilter = GetSingle(iStrainChannel.Element("LowPassFilter").Value, netStrainChannel.LowPassFilter);
                            netStrainChannel.Offset = GetSingle(iStrainChannel.Element("Offset").Value, netStrainChannel.Offset);
                            // CalibrationType is taken as raw text, without unescaping.
                            netStrainChannel.CalibrationType = iStrainChannel.Element("CalibrationType").Value;
                            netStrainChannel.Comment = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iStrainChannel.Element("Comment").Value);
                            string date = iStrainChannel.Element("CalibrationDate").Value;
                            netStrainChannel.CalibrationDate = CNetDateTime.ConvertIsoStringToDateTime(date);

                            object oStrainChannel = netStrainChannel;
                            netStrainChannel.Parent = this;
                            StrainChannels.Add(ref oStrainChannel, ref miss, ref miss, ref miss);
                        }
                    }

                    // Temperature channel elements carry no Name child either.
                    var iTempChannels = from iTempChannel in iSetup.Descendants("TempChannel") select iTempChannel;

                    foreach (var iTempChannel in iTempChannels)
                    {
                        CNetTempChannel netTempChannel = new CNetTempChannel();
                        if (netTempChannel != null)
                        {
                            if (iTempChannel.Elements("DatabaseId").Any())
                                netTempChannel.DatabaseId = iTempChannel.Element("DatabaseId").Value;

                            netTempChannel.MinRange = GetSingle(iTempChannel.Element("MinRange").Value, netTempChannel.MinRange);
                            netTempChannel.MaxRange = GetSingle(iTempChannel.Element("MaxRange").Value, netTempChannel.MaxRange);
                            // The thermocouple type and CJC source are cast from integers without
                            // range checks.
                            netTempChannel.ThermoCoupleType = (netThermoCoupleType)Convert.ToInt32(iTempChannel.Element("ThermoCoupleType").Value);
                            netTempChannel.CJCSource = (netCJCSource)Convert.ToInt32(iTempChannel.Element("CJCSource").Value);
                            netTempChannel.CJCValue = GetSingle(iTempChannel.Element("CJCValue").Value, netTempChannel.CJCValue);
                            netTempChannel.RTDType = (netRTDType)Convert.ToInt32(iTempChannel.Element("RTDType").Value);
                            netTempChannel.Ro = GetSingle(iTempChannel.Element("Ro").Value, netTempChannel.Ro);
                            netTempChannel.Configuration = (netTempConfiguration)Convert.ToInt32(iTempChannel.Element("Configuration").Value);
                            netTempChannel.IexSource = (netIexSource)Convert.ToInt32(iTempChannel.Element("IexSource").Value);
                            netTempChannel.IexValue = GetSingle(iTempChannel.Element("IexValue").Value, netTempChannel.IexValue);
                            netTempChannel.A = GetSingle(iTempChannel.Element("A").Value, netTempChannel.A);
                            netTempChannel.B = GetSingle(iTempChannel.Element("B").Value, netTempChannel.B);
                            netTempChannel.C = GetSingle(iTempChannel.Element("C").Value, netTempChannel.C);
                            string date = iTempChannel.Element("CalibrationDate").Value;
                            // The calibration date goes through the same ISO conversion as the
                            // transducer dates.
                            netTempChannel.CalibrationDate = CNetDateTime.ConvertIsoStringToDateTime(date);
                            netTempChannel.Comment = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iTempChannel.Element("Comment").Value);
                            netTempChannel.CalibrationType = iTempChannel.Element("CalibrationType").Value;


                            object oTempChannel = netTempChannel;
                            netTempChannel.Parent = this;
                            TempChannels.Add(ref oTempChannel, ref miss, ref miss, ref miss);
                        }
                    }

                    // Acquisition elements are matched at any depth under the Setup element.
                    var iAcquisitions = from iAcquisition in iSetup.Descendants("Acquisition") select iAcquisition;

                    // All single-instance sections follow this pattern: a repeated element simply
                    // overwrites the same object, and the last one wins.
                    foreach (var item in iAcquisitions)
                    {
                        if (item.Elements("DatabaseId").Any())
                            Acquisition.DatabaseId = item.Element("DatabaseId").Value;

                        Acquisition.AcquisitionBlocksize = Convert.ToInt32(item.Element("AcquisitionBlocksize").Value);
                        // SampleFrequency keeps the Init value when its text does not parse.
                        Acquisition.SampleFrequency = GetSingle(item.Element("SampleFrequency").Value, Acquisition.SampleFrequency);
                        Acquisition.CenterFrequency = GetSingle(item.Element("CenterFrequency").Value, Acquisition.CenterFrequency);
                        // The trigger mode read here is what the legacy step below checks.
                        Acquisition.TriggerMode = (TriggerMode)Convert.ToInt32(item.Element("TriggerMode").Value);
                        Acquisition.TriggerChannel = Convert.ToInt32(item.Element("TriggerChannel").Value);
                        Acquisition.TriggerLevel = GetSingle(item.Element("TriggerLevel").Value, Acquisition.TriggerLevel);
                        Acquisition.TriggerDelay = GetSingle(item.Element("TriggerDelay").Value, Acquisition.TriggerDelay);
                        Acquisition.AutoRangePercent = GetSingle(item.Element("AutoRangePercent").Value, Acquisition.AutoRangePercent);
                        Acquisition.Blocksize = Convert.ToInt32(item.Element("Blocksize").Value);
                        Acquisition.ArmMode = (ArmMode)Convert.ToInt32(item.Element("ArmMode").Value);
                        // GapFree is read as True or False text.
                        Acquisition.GapFree = Convert.ToBoolean(item.Element("GapFree").Value);
                        Acquisition.ComputationBlocksize = Convert.ToInt32(item.Element("ComputationBlocksize").Value);
                        Acquisition.DigitalAC = Convert.ToBoolean(item.Element("DigitalAC").Value);
                        Acquisition.AcquisitionBlocksize = Convert.ToInt32(item.Element("AcquisitionBlocksize").Value);
                        Acquisition.DataFormat = (DataFormat)Convert.ToInt32(item.Element("DataFormat").Value);
                    }

                    // Notifications are paused again because the legacy step below may add a
                    // trigger.
                    Triggers.RaiseListChangedEvent = false;

                    // Legacy conversion. Older setups held one trigger inside Acquisition. When
                    // the document brought no Trigger elements but Acquisition has a trigger mode,
                    // that trigger moves into the Triggers collection.
                    if (Triggers.Count() <= 0)
                    {
                        // FREE_RUN counts as no trigger, so only an acquisition with a real
                        // trigger mode is converted.
                        if (Acquisition.TriggerMode != TriggerMode.FREE_RUN)
                        {
                            // Fill Triggers collection with legacy data

                            if ((Acquisition.TriggerChannel > 0) && (Acquisition.TriggerChannel <= Transducers.Count()))
                            {
                                // TriggerChannel is one-based. With five transducers, channel 3
                                // takes Transducers[2]. Channel 0 or 6 creates no trigger but
                                // still resets the Acquisition fields below.
                                INetTransducer netTransducer = Transducers[Acquisition.TriggerChannel - 1];


                                // The migrated trigger gets a new database id and the unit of the
                                // transducer on its channel. Hysteresis keeps the CNetTrigger
                                // default.
                                CNetTrigger netTrigger = new CNetTrigger()
                                {
                                    DatabaseId = DBHelper.CreateNewId(),
                                    Mode = Acquisition.TriggerMode,
                                    Channel = Acquisition.TriggerChannel,
                                    Level = Acquisition.TriggerLevel,
                                    Pretrigger = Acquisition.TriggerDelay,
                                    Unit = netTransducer.Unit
                                };


                                object oTrigger = netTrigger;
                                netTrigger.Parent = this;
                                Triggers.Add(ref oTrigger, ref miss, ref miss, ref miss);

                            }

                            // A fresh CNetAcquisition supplies the default trigger channel, level
                            // and delay. The Acquisition trigger fields are set back to those
                            // defaults, so the trigger is held only in Triggers. Its mode is also
                            // set to None, so a second load does not convert it again.
                            CNetAcquisition nAcquisition = new CNetAcquisition();
                            // FREE_RUN is set even when no trigger was created. An out-of-range
                            // channel therefore leaves neither a Trigger nor the old Acquisition
                            // trigger values.
                            Acquisition.TriggerMode = TriggerMode.FREE_RUN;

                            Acquisition.TriggerChannel = nAcquisition.TriggerChannel;
                            Acquisition.TriggerLevel = nAcquisition.TriggerLevel;
                            Acquisition.TriggerDelay = nAcquisition.TriggerDelay;
                        }
                    }

                    // Notifications come back on whether or not a trigger was added.
                    Triggers.RaiseListChangedEvent = true;


                    // The element is named RPM in capitals, matching the tag SaveXml writes.
                    var iRpm = from iRpms in iSetup.Descendants("RPM") select iRpms;

                    foreach (var item in iRpm)
                    {
                        if (item.Elements("DatabaseId").Any())
                            Rpm.DatabaseId = item.Element("DatabaseId").Value;

                        // Name is taken as raw text here, unlike the channel names.
                        Rpm.Name = item.Element("Name").Value;
                        Rpm.RPMChannel = Convert.ToInt32(item.Element("RPMChannel").Value);
                        Rpm.NbPulseByRevolution = GetSingle(item.Element("NbPulseByRevolution").Value, Rpm.NbPulseByRevolution);
                        Rpm.StartRPM = GetSingle(item.Element("StartRPM").Value, Rpm.StartRPM);
                        Rpm.EndRPM = GetSingle(item.Element("EndRPM").Value, Rpm.EndRPM);
                        Rpm.StartTime = GetSingle(item.Element("StartTime").Value, Rpm.StartTime);
                        Rpm.EndTime = GetSingle(item.Element("EndTime").Value, Rpm.EndTime);
                        Rpm.StartMode = (RpmMode)Convert.ToInt32(item.Element("StartMode").Value);
                        Rpm.EndMode = (RpmMode)Convert.ToInt32(item.Element("EndMode").Value);
                        Rpm.IntervalMode = (RpmMode)Convert.ToInt32(item.Element("IntervalMode").Value);
                        Rpm.RPMIncrement = GetSingle(item.Element("RPMIncrement").Value, Rpm.RPMIncrement);
                        Rpm.TimeInterval = GetSingle(item.Element("TimeInterval").Value, Rpm.TimeInterval);
                        Rpm.ConditionsMode = (ConditionsMode)Convert.ToInt32(item.Element("ConditionsMode").Value);
                        Rpm.RPMRangeEnable = Convert.ToBoolean(item.Element("RPMRangeEnable").Value);
                        Rpm.RPMRange = GetSingle(item.Element("RPMRange").Value, Rpm.RPMRange);
                        Rpm.SaveRPMAction = (RpmSaveMode)Convert.ToInt32(item.Element("SaveRPMAction").Value);
                        Rpm.OrderResolution = GetSingle(item.Element("OrderResolution").Value, Rpm.OrderResolution);
                        Rpm.Activated = Convert.ToBoolean(item.Element("Activated").Value);
                        // Orders is kept as one text value.
                        Rpm.Orders = item.Element("Orders").Value;
                        Rpm.TriggerChannel = Convert.ToInt32(item.Element("TriggerChannel").Value);
                        Rpm.TriggerMode = (TriggerMode)Convert.ToInt32(item.Element("TriggerMode").Value);
                        Rpm.TriggerLevel = GetSingle(item.Element("TriggerLevel").Value, Rpm.TriggerLevel);
                        Rpm.TriggerSignal = (TriggerSignal)Convert.ToInt32(item.Element("TriggerSignal").Value);
                        Rpm.TriggerDelay = GetSingle(item.Element("TriggerDelay").Value, Rpm.TriggerDelay);
                        Rpm.RotateMethod = (RotateMethod)Convert.ToInt32(item.Element("RotateMethod").Value);
                    }

                    var iSinRed = from iSinReds in iSetup.Descendants("SinRed") select iSinReds;

                    foreach (var item in iSinRed)
                    {
                        if (item.Elements("DatabaseId").Any())
                            SinRed.DatabaseId = item.Element("DatabaseId").Value;

                        // The SinRed name is taken as raw text.
                        SinRed.Name = item.Element("Name").Value;
                        SinRed.COLAChannel = Convert.ToInt32(item.Element("COLAChannel").Value);
                        SinRed.NbPulseByRevolution = GetSingle(item.Element("NbPulseByRevolution").Value, SinRed.NbPulseByRevolution);
                        SinRed.StartFreq = GetSingle(item.Element("StartFreq").Value, SinRed.StartFreq);
                        SinRed.EndFreq = GetSingle(item.Element("EndFreq").Value, SinRed.EndFreq);
                        SinRed.StartTime = GetSingle(item.Element("StartTime").Value, SinRed.StartTime);
                        SinRed.EndTime = GetSingle(item.Element("EndTime").Value, SinRed.EndTime);
                        SinRed.StartMode = (RpmMode)Convert.ToInt32(item.Element("StartMode").Value);
                        SinRed.EndMode = (RpmMode)Convert.ToInt32(item.Element("EndMode").Value);
                        SinRed.IntervalMode = (RpmMode)Convert.ToInt32(item.Element("IntervalMode").Value);
                        SinRed.FreqStep = GetSingle(item.Element("FreqStep").Value, SinRed.FreqStep);
                        SinRed.TimeInterval = GetSingle(item.Element("TimeInterval").Value, SinRed.TimeInterval);
                        SinRed.ConditionsMode = (ConditionsMode)Convert.ToInt32(item.Element("ConditionsMode").Value);
                        SinRed.OrderResolution = GetSingle(item.Element("OrderResolution").Value, SinRed.OrderResolution);
                        SinRed.Activated = Convert.ToBoolean(item.Element("Activated").Value);
                        // Harmonics is kept as one text value.
                        SinRed.Harmonics = item.Element("Harmonics").Value;
                        SinRed.TriggerLevel = GetSingle(item.Element("TriggerLevel").Value,SinRed.TriggerLevel);
                        SinRed.FreqPoints = GetSingle(item.Element("FreqPoints").Value, SinRed.FreqPoints);
                        SinRed.FreqMode = (FreqMode)Convert.ToInt32(item.Element("FreqMode").Value);
                        SinRed.WindowType = (WindowType)Convert.ToInt32(item.Element("WindowType").Value);
                        SinRed.WindowBandWidthLimit = GetSingle(item.Element("WindowBandWidthLimit").Value, SinRed.WindowBandWidthLimit);
                        SinRed.Hysteresis = GetSingle(item.Element("Hysteresis").Value, SinRed.Hysteresis);
                    }

                    // SRS elements are matched at any depth and applied to the one SRS object.
                    var iSRS = from iSRSs in iSetup.Descendants("SRS") select iSRSs;

                    foreach (var item in iSRS)
                    {
                        if (item.Elements("DatabaseId").Any())
                            SRS.DatabaseId = item.Element("DatabaseId").Value;

                        SRS.Name = item.Element("Name").Value;
                        SRS.FreqMin = GetSingle(item.Element("FreqMin").Value, SRS.FreqMin);
                        SRS.FreqMax = GetSingle(item.Element("FreqMax").Value, SRS.FreqMax);
                        SRS.OctaveSpacing = GetSingle(item.Element("OctaveSpacing").Value, SRS.OctaveSpacing);
                        SRS.SDOFDamping = GetSingle(item.Element("SDOFDamping").Value, SRS.SDOFDamping);
                        SRS.DCOffset = Convert.ToBoolean(item.Element("DCOffset").Value);
                        SRS.Drift = Convert.ToBoolean(item.Element("Drift").Value);
                        SRS.Activated = Convert.ToBoolean(item.Element("Activated").Value);

                        // Limits is optional. The element's text goes to the table's own Read
                        // method.
                        if (item.Elements("Limits").Any())
                        {
                            string szLimits = item.Element("Limits").Value;
                            SRS.Limits.Read(szLimits);
                        }
                    }

                    var iSteppedSine = from iSteppedSines in iSetup.Descendants("SteppedSine") select iSteppedSines;

                    foreach (var item in iSteppedSine)
                    {
                        // The same whole-query Elements check as for GPSSetting: one SteppedSine
                        // element with a DatabaseId makes every matched element read its own
                        // DatabaseId child.
                        if (iSteppedSine.Elements("DatabaseId").Any())
                            SteppedSine.DatabaseId = item.Element("DatabaseId").Value;

                        SteppedSine.Name = item.Element("Name").Value;
                        SteppedSine.FreqStart = GetSingle(item.Element("FreqStart").Value, SteppedSine.FreqStart);
                        SteppedSine.FreqEnd = GetSingle(item.Element("FreqEnd").Value, SteppedSine.FreqEnd);
                        SteppedSine.FreqIncr = GetSingle(item.Element("FreqIncr").Value, SteppedSine.FreqIncr);
                        SteppedSine.Delay = GetSingle(item.Element("Delay").Value, SteppedSine.Delay);
                        SteppedSine.Averaging = GetSingle(item.Element("Averaging").Value, SteppedSine.Averaging);
                        SteppedSine.Type = (SteppedType)Convert.ToInt32(item.Element("Type").Value);
                        SteppedSine.Activated = Convert.ToBoolean(item.Element("Activated").Value);
                        SteppedSine.NmtActivated = Convert.ToBoolean(item.Element("NmtActivated").Value);
                        SteppedSine.NmtBandwith = GetSingle(item.Element("NmtBandwith").Value, SteppedSine.NmtBandwith);

                    }

                    // Processing elements are matched at any depth.
                    var iProcessings = from iProcessing in iSetup.Descendants("Processing") select iProcessing;

                    foreach (var item in iProcessings)
                    {
                        // An empty Processing element, one without children, is ignored and the
                        // Init defaults stay.
                        if (item.HasElements)
                        {
                            if (item.Elements("DatabaseId").Any())
                                Processing.DatabaseId = item.Element("DatabaseId").Value;

                            Processing.MeasurementFunction = (FunctionType)Convert.ToInt32(item.Element("MeasurementFunction").Value);
                            Processing.AverageType = (AverageType)Convert.ToInt32(item.Element("AverageType").Value);
                            // AverageNumber is read as an integer with no fallback.
                            Processing.AverageNumber = Convert.ToInt32(item.Element("AverageNumber").Value);
                            // Parsed as a float and converted to int. Convert.ToInt32 rounds half
                            // to even, so "7.6" gives 8 and "2.5" gives 2. Unparsable text gives
                            // 10.
                            Processing.AverageParameter = Convert.ToInt32(GetSingle(item.Element("AverageParameter").Value, 10));
                            Processing.OverlapPercent = GetSingle(item.Element("OverlapPercent").Value, Processing.OverlapPercent);
                            Processing.Offset = GetSingle(item.Element("Offset").Value, Processing.Offset);
                            // NbClasses is read as an integer.
                            Processing.NbClasses = Convert.ToInt32(item.Element("NbClasses").Value);
                            Processing.ExtremalClass = (ExtremalClass)Convert.ToInt32(item.Element("ExtremalClass").Value);
                            Processing.ResponseWindowType = (WindowType)Convert.ToInt32(item.Element("ResponseWindowType").Value);
                            Processing.ResponseWindowParameter = GetSingle(item.Element("ResponseWindowParameter").Value, Processing.ResponseWindowParameter);
                            Processing.ExcitationWindowType = (WindowType)Convert.ToInt32(item.Element("ExcitationWindowType").Value);
                            Processing.ExcitationWindowParameter = GetSingle(item.Element("ExcitationWindowParameter").Value, Processing.ResponseWindowParameter);
                            Processing.OverloadAction = (OverloadAction)Convert.ToInt32(item.Element("OverloadAction").Value);
                            Processing.OverloadRetryCount = Convert.ToInt32(item.Element("OverloadRetryCount").Value);
                            Processing.DisplayRefreshCount = Convert.ToInt32(item.Element("DisplayRefreshCount").Value);
                            Processing.RovingMode = (RovingMode)Convert.ToInt32(item.Element("RovingMode").Value);
                            // ListMode is read as a plain integer, not as an enum.
                            Processing.ListMode = Convert.ToInt32(item.Element("ListMode").Value);
                            Processing.DoubleHitDetectionEnabled = Convert.ToBoolean(item.Element("DoubleHitDetectionEnabled").Value);
                            Processing.DoubleHitAutoCorrect = Convert.ToBoolean(item.Element("DoubleHitAutoCorrect").Value);
                            Processing.DoubleHitToleranceFactor = GetSingle(item.Element("DoubleHitToleranceFactor").Value, Processing.DoubleHitToleranceFactor);
                            Processing.CorrectDC = Convert.ToBoolean(item.Element("CorrectDC").Value);
                            Processing.ComputeAverageNumber = Convert.ToInt32(item.Element("ComputeAverageNumber").Value);
                            Processing.AverageCalculation = Convert.ToInt32(item.Element("AverageCalculation").Value);
                            Processing.RealTime = Convert.ToBoolean(item.Element("RealTime").Value);
                            Processing.NbOfResults = Convert.ToInt32(item.Element("NbOfResults").Value);
                            //Ignore Orders/NbOfOrders as they are not used anymore
                        }
                    }

                    // Throughput elements are matched at any depth.
                    var iThroughputs = from iThroughput in iSetup.Descendants("Throughput") select iThroughput;

                    foreach (var item in iThroughputs)
                    {
                        if (item.Elements("DatabaseId").Any())
                            Throughput.DatabaseId = item.Element("DatabaseId").Value;

                        Throughput.Filename = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(item.Element("Filename").Value);
                        Throughput.AutoIncrement = Convert.ToBoolean(item.Element("AutoIncrement").Value);
                        // Length goes through double.Parse with the invariant culture, not through
                        // GetDouble, so unparsable text throws and fails the whole load.
                        Throughput.Length = double.Parse(item.Element("Length").Value, CultureInfo.InvariantCulture);
                        Throughput.Activated = Convert.ToBoolean(item.Element("Activated").Value);
                        // Period and Interval are integers.
                        Throughput.Period = Convert.ToInt32(item.Element("Period").Value);
                        Throughput.Interval = Convert.ToInt32(item.Element("Interval").Value);
                        Throughput.SequencingActivated = Convert.ToBoolean(item.Element("SequencingActivated").Value);
                        Throughput.Location = (netLocation)Convert.ToInt32(item.Element("Location").Value);
                        Throughput.Fake = Convert.ToBoolean(item.Element("Fake").Value);
                    }

                    var iOctaves = from iOctave in iSetup.Descendants("Octave") select iOctave;

                    foreach (var item in iOctaves)
                    {
                        if (item.Elements("DatabaseId").Any())
                            Octave.DatabaseId = item.Element("DatabaseId").Value;

                        // The enum is fully qualified because Octave here would name the section
                        // property.
                        Octave.Processing = (ELSAVIO.Common.Enums.Octave)Convert.ToInt32(item.Element("Processing").Value);
                        Octave.StartFrequency = GetSingle(item.Element("StartFrequency").Value, Octave.StartFrequency);
                        Octave.StopFrequency = GetSingle(item.Element("StopFrequency").Value, Octave.StopFrequency);
                        Octave.IntegrationTime = GetSingle(item.Element("IntegrationTime").Value, Octave.IntegrationTime);
                        Octave.Weighting = (InputWeighting)Convert.ToInt32(item.Element("Weighting").Value);
                        Octave.SaveInterval = Convert.ToInt32(item.Element("SaveInterval").Value);
                        Octave.ComputeInterval = GetSingle(item.Element("ComputeInterval").Value, Octave.ComputeInterval);
                        Octave.TimeWeighting = (netTimeWeighting)Convert.ToInt32(item.Element("TimeWeighting").Value);
                        Octave.PeakHold = Convert.ToInt32(item.Element("PeakHold").Value);
                    }

                    var iTimeFilters = from iTimeFilter in iSetup.Descendants("TimeFilter") select iTimeFilter;

                    foreach (var item in iTimeFilters)
                    {
                        if (item.Elements("DatabaseId").Any())
                            TimeFilter.DatabaseId = item.Element("DatabaseId").Value;

                        // Fully qualified for the same reason as the Octave cast.
                        TimeFilter.Type = (ELSAVIO.Common.Enums.TimeFilter)Convert.ToInt32(item.Element("Type").Value);
                        TimeFilter.StartFrequency = GetSingle(item.Element("StartFrequency").Value, TimeFilter.StartFrequency);
                        TimeFilter.StopFrequency = GetSingle(item.Element("StopFrequency").Value, TimeFilter.StopFrequency);
                        // Order is a plain integer.
                        TimeFilter.Order = Convert.ToInt32(item.Element("Order").Value);
                        TimeFilter.Ripple = GetSingle(item.Element("Ripple").Value, TimeFilter.Ripple);
                    }

                    var iImpacts = from iImpact in iSetup.Descendants("Impact") select iImpact;

                    foreach (var item in iImpacts)
                    {
                        if (item.Elements("DatabaseId").Any())
                            Impact.DatabaseId = item.Element("DatabaseId").Value;

                        // Activated is read as True or False.
                        Impact.Activated = Convert.ToBoolean(item.Element("Activated").Value);
                        Impact.WorkspaceName = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(item.Element("WorkspaceName").Value);

                        // Dofs are added to the Impact instance created by Init, after the
                        // Activated and WorkspaceName values.
                        var iDofs = from iDof in item.Descendants("Dof") select iDof;

                        if (iDofs != null)
                        {
                            foreach (var iDof in iDofs)
                            {
                                CNetDof netDof = new CNetDof();
                                if (netDof != null)
                                {
                                    // Each Dof element needs a Name child.
                                    netDof.Name = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(iDof.Element("Name").Value);

                                    object oDof = netDof;
                                    // Dofs are parented to Impact, not to the setup.
                                    netDof.Parent = Impact;
                                    // Dofs are appended to the new Impact from Init, so nothing
                                    // from an earlier load remains.
                                    Impact.Dofs.Add(ref oDof, ref miss, ref miss, ref miss);
                                }
                            }
                        }
                    }

                    var iResamplings = from iResampling in iSetup.Descendants("Resampling") select iResampling;

                    foreach (var item in iResamplings)
                    {
                        if (item.Elements("DatabaseId").Any())
                            Resampling.DatabaseId = item.Element("DatabaseId").Value;

                        // This section's switch is named Active, not Activated.
                        Resampling.Active = Convert.ToBoolean(item.Element("Active").Value);
                        Resampling.SampleFrequency = GetSingle(item.Element("SampleFrequency").Value, Resampling.SampleFrequency);
                        Resampling.Blocksize = Convert.ToInt32(item.Element("Blocksize").Value);
                    }

                    var iPostProcessings = from iPostProcessing in iSetup.Descendants("PostProcessing") select iPostProcessing;

                    foreach (var item in iPostProcessings)
                    {
                        if (item.Elements("DatabaseId").Any())
                            PostProcessing.DatabaseId = item.Element("DatabaseId").Value;

                        PostProcessing.Activated = Convert.ToBoolean(item.Element("Activated").Value);
                        PostProcessing.ReplayStart = GetSingle(item.Element("ReplayStart").Value, PostProcessing.ReplayStart);
                        PostProcessing.ReplayStop = GetSingle(item.Element("ReplayStop").Value, PostProcessing.ReplayStop);
                        // The file name is unescaped like the other free text.
                        PostProcessing.Filename = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(item.Element("Filename").Value);
                        PostProcessing.Location = (netLocation)Convert.ToInt32(item.Element("Location").Value);
                    }

                    var iShockCaptures = from iShockCapture in iSetup.Descendants("ShockCapture") select iShockCapture;

                    foreach (var item in iShockCaptures)
                    {
                        if (item.Elements("DatabaseId").Any())
                            ShockCapture.DatabaseId = item.Element("DatabaseId").Value;

                        // The ShockCapture name is taken as raw text.
                        ShockCapture.Name = item.Element("Name").Value;
                        ShockCapture.UpperLimitsCount = Convert.ToInt32(item.Element("UpperLimitsCount").Value);
                        ShockCapture.LowerLimitsCount = Convert.ToInt32(item.Element("LowerLimitsCount").Value);
                        ShockCapture.PulsePeak = GetSingle(item.Element("PulsePeak").Value, ShockCapture.PulsePeak);
                        ShockCapture.PulseDuration = GetSingle(item.Element("PulseDuration").Value, ShockCapture.PulseDuration);
                        ShockCapture.Activated = Convert.ToBoolean(item.Element("Activated").Value);
                        ShockCapture.RefType = Convert.ToInt32(item.Element("RefType").Value);
                        ShockCapture.LowPassExc = GetSingle(item.Element("LowPassExc").Value, ShockCapture.LowPassExc);
                        ShockCapture.LowPassResp = GetSingle(item.Element("LowPassResp").Value, ShockCapture.LowPassResp);

                        // Both limit tables are optional. An absent one keeps the table that Init
                        // created.
                        if (item.Elements("UpperLimits").Any())
                        {
                            string szLimits = item.Element("UpperLimits").Value;
                            ShockCapture.UpperLimits.Read(szLimits);
                        }

                        if (item.Elements("LowerLimits").Any())
                        {
                            string szLimits = item.Element("LowerLimits").Value;
                            ShockCapture.LowerLimits.Read(szLimits);
                        }
                    }

                    var iSounds = from iSound in iSetup.Descendants("Sound") select iSound;

                    foreach (var item in iSounds)
                    {
                        if (item.Elements("DatabaseId").Any())
                            Sound.DatabaseId = item.Element("DatabaseId").Value;

                        Sound.Name = item.Element("Name").Value;
                        Sound.SoundIntensity = Convert.ToInt32(item.Element("SoundIntensity").Value);
                        Sound.SoundPower = Convert.ToInt32(item.Element("SoundPower").Value);
                        Sound.SoundTransmissionLoss = Convert.ToInt32(item.Element("SoundTransmissionLoss").Value);
                        Sound.Density = GetSingle(item.Element("Density").Value, Sound.Density);
                        Sound.Distance = GetSingle(item.Element("Distance").Value, Sound.Distance);
                        Sound.SegmentHeight = GetSingle(item.Element("SegmentHeight").Value, Sound.SegmentHeight);
                        Sound.SegmentWidth = GetSingle(item.Element("SegmentWidth").Value, Sound.SegmentWidth);
                        Sound.Activated = Convert.ToBoolean(item.Element("Activated").Value);
                        // Standard is cast from its integer without a range check.
                        Sound.Standard = (ISO_374x)Convert.ToInt32(item.Element("Standard").Value);
                        Sound.Surface = Convert.ToInt32(item.Element("Surface").Value);
                        Sound.ReflectingPlanes = Convert.ToInt32(item.Element("ReflectingPlanes").Value);
                        Sound.Radius = GetSingle(item.Element("Radius").Value, Sound.Radius);
                        Sound.Length = GetSingle(item.Element("Length").Value, Sound.Length);
                        Sound.Width = GetSingle(item.Element("Width").Value, Sound.Width);
                        Sound.Height = GetSingle(item.Element("Height").Value, Sound.Height);
                        Sound.Mikes = Convert.ToInt32(item.Element("Mikes").Value);
                        Sound.MikePos = Convert.ToInt32(item.Element("MikePos").Value);
                        Sound.Roving = Convert.ToInt32(item.Element("Roving").Value);

                        // The correction table is optional and is parsed by its own Read method.
                        if (item.Elements("BackgroundNoiseCorrection").Any())
                        {
                            string szCorrections = item.Element("BackgroundNoiseCorrection").Value;
                            Sound.BackgroundNoiseCorrection.Read(szCorrections);
                        }
                    }

                    var iSavings = from iSaving in iSetup.Descendants("Saving") select iSaving;

                    foreach (var item in iSavings)
                    {
                        if (item.Elements("DatabaseId").Any())
                            Saving.DatabaseId = item.Element("DatabaseId").Value;

                        // The Saving flags are read as True or False text.
                        Saving.SaveToDisk = Convert.ToBoolean(item.Element("SaveToDisk").Value);
                        Saving.EveryAverages = Convert.ToBoolean(item.Element("EveryAverages").Value);
                        Saving.CreateTimeHistory = Convert.ToBoolean(item.Element("CreateTimeHistory").Value);
                        Saving.SaveTimeHistoryToDisk = Convert.ToBoolean(item.Element("SaveTimeHistoryToDisk").Value);
                        Saving.SaveTimeHistoryToWorkspace = Convert.ToBoolean(item.Element("SaveTimeHistoryToWorkspace").Value);
                        Saving.SaveBlockDataToWorkspace = Convert.ToBoolean(item.Element("SaveBlockDataToWorkspace").Value);
                        Saving.SaveBlockDataToDisk = Convert.ToBoolean(item.Element("SaveBlockDataToDisk").Value);
                        Saving.FrfMode = (FrfMode)Convert.ToInt32(item.Element("FrfMode").Value);
                        Saving.Percentile = GetSingle(item.Element("Percentile").Value, Saving.Percentile);
                        Saving.EnvLow = GetSingle(item.Element("EnvLow").Value, Saving.EnvLow);
                        Saving.EnvHigh = GetSingle(item.Element("EnvHigh").Value, Saving.EnvHigh);

                        // MaximumOrder is optional, so setups saved before it existed still load.
                        if (item.Elements("MaximumOrder").Any())
                        {
                            string strValue = item.Element("MaximumOrder").Value;
                            // Convert.ToInt32 throws on non-numeric text here, even though the
                            // element itself is optional.
                            Saving.MaximumOrder = Convert.ToInt32(strValue);
                        }

                        // DelayTime is required again.
                        Saving.DelayTime = Convert.ToInt32(item.Element("DelayTime").Value);

                        var measFunctions = from iMeasFunctions in iSavings.Descendants("MeasFunction") select iMeasFunctions;

                        if (measFunctions != null)
                        {
                            foreach (var iMeasFunction in measFunctions)
                            {
                                CNetMeasFunction netMeasFunction = new CNetMeasFunction();
                                if (netMeasFunction != null)
                                {
                                    // Name and Value are taken as raw text, without unescaping.
                                    netMeasFunction.Name = iMeasFunction.Element("Name").Value;
                                    netMeasFunction.Value = iMeasFunction.Element("Value").Value;

                                    object oMeasFunction = netMeasFunction;
                                    netMeasFunction.Parent = Saving;
                                    // Each function item is parented to Saving.
                                    Saving.MeasFunctions.Add(ref oMeasFunction, ref miss, ref miss, ref miss);
                                }
                            }
                        }

                        // Time history functions use the same item type and go into their own
                        // list.
                        var iTimeHistoryFunctions = from iTimeHistoryFunction in iSavings.Descendants("TimeHistoryFunction") select iTimeHistoryFunction;

                        if (iTimeHistoryFunctions != null)
                        {
                            foreach (var iTimeHistoryFunction in iTimeHistoryFunctions)
                            {
                                CNetMeasFunction netMeasFunction = new CNetMeasFunction();
                                if (netMeasFunction != null)
                                {
                                    netMeasFunction.Name = iTimeHistoryFunction.Element("Name").Value;
                                    netMeasFunction.Value = iTimeHistoryFunction.Element("Value").Value;

                                    object oMeasFunction = netMeasFunction;
                                    netMeasFunction.Parent = Saving;
                                    Saving.TimeHistoryFunctions.Add(ref oMeasFunction, ref miss, ref miss, ref miss);
                                }
                            }
                        }
                    }

                    var iPostAutomations = from iPostAutomation in iSetup.Descendants("PostAutomation") select iPostAutomation;

                    foreach (var item in iPostAutomations)
                    {
                        if (item.Elements("DatabaseId").Any())
                            PostAutomation.DatabaseId = item.Element("DatabaseId").Value;

                        // Mode and Condition are cast from integers without range checks.
                        PostAutomation.Mode = (netPostAutomationMode)Convert.ToInt32(item.Element("Mode").Value);
                        PostAutomation.Filename = InputValidator.ReplaceXmlEscapeSequenceToSpecialCharacter(item.Element("Filename").Value);
                        PostAutomation.Condition = (netPostAutomationCondition)Convert.ToInt32(item.Element("Condition").Value);
                    }
                }

                // Reached only when every required element was present and parsed.
                bRet = true;

            }
            catch (Exception e)
            {
                // Set again here, because bRet is only set to true at the end of the try.
                bRet = false;
                // Any failure, including a missing element, leaves the setup partly filled. The
                // caller only sees false.
                Logger.Error(e);
            }

            // The end marker is logged on success and on failure.
            Logger.Debug("End");
            return bRet;
        }

        /// <summary>
        /// Writes an index file with a single Setup entry. The entry points to a separate setup
        /// document created under a generated .dat name, and that document holds the real content.
        /// Load with xmlSetupFormat false follows this link.
        /// </summary>
        public bool Save(String strFilename, bool virtualChannelsSystem)
        {
            bool bRet = false;
            // Files to remove if a later step fails. Only the .dat document is ever added to it.
            List<string> asTempFile = new List<string>();

            if (string.IsNullOrEmpty(strFilename)) return bRet;

            // Assumed true from here on. Each failing step sets it back to false.
            bRet = true;
            try
            {
                // File.Create creates or truncates the index file.
                using (FileStream fs = File.Create(strFilename))
                {
                    using (StreamWriter file = new StreamWriter(fs))
                    {
                        string strText = "<?xml version=\"1.0\"?>";
                        // The header and the opening tag get an extra blank line. XML parsing
                        // ignores it.
                        file.WriteLine(strText + "\n");
                        // Root element of the index.
                        strText = "<Setups>\n";
                        file.WriteLine(strText + "\n");

                        // The setup document is written before the entry that references it, so
                        // the index never names a file whose write failed.
                        string strTemp = FileAssociation.GenerateDummyFilename(@".dat");
                        // SaveXmlFormat writes the full document into the .dat file. On failure no
                        // Setup entry is written, and the index, holding only its root, is deleted
                        // below.
                        if (!SaveXmlFormat(strTemp, virtualChannelsSystem))
                        {
                            bRet = false;
                        }

                        if (bRet)
                        {
                            strText = "<Setup>\n";
                            // WriteLine after text that already ends in "\n" leaves a blank line
                            // after each element.
                            file.WriteLine(strText);
                            // The version written is always the current storage version, whatever
                            // version was loaded.
                            strText = string.Format("<Version>{0}</Version>\n", STORAGE_SETUPVERSION1);
                            file.WriteLine(strText);
                            // The .dat path is written as raw element text.
                            strText = string.Format("<File>{0}</File>\n", strTemp);
                            file.WriteLine(strText);
                            strText = "</Setup>\n";
                            file.WriteLine(strText);
                            // Recorded so that a later failure in this method also removes the
                            // .dat file.
                            asTempFile.Add(strTemp);
                        }

                        strText = "</Setups>\n";
                        // The root is closed on both outcomes, so a failed index is still complete
                        // XML until it is deleted.
                        file.WriteLine(strText);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from any step, including one from SaveXmlFormat, ends up here.
                Logger.Error(e);
                bRet = false;
            }

            //Delete file if we are not able to write the full configuration
            if (!bRet)
            {
                // The index file is removed on every failure.
                if (!string.IsNullOrEmpty(strFilename))
                    if (File.Exists(strFilename))
                        File.Delete(strFilename);

                foreach (string i in asTempFile)
                {
                    // Removes the recorded .dat documents.
                    if (File.Exists(i))
                        File.Delete(i);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Writes the setup document in UTF-16 LE with a byte order mark. An existing file is
        /// overwritten.
        /// </summary>
        public bool SaveXmlFormat(String strFilename, bool virtualChannelsSystem)
        {
            bool bRet = false;
            StreamWriter file = null;

            if (string.IsNullOrEmpty(strFilename)) return bRet;
            // The writer is created outside any try, so a bad path or a locked file throws to the
            // caller. Save catches that.
            file = new StreamWriter(strFilename, false, Encoding.Unicode);

            // The true path and the fallback below both flush and close. A failed SaveXml still
            // leaves whatever was written in the file.
            if (SaveXml(file, virtualChannelsSystem))
            {
                file.Flush();
                file.Close();
                // Clearing the reference tells the block below that the writer is already closed.
                file = null;
                bRet = true;
            }

            if (file != null)
            {
                // Reached only when SaveXml returned false.
                file.Flush();
                file.Close();
                file.Dispose();
            }

            return bRet;
        }

        /// <summary>
        /// Generic property access for COM. An int index selects by position in the cached order,
        /// and a string selects by property name. Any other index type, a null index, or an
        /// out-of-range int returns null.
        /// </summary>
        public INetProperty Property(object index)//netCLR generic property
        {
            CNetProperty retVal = null;

            // Exact type checks: a boxed short, long or double is neither int nor string and gives
            // null.
            Type intType = typeof(int);
            Type stringType = typeof(string);

            InitializeProperties();

            if (m_Properties == null) return retVal;
            if (index == null) return retVal;

            Type indexType = index.GetType();

            if (indexType == intType)
            {
                int iIndex = Convert.ToInt32(index);
                if (iIndex < 0) return retVal;
                // Valid indexes run from 0 to Count - 1. With 12 cached names, index 12 returns
                // null.
                if (iIndex >= m_Properties.Count) return retVal;

                // ElementAt walks the values from the start on each call.
                PropertyInfo propertyInfo = m_Properties.Values.ElementAt(iIndex);

                // Each call creates a new wrapper, bound to this setup.
                retVal = new CNetProperty(propertyInfo, this);
            }
            else if (indexType == stringType)
            {
                // String keys match case-sensitively, so "name" does not find Name.
                string key = (string)index;
                // An unknown name is not checked here. The dictionary indexer throws
                // KeyNotFoundException for it.
                PropertyInfo propertyInfo = m_Properties[key];
                retVal = new CNetProperty(propertyInfo, this);
            }

            return retVal;
        }

        /// <summary>
        /// Fills the cache once. It takes all public instance properties of CNetSetup except the
        /// two exclusion lists, so adding a public property changes both the list and the integer
        /// indexes.
        /// </summary>
        private void InitializeProperties()
        {
            // Each instance builds its own cache on first use.
            if (m_Properties != null) return;
            // GetProperties also returns public properties inherited from the base class. That is
            // how Id, UniqueId and Modified reach the exclusion check.
            PropertyInfo[] allProperties = typeof(CNetSetup).GetProperties();

            m_Properties = new Dictionary<string, PropertyInfo>();

            foreach (var propertyInfo in allProperties)
            {
                // A name in either list is dropped.
                if (!m_ForbiddenPublicProperties.Contains(propertyInfo.Name)
                    && !m_ForbiddenPublicObjects.Contains(propertyInfo.Name))
                {
                    m_Properties.Add(propertyInfo.Name, propertyInfo);
                }
            }
        }

        /// <summary>
        /// Converts between an enum value and its translated text for the given enum type, in both
        /// directions.
        /// </summary>
        public String Translate(Int64 t, Type PropType)
        {
            // Forwards to the shared translator, together with the enum type.
            return EnumTranslate.Translate(t, PropType);
        }

        public Int32 Translate(String t, Type PropType)
        {
            // Reverse direction: from text to the numeric value, cast to Int32.
            return (Int32)EnumTranslate.Translate(t, PropType);
        }

        /// <summary>
        /// Writes the complete setup document as hand-built XML lines, one element per line. Each
        /// section's child names come from that object's Properties list, and these must match the
        /// element names that LoadXmlFormat reads. Values are formatted culture-independently so
        /// that GetSingle/GetDouble parse them back on any machine.
        /// </summary>
        private bool SaveXml(StreamWriter file, bool virtualChannelsSystem = false)
        {
            bool bRet = false;
            // Scratch outputs for the type helpers, reused for every property.
            int enumValue = 0;
            string strDateTime = "";
            string strSingleValue = "";
            string strDoubleValue = "";

            // A null writer returns false before anything is written.
            if (file == null) return bRet;


            // The declaration names no encoding. The caller's writer decides the bytes.
            string strText = "<?xml version=\"1.0\"?>";
            file.WriteLine(strText);
            // Setups and Setup reuse the index file's element names. LoadXmlFormat looks only for
            // Setup.
            strText = "<Setups>";
            file.WriteLine(strText);

            strText = "   <Setup>";
            file.WriteLine(strText);
            // DatabaseId goes out unescaped, like the other generated ids and numbers. Free text
            // passes through the escaping helper.
            strText = string.Format("   <DatabaseId>{0}</DatabaseId>", m_Setup.szDatabaseId);
            file.WriteLine(strText);
            // Name is escaped here and unescaped in LoadXmlFormat.
            strText = string.Format("   <Name>{0}</Name>", InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(m_Setup.szName));
            file.WriteLine(strText);
            // A bool formats as True or False.
            strText = string.Format("   <Default>{0}</Default>", m_Setup.bDefault);
            file.WriteLine(strText);
            strText = string.Format("   <Creator>{0}</Creator>", InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(m_Setup.szCreator));
            file.WriteLine(strText);
            strText = string.Format("   <WorkspacePrefixName>{0}</WorkspacePrefixName>", InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(m_Setup.szWorkspacePrefixName));
            file.WriteLine(strText);
            strText = string.Format("   <GroupDataInSameWs>{0}</GroupDataInSameWs>", m_Setup.bGroupDataInSameWs);
            file.WriteLine(strText);
            strText = string.Format("   <GroupChannels>{0}</GroupChannels>", m_Setup.bGroupChannels);
            file.WriteLine(strText);
            strText = string.Format("   <ParametersLayout>{0}</ParametersLayout>", InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(m_Setup.szParametersLayout));
            file.WriteLine(strText);
            strText = string.Format("   <GroupFunctions>{0}</GroupFunctions>", m_Setup.bGroupFunctions);
            file.WriteLine(strText);
            strText = string.Format("   <Geometry>{0}</Geometry>", m_Setup.bGeometry);
            file.WriteLine(strText);
            strText = string.Format("   <AutoMetadata>{0}</AutoMetadata>", m_Setup.bAutoMetadata);
            file.WriteLine(strText);
            // Written for consumers of the document. LoadXmlFormat does not read it back.
            strText = string.Format("   <VirtualChannelsSystem>{0}</VirtualChannelsSystem>", virtualChannelsSystem);
            file.WriteLine(strText);
            // Parameters are handed over through their own shared memory, and only the mapping
            // name is stored. An empty collection or an empty name writes no element.
            if (Parameters.Count() > 0)
            {
                // WriteShm returns the mapping name, which is all the document stores for the
                // parameters.
                string szParametersShm = Parameters.WriteShm();
                if (!string.IsNullOrEmpty(szParametersShm))
                {
                    // The deeper indentation is cosmetic. The parser ignores whitespace between
                    // elements.
                    strText = string.Format("      <{0}>{1}</{2}>", "Parameters", szParametersShm, "Parameters");
                    file.WriteLine(strText);
                }
            }
            // Frontends are written in both channel modes.
            if (Frontends.Count() > 0)
            {
                strText = "   <Frontends>";
                file.WriteLine(strText);

                // The foreach casts each item to CNetFrontend.
                foreach (CNetFrontend netFrontend in Frontends)
                {
                    strText = "      <Frontend>";
                    file.WriteLine(strText);

                    // Every item writes all of its listed properties, including any that
                    // LoadXmlFormat does not read back.
                    foreach (var propertyName in netFrontend.Properties)
                    {
                        var fname = propertyName;
                        // ?. gives null when Property returns null, and then no element is
                        // written.
                        var fValue = netFrontend.Property(fname)?.Value;

                        if (fValue != null)
                        {
                            string sfValue;
                            // Order of the checks: enums become their integer value, DateTime an
                            // ISO string, float and double a dot-decimal string. Everything else
                            // is escaped text from Convert.ToString. Null values write no element.
                            if (IsEnumType(fValue, ref enumValue))
                                sfValue = enumValue.ToString();
                            else if (IsDateTimeType(fValue, ref strDateTime))
                                sfValue = strDateTime;
                            else if (IsSingleType(fValue, ref strSingleValue))
                                sfValue = strSingleValue;
                            else if (IsDoubleType(fValue, ref strDoubleValue))
                                sfValue = strDoubleValue;
                            else
                                sfValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(fValue));

                            // The property name is used unescaped as the tag name.
                            strText = $"      <{propertyName}>{sfValue}</{propertyName}>";
                            file.WriteLine(strText);
                        }
                    }

                    strText = "      </Frontend>";
                    file.WriteLine(strText);
                }

                strText = "   </Frontends>";
                file.WriteLine(strText);
            }

            // In a virtual-channels system the hardware sections (transducers, input and tacho
            // channels, triggers, CAN, strain and temperature channels) are left out. Source
            // channels, GPS and the processing sections are still written.
            if (!virtualChannelsSystem)
            {
                // Transducers are written only when there is at least one, so an empty list leaves
                // no Transducers element.
                if (Transducers.Count() > 0)
                {
                    strText = "   <Transducers>";
                    file.WriteLine(strText);

                    // Items are cast to CNetTransducer while iterating.
                    foreach (CNetTransducer netTransducer in Transducers)
                    {
                        strText = "      <Transducer>";
                        file.WriteLine(strText);

                        foreach (string propertyName in netTransducer.Properties)
                        {
                            var pValue = netTransducer.Property(propertyName)?.Value;
                            if (pValue != null)
                            {
                                string spValue;
                                if (IsEnumType(pValue, ref enumValue))
                                    spValue = enumValue.ToString();
                                else if (IsDateTimeType(pValue, ref strDateTime))
                                    spValue = strDateTime;
                                else if (IsSingleType(pValue, ref strSingleValue))
                                    spValue = strSingleValue;
                                else if (IsDoubleType(pValue, ref strDoubleValue))
                                    spValue = strDoubleValue;
                                else
                                    spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                                strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                                file.WriteLine(strText);
                            }
                        }

                        strText = "      </Transducer>";
                        file.WriteLine(strText);
                    }

                    strText = "   </Transducers>";
                    file.WriteLine(strText);
                }
            }

            if (!virtualChannelsSystem)
            {
                // Input channels follow the same rule: written only outside virtual-channels mode
                // and only when there are any.
                if (InputChannels.Count() > 0)
                {
                    strText = "   <InputChannels>";
                    file.WriteLine(strText);

                    foreach (CNetInputChannel netInputChannel in InputChannels)
                    {
                        strText = "      <InputChannel>";
                        file.WriteLine(strText);

                        foreach (string propertyName in netInputChannel.Properties)
                        {
                            var pValue = netInputChannel.Property(propertyName)?.Value;
                            if (pValue != null)
                            {
                                string spValue;
                                if (IsEnumType(pValue, ref enumValue))
                                    spValue = enumValue.ToString();
                                else if (IsDateTimeType(pValue, ref strDateTime))
                                    spValue = strDateTime;
                                else if (IsSingleType(pValue, ref strSingleValue))
                                    spValue = strSingleValue;
                                else if (IsDoubleType(pValue, ref strDoubleValue))
                                    spValue = strDoubleValue;
                                else
                                    spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                                strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                                file.WriteLine(strText);
                            }
                        }

                        strText = "      </InputChannel>";
                        file.WriteLine(strText);
                    }

                    strText = "   </InputChannels>";
                    file.WriteLine(strText);
                }
            }

            if (!virtualChannelsSystem)
            {
                // Tacho channels follow the same rule.
                if (TachoChannels.Count() > 0)
                {
                    strText = "   <TachoChannels>";
                    file.WriteLine(strText);

                    foreach (CNetTachoChannel netTachoChannel in TachoChannels)
                    {
                        strText = "      <TachoChannel>";
                        file.WriteLine(strText);

                        foreach (string propertyName in netTachoChannel.Properties)
                        {
                            var pValue = netTachoChannel.Property(propertyName)?.Value;
                            if (pValue != null)
                            {
                                string spValue;
                                if (IsEnumType(pValue, ref enumValue))
                                    spValue = enumValue.ToString();
                                else if (IsDateTimeType(pValue, ref strDateTime))
                                    spValue = strDateTime;
                                else if (IsSingleType(pValue, ref strSingleValue))
                                    spValue = strSingleValue;
                                else if (IsDoubleType(pValue, ref strDoubleValue))
                                    spValue = strDoubleValue;
                                else
                                    spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                                strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                                file.WriteLine(strText);
                            }
                        }

                        strText = "      </TachoChannel>";
                        file.WriteLine(strText);
                    }

                    strText = "   </TachoChannels>";
                    file.WriteLine(strText);
                }
            }

            if (!virtualChannelsSystem)
            {
                // LoadXmlFormat drops every Trigger element without a DatabaseId, so that property
                // must stay in each trigger's Properties list.
                if (Triggers.Count() > 0)
                {
                    strText = "   <Triggers>";
                    file.WriteLine(strText);

                    foreach (CNetTrigger netTrigger in Triggers)
                    {
                        strText = "      <Trigger>";
                        file.WriteLine(strText);

                        foreach (string propertyName in netTrigger.Properties)
                        {
                            var pValue = netTrigger.Property(propertyName)?.Value;
                            if (pValue != null)
                            {
                                string spValue;
                                if (IsEnumType(pValue, ref enumValue))
                                    spValue = enumValue.ToString();
                                else if (IsDateTimeType(pValue, ref strDateTime))
                                    spValue = strDateTime;
                                else if (IsSingleType(pValue, ref strSingleValue))
                                    spValue = strSingleValue;
                                else if (IsDoubleType(pValue, ref strDoubleValue))
                                    spValue = strDoubleValue;
                                else
                                    spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                                strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                                file.WriteLine(strText);
                            }
                        }

                        strText = "      </Trigger>";
                        file.WriteLine(strText);
                    }

                    strText = "   </Triggers>";
                    file.WriteLine(strText);
                }
            }

            if (!virtualChannelsSystem)
            {
                // CanDevice elements follow the same DatabaseId rule on load.
                if (CanDevices.Count() > 0)
                {
                    strText = "   <CanDevices>";
                    file.WriteLine(strText);

                    foreach (CNetCanDevice netCanDevice in CanDevices)
                    {
                        strText = "      <CanDevice>";
                        file.WriteLine(strText);

                        foreach (string propertyName in netCanDevice.Properties)
                        {
                            var pValue = netCanDevice.Property(propertyName)?.Value;
                            if (pValue != null)
                            {
                                string spValue;
                                if (IsEnumType(pValue, ref enumValue))
                                    spValue = enumValue.ToString();
                                else if (IsDateTimeType(pValue, ref strDateTime))
                                    spValue = strDateTime;
                                else if (IsSingleType(pValue, ref strSingleValue))
                                    spValue = strSingleValue;
                                else if (IsDoubleType(pValue, ref strDoubleValue))
                                    spValue = strDoubleValue;
                                else
                                    spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                                strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                                file.WriteLine(strText);
                            }
                        }

                        strText = "      </CanDevice>";
                        file.WriteLine(strText);
                    }

                    strText = "   </CanDevices>";
                    file.WriteLine(strText);
                }
            }

            if (!virtualChannelsSystem)
            {
                // CanSignal elements follow the same DatabaseId rule on load.
                if (CanSignals.Count() > 0)
                {
                    strText = "   <CanSignals>";
                    file.WriteLine(strText);

                    foreach (CNetCanSignal netCanSignal in CanSignals)
                    {
                        strText = "      <CanSignal>";
                        file.WriteLine(strText);

                        foreach (string propertyName in netCanSignal.Properties)
                        {
                            var pValue = netCanSignal.Property(propertyName)?.Value;
                            if (pValue != null)
                            {
                                string spValue;
                                if (IsEnumType(pValue, ref enumValue))
                                    spValue = enumValue.ToString();
                                else if (IsDateTimeType(pValue, ref strDateTime))
                                    spValue = strDateTime;
                                else if (IsSingleType(pValue, ref strSingleValue))
                                    spValue = strSingleValue;
                                else if (IsDoubleType(pValue, ref strDoubleValue))
                                    spValue = strDoubleValue;
                                else
                                    spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                                strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                                file.WriteLine(strText);
                            }
                        }

                        strText = "      </CanSignal>";
                        file.WriteLine(strText);
                    }

                    strText = "   </CanSignals>";
                    file.WriteLine(strText);
                }
            }


            // GPS, Acquisition and the other single-instance sections are always written, even at
            // their defaults, with one wrapper and one child each.
            strText = "   <GPSSettings>";
            // The GPSSettings wrapper is written in both channel modes.
            file.WriteLine(strText);

            strText = "      <GPSSetting>";
            file.WriteLine(strText);

            // LoadXmlFormat applies this element only if it contains a DatabaseId child.
            foreach (string propertyName in GPSSetting.Properties)
            {
                var pValue = GPSSetting.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </GPSSetting>";
            file.WriteLine(strText);

            strText = "   </GPSSettings>";
            file.WriteLine(strText);


            // Source channels are written in both channel modes, so a virtual-channels document
            // still carries them.
            if (SourceChannels.Count() > 0)
            {
                strText = "   <SourceChannels>";
                file.WriteLine(strText);

                foreach (CNetSourceChannel netSourceChannel in SourceChannels)
                {
                    strText = "      <SourceChannel>";
                    file.WriteLine(strText);

                    foreach (string propertyName in netSourceChannel.Properties)
                    {
                        var pValue = netSourceChannel.Property(propertyName)?.Value;
                        if (pValue != null)
                        {
                            string spValue;
                            if (IsEnumType(pValue, ref enumValue))
                                spValue = enumValue.ToString();
                            else if (IsDateTimeType(pValue, ref strDateTime))
                                spValue = strDateTime;
                            else if (IsSingleType(pValue, ref strSingleValue))
                                spValue = strSingleValue;
                            else if (IsDoubleType(pValue, ref strDoubleValue))
                                spValue = strDoubleValue;
                            else
                                spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                            strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                            file.WriteLine(strText);
                        }
                    }

                    strText = "      </SourceChannel>";
                    file.WriteLine(strText);
                }

                strText = "   </SourceChannels>";
                file.WriteLine(strText);
            }

            if (!virtualChannelsSystem)
            {
                // Strain channels follow the hardware rule.
                if (StrainChannels.Count() > 0)
                {
                    strText = "   <StrainChannels>";
                    file.WriteLine(strText);

                    foreach (CNetStrainChannel netStrainChannel in StrainChannels)
                    {
                        strText = "      <StrainChannel>";
                        file.WriteLine(strText);

                        foreach (string propertyName in netStrainChannel.Properties)
                        {
                            var pValue = netStrainChannel.Property(propertyName)?.Value;
                            if (pValue != null)
                            {
                                string spValue;
                                if (IsEnumType(pValue, ref enumValue))
                                    spValue = enumValue.ToString();
                                else if (IsDateTimeType(pValue, ref strDateTime))
                                    spValue = strDateTime;
                                else if (IsSingleType(pValue, ref strSingleValue))
                                    spValue = strSingleValue;
                                else if (IsDoubleType(pValue, ref strDoubleValue))
                                    spValue = strDoubleValue;
                                else
                                    spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                                strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                                file.WriteLine(strText);
                            }
                        }

                        strText = "      </StrainChannel>";
                        file.WriteLine(strText);
                    }

                    strText = "   </StrainChannels>";
                    file.WriteLine(strText);
                }
            }

            if (!virtualChannelsSystem)
            {
                // Temperature channels follow the hardware rule.
                if (TempChannels.Count() > 0)
                {
                    strText = "   <TempChannels>";
                    file.WriteLine(strText);

                    foreach (CNetTempChannel netTempChannel in TempChannels)
                    {
                        strText = "      <TempChannel>";
                        file.WriteLine(strText);

                        foreach (string propertyName in netTempChannel.Properties)
                        {
                            var pValue = netTempChannel.Property(propertyName)?.Value;
                            if (pValue != null)
                            {
                                string spValue;
                                if (IsEnumType(pValue, ref enumValue))
                                    spValue = enumValue.ToString();
                                else if (IsDateTimeType(pValue, ref strDateTime))
                                    spValue = strDateTime;
                                else if (IsSingleType(pValue, ref strSingleValue))
                                    spValue = strSingleValue;
                                else if (IsDoubleType(pValue, ref strDoubleValue))
                                    spValue = strDoubleValue;
                                else
                                    spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                                strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                                file.WriteLine(strText);
                            }
                        }

                        strText = "      </TempChannel>";
                        file.WriteLine(strText);
                    }

                    strText = "   </TempChannels>";
                    file.WriteLine(strText);
                }
            }

            strText = "   <Acquisitions>";
            file.WriteLine(strText);

            strText = "      <Acquisition>";
            file.WriteLine(strText);

            // Acquisition includes its legacy trigger fields. LoadXmlFormat may move them into
            // Triggers when no Trigger element exists.
            foreach (var propertyName in Acquisition.Properties)
            {
                var pValue = Acquisition.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </Acquisition>";
            file.WriteLine(strText);

            strText = "   </Acquisitions>";
            file.WriteLine(strText);

            strText = "   <RPMs>";
            // The tag is RPM in capitals, which is the name LoadXmlFormat searches for.
            file.WriteLine(strText);

            strText = "      <RPM>";
            file.WriteLine(strText);

            foreach (var propertyName in Rpm.Properties)
            {
                var pValue = Rpm.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </RPM>";
            file.WriteLine(strText);

            strText = "   </RPMs>";
            file.WriteLine(strText);

            strText = "   <SinReds>";
            file.WriteLine(strText);

            strText = "      <SinRed>";
            file.WriteLine(strText);

            foreach (var propertyName in SinRed.Properties)
            {
                var pValue = SinRed.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </SinRed>";
            file.WriteLine(strText);

            strText = "   </SinReds>";
            file.WriteLine(strText);

            strText = "   <SRSs>";
            file.WriteLine(strText);

            strText = "      <SRS>";
            file.WriteLine(strText);

            foreach (var propertyName in SRS.Properties)
            {
                var pValue = SRS.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }
            // Limit tables are written only after they have been changed. Unchanged tables keep
            // their Init defaults on load.
            if (SRS.Limits.Modified)
            {
                // Write returns the table as text, which is embedded here without escaping.
                string szXml = SRS.Limits.Write();

                if (!string.IsNullOrEmpty(szXml))
                {
                    strText = $"      <Limits>{szXml}</Limits>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </SRS>";
            file.WriteLine(strText);

            strText = "   </SRSs>";
            file.WriteLine(strText);

            strText = "   <SteppedSines>";
            file.WriteLine(strText);

            strText = "      <SteppedSine>";
            file.WriteLine(strText);

            foreach (var propertyName in SteppedSine.Properties)
            {
                var pValue = SteppedSine.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </SteppedSine>";
            file.WriteLine(strText);

            strText = "   </SteppedSines>";
            file.WriteLine(strText);

            strText = "   <Processings>";
            file.WriteLine(strText);

            strText = "      <Processing>";
            file.WriteLine(strText);

            foreach (var propertyName in Processing.Properties)
            {
                var pValue = Processing.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </Processing>";
            file.WriteLine(strText);

            strText = "   </Processings>";
            file.WriteLine(strText);

            strText = "   <Throughputs>";
            file.WriteLine(strText);

            strText = "      <Throughput>";
            file.WriteLine(strText);

            foreach (var propertyName in Throughput.Properties)
            {
                // Every Throughput property whose name contains "ThroughputSetup" is skipped, so
                // it does not end up in the document.
                if (propertyName.Contains("ThroughputSetup")) continue;

                // Each remaining property goes through the same type chain as the other sections.
                var pValue = Throughput.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </Throughput>";
            file.WriteLine(strText);

            strText = "   </Throughputs>";
            file.WriteLine(strText);

            strText = "   <Octaves>";
            file.WriteLine(strText);

            strText = "      <Octave>";
            file.WriteLine(strText);

            foreach (var propertyName in Octave.Properties)
            {
                var pValue = Octave.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </Octave>";
            file.WriteLine(strText);

            strText = "   </Octaves>";
            file.WriteLine(strText);

            strText = "   <TimeFilters>";
            file.WriteLine(strText);

            strText = "      <TimeFilter>";
            file.WriteLine(strText);

            foreach (var propertyName in TimeFilter.Properties)
            {
                var pValue = TimeFilter.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </TimeFilter>";
            file.WriteLine(strText);

            strText = "   </TimeFilters>";
            file.WriteLine(strText);

            strText = "   <Impacts>";
            file.WriteLine(strText);

            strText = "      <Impact>";
            file.WriteLine(strText);

            foreach (var propertyName in Impact.Properties)
            {
                var pValue = Impact.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            // Each Dof carries only its name. Load rebuilds Dofs from the Name child alone.
            if (Impact.Dofs.Count() > 0)
            {
                // Dofs sits inside Impact, where the Impact loader finds each Dof with
                // Descendants.
                strText = "     <Dofs>";
                file.WriteLine(strText);
                foreach (CNetDof netDof in Impact.Dofs)
                {
                    strText = "        <Dof>";
                    file.WriteLine(strText);
                    // Only the name is written for each Dof. The indentation is cosmetic.
                    strText = $"      <Name>{InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(netDof.Name)}</Name>";
                    file.WriteLine(strText);
                    strText = "        </Dof>";
                    file.WriteLine(strText);
                }

                strText = "     </Dofs>";
                file.WriteLine(strText);
            }

            strText = "      </Impact>";
            file.WriteLine(strText);

            strText = "   </Impacts>";
            file.WriteLine(strText);

            strText = "   <Resamplings>";
            file.WriteLine(strText);

            strText = "      <Resampling>";
            file.WriteLine(strText);

            foreach (var propertyName in Resampling.Properties)
            {
                var pValue = Resampling.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </Resampling>";
            file.WriteLine(strText);

            strText = "   </Resamplings>";
            file.WriteLine(strText);

            strText = "   <PostProcessings>";
            file.WriteLine(strText);

            strText = "      <PostProcessing>";
            file.WriteLine(strText);

            foreach (var propertyName in PostProcessing.Properties)
            {
                var pValue = PostProcessing.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </PostProcessing>";
            file.WriteLine(strText);

            strText = "   </PostProcessings>";
            file.WriteLine(strText);

            strText = "   <ShockCaptures>";
            file.WriteLine(strText);

            strText = "      <ShockCapture>";
            file.WriteLine(strText);

            foreach (var propertyName in ShockCapture.Properties)
            {
                var pValue = ShockCapture.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            if (ShockCapture.UpperLimits.Modified)
            {
                // Same rule as the SRS limits: the text is written only when the table is modified
                // and non-empty.
                string szXml = ShockCapture.UpperLimits.Write();

                if (!string.IsNullOrEmpty(szXml))
                {
                    strText = $"      <UpperLimits>{szXml}</UpperLimits>";
                    file.WriteLine(strText);
                }
            }

            if (ShockCapture.LowerLimits.Modified)
            {
                // The lower table is checked on its own Modified flag, independently of the upper
                // one.
                string szXml = ShockCapture.LowerLimits.Write();

                if (!string.IsNullOrEmpty(szXml))
                {
                    strText = $"      <LowerLimits>{szXml}</LowerLimits>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </ShockCapture>";
            file.WriteLine(strText);

            strText = "   </ShockCaptures>";
            file.WriteLine(strText);

            strText = "   <Sounds>";
            file.WriteLine(strText);

            strText = "      <Sound>";
            file.WriteLine(strText);

            foreach (var propertyName in Sound.Properties)
            {
                var pValue = Sound.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            if (Sound.BackgroundNoiseCorrection.Modified)
            {
                // The correction table is written under the same Modified rule.
                string szXml = Sound.BackgroundNoiseCorrection.Write();

                if (!string.IsNullOrEmpty(szXml))
                {
                    strText = $"      <BackgroundNoiseCorrection>{szXml}</BackgroundNoiseCorrection>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </Sound>";
            file.WriteLine(strText);

            strText = "   </Sounds>";
            file.WriteLine(strText);

            strText = "   <Savings>";
            file.WriteLine(strText);

            strText = "      <Saving>";
            file.WriteLine(strText);

            foreach (var propertyName in Saving.Properties)
            {
                var pValue = Saving.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else if (IsMeasFunctionsType(pValue))
                        spValue = string.Empty;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    // Saving differs from the other sections: any property that yields an empty
                    // string is left out, not written as an empty element.
                    if (!string.IsNullOrEmpty(spValue))
                    {
                        strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                        file.WriteLine(strText);
                    }
                }
            }

            // MeasFunctions as an XML array
            if (Saving.MeasFunctions.Count() > 0)
            {
                // Wrapper for the measurement functions.
                strText = "        <MeasFunctions>";
                file.WriteLine(strText);
                foreach (INetMeasFunction netMeasFunctions in Saving.MeasFunctions)
                {
                    strText = "          <MeasFunction>";
                    file.WriteLine(strText);

                    // Each function item writes its own listed properties. LoadXmlFormat reads
                    // back Name and Value.
                    foreach (var propertyName in netMeasFunctions.Properties)
                    {
                        var pValue = netMeasFunctions.Property(propertyName)?.Value;
                        if (pValue != null)
                        {
                            string spValue;
                            if (IsEnumType(pValue, ref enumValue))
                                spValue = enumValue.ToString();
                            else if (IsDateTimeType(pValue, ref strDateTime))
                                spValue = strDateTime;
                            else if (IsSingleType(pValue, ref strSingleValue))
                                spValue = strSingleValue;
                            else if (IsDoubleType(pValue, ref strDoubleValue))
                                spValue = strDoubleValue;
                            else
                                spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));
                            
                            // Plain concatenation, which gives the same output as the interpolated
                            // form used elsewhere.
                            strText = "         <" + propertyName + ">" + spValue + "</" + propertyName + ">";
                            file.WriteLine(strText);
                        }
                    }
                    
                    strText = "          </MeasFunction>";
                    file.WriteLine(strText);
                }
                strText = "        </MeasFunctions>";
                file.WriteLine(strText);
            }

            // Written only when the list has items, like MeasFunctions.
            if (Saving.TimeHistoryFunctions.Count() > 0)
            {
                strText = "        <TimeHistoryFunctions>";
                file.WriteLine(strText);
                foreach (INetMeasFunction netMeasFunctions in Saving.TimeHistoryFunctions)
                {
                    strText = "          <TimeHistoryFunction>";
                    file.WriteLine(strText);

                    // Same property loop as for the measurement functions.
                    foreach (string propertyName in netMeasFunctions.Properties)
                    {
                        var pValue = netMeasFunctions.Property(propertyName)?.Value;
                        if (pValue != null)
                        {
                            string spValue;
                            if (IsEnumType(pValue, ref enumValue))
                                spValue = enumValue.ToString();
                            else if (IsDateTimeType(pValue, ref strDateTime))
                                spValue = strDateTime;
                            else if (IsSingleType(pValue, ref strSingleValue))
                                spValue = strSingleValue;
                            else if (IsDoubleType(pValue, ref strDoubleValue))
                                spValue = strDoubleValue;
                            else
                                spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                            strText = $"         <{propertyName}>{spValue}</{propertyName}>";
                            file.WriteLine(strText);
                        }
                    }

                    strText = "          </TimeHistoryFunction>";
                    file.WriteLine(strText);
                }
                strText = "        </TimeHistoryFunctions>";
                file.WriteLine(strText);
            }

            strText = "      </Saving>";
            file.WriteLine(strText);

            strText = "   </Savings>";
            file.WriteLine(strText);

            strText = "   <PostAutomations>";
            file.WriteLine(strText);

            strText = "      <PostAutomation>";
            file.WriteLine(strText);

            foreach (var propertyName in PostAutomation.Properties)
            {
                var pValue = PostAutomation.Property(propertyName)?.Value;
                if (pValue != null)
                {
                    string spValue;
                    if (IsEnumType(pValue, ref enumValue))
                        spValue = enumValue.ToString();
                    else if (IsDateTimeType(pValue, ref strDateTime))
                        spValue = strDateTime;
                    else if (IsSingleType(pValue, ref strSingleValue))
                        spValue = strSingleValue;
                    else if (IsDoubleType(pValue, ref strDoubleValue))
                        spValue = strDoubleValue;
                    else
                        spValue = InputValidator.ReplaceXmlSpecialCharacterToEscapeSequence(Convert.ToString(pValue));

                    strText = $"      <{propertyName}>{spValue}</{propertyName}>";
                    file.WriteLine(strText);
                }
            }

            strText = "      </PostAutomation>";
            file.WriteLine(strText);

            strText = "   </PostAutomations>";
            file.WriteLine(strText);


            // Closes the single Setup element.
            strText = "   </Setup>";
            file.WriteLine(strText);

            // Closes the root element.
            strText = "</Setups>";
            file.WriteLine(strText);

            // This always returns true once the writer is non-null. A failing write throws from
            // inside, instead of returning false.
            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Publishes the setup to other processes through a named mapping. Layout: a 4-byte
        /// little-endian Int32 count N, then N bytes of UTF-16 LE XML, starting with its byte order
        /// mark and ending in two zero characters. For example, an XML of 1,000 bytes with 4 zero
        /// bytes gives N = 1,004 and a mapping of 1,008 bytes.
        /// </summary>
        public bool WriteToSharedMemory()
        {
            bool bRet = false;

            MemoryStream ms = null;
            StreamWriter file = null;
            MemoryMappedViewAccessor stream = null;

            // A setup without a transfer name cannot publish. This is possible for row-built
            // objects until SharedMemoryWriterName is first read.
            if (string.IsNullOrEmpty(m_strTransferShmName)) return bRet;
            // The document is built in memory first, so its byte length is known before the
            // mapping is sized.
            ms = new MemoryStream();
            // Encoding.Unicode writes a two-byte byte order mark before the first character.
            file = new StreamWriter(ms, Encoding.Unicode);

            // virtualChannelsSystem takes its default of false, so every section is published.
            if (SaveXml(file))
            {
                // Padding with two independent unicode zero characters
                file.Write('\0');
                file.Write('\0');

                // Flush pushes the writer's buffer into ms, so Position counts all bytes.
                file.Flush();
                // The stream position counts every byte written, including the two-byte byte order
                // mark that the Unicode writer emits first.
                Int32 written_bytes = (int)ms.Position;
                ms.SetLength(written_bytes);
                // Rewinds ms. The copy below reads from the buffer, not from the stream.
                ms.Seek(0, System.IO.SeekOrigin.Begin);

                // GetBuffer returns the internal array, which can be longer than the data. Only
                // written_bytes of it are copied.
                byte[] array = ms.GetBuffer();

                // The buffer length can be larger than written_bytes. It serves only as an upper
                // bound for the copy.
                long transferSize = array.Length;
                if (transferSize > 0)
                {
                    // Caps written_bytes at the buffer length, so the copy stays inside the array.
                    if (transferSize < written_bytes)
                        written_bytes = (int)transferSize;

                    // Drops the previous mapping. The name is kept because it is not empty, so
                    // readers always find the newest block under the same name.
                    CloseSharedMemory();

                    // Assumed true until the mapping is missing or an exception arrives.
                    bool bCreated = true;
                    try
                    {
                        Int32 bytesToTransfer = written_bytes;

                        long size = bytesToTransfer + 4;
                        // The mapping is sized for the payload plus the 4-byte count prefix.
                        m_TransferSharedMemory = MemoryMappedFile.CreateOrOpen(m_strTransferShmName, size);
                        if (m_TransferSharedMemory == null)
                        {
                            bCreated = false;
                        }
                        else
                        {
                            // One view covers the whole mapping, prefix and payload.
                            stream = m_TransferSharedMemory.CreateViewAccessor(0, size);

                            // Preceed the bytes of XML text by a signed 4 bytes little endian integer value, specifying the size of the block of bytes following
                            // That allows the server to know exactly how many bytes to expect
                            Byte[] size_array = System.BitConverter.GetBytes(bytesToTransfer);
                            // The payload starts right after the 4-byte prefix.
                            Int32 start_pos = 4;
                            // The prefix comes from BitConverter, which is little-endian on the
                            // platforms .NET Framework runs on. This matches the byte-by-byte
                            // decoding in ReadFromSharedMemory.
                            stream.WriteArray(0, size_array, 0, size_array.Length);
                            // Copies exactly bytesToTransfer bytes from the start of the buffer.
                            stream.WriteArray(start_pos, array, 0, bytesToTransfer);
                            // Flush pushes both writes to the mapping.
                            stream.Flush();
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Error($"CNetSetup: WriteToSharedMemory => {e}");
                        bCreated = false;
                    }
                    // A null mapping or a caught exception clears bCreated.
                    bRet = bCreated;
                }
            }

            // The view is disposed, but the mapping stays open in m_TransferSharedMemory, so other
            // processes can still open it by name.
            if (stream != null)
            {
                stream.Flush();
                stream.Dispose();
            }

            if (file != null)
            {
                // Closing the writer also closes ms underneath.
                file.Flush();
                file.Close();
            }

            if (ms != null)
            {
                ms.Flush();
                ms.Close();
                ms.Dispose();
            }

            // Stays false if no mapping was written.
            return bRet;
        }

        /// <summary>
        /// Reads a block in the WriteToSharedMemory layout from another process's mapping and loads
        /// it through LoadXmlFormat. Any failure along the way is logged and gives false. Once the
        /// document is parsed, this setup is replaced even when loading it fails.
        /// </summary>
        public bool ReadFromSharedMemory(String strShmName)
        {
            bool bRet = false;
            MemoryMappedFile shm = null;
            MemoryMappedViewStream stream = null;
            XmlReader xmlFile = null;
            XDocument xmlDoc = null;
            StreamReader textfile = null;
            // View offset: 0 for the count, then 4 for the payload.
            long offset = 0;

            if (string.IsNullOrEmpty(strShmName)) return bRet;

            try
            {
                // OpenExisting throws when no mapping has that name. The catch leaves shm null,
                // and the method ends with false.
                shm = MemoryMappedFile.OpenExisting(strShmName);
            }
            catch (Exception e)
            {
                Logger.Error($"CNetSetup: ReadFromSharedMemory(OpenExisting) => {e}");
            }

            if (shm != null)
            {
                // The first view covers only the 4-byte count.
                long bytesToRead = sizeof(Int32);

                try
                {
                    // A failure here is logged and leaves stream null.
                    stream = shm.CreateViewStream(offset, bytesToRead);
                }
                catch (Exception e)
                {
                    Logger.Error($"CNetSetup: ReadFromSharedMemory(CreateViewStream) => {e}");
                }

                if (stream != null)
                {
                    byte[] ba = new byte[4];
                    // Reads the four prefix bytes.
                    stream.Read(ba, 0, 4);
                    // The prefix view is closed before the payload view is opened.
                    stream.Dispose();
                    stream = null;

                    int temp_shift = 0;
                    UInt32 temp_result = 0;

                    // Little endian size of the following block
                    foreach (byte b in ba)
                    {
                        // Each byte is shifted into place, lowest first. The bytes EC 03 00 00
                        // give 0x3EC, which is 1,004.
                        temp_result |= (UInt32)b << temp_shift;
                        temp_shift += 8;
                    }

                    // The UInt32 widens into a long, so the count is never negative here.
                    bytesToRead = temp_result;
                    // A zero count means an empty block, and nothing is loaded.
                    if (bytesToRead > 0)
                    {
                        try
                        {
                            // The payload view starts right after the prefix and spans exactly the
                            // count, so bytes past the block are never read.
                            offset = 4;
                            // A count larger than the mapping makes CreateViewStream throw. That
                            // is logged and ends with false.
                            stream = shm.CreateViewStream(offset, bytesToRead);
                        }
                        catch (Exception e)
                        {
                            Logger.Error($"CNetSetup: ReadFromSharedMemory(CreateViewStream) => {e}");
                        }

                        if (stream != null)
                        {
                            try
                            {
                                stream.Seek(0, SeekOrigin.Begin); // Begin reading at first byte !
                                // The reader consumes the byte order mark that the writer put at
                                // the start of the payload.
                                textfile = new StreamReader(stream, Encoding.Unicode);
                            }
                            catch (Exception e)
                            {
                                Logger.Error(e);
                            }

                            if (textfile != null)
                            {
                                // ReadToEnd decodes the whole block. TrimEnd then drops the
                                // trailing zero characters the writer appended, which an XML
                                // parser would reject.
                                xmlFile = XmlReader.Create(new StringReader(textfile.ReadToEnd().TrimEnd('\0')));
                                try
                                {
                                    // A parse error is logged and leaves xmlDoc null.
                                    xmlDoc = XDocument.Load(xmlFile);
                                }
                                catch (Exception e)
                                {
                                    Logger.Error(e);
                                }

                                if (xmlDoc != null)
                                    bRet = LoadXmlFormat(xmlDoc);
                            }
                        }
                    }
                }
            }

            // Closing the reader also closes the view stream, so the later Dispose on stream has
            // nothing left to release.
            if (textfile != null)
                textfile.Close();

            if (xmlFile != null)
                xmlFile.Close();

            if (stream != null)
                stream.Dispose();

            // This closes only this process's handle. The writer's own handle keeps the mapping
            // alive.
            if (shm != null)
                shm.Dispose();

            return bRet;
        }

        /// <summary>
        /// Releases the held mapping. The name is refreshed through the lazy getter, which only
        /// builds a new one when the current name is empty.
        /// </summary>
        private bool CloseSharedMemory()
        {
            if (m_TransferSharedMemory != null)
            {
                // Dispose closes this object's handle. The mapping itself lasts while other
                // handles exist.
                m_TransferSharedMemory.Dispose();
                m_TransferSharedMemory = null;
            }
            m_strTransferShmName = GetSharedMemoryWriterName();
            // Always reports true.
            return true;
        }

        public string GetSharedMemoryWriterName()
        {
            // Same lazy creation as the property.
            return SharedMemoryWriterName;
        }

        /// <summary>
        /// Copies in 8 KB chunks until Read returns 0, which marks the end of the input.
        /// </summary>
        private static void CopyStream(Stream input, Stream output)
        {
            // Reads 8,192 bytes at a time.
            byte[] buffer = new byte[8 * 1024];
            int len;
            while ((len = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                // Writes only the len bytes that Read returned, so a short last chunk is copied
                // exactly.
                output.Write(buffer, 0, len);
            }
        }

        /// <summary>
        /// Creates or truncates the file and writes the first iSize bytes. Errors are logged and
        /// give false.
        /// </summary>
        private bool ByteArrayToFile(string strFileName, byte[] byteArray, int iSize)
        {
            FileStream file;

            try
            {
                // FileMode.Create overwrites an existing file.
                file = new FileStream(strFileName, FileMode.Create, FileAccess.Write);
                // An iSize larger than the array makes Write throw ArgumentException, which the
                // catch logs.
                file.Write(byteArray, 0, iSize);
                file.Flush();
                file.Close();
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// True for any enum value, whose runtime type derives directly from System.Enum.
        /// Convert.ToInt32 throws OverflowException for enums backed by a wider type whose value
        /// does not fit.
        /// </summary>
        private bool IsEnumType(object oValue, ref int enumValue)
        {
            bool bRet = false;

            Type enumType = typeof(System.Enum);

            // See if value exists
            if (oValue == null) return bRet;

            // Get Value's Type
            Type vType = oValue.GetType();

            // An enum type's BaseType is System.Enum. A boxed int has ValueType as its BaseType
            // and fails here.
            if (vType.BaseType != enumType) return bRet;
            // Gives the underlying number, for example 2 for the third member of an enum numbered
            // from 0.
            enumValue = Convert.ToInt32(oValue);
            bRet = true;

            return bRet;
        }

        private bool IsDateTimeType(object oValue, ref string strDateTime)
        {
            bool bRet = false;
            Type dtType = typeof(DateTime);

            strDateTime = "";

            // See if value exists
            if (oValue == null) return bRet;

            // Get Value's Type
            Type vType = oValue.GetType();
            // Exact match on DateTime.
            if (vType != dtType) return bRet;
            string v = vType.ToString();
            string[] parts = v.Split('.');
            // "System.DateTime" splits into exactly two parts, so every DateTime passes this
            // check.
            if (parts.Length != 2) return bRet;
            // DateTime values are written as ISO strings, matching
            // CNetDateTime.ConvertIsoStringToDateTime on load.
            strDateTime = CNetDateTime.ConvertDateTimeToIsoString((DateTime)oValue);
            bRet = true;

            return bRet;
        }

        private bool IsSingleType(object oValue, ref string strSingleValue)
        {
            bool bRet = false;
            Type sType = typeof(float);

            strSingleValue = "";

            // See if value exists
            if (oValue == null) return bRet;

            // Get Value's Type
            Type vType = oValue.GetType();
            // Exact match: a double does not pass here and is handled by IsDoubleType.
            if (vType != sType) return bRet;
            // "{0}" formats with the current culture. Swapping its decimal separator for "." makes
            // the text parse under en-US. For example, 1.5 under de-DE formats as "1,5" and is
            // written as "1.5".
            string decSep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // Default float formatting. 0.1f gives "0.1" under en-US.
            strSingleValue = string.Format("{0}", Convert.ToSingle(oValue));

            // The formatted text holds at most one decimal separator and no group separators, so
            // Replace changes only that one character.
            if (decSep != ".")
                strSingleValue = strSingleValue.Replace(decSep, ".");

            bRet = true;

            return bRet;
        }

        private bool IsDoubleType(object oValue, ref string strDoubleValue)
        {
            bool bRet = false;
            Type dType = typeof(Double);

            strDoubleValue = "";

            // See if value exists
            if (oValue == null) return bRet;

            // Get Value's Type
            Type vType = oValue.GetType();
            // Exact match on Double.
            if (vType != dType) return bRet;
            string decSep = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            // A value such as 0.00001 formats as "1E-05". GetDouble parses the exponent back
            // because NumberStyles.Any allows it.
            strDoubleValue = string.Format("{0}", Convert.ToDouble(oValue));

            if (decSep != ".")
                strDoubleValue = strDoubleValue.Replace(decSep, ".");

            bRet = true;

            return bRet;
        }

        /// <summary>
        /// Matches only the exact CNetMeasFunctions type, not derived types, so only those
        /// collections are kept out of the plain property loop.
        /// </summary>
        private bool IsMeasFunctionsType(object oValue)
        {
            bool bRet = false;

            Type type = typeof(CNetMeasFunctions);

            // See if value exists
            if (oValue == null) return bRet;

            // Get Value's Type
            Type valueType = oValue.GetType();

            // Exact type match, so a derived collection type does not count.
            if (valueType != type) return bRet;
            bRet = true;

            return bRet;
        }

        #region INetSetup Members


        /// <summary>
        /// Reflection-based comparison over the public properties, skipping the bookkeeping names.
        /// Null gives false.
        /// </summary>
        public bool Equals(INetSetup other)
        {
            bool b = false;

            // A null argument returns false before any comparison.
            if (other == null)
                return b;

            // Only the bookkeeping names are passed as exclusions. The sub-object properties are
            // left to IsEqual.
            b = Globals.IsEqual(this, other, m_ForbiddenPublicProperties.ToArray());
            return b;
        }

        /// <summary>
        /// Hides the base Clone so COM clients get a typed INetSetup back. The copy is made by the
        /// base class.
        /// </summary>
        public new INetSetup Clone() //netCLR
        {
            // The generic base method makes the copy. The CNetSetup result converts to INetSetup
            // on return.
            return base.Clone<CNetSetup>();
        }
        #endregion

        /// <summary>
        /// Uses en-US rules on every machine, matching the dot-decimal text that SaveXml writes.
        /// NumberStyles.Any accepts group separators, so "1,000.5" gives 1000.5 and "1,5" gives 15.
        /// Unparsable or null text gives defaultValue.
        /// </summary>
        public static float GetSingle(string value, float defaultValue)
        {
            float result;

            //  Parse in US english
            if (!float.TryParse(value, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out result))
            {
                // TryParse sets result to 0 on failure, so this assignment is what keeps the
                // default.
                result = defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Double counterpart of GetSingle, with the same en-US rules and fallback.
        /// </summary>
        public static double GetDouble(string value, double defaultValue)
        {
            double result;

            //  Parse in US english
            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.GetCultureInfo("en-US"), out result))
            {
                // Same fallback as in GetSingle.
                result = defaultValue;
            }

            return result;
        }

        #region storing values

        /// <summary>
        /// Stores the values from database.
        /// </summary>
        private Dictionary<string, object> originalValues;
        /// <summary>
        /// Pairs of viewer component name and the UI state string it returned, filled by
        /// BackupSelectionlViewerPanes.
        /// </summary>
        private List<(string, string)> viewerUiSettings;
        /// <summary>
        /// Takes a new snapshot of the values that RestoreOriginalValues can put back, then saves
        /// the viewer layouts. Any earlier snapshot is replaced. An exception is logged and leaves
        /// the snapshot partly built.
        /// </summary>
        public void BackupOriginalValues(INetManager manager)
        {
            try
            {
                // Plain setup and section values use the bare property name as key. The section
                // activation flags use the section name, so the key "Rpm" holds Rpm.Activated.
                originalValues = new Dictionary<string, object>
                {
                    {nameof(this.AutoMetadata), AutoMetadata},
                    {nameof(this.Acquisition.AcquisitionBlocksize), Acquisition.AcquisitionBlocksize},
                    {nameof(this.Acquisition.ArmMode), Acquisition.ArmMode},
                    {nameof(this.Acquisition.Blocksize), Acquisition.Blocksize},
                    {nameof(this.Acquisition.ComputationBlocksize), Acquisition.ComputationBlocksize},
                    {nameof(this.Acquisition.GapFree), Acquisition.GapFree},
                    {nameof(this.Acquisition.SampleFrequency), Acquisition.SampleFrequency},
                    {nameof(this.Acquisition.TriggerMode), Acquisition.TriggerMode},
                    {nameof(this.Acquisition.TriggerChannel), Acquisition.TriggerChannel},
                    {nameof(this.Acquisition.TriggerLevel), Acquisition.TriggerLevel},
                    {nameof(this.Acquisition.TriggerDelay), Acquisition.TriggerDelay},
                    {nameof(this.Processing.AverageNumber), Processing.AverageNumber},
                    {nameof(this.Processing.AverageType), Processing.AverageType},
                    {nameof(this.Processing.CorrectDC), Processing.CorrectDC},
                    {nameof(this.Processing.ComputeAverageNumber), Processing.ComputeAverageNumber},
                    {nameof(this.Processing.ExcitationWindowType), Processing.ExcitationWindowType},
                    {nameof(this.Processing.ResponseWindowParameter), Processing.ResponseWindowParameter},
                    {nameof(this.Processing.ExcitationWindowParameter), Processing.ExcitationWindowParameter},
                    {nameof(this.Processing.MeasurementFunction), Processing.MeasurementFunction},
                    {nameof(this.Processing.OverloadAction), Processing.OverloadAction},
                    {nameof(this.Processing.OverlapPercent), Processing.OverlapPercent},
                    {nameof(this.Processing.ResponseWindowType), Processing.ResponseWindowType},
                    {nameof(this.Impact), Impact.Activated},
                    {nameof(this.Rpm), Rpm.Activated},
                    {nameof(this.ShockCapture), ShockCapture.Activated},
                    {nameof(this.SinRed), SinRed.Activated},
                    {nameof(this.SRS), SRS.Activated},
                    {nameof(this.Sound), Sound.Activated},
                    {nameof(this.SteppedSine), SteppedSine.Activated},
                    {nameof(this.Throughput), Throughput.Activated},
                    {nameof(this.GroupDataInSameWs), GroupDataInSameWs},
                    {nameof(this.WorkspacePrefixName), WorkspacePrefixName}
                };

                // Indexer assignment, not Add, so two items with the same UniqueId overwrite each
                // other instead of throwing.
                foreach (INetInputChannel channel in InputChannels)
                {
                    // Item keys are the UniqueId, an underscore and the property name. For a
                    // channel with UniqueId 7, the name is stored under "7_Name".
                    originalValues[channel.UniqueId + "_" + nameof(channel.Name)] = channel.Name;
                    originalValues[channel.UniqueId + "_" + nameof(channel.Tacho)] = channel.Tacho;
                    originalValues[channel.UniqueId + "_" + nameof(channel.TachoPulses)] = channel.TachoPulses;
                    originalValues[channel.UniqueId + "_" + nameof(channel.TachoMaster)] = channel.TachoMaster;
                    originalValues[channel.UniqueId + "_" + nameof(channel.TachoUnit)] = channel.TachoUnit;
                    originalValues[channel.UniqueId + "_" + nameof(channel.Coupling)] = channel.Coupling;
                    originalValues[channel.UniqueId + "_" + nameof(channel.Differential)] = channel.Differential;
                    originalValues[channel.UniqueId + "_" + nameof(channel.Usage)] = channel.Usage;
                }

                // Transducers keep Unit, Sensitivity and CalibrationType.
                foreach (INetTransducer transducer in Transducers)
                {
                    originalValues[transducer.UniqueId + "_" + nameof(transducer.Unit)] = transducer.Unit;
                    originalValues[transducer.UniqueId + "_" + nameof(transducer.Sensitivity)] = transducer.Sensitivity;
                    originalValues[transducer.UniqueId + "_" + nameof(transducer.CalibrationType)] =
                        transducer.CalibrationType;
                }
                
                // Source channels keep their usage, start and end frequency, and mode.
                foreach (INetSourceChannel sourceChannel in SourceChannels)
                {
                    originalValues[sourceChannel.UniqueId + "_" + nameof(sourceChannel.Usage)] =
                        sourceChannel.Usage;
                    originalValues[sourceChannel.UniqueId + "_" + nameof(sourceChannel.StartFrequency)] =
                        sourceChannel.StartFrequency;
                    originalValues[sourceChannel.UniqueId + "_" + nameof(sourceChannel.EndFrequency)] =
                        sourceChannel.EndFrequency;
                    originalValues[sourceChannel.UniqueId + "_" + nameof(sourceChannel.Mode)] =
                        sourceChannel.Mode;
                }

                foreach (INetStrainChannel strainChannel in StrainChannels)
                {
                    // Strain channels keep only the lead wire resistance.
                    originalValues[strainChannel.UniqueId + "_" + nameof(strainChannel.LeadWireResistance)] =
                        strainChannel.LeadWireResistance;
                }

                foreach (INetTrigger trigger in Triggers)
                {
                    // Each trigger also stores its own id under a fixed suffix.
                    // RestoreOriginalValues finds the backed-up triggers by this suffix and
                    // rebuilds the collection from it.
                    originalValues[trigger.UniqueId + "_Trigger.UniqueId"] =
                        trigger.UniqueId;
                    // The other trigger values use the same key scheme as the channels.
                    originalValues[trigger.UniqueId + "_" + nameof(trigger.Mode)] =
                        trigger.Mode;
                    originalValues[trigger.UniqueId + "_" + nameof(trigger.Channel)] =
                        trigger.Channel;
                    originalValues[trigger.UniqueId + "_" + nameof(trigger.Level)] =
                        trigger.Level;
                    originalValues[trigger.UniqueId + "_" + nameof(trigger.Pretrigger)] =
                        trigger.Pretrigger;
                    originalValues[trigger.UniqueId + "_" + nameof(trigger.Hysteresis)] =
                        trigger.Hysteresis;
                    originalValues[trigger.UniqueId + "_" + nameof(trigger.Unit)] =
                        trigger.Unit;
                }

                foreach (INetTachoChannel tachoChannel in TachoChannels)
                {
                    // Tacho channels keep ten values each.
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Name)] =
                        tachoChannel.Name;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Usage)] =
                        tachoChannel.Usage;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Mode)] =
                        tachoChannel.Mode;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Channel)] =
                        tachoChannel.Channel;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Pulses)] =
                        tachoChannel.Pulses;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Level)] =
                        tachoChannel.Level;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Unit)] =
                        tachoChannel.Unit;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Master)] =
                        tachoChannel.Master;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.TriggerMode)] =
                        tachoChannel.TriggerMode;
                    originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Hysteresis)] =
                        tachoChannel.Hysteresis;
                }

                // Done last, so a viewer failure cannot stop the value snapshot. That method
                // catches its own errors.
                BackupSelectionlViewerPanes(manager);
            }


            catch (Exception exception)
            {
                // The error is only logged, so the caller gets no sign that the snapshot is
                // incomplete.
                Logger.Error(exception);
            }
        }

        /// <summary>
        /// Asks each known viewer component for its UI state and keeps the non-empty answers by
        /// component name. Other components are not queried.
        /// </summary>
        private void BackupSelectionlViewerPanes(INetManager manager)
        {
            try
            {
                // With no manager the list is not recreated, so entries from an earlier backup
                // stay.
                if (manager != null)
                {
                    // A new list for each backup that has a manager.
                    viewerUiSettings = new List<(string, string)>();
                    // Only components whose ProgId is in this list are asked.
                    List<string> viewerProgIds = new List<string> {
                "midera_ui_chart.application",
                "midera_ui_waterfall.application",
                "midera_ui_multicharts.application",
                "lorrerio.application"};

                    // Only the first parameter carries data. The other nine slots share one dummy
                    // object.
                    object event_params = new CEventParameter();
                    // Value starts as an empty string.
                    CEventParameter stateFilePath = new CEventParameter()
                    {
                        Type = netEventParameterType.EVENT_STRING,
                        Value = ""
                    };
                    object state_params = stateFilePath;

                    // Components are visited in the manager's order.
                    foreach (IComponentInterface component in manager.Components)
                    {
                        if (viewerProgIds.Contains(component.ProgId))
                        {
                            // The request goes through the generic event entry point, with the
                            // answer slot first.
                            component.OnEvent(
                                ManagerEvent.MM_EVENT_GET_VIEWER_UI_SETTINGS,
                                ref state_params, ref event_params, ref event_params,
                                ref event_params, ref event_params, ref event_params,
                                ref event_params, ref event_params, ref event_params, ref event_params);

                            // The component answers by writing into Value of the shared parameter
                            // object, which is read right after each call.
                            string viewerState = Convert.ToString(stateFilePath.Value);
                            if (!string.IsNullOrEmpty(viewerState))
                                viewerUiSettings.Add((component.Name, viewerState));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Errors are logged, and the entries gathered so far stay in the list.
                Logger.Error(exception);
            }
        }


        /// <summary>
        /// To be called when acquistion is about to be started
        /// as the values for power spectrum estimation
        /// are not compatible with every midera_compution functionality
        /// </summary>
        public void ResetAcquisitionModes()
        {
            // Clears the Activated flag of eight sections. Resampling, PostProcessing and
            // PostAutomation keep their switches.
            Rpm.Activated = false;
            SinRed.Activated = false;
            SRS.Activated = false;
            SteppedSine.Activated = false;
            Throughput.Activated = false;
            Impact.Activated = false;
            ShockCapture.Activated = false;
            Sound.Activated = false;
        }

        /// <summary>
        /// Disables all the hardware tacho channels.
        /// </summary>
        public void DisableAllHardwareTachos()
        {
            // Leaves the tacho channels in the collection. Only their usage and master flag are
            // cleared.
            foreach (INetTachoChannel tachoChannel in TachoChannels)
            {
                // CHANNEL_INACTIVE is set on each tacho channel.
                tachoChannel.Usage = netChannelUsage.CHANNEL_INACTIVE;
                tachoChannel.Master = false;
            }
        }

        //use with caution
        public object GetOriginalValue(string value)
        {
            // Uses the dictionary indexer, so an unknown key, or a call before any backup, throws.
            return originalValues[value];
        }

        /// <summary>
        /// Sets the value in database (not reversible unless database reverted).
        /// </summary>
        /// <param name="baseType">Type of the base object, e.g. Acquisition</param>
        /// <param name="propertyName">Name of the property, e.g. TriggerMode</param>
        /// <param name="value">Value to store</param>
        public void SetValuePermanent(string baseType, string propertyName, object value)
        {
            // baseType is the name of a section property on this setup, for example "Acquisition".
            // Both lookups are by exact public property name.
            try
            {
                // An unknown baseType gives null here. The next line then throws, and the catch
                // logs it.
                var baseMemberInfo = this.GetType().GetProperty(baseType);
                object baseObject = baseMemberInfo.GetValue(this);

                // Looked up on the declared property type, such as INetAcquisition for
                // Acquisition, not on the runtime class.
                PropertyInfo member = baseMemberInfo.PropertyType.GetProperty(propertyName);

                // SetValue throws ArgumentException when value does not fit the property type, and
                // the snapshot is then left unchanged. Before any backup, originalValues is null,
                // so the property is set but the snapshot line throws and is logged.
                member.SetValue(baseObject, value);
                // The snapshot is keyed by the bare property name, the same scheme as
                // BackupOriginalValues. A later RestoreOriginalValues therefore keeps this value.
                originalValues[propertyName] = value;
            }
            catch (Exception exception)
            {
                // Errors are logged and not passed on to the caller.
                Logger.Error(exception);
            }
        }

        /// <summary>
        /// Sets a channel's value in database (not reversible unless database reverted).
        /// </summary>
        /// <param name="baseObject">Channel (not UniqueId)</param>
        /// <param name="propertyName">Name of the property, e.g. TriggerMode</param>
        /// <param name="value">Value to store</param>
        public void SetChannelValuePermanent(INetBusinessObjectBase baseObject, string propertyName, object value)
        {
            try
            {
                // Uses the runtime class of the item, so any public property of the concrete
                // channel can be set.
                Type type = baseObject.GetType();
                PropertyInfo member = type.GetProperty(propertyName);
                // A value of the wrong type throws here, before the snapshot is touched.
                member.SetValue(baseObject, value);
                // Updates the "<UniqueId>_<Property>" snapshot entry, so a later restore keeps the
                // new value for this item.
                originalValues[baseObject.UniqueId + "_" + propertyName] = value;
            }
            catch (Exception exception)
            {
                // Errors are logged and not passed on to the caller.
                Logger.Error(exception);
            }
        }
        /// <summary>
        /// Sets a trigger's value in database (not reversible unless database reverted).
        /// </summary>
        /// <param name="baseObject">Trigger (not UniqueId)</param>
        /// <param name="propertyName">Name of the property, e.g. TriggerMode</param>
        /// <param name="value">Value to store</param>
        public void SetTriggerValuePermanent(INetBusinessObjectBase baseObject, string propertyName, object value)
        {
            try
            {
                // Uses the runtime class again, as the channel variant does.
                Type type = baseObject.GetType();
                PropertyInfo member = type.GetProperty(propertyName);
                // A value of the wrong type throws before the snapshot is touched.
                member.SetValue(baseObject, value);
                // Same key scheme as the channel variant. The trigger's own id entry is left as it
                // is, so the trigger is still rebuilt on restore.
                originalValues[baseObject.UniqueId + "_" + propertyName] = value;
            }
            catch (Exception exception)
            {
                // Errors are logged and not passed on to the caller.
                Logger.Error(exception);
            }
        }


        /// <summary>
        /// Reverts the unsaved values to its stored value in the database.
        /// </summary>
        public void RestoreOriginalValues()
        {
            // Runs step by step. A missing key throws KeyNotFoundException, the catch logs it, and
            // every later step is skipped. An item added since the backup has no keys, so reaching
            // it stops the restore at that point.
            try
            {
                // Plain setup values come first, then the sections, then the item lists.
                AutoMetadata = Convert.ToBoolean(originalValues[nameof(AutoMetadata)]);
                Acquisition.AcquisitionBlocksize = Convert.ToInt32(originalValues[nameof(Acquisition.AcquisitionBlocksize)]);
                // Enum entries were boxed as their enum type, so a direct unboxing cast works.
                // Numbers go through Convert in case a permanent setter stored another numeric
                // type.
                Acquisition.ArmMode = (ArmMode)originalValues[nameof(Acquisition.ArmMode)];
                Acquisition.Blocksize = Convert.ToInt32(originalValues[nameof(Acquisition.Blocksize)]);
                Acquisition.ComputationBlocksize = Convert.ToInt32(originalValues[nameof(Acquisition.ComputationBlocksize)]);
                Acquisition.GapFree = Convert.ToBoolean(originalValues[nameof(Acquisition.GapFree)]);
                Acquisition.SampleFrequency = Convert.ToSingle(originalValues[nameof(Acquisition.SampleFrequency)]);
                Acquisition.TriggerMode = (TriggerMode)originalValues[nameof(Acquisition.TriggerMode)];
                Acquisition.TriggerChannel = Convert.ToInt32(originalValues[nameof(Acquisition.TriggerChannel)]);
                Acquisition.TriggerLevel = Convert.ToSingle(originalValues[nameof(Acquisition.TriggerLevel)]);
                Acquisition.TriggerDelay = Convert.ToSingle(originalValues[nameof(Acquisition.TriggerDelay)]);
                Processing.AverageNumber = Convert.ToInt32(originalValues[nameof(Processing.AverageNumber)]);
                Processing.AverageType = (AverageType)originalValues[nameof(Processing.AverageType)];
                Processing.CorrectDC = Convert.ToBoolean(originalValues[nameof(Processing.CorrectDC)]);
                Processing.ComputeAverageNumber = Convert.ToInt32(originalValues[nameof(Processing.ComputeAverageNumber)]);
                Processing.ExcitationWindowType = (WindowType)originalValues[nameof(Processing.ExcitationWindowType)];
                Processing.ResponseWindowParameter = Convert.ToSingle(originalValues[nameof(Processing.ResponseWindowParameter)]);
                Processing.ExcitationWindowParameter = Convert.ToSingle(originalValues[nameof(Processing.ExcitationWindowParameter)]);
                Processing.MeasurementFunction = (FunctionType)originalValues[nameof(Processing.MeasurementFunction)];
                Processing.OverloadAction = (OverloadAction)originalValues[nameof(Processing.OverloadAction)];
                Processing.OverlapPercent = Convert.ToSingle(originalValues[nameof(Processing.OverlapPercent)]);
                Processing.ResponseWindowType = (WindowType)originalValues[nameof(Processing.ResponseWindowType)];
                // The activation flags come back from the keys named after each section.
                Impact.Activated = Convert.ToBoolean(originalValues[nameof(Impact)]);
                Rpm.Activated = Convert.ToBoolean(originalValues[nameof(Rpm)]);
                ShockCapture.Activated = Convert.ToBoolean(originalValues[nameof(ShockCapture)]);
                SinRed.Activated = Convert.ToBoolean(originalValues[nameof(SinRed)]);
                SRS.Activated = Convert.ToBoolean(originalValues[nameof(SRS)]);
                Sound.Activated = Convert.ToBoolean(originalValues[nameof(Sound)]);
                SteppedSine.Activated = Convert.ToBoolean(originalValues[nameof(SteppedSine)]);
                Throughput.Activated = Convert.ToBoolean(originalValues[nameof(Throughput)]);
                GroupDataInSameWs = Convert.ToBoolean(originalValues[nameof(GroupDataInSameWs)]);
                WorkspacePrefixName = Convert.ToString(originalValues[nameof(WorkspacePrefixName)]);

                // Each current channel is looked up by its own UniqueId.
                foreach (INetInputChannel channel in InputChannels)
                {
                    channel.Usage = (InputUsage)
                        originalValues[channel.UniqueId + "_" + nameof(channel.Usage)];
                    channel.Name = Convert.ToString(originalValues[channel.UniqueId + "_" + nameof(channel.Name)]);
                    channel.Tacho = (netChannelUsage)originalValues[channel.UniqueId + "_" + nameof(channel.Tacho)];
                    channel.TachoMaster = Convert.ToBoolean(originalValues[channel.UniqueId + "_" + nameof(channel.TachoMaster)]);
                    channel.TachoPulses = Convert.ToSingle(originalValues[channel.UniqueId + "_" + nameof(channel.TachoPulses)]);
                    channel.TachoUnit = Convert.ToString(originalValues[channel.UniqueId + "_" + nameof(channel.TachoUnit)]);
                    channel.Coupling = (Coupling)originalValues[channel.UniqueId + "_" + nameof(channel.Coupling)];
                    channel.Differential = (Differential)originalValues[channel.UniqueId + "_" + nameof(channel.Differential)];
                }

                // Transducers get back their three stored values.
                foreach (INetTransducer transducer in Transducers)
                {
                    transducer.Unit = Convert.ToString(originalValues[transducer.UniqueId + "_" + nameof(transducer.Unit)]);
                    transducer.Sensitivity = Convert.ToSingle(originalValues[transducer.UniqueId + "_" + nameof(transducer.Sensitivity)]);
                    transducer.CalibrationType = Convert.ToString(originalValues[transducer.UniqueId + "_" + nameof(transducer.CalibrationType)]);
                }

                // Source channels get back their four stored values.
                foreach (INetSourceChannel sourceChannel in SourceChannels)
                {
                    sourceChannel.Usage =
                        (SourceUsage)originalValues[sourceChannel.UniqueId + "_" + nameof(sourceChannel.Usage)];
                    sourceChannel.StartFrequency = Convert.ToSingle(originalValues[
                        sourceChannel.UniqueId + "_" + nameof(sourceChannel.StartFrequency)]);
                    sourceChannel.EndFrequency = Convert.ToSingle(originalValues[
                        sourceChannel.UniqueId + "_" + nameof(sourceChannel.EndFrequency)]);
                    sourceChannel.Mode = (SourceMode) 
                        originalValues[sourceChannel.UniqueId + "_" + nameof(sourceChannel.Mode)];
                }

                foreach (INetStrainChannel strainChannel in StrainChannels)
                {
                    strainChannel.LeadWireResistance = Convert.ToSingle(originalValues[
                        strainChannel.UniqueId + "_" + nameof(strainChannel.LeadWireResistance)]);
                }

                // Type.Missing fills the optional Add arguments.
                object miss = Type.Missing;
                // Notifications are paused for the rebuild and switched back on below.
                Triggers.RaiseListChangedEvent = false;
                // Triggers are rebuilt, not patched. Triggers added since the backup disappear,
                // and removed ones come back.
                Triggers.Clear();
                //get the individual trigger id's
                string triggerIdPattern = "_Trigger.UniqueId";
                // Collects every backed-up trigger id from entries that carry the id suffix.
                var keys = originalValues.Where(dic => dic.Key.Contains(triggerIdPattern))
                    .Select(dic => Convert.ToString(dic.Value)).ToList();
                //for each trigger id, re-add the trigger
                foreach (string id in keys)
                {
                    // Id is set from the backed-up UniqueId value. DatabaseId is not stored in the
                    // snapshot, so the rebuilt trigger keeps whatever CNetTrigger sets by default.
                    CNetTrigger netTrigger = new CNetTrigger()
                    {
                        Id = id,
                        Mode = (TriggerMode)
                        originalValues[id + "_" + nameof(netTrigger.Mode)],
                        Channel = Convert.ToInt32(
                        originalValues[id + "_" + nameof(netTrigger.Channel)]),
                        Level = Convert.ToSingle(
                        originalValues[id + "_" + nameof(netTrigger.Level)]),
                        Pretrigger = Convert.ToSingle(
                        originalValues[id + "_" + nameof(netTrigger.Pretrigger)]),
                        Hysteresis = Convert.ToSingle(
                        originalValues[id + "_" + nameof(netTrigger.Hysteresis)]),
                        Unit = Convert.ToString(
                        originalValues[id + "_" + nameof(netTrigger.Unit)])
                    };

                    object oTrigger = netTrigger;
                    netTrigger.Parent = this;
                    // Each rebuilt trigger is added with its Parent set.
                    Triggers.Add(ref oTrigger, ref miss, ref miss, ref miss);
                }

                // Switched back on after all triggers are added.
                Triggers.RaiseListChangedEvent = true;


                // Tacho channels are updated in place, not rebuilt like the triggers.
                foreach (INetTachoChannel tachoChannel in TachoChannels)
                {
                    tachoChannel.Name = Convert.ToString(originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Name)]);
                    tachoChannel.Usage =
                        (netChannelUsage)originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Usage)];
                    tachoChannel.Mode =
                        (netChannelMode)originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Mode)];
                    tachoChannel.Channel = Convert.ToInt32(
                        originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Channel)]);
                    tachoChannel.Pulses = Convert.ToSingle(
                        originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Pulses)]);
                    tachoChannel.Level = Convert.ToSingle(
                        originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Level)]);
                    tachoChannel.Unit = Convert.ToString(
                        originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Unit)]);
                    tachoChannel.Master = Convert.ToBoolean(
                        originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Master)]);
                    tachoChannel.TriggerMode = (TriggerMode)
                        originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.TriggerMode)];
                    tachoChannel.Hysteresis = Convert.ToSingle(
                        originalValues[tachoChannel.UniqueId + "_" + nameof(tachoChannel.Hysteresis)]);
                }


            }
            catch (Exception exception)
            {
                // Errors are logged, and values restored before the failure stay.
                Logger.Error(exception);
            }
        }

        /// <summary>
        /// Sends each saved UI state back to the component with the same name. The first saved
        /// entry for a name is used. The saved list is emptied afterwards, so each backup is
        /// restored at most once.
        /// </summary>
        public void RestoreSelectionlViewerPanes(INetManager manager)
        {
            // Before any backup the list is null, so the Count check throws. The catch logs it,
            // and the ?. in finally avoids a second exception.
            try
            {
                // Nothing was saved, so the components are not contacted.
                if (viewerUiSettings.Count == 0)
                    return;

                if (manager != null)
                {
                    // The shared dummy object fills the nine unused slots.
                    object event_params = new CEventParameter();

                    CEventParameter stateFilePath = new CEventParameter()
                    {
                        Type = netEventParameterType.EVENT_STRING,
                        Value = ""
                    };
                    object state_params = stateFilePath;

                    // Every component is checked by Name, not only the ProgIds used during the
                    // backup.
                    foreach (IComponentInterface component in manager.Components)
                    {
                        var uiSetting = viewerUiSettings.Where(x => x.Item1 == component.Name).ToList();
                        if (uiSetting.Count > 0)
                        {
                            // The one shared parameter object is refilled for each component
                            // before the call.
                            stateFilePath.Value = uiSetting[0].Item2;
                            // The component reads its saved state from the answer slot.
                            component.OnEvent(
                                ManagerEvent.MM_EVENT_SET_VIEWER_UI_SETTINGS,
                                ref state_params, ref event_params, ref event_params,
                                ref event_params, ref event_params, ref event_params,
                                ref event_params, ref event_params, ref event_params, ref event_params);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception);
            }
            finally
            {
                // Runs on every path, so the list is empty after each restore attempt.
                viewerUiSettings?.Clear();
            }
        }
        #endregion
    }
}
