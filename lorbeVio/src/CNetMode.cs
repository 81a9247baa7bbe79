/*
 * Holds one vibration mode (frequency, damping ratio, phase and complexity indicators, a complex
 * modal constant) with four lists of CNetModeCoeff coefficients, and moves it between memory, a
 * SQLite project database and XML files. Database rows come in through the DataRow constructor and
 * InitDataRow. ToDataRow fills a row's columns, and CommitToDatabase commits the mode row before
 * the coefficient tables. File storage has two levels: Save writes an index file naming a separate
 * data file produced by SaveXmlFormat, and Load reads the index and passes each named file to
 * LoadXmlFormat. Most setters mark the object Modified, and a reflective property table, built
 * once and cached, exposes public properties by position or name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Linq;
using System.Reflection;
using System.Data;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using System.Data.SQLite;
using System.Globalization;

namespace lorbeVio
{
	/// <summary>
	/// AutoDual has COM generate a dual interface from the public members, so adding, removing or
	/// reordering public members changes what COM clients bind to; the fixed Guid keeps the class
	/// identity the same across builds.
	/// </summary>
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[GuidAttribute("83076C3A-D30C-4bed-80D6-A24C475ADCDE")]
	[ComVisible(true)]
	public class CNetMode : CNetBusinessObjectBase, INetDatabaseRowBusinessObject
	{
		#region private fields

        /// <summary>
        /// Storage format number with three uses: the fallback when a row has no version value, the
        /// value the VersionNumber getter substitutes for 0, and the value ToDataRow writes to the
        /// version column whatever VersionNumber holds.
        /// </summary>
        internal const int STORAGE_MODE_VERSION1 = 20131115;

        /// <summary>
        /// Zero means not yet set; the VersionNumber getter replaces it with STORAGE_MODE_VERSION1
        /// on the first read.
        /// </summary>
        private int versionNumber;
		private string workspaceName;
		private string name;
		private string description;
		private float frequencyHz;
		private float dampingFactor;
		private ELSAVIO.Common.Enums.netModeType type;
		private ELSAVIO.Common.Enums.netModeMethod method;
		private float modalPhaseCollinearity;
		private float meanPhaseDeviation;
		private float modeOvercomplexityValue;
		private float mif;
		private float modalAReal;
		private float modalAImag;
		private string softwareRevision;
		private DateTime measTime;
		private string originWorkspace;
		private int setNumber;
		private long flags;
        private string groupName;
        private string groupId;
        /// <summary>
        /// Explicit group tag; while it is null or empty, GroupTag falls back to a tag derived from
        /// Name.
        /// </summary>
        private string groupTag;
        /// <summary>
        /// Names left out of the table InitializeProperties builds, so Properties and Property(...)
        /// do not expose the coefficient lists, identity, parent or database plumbing through that
        /// table.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>() { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified",
                                                        "Shape", "Participation", "OriginShape", "OriginParticipation",
                                                        "Parent", "Id", "Properties", "Prefix", "UniqueId" };
        /// <summary>
        /// Name-to-PropertyInfo cache for the reflective accessors; null until InitializeProperties
        /// fills it or SetProperties replaces it.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;
        /// <summary>
        /// Source row for the DataRow constructor; it stays null for modes built any other way, and
        /// then GetDataRowFieldValue just returns its default.
        /// </summary>
        private DataRow _dr = null;
		#endregion

		#region public members

		/// <summary>
		/// The four coefficient lists are created by Init with this mode as parent. Init, Clone and
		/// the list setters replace them wholesale, so any call to Load or LoadXmlFormat discards
		/// the coefficients held before.
		/// </summary>
		private ParentedBindingList<CNetModeCoeff> _Shape;
		private ParentedBindingList<CNetModeCoeff> _Participation;
		private ParentedBindingList<CNetModeCoeff> _OriginShape;
		private ParentedBindingList<CNetModeCoeff> _OriginParticipation;
		#endregion

		public CNetMode()
		{
            // A new mode gets its defaults and a freshly generated Id from Init, not from any
            // database row.
            Init();
        }

		/// <summary>
		/// Resets the mode to defaults: name "Mode", unknown type and method, four empty lists
		/// owned by this mode, and a new Id. Load and LoadXmlFormat call it too, so loading also
		/// replaces the Id. Fields not set here, such as frequency, description or group name, keep
		/// their previous values on a reused object until something overwrites them.
		/// </summary>
		private void Init()
		{
            // Modified is cleared first; the property setters that follow assign it again.
            Modified = false;
            Name = "Mode";
            Type = ELSAVIO.Common.Enums.netModeType.MTYPE_UNKNOWN;
            Method = ELSAVIO.Common.Enums.netModeMethod.MMETHOD_UNKNOWN;
            _Shape = new ParentedBindingList<CNetModeCoeff>(this);
            _Participation = new ParentedBindingList<CNetModeCoeff>(this);
            _OriginShape = new ParentedBindingList<CNetModeCoeff>(this);
            _OriginParticipation = new ParentedBindingList<CNetModeCoeff>(this);
            Id = ELSAVIO.Common.DBHelper.CreateNewId();
        }

        /// <summary>
        /// creates a business object entity from a database row
        /// </summary>
        /// <param name="dr"></param>
		public CNetMode(DataRow dr)
		{
            // Any exception while reading the row is logged and swallowed, so the caller always
            // gets an object, possibly with only some fields taken from the row.
            try
            {
                // The row has to be stored before InitDataRow runs, because GetDataRowFieldValue
                // reads from _dr.
                _dr = dr;
                InitDataRow();    
            }
            catch(Exception e)
            {
                Logger.Error(e);
            }
		}

        /// <summary>
        /// Calls Init first, whose generated Id the row's Id then overwrites, and copies the
        /// columns in order inside one try block. The first conversion that throws ends the copy,
        /// so every field after it keeps the value Init left. For example, a DBNull in the Damping
        /// column leaves Type through GroupName unread.
        /// </summary>
        private void InitDataRow()
        {
            try
            {
                Init();

                // A row without a version value falls back to STORAGE_MODE_VERSION1 rather than 0.
                VersionNumber = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(_dr, ModesColumns._VersionNumber.ToString(), STORAGE_MODE_VERSION1));
                // If the wrapper returns null for the Id, Convert.ToString turns it into an empty
                // string, replacing the Id Init generated.
                Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, ModesColumns._Id.ToString(), null));
                // A column missing from the row makes the local helper log the error and return
                // null, which Convert.ToString maps to an empty string.
                Name = Convert.ToString(GetDataRowFieldValue(ModesColumns._Name.ToString(), null));
                Description = Convert.ToString(GetDataRowFieldValue(ModesColumns._Description.ToString(), null));
                // Convert.ToSingle(null) yields 0, so a missing column gives 0 here, while a
                // DBNull value throws and stops the rest of the copy.
                Frequency = Convert.ToSingle(GetDataRowFieldValue(ModesColumns._Frequency.ToString(), null));
                Damping = Convert.ToSingle(GetDataRowFieldValue(ModesColumns._Damping.ToString(), null));

                // Type is converted to int before the enum cast. Method is cast straight from the
                // column object, so that boxed value must already be the enum or its underlying
                // integer type for the unboxing cast to succeed.
                Type = (ELSAVIO.Common.Enums.netModeType)Convert.ToInt32(GetDataRowFieldValue(ModesColumns._Type.ToString(), null));
                Method = (ELSAVIO.Common.Enums.netModeMethod)GetDataRowFieldValue(ModesColumns._Method.ToString(), null);
                ModalPhaseCollinearity = Convert.ToSingle(GetDataRowFieldValue(ModesColumns._ModalPhaseCollinearity.ToString(), null));
                MeanPhaseDeviation = Convert.ToSingle(GetDataRowFieldValue(ModesColumns._MeanPhaseDeviation.ToString(), null));
                ModeOvercomplexityValue = Convert.ToSingle(GetDataRowFieldValue(ModesColumns._ModeOvercomplexityValue.ToString(), null));
                Mif = Convert.ToSingle(GetDataRowFieldValue(ModesColumns._Mif.ToString(), null));
                ModalAreal = Convert.ToSingle(GetDataRowFieldValue(ModesColumns._ModalAreal.ToString(), null));
                ModalAimag = Convert.ToSingle(GetDataRowFieldValue(ModesColumns._ModalAimag.ToString(), null));
                // MeasTime is kept as ISO text, the same form ToDataRow produces with
                // ConvertDateTimeToIsoString.
                MeasTime = CNetDateTime.ConvertIsoStringToDateTime(Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, ModesColumns._MeasTime.ToString(), null)));
                OriginWorkspace = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, ModesColumns._OriginWorkspace.ToString(), null));
                SetNumber = Convert.ToInt32(GetDataRowFieldValue(ModesColumns._SetNumber.ToString(), null));
                // Flags is read here, but ToDataRow writes DBH.FlagsDefaultValue to this column
                // rather than this value.
                Flags = Convert.ToInt64(GetDataRowFieldValue(ModesColumns._Flags.ToString(), null));

                // Only GroupName comes back from the row. GroupId and GroupTag are not read, so
                // after a database load GroupTag is derived from Name.
                GroupName = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, ModesColumns._GroupName.ToString(), null));
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

		/// <summary>
		/// searches for a column after its name in a datarow and returns the value 
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="defValue"></param>
		/// <returns></returns>
		private object GetDataRowFieldValue(string propertyName, object defValue = null)
		{
			// Returns defValue when no row is attached or when the lookup throws, as it does for a
			// column name the row's table lacks. A present column holding a database null comes
			// back as DBNull.Value, not as defValue.
			try
			{
				if(_dr == null)
					return defValue;

				return _dr[propertyName];
			}
			catch(Exception e)
			{
				Logger.Error(e);
				return defValue;
			}
		}

        #region INetBusinessObjectBase

        public override string Id 
        { 
            get { return base.Id; } 
            // Every assignment marks the mode modified, including the fresh Ids that Init, Clone
            // and an Export in ToDataRow assign.
            set 
            { 
                base.Id = value; 
                Modified = true; 
            } 
        }

		#endregion

		#region public properties

		public string Name
		{
			get { return name; }
			set 
			{ 
				name = value;
				Modified = true;
			}
		}

		public long NameId
		{
			// Always reports 2 and ignores assignments; ToDataRow writes this constant into the
			// NameId column.
			get { return 2L; }
			set {  }
		}

        public string GroupName
        {
            get { return groupName; }
            set
            {
                groupName = value;
                Modified = true;
            }
        }

        public string GroupId
        {
            get { return groupId; }
            set
            {
                groupId = value;
                Modified = true;
            }
        }

		public string GroupTag
		{
			// Returns the explicit tag when one is set, otherwise a tag computed from Name on
			// every read. The computed tag is never stored, so it follows later renames.
			get
			{
				return this.TryGetGroupTag();
			}
			set
			{
                groupTag = value;
				Modified = true;
			}
		}

		internal string TryGetGroupTag()
		{
			// An empty string counts as unset, just like null.
			if(!string.IsNullOrEmpty(groupTag))
			{
				return groupTag;
			}

			return this.CreateGroupFromNameOrDefault(this.Name);
		}

		internal string CreateGroupFromNameOrDefault(string modeName)
		{
			// Splits the name at both parentheses and scans the pieces from the end for the last
			// one that parses as an integer, defaulting to 1. For "Mode (3)" the pieces are "Mode
			// ", "3" and "": the empty last piece fails, "3" parses, and the result is "Group
			// (3)". modeName must not be null, because Split is called on it.
			string[] splittedName = modeName.Split(new char[] { '(', ')' });
            int groupNumber = 1;
            // A name without any parenthesis gives a single piece, so the number stays 1; "Mode"
            // yields "Group (1)".
            if (splittedName.Length > 1)
			{ 
                for (int i = splittedName.Length - 1; i >= 0; i--)
			    {
                    // int.TryParse accepts surrounding whitespace and a sign, so "( 4 )" yields 4
                    // and "(-2)" yields -2; with "A (2) B (5)" the scan from the end stops at 5.
                    if(int.TryParse(splittedName[i], out groupNumber) == true)
                    {
                        break;
                    }

                    // TryParse writes 0 into groupNumber on failure, so it is set back to 1 here;
                    // when no piece parses, the last pass leaves 1.
                    groupNumber = 1;			    
                }
            }

            // The tag always has the form "Group (n)", so every name maps to some group, and names
            // without a number share "Group (1)".
            string newTag = string.Format("Group ({0})", groupNumber);

            return newTag;
		}

		/// <summary>
		/// DO NOT USE !!! // Only for Database - Do not change !!!
		/// </summary>
		public int VersionNumber
		{
			get
			{
                // Assigns through the setter rather than the field, so the first read of an unset
                // version also marks the mode modified.
                if (versionNumber == 0)
                    VersionNumber = STORAGE_MODE_VERSION1;

				return versionNumber;
			}
			set
			{
				versionNumber = value;
				Modified = true;
			}
		}

		/// <summary>
		/// it seems that this variable has no use...why is it needed?!
		/// targetvalue for this variable is the CNetWorkspace.cs-Id as guiid
		/// </summary>
        public string WorkspaceId
        {
            // Derived from the parent's Id, or an empty string without a parent. Assignments are
            // ignored, so the WorkspaceId column ToDataRow writes always reflects the current
            // parent.
            get { if (Parent == null)  return ""; else return Parent.Id; }
            set { }
        }

        /// <summary>
        /// stores the (defining) name of the workspace belongs to
        /// </summary>
        public string WorkspaceName
		{
			get 
            { 
                return workspaceName; 
            }
			set 
			{ 
				workspaceName = value;
				Modified = true;
			}
		}

		public string Description
		{
			get { return description; }
			set 
			{ 
				description = value;
				Modified = true;
			}
		}

		public long Flags
		{
			get { return flags; }
			set 
			{ 
				flags = value;
			}
		}

        public float Frequency
		{
			get { return frequencyHz; }
			set 
			{ 
				frequencyHz = value;
				Modified = true;
			}
		}  

		public float Damping
		{
			get { return dampingFactor; }
			set 
			{ 
				dampingFactor= value;
				Modified = true;
			}
		}

		/// <summary>
		/// <para>convert property</para>
		/// <para>return:</para>
		/// <para>value of modal parameter damping (dampingFactor) and eigenfrequency (frequencyHz) as a complex value</para>
		/// </summary>
		public Complex Lambda
		{
			// Builds the complex pole from damping ratio ζ and frequency f as −ζ·2πf +
			// i·√(1−ζ²)·2πf. For f = 10 and ζ = 0.1 this is about −6.283 + 62.52i. A damping above
			// 1 makes the square root NaN.
			get { return new Complex(-Damping * 2 * Math.PI * Frequency, Math.Sqrt(1 - Math.Pow(Damping, 2)) * Frequency * 2 * Math.PI); }
			set
			{
				// Frequency is the imaginary part divided by 2π, and damping is −Re/|λ|. Feeding
				// back the value above gives Damping 0.1 and Frequency about 9.95, because the
				// imaginary part carries the √(1−ζ²) factor. A zero λ divides by a zero magnitude
				// and yields NaN damping.
				Frequency = Convert.ToSingle(value.Imaginary / 2 / Math.PI);
				Damping = Convert.ToSingle(-value.Real / value.Magnitude);
				Modified = true;
			}
		}

		/// <summary>
		/// type of current vibration mode
		/// </summary>
		public ELSAVIO.Common.Enums.netModeType Type
		{
			get { return type; }
			set 
			{ 
				type = value;
				Modified = true;
			}
		}

		/// <summary>
		/// method of the curve fit for current vibration mode
		/// </summary>
		public ELSAVIO.Common.Enums.netModeMethod Method
		{
			get { return method; }
			set 
			{ 
				method = value;
				Modified = true;
			}
		}

        public float ModalPhaseCollinearity
		{
			get { return modalPhaseCollinearity; }
			set 
			{ 
				modalPhaseCollinearity = value;
				Modified = true;
			}
		}

		public float MeanPhaseDeviation
		{
			get { return meanPhaseDeviation; }
			set 
			{ 
				meanPhaseDeviation = value;
				Modified = true;
			}
		}

        public float ModeOvercomplexityValue
		{
			get { return modeOvercomplexityValue; }
			set 
			{ 
				modeOvercomplexityValue = value;
				Modified = true;
			}
		}
 
		public float Mif
		{
			get { return mif; }
			set 
			{ 
				mif = value;
				Modified = true;
			}
		}

		/// <summary>
		/// Get Set Property for modal constant A, real part
		/// </summary>
        public float ModalAreal
		{
			get { return modalAReal; }
			set 
			{ 
				modalAReal = value;
				Modified = true;
			}
		}

		/// <summary>
		/// Get Set Property for modal constant A, imaginary part
		/// </summary>
        public float ModalAimag
		{
			get { return modalAImag; }
			set 
			{ 
				modalAImag = value;
				Modified = true;
			}
		}

		/// <summary>
		/// Get Set Convert-Property to get of the complex value of the modal constant A
		/// modalAReal and modalAImag
		/// </summary>
		public Complex ModalA 
		{
            // Both stored floats are widened to double; the Complex carries only float precision.
            get { return new Complex(Convert.ToDouble(ModalAreal), Convert.ToDouble(ModalAimag)); }
			set
			{
				// Both parts are narrowed to float, so values beyond float range become infinity
				// and precision drops to about seven significant digits.
				ModalAreal = Convert.ToSingle(value.Real);
				modalAImag = Convert.ToSingle(value.Imaginary);
				Modified = true;
			}
		}

		/// <summary>
		/// Get Set Convert-Property to get of the complex value of the modal scale factor
		/// </summary>
		public Complex ScaleFactor
		{
			get 
            { 
                // Reciprocal of the modal constant: for A = 1 + 1i the result is 0.5 − 0.5i.
                // Complex.Reciprocal returns zero for a zero A rather than an infinite value.
                return Complex.Reciprocal(ModalA); 
            }
		}

        /// <summary>
        /// specifies this atomic measurement object as an atom of a measurement set
        /// </summary>
		public int SetNumber
		{
			get { return setNumber; }
			set 
			{ 
				setNumber = value;
				Modified = true;
			}
		}

		public DateTime MeasTime
		{
			get { return measTime; }
			set 
            {
                measTime = value; 
                Modified = true; 
            }
		}

		/// <summary>
		/// Defines the originator workspace (filename) of this mode.
        /// </summary>
		public string OriginWorkspace
		{
			get { return originWorkspace; }
			set 
			{ 
				originWorkspace = value;
				Modified = true;
			}
		}

		/// <summary>
		/// Not used yet.
		/// </summary>
		public string SoftwareRevision
		{
			get { return softwareRevision; }
			set 
			{
				softwareRevision = value;
				Modified = true;
			}
		}

		/// <summary>
		/// displacement (coefficient) at a measurement location
		/// </summary>
        public ParentedBindingList<CNetModeCoeff> Shape
        {
            get { return _Shape; }
            // The list is stored as given; its parent and its items' Parent values are not
            // adjusted here.
            set{_Shape = value;}
        }

		/// <summary>
		/// Participation weighting list of this mode
		/// </summary>
        public ParentedBindingList<CNetModeCoeff> Participation
        {
            get { return _Participation; }
            set { _Participation = value; }
        }

		/// <summary>
		///  the original!!! displacement (coefficient) at a measurement location before curvature fitting
		/// </summary>
        public ParentedBindingList<CNetModeCoeff> OriginShape
        {
            get { return _OriginShape; }
            set { _OriginShape = value; }
        }

		/// <summary>
		/// the original!!! Participation weighting list of this mode before curvature fitting
		/// </summary>
        public ParentedBindingList<CNetModeCoeff> OriginParticipation
        {
            get { return _OriginParticipation; }
            set { _OriginParticipation = value; }
        }

		#endregion

		#region public methods

        public string Translate(long t, Type PropType)
		{
			// Both overloads hand off to EnumTranslate; the string overload narrows its result to
			// int.
			return ELSAVIO.Common.Enums.EnumTranslate.Translate(t, PropType);
		}

        public int Translate(string t, Type PropType)
		{
			return (int)ELSAVIO.Common.Enums.EnumTranslate.Translate(t, PropType);
		}

        public string Clip(string strFormat)
		{
			return "";
		}

        public bool Copy(CNetMode Input)
		{
			return true;
		}

        /// <summary>
        /// Clone
        /// </summary>
        /// <returns></returns>
		public CNetMode Clone()
		{
			// Starts from the base class clone, then marks the copy as new and gives it its own
			// Id.
			CNetMode mode = base.Clone<CNetMode>();

			mode.IsNew = true;
			mode.Id = ELSAVIO.Common.DBHelper.CreateNewId();

			// Replacing the four lists keeps the copy from sharing any list references the base
			// clone carried over; each new list has the copy as parent.
			mode.Shape = new ParentedBindingList<CNetModeCoeff>(mode);
			mode.Participation = new ParentedBindingList<CNetModeCoeff>(mode);
			mode.OriginShape = new ParentedBindingList<CNetModeCoeff>(mode);
			mode.OriginParticipation = new ParentedBindingList<CNetModeCoeff>(mode);

			// Each coefficient is added as the result of CNetModeCoeff.Clone, in list order, so
			// the copy's lists keep the same sequence.
			foreach (CNetModeCoeff netModeCoeff in _Shape)
				mode.Shape.Add(netModeCoeff.Clone());

			foreach (CNetModeCoeff netModeCoeff in _Participation)
				mode.Participation.Add(netModeCoeff.Clone());

			foreach (CNetModeCoeff netModeCoeff in _OriginShape)
				mode.OriginShape.Add(netModeCoeff.Clone());

			foreach (CNetModeCoeff netModeCoeff in _OriginParticipation)
				mode.OriginParticipation.Add(netModeCoeff.Clone());

			return mode;
		}

		#endregion 

        #region INetBusinessObjectBase

        public string[] Properties
        {
            get
            {
                // The table is built on first use. Key order is the dictionary's enumeration
                // order, which Property(int) also uses for positions.
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// setter for properties dictionary
        /// </summary>
        /// <param name="dictionary"></param>
        public void SetProperties(Dictionary<string, PropertyInfo> dictionary)
        {
            // A table set here skips the forbidden-name filter, and passing null makes the next
            // access rebuild the table through reflection.
            _Properties = dictionary;
        }

        /// <summary>
        /// getter for properties dictionary
        /// </summary>
        /// <returns>dictionary of properties</returns>
        public Dictionary<string, PropertyInfo> GetProperties()
        {
            // Returns the cached table as it is, which is null until something has built or set
            // it; unlike Properties, this does not build it.
            return _Properties;
        }
        
        /// <summary>
        /// returns a property object
        /// </summary>
        /// <param name="Index">as a int-value or a string-value</param>
        /// <returns></returns>
        public INetProperty Property(object Index)
        {
            // Finds a property wrapper by position or by name. Only a boxed int counts as a
            // position and only a string as a name. Any other type, such as a long 3L, returns
            // null, as does a position outside 0 to Count−1.
            CNetProperty netProperty = null;
            int index = 0;
            string property = "";
            Type intType = typeof(int);
            Type stringType = typeof(string);

            InitializeProperties();

            if (_Properties == null)
            {
                return netProperty;
            }

            if (Index == null) return null;

            Type type = Index.GetType();
            if(type.Equals(intType))
            {
                index = Convert.ToInt32(Index);

                if(0 <= index && index < _Properties.Count)
                {
                    PropertyInfo property1 = _Properties.Values.ElementAt(index);
                    netProperty = new CNetProperty(property1, this);
                }
            }
            else if (type.Equals(stringType))
            {
                property = (string)Index;
                // The dictionary indexer throws KeyNotFoundException for an unknown or excluded
                // name such as "Shape" instead of returning null.
                PropertyInfo property1 = _Properties[property];
                netProperty = new CNetProperty(property1, this);
            }
            return netProperty;
        }

        private void InitializeProperties()
        {
            // Builds the table once; later calls return at once while the cache is set. The table
            // takes every public property that reflection reports for CNetMode, inherited ones
            // included, except the forbidden names.
            PropertyInfo[] propInfo = null;
            if (_Properties != null)
                return;

            propInfo = typeof (CNetMode).GetProperties();
            if (propInfo == null)
                return; 

            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo info in propInfo)
            {
                if (!_ForbiddenPublicProperties.Contains(info.Name))
                {
                    _Properties.Add(info.Name, info);
                }
            } //foreach
        }

        /// <summary>
        /// load a mode from a textfile
        /// </summary>
        /// <param name="strFilename"> textfile with mode properties as string</param>
        /// <returns>false if an error occurs</returns>
		public bool Load(string strFilename)
		{
			// Reads an index file of the form Save writes,
			// <Modes><Mode><File>path</File></Mode></Modes>, and loads each named data file
			// through LoadXmlFormat; the Version element is not read. An empty name or a missing
			// index file returns false before the mode is reset.
			bool Success = false;
			XDocument xDoc =  null;
			string strFile = "";

			if (strFilename == "")
				return Success;

            if (File.Exists(strFilename) == true)
                xDoc = XDocument.Load(strFilename);
            else
                return Success;

			// Init runs before any data file is read, and LoadXmlFormat runs it again for each
			// file, so with several Mode entries only the last file's values and coefficients
			// remain.
			this.Init();

			IEnumerable<XElement> modes =
				from iMode in xDoc.Descendants("Mode")
				select iMode;

			foreach (XElement mode in modes)
			{
				// A Mode element without a File child throws NullReferenceException, which Load
				// does not catch. A data file that fails to load stops the loop and returns false,
				// leaving the mode reset.
				strFile = mode.Element("File").Value;
                if (LoadXmlFormat(strFile) != true) 
                    return Success;
			}
			Success = true;

			return Success;
		}

        /// <summary>
        /// load a mode from a textfile
        /// </summary>
        /// <param name="strFilename">textfile with mode properties as string</param>
        /// <returns></returns>
        private bool LoadXmlFormat(string strFilename)
        {
            // Reads a data file in the layout SaveXmlFormat writes. Every expected child element
            // must exist, since .Value is read without null checks, and the enum and float parsing
            // throws on bad text; none of these exceptions are caught here.
            bool Success = false;
            XDocument xDoc = null;

            if (strFilename == "")
            {
                Success = false;
                return Success;
            }

            if (File.Exists(strFilename) == true)
            {
                xDoc = XDocument.Load(strFilename);
            }
            else
                return false;

            // The reset happens only after the file is known to exist, so an empty name or a
            // missing file leaves the mode as it was.
            this.Init();

            IEnumerable<XElement> modes =
                from iMode in xDoc.Descendants("Mode")
                select iMode;

            // Each Mode element overwrites the scalar fields but appends its coefficients to the
            // lists, so a file with two Mode elements ends with the second mode's values and the
            // coefficients of both.
            foreach (XElement modeItem in modes)
            {
                #region get Mode properties

                Name = modeItem.Element("Name").Value;
                Description = modeItem.Element("Description").Value;
                // Floats are parsed in invariant form, matching how SaveXmlFormat writes them
                // through XElement.
                Frequency = Single.Parse(modeItem.Element("Frequency").Value, CultureInfo.InvariantCulture);
                Damping = Single.Parse(modeItem.Element("Damping").Value, CultureInfo.InvariantCulture);

                // Type and Method are read as the enum names SaveXmlFormat writes; numeric values
                // are accepted as well.
                Type = (ELSAVIO.Common.Enums.netModeType)Enum.Parse(typeof(ELSAVIO.Common.Enums.netModeType), modeItem.Element("Type").Value);
                Method = (ELSAVIO.Common.Enums.netModeMethod)Enum.Parse(typeof(ELSAVIO.Common.Enums.netModeMethod), modeItem.Element("Method").Value);
                ModalPhaseCollinearity = Single.Parse(modeItem.Element("ModalPhaseCollinearity").Value, CultureInfo.InvariantCulture);
                MeanPhaseDeviation = Single.Parse(modeItem.Element("MeanPhaseDeviation").Value, CultureInfo.InvariantCulture);
                ModeOvercomplexityValue = Single.Parse(modeItem.Element("ModeOvercomplexityValue").Value, CultureInfo.InvariantCulture);
                Mif = Single.Parse(modeItem.Element("Mif").Value, CultureInfo.InvariantCulture);
                ModalAreal = Single.Parse(modeItem.Element("ModalAReal").Value, CultureInfo.InvariantCulture);
                ModalAimag = Single.Parse(modeItem.Element("ModalAImag").Value, CultureInfo.InvariantCulture);
                #endregion

                #region shape
                // get all Shape node of xml-file
                IEnumerable<XElement> shapes =
                    from ishape in modeItem.Descendants("Shape")
                    select ishape;

                // computing the every Shape xml-subnode und store the values in a list 
                if (shapes != null)
                {
                    // Descendants matches Shape elements at any depth below the Mode element, so
                    // the Shapes wrapper SaveXmlFormat writes is passed over and only its Shape
                    // children are read. Real and Imag are parsed as float and then widened into
                    // the Complex value.
                    foreach (XElement shape in shapes)
                    {
                        CNetModeCoeff newShape = new CNetModeCoeff();
                        if (newShape != null)
                        {
                            // set object-properties
                            newShape.Component = shape.Element("Component").Value;
                            newShape.Node = shape.Element("Node").Value;
                            // Direction is read as the enum name that SaveXmlFormat writes.
                            newShape.Direction = (ELSAVIO.Common.Enums.netDirection)Enum.Parse(typeof(ELSAVIO.Common.Enums.netDirection), shape.Element("Direction").Value);
                            newShape.Value = new Complex(float.Parse(shape.Element("Real").Value, CultureInfo.InvariantCulture), float.Parse(shape.Element("Imag").Value, CultureInfo.InvariantCulture));

                            // adding one object to list 
                            this.Shape.Add(newShape);
                            // Each coefficient is given this mode as Parent after it joins the
                            // list.
                            newShape.Parent = this;
                            newShape = null;
                        }
                    }
                }
                #endregion

                #region Participation
                // get all Participation node of xml-file
                IEnumerable<XElement> participations =
                    from iParticipation in modeItem.Descendants("Participation")
                    select iParticipation;

                // computing the every Participation xml-subnode und store the values in a list 
                if (participations != null)
                {
                    // Element names are matched exactly, so Participation and OriginParticipation
                    // entries never end up in each other's list.
                    foreach (XElement participation in participations)
                    {
                        CNetModeCoeff newParticipation = new CNetModeCoeff();
                        if (newParticipation != null)
                        {
                            // set object-properties
                            newParticipation.Component = participation.Element("Component").Value;
                            newParticipation.Node = participation.Element("Node").Value;
                            newParticipation.Direction = (ELSAVIO.Common.Enums.netDirection)Enum.Parse(typeof(ELSAVIO.Common.Enums.netDirection), participation.Element("Direction").Value);
                            newParticipation.Value = new Complex(float.Parse(participation.Element("Real").Value, CultureInfo.InvariantCulture), float.Parse(participation.Element("Imag").Value, CultureInfo.InvariantCulture));

                            // adding one object to list 
                            this.Participation.Add(newParticipation);
                            newParticipation.Parent = this;
                            newParticipation = null;
                        }
                    }
                }
                #endregion

                #region OriginShape
                // get all OriginShape node of xml-file
                IEnumerable<XElement> originShapes =
                    from iOriginShape in modeItem.Descendants("OriginShape")
                    select iOriginShape;

                // computing the every OriginShape xml-subnode und store the values in a list 
                if (originShapes != null)
                {
                    // Likewise the exact name keeps OriginShape elements out of the earlier Shape
                    // query, and Shape elements out of this one.
                    foreach (XElement originShape in originShapes)
                    {
                        CNetModeCoeff newOriginShape = new CNetModeCoeff();
                        if (newOriginShape != null)
                        {
                            // set object-properties
                            newOriginShape.Component = originShape.Element("Component").Value;
                            newOriginShape.Node = originShape.Element("Node").Value;
                            newOriginShape.Direction = (ELSAVIO.Common.Enums.netDirection)Enum.Parse(typeof(ELSAVIO.Common.Enums.netDirection), originShape.Element("Direction").Value);
                            newOriginShape.Value = new Complex(float.Parse(originShape.Element("Real").Value, CultureInfo.InvariantCulture), float.Parse(originShape.Element("Imag").Value, CultureInfo.InvariantCulture));

                            // adding one object to list 
                            this.OriginShape.Add(newOriginShape);
                            newOriginShape.Parent = this;
                            newOriginShape = null;
                        }
                    }
                }
                #endregion

                #region OriginParticipation
                // get all OriginParticipation node of xml-file
                IEnumerable<XElement> originParticipations =
                    from iOriginParticipation in modeItem.Descendants("OriginParticipation")
                    select iOriginParticipation;

                // computing the every OriginParticipation xml-subnode und store the values in a list 
                if (originParticipations != null)
                {
                    foreach (XElement originParticipation in originParticipations)
                    {
                        CNetModeCoeff newOriginParticipation = new CNetModeCoeff();
                        if (newOriginParticipation != null)
                        {
                            // set object-properties
                            newOriginParticipation.Component = originParticipation.Element("Component").Value;
                            newOriginParticipation.Node = originParticipation.Element("Node").Value;
                            newOriginParticipation.Direction = (ELSAVIO.Common.Enums.netDirection)Enum.Parse(typeof(ELSAVIO.Common.Enums.netDirection), originParticipation.Element("Direction").Value);
                            newOriginParticipation.Value = new Complex(float.Parse(originParticipation.Element("Real").Value, CultureInfo.InvariantCulture), float.Parse(originParticipation.Element("Imag").Value, CultureInfo.InvariantCulture));

                            // adding one object to list 
                            this.OriginParticipation.Add(newOriginParticipation);
                            newOriginParticipation.Parent = this;
                            newOriginParticipation = null;
                        }
                    }
                }
                #endregion

            } //foreach (XElement mode in modes)
            // This point is reached only when nothing threw. A file with no Mode element still
            // returns true, with the mode left as Init reset it.
            Success = true;

            return Success;
        }

        /// <summary>
        /// save mode properties into a file
        /// </summary>
        /// <param name="strFilename">name and path of the file for storing the informations</param>
        /// <returns>false if an error occurs</returns>
        public bool Save(string strFilename)
        {
            // Writes two files: a data file with a name from FileAssociation.GenerateDummyFilename
            // that holds the full mode via SaveXmlFormat, and the index at strFilename pointing to
            // it with the current VersionNumber. On failure the index file, and any data file
            // already recorded in strFiles, are deleted and false is returned.
            bool Success = false;
            StreamWriter objWriter = null;
            FileStream objFileStream = null;
            string strText = "";
            List<string> strFiles = new List<string>();
            string strFile = "";

            if (string.IsNullOrEmpty(strFilename))
                return Success;

            Success = true;
            try
            {
                using (objFileStream = File.Create(strFilename))
                {
                    using (objWriter = new StreamWriter(objFileStream))
                    {
                        strText = "<?xml version=\"1.0\"?>";
                        // The index is written as plain text lines rather than through an XML API;
                        // the extra newlines are whitespace that XDocument.Load in Load ignores.
                        objWriter.WriteLine(strText + "\n");

                        strText = "<Modes>\n";
                        objWriter.WriteLine(strText + "\n");

                        // The data file name is generated rather than derived from strFilename,
                        // and it goes into strFiles only after its index entry has been written.
                        strFile = FileAssociation.GenerateDummyFilename(".dat");
                        if (!SaveXmlFormat(strFile))
                        {
                            Success = false;
                        }

                        if (Success == true)
                        {
                            strText = "<Mode>\n";
                            objWriter.WriteLine(strText);

                            // Reading VersionNumber here can set it to STORAGE_MODE_VERSION1 and
                            // mark the mode modified.
                            strText = string.Format("<Version>{0}</Version>\n", VersionNumber);
                            objWriter.WriteLine(strText);

                            strText = string.Format("<File>{0}</File>\n", strFile);
                            objWriter.WriteLine(strText);

                            strText = "</Mode>\n";
                            objWriter.WriteLine(strText);

                            strFiles.Add(strFile);
                        }

                        strText = "</Modes>\n";
                        objWriter.WriteLine(strText);
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                Success = false;
            }

            // Cleanup runs after the using blocks have closed the index file, so that file can be
            // deleted.
            if (Success == false)
            {
                if (strFilename != "")
                {
                    if (File.Exists(strFilename) == true)
                        File.Delete(strFilename);
                }
                foreach (string strFile1 in strFiles)
                {
                    if (File.Exists(strFile1) == true)
                        File.Delete(strFile1);
                }
            }
            return Success;
        }

        /// <summary>
        /// saving all parameters from current mode into a xml-file
        /// <param name="strFilename">name with path for saving properties of current mode</param>
        /// </summary>
        public bool SaveXmlFormat(string strFilename)
        {
            // Builds the whole document in memory with LINQ to XML and writes it indented; an
            // empty name returns false without writing anything. XElement stores floats in
            // invariant form and enums by name, which is what LoadXmlFormat parses back.
            // Exceptions from creating or writing the file are not caught here, so Save's handler
            // sees them.
            bool Success = false;
            XElement oModes = null;
            XDocument oDoc = null;
            XmlTextWriter oWriter = null;

            if (!string.IsNullOrEmpty(strFilename))
            {
                // Each coefficient list sits in a plural wrapper element (Shapes, Participations,
                // OriginShapes, OriginParticipations) with one singular child per coefficient
                // holding Component, Node, Direction, Real and Imag.
                oModes = new XElement("Modes",

                                        new XElement("Mode",

                                            new XElement("Name", Name),                                       
                                            new XElement("Description", Description),
                                            new XElement("Frequency", Frequency),
                                            new XElement("Damping", Damping),
                                            new XElement("Type", Type),
                                            new XElement("Method", Method),
                                            new XElement("ModalPhaseCollinearity", ModalPhaseCollinearity),
                                            new XElement("MeanPhaseDeviation", MeanPhaseDeviation),
                                            new XElement("ModeOvercomplexityValue", ModeOvercomplexityValue),
                                            new XElement("Mif", Mif),
                                            new XElement("ModalAReal", ModalAreal),
                                            new XElement("ModalAImag", ModalAimag),

                                            new XElement("Shapes",
                                                            from uShape in Shape.ToList()
                                                            select new XElement("Shape",
                                                                                    new XElement("Component", uShape.Component),
                                                                                    new XElement("Node", uShape.Node),
                                                                                    new XElement("Direction", uShape.Direction),
                                                                                    new XElement("Real", uShape.Value.Real),
                                                                                    new XElement("Imag", uShape.Value.Imaginary))),

                                            new XElement("Participations",
                                                            from uParticipation in Participation.ToList()
                                                            select new XElement("Participation",
                                                                                    new XElement("Component", uParticipation.Component),
                                                                                    new XElement("Node", uParticipation.Node),
                                                                                    new XElement("Direction", uParticipation.Direction),
                                                                                    new XElement("Real", uParticipation.Value.Real),
                                                                                    new XElement("Imag", uParticipation.Value.Imaginary))),

                                            new XElement("OriginShapes",
                                                            from uOriginShape in OriginShape.ToList()
                                                            select new XElement("OriginShape",
                                                                                    new XElement("Component", uOriginShape.Component),
                                                                                    new XElement("Node", uOriginShape.Node),
                                                                                    new XElement("Direction", uOriginShape.Direction),
                                                                                    new XElement("Real", uOriginShape.Value.Real),
                                                                                    new XElement("Imag", uOriginShape.Value.Imaginary))),

                                            new XElement("OriginParticipations",
                                                            from uOriginParticipation in OriginParticipation.ToList()
                                                            select new XElement("OriginParticipation",
                                                                                    new XElement("Component", uOriginParticipation.Component),
                                                                                    new XElement("Node", uOriginParticipation.Node),
                                                                                    new XElement("Direction", uOriginParticipation.Direction),
                                                                                    new XElement("Real", uOriginParticipation.Value.Real),
                                                                                    new XElement("Imag", uOriginParticipation.Value.Imaginary)))));

                // saving data into .xml-file
                oDoc = new XDocument();
                oDoc.Add(oModes);

                // create new xml file
                oWriter = new XmlTextWriter(strFilename, null);
                oWriter.Formatting = Formatting.Indented;

                oDoc.Save(oWriter);
                // release memory for next use
                oDoc = null;
                oModes = null;
                oWriter.Flush();
                oWriter.Close();
                oWriter = null;

                Success = true;
            }

            if (oModes != null)
            {
                oModes = null;
            }
            if (oDoc != null)
            {
                oDoc = null;
            }
            if (oWriter != null)
            {
                oWriter.Flush();
                oWriter.Close();
                oWriter = null;
            }

            if (Success == false)
            {
                if (!string.IsNullOrEmpty(strFilename))
                {
                    if (File.Exists(strFilename) == true)
                        File.Delete(strFilename);
                }
            }

            return Success;
        }
        #endregion
        #region database interaction

		#region commiting to database
        /// <summary>
        /// commits all modes to the database specified in projectFileName
        /// </summary>
        /// <param name="commitType"></param>
        /// <param name="projectFilename"></param>
        /// <returns></returns>
        public bool CommitToDatabase(ELSAVIO.Common.Enums.eCommitType commitType, string projectFilename)
        {
            // Opens a connection to the project file for this one commit and disposes it on
            // return. Any exception, including one from opening, is logged and becomes false.
            bool Uebernommen = true;

            try
            {
                using (SQLiteConnection connection = DBH.NewSqliteConnection(projectFilename))
                {
                    connection.Open();
                    Uebernommen = CommitToDatabase(connection, commitType);
                } //using
            }
            catch (Exception e)
            {
                Logger.Error(e);
                Uebernommen = false;
            }

            return Uebernommen;
        }

        /// <summary>
        /// commits all modes to a specified database connection
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="commitType"></param>
        /// <returns></returns>
		internal bool CommitToDatabase(SQLiteConnection connection, ELSAVIO.Common.Enums.eCommitType commitType)
		{
			// Commits the mode row first and writes coefficient rows only when that succeeds.
			// After that, every table is attempted even if an earlier one failed, and the result
			// is false if any of them failed.
			bool Success = true;

			try
			{
				//insert Mode
				Success = DatabaseWrapper.CommitRowToDatabase<CNetMode>(connection, Table.Modes, this, commitType);
				if (Success == false)
				{
					Logger.Error("[Mode]: CommitToDatabase - failed to commit mode[" + name + "] item");
				}
				else
				{
					//insert OriginParticipations
					if (OriginParticipation.Count() > 0)
					{
						if (DatabaseWrapper.CommitRowsToDatabase<CNetModeCoeff>(connection, Table.OriginParticipations, OriginParticipation, commitType) == false)
						{
							Success = false;
							Logger.Error("[Mode]: CommitToDatabase - failed to commit OriginParticipation items");
						}
					}
					else if (Participation.Count() > 0)
					{
						if (DatabaseWrapper.CommitRowsToDatabase<CNetModeCoeff>(connection, Table.OriginParticipations, Participation, commitType) == false)
						{
							Success = false;
							Logger.Error("[Mode]: CommitToDatabase - failed to commit Participation to OriginParticipations items");
						}
					}

					//insert Participations
					if (Participation.Count() > 0)
					{
						if (DatabaseWrapper.CommitRowsToDatabase<CNetModeCoeff>(connection, Table.Participations, Participation, commitType) == false)
						{
							Success = false;
							Logger.Error("[Mode]: CommitToDatabase - failed to commit Participation items");
						}
					}

					//insert OriginShapes
					if (OriginShape.Count() > 0)
					{
						if (DatabaseWrapper.CommitRowsToDatabase<CNetModeCoeff>(connection, Table.OriginShapes, OriginShape, commitType) == false)
						{
							Success = false;
							Logger.Error("[Mode]: CommitToDatabase - failed to commit OriginShapes items");
						}
					}
					else if (Shape.Count() > 0)
					{
						if (DatabaseWrapper.CommitRowsToDatabase<CNetModeCoeff>(connection, Table.OriginShapes, Shape, commitType) == false)
						{
							Success = false;
							Logger.Error("[Mode]: CommitToDatabase - failed to commit Shapes to OriginShapes items");
						}
					}

	                //insert Shapes
	                if (Shape.Count() > 0)
					{
						if (DatabaseWrapper.CommitRowsToDatabase<CNetModeCoeff>(connection, Table.Shapes, Shape, commitType) == false)
						{
							Success = false;
							Logger.Error("[Mode]: CommitToDatabase - failed to commit Shape items");
						}
					}
				}
			}
			catch (Exception e)
			{
				Logger.Error(e);
				Success = false;
			}

			return Success;
        }

		/// <summary>
		/// populates a datarow from all fields
		/// </summary>
		/// <param name="dr"></param>
		/// <returns></returns>
		public bool ToDataRow(DataRow dr, ELSAVIO.Common.Enums.eCommitType commitType)
		{
            // Copies the fields into the mode columns of dr. On Export a new Id is generated first
            // and kept in this object, so each export changes this mode's Id and marks it
            // modified; every other commit type keeps the existing Id.
            try
			{
				if (commitType == ELSAVIO.Common.Enums.eCommitType.Export)
				{
					//on export we create new ids only, due to on import we decide like on the nets ? can be really imported by xml
					this.Id = ELSAVIO.Common.DBHelper.CreateNewId();
				}
                // The version column always gets STORAGE_MODE_VERSION1 as text, whatever
                // VersionNumber holds.
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._VersionNumber.ToString(), STORAGE_MODE_VERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Id.ToString(), Id);
                // WorkspaceId comes from the current parent, so a mode without a parent writes an
                // empty string.
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._WorkspaceId.ToString(), this.WorkspaceId);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Name.ToString(), Name);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Description.ToString(), Description);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Frequency.ToString(), Frequency);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Damping.ToString(), Damping);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Type.ToString(), Type);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Method.ToString(), Method);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._ModalPhaseCollinearity.ToString(), ModalPhaseCollinearity);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._MeanPhaseDeviation.ToString(), MeanPhaseDeviation);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._ModeOvercomplexityValue.ToString(), ModeOvercomplexityValue);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Mif.ToString(), Mif);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._ModalAreal.ToString(), ModalAreal);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._ModalAimag.ToString(), ModalAimag);
                // MeasTime is written as an ISO string, which InitDataRow turns back into a
                // DateTime.
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._MeasTime.ToString(), CNetDateTime.ConvertDateTimeToIsoString(MeasTime));
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._OriginWorkspace.ToString(), OriginWorkspace);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._SetNumber.ToString(), SetNumber);

				// The Flags column gets DBH.FlagsDefaultValue, not this mode's Flags, and the
				// NameId column gets the constant 2.
				DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._Flags.ToString(), DBH.FlagsDefaultValue);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._NameId.ToString(), NameId);
                DatabaseWrapper.SetDataRowFieldValue(dr, ModesColumns._GroupName.ToString(), GroupName);
			}
			catch (Exception e)
			{
				// A failure is logged and reported as false, and columns set before the failure
				// stay set in dr.
				Logger.Error(e);
				return false;
			}

			return true;
		}

		#endregion

        #endregion

        #region Validation

        /// <summary>
        /// call all other mode validation methods at once
        /// </summary>
        public void CalculateAutoValidation()
        {
            // The four calculations run in this order. Each passes this mode to ModeCalculations
            // and stores the result as a float through a setter that marks the mode modified.
            this.CalculateMPD();
            this.CalculateMPC();
            this.CalculateMOV();
            this.CalculateMIF();
        }

        /// <summary>
        /// call the calculation for the mean phase deviation
        /// </summary>
        public void CalculateMPD()
        {
            // The double result is narrowed to float before it is stored.
            MeanPhaseDeviation = Convert.ToSingle(ModeCalculations.CalculateMeanPhaseDeviationOfMode(this));
        }

        /// <summary>
        /// call the calculation of the modal phase collinearity
        /// </summary>
        public void CalculateMPC()
        {
            ModalPhaseCollinearity = Convert.ToSingle(ModeCalculations.CalculateModalPhaseCollinearityOfMode(this));
        }

        /// <summary>
        /// call the calculation of the mode overcomplexity value
        /// </summary>
        public void CalculateMOV()
        {
            // If either part of the modal constant is exactly zero, the value is set to 0 without
            // calling ModeCalculations: for A = 3 + 0i the result is 0, while for A = 3 + 0.001i
            // the calculation runs.
            if (ModalAreal == 0.0f || ModalAimag == 0.0f)
            {
                ModeOvercomplexityValue = 0.0f;
            }
            else
                ModeOvercomplexityValue = Convert.ToSingle(ModeCalculations.CalculateModeOvercomplexityValueOfMode(this));
        }

        /// <summary>
        /// call the calulation of the MIF
        /// </summary>
        public void CalculateMIF()
        {
            Mif = Convert.ToSingle(ModeCalculations.CalculateMifOfMode(this));
        }

        #endregion

	}
}
