/*
 * Holds the in-memory, default-filled records for a setup's hardware configuration: input, tacho,
 * source, strain and temperature channels, triggers, CAN devices and signals, and GPS storage
 * options. Each class pairs backing fields with plain get/set properties that store whatever they
 * are given, with no clamping, conversion or validation. A Clear method in each class writes that
 * class's defaults and stamps the version number with one of the class's own version constants.
 * Every constructor in the file calls Clear first, and the overload that takes a setup id then
 * gives the record a fresh Id from DBHelper.CreateNewId and ties it to that setup through SetupId.
 * The classes are nested in CNetSqLiteSetups and share no state with one another, so a value set
 * through a property stays until it is set again or Clear runs.
 */
using System;
using System.Data.SQLite;
using System.Data.Linq;
using System.Windows.Forms;

using ELSAVIO.Common;
using velleNo;

namespace pelsaVio
{
  public partial class CNetSqLiteSetups
  {
    //managed classes
	  public partial class CManagedSqLiteInputChannel
	  {
		  /// <summary>
		  /// The input channel's properties here read and write fields of this partial class
		  /// directly; nothing limits their range, so a zero, negative or very large Range is kept
		  /// exactly as assigned.
		  /// </summary>
		  public float Range
		  {
			  get
			  {
				  return _fRange;
			  }
			  set
			  {
				  _fRange = value;
			  }
		  }
		  public float PreGain
		  {
			  get
			  {
				  return _fPreGain;
			  }
			  set
			  {
				  _fPreGain = value;
			  }
		  }
		  /// <summary>
		  /// The weighting is kept as an integer code rather than an enum, so any int is accepted;
		  /// Clear puts back the code noted beside it there.
		  /// </summary>
		  public int InputWeighting
		  {
			  get
			  {
				  return _InputWeighting;
			  }
			  set
			  {
				  _InputWeighting = value;
			  }
		  }
		  public float Offset
		  {
			  get
			  {
				  return _fOffset;
			  }
			  set
			  {
				  _fOffset = value;
			  }
		  }
		  public float BridgeExcitation
		  {
			  get
			  {
				  return _fBridgeExcitation;
			  }
			  set
			  {
				  _fBridgeExcitation = value;
			  }
		  }
		  public float AcqScaleFactor
		  {
			  get
			  {
				  return _fAcqScaleFactor;
			  }
			  set
			  {
				  _fAcqScaleFactor = value;
			  }
		  }
		  /// <summary>
		  /// The input channel carries its own tacho settings next to the separate
		  /// CManagedSqLiteTachoChannel record; Clear gives them the same defaults the tacho record
		  /// uses: pulses 1, level 1, hysteresis 0.1, master false, trigger mode 410 and a unit
		  /// from the same MLS.TT call.
		  /// </summary>
		  public int Tacho
		  {
			  get
			  {
				  return _Tacho;
			  }
			  set
			  {
				  _Tacho = value;
			  }
		  }
		  /// <summary>
		  /// Pulses are stored as a float, so fractional counts such as 0.5 survive a round trip
		  /// unchanged.
		  /// </summary>
		  public float TachoPulses
		  {
			  get
			  {
				  return _fTachoPulses;
			  }
			  set
			  {
				  _fTachoPulses = value;
			  }
		  }
		  public float Hysteresis
		  {
			  get
			  {
				  return _fHysteresis;
			  }
			  set
			  {
				  _fHysteresis = value;
			  }
		  }
		  public bool TachoMaster
		  {
			  get
			  {
				  return _TachoMaster;
			  }
			  set
			  {
				  _TachoMaster = value;
			  }
		  }
		  public float TachoLevel
		  {
			  get
			  {
				  return _fTachoLevel;
			  }
			  set
			  {
				  _fTachoLevel = value;
			  }
		  }
		  /// <summary>
		  /// Integer code with no check against a known set; the default written by Clear is the
		  /// same 410 used by the tacho channel and the trigger.
		  /// </summary>
		  public int TachoTriggerMode
		  {
			  get
			  {
				  return _tachoTriggerMode;
			  }
			  set
			  {
				  _tachoTriggerMode = value;
			  }
		  }
		  public string TachoUnit
		  {
			  get
			  {
				  return _szTachoUnit;
			  }
			  set
			  {
				  _szTachoUnit = value;
			  }
		  }
		  /// <summary>
		  /// Resets every field this method assigns, including Id and SetupId, which become empty
		  /// strings; after Clear the record no longer points at any setup until both are assigned
		  /// again.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _szName = "";
			  // New or cleared input channels are marked as recorded, while every other flag in
			  // this file starts false.
			  _bRecorded = true;
			  _Usage = 0; //Measure
			  _Coupling = 100; //CC
			  _Differential = 122; //DIFFERENTIAL
			  _fRange = 10.0f; //10V
			  _fPreGain = 1; //no gain
			  _InputWeighting = 105; //A-weighted
			  _fOffset = 0;
			  _fBridgeExcitation = 0;
			  _fAcqScaleFactor = 1;
			  _Tacho = 0;
			  _TachoMaster = false;
			  _fTachoPulses = 1;
			  _fHysteresis = 0.1f;
			  _fTachoLevel = 1;
			  _tachoTriggerMode = 410; //EVERY_RISING_SLOPE_POINT
			  // The unit text comes from MLS.TT with "V" and this class's name as arguments rather
			  // than from a literal.
			  _szTachoUnit = MLS.TT("V", "CNetSqLiteSetups");
			  // Clear always stamps the record with the current version constant; a value loaded
			  // into VersionNumber afterwards replaces it.
			  _lVersionNumber = _VERSION1;
		  }
	  }//class CManagedSqLiteInputChannel

	  /// <summary>
	  /// Record for a standalone tacho channel; it shares with the other classes the Id, SetupId,
	  /// VirtualDatabaseName and version stamp pattern.
	  /// </summary>
	  public class CManagedSqLiteTachoChannel
	  {
		  /// <summary>
		  /// Clear copies this constant into _lVersionNumber, and the VersionNumber setter can
		  /// later replace it, so a record may carry a stamp that differs from this constant.
		  /// </summary>
		  private const int _VERSION1 = 20190723;

