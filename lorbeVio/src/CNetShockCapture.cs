/*
 * Holds shock-capture settings (name, pulse peak and duration, activation, reference signal type,
 * two low-pass values and database identifiers) in a sequential struct. Two CNetLimits tables, one
 * for upper and one for lower limits, are owned by this object and kept outside the struct.
 * Setters write the struct and mark the object modified, while limit arrays pass straight through
 * to the CNetLimits objects. A reflection table built on first use exposes the public properties
 * by position or by name, minus an exclusion list that also hides the two limit tables. Equals
 * hands that list to Globals.IsEqual, and Clone defers to the base class.
 */
using ELSAVIO.Common;
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using ELSAVIO.Common.Extensions;
using zalteNia;
using lorbeVio;
using ELSAVIO.Common.Enums;
using System.Reflection;
using System.IO.MemoryMappedFiles;

namespace lorbeVio
{
    //=========================================================================
    [Guid("14599C7A-0A79-4aca-8FC8-1492DB98AA4E")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetShockCapture : CNetBusinessObjectBase, INetShockCapture
    {
        /// <summary>
        /// Version tag that Init writes into each new instance.
        /// </summary>
        internal const int STORAGE_SHOCKCAPTURE_VERSION1 = 20130806;
        /// <summary>
        /// Besides the shared bookkeeping names, UpperLimits and LowerLimits are listed here. So
        /// the limit tables never appear in Properties, and their names are part of the list that
        /// Equals hands to Globals.IsEqual.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>(new string[] { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId", "UpperLimits", "LowerLimits" });
        /// <summary>
        /// The list is empty, so IsTranslate returns false for every name.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>(new string[] { });

        /// <summary>
        /// The limit counts are stored here as plain integers; the limit values themselves live in
        /// the two CNetLimits objects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct stShockCapture
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;

            [MarshalAs(UnmanagedType.BStr)]
            public string strName;

            [MarshalAs(UnmanagedType.I4)]
            public int iUpperLimitsCount;

            [MarshalAs(UnmanagedType.I4)]
            public int iLowerLimitsCount;

            [MarshalAs(UnmanagedType.R4)]
            public float fPulsePeak;

            [MarshalAs(UnmanagedType.R4)]
            public float fPulseDuration;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bActivated;

            [MarshalAs(UnmanagedType.I4)]
            public int iRefType;

            [MarshalAs(UnmanagedType.R4)]
            public float fLowPassExc;

            [MarshalAs(UnmanagedType.R4)]
            public float fLowPassResp;

            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;

            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
        }

        private stShockCapture _ShockCapture = new stShockCapture();
        /// <summary>
        /// Built on first use by InitializeProperties and reused afterwards.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;
        /// <summary>
        /// Both tables are created by Init with the arguments 128 and 3, and each is parented to
        /// this object.
        /// </summary>
        private CNetLimits _NetUpperLimits = null;
        private CNetLimits _NetLowerLimits = null;

        public CNetShockCapture()
        {
            Init();
        }

        private void Init()
        {
            // Fields are written directly, bypassing the setters, so a new instance starts
            // unmodified.
            Modified = false;

            _ShockCapture.lVersionNumber = STORAGE_SHOCKCAPTURE_VERSION1;
            _ShockCapture.strName = "ShockCapture";
            _ShockCapture.iUpperLimitsCount = 0;
            _ShockCapture.iLowerLimitsCount = 0;
            _ShockCapture.fPulsePeak = 30;
            _ShockCapture.fPulseDuration = 11;
            _ShockCapture.bActivated = false;
            _ShockCapture.iRefType = (int)eRefSignalType.Computed;
            _ShockCapture.fLowPassExc = 10000;
            _ShockCapture.fLowPassResp = 10000;
            _ShockCapture.szDatabaseId = DBHelper.CreateNewId();
            _ShockCapture.szVirtualDatabaseName = "";

            // The counts above start at 0 and are not derived from these tables.
            _NetLowerLimits = new CNetLimits(128, 3);
            _NetLowerLimits.Parent = this;

            _NetUpperLimits = new CNetLimits(128, 3);
            _NetUpperLimits.Parent = this;
        }

        //---------------------------------------------------------------------
        public string[] Properties
        {
            get
            {
                // InitializeProperties runs first so that the table exists before its keys are
                // read.
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }
        //---------------------------------------------------------------------
        public INetProperty Property(object Index)
        {
            CNetProperty Result = null;
            int TempIndex = 0;
            string Key = "";

            System.Type intType = typeof(int);
            System.Type strType = typeof(string);

            InitializeProperties();

            if (_Properties == null)
                return Result;

            if (Index != null)
            {
                System.Type idxType = Index.GetType();

                // Only a boxed int (by enumeration position) or a string (by exact name) selects a
                // property. Any other type, a null index or a position out of range yields null.
                if (idxType.Equals(intType))
                {
                    TempIndex = Convert.ToInt32(Index);
                    if (TempIndex >= 0 && TempIndex < _Properties.Count)
                    {
                        PropertyInfo Item = _Properties.Values.ElementAt(TempIndex);
                        Result = new CNetProperty(Item, this);
                    }
                }
                else
                {
                    if (idxType.Equals(strType))
                    {
                        Key = (string)Index;
                        // An unknown name makes the dictionary indexer throw KeyNotFoundException.
                        PropertyInfo Item = _Properties[Key];
                        Result = new CNetProperty(Item, this);
                    }
                }
            }
            return Result;
        }
        private void InitializeProperties()
        {
            PropertyInfo[] TempProperties = null;

            // The table is built once; later calls return at this point.
            if (_Properties != null)
                return;

            // get all properties
            TempProperties = typeof(CNetShockCapture).GetProperties();
            if (TempProperties == null)
                return;

            _Properties = new Dictionary<string, PropertyInfo>();

            // copy the content into a dictionary
            foreach (PropertyInfo Property in TempProperties)
            {
                if (!_ForbiddenPublicProperties.Contains(Property.Name))
                {
                    _Properties.Add(Property.Name, Property);
                }
            }

            return;
        }
        //---------------------------------------------------------------------
        public bool IsTranslate(string strMember)
        {
            // The name is lower-cased and then looked up case-sensitively; with the list empty,
            // every name yields false.
            string strTemp = strMember.ToLower();
            return _TranslateProperties.Contains(strTemp);
        }
        public string Translate(long t, System.Type PropType)
        {
            // Enums will be translated based the type given
            string Result = "";

            // No type is handled here, so every value gives an empty string.
            return Result;
        }
        public int Translate(string t, System.Type PropType)
        {
            // Enums will be translated based the type given
            int Result = -1;

            if (string.IsNullOrEmpty(t))
                return Result;

            // Every input gives -1, whether the text is null, empty or otherwise.
            return Result;
        }
        //---------------------------------------------------------------------
        public bool Copy(INetShockCapture Input)
        {
            return true;
        }
        //---------------------------------------------------------------------
        public bool Equals(INetShockCapture other)
        {
            bool bEqual = false;
            if (other == null)
                return bEqual;

            // A null argument returns false above; otherwise both objects and the exclusion list
            // go to Globals.IsEqual.
            bEqual = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return bEqual;
        }
        //---------------------------------------------------------------------
        public INetShockCapture Clone()
        {
            return base.Clone<CNetShockCapture>();
        }
        //---------------------------------------------------------------------
        public string Name
        {
            get { return _ShockCapture.strName; }
            // Every setter marks the object modified, even when the new value equals the old one.
            set { _ShockCapture.strName = value; Modified = true; }
        }
        public void SetUpperLimits(float[] fUpperLimits)
        {
            // The array goes straight to the upper table. UpperLimitsCount is a separate field,
            // and this call does not update it.
            _NetUpperLimits.SetLimits(fUpperLimits);
        }
        public void GetUpperLimits(ref float[] fUpperLimits)
        {
            _NetUpperLimits.GetLimits(ref fUpperLimits);
        }
        public int UpperLimitsCount
        {
            get { return _ShockCapture.iUpperLimitsCount; }
            // Setting the count marks the object modified but does not resize or otherwise touch
            // the upper table.
            set { _ShockCapture.iUpperLimitsCount = value; Modified = true; }
        }
        public void GetUpperLimitBounds(ref int nRows, ref int nCols)
        {
            // Reports the table's own dimensions, not UpperLimitsCount, so the two values can
            // differ.
            nRows = _NetUpperLimits.Rows;
            nCols = _NetUpperLimits.Cols;
        }
        public void SetLowerLimits(float[] fLowerLimits)
        {
            // The array goes straight to the lower table; LowerLimitsCount is not updated by this
            // call.
            _NetLowerLimits.SetLimits(fLowerLimits);
        }
        public void GetLowerLimits(ref float[] fLowerLimits)
        {
            _NetLowerLimits.GetLimits(ref fLowerLimits);
        }
        public int LowerLimitsCount
        {
            get { return _ShockCapture.iLowerLimitsCount; }
            // Setting the count marks the object modified but leaves the lower table unchanged.
            set { _ShockCapture.iLowerLimitsCount = value; Modified = true; }
        }
        public void GetLowerLimitBounds(ref int nRows, ref int nCols)
        {
            nRows = _NetLowerLimits.Rows;
            nCols = _NetLowerLimits.Cols;
        }
        public INetLimits LowerLimits
        {
            // Returns the owned table itself rather than a copy made here, so changes made through
            // the interface act on this object's limits.
            get { return _NetLowerLimits; }
        }
        public INetLimits UpperLimits
        {
            get { return _NetUpperLimits; }
        }

        public float PulsePeak
        {
            get { return _ShockCapture.fPulsePeak; }
            set { _ShockCapture.fPulsePeak = value; Modified = true; }
        }

        public float PulseDuration
        {
            get { return _ShockCapture.fPulseDuration; }
            set { _ShockCapture.fPulseDuration = value; Modified = true; }
        }

        public bool Activated
        {
            get { return _ShockCapture.bActivated; }
            set { _ShockCapture.bActivated = value; Modified = true; }
        }

        public int RefType
        {
            get { return _ShockCapture.iRefType; }
            set { _ShockCapture.iRefType = value; Modified = true; }
        }

        public float LowPassExc
        {
            get { return _ShockCapture.fLowPassExc; }
            set { _ShockCapture.fLowPassExc = value; Modified = true; }
        }
        public float LowPassResp
        {
            get { return _ShockCapture.fLowPassResp; }
            set { _ShockCapture.fLowPassResp = value; Modified = true; }
        }
        public string DatabaseId
        {
            get { return _ShockCapture.szDatabaseId; }
            set { _ShockCapture.szDatabaseId = value; Modified = true; }
        }
        public string VirtualDatabaseName
        {
            get { return _ShockCapture.szVirtualDatabaseName; }
            set { _ShockCapture.szVirtualDatabaseName = value; Modified = true; }
        }
    }
}
