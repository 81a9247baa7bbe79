/*
 * Collects result rows in a list and hands them out by position through an indexer, through an
 * Item method that forwards to the indexer, and through enumeration. Rows are kept by reference as
 * passed to Add, so later changes to a row also show through this collection. Clear drops the
 * references but leaves the rows themselves unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;

namespace pelsaVio
{
    [Guid("D9C0FA64-03B4-4739-B55B-1E9A0FADE15B")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetSqLiteQueryResults : IEnumerable
    {
        public CNetSqLiteQueryResults()
        {
            _cRows = new List<CNetSqLiteQueryResult>();
        }

        /// <summary>
        /// Only non-null rows are stored. A null row returns false and leaves Count unchanged.
        /// </summary>
        public bool Add(CNetSqLiteQueryResult dynRow, string strDB = "")
        {
            bool bRes = false;
            if (dynRow != null)
            {
                _cRows.Add(dynRow);
                bRes = true;
            }
            return bRes;
        }

        public int Count
        {
            get
            {
                return (_cRows.Count);
            }
        }

        public void Clear()
        {
            _cRows.Clear();
        }

        /// <summary>
        /// IndexerName names the indexer's generated property _Default. Only Int16, Int32 and Int64
        /// indexes are honoured; a null index, an index of any other type, or a position outside
        /// 0..Count-1 yields null. For example, with 3 rows, (long)2 returns the third row and 3
        /// returns null. An Int64 outside the Int32 range makes Convert.ToInt32 throw
        /// OverflowException.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public CNetSqLiteQueryResult this[object Index]
        {
            get
            {
                int iIex = 0;

                Type tInt16 = typeof(System.Int16);
                Type tInt32 = typeof(System.Int32);
                Type tInt64 = typeof(System.Int64);

                CNetSqLiteQueryResult Result = null;

                if (Index != null)
                {
                    Type t = Index.GetType();
                    if ((t.Equals(tInt16)) || (t.Equals(tInt32)) || (t.Equals(tInt64)))
                    {
                        iIex = Convert.ToInt32(Index);
                        if ((iIex >= 0) && (iIex < _cRows.Count))
                        {
                            Result = _cRows[iIex];
                        }
                    }
                }
                return (Result);
            }
        }   // this[object Index]

        public CNetSqLiteQueryResult Item(object Index)
        {
            return (this[Index]);
        }   // Item(object Index)

        /// <summary>
        /// This method is hidden from COM because its return type is generic. The non-generic
        /// IEnumerable version below returns the same list enumerator.
        /// </summary>
        [ComVisible(false)]
        public IEnumerator<CNetSqLiteQueryResult> GetEnumerator()
        {
            return _cRows.GetEnumerator();
        }   //  GetEnumerator()

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }   //  GetEnumerator()

        private List<CNetSqLiteQueryResult> _cRows;

    }
}
