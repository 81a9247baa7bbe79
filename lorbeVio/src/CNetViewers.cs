/*
 * Keeps an ordered list of INetViewer objects and exposes it to COM as a collection. The default
 * member is a 1-based indexer, and the enumerator is published under the dispatch ID that COM
 * clients use for For Each loops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// ActiveX/COM exposed CNetViewers class.
    /// Provides Collection object for CNetViewer objects.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Guid("EA3D9B96-DE21-4c6e-968C-F97B871B51BA")]
    public class CNetViewers: INetViewers
    {
        #region Private Members
        // private members
        protected List<INetViewer> _Collection = null;
        #endregion //Private Members
        #region Public Properties
        public CNetViewers()
        {
            _Collection = new List<INetViewer>();
        }

        ~CNetViewers()
        {
        }
        #endregion //Public Properties
        #region Public Methods

        [DispId(1)]
        public void Add(ref INetViewer Viewer, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
             // Key, Before and After are ignored, so each viewer is appended at the end.
             // Duplicates and nulls are accepted.
             _Collection.Add(Viewer);
        }

        [DispId(2)]
        public int Count()
        {
            // Enumerates the list, so the result equals the list's own count.
            var F = from f in _Collection.AsEnumerable()
                    select f;
            int count = F.Count<INetViewer>();


            return count;
        }

        /// <summary>
        /// DispId -4 is the standard new-enum dispatch ID, which lets script and VB clients iterate
        /// the collection.
        /// </summary>
        [DispId(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            return _Collection.GetEnumerator();
        }

        [DispId(0)]
        public INetViewer this[int Index]
        {
            get {
                                // Indexing is 1-based for COM callers, so Index 1 returns the
                                // first viewer. An Index of 0 or above Count throws
                                // ArgumentOutOfRangeException.
                                return _Collection[Index-1];
            }
        }

        public void Clear()
        {
            _Collection.Clear();
        }

        #endregion //Public Methods

        
     }
}
