/*
 * Holds the sound-measurement settings of one object in a sequentially laid-out struct and exposes
 * them to COM through an auto-dual class interface. It also owns a background-noise-correction
 * object whose flat table is read and written row by row through the sound-pressure-level methods.
 * The constructor runs Init, which gives every struct field a default, requests a new database id
 * and creates the correction object with this instance as its Parent. Property setters write one
 * struct field each and set Modified. Properties and Property share a lazily built map of public
 * properties minus an exclusion list, and Equals passes that same list to Globals.IsEqual; the two
 * Translate overloads convert between enum values and display strings through two fixed tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELSAVIO.Common;
using ELSAVIO.Common.Enums;
using System.Runtime.InteropServices;
using zalteNia;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("690CC985-08A8-4bfa-A6EE-87AAC51CD07B")]
    [ComVisible(true)]
    public class CNetSound : CNetBusinessObjectBase, zalteNia.INetSound
    {
        /// <summary>
        /// Init writes this into lVersionNumber, so each new instance records this storage version.
        /// </summary>
        internal const int STORAGE_SOUND_VERSION1 = 20130802;

        //Background Noise Correction
        private Dictionary<long, string> m_ISO_374xStrings =
            new Dictionary<long, string>() { { (long)ISO_374x.ISO_3741, "ISO_3741" }, { (long)ISO_374x.ISO_3744, "ISO_3744" }, { (long)ISO_374x.ISO_3746, "ISO_3746" } };
        /// <summary>
        /// This table and the ISO_374x table above map enum values, cast to long, to the strings
        /// used by both Translate overloads. NOT_APPLY_CUSTOM maps to the empty string, which the
        /// string-to-enum overload rejects before searching, so that entry never converts back.
        /// </summary>
        private Dictionary<long, string> m_SO_374x_SurfaceStrings =
            new Dictionary<long, string>() { { (long)ISO_374x_Surface.SPHERICAL, "Hemisphere" }, { (long)ISO_374x_Surface.PARALLELEPIPED, "Rectangular" }, { (long)ISO_374x_Surface.NOT_APPLY_CUSTOM, "" } };
        //End Background Noise Correction

        [StructLayout(LayoutKind.Sequential)]
        private struct stSound
        {
            /// <summary>
            /// Sequential layout with explicit I4, R4, Bool and BSTR marshalling fixes field order
            /// and unmanaged types, so reordering or retyping a field changes the marshalled
            /// layout.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public Int32 lVersionNumber; //integer
            [MarshalAs(UnmanagedType.BStr)]
            public string strName; //BSTR 
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iSoundIntensity; //integer
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iSoundPower; //integer
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iSoundTransmissionLoss; //integer
            [MarshalAs(UnmanagedType.R4)]
            public float fDensity; //float
            [MarshalAs(UnmanagedType.R4)]
            public float fDistance; //float
            [MarshalAs(UnmanagedType.R4)]
            public float fSegmentHeight; //float
            [MarshalAs(UnmanagedType.R4)]
            public float fSegmentWidth; //float
            [MarshalAs(UnmanagedType.Bool)]
            public bool bActivated; //VARIANT_BOOL
            /// <summary>
            /// The standard is held as the ISO_374x enum and marshalled as a 4-byte integer, while
            /// the surface below is a plain int that Init sets from ISO_374x_Surface.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public ISO_374x Standard;
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iSurface; //integer
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iReflectingPlanes; //integer
            [MarshalAs(UnmanagedType.R4)]
            public float fRadius; //float
            [MarshalAs(UnmanagedType.R4)]
            public float fLength; //float
            [MarshalAs(UnmanagedType.R4)]
            public float fWidth; //float
            [MarshalAs(UnmanagedType.R4)]
            public float fHeight; //float
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iMikes; //integer
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iMikePos; //integer
            [MarshalAs(UnmanagedType.I4)]
            public Int32 iRoving; //integer
            [MarshalAs(UnmanagedType.BStr)]
            public string szDatabaseId; //BSTR 
            [MarshalAs(UnmanagedType.BStr)]
            public string szVirtualDatabaseName; //BSTR 
        };

        /// <summary>
        /// Names left out of Properties and Property and also handed to Globals.IsEqual by Equals,
        /// so a name added here changes what both receive.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>
        {
            "Database","DatabaseActivity","VirtualDatabaseName","Modified","Parent","Id","Properties","Prefix", "UniqueId","BackgroundNoiseCorrection"
        };
        /// <summary>
        /// Never filled, so IsTranslate returns false for every member. Entries would have to be
        /// lowercase, because IsTranslate lowercases its argument before the lookup.
        /// </summary>
        private List<string> _TranslateProperties = new List<string>()
        {
        };

        private stSound _Sound = new stSound();
        private Dictionary<string, System.Reflection.PropertyInfo> _Properties = null;
        /// <summary>
        /// Created in Init and linked back to this object through its Parent.
        /// BackgroundNoiseCorrection returns this same instance, and it also backs the
        /// sound-pressure-level methods.
        /// </summary>
        private CNetBackgroundNoiseCorrection _NetBackgroundNoiseCorrection = null;

        public CNetSound()
        {
            Init();
        }

        private void Init()
        {
            Modified = false;

            _Sound.lVersionNumber = STORAGE_SOUND_VERSION1;

            _Sound.strName = "Sound";
            _Sound.iSoundIntensity = 0;
            _Sound.iSoundPower = 0;
            _Sound.iSoundTransmissionLoss = 0;
            _Sound.fDensity = 1.2F;
            _Sound.fDistance = 0.01F;
            _Sound.fSegmentHeight = 1.0F;
            _Sound.fSegmentWidth = 1.0F;
            _Sound.bActivated = false;
            _Sound.Standard = ISO_374x.ISO_3746;
            // The default SPHERICAL is the value the surface table shows as Hemisphere.
            _Sound.iSurface = (int)ISO_374x_Surface.SPHERICAL;
            _Sound.iReflectingPlanes = 1;
            _Sound.fRadius = 3.0F;
            _Sound.fLength = 1.0F;
            _Sound.fWidth = 1.0F;
            _Sound.fHeight = 1.0F;
            _Sound.iMikes = 6;
            // Goes through the MikePos setter rather than the field. The value is therefore
            // clamped against the iMikes set just above, and Modified becomes true again after the
            // reset at the top of Init.
            MikePos = 0;
            _Sound.iRoving = 0;
            // A new id is requested for every constructed instance.
            _Sound.szDatabaseId = DBHelper.CreateNewId();
            _Sound.szVirtualDatabaseName = "";

            _NetBackgroundNoiseCorrection = new CNetBackgroundNoiseCorrection();
            _NetBackgroundNoiseCorrection.Parent = this;
        }

        //Interface functions

        public string[] Properties
        {
            get
            {
                // The first call builds the name map, and later calls reuse it, so the order of
                // names stays the same for the life of the instance.
                InitializeProperties();
                return _Properties.Keys.ToArray<string>();
            }
        }

        /// <summary>
        /// Accepts only a boxed Int32 position or a String name. A null index, any other runtime
        /// type such as long or short, and an Int32 outside 0..Count-1 all return null. Each
        /// successful call wraps the PropertyInfo in a new CNetProperty bound to this instance.
        /// </summary>
        public zalteNia.INetProperty Property(object Index)
        {
            CNetProperty netProperty = null;
            int iIndex = 0;
            string strKey = "";

            Type idxIntType = typeof(Int32);
            Type idxStrType = typeof(System.String);

            InitializeProperties();

            if (_Properties == null)
            {
            }
            else
            {
                if (Index != null)
                {
                    Type idxType = Index.GetType();
                    if (idxType.Equals(idxIntType))
                    {
                        iIndex = Convert.ToInt32(Index);
                        if ((iIndex >= 0) && (iIndex < _Properties.Count))
                        {
                            // Positions follow the dictionary's value order, which matches the key
                            // order returned by Properties, so position i refers to Properties[i].
                            System.Reflection.PropertyInfo propertyInfo = _Properties.Values.ElementAt(iIndex);
                            netProperty = new CNetProperty(propertyInfo, this);
                        }
                    }
                    else if (idxType.Equals(idxStrType))
                    {
                        strKey = (string)Index;
                        // Throws KeyNotFoundException for an unknown or excluded name; matching is
                        // case-sensitive.
                        System.Reflection.PropertyInfo propertyInfo = _Properties[strKey];
                        netProperty = new CNetProperty(propertyInfo, this);
                    }
                }
            }

            return netProperty;
        }

        private void InitializeProperties()
        {
            System.Reflection.PropertyInfo[] propertyInfo = null;

            if (_Properties != null)
            {
                //nothing to do....
                return;
            }

            // GetProperties without flags lists all public properties, including those inherited
            // from CNetBusinessObjectBase. Base-class names are therefore candidates too and are
            // dropped only if listed in _ForbiddenPublicProperties.
            propertyInfo = typeof(CNetSound).GetProperties();
            
            if (propertyInfo == null)
            {
                return;
            }

            _Properties = new Dictionary<string, System.Reflection.PropertyInfo>();
            foreach (System.Reflection.PropertyInfo m in propertyInfo)
            {
                if (!_ForbiddenPublicProperties.Contains(m.Name))
                {
                    _Properties.Add(m.Name, m);
                }
            }
        }

        public bool IsTranslate(string strMember)
        {
            // Lowercases the argument before the lookup, so a null strMember throws
            // NullReferenceException.
            string strTest = strMember.ToLower();
            return _TranslateProperties.Contains(strTest);
        }

        /// <summary>
        /// Converts an enum value to its display string. An unknown PropType gives the empty
        /// string, and a value missing from the matching table throws KeyNotFoundException.
        /// Example: (long)ISO_374x.ISO_3744 with typeof(ISO_374x) gives "ISO_3744".
        /// </summary>
        public string Translate(long t, Type PropType)
        {
            string strTranslate = "";

            if (PropType == typeof(ISO_374x))
            {
                strTranslate = m_ISO_374xStrings[t];
            }
            else if (PropType == typeof(ISO_374x_Surface))
            {
                strTranslate = m_SO_374x_SurfaceStrings[t];
            }
            return strTranslate;
        }

        /// <summary>
        /// Converts a display string to an enum value by a linear search of the matching table. The
        /// result -1 means the string was null or empty, the type was neither enum, or no entry
        /// matched. Example: "Rectangular" with typeof(ISO_374x_Surface) gives
        /// (int)ISO_374x_Surface.PARALLELEPIPED.
        /// </summary>
        public int Translate(string t, Type PropType)
        {
            int iEnum = -1;

            if (String.IsNullOrEmpty(t))
            {
                return iEnum;
            }

            if (PropType == typeof(ISO_374x))
            {
                foreach (KeyValuePair<long, string> kvp in m_ISO_374xStrings)
                {
                    // Ordinal, case-sensitive comparison, so "iso_3741" does not match; the first
                    // match ends the search.
                    if (t.Equals(kvp.Value))
                    {
                        iEnum = (int)kvp.Key;
                        break;
                    }
                }
            }
            else if (PropType == typeof(ISO_374x_Surface))
            {
                foreach (KeyValuePair<long, string> kvp in m_SO_374x_SurfaceStrings)
                {
                    if (t.Equals(kvp.Value))
                    {
                        iEnum = (int)kvp.Key;
                        break;
                    }
                }
            }
            return iEnum;
        }

        public bool Copy(zalteNia.INetSound Input)
        {
            return true;
        }

        public bool Equals(zalteNia.INetSound other)
        {
            bool bEquals = false;
            // A null argument returns false before Globals.IsEqual is reached.
            if (other == null)
            {
                return bEquals;
            }
            // The exclusion list is copied to a new array on each call and passed along with both
            // objects.
            bEquals = Globals.IsEqual(this, other, _ForbiddenPublicProperties.ToArray());
            return bEquals;
        }

        public zalteNia.INetSound Clone()
        {
            return base.Clone<CNetSound>();
        }
        
        //NetSound Specific Functions

        public string Name
        {
            get
            {
                return _Sound.strName;
            }
            set
            {
                _Sound.strName = value;
                // Every setter in this class sets Modified on each assignment, even when the value
                // is unchanged.
                Modified = true;
            }
        }

        public int SoundIntensity
        {
            get
            {
                return _Sound.iSoundIntensity;
            }
            set
            {
                _Sound.iSoundIntensity = value;
                Modified = true;
            }
        }

        public int SoundPower
        {
            get
            {
                return _Sound.iSoundPower;
            }
            set
            {
                _Sound.iSoundPower = value;
                Modified = true;
            }
        }

        public int SoundTransmissionLoss
        {
            get
            {
                return _Sound.iSoundTransmissionLoss;
            }
            set
            {
                _Sound.iSoundTransmissionLoss = value;
                Modified = true;
            }
        }

        //Background Noise Correction
        public void SetSoundPressureLevel(int iIndex, float fX, float fY)
        {
            // Rows comes from the correction object, so the valid range follows its current table
            // size. A negative or too-large row throws ArgumentOutOfRangeException before anything
            // is written.
            if ((iIndex < 0) || ((iIndex >= _NetBackgroundNoiseCorrection.Rows)))
                throw new System.ArgumentOutOfRangeException("iIndex");
            
            // The correction object is addressed as one flat row-major array: row iIndex starts at
            // iIndex * Cols, and X and Y go into its first two cells. With Cols 2, row 3 writes
            // cells 6 and 7.
            int item1 = iIndex * _NetBackgroundNoiseCorrection.Cols + 0;
            int item2 = iIndex * _NetBackgroundNoiseCorrection.Cols + 1;
            _NetBackgroundNoiseCorrection[item1] = fX;
            _NetBackgroundNoiseCorrection[item2] = fY;
        }

        public void GetSoundPressureLevel(int iIndex, ref float fX, ref float fY)
        {
            if ((iIndex < 0) || ((iIndex >= _NetBackgroundNoiseCorrection.Rows)))
                throw new System.ArgumentOutOfRangeException("iIndex");

            // Uses the same row-major addressing as SetSoundPressureLevel, so a pair written for
            // row i is read back from the same two cells.
            int item1 = iIndex * _NetBackgroundNoiseCorrection.Cols + 0;
            int item2 = iIndex * _NetBackgroundNoiseCorrection.Cols + 1;
            fX = _NetBackgroundNoiseCorrection[item1];
            fY = _NetBackgroundNoiseCorrection[item2];
        }

        /// <summary>
        /// Reports the table size; rows 0..iRows-1 are the range the two methods above accept.
        /// </summary>
        public void GetSoundPressureLevelBounds(ref int iRows, ref int iCols)
        {
            iRows = _NetBackgroundNoiseCorrection.Rows;
            iCols = _NetBackgroundNoiseCorrection.Cols;
        }

        public zalteNia.INetBackgroundNoiseCorrection BackgroundNoiseCorrection
        {
            get
            {
                // Returns the owned correction object itself, not a copy, so changes made through
                // it are seen by the sound-pressure-level methods.
                return _NetBackgroundNoiseCorrection;
            }
        }

        //SO374Parameter Member
        public float Density
        {
            get
            {
                return _Sound.fDensity;
            }
            set
            {
                _Sound.fDensity = value;
                Modified = true;
            }
        }

        public float Distance
        {
            get
            {
                return _Sound.fDistance;
            }
            set
            {
                _Sound.fDistance = value;
                Modified = true;
            }
        }

        public float SegmentHeight
        {
            get
            {
                return _Sound.fSegmentHeight;
            }
            set
            {
                _Sound.fSegmentHeight = value;
                Modified = true;
            }
        }

        public float SegmentWidth
        {
            get
            {
                return _Sound.fSegmentWidth;
            }
            set
            {
                _Sound.fSegmentWidth = value;
                Modified = true;
            }
        }

        public bool Activated
        {
            get
            {
                return _Sound.bActivated;
            }
            set
            {
                _Sound.bActivated = value;
                Modified = true;
            }
        }

        public ISO_374x Standard
        {
            get
            {
                return _Sound.Standard;
            }
            set
            {
                _Sound.Standard = value;
                Modified = true;
            }
        }

        public int Surface
        {
            get
            {
                return _Sound.iSurface;
            }
            set
            {
                _Sound.iSurface = value;
                Modified = true;
            }
        }

        public int ReflectingPlanes
        {
            get
            {
                return _Sound.iReflectingPlanes;
            }
            set
            {
                _Sound.iReflectingPlanes = value;
                Modified = true;
            }
        }

        public float Radius
        {
            get
            {
                return _Sound.fRadius;
            }
            set
            {
                _Sound.fRadius = value;
                Modified = true;
            }
        }

        public float Length
        {
            get
            {
                return _Sound.fLength;
            }
            set
            {
                _Sound.fLength = value;
                Modified = true;
            }
        }

        public float Width
        {
            get
            {
                return _Sound.fWidth;
            }
            set
            {
                _Sound.fWidth = value;
                Modified = true;
            }
        }

        public float Height
        {
            get
            {
                return _Sound.fHeight;
            }
            set
            {
                _Sound.fHeight = value;
                Modified = true;
            }
        }

        public void SetSegment(int iIndex, bool bUsed, float fHeight, float fWidth)
        {
            Modified = true;
        }

        public void GetSegment(int iIndex, ref bool bUsed, ref float fHeight, ref float fWidth)
        {
        }

        public int Mikes
        {
            get
            {
                return _Sound.iMikes;
            }
            set
            {
                _Sound.iMikes = value;
                Modified = true;
            }
        }

        public int MikePos
        {
            get
            {
                return _Sound.iMikePos;
            }
            set
            {
                // Values above Mikes are clamped to Mikes, but negative values are kept, and a
                // later smaller Mikes does not re-clamp a stored position. Example: with Mikes 6,
                // setting 9 stores 6.
                int iMikePos = value;
                if (iMikePos > _Sound.iMikes) iMikePos = _Sound.iMikes;
                _Sound.iMikePos = iMikePos;
                Modified = true;
            }
        }

        public int Roving
        {
            get
            {
                return _Sound.iRoving;
            }
            set
            {
                _Sound.iRoving = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Init fills this with a new id; assigning here replaces that id and marks the object
        /// modified.
        /// </summary>
        public string DatabaseId
        {
            get
            {
                return _Sound.szDatabaseId;
            }
            set
            {
                _Sound.szDatabaseId = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Readable and settable here but excluded from Properties, Property and the name list
        /// passed to Globals.IsEqual.
        /// </summary>
        public string VirtualDatabaseName
        {
            get
            {
                return _Sound.szVirtualDatabaseName;
            }
            set
            {
                _Sound.szVirtualDatabaseName = value;
                Modified = true;
            }
        }

    }
}
