/*
 * Collects a batch of query strings, each paired with an integer result type, in two parallel
 * lists sharing one index, readable by index from COM and as whole lists from .NET. It also
 * carries a header-only flag and optional string-keyed tables of projects and workspaces, which
 * stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace pelsaVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("CC4E1FB8-115D-4a68-B40E-68B1ABF197C2")]
    [ComVisible(true)]
    public class CNetSqLiteQueries
    {
        /// <summary>
        /// create a new instance of you class
        /// </summary>
        public CNetSqLiteQueries()
        {
        }
        #region PRIVATE MEMBERS=========================================================================

        /// <summary>
        /// Parallel to _cQueries: entry i is the result type of query i, and Add appends to both
        /// together so their counts match.
        /// </summary>
        List<int> _cResultTypes = new List<int>();
        List<string> _cQueries = new List<string>();
        bool _bHeaderOnly;
        private Dictionary<string, CNetSqLiteProjectInfo> _cVirtualProjects = null;
        private Dictionary<string, CNetSqLiteWorkspaceInfo> _cVirtualWorkspaces = null;

        #endregion
        #region PUBLIC FUNCTIONS========================================================================

        public int Count { get { return _cQueries.Count; } }
        public bool HeaderOnly
        {
            get {return _bHeaderOnly;}
            set {_bHeaderOnly = value;}
        }
        /// <summary>
        /// A null or empty query or a result type of 0 is refused and nothing is stored, so 0 never
        /// enters the list; duplicates are accepted.
        /// </summary>
        public  bool Add(string strQuery, int eResultType)
            {
            if(string.IsNullOrEmpty(strQuery))
                return false;
            if(eResultType == 0)
                return false;
            _cQueries.Add(strQuery);
            _cResultTypes.Add(eResultType);
            return true;
            }
        /// <summary>
        /// Out-of-range indexes return 0 instead of throwing, e.g. index 3 with three queries gives
        /// 0.
        /// </summary>
        public int GetResultType(int iIndex)
            {
            int iType = 0;
            if((iIndex >= 0) && (iIndex < Count))
                iType = _cResultTypes[iIndex];
            return iType;
            }
        /// <summary>
        /// Because Add refuses empty queries, an empty result here means the index was out of
        /// range.
        /// </summary>
        public string GetQuery(int iIndex)
            {
            string strQuery = string.Empty;
            if((iIndex >= 0) && (iIndex < Count))
                strQuery = _cQueries[iIndex];
            return strQuery;
            }

        #endregion
        #region PUBLIC PROPERTIES======================================================================

        /// <summary>
        /// Returns the live list, so adding to only this list or only Queries breaks the index
        /// pairing.
        /// </summary>
        [ComVisible(false)]
        public List<int> ResultTypes { get {return _cResultTypes;}}
        [ComVisible(false)]
        public List<string> Queries { get { return _cQueries; } }

        /// <summary>
        /// The setter keeps the given dictionary itself, null included.
        /// </summary>
        [ComVisible(false)]
        public Dictionary<string, CNetSqLiteProjectInfo> VirtualProjects
        {
            get { return _cVirtualProjects; }
            set { _cVirtualProjects = value; }
        }
        [ComVisible(false)]
        public Dictionary<string, CNetSqLiteWorkspaceInfo> VirtualWorkspaces
        {
            get { return _cVirtualWorkspaces; }
            set { _cVirtualWorkspaces = value; }
        }

        #endregion
    };
}
