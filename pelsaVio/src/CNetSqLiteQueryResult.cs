/*
 * Holds one result row as two parallel lists of field names and field values, where entry i of one
 * list belongs with entry i of the other. A row is filled either by the constructor, from a name
 * list and a value array, or field by field through Add. It is read back by position: Contains
 * turns a name into an index, and FieldNames and FieldValues return the entry at that index.
 * IsType and VirtualDatabaseName are stored next to the fields and don't depend on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;

namespace pelsaVio
{
    [Guid("FC12F4C8-4F9F-4ba7-80FF-29220AD45FE0")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetSqLiteQueryResult
    {
        public CNetSqLiteQueryResult()
        {
            _cFieldNames  = new List<string>();
            _cFieldValues = new List<object>();
        }

        public CNetSqLiteQueryResult(List<string> cFieldNames, object[] cFieldValues)
        {
            _cFieldNames  = new List<string>(cFieldNames);
            // Both inputs are copied, so later changes to the caller's list or array don't reach
            // this row. If their lengths differ, names and values no longer pair up one to one.
            _cFieldValues = cFieldValues.ToList();
        }

        /// <summary>
        /// The name and the value are appended together so their indices stay aligned. A null or
        /// empty name adds nothing and returns false.
        /// </summary>
        public bool Add(string strFieldName, object oFieldValue)
        {
            bool bRes = false;
            if (string.IsNullOrEmpty(strFieldName) == false)
            {
                _cFieldNames.Add(strFieldName);
                _cFieldValues.Add(oFieldValue);
                bRes = true;
            }
            return bRes;
        }

        public int Count
        {
            get
            {
                return (_cFieldNames.Count);
            }
        }

        /// <summary>
        /// Returns the index of the first field whose name matches exactly and case-sensitively,
        /// for use with FieldValues. A null, empty or unknown name gives -1.
        /// </summary>
        public int Contains(string strFieldName)
        {
            int iIndex = -1;
            if (string.IsNullOrEmpty(strFieldName) == false)
            {
                iIndex = _cFieldNames.IndexOf(strFieldName);
            }
            return iIndex;
        }

        public string FieldNames(int iIndex)
        {
            string retValue = string.Empty;
            // An index outside 0..Count-1 gives an empty string instead of throwing; FieldValues
            // below gives null in the same case.
            if ((iIndex >= 0) && (iIndex < _cFieldNames.Count))
            {
                retValue = _cFieldNames[iIndex];
            }
            return retValue;
        }

        public object FieldValues(int iIndex)
        {
            object retValue = null;
            if ((iIndex >= 0) && (iIndex < _cFieldValues.Count))
            {
                retValue = _cFieldValues[iIndex];
            }
            return retValue;
        }

        /// <summary>
        /// Only the fields are emptied; IsType and VirtualDatabaseName keep their values.
        /// </summary>
        public void Clear()
        {
            _cFieldNames.Clear();
            _cFieldValues.Clear();
        }

        public int IsType
        {
            get
            {
                return (_IsType);
            }
            set
            {
                _IsType = value;
            }
        }

        public string VirtualDatabaseName
        {
            get
            {
                return (_strDB);
            }
            set
            {
                _strDB = value;
            }
        }

        private List<string> _cFieldNames = null;
        private List<object> _cFieldValues = null;

        private int _IsType = 0;
        private string _strDB = string.Empty;
    }
}
