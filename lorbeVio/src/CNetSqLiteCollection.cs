using System.Collections.Generic;

namespace lorbeVio
{
    using System.Collections;
    using System.Linq;
    using zalteNia;
    using System.Runtime.InteropServices;

    /**********************************************************************************************/
    /// <summary>
    /// SQLite Collection.
    /// </summary>
    /**********************************************************************************************/
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F1ED16DE-6107-4c82-A642-7453AD9B382E")]
    [ComVisible(true)]
    public class CNetSqLiteCollection : INetSqLiteCollection
    {
        // Internals
        private struct stCollectionData
        {
            /// <summary>
            /// These marshalling attributes only take effect when the struct is marshalled; the
            /// list below holds it as a managed value.
            /// </summary>
            [MarshalAs(UnmanagedType.I4)]
            public int VersionNumber;
            [MarshalAs(UnmanagedType.BStr)]
            public string DatabaseFilename;
            [MarshalAs(UnmanagedType.BStr)]
            public string Id;
        };
        /// <summary>
        /// The default version stamp for entries added without an explicit version.
        /// </summary>
        private const int _VERSION1 = 20140519;
        /// <summary>
        /// Entries keep the order in which they were added, which is the order that Item indexes.
        /// </summary>
        private List<stCollectionData> _Data = null;

        /**********************************************************************************************/
        /// <summary>
        /// Default class constructor.
        /// </summary>
        /**********************************************************************************************/
        public CNetSqLiteCollection()
        {
            // The list is created here, so Add and Count never see a null list.
            _Data = new List<stCollectionData>();
        }

        /**********************************************************************************************/
        /// <summary>
        /// Adds a record filename.
        /// </summary>
        /// 
        /// <param name="DatabaseFilename">The database filename.</param>
        /// <param name="Id">The identifier.</param>
        /**********************************************************************************************/
        public void Add(string DatabaseFilename, string Id)
        {
            // Fill it
            stCollectionData Data = new stCollectionData();
            // The two-argument Add always stamps entries with _VERSION1.
            Data.VersionNumber = _VERSION1;
            Data.DatabaseFilename = DatabaseFilename;
            Data.Id = Id;

            // Add it to the list
            _Data.Add(Data);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Adds a record filename.
        /// </summary>
        /// 
        /// <param name="DatabaseFilename">The database filename.</param>
        /// <param name="Id">The identifier.</param>
        /// <param name="Version">The version.</param>
        /**********************************************************************************************/
        public void Add(string DatabaseFilename, string Id, int Version)
        {
            // Fill it
            stCollectionData Data = new stCollectionData();
            // The caller's version is stored as given, with no check against _VERSION1.
            Data.VersionNumber = Version;
            Data.DatabaseFilename = DatabaseFilename;
            Data.Id = Id;

            // Add it to the list
            _Data.Add(Data);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Gets the item.
        /// </summary>
        /// 
        /// <param name="Index">          The index.</param>
        /// <param name="DatabaseFilename">The database filename.</param>
        /// <param name="Id">The identifier.</param>
        /**********************************************************************************************/
        public bool Item(int Index, ref string DatabaseFilename, ref string Id)
        {
            // Result
            bool res = false;

            // The struct is copied out of the list, so editing it here would not change the stored
            // entry.
            stCollectionData strColData = new stCollectionData();
            // An index outside the list throws here instead of returning false.
            strColData = _Data[Index];
            DatabaseFilename = strColData.DatabaseFilename;
            Id = strColData.Id;

            // The method only returns true; failure shows up as an exception.
            res = true;
            return res;
        }

        /**********************************************************************************************/
        /// <summary>
        /// Obtains the number of elements of this collection.
        /// </summary>
        /// 
        /// <returns>The number of elements of this collection</returns>
        /**********************************************************************************************/
        public int Count()
        {
            // Duplicate filename and id pairs are counted separately.
            return _Data.Count();
        }

        /**********************************************************************************************/
        /// <summary>
        /// Provides an Enumerator for this class.
        /// </summary>
        /// 
        /// <returns>The enumerator</returns>
        /**********************************************************************************************/
        public IEnumerator GetEnumerator()
        {
            // The enumerator yields boxed stCollectionData values, and that struct type is private
            // to this class.
            IEnumerator en = _Data.GetEnumerator();
            return en;
        }

        /**********************************************************************************************/
        /// <summary>
        /// Removes the specified index.
        /// </summary>
        /// 
        /// <param name="Index">The index.</param>
        /**********************************************************************************************/
        public void Remove(int Index)
        {
            // Later entries shift down by one index.
            _Data.RemoveAt(Index);
        }

        /**********************************************************************************************/
        /// <summary>
        /// Removes all SQLite Records.
        /// </summary>
        /**********************************************************************************************/
        public void Clear()
        {
            // Leaves an empty list that can be filled again.
            _Data.Clear();
        }
    }
}
