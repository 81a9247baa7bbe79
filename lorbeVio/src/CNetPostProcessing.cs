/*
 * Holds post-processing settings (activation, replay start and stop, a file name, a location and
 * database identifiers) in a sequential struct and exposes each one as a property whose setter
 * marks the object modified. A table of its public properties, built by reflection minus a fixed
 * exclusion list, lets callers reach them by position or by name through Property. Translate
 * converts netLocation values to and from text by handing them to CNetThroughput. Equals passes
 * the same exclusion list to Globals.IsEqual, and Clone defers to the base class.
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
    [Guid("EA1AAD94-5014-49b0-B7A2-0487B55CA87A")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetPostProcessing : CNetBusinessObjectBase, INetPostProcessing
    {
        /// <summary>
        /// Version tag that Init writes into every new instance.
        /// </summary>
        internal const int STORAGE_POSTPROCESSING_VERSION1 = 20130806;
        /// <summary>
        /// These names are left out of the property table and passed on by Equals. They must match
        /// property names exactly, because this Contains is case-sensitive.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>(new string[] { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "Parent", "Id", "Properties", "Prefix", "UniqueId" });
        /// <summary>
        /// Names whose values go through Translate; IsTranslate matches them without regard to
        /// case.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>(new string[] { "Location" });

        /// <summary>
        /// The field attributes fix the unmanaged form: 4-byte integers and floats, a 4-byte Win32
        /// BOOL for the flag, BSTRs for the strings, and Location as a 4-byte integer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct stPostProcessing
        {
            [MarshalAs(UnmanagedType.I4)]
            public int lVersionNumber;

            [MarshalAs(UnmanagedType.Bool)]
            public bool bActivated;

            [MarshalAs(UnmanagedType.R4)]
            public float fReplayStart;

            [MarshalAs(UnmanagedType.R4)]
            public float fReplayStop;

            [MarshalAs(UnmanagedType.BStr)]
            public string strFilename;

            [MarshalAs(UnmanagedType.I4)]
            public netLocation Location;

            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId;

            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName;
        }

        private stPostProcessing _PostProcessing = new stPostProcessing();
        /// <summary>
        /// Built on first use by InitializeProperties and then reused for the life of the object.
        /// </summary>
        private Dictionary<string, PropertyInfo> _Properties = null;

        public CNetPostProcessing()
        {
            Init();
        }

        private void Init()
        {
            // Fields are written straight into the struct rather than through the setters, so
            // Modified stays false after construction.
            Modified = false;

            _PostProcessing.lVersionNumber = STORAGE_POSTPROCESSING_VERSION1;
            _PostProcessing.bActivated = false;
            _PostProcessing.fReplayStart = 0;
            _PostProcessing.fReplayStop = 0;
            _PostProcessing.strFilename = "";
            _PostProcessing.Location = netLocation.HOST_COMPUTER;
            // Each new instance gets its own database id.
            _PostProcessing.szDatabaseId = DBHelper.CreateNewId();
            _PostProcessing.szVirtualDatabaseName = "";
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

            // Only a boxed int or a string selects a property. A null index or any other type,
            // such as a long, yields null.
            if (Index != null)
            {
                System.Type idxType = Index.GetType();

                if (idxType.Equals(intType))
                {
                    TempIndex = Convert.ToInt32(Index);
                    // A position out of range yields null rather than an exception. Positions
                    // follow the dictionary's enumeration order.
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
                        // An unknown name makes the dictionary indexer throw KeyNotFoundException,
                        // and lookups here are case-sensitive.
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
            TempProperties = typeof(CNetPostProcessing).GetProperties();
            if (TempProperties == null)
                return;

            _Properties = new Dictionary<string, PropertyInfo>();

            // copy the content into a dictionary
            foreach (PropertyInfo Property in TempProperties)
            {
                // Names on the exclusion list are skipped, so Properties and Property never expose
                // them.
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
            string strTemp = strMember.ToLower();
            // The comparer ignores case, so "location", "Location" and "LOCATION" all match.
            return _TranslateProperties.Contains(strTemp, StringComparer.OrdinalIgnoreCase);
        }
        public string Translate(long t, System.Type PropType)
        {
            // Enums will be translated based the type given
            string Result = "";

            // Only netLocation is handled; every other type yields an empty string.
            if (PropType == typeof(netLocation))
            {
                CNetThroughput Thru = new CNetThroughput();
                Result = Thru.Translate(t, PropType);
            }
            return Result;
        }
        public int Translate(string t, System.Type PropType)
        {
            // Enums will be translated based the type given
            int Result = -1;

            // Null or empty text returns -1 before the type is checked, and any type other than
            // netLocation also leaves -1.
            if (string.IsNullOrEmpty(t))
                return Result;

            if (PropType == typeof(netLocation))
            {
                CNetThroughput Thru = new CNetThroughput();
                Result = Thru.Translate(t, PropType);
            }

            return Result;
        }
        //---------------------------------------------------------------------
        public bool Copy(INetPostProcessing Input)
        {
            return true;
        }
        //---------------------------------------------------------------------
        public bool Equals(INetPostProcessing other)
        {
            bool bEqual = false;
            // A null argument gives false before the comparison is attempted.
            if (other == null) 
                return bEqual;

            // Hands both objects and the exclusion list to Globals.IsEqual.
            bEqual = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return bEqual;
        }
        //---------------------------------------------------------------------
        public INetPostProcessing Clone()
        {
            return base.Clone<CNetPostProcessing>();
        }
        //---------------------------------------------------------------------
        public bool Activated
        {
            get { return _PostProcessing.bActivated; }
            // Every setter marks the object modified, even when the new value equals the old one.
            set { _PostProcessing.bActivated = value; Modified = true; }
        }
        public float ReplayStart
        {
            get { return _PostProcessing.fReplayStart; }
            set { _PostProcessing.fReplayStart = value; Modified = true; }
        }
        public float ReplayStop
        {
            get { return _PostProcessing.fReplayStop; }
            set { _PostProcessing.fReplayStop = value; Modified = true; }
        }
        public string Filename
        {
            get { return _PostProcessing.strFilename; }
            set { _PostProcessing.strFilename = value; Modified = true; }
        }
        public netLocation Location
        {
            get { return _PostProcessing.Location; }
            set { _PostProcessing.Location = value; Modified = true; }
        }
        public string DatabaseId
        {
            get { return _PostProcessing.szDatabaseId; }
            set { _PostProcessing.szDatabaseId = value; Modified = true; }
        }
        public string VirtualDatabaseName
        {
            get { return _PostProcessing.szVirtualDatabaseName; }
            set { _PostProcessing.szVirtualDatabaseName = value; Modified = true; }
        }
    }
}
