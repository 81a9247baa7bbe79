/*
 * Wraps one acquisition input channel together with its transducer and physical channel number, so
 * a UI can bind to a single row object. Most properties read straight through to either the
 * channel or the transducer. Several turn enum values into display strings and back, and Coupling
 * folds two channel settings into one label. The wrapper keeps only references, so writes go into
 * the shared channel and transducer objects, and only some setters raise PropertyChanged. Every
 * pass-through property needs non-null inputChannel and transducer, which the constructor stores
 * without checks.
 */
using zalteNia;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace lorbeVio;

[ComVisible(false)]
public class InputChannelWithTransducer : INotifyPropertyChanged,INetBusinessObjectBase
{
    #region Declarations

    private INetTransducer transducer;
    private INetInputChannel inputChannel;
    private int physicalNumber;
    /// <summary>
    /// Only held and reported by this wrapper; no other member here reads it.
    /// </summary>
    private bool ignore;

    #endregion

    #region Constructors & Destructors

    /// <summary>
    /// Stores the three arguments as given; physicalNumber is fixed afterwards because
    /// PhysicalNumber and Number have no setters.
    /// </summary>
    public InputChannelWithTransducer(INetInputChannel inputChannel,INetTransducer transducer,int physicalNumber)
    {
        this.transducer = transducer;
        this.inputChannel = inputChannel;
        this.physicalNumber = physicalNumber;
    }

    #endregion

    #region Properties

    public bool Ignore
    {
        get { return ignore; }
        set
        {
            ignore = value;
            NotifyPropertyChanged("Ignore");
        }
    }

    public INetTransducer Transducer
    {
        get { return transducer; }
        set
        {
            transducer = value;
            NotifyPropertyChanged("Transducer");
        }
    }

    public INetInputChannel InputChannel
    {
        get
        {
            return inputChannel;
        }
        set
        {
            inputChannel = value;
            NotifyPropertyChanged("InputChannel");
        }
    }


    /// <summary>
    /// Text form of the physical number, e.g. 3 becomes "3".
    /// </summary>
    public string Number
    {
        get
        {
            return physicalNumber.ToString();
        }
    }

    public int PhysicalNumber
    {
        get { return physicalNumber; }
    }

    public string Name
    {
        get
        {
            return InputChannel.Name;
        }

    }
    public string Usage
    {
        get
        {
            // Cast to long because Translate takes the numeric value plus the enum type whose
            // names it looks up.
            return InputChannel.Translate((long)InputChannel.Usage, typeof(ELSAVIO.Common.Enums.InputUsage));
        }
    }
    public ELSAVIO.Common.Enums.InputUsage UsageEnumValue
    {
        get
        {
            return InputChannel.Usage;
        }
    }
    public string Unit
    {
        get
        {
            return Transducer.Unit;
        }
    }
    public float Offset
    {
        get { return InputChannel.Offset; }
        set
        {
            // Writes go into the shared channel object, so any other holder of the same channel
            // sees the new offset.
            InputChannel.Offset = value;
            NotifyPropertyChanged("Offset");
        }
    }
    public float Sensitivity
    {
        get { return Transducer.Sensitivity; }
        set
        {
            Transducer.Sensitivity = value;
            NotifyPropertyChanged("Sensitivity");
        }
    }
    public string CalibrationType
    {
        get
        {
            return Transducer.CalibrationType;
        }
        // Unlike Offset and Sensitivity, this setter raises no PropertyChanged, so bound views are
        // not told of the change.
        set
        {
            Transducer.CalibrationType = value;
        }
    }
    public string InputMode
    {
        // A fresh CNetTransducer is built only to reach its Translate method; the value translated
        // comes from the wrapped Transducer.
        get { return new CNetTransducer().Translate((long)Transducer.InputMode, typeof(ELSAVIO.Common.Enums.InputMode)); }
        set
        {
            // Matching is exact and case-sensitive; any other text, including null or a different
            // casing such as "icp", stores INPUTMODE_UNKNOWN rather than keeping the old mode.
            switch (value)
            {
                case "200 V Microphone":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_200VMICROPHONE;
                    break;
                case "Charge":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_CHARGE;
                    break;
                case "ICP":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_ICP;
                    break;
                case "Microphone":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_MICROPHONE;
                    break;
                case "Strain":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_STRAIN;
                    break;
                case "Tacho":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_TACHO;
                    break;
                case "Temperature":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_TEMPERATURE;
                    break;
                case "Voltage":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_VOLTAGE;
                    break;
                case "Bridge":
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_BRIDGE;
                    break;
                default:
                    Transducer.InputMode = ELSAVIO.Common.Enums.InputMode.INPUTMODE_UNKNOWN;
                    break;
            }
            NotifyPropertyChanged("InputMode");
        }
    }
    public ELSAVIO.Common.Enums.InputMode InputModeEnumValue
    {
        get
        {
            return Transducer.InputMode;
        }
    }