		  //special definition in configure xml
		  private int _lVersionNumber;
		  private string _szId;
		  private string _szVirtualDatabaseName;
		  private string _szSetupId;
		  private string _szName;
		  private int _Usage;
		  private int _Mode;
		  private int _Channel; //physical tach channel number.
		  private float _fLevel;
		  private float _fPulses;
		  private string _szUnit;
		  private bool _Master;
		  private int _TriggerMode;
		  private float _fHysteresis;

		  /// <summary>
		  /// A record built this way keeps empty Id and SetupId strings until the caller assigns
		  /// them.
		  /// </summary>
		  public CManagedSqLiteTachoChannel()
		  {
			  Clear();
		  }
		  /// <summary>
		  /// Clear empties Id and SetupId, so the new id and the setup id must be assigned after
		  /// it; calling Clear again later would blank both of them.
		  /// </summary>
		  public CManagedSqLiteTachoChannel(string setupId)
		  {
			  Clear();
			  Id = DBHelper.CreateNewId();
			  SetupId = setupId;
		  }
		  public int VersionNumber
		  {
			  get
			  {
				  return _lVersionNumber;
			  }
			  set
			  {
				  _lVersionNumber = value;
			  }
		  }
		  public string Id
		  {
			  get
			  {
				  return _szId;
			  }
			  set
			  {
				  _szId = value;
			  }
		  }
		  public string VirtualDatabaseName
		  {
			  get
			  {
				  return _szVirtualDatabaseName;
			  }
			  set
			  {
				  _szVirtualDatabaseName = value;
			  }
		  }
		  public string SetupId
		  {
			  get
			  {
				  return _szSetupId;
			  }
			  set
			  {
				  _szSetupId = value;
			  }
		  }
		  public string Name
		  {
			  get
			  {
				  return _szName;
			  }
			  set
			  {
				  _szName = value;
			  }
		  }
		  public int Usage
		  {
			  get
			  {
				  return _Usage;
			  }
			  set
			  {
				  _Usage = value;
			  }
		  }
		  /// <summary>
		  /// Mode and Channel are not reset by Clear, so a new instance starts with 0 for both and
		  /// a reused instance keeps the values it had before.
		  /// </summary>
		  public int Mode
		  {
			  get
			  {
				  return _Mode;
			  }
			  set
			  {
				  _Mode = value;
			  }
		  }
		  public int TriggerMode
		  {
			  get
			  {
				  return _TriggerMode;
			  }
			  set
			  {
				  _TriggerMode = value;
			  }
		  }
		  public int Channel
		  {
			  get
			  {
				  return _Channel;
			  }
			  set
			  {
				  _Channel = value;
			  }
		  }
		  public float Pulses
		  {
			  get
			  {
				  return _fPulses;
			  }
			  set
			  {
				  _fPulses = value;
			  }
		  }
		  public float Hysteresis
		  {
			  get
			  {
				  return _fHysteresis;
			  }
			  set
			  {
				  _fHysteresis = value;
			  }
		  }
		  public bool Master
		  {
			  get
			  {
				  return _Master;
			  }
			  set
			  {
				  _Master = value;
			  }
		  }
		  public float Level
		  {
			  get
			  {
				  return _fLevel;
			  }
			  set
			  {
				  _fLevel = value;
			  }
		  }
		  public string Unit
		  {
			  get
			  {
				  return _szUnit;
			  }
			  set
			  {
				  _szUnit = value;
			  }
		  }
		  /// <summary>
		  /// Usage defaults to 200 here, while the input and source channels default their Usage to
		  /// 0.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _szName = "";
			  _Usage = 200;
			  _Master = false;
			  _fPulses = 1;
			  _fLevel = 1;
			  // Hysteresis 0.1 and Level 1 match the tacho defaults written by the input channel's
			  // Clear.
			  _fHysteresis = 0.1f;
			  _szUnit = MLS.TT("V", "CNetSqLiteSetups");
			  _TriggerMode = 410; //EVERY_RISING_SLOPE_POINT
			  _lVersionNumber = _VERSION1;
		  }
	  }//class CManagedSqLiteTachoChannel

	  /// <summary>
	  /// Record for a signal source channel; it holds level, burst, ramp, sine, sweep and
	  /// control-loop parameters, each set only through its property or by Clear.
	  /// </summary>
	  public class CManagedSqLiteSourceChannel
	  {
		  /// <summary>
		  /// Stamp written by Clear into _lVersionNumber; this class has a single version constant.
		  /// </summary>
		  private const int _VERSION1 = 20140115;

		  //special definition in configure xml
		  private int _lVersionNumber;
		  private string _szId;
		  private string _szVirtualDatabaseName;
		  private string _szSetupId;
		  private string _szName;
		  private float _fLevel;
		  private float _fBurstPercent;
		  private float _fRampTime;
		  private float _fSineFrequency;
		  private float _fSinePhase;
		  private float _fEndFrequency;
		  private float _fStartFrequency;
		  private float _fStartPhase;
		  private string _szFilename;
		  private int _SweepTime;
		  private float _fBandwidth;
		  private float _fSweepRate;
		  private int _CtrlChannel;
		  private float _fCtrlDamping;
		  private float _fCtrlStart;
		  private float _fCtrlMin;
		  private float _fCtrlMax;
		  private float _fCtrlFactor;
		  private int _SweepType;
		  private int _Usage;
		  private int _Mode;

		  /// <summary>
		  /// Parameterless construction leaves Id and SetupId as the empty strings Clear writes.
		  /// </summary>
		  public CManagedSqLiteSourceChannel()
		  {
			  Clear();
		  }
		  /// <summary>
		  /// Same order as the other classes: Clear first, then the new Id and the given SetupId,
		  /// so neither is wiped by the reset.
		  /// </summary>
		  public CManagedSqLiteSourceChannel(string setupId)
		  {
			  Clear();
			  Id = DBHelper.CreateNewId();
			  SetupId = setupId;
		  }
		  public int VersionNumber
		  {
			  get
			  {
				  return _lVersionNumber;
			  }
			  set
			  {
				  _lVersionNumber = value;
			  }
		  }
		  public string Id
		  {
			  get
			  {
				  return _szId;
			  }
			  set
			  {
				  _szId = value;
			  }
		  }
		  public string VirtualDatabaseName
		  {
			  get
			  {
				  return _szVirtualDatabaseName;
			  }
			  set
			  {
				  _szVirtualDatabaseName = value;
			  }
		  }
		  public string SetupId
		  {
			  get
			  {
				  return _szSetupId;
			  }
			  set
			  {
				  _szSetupId = value;
			  }
		  }
		  public string Name
		  {
			  get
			  {
				  return _szName;
			  }
			  set
			  {
				  _szName = value;
			  }
		  }
		  public float Level
		  {
			  get
			  {
				  return _fLevel;
			  }
			  set
			  {
				  _fLevel = value;
			  }
		  }
		  public float BurstPercent
		  {
			  get
			  {
				  return _fBurstPercent;
			  }
			  set
			  {
				  _fBurstPercent = value;
			  }
		  }
		  public float RampTime
		  {
			  get
			  {
				  return _fRampTime;
			  }
			  set
			  {
				  _fRampTime = value;
			  }
		  }
		  public float SineFrequency
		  {
			  get
			  {
				  return _fSineFrequency;
			  }
			  set
			  {
				  _fSineFrequency = value;
			  }
		  }
		  public float SinePhase
		  {
			  get
			  {
				  return _fSinePhase;
			  }
			  set
			  {
				  _fSinePhase = value;
			  }
		  }
		  public float EndFrequency
		  {
			  get
			  {
				  return _fEndFrequency;
			  }
			  set
			  {
				  _fEndFrequency = value;
			  }
		  }
		  public float StartFrequency
		  {
			  get
			  {
				  return _fStartFrequency;
			  }
			  set
			  {
				  _fStartFrequency = value;
			  }
		  }
		  public float StartPhase
		  {
			  get
			  {
				  return _fStartPhase;
			  }
			  set
			  {
				  _fStartPhase = value;
			  }
		  }
		  /// <summary>
		  /// Filename is an unchecked string; Clear sets it to an empty string rather than null.
		  /// </summary>
		  public string Filename
		  {
			  get
			  {
				  return _szFilename;
			  }
			  set
			  {
				  _szFilename = value;
			  }
		  }
		  /// <summary>
		  /// Sweep time is an integer while most other source parameters are floats, so fractional
		  /// values cannot be stored here.
		  /// </summary>
		  public int SweepTime
		  {
			  get
			  {
				  return _SweepTime;
			  }
			  set
			  {
				  _SweepTime = value;
			  }
		  }
		  public float Bandwidth
		  {
			  get
			  {
				  return _fBandwidth;
			  }
			  set
			  {
				  _fBandwidth = value;
			  }
		  }
		  public float SweepRate
		  {
			  get
			  {
				  return _fSweepRate;
			  }
			  set
			  {
				  _fSweepRate = value;
			  }
		  }
		  /// <summary>
		  /// Control channel index as an int; Clear sets it to -1, the same default the trigger
		  /// uses for its channel.
		  /// </summary>
		  public int CtrlChannel
		  {
			  get
			  {
				  return _CtrlChannel;
			  }
			  set
			  {
				  _CtrlChannel = value;
			  }
		  }
		  public float CtrlDamping
		  {
			  get
			  {
				  return _fCtrlDamping;
			  }
			  set
			  {
				  _fCtrlDamping = value;
			  }
		  }
		  public float CtrlStart
		  {
			  get
			  {
				  return _fCtrlStart;
			  }
			  set
			  {
				  _fCtrlStart = value;
			  }
		  }
		  public float CtrlMin
		  {
			  get
			  {
				  return _fCtrlMin;
			  }
			  set
			  {
				  _fCtrlMin = value;
			  }
		  }
		  public float CtrlMax
		  {
			  get
			  {
				  return _fCtrlMax;
			  }
			  set
			  {
				  _fCtrlMax = value;
			  }
		  }
		  public float CtrlFactor
		  {
			  get
			  {
				  return _fCtrlFactor;
			  }
			  set
			  {
				  _fCtrlFactor = value;
			  }
		  }
		  public int SweepType
		  {
			  get
			  {
				  return _SweepType;
			  }
			  set
			  {
				  _SweepType = value;
			  }
		  }
		  public int Usage
		  {
			  get
			  {
				  return _Usage;
			  }
			  set
			  {
				  _Usage = value;
			  }
		  }
		  public int Mode
		  {
			  get
			  {
				  return _Mode;
			  }
			  set
			  {
				  _Mode = value;
			  }
		  }
		  /// <summary>
		  /// Writes all source defaults; for example the sweep runs from StartFrequency 20 to
		  /// EndFrequency 2000, a span of 1980, and the sine frequency default of 1000 lies inside
		  /// that span.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _szName = "";
			  _fLevel = 1.0f;
			  _fBurstPercent = 50.0f;
			  _fRampTime = 0;
			  _fSineFrequency = 1000.0f;
			  _fSinePhase = 0;
			  _fEndFrequency = 2000.0f;
			  _fStartFrequency = 20.0f;
			  _fStartPhase = 1000.0f;
			  _szFilename = "";
			  // SweepTime 2100 and SweepRate 2.0 are written together; neither value is derived
			  // from the other in this code.
			  _SweepTime = 2100;
			  _fBandwidth = 0;
			  _fSweepRate = 2.0f;
			  _CtrlChannel = -1;
			  _fCtrlDamping = 0;
			  _fCtrlStart = 1.0f;
			  // CtrlMin 2.5E-4 and CtrlMax 10 give a default ratio of 40000 to 1 between the
			  // control limits, with CtrlStart 1 lying between them.
			  _fCtrlMin = 2.5E-4f;
			  _fCtrlMax = 10.0f;
			  _fCtrlFactor = 1.0f;
			  // Sweep type code 277 is written without a note; like the other int codes it is
			  // stored as given.
			  _SweepType = 277;
			  _Usage = 0;			//measure
			  _Mode = 172;			//sinesweep
			  _lVersionNumber = _VERSION1;
		  }
	  }//class CManagedSqLiteSourceChannel

	  /// <summary>
	  /// Record for a trigger definition; level, pretrigger, hysteresis and unit are stored exactly
	  /// as assigned.
	  /// </summary>
	  public class CManagedSqLiteTrigger
	  {
		  /// <summary>
		  /// Stamp written by Clear; the trigger's constant is separate from the channel classes'
		  /// constants.
		  /// </summary>
		  private const int _VERSION1 = 20200513;

		  //special definition in configure xml
		  private int _lVersionNumber;
		  private string _szId;
		  private string _szVirtualDatabaseName;
		  private string _szSetupId;
		  private int _mode;
		  private int _channel;
		  private float _level;
		  private float _pretrigger;
		  private float _hysteresis;
		  private string _unit;

		  public CManagedSqLiteTrigger()
		  {
			  Clear();
		  }
		  /// <summary>
		  /// The setup id overload gives the trigger its own fresh Id after Clear has emptied the
		  /// field.
		  /// </summary>
		  public CManagedSqLiteTrigger(string setupId)
		  {
			  Clear();
			  Id = DBHelper.CreateNewId();
			  SetupId = setupId;
		  }
		  public int VersionNumber
		  {
			  get
			  {
				  return _lVersionNumber;
			  }
			  set
			  {
				  _lVersionNumber = value;
			  }
		  }
		  public string Id
		  {
			  get
			  {
				  return _szId;
			  }
			  set
			  {
				  _szId = value;
			  }
		  }
		  public string VirtualDatabaseName
		  {
			  get
			  {
				  return _szVirtualDatabaseName;
			  }
			  set
			  {
				  _szVirtualDatabaseName = value;
			  }
		  }
		  public string SetupId
		  {
			  get
			  {
				  return _szSetupId;
			  }
			  set
			  {
				  _szSetupId = value;
			  }
		  }
		  public int Mode
		  {
			  get
			  {
				  return _mode;
			  }
			  set
			  {
				  _mode = value;
			  }
		  }
		  public int Channel
		  {
			  get
			  {
				  return _channel;
			  }
			  set
			  {
				  _channel = value;
			  }
		  }
		  public float Level
		  {
			  get
			  {
				  return _level;
			  }
			  set
			  {
				  _level = value;
			  }
		  }
		  public float Pretrigger
		  {
			  get
			  {
				  return _pretrigger;
			  }
			  set
			  {
				  _pretrigger = value;
			  }
		  }
		  public float Hysteresis
		  {
			  get
			  {
				  return _hysteresis;
			  }
			  set
			  {
				  _hysteresis = value;
			  }
		  }
		  public string Unit
		  {
			  get
			  {
				  return _unit;
			  }
			  set
			  {
				  _unit = value;
			  }
		  }
		  /// <summary>
		  /// Pretrigger, hysteresis and unit are not assigned here, so a new trigger starts with 0,
		  /// 0 and a null Unit, and a reused one keeps its earlier values for those three.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _mode = 410; //EVERY_RISING_SLOPE_POINT
			  // Channel -1 matches the source channel's CtrlChannel default.
			  _channel = -1;
			  _level = 1;
			  _lVersionNumber = _VERSION1;
		  }
	  }//class CManagedSqLiteTrigger

	  /// <summary>
	  /// Record for a CAN bus device: bus number, database path, baud rate code, device string,
	  /// mode and CAN FD options.
	  /// </summary>
	  public class CManagedSqLiteCanDevice
	  {
		  private const int _VERSION1 = 20210429;

		  //special definition in configure xml
		  private int _lVersionNumber;
		  private string _szId;
		  private string _szVirtualDatabaseName;
		  private string _szSetupId;
		  /// <summary>
		  /// Bus number is the link between a device and its signals, since CManagedSqLiteCanSignal
		  /// carries the same BusNumber field and both default to 0.
		  /// </summary>
		  private int _busNumber;
		  private string _dbPath;
		  private int _baudRate;
		  private string _canDeviceString;
		  private int _mode;
		  private bool _canFD;
		  private string _fdConfigString;

		  public CManagedSqLiteCanDevice()
		  {
			  Clear();
		  }
		  public CManagedSqLiteCanDevice(string setupId)
		  {
			  Clear();
			  Id = DBHelper.CreateNewId();
			  SetupId = setupId;
		  }
		  public int VersionNumber
		  {
			  get
			  {
				  return _lVersionNumber;
			  }
			  set
			  {
				  _lVersionNumber = value;
			  }
		  }
		  public string Id
		  {
			  get
			  {
				  return _szId;
			  }
			  set
			  {
				  _szId = value;
			  }
		  }
		  public string VirtualDatabaseName
		  {
			  get
			  {
				  return _szVirtualDatabaseName;
			  }
			  set
			  {
				  _szVirtualDatabaseName = value;
			  }
		  }
		  public string SetupId
		  {
			  get
			  {
				  return _szSetupId;
			  }
			  set
			  {
				  _szSetupId = value;
			  }
		  }
		  public int BusNumber
		  {
			  get
			  {
				  return _busNumber;
			  }
			  set
			  {
				  _busNumber = value;
			  }
		  }
		  public string DbPath
		  {
			  get
			  {
				  return _dbPath;
			  }
			  set
			  {
				  _dbPath = value;
			  }
		  }
		  /// <summary>
		  /// Baud rate is stored as an integer code; Clear writes 1002, which is passed through
		  /// unchanged.
		  /// </summary>
		  public int BaudRate
		  {
			  get
			  {
				  return _baudRate;
			  }
			  set
			  {
				  _baudRate = value;
			  }
		  }
		  public string CANDevice
		  {
			  get
			  {
				  return _canDeviceString;
			  }
			  set
			  {
				  _canDeviceString = value;
			  }
		  }
		  public int Mode
		  {
			  get
			  {
				  return _mode;
			  }
			  set
			  {
				  _mode = value;
			  }
		  }
		  /// <summary>
		  /// The CanFD flag and FDConfigString are independent fields; setting one does not change
		  /// or check the other.
		  /// </summary>
		  public bool CanFD
		  {
			  get
			  {
				  return _canFD;
			  }
			  set
			  {
				  _canFD = value;
			  }
		  }
		  public string FDConfigString
		  {
			  get
			  {
				  return _fdConfigString;
			  }
			  set
			  {
				  _fdConfigString = value;
			  }
		  }
		  
		  /// <summary>
		  /// All string fields are reset to empty strings, never null, so readers of DbPath,
		  /// CANDevice and FDConfigString after Clear always get a non-null value.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _busNumber = 0;
			  _dbPath = "";
			  _baudRate = 1002;
			  _canDeviceString = "";
			  _mode = 1; //CAN
			  _canFD = false;
			  _fdConfigString = "";
			  _lVersionNumber = _VERSION1;
		  }
	  }//class CManagedSqLiteCanDevice

	  /// <summary>
	  /// Record for one decoded CAN signal: message identity, bit layout, scaling, unit, update
	  /// rate and, from the second version on, multiplexer layout.
	  /// </summary>
	  public class CManagedSqLiteCanSignal
	  {
		  private const int _VERSION1 = 20210429;
		  /// <summary>
		  /// Clear stamps new and cleared signals with this second constant, which goes with the
		  /// multiplexer fields marked as VERSION2 below.
		  /// </summary>
		  private const int _VERSION2 = 20240404;

		  //special definition in configure xml
		  private int _lVersionNumber;
		  private string _szId;
		  private string _szVirtualDatabaseName;
		  private string _szSetupId;
		  /// <summary>
		  /// These backing fields are public, so other code can write them directly as well as
		  /// through the properties; both paths reach the same storage because the setters only
		  /// assign.
		  /// </summary>
		  public int _busNumber;
		  public string _messageName;
		  /// <summary>
		  /// Message id is 64-bit, so ids wider than an int fit without truncation.
		  /// </summary>
		  public Int64 _messageId;
		  public int _messageFormat;
		  public string _channelName;
		  public string _displayName;
		  public int _interpolation;
		  public string _unitDBC;
		  public string _unit;
		  public int _startBit;
		  public int _lengthBits;
		  public int _endianess;
		  public int _valueType;
		  /// <summary>
		  /// Factor and offset are doubles while UpdateRate is a float, so the scaling keeps more
		  /// precision than the rate.
		  /// </summary>
		  public double _unitFactor;
		  public double _unitOffset;
		  public float _updateRate;
		  //VERSION2
		  public int    _multiplexerStartBit;
		  public int    _multiplexerLengthBits;
		  public int    _multiplexerEndianess;
		  public int    _multiplexerValueType;
		  public int    _multiplexerValue;

		  public CManagedSqLiteCanSignal()
		  {
			  Clear();
		  }
		  public CManagedSqLiteCanSignal(string setupId)
		  {
			  Clear();
			  Id = DBHelper.CreateNewId();
			  SetupId = setupId;
		  }
		  public int VersionNumber
		  {
			  get
			  {
				  return _lVersionNumber;
			  }
			  set
			  {
				  _lVersionNumber = value;
			  }
		  }
		  public string Id
		  {
			  get
			  {
				  return _szId;
			  }
			  set
			  {
				  _szId = value;
			  }
		  }
		  public string VirtualDatabaseName
		  {
			  get
			  {
				  return _szVirtualDatabaseName;
			  }
			  set
			  {
				  _szVirtualDatabaseName = value;
			  }
		  }
		  public string SetupId
		  {
			  get
			  {
				  return _szSetupId;
			  }
			  set
			  {
				  _szSetupId = value;
			  }
		  }
		  public int BusNumber
		  {
			  get
			  {
				  return _busNumber;
			  }
			  set
			  {
				  _busNumber = value;
			  }
		  }
		  public string MessageName
		  {
			  get
			  {
				  return _messageName;
			  }
			  set
			  {
				  _messageName = value;
			  }
		  }
		  /// <summary>
		  /// Returns the Int64 field unchanged; the property casing differs from the field name but
		  /// both refer to the same value.
		  /// </summary>
		  public Int64 MessageID
		  {
			  get
			  {
				  return _messageId;
			  }
			  set
			  {
				  _messageId = value;
			  }
		  }
		  public int MessageFormat
		  {
			  get
			  {
				  return _messageFormat;
			  }
			  set
			  {
				  _messageFormat = value;
			  }
		  }
		  public string ChannelName
		  {
			  get
			  {
				  return _channelName;
			  }
			  set
			  {
				  _channelName = value;
			  }
		  }
		  public string DisplayName
		  {
			  get
			  {
				  return _displayName;
			  }
			  set
			  {
				  _displayName = value;
			  }
		  }
		  public int Interpolation
		  {
			  get
			  {
				  return _interpolation;
			  }
			  set
			  {
				  _interpolation = value;
			  }
		  }
		  public string UnitDBC
		  {
			  get
			  {
				  return _unitDBC;
			  }
			  set
			  {
				  _unitDBC = value;
			  }
		  }
		  public string Unit
		  {
			  get
			  {
				  return _unit;
			  }
			  set
			  {
				  _unit = value;
			  }
		  }
		  public int StartBit
		  {
			  get
			  {
				  return _startBit;
			  }
			  set
			  {
				  _startBit = value;
			  }
		  }
		  public int LengthBits
		  {
			  get
			  {
				  return _lengthBits;
			  }
			  set
			  {
				  _lengthBits = value;
			  }
		  }
		  public int Endianess
		  {
			  get
			  {
				  return _endianess;
			  }
			  set
			  {
				  _endianess = value;
			  }
		  }
		  public int ValueType
		  {
			  get
			  {
				  return _valueType;
			  }
			  set
			  {
				  _valueType = value;
			  }
		  }
		  /// <summary>
		  /// Clear sets the factor to 0, so any value scaled by the default factor would come out
		  /// as 0 until a real factor is assigned.
		  /// </summary>
		  public double UnitFactor
		  {
			  get
			  {
				  return _unitFactor;
			  }
			  set
			  {
				  _unitFactor = value;
			  }
		  }
		  public double UnitOffset
		  {
			  get
			  {
				  return _unitOffset;
			  }
			  set
			  {
				  _unitOffset = value;
			  }
		  }
		  public float UpdateRate
		  {
			  get
			  {
				  return _updateRate;
			  }
			  set
			  {
				  _updateRate = value;
			  }
		  }
		  public int MultiplexerStartBit
		  {
			  get
			  {
				  return _multiplexerStartBit;
			  }
			  set
			  {
				  _multiplexerStartBit = value;
			  }
		  }
		  public int MultiplexerLengthBits
		  {
			  get
			  {
				  return _multiplexerLengthBits;
			  }
			  set
			  {
				  _multiplexerLengthBits = value;
			  }
		  }
		  public int MultiplexerEndianess
		  {
			  get
			  {
				  return _multiplexerEndianess;
			  }
			  set
			  {
				  _multiplexerEndianess = value;
			  }
		  }
		  public int MultiplexerValueType
		  {
			  get
			  {
				  return _multiplexerValueType;
			  }
			  set
			  {
				  _multiplexerValueType = value;
			  }
		  }
		  public int MultiplexerValue
		  {
			  get
			  {
				  return _multiplexerValue;
			  }
			  set
			  {
				  _multiplexerValue = value;
			  }
		  }
		  /// <summary>
		  /// Resets every field this record declares; the multiplexer fields get the same
		  /// endianness and value type codes as the signal itself, 3000 and 4000.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _busNumber = 0;
			  _messageName = "";
			  _messageId= 0;
			  _messageFormat = 5000;
			  _channelName = "";
			  _displayName = "";
			  _interpolation = 2000;
			  _unitDBC = "";
			  _unit = "";
			  _startBit = 0;
			  // Start bit and length both default to 0, so a cleared signal describes a field of
			  // zero bits until a layout is assigned.
			  _lengthBits = 0;
			  _endianess = 3000;
			  _valueType = 4000;
			  _unitFactor = 0;
			  _unitOffset = 0;
			  // Default update rate is 10, kept as a float.
			  _updateRate = 10;
			  _multiplexerStartBit = 0;
			  _multiplexerLengthBits = 0;
			  _multiplexerEndianess = 3000;
			  _multiplexerValueType = 4000;
			  _multiplexerValue = 0;
			  // Stamps _VERSION2 rather than _VERSION1, so every new or cleared signal is marked
			  // with the later constant; a record loaded with the older stamp keeps it only until
			  // Clear runs.
			  _lVersionNumber = _VERSION2;
		  }
	  }//class CManagedSqLiteCanSignal

	  /// <summary>
	  /// Record of GPS storage choices for a setup, held as independent boolean switches.
	  /// </summary>
	  public class CManagedSqLiteGPSSetting
	  {
		  private const int _VERSION1 = 20200708;

		  //special definition in configure xml
		  private int _lVersionNumber;
		  private string _szId;
		  private string _szVirtualDatabaseName;
		  private string _szSetupId;
		  /// <summary>
		  /// Each flag is read and written on its own; no code here makes one flag depend on
		  /// another, so StoreAllMessages does not change the others.
		  /// </summary>
		  private bool _StoreInMetadata;
		  private bool _StoreTrack;
		  private bool _StoreLatitudeOverTime;
		  private bool _StoreLongitudeOverTime;
		  private bool _StoreVelocityOverTime;
		  private bool _StoreAltitudeOverTime;
		  private bool _StoreHeadingOverTime;
		  private bool _StoreAllMessages;

		  public CManagedSqLiteGPSSetting()
		  {
			  Clear();
		  }
		  public CManagedSqLiteGPSSetting(string setupId)
		  {
			  Clear();
			  Id = DBHelper.CreateNewId();
			  SetupId = setupId;
		  }
		  public int VersionNumber
		  {
			  get
			  {
				  return _lVersionNumber;
			  }
			  set
			  {
				  _lVersionNumber = value;
			  }
		  }
		  public string Id
		  {
			  get
			  {
				  return _szId;
			  }
			  set
			  {
				  _szId = value;
			  }
		  }
		  public string VirtualDatabaseName
		  {
			  get
			  {
				  return _szVirtualDatabaseName;
			  }
			  set
			  {
				  _szVirtualDatabaseName = value;
			  }
		  }
		  public string SetupId
		  {
			  get
			  {
				  return _szSetupId;
			  }
			  set
			  {
				  _szSetupId = value;
			  }
		  }
		  public bool StoreInMetadata
		  {
			  get
			  {
				  return _StoreInMetadata;
			  }
			  set
			  {
				  _StoreInMetadata = value;
			  }
		  }
		  public bool StoreTrack
		  {
			  get
			  {
				  return _StoreTrack;
			  }
			  set
			  {
				  _StoreTrack = value;
			  }
		  }
		  public bool StoreLatitudeOverTime
		  {
			  get
			  {
				  return _StoreLatitudeOverTime;
			  }
			  set
			  {
				  _StoreLatitudeOverTime = value;
			  }
		  }
		  public bool StoreLongitudeOverTime
		  {
			  get
			  {
				  return _StoreLongitudeOverTime;
			  }
			  set
			  {
				  _StoreLongitudeOverTime = value;
			  }
		  }
		  public bool StoreVelocityOverTime
		  {
			  get
			  {
				  return _StoreVelocityOverTime;
			  }
			  set
			  {
				  _StoreVelocityOverTime = value;
			  }
		  }
		  public bool StoreAltitudeOverTime
		  {
			  get
			  {
				  return _StoreAltitudeOverTime;
			  }
			  set
			  {
				  _StoreAltitudeOverTime = value;
			  }
		  }
		  public bool StoreHeadingOverTime
		  {
			  get
			  {
				  return _StoreHeadingOverTime;
			  }
			  set
			  {
				  _StoreHeadingOverTime = value;
			  }
		  }
		  public bool StoreAllMessages
		  {
			  get
			  {
				  return _StoreAllMessages;
			  }
			  set
			  {
				  _StoreAllMessages = value;
			  }
		  }
		  /// <summary>
		  /// All switches start false, so a new or cleared record has nothing selected for storage.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _StoreInMetadata = false;
			  _StoreTrack = false;
			  _StoreLatitudeOverTime = false;
			  _StoreLongitudeOverTime = false;
			  _StoreVelocityOverTime = false;
			  _StoreAltitudeOverTime = false;
			  _StoreHeadingOverTime = false;
			  _StoreAllMessages = false;
			  _lVersionNumber = _VERSION1;
		  }
	  }//class CManagedSqLiteGPSSetting

	  /// <summary>
	  /// Record for a strain gauge channel: measuring range, bridge configuration and excitation,
	  /// gauge data, conditioning and calibration text.
	  /// </summary>
	  public class CManagedSqLiteStrainChannel
	  {
		  /// <summary>
		  /// This constant has the same value as the temperature channel's; the two classes still
		  /// keep separate constants.
		  /// </summary>
		  private const int _VERSION1 = 20140117;

		  //special definition in configure xml
		  private int  _lVersionNumber;
		  private string	_szId;
		  private string	_szVirtualDatabaseName;
		  private string	_szSetupId;
		  //common
		  private float		_fMinRange;
		  private float		_fMaxRange;
		  //Base/Bending/Torsion
		  private int		  _Config;
		  private int		  _VexSource;
		  private float		_fVexValue;
		  private float		_fGageFactor;
		  private float		_fInitBridgeVoltage;
		  private float		_fGageResistance;
		  private float		_fPoissonRatio;
		  private float		_fLeadWireResistance;
		  /// <summary>
		  /// Sense lines are stored as a long, unlike the int codes used for Config and VexSource.
		  /// </summary>
		  private long		_lSenseLines;
		  private float		_fGain;
		  private float		_fLowPassFilter;
		  private float		_fOffset;
		  /// <summary>
		  /// Calibration type, comment and calibration date are free strings; nothing here parses
		  /// the date.
		  /// </summary>
		  private string	_szCalibrationType;
		  private string	_szComment;
		  private string	_szCalibrationDate;

		  public CManagedSqLiteStrainChannel()
		  {
			  Clear();
		  }
		  public CManagedSqLiteStrainChannel(string setupId)
		  {
			  Clear();
			  Id = DBHelper.CreateNewId();
			  SetupId = setupId;
		  }
		  public int VersionNumber
		  {
			  get
			  {
				  return _lVersionNumber;
			  }
			  set
			  {
				  _lVersionNumber = value;
			  }
		  }
		  public string Id
		  {
			  get
			  {
				  return _szId;
			  }
			  set
			  {
				  _szId = value;
			  }
		  }
		  public string VirtualDatabaseName
		  {
			  get
			  {
				  return _szVirtualDatabaseName;
			  }
			  set
			  {
				  _szVirtualDatabaseName = value;
			  }
		  }
		  public string SetupId
		  {
			  get
			  {
				  return _szSetupId;
			  }
			  set
			  {
				  _szSetupId = value;
			  }
		  }
		  public float MinRange
		  {
			  get
			  {
				  return _fMinRange;
			  }
			  set
			  {
				  _fMinRange = value;
			  }
		  }
		  public float MaxRange
		  {
			  get
			  {
				  return _fMaxRange;
			  }
			  set
			  {
				  _fMaxRange = value;
			  }
		  }
		  public int Config
		  {
			  get
			  {
				  return _Config;
			  }
			  set
			  {
				  _Config = value;
			  }
		  }
		  public int VexSource
		  {
			  get
			  {
				  return _VexSource;
			  }
			  set
			  {
				  _VexSource = value;
			  }
		  }
		  public float VexValue
		  {
			  get
			  {
				  return _fVexValue;
			  }
			  set
			  {
				  _fVexValue = value;
			  }
		  }
		  public float GageFactor
		  {
			  get
			  {
				  return _fGageFactor;
			  }
			  set
			  {
				  _fGageFactor = value;
			  }
		  }
		  public float InitBridgeVoltage
		  {
			  get
			  {
				  return _fInitBridgeVoltage;
			  }
			  set
			  {
				  _fInitBridgeVoltage = value;
			  }
		  }
		  public float GageResistance
		  {
			  get
			  {
				  return _fGageResistance;
			  }
			  set
			  {
				  _fGageResistance = value;
			  }
		  }
		  public float PoissonRatio
		  {
			  get
			  {
				  return _fPoissonRatio;
			  }
			  set
			  {
				  _fPoissonRatio = value;
			  }
		  }
		  public float LeadWireResistance
		  {
			  get
			  {
				  return _fLeadWireResistance;
			  }
			  set
			  {
				  _fLeadWireResistance = value;
			  }
		  }
		  public long SenseLines
		  {
			  get
			  {
				  return _lSenseLines;
			  }
			  set
			  {
				  _lSenseLines = value;
			  }
		  }
		  public float Gain
		  {
			  get
			  {
				  return _fGain;
			  }
			  set
			  {
				  _fGain = value;
			  }
		  }
		  public float LowPassFilter
		  {
			  get
			  {
				  return _fLowPassFilter;
			  }
			  set
			  {
				  _fLowPassFilter = value;
			  }
		  }
		  public float Offset
		  {
			  get
			  {
				  return _fOffset;
			  }
			  set
			  {
				  _fOffset = value;
			  }
		  }
		  public string CalibrationType
		  {
			  get
			  {
				  return _szCalibrationType;
			  }
			  set
			  {
				  _szCalibrationType = value;
			  }
		  }
		  public string Comment
		  {
			  get
			  {
				  return _szComment;
			  }
			  set
			  {
				  _szComment = value;
			  }
		  }
		  public string CalibrationDate
		  {
			  get
			  {
				  return _szCalibrationDate;
			  }
			  set
			  {
				  _szCalibrationDate = value;
			  }
		  }
		  /// <summary>
		  /// Clear gives a range symmetric around zero, MinRange -0.25 to MaxRange 0.25, a width of
		  /// 0.5; nothing checks that MinRange stays below MaxRange when they are set later.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _fMinRange = -0.25f;
			  _fMaxRange = 0.25f;
			  // Config and VexSource are integer codes written as given; VexSource 10200 is the
			  // same code the temperature channel uses for its CJC and excitation sources.
			  _Config = 10183;
			  _VexSource = 10200;
			  _fVexValue = 2.5f;
			  _fGageFactor = 2;
			  _fInitBridgeVoltage = 0;
			  // Gage resistance 120, gage factor 2 and Poisson ratio 0.3 are written together as
			  // defaults; none of them is computed from the others.
			  _fGageResistance = 120;
			  _fPoissonRatio = 0.3f;
			  _fLeadWireResistance = 0;
			  _lSenseLines = 1;
			  _fGain = 0;
			  _fLowPassFilter = 0;
			  _fOffset = 0;
			  // The calibration type is a literal "EU/V" here, whereas the temperature channel
			  // gets the same text through MLS.TT.
			  _szCalibrationType = "EU/V";
			  _szComment = "";
			  _szCalibrationDate = "";
			  _lVersionNumber = _VERSION1;
		  }
	  }//class CManagedSqLiteStrainChannel

	  /// <summary>
	  /// Record for a temperature channel holding thermocouple, RTD, excitation and coefficient
	  /// settings with the same range and calibration fields as the strain channel.
	  /// </summary>
	  public class CManagedSqLiteTempChannel
	  {
		  private const int _VERSION1 = 20140117;

		  //special definition in configure xml
		  private int  _lVersionNumber;
		  private string	_szId;
		  private string	_szVirtualDatabaseName;
		  private string	_szSetupId;
		  private float		_fMinRange;
		  private float		_fMaxRange;
		  private int		  _ThermoCoupleType;
		  private int		  _CJCSource;
		  private float		_fCJCValue;
		  private int		  _RTDType;
		  private float		_fRo;
		  private int		  _Configuration;
		  private int		  _IexSource;
		  private float		_fIexValue;
		  private float		_fA;
		  private float		_fB;
		  private float		_fC;
		  private string	_szCalibrationDate;
		  private string	_szComment;
		  private string	_szCalibrationType;

		  public CManagedSqLiteTempChannel()
		  {
			  Clear();
		  }
		  /// <summary>
		  /// Works like the other setup id constructors: Clear first, then a new Id, then the given
		  /// setup id.
		  /// </summary>
		  public CManagedSqLiteTempChannel(string setpId)
		  {
			  Clear();
			  Id = DBHelper.CreateNewId();
			  SetupId = setpId;
		  }
		  public int VersionNumber
		  {
			  get
			  {
				  return _lVersionNumber;
			  }
			  set
			  {
				  _lVersionNumber = value;
			  }
		  }
		  public string Id
		  {
			  get
			  {
				  return _szId;
			  }
			  set
			  {
				  _szId = value;
			  }
		  }
		  public string VirtualDatabaseName
		  {
			  get
			  {
				  return _szVirtualDatabaseName;
			  }
			  set
			  {
				  _szVirtualDatabaseName = value;
			  }
		  }
		  public string SetupId
		  {
			  get
			  {
				  return _szSetupId;
			  }
			  set
			  {
				  _szSetupId = value;
			  }
		  }
		  public float MinRange
		  {
			  get
			  {
				  return _fMinRange;
			  }
			  set
			  {
				  _fMinRange = value;
			  }
		  }
		  public float MaxRange
		  {
			  get
			  {
				  return _fMaxRange;
			  }
			  set
			  {
				  _fMaxRange = value;
			  }
		  }
		  public int ThermoCoupleType
		  {
			  get
			  {
				  return _ThermoCoupleType;
			  }
			  set
			  {
				  _ThermoCoupleType = value;
			  }
		  }
		  public int CJCSource
		  {
			  get
			  {
				  return _CJCSource;
			  }
			  set
			  {
				  _CJCSource = value;
			  }
		  }
		  public float CJCValue
		  {
			  get
			  {
				  return _fCJCValue;
			  }
			  set
			  {
				  _fCJCValue = value;
			  }
		  }
		  public int RTDType
		  {
			  get
			  {
				  return _RTDType;
			  }
			  set
			  {
				  _RTDType = value;
			  }
		  }
		  public float Ro
		  {
			  get
			  {
				  return _fRo;
			  }
			  set
			  {
				  _fRo = value;
			  }
		  }
		  public int Configuration
		  {
			  get
			  {
				  return _Configuration;
			  }
			  set
			  {
				  _Configuration = value;
			  }
		  }
		  public int IexSource
		  {
			  get
			  {
				  return _IexSource;
			  }
			  set
			  {
				  _IexSource = value;
			  }
		  }
		  public float IexValue
		  {
			  get
			  {
				  return _fIexValue;
			  }
			  set
			  {
				  _fIexValue = value;
			  }
		  }
		  /// <summary>
		  /// A, B and C are single-letter coefficient properties stored as floats and returned
		  /// unchanged.
		  /// </summary>
		  public float A
		  {
			  get
			  {
				  return _fA;
			  }
			  set
			  {
				  _fA = value;
			  }
		  }
		  public float B
		  {
			  get
			  {
				  return _fB;
			  }
			  set
			  {
				  _fB = value;
			  }
		  }
		  public float C
		  {
			  get
			  {
				  return _fC;
			  }
			  set
			  {
				  _fC = value;
			  }
		  }
		  public string CalibrationDate
		  {
			  get
			  {
				  return _szCalibrationDate;
			  }
			  set
			  {
				  _szCalibrationDate = value;
			  }
		  }
		  public string Comment
		  {
			  get
			  {
				  return _szComment;
			  }
			  set
			  {
				  _szComment = value;
			  }
		  }
		  public string CalibrationType
		  {
			  get
			  {
				  return _szCalibrationType;
			  }
			  set
			  {
				  _szCalibrationType = value;
			  }
		  }
		  /// <summary>
		  /// Range defaults match the strain channel, -0.25 to 0.25, and CJCSource and IexSource
		  /// both default to code 10200.
		  /// </summary>
		  public void Clear()
		  {
			  _szId = "";
			  _szSetupId = "";
			  _szVirtualDatabaseName = "";
			  _fMinRange = -0.25f;
			  _fMaxRange = 0.25f;
			  _ThermoCoupleType = 10072;
			  _CJCSource = 10200;
			  _fCJCValue = 0;
			  _RTDType = 10137;
			  _fRo = 100;
			  _Configuration = 4;
			  _IexSource = 10200;
			  // Excitation value defaults to 0.001 and Ro to 100; they are independent defaults,
			  // and neither is derived from the other here.
			  _fIexValue = 0.001f;
			  _fA = 0.00381f;
			  // The float coefficients A, B and C are stored as written; C's tiny value -4.4E-12
			  // is still representable in float precision.
			  _fB = 3.8099995f;
			  _fC = -4.4E-12f;
			  _szCalibrationDate="";
			  _szComment="";
			  // MLS.TT is called here with only the text argument, unlike the two-argument calls
			  // in the input and tacho channels.
			  _szCalibrationType = MLS.TT("EU/V");
			  _lVersionNumber = _VERSION1;
		  }
	  }//class CManagedSqLiteTempChannel
  }//class CNetSqLiteSetups
}//namespace pelsaVio
