/*
 * Creates a complete fallback "Post Process" setup in the SQLite project database, picks the id of
 * an existing setup, and writes parameter lists and parameter layouts back to the database. The
 * setup row is inserted first, and its id then links one row in each per-setup configuration
 * table, so that insert must come before all the others. Every write goes through the class's
 * AddSqLite… and SQLiteQueriesMetaData helpers, and the table names come from the class's own
 * properties. The nested row classes hold the column values for setups, parameters, frontends,
 * transducers and input channels. CManagedSqLiteParameters turns its name/value list into UTF-16
 * XML and reads back either UTF-16 or ASCII/UTF-8 XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq.Mapping;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using zalteNia;
using lorbeVio;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;

namespace pelsaVio
{
    public partial class CNetSqLiteSetups
    {
        /// <summary>
        /// Builds the Post Process setup in a fixed order: the setup row first, then one row per
        /// configuration table, all tied to the new setup id. The setup is never marked as the
        /// project default; only the creator-default flag can be set, through the argument. The
        /// configured dummy channel count sets how many rows go into the input, strain, temperature
        /// and transducer tables. A table that may be absent is created just before its first
        /// insert.
        /// </summary>
        public void AddFallbackSetupPostProcessing(string strProjectId, bool bIsCreatorDefault = false)
        {
            CManagedSqLiteSetup cSetup;
            //
            // Setups
            //
            cSetup = new CManagedSqLiteSetup(strProjectId);
            // IsDefault stays false here whatever the caller asks for; bIsCreatorDefault only
            // controls IsCreatorDefault.
            cSetup.IsDefault = false;
            cSetup.IsCreatorDefault = bIsCreatorDefault;
            cSetup.Creator = TT("Post Process");
            cSetup.Name = TT("Post Process");
            cSetup.WorkspacePrefixName = TT("MeasureData");
            // NameId ties this setup to a fixed name id, alongside the translated display name set
            // above.
            cSetup.NameId = (long)ELSAVIO.Common.Database.NameIds.Post_Process;
            // The setup is passed by ref, so the add helper can hand back an altered object. The
            // id is therefore read only after this call, so every chained row below points at the
            // setup as it was stored.
            AddSqLiteSetup(ref cSetup, this.SetupsTableName);
            // Setup Id for the following chained tables
            string szSetupId = cSetup.Id;
            //
            // Acquisitions
            //
            CManagedSqLiteAcquisition cAcquisition = new CManagedSqLiteAcquisition(szSetupId);
            // Acquisition starts with no trigger delay, gap-free recording and integer sample
            // format; the other values keep the defaults from the row's constructor.
            cAcquisition.TriggerDelay = 0.0f;
            cAcquisition.GapFree = true;
            cAcquisition.DataFormat = (int)AcquisitionFormat.ACQUISITION_INTEGER;
            AddSqLiteAcquisition(ref cAcquisition, this.AcquisitionsTableName);
            //
            // Impacts
            //
            CManagedSqLiteImpact cImpact = new CManagedSqLiteImpact(szSetupId);
            // The impact row takes all its values from the constructor; only the setup link is
            // set.
            AddSqLiteImpact(ref cImpact, this.ImpactsTableName);
            //
            // Input channels
            //
            int iChannleCount = XMLUse.Current.OptionDummyChannelCount;
            CManagedSqLiteInputChannel cInput;
            for (int i = 0; i < iChannleCount; i++)
            {
                cInput = new CManagedSqLiteInputChannel(szSetupId);
                // The channel number is formatted in before the text is translated, so TT receives
                // the whole "Channel 3" string rather than just "Channel".
                cInput.Name = TT(string.Format("Channel {0}", i + 1));
                // The first channel becomes the response input and the second the excitation
                // input; every later channel is inactive. With a count of 4, channel 1 is
                // response, channel 2 is excitation, and channels 3 and 4 are inactive. With a
                // count of 1, only a response channel exists.
                switch (i)
                {
                    case 0:
                        cInput.Usage = Convert.ToInt32(InputUsage.INPUT_RESPONSE);
                        break;
                    case 1:
                        cInput.Usage = Convert.ToInt32(InputUsage.INPUT_EXCITATION);
                        break;
                    default:
                        cInput.Usage = Convert.ToInt32(InputUsage.INPUT_INACTIVE);
                        break;
                }
                AddSqLiteInputChannel(ref cInput, InputChannelsTableName);
            }
            // Only the tacho tables are made sure to exist here; this method adds no tacho row.
            if (!IsTachoChannelTableExists())
            {
                CreateTachoChannelTables();
            }
            //
            //octave
            //
            CManagedSqLiteOctave cOctave = new CManagedSqLiteOctave(szSetupId);
            AddSqLiteOctave(ref cOctave, this.OctavesTableName);
            // PostProcessing
            CManagedSqLitePostProcessing cPostProcessing = new CManagedSqLitePostProcessing(szSetupId);
            // The post-processing row is switched on, which matches the purpose of this setup.
            cPostProcessing.Activated = true;
            AddSqLitePostProcessing(ref cPostProcessing, this.PostProcessingsTableName);

            //  Processing
            //
            CManagedSqLiteProcessing cProcess = new CManagedSqLiteProcessing(szSetupId);
            // Time is the measurement function, with 50 averages for both the average number and
            // the computed average number, and a display refresh every 1.
            cProcess.MeasurementFunction = (int)FunctionType.FTYPE_TIME;
            cProcess.AverageNumber = 50;
            cProcess.ResponseWindowParameter = 1.0f;
            cProcess.DisplayRefreshCount = 1;
            cProcess.ComputeAverageNumber = 50;
            AddSqLiteProcessing(ref cProcess, this.ProcessingsTableName);
            //Resampling
            CManagedSqLiteResampling cResampling = new CManagedSqLiteResampling(szSetupId);
            AddSqLiteResampling(ref cResampling, this.ResamplingsTableName);
            //PostAutomation
            CManagedSqLitePostAutomation cPostAutomation = new CManagedSqLitePostAutomation(szSetupId);
            // The post-automation table is created on demand before the insert, because the add
            // helper writes into that table.
            if (!IsPostAutomationTableExists())
            {
                CreatePostAutomationTables();
            }
            AddSqLitePostAutomation(ref cPostAutomation, this.PostAutomationsTableName);
            //GPSSetting
            CManagedSqLiteGPSSetting cGPSSetting = new CManagedSqLiteGPSSetting(szSetupId);
            // Same create-before-insert rule as for post-automation, applied to the GPS settings
            // table.
            if (!IsGPSSettingTableExists())
            {
                CreateGPSSettingTables();
            }
            AddSqLiteGPSSetting(ref cGPSSetting, this.GPSSettingsTableName);
            //Rpm
            CManagedSqLiteRpm cRpm = new CManagedSqLiteRpm(szSetupId);
            cRpm.RPMChannel = -1;
            cRpm.Name = TT("Rpm");
            cRpm.RPMRangeEnable = true;
            // Besides the channel and name, the RPM row turns on range limiting and sets an order
            // resolution of 0.4.
            cRpm.OrderResolution = 0.4f;
            AddSqLiteRpm(ref cRpm, this.RpmsTableName);
            //Saving
            CManagedSqLiteSaving cSaving = new CManagedSqLiteSaving(szSetupId);
            // Saving to disk is off. The 15 for delay time and the rest of the saving values are
            // written as given.
            cSaving.SaveToDisk = false;
            cSaving.DelayTime = 15;
            cSaving.EveryAverages = false;
            // The saving function is named after the translated FTYPE_TIME enum value, which
            // matches the time function chosen for processing above.
            CManagedSqLiteSavingFunction cFunction
                = new CManagedSqLiteSavingFunction(
                    ELSAVIO.Common.Enums.EnumTranslate.Translate((long)FunctionType.FTYPE_TIME,  typeof(FunctionType)));
            // The function is added to MeasFunctions before the row is written, so it is stored as
            // part of the saving row.
            cSaving.MeasFunctions.Items.Add(cFunction);
            AddSqLiteSaving(ref cSaving, this.SavingsTableName);
            //ShockCapture
            CManagedSqLiteShockCapture cShockCapture = new CManagedSqLiteShockCapture(szSetupId);
            cShockCapture.Name = TT("ShockCapture");
            AddSqLiteShockCapture(ref cShockCapture, this.ShockCapturesTableName);
            //SineRed
            CManagedSqLiteSineRed cSineRed = new CManagedSqLiteSineRed(szSetupId);
            cSineRed.Name = TT("SinRed");
            // Sine reduction uses a Blackman-Harris window; sound uses the LIN microphone position
            // set below.
            cSineRed.WindowType = (int)EnumWindowType.BlackmanHarris;
            AddSqLiteSineRed(ref cSineRed, this.SinRedsTableName);
            //Sound
            CManagedSqLiteSound cSound = new CManagedSqLiteSound(szSetupId);
            cSound.Name = TT("Sound");
            cSound.MikePos = (int)EnumMikPos.LIN;
            AddSqLiteSound(ref cSound, this.SoundsTableName);
            //Srs
            CManagedSqLiteSrs cSrs = new CManagedSqLiteSrs(szSetupId);
            cSrs.Name = TT("SRS");
            AddSqLiteSrs(ref cSrs, this.SrssTableName);
            //SteppedSine
            CManagedSqLiteSteppedSine cSteppedSine = new CManagedSqLiteSteppedSine(szSetupId);
            cSteppedSine.Name = TT("SteppedSine");
            AddSqLiteSteppedSine(ref cSteppedSine, this.SteppedSinesTableName);
            //StrainChannel
            for (int i = 0; i < iChannleCount; i++)
            {
                CManagedSqLiteStrainChannel cStrainChannel = new CManagedSqLiteStrainChannel(szSetupId);
                AddSqLiteStrainChannel(ref cStrainChannel, this.StrainChannelsTableName);
            }

            // TempChannel
            for (int i = 0; i < iChannleCount; i++)
            {
                // Temp channels
                CManagedSqLiteTempChannel cTempChannel = new CManagedSqLiteTempChannel(szSetupId);
                // Every temperature channel gets the same coefficient A before insert; the other
                // coefficients keep their constructor defaults.
                cTempChannel.A = -5.87E-7f;
                AddSqLiteTempChannel(ref cTempChannel, this.TempChannelsTableName);
            }
            //Throughput
            CManagedSqLiteThroughput cThroughput = new CManagedSqLiteThroughput(szSetupId);
            AddSqLiteThroughput(ref cThroughput, this.ThroughputsTableName);
            //
            // Timefilter
            //
            CManagedSqLiteTimeFilter cTimeFilter = new CManagedSqLiteTimeFilter(szSetupId);
            // Only the stop frequency of the time filter is set; the other filter values keep
            // their defaults.
            cTimeFilter.StopFrequency = 25600;
            AddSqLiteTimeFilter(ref cTimeFilter, this.TimeFiltersTableName);
            //
            //  Transducers
            //
            for (int i = 0; i < iChannleCount; i++)
            {
                CManagedSqLiteTransducer cTransducer = new CManagedSqLiteTransducer(szSetupId);
                // Clear already sets the unit to "g". Here it is replaced by the translated form,
                // so the stored unit follows the current language.
                cTransducer.Unit = TT("g");
                AddSqLiteTransducer(ref cTransducer, this.TransducersTableName);
            }
        }


        /// <summary>
        /// Creates both fallback setups for a project. The Post Process setup must be inserted
        /// before the Standard setup, as the comment inside says. The input, source and tacho
        /// counts go only to the Standard setup; the Post Process setup takes its channel count
        /// from XMLUse.
        /// </summary>
        public void AddAllFallbackSetup(string projectId, long inputNumber, long sourceNumber, long tachoNumber, bool bIsDefaultCreator)
        {
            // Important: Create this setup first before following Standard setup.
            AddFallbackSetupPostProcessing(projectId, bIsDefaultCreator);
            AddFallbackSetupStandard(projectId, inputNumber, sourceNumber, tachoNumber, bIsDefaultCreator);
        }

        [ComVisible(false)]
        public string NewSetupId()
        {
            string szID = string.Empty;

            // Step 1 : Get Id of last setup
            string query = string.Format(
                 @"select _Id, _Creator from {0}",
                 _strSetupDatabaseName
                 );

            // The query selects _Id first and _Creator second, and the value indices used below (0
            // and 1) rely on that column order.
            IEnumerable<CNetSqLiteMapper.DapperRow> drRows
                = CNetSqLiteMapper.QueryMultiple(
                    _Database.Session, query, null, null, null, null).Read(true);

            // An empty table gives back the empty szID, so callers must be ready for an empty
            // string.
            if (drRows.Count() == 0)
                return szID;

            // There are more setups available, look for a setup created by "Measure",
            // otherwise use first setup
            if (drRows.Count() > 1)
            {
                // Look for Measure Setup
                string strCreator = TT("Measure");
                // The loop stops at the first match, so with several "Measure" setups the earliest
                // row returned by the query wins.
                foreach (CNetSqLiteMapper.DapperRow row in drRows)
                {
                    int idx = row.GetFields.IndexOf("Id");
                    // A row is only compared when its field list has "Id" at position 0. Its
                    // creator is then read from value index 1 and matched exactly against the
                    // translated text.
                    if (idx == 0) 
                        if (row.GetValues[1].ToString() == strCreator)
                        {
                            szID = row.GetValues[idx].ToString();
                            break;
                        }
                } // foreach
            } // if (drRows.Count() > 1)

            // The fallback also covers the single-row case, where the search loop is skipped.
            // Example: with one row holding id X, X is returned.
            if (string.IsNullOrEmpty(szID))
                szID = drRows.ElementAt(0).GetValues[0].ToString();

            return szID;
        }


        /// <summary>
        /// Sets the setup's AutoMetadata flag and writes its current ParametersLayout to the
        /// setup's row in the file at dbFullPathName. The parameter list itself is not touched. Any
        /// exception is logged under a fixed code and swallowed, so the caller cannot tell that the
        /// write failed.
        /// </summary>
        public static void UpdateParameters(string dbFullPathName, INetSetup setup, bool autoMetaData)
        {
            try
            {
                setup.AutoMetadata = autoMetaData;

                SQLiteQueriesMetaData.UpdateParametersLayout(setup.DatabaseId
                    , setup.ParametersLayout
                    , dbFullPathName);
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex, 19389, "UpdateParameters");
            }
        }

        /// <summary>
        /// Copies the parameter list into the setup object and sets its layout, then writes the
        /// layout and the parameter XML to the database by calling the string-id overload. The
        /// in-memory setup is changed before any database write, so if a later step throws, the
        /// object and the database can disagree. Errors are only logged.
        /// </summary>
        public static void UpdateParameters(string dbFullPathName, INetSetup setup
            , BindingList<CNetParameter> parameters, bool autoMetaData, string selectedParameterLayout)
        {
            try
            {
                // Type.Missing fills the optional by-ref arguments of the COM-style Add call.
                object miss = Type.Missing;

                setup.AutoMetadata = autoMetaData;

                #region Update setup object
                // The list is cleared first, so afterwards the setup holds exactly the named
                // entries of the input. Example: three parameters, one with an empty name, leave
                // two entries.
                setup.Parameters.Clear();
                foreach (CNetParameter parameter in parameters)
                {
                    if (String.IsNullOrEmpty(parameter.Name))
                        continue;
                    object oParameter = parameter;
                    setup.Parameters.Add(
                        ref oParameter, ref miss, ref miss, ref miss);
                }

                // The new layout name is stored on the object and is then written to the database
                // in the next statement.
                setup.ParametersLayout = selectedParameterLayout;
                #endregion

                // Update setup table in sql database
                SQLiteQueriesMetaData.UpdateParametersLayout(setup.DatabaseId
                    , selectedParameterLayout
                    , dbFullPathName);

                // Update Parameters table
                UpdateParameters(dbFullPathName, setup.DatabaseId, parameters);
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex, 19424, "UpdateParameters");
            }
        }

        /// <summary>
        /// Builds an XML document with a utf-16 declaration and a Parameters root, which holds one
        /// Parameter element per named entry with Version, Name and Value attributes. It stores the
        /// document as UTF-16 bytes under the given setup id. Entries with an empty or null name
        /// are skipped. Exceptions are logged and swallowed.
        /// </summary>
        public static void UpdateParameters(string dbFullPathName, string setupId, BindingList<CNetParameter> parameters)
        {
            // XML construction from scratch. Here, tag "Version" shall be extended, if the parameters data is upgraded/changed
            // Purpose: Update parameters in corresponding table using setup id

            try
            {
                object miss = Type.Missing;

                XmlDocument doc = new XmlDocument();
                XmlDeclaration xmldeclaration = doc.CreateXmlDeclaration("1.0", "utf-16", null);
                // The new document has no element yet, so root is null here. InsertBefore with a
                // null reference node therefore appends the declaration as the first node.
                XmlElement root = doc.DocumentElement;

                doc.InsertBefore(xmldeclaration, root);

                XmlElement elemParameters = doc.CreateElement("Parameters");

                // obtain a means of creating/enumerating COM parameters
                CNetParameters gParameters = new CNetParameters(null);

                foreach (CNetParameter parameter in parameters)
                {
                    if (String.IsNullOrEmpty(parameter.Name))
                        continue;

                    XmlElement elemParameter = doc.CreateElement("Parameter");

                    // The version is written on each Parameter element from the parameter's own
                    // constant. Serialize instead puts the Version attribute on the Parameters
                    // root.
                    elemParameter.SetAttribute("Version", parameter.STORAGE_PARAMETER_VERSION1.ToString());
                    elemParameter.SetAttribute("Name", parameter.Name);
                    elemParameter.SetAttribute("Value", parameter.Value);

                    elemParameters.AppendChild(elemParameter);

                    object oParameter = parameter;
                    gParameters.Add(ref oParameter, ref miss, ref miss, ref miss);
                }

                // Count is taken from gParameters after the loop, so it counts the added entries
                // rather than the full input list.
                elemParameters.SetAttribute("Count", gParameters.Count().ToString());

                // The root is attached only after all its children are built, so it becomes the
                // document element after the declaration.
                doc.AppendChild(elemParameters);

                // write parameters to sql db
                byte[] xmlBytes = Encoding.Unicode.GetBytes(doc.OuterXml);

                SQLiteQueriesMetaData.UpdateParameters(setupId, xmlBytes, dbFullPathName);
            }
            catch (Exception ex)
            {
                ELSAVIO.Common.Logging.Logger.Error(ex, 19470, "UpdateParameters");
            }
        }

        /// <summary>
        /// Row class for the Setups table, with columns named through the LINQ mapping attributes.
        /// VirtualDatabaseName carries no Column attribute, so it has no column in this mapping.
        /// WorkspacePrefixName maps to the column name exactly as spelled in its attribute.
        /// </summary>
        [Table(Name = "Setups")]
        public class CManagedSqLiteSetup
        {
            private const int _VERSION1 = 20140115;
            /// <summary>
            /// Clear stamps every setup with _VERSION2.
            /// </summary>
            private const int _VERSION2 = 20150408;

            // Members
            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName;
            private string _szProjectId;
            private string _szName;
            private string _szCreator;
            private string _szWorkspacePrefixName;
            private string _szParametersLayout;
            private bool _bGroupDataInSameWs;
            private bool _bGroupChannels;
            private bool _bGroupFunctions;
            private bool _bGeometry;
            private bool _bAutoMetadata;
            private int _Master;
            private int _DataSource;
            private int _DataMode;
            /// <summary>
            /// The parameter collection is created once with the object. Clear empties its Items
            /// but keeps the same instance, unless the Parameters setter has replaced it.
            /// </summary>
            private CManagedSqLiteParameters _cParameters = new CManagedSqLiteParameters();
            private bool _IsDefault;
            private bool _IsCreatorDefault;
            private Int64 _Flags;
            private Int64 _NameId;
            // Constructor
            public CManagedSqLiteSetup()
            {
                // Clear blanks the id, so the new id must be assigned after it. The parameterless
                // form also receives a fresh id.
                Clear();
                Id = DBHelper.CreateNewId();
            }

            public CManagedSqLiteSetup(string projectId)
            {
                Clear();
                // ProjectId and Id are assigned after Clear, because Clear resets both to empty
                // strings.
                ProjectId = projectId;
                Id = DBHelper.CreateNewId();
            }

            //Properties
            [Column(Name = "_VersionNumber")]
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }

            [Column(Name = "_Id")]
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            public string VirtualDatabaseName
            {
                get { return _szVirtualDatabaseName; }
                set { _szVirtualDatabaseName = value; }
            }
            [Column(Name = "_ProjectId")]
            public string ProjectId
            {
                get { return _szProjectId; }
                set { _szProjectId = value; }
            }
            [Column(Name = "_Name")]
            public string Name
            {
                get { return _szName; }
                set { _szName = value; }
            }
            [Column(Name = "_Creator")]
            public string Creator
            {
                get { return _szCreator; }
                set { _szCreator = value; }
            }
            [Column(Name = "_WorkkspacePrefixName")]
            public string WorkspacePrefixName
            {
                get { return _szWorkspacePrefixName; }
                set { _szWorkspacePrefixName = value; }
            }
            [Column(Name = "_ParametersLayout")]
            public string ParametersLayout
            {
                get { return _szParametersLayout; }
                set { _szParametersLayout = value; }
            }
            [Column(Name = "_GroupDataInSameWs")]
            public bool GroupDataInSameWs
            {
                get { return _bGroupDataInSameWs; }
                set { _bGroupDataInSameWs = value; }
            }
            [Column(Name = "_GroupChannels")]
            public bool GroupChannels
            {
                get { return _bGroupChannels; }
                set { _bGroupChannels = value; }
            }
            [Column(Name = "_GroupFunctions")]
            public bool GroupFunctions
            {
                get { return _bGroupFunctions; }
                set { _bGroupFunctions = value; }
            }
            [Column(Name = "_Geometry")]
            public bool Geometry
            {
                get { return _bGeometry; }
                set { _bGeometry = value; }
            }
            [Column(Name = "_AutoMetadata")]
            public bool AutoMetadata
            {
                get { return _bAutoMetadata; }
                set { _bAutoMetadata = value; }
            }
            [Column(Name = "_Master")]
            public int Master
            {
                get { return _Master; }
                set { _Master = value; }
            }
            [Column(Name = "_DataSource")]
            public int DataSource
            {
                get { return _DataSource; }
                set { _DataSource = value; }
            }
            [Column(Name = "_DataMode")]
            public int DataMode
            {
                get { return _DataMode; }
                set { _DataMode = value; }
            }
            [Column(Name = "_Parameters")]
            public CManagedSqLiteParameters Parameters
            {
                get { return _cParameters; }
                set { _cParameters = value; }
            }
            [Column(Name = "_IsDefault")]
            public bool IsDefault
            {
                get { return _IsDefault; }
                set { _IsDefault = value; }
            }
            [Column(Name = "_IsCreatorDefault")]
            public bool IsCreatorDefault
            {
                get { return _IsCreatorDefault; }
                set { _IsCreatorDefault = value; }
            }
            [Column(Name = "_Flags")]
            public Int64 Flags
            {
                get { return _Flags; }
                set { _Flags = value; }
            }
            [Column(Name = "_NameId")]
            public Int64 NameId
            {
                get { return _NameId; }
                set { _NameId = value; }
            }
            // Methods
            public void Clear()
            {
                _szId = "";
                _szProjectId = "";
                _szVirtualDatabaseName = "";
                _szName = "";
                _szCreator = "";
                _szWorkspacePrefixName = "";
                _szParametersLayout = "[None]";
                _bGroupDataInSameWs = false;
                _bGroupChannels = true;
                _bGroupFunctions = false;
                _bGeometry = false;
                _bAutoMetadata = false;
                _Master = (int)MeasMaster.MEASMASTER_MANUAL;
                _DataSource = (int)ELSAVIO.Common.Enums.DataSource.DATA_SRC_HARDWARE;
                _DataMode = (int)MeasDataMode.MEASDATAMODE_ALL;
                _cParameters.Items.Clear();
                _lVersionNumber = _VERSION2;
                _IsDefault = false;
                _IsCreatorDefault = false;
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
                _NameId = (Int64)ELSAVIO.Common.Database.NameIds.None;
            }
        }

        /// <summary>
        /// Holds an ordered list of name/value parameters plus a version number, and converts the
        /// list to and from the XML form stored in the database.
        /// </summary>
        public class CManagedSqLiteParameters
        {
            private const int _VERSION1 = 20131224;
            // Members
            private int _lVersionNumber;
            private List<CManagedSqLiteParameter> _cParameters = new List<CManagedSqLiteParameter>();
            // Constructor
            public CManagedSqLiteParameters()
            {
                _lVersionNumber = _VERSION1;
            }
            // Properties
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }

            /// <summary>
            /// Items has no setter, so callers add to and clear the same list in place.
            /// </summary>
            [ComVisible(false)]
            public List<CManagedSqLiteParameter> Items
            {
                get { return _cParameters; }
            }

            // Methods
            public byte[] Serialize()
            {
                byte[] bytes = null;
                MemoryStream stream1 = new MemoryStream();
                if (stream1 != null)
                {
                    // XmlTextWriter with Encoding.Unicode writes UTF-16 output, including the
                    // encoding's byte-order mark at the start of the stream.
                    using (XmlTextWriter writer1 = new XmlTextWriter(stream1, Encoding.Unicode))
                    {
                        writer1.WriteStartDocument();
                        writer1.WriteStartElement("Parameters");
                        writer1.WriteAttributeString("Version", this._lVersionNumber.ToString());
                        writer1.WriteAttributeString("Count", this._cParameters.Count.ToString());
                        foreach (CManagedSqLiteParameter param in this._cParameters)
                        {
                            writer1.WriteStartElement("Parameter");
                            writer1.WriteAttributeString("Name", param.Name.ToString());
                            writer1.WriteAttributeString("Value", param.Value.ToString());

                            writer1.WriteEndElement();

                        }
                        writer1.WriteEndElement();
                        writer1.WriteEndDocument();
                        writer1.Flush();
                        stream1.Position = 0;

                        // The bytes are copied after Flush, so the buffered end tags are included.
                        // ToArray copies the whole buffer whatever the stream position is.
                        bytes = stream1.ToArray();
                    }
                }

                if (stream1 != null)
                {
                    stream1.Close();
                    stream1.Dispose();
                    stream1 = null;
                }

                return bytes;

            }

            /// <summary>
            /// Adds the parameters found in the bytes to Items; entries already in the list are
            /// kept. It returns false for null or empty input, and true once parsing finishes.
            /// Malformed XML makes XDocument.Parse throw, and nothing here catches that exception.
            /// </summary>
            public bool Deserialize(Byte[] arrBytes)
            {
                XDocument xDoc = null;

                if (arrBytes == null)
                    return (false);

                if (arrBytes.Length == 0)
                    return (false);

                // ASCII XML is read as UTF8, all else as unicode
                string szParameters = string.Empty;
                // The ASCII check decides the decoding. Bytes that start, after any leading bytes,
                // with "<?xml" as single bytes are decoded as UTF-8, and everything else as UTF-16
                // little-endian. Output of this class's Serialize therefore takes the UTF-16
                // branch.
                if (IsAsciiXml(arrBytes))
                    szParameters = Encoding.UTF8.GetString(arrBytes);
                else
                {
                    szParameters = Encoding.Unicode.GetString(arrBytes);
                    // Only the UTF-16 branch trims trailing whitespace after decoding.
                    szParameters = szParameters.TrimEnd();
                }

                // Any preamble left at the start of the text is removed before parsing.
                szParameters = CNetPreamble.RemoveIfAny(szParameters);

                xDoc = XDocument.Parse(szParameters);
                if (xDoc == null)
                    return (false);

                foreach (XElement elemParameters in xDoc.Elements("Parameters"))
                {
                    // Version is read only when the root has attributes. The Count attribute is
                    // never read: the number of items comes from the child elements that are
                    // actually present.
                    if (elemParameters.HasAttributes)
                        this.VersionNumber = (int.Parse(elemParameters.Attribute("Version").Value));

                    foreach (XElement elemParameter in elemParameters.Elements("Parameter"))
                    {
                        // Child elements without attributes are skipped; every other one must
                        // carry both Name and Value attributes.
                        if (elemParameter.HasAttributes)
                        {
                            CManagedSqLiteParameter param = new CManagedSqLiteParameter();
                            param.Name = elemParameter.Attribute("Name").Value;
                            param.Value = elemParameter.Attribute("Value").Value;
                            this.Items.Add(param);
                        }
                    }
                }

                return (true);
            }

            /// <summary>
            /// Returns true when the first 0x3C byte in the array starts the five single-byte
            /// characters "&lt;?xml". Arrays shorter than five bytes and arrays with no "&lt;"
            /// return false.
            /// </summary>
            private bool IsAsciiXml(byte[] arrBytes)
            {
                bool bRet;
                int i;
                byte[] szFirstFiveBytes = new byte[] { 0x3c, 0x3f, 0x78, 0x6d, 0x6c };

                // find string size "<?xml" in array
                if (arrBytes == null ||
                    arrBytes.Length == 0 ||
                    arrBytes.Length < szFirstFiveBytes.Length)
                    return (false);

                // find first "<"
                bRet = false;
                // The scan starts at the first "<", so leading bytes such as a UTF-8 byte-order
                // mark do not affect the result. Example: EF BB BF 3C 3F 78 6D 6C 20 finds "<" at
                // index 3 and matches.
                for (i = 0; i < arrBytes.Length; i++)
                    if (arrBytes[i] == szFirstFiveBytes[0])
                    {
                        bRet = true;
                        break;
                    }

                //exit, if "<" not found
                if (!bRet)
                    return (false);

                // step by how far we found "<"
                int iStart = i;
                bRet = false;
                int j = 0;
                for (i = iStart; i < arrBytes.Length; i++)
                {
                    // if entire item found break;
                    if (j == szFirstFiveBytes.Length)
                    {
                        bRet = true;
                        break;
                    }

                    // if content does not match avoid that we must analaze ALL bytes
                    if (arrBytes[i] != szFirstFiveBytes[j])
                        break;

                    j++;
                }

                return (bRet);
            }
        }

        /// <summary>
        /// A single name/value pair, with its own version number. Clear sets the name and value to
        /// empty strings, not null.
        /// </summary>
        public class CManagedSqLiteParameter
        {
            private const int _VERSION1 = 20131224;
            // Members

            private int _lVersionNumber;
            private string _szName;
            private string _szValue;
            // Constructor
            public CManagedSqLiteParameter()
            {
                Clear();
            }
            // Properties
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }
            public string Name
            {
                get { return _szName; }
                set { _szName = value; }
            }
            public string Value
            {
                get { return _szValue; }
                set { _szValue = value; }
            }
            // Methods
            public void Clear()
            {
                _lVersionNumber = _VERSION1;
                _szName = "";
                _szValue = "";
            }
        }

        /// <summary>
        /// Row values for one frontend linked to a setup, with its type, module, model, logical
        /// address, slot and cage. Only the constructor that takes setupId generates an id; the
        /// parameterless form leaves Id empty after Clear.
        /// </summary>
        public class CManagedSqLiteFrontend
        {
            private const int _VERSION1 = 20140117;
            // Members
            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName;
            private string _szSetupId;
            private int _Type;
            private string _szModule;
            private int _Model;
            private string _szLogicalAddress;
            private int _Slot;
            private int _Cage;
            // Constructor
            public CManagedSqLiteFrontend()
            {
                Clear();
            }
            public CManagedSqLiteFrontend(string setupId)
            {
                // Clear runs first, so the id and setup link set afterwards are not wiped.
                this.Clear();
                this.Id = DBHelper.CreateNewId();
                this.SetupId = setupId;
            }

            // Properties
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            public string VirtualDatabaseName
            {
                get { return _szVirtualDatabaseName; }
                set { _szVirtualDatabaseName = value; }
            }
            public string SetupId
            {
                get { return _szSetupId; }
                set { _szSetupId = value; }
            }
            public int Type
            {
                get { return _Type; }
                set { _Type = value; }
            }
            public string Module
            {
                get { return _szModule; }
                set { _szModule = value; }
            }
            public int Model
            {
                get { return _Model; }
                set { _Model = value; }
            }
            public string LogicalAddress
            {
                get { return _szLogicalAddress; }
                set { _szLogicalAddress = value; }
            }
            public int Slot
            {
                get { return _Slot; }
                set { _Slot = value; }
            }
            public int Cage
            {
                get { return _Cage; }
                set { _Cage = value; }
            }
            // Methods
            public void Clear()
            {
                // Resets to an undefined frontend type with zeroed numbers and empty strings, and
                // restores the version number.
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _Type = (int)FrontEndType.FRONTEND_UNDEF;
                _szModule = "";
                _Model = 0;
                _szLogicalAddress = "";
                _Slot = 0;
                _Cage = 0;
                _lVersionNumber = _VERSION1;
            }
        }

        /// <summary>
        /// Row values for one transducer linked to a setup: sensitivity, unit, input mode,
        /// calibration data and master-calibration data. One transducer is added per dummy channel
        /// in AddFallbackSetupPostProcessing.
        /// </summary>
        public class CManagedSqLiteTransducer
        {

            public const int _VERSION1 = 20140117;
            // Members
            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName;
            private string _szSetupId;
            private string _szSerialNumber;
            private string _szModel;
            private int _InputMode;
            private float _fSensitivity;
            private string _szUnit;
            private string _szCalibrationType;
            private string _szComment;
            private float _fCalibrationValue;
            private float _fCalibrationBlocksize;
            private float _fCalibrationSampleFrequency;
            private float _fMasterCalSensitivity;
            private string _szMasterCalComment;
            private string _szCalibrationComment; 
            private string _szCalibrationDate;
            private string _szCalibrationDue;
            private string _szMasterCalDate;
            private string _szMasterCalDue; 
            //
            // Constructor
            public CManagedSqLiteTransducer()
            {
                Clear();
            }
            public CManagedSqLiteTransducer(string setupId)
            {
                // Clear runs before the new id and setup link are assigned, so they survive the
                // reset.
                this.Clear();
                this.Id = DBHelper.CreateNewId();
                this.SetupId = setupId;
            }

            // Properties
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            public string VirtualDatabaseName
            {
                get { return _szVirtualDatabaseName; }
                set { _szVirtualDatabaseName = value; }
            }
            public string SetupId
            {
                get { return _szSetupId; }
                set { _szSetupId = value; }
            }
            public string SerialNumber
            {
                get { return _szSerialNumber; }
                set { _szSerialNumber = value; }
            }
            public string Model
            {
                get { return _szModel; }
                set { _szModel = value; }
            }
            public int InputMode
            {
                get { return _InputMode; }
                set { _InputMode = value; }
            }
            public float Sensitivity
            {
                get { return _fSensitivity; }
                set { _fSensitivity = value; }
            }
            public string Unit
            {
                get { return _szUnit; }
                set { _szUnit = value; }
            }
            public string CalibrationType
            {
                get {return _szCalibrationType; }
                set {_szCalibrationType = value; }
            }
            public string Comment
            {
                get { return _szComment; }
                set { _szComment = value; }
            }
            public float CalibrationValue
            {
                get { return _fCalibrationValue; }
                set { _fCalibrationValue = value; }
            }
            public float CalibrationBlocksize
            {
                get { return _fCalibrationBlocksize; }
                set { _fCalibrationBlocksize = value; }
            }
            public float CalibrationSampleFrequency
            {
                get { return _fCalibrationSampleFrequency; }
                set { _fCalibrationSampleFrequency = value; }
            }
            public float MasterCalSensitivity
            {
                get { return _fMasterCalSensitivity; }
                set { _fMasterCalSensitivity = value; }
            }
            public string MasterCalComment
            {
                get { return _szMasterCalComment; }
                set { _szMasterCalComment = value; }
            }
            public string CalibrationComment
            {
                get { return _szCalibrationComment; }
                set { _szCalibrationComment = value; }
            }
            public string CalibrationDate
            {
                get { return _szCalibrationDate; }
                set { _szCalibrationDate = value; }
            }
            public string CalibrationDue
            {
                get { return _szCalibrationDue; }
                set { _szCalibrationDue = value; }
            }
            public string MasterCalDate
            {
                get { return _szMasterCalDate; }
                set { _szMasterCalDate = value; }
            }
            public string MasterCalDue
            {
                get { return _szMasterCalDue; }
                set { _szMasterCalDue = value; }
            }

            // Methods
            public void Clear()
            {
                // Sets the defaults every new transducer starts with: voltage input mode,
                // sensitivity 1000, untranslated unit "g", calibration type "mV/EU", block size
                // and sample frequency of 1024, master sensitivity 1, and empty dates and
                // comments.
                _szId = "";
                _szSetupId = "";
                _szVirtualDatabaseName = "";
                _szSerialNumber = "";
                _szModel = "";
                _InputMode = (int)ELSAVIO.Common.Enums.InputMode.INPUTMODE_VOLTAGE;
                _fSensitivity = 1000.0f;
                _szUnit = "g";
                _szCalibrationType = "mV/EU";
                _szComment = "";
                _fCalibrationValue = 0.0f;
                _fCalibrationBlocksize = 1024.0f;
                _fCalibrationSampleFrequency = 1024.0f;
                _fMasterCalSensitivity = 1.0f;
                _szMasterCalComment = "";
                _szCalibrationComment = "";
                _szCalibrationDate = "";
                _szCalibrationDue = "";
                _szMasterCalDate = "";
                _szMasterCalDue = "";
                _lVersionNumber = _VERSION1;
            }
        }

        public partial class CManagedSqLiteInputChannel
        {
            public const int _VERSION1 = 20140117;
            //
            private int _lVersionNumber;
            private string _szId;
            private string _szVirtualDatabaseName;
            private string _szSetupId;
            private string _szName;
            private bool _bRecorded;
            private int _Usage;
            private int _Coupling;
            private int _Differential;
            private float _fRange;
            private float _fPreGain;
            private int _InputWeighting;
            private float _fOffset;
            private float _fBridgeExcitation;   
            private float _fAcqScaleFactor;
            private int _Tacho;
            private float _fTachoPulses;
            private float _fTachoLevel;
            private string _szTachoUnit;
            private bool _TachoMaster;
            private int _tachoTriggerMode;
            private float _fHysteresis;

            /// <summary>
            /// The parameterless form only runs Clear and assigns no id or setup link.
            /// </summary>
            public CManagedSqLiteInputChannel()
            {
                Clear();
            }
            /// <summary>
            /// Used for each input channel row in AddFallbackSetupPostProcessing. Id and SetupId
            /// are assigned after Clear, so they survive whatever Clear resets, and each channel
            /// gets its own new id under the shared setup id.
            /// </summary>
            public CManagedSqLiteInputChannel(string setupId)
            {
                this.Clear();
                this.Id = DBHelper.CreateNewId();
                this.SetupId = setupId;
            }

            // Properties
            public int VersionNumber
            {
                get { return _lVersionNumber; }
                set { _lVersionNumber = value; }
            }
            public string Id
            {
                get { return _szId; }
                set { _szId = value; }
            }
            public string VirtualDatabaseName
            {
                get { return _szVirtualDatabaseName; }
                set { _szVirtualDatabaseName = value; }
            }
            public string SetupId
            {
                get { return _szSetupId; }
                set { _szSetupId = value; }
            }
            public string Name
            {
                get { return _szName; }
                set { _szName = value; }
            }
            public bool Recorded
            {
                get { return _bRecorded; }
                set { _bRecorded = value; }
            }
            public int Usage
            {
                get { return _Usage; }
                set { _Usage = value; }
            }
            public int Coupling
            {
                get { return _Coupling; }
                set { _Coupling = value; }
            }
            public int Differential
            {
                get { return _Differential; }
                set { _Differential = value; }
            }
        }
    }
}