    /// <summary>
    /// The coupling picks "AC" or "DC", and ACQ_DIFFERENTIAL adds "Flt" while any other
    /// Differential value adds "Gnd"; e.g. COUPLING_DC with ACQ_SINGLE_ENDED gives "DC Gnd".
    /// </summary>
    public string Coupling
    {
        get
        {
            switch (InputChannel.Coupling)
            {
                case ELSAVIO.Common.Enums.Coupling.COUPLING_AC:
                    if (InputChannel.Differential == ELSAVIO.Common.Enums.Differential.ACQ_DIFFERENTIAL) return "AC Flt";
                    else return "AC Gnd";
                case ELSAVIO.Common.Enums.Coupling.COUPLING_DC:
                    if (InputChannel.Differential == ELSAVIO.Common.Enums.Differential.ACQ_DIFFERENTIAL) return "DC Flt";
                    else return "DC Gnd";
                case ELSAVIO.Common.Enums.Coupling.COUPLING_UNKNOWN:
                    return string.Empty;
            }
            // Reached for coupling values outside the three cases, giving the same empty text as
            // COUPLING_UNKNOWN.
            return string.Empty;
        }
        set
        {
            // Only the four labels the getter produces are accepted; any other text leaves both
            // Coupling and Differential unchanged, and no PropertyChanged is raised in any case.
            switch (value)
            {
                case "AC Flt":
                    InputChannel.Coupling = ELSAVIO.Common.Enums.Coupling.COUPLING_AC;
                    InputChannel.Differential = ELSAVIO.Common.Enums.Differential.ACQ_DIFFERENTIAL;
                    break;
                case "DC Flt":
                    InputChannel.Coupling = ELSAVIO.Common.Enums.Coupling.COUPLING_DC;
                    InputChannel.Differential = ELSAVIO.Common.Enums.Differential.ACQ_DIFFERENTIAL;
                    break;
                case "AC Gnd":
                    InputChannel.Coupling = ELSAVIO.Common.Enums.Coupling.COUPLING_AC;
                    InputChannel.Differential = ELSAVIO.Common.Enums.Differential.ACQ_SINGLE_ENDED;
                    break;
                case "DC Gnd":
                    InputChannel.Coupling = ELSAVIO.Common.Enums.Coupling.COUPLING_DC;
                    InputChannel.Differential = ELSAVIO.Common.Enums.Differential.ACQ_SINGLE_ENDED;
                    break;
            }
        }
    }

    public string Model
    {
        get
        {
            return Transducer.Model;
        }
    }

    public string SerialNumber
    {
        get
        {
            return Transducer.SerialNumber;
        }
    }
    #endregion

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Raises PropertyChanged with this wrapper as sender; with no subscribers nothing happens.
    /// </summary>
    protected void NotifyPropertyChanged(string info)
    {
        if (PropertyChanged != null)
        {
            PropertyChanged(this, new PropertyChangedEventArgs(info));
        }
    }

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    #region Tacho

    public string TachoMaster
    {
        get
        {
            // "Master" needs both the tacho usage to be CHANNEL_ACTIVE and the master flag set; an
            // active non-master channel and an inactive channel both show "Off".
            if (InputChannel.Tacho == ELSAVIO.Common.Enums.netChannelUsage.CHANNEL_ACTIVE && InputChannel.TachoMaster)
                return "Master";
            return "Off";
        }
    }

    /// <summary>
    /// The tacho setters pass values straight to the channel and raise no notification.
    /// </summary>
    public float TachoPulses
    {
        get { return InputChannel.TachoPulses; }
        set
        {
            InputChannel.TachoPulses = value;
        }
    }

    public float TachoLevel
    {
        get { return InputChannel.TachoLevel; }
        set
        {
            InputChannel.TachoLevel = value;
        }
    }

    /// <summary>
    /// Maps to the channel's Hysteresis member.
    /// </summary>
    public float TachoHysteresis
    {
        get { return InputChannel.Hysteresis; }
        set
        {
            InputChannel.Hysteresis = value;
        }
    }

    public string TachoUnit
    {
        get { return InputChannel.TachoUnit; }
    }

    #endregion

    #region Strain

    public string Comment
    {
        get
        {
            return Transducer.Comment;
        }
    }

    public float BridgeExcitation
    {
        get
        {
            return InputChannel.BridgeExcitation;
        }
    }

    #endregion

    #region RT Params

    public float PreGain
    {
        get { return InputChannel.PreGain; }
    }

    public float Range
    {
        get { return InputChannel.Range; }
    }

    public string InputWeighting
    {
        get { return InputChannel.Translate((long)InputChannel.InputWeighting, typeof(ELSAVIO.Common.Enums.InputWeighting)); }
    }

    /// <summary>
    /// Returns the transducer's Comment, the same value the Comment property gives.
    /// </summary>
    public string Module
    {
        get { return Transducer.Comment; }
    }

    #endregion

    /// <summary>
    /// Plain auto-properties for identity and the parent link; none of them raise PropertyChanged.
    /// </summary>
    public string UniqueId { get; set; }

    public string Prefix { get; set; }

    public string Id { get; set; }

    public INetBusinessObjectBase Parent { get; set; }
}
