/*
 * Reads the ids of selected rows from the Setups table of a reference database. After a caller
 * assigns Database, SelectedIds queries the rows whose _IsSelected is '1' through
 * CNetSqLiteMapper.QueryMultiple. It collects the Id field of each row in the order returned.
 * Nothing here creates the table or changes its rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using System.Data.SQLite;

namespace pelsaVio
{
    /// <summary>
    /// Reads selected setup ids.
    /// </summary>
    [Guid("62D9F50F-AD6D-44BA-902F-8A9698AB7FB1")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetSqLiteReferenceSetups
    {
        private const string _strSelectedSetupsTable = "Setups";
        /// <summary>
        /// Supplies the SQLite connection through its Session property, and stays null until a
        /// caller assigns Database.
        /// </summary>
        private CNetSqLiteReferences _Database = null;

        public CNetSqLiteReferenceSetups()
        {
            _Database = null;
        }

        /// <summary>
        /// Read/Write property. Contains the Setup reference database.
        /// </summary>
        public CNetSqLiteReferences Database
        {
            get
            {
                return (_Database);
            }
            set
            {
                _Database = value;
            }
        }

        /// <summary>
        /// Read only property. True if the Setups table exists in the current database. 
        /// </summary>
        public bool IsTableExist
        {
            get
            {
                bool bRes = false;

                if ((_Database != null) && (_Database.Session != null))
                {
                    bRes = CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedSetupsTable);
                }

                return (bRes);
            } //get.
        }

        /// <summary>
        /// Read only property. Extracts the name of the Setups table in the current database.
        /// </summary>
        public string TableName
        {
            get
            {
                return (_strSelectedSetupsTable);
            } //get.
        }

        /// <summary>
        /// Hidden from COM because List&lt;string&gt; is generic. Each read builds a new list. The
        /// list is empty when Database or its Session is unset, when the table is missing, or when
        /// no row is selected.
        /// </summary>
        [ComVisible(false)]
        public List<string> SelectedIds
        {
            get
            {
                List<string> lstRes = new List<string>();
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedSetupsTable))
                {
                    strQuery = string.Format("select _Id from {0} where _IsSelected = '1'", _strSelectedSetupsTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
                        if ((lstColl != null) && (lstColl.AsEnumerable() != null))
                        {
                            foreach (CNetSqLiteMapper.DapperRow drow in lstColl)
                            {
                                // Every matching row is kept, so three selected rows give three
                                // ids. A row without an Id field is skipped and the loop goes on
                                // to the next row.
                                Int32 pos = drow.GetFields.IndexOf("Id");
                                if (pos >= 0)
                                {
                                    lstRes.Add(drow.GetValues[pos].ToString());
                                }
                            }
                        }
                    }
                }
                return (lstRes);
            }
        }
    }
}
