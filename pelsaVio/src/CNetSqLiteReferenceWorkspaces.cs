/*
 * Manages the Workspaces table of a reference database, whose rows hold an id, a default flag, a
 * current flag, a checked flag and the id of a parent project row. After Database is assigned,
 * CreateTable can build the table with a foreign key to a parent table named by the caller. Reads
 * query the table through CNetSqLiteMapper.QueryMultiple and take the Id field of the first row
 * returned, and writes run through CNetSqLiteWrapper.ExecuteTransactionsList. Changing the current
 * workspace is done in two steps: every current flag is cleared, and then the given id is flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

using System.Data.SQLite;

namespace pelsaVio
{
    /// <summary>
    /// Reads and sets the current-workspace flag.
    /// </summary>
    [Guid("FCD36369-23DE-4d36-9203-2A46FECC7CB5")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetSqLiteReferenceWorkspaces
    {
        private const string _strSelectedWorkspacesTable = "Workspaces";
        /// <summary>
        /// Supplies the SQLite connection through its Session property, and stays null until a
        /// caller assigns Database.
        /// </summary>
        private CNetSqLiteReferences _Database = null;

        public CNetSqLiteReferenceWorkspaces()
        {
            _Database = null;
        }

        /// <summary>
        /// Read/Write property. Contains the Virtual Workspace reference database.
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
        /// Create a new Workspaces table if not exists in the current database.
        /// </summary>
        public bool CreateTable(string parentTable)
        {
            bool bRes = false;
            SQLiteCommand cCommand = null;

            string strQuery = string.Empty;
            string strColumn = string.Empty;

            // The table is only created when it is missing. An existing table is left alone, even
            // if it refers to a different parent.
            if ((_Database != null) && (_Database.Session != null) && (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedWorkspacesTable) == false))
            {
                // The parent name is bracket-quoted with each ] doubled, so a]b becomes [a]]b],
                // and a null parent becomes []. Deleting or changing a parent _Id cascades to the
                // workspace rows that point at it.
                strQuery = "CREATE TABLE Workspaces" +
                    " ( [_Id] TEXT, [_Default] BOOL(1,1) DEFAULT '0', " + 
                    "[_IsCurrent] BOOL(1,1) DEFAULT '0', [_IsChecked] BOOL(1,1) DEFAULT '0', " +
                    "[_ProjectId] TEXT REFERENCES [" + (parentTable ?? string.Empty).Replace("]", "]]") + "]([_Id]) ON DELETE CASCADE ON UPDATE CASCADE MATCH FULL, CONSTRAINT [] PRIMARY KEY ([_Id]) ON CONFLICT FAIL)";
                cCommand = new SQLiteCommand(strQuery, _Database.Session);
                if (cCommand != null)
                {
                    cCommand.ExecuteNonQuery();

                    cCommand.Dispose();
                    cCommand = null;
                }
            }

            if (cCommand != null)
            {
                cCommand.Dispose();
                cCommand = null;
            }

            return (bRes);
        }

        /// <summary>
        /// Read only property. True if the Workspaces table exists in the current database. 
        /// </summary>
        public bool IsTableExist
        {
            get
            {
                bool bRes = false;

                if ((_Database != null) && (_Database.Session != null))
                {
                    bRes = CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedWorkspacesTable);
                }

                return (bRes);
            } //get.
        }

        /// <summary>
        /// Clears every current flag with one statement passed as a transaction list. It returns
        /// false when no session is set or when the wrapper reports failure.
        /// </summary>
        private bool CleanCurrentId()
        {
            bool bRes = false;
            List<String> lstTransaction = null;

            if ((_Database != null) && (_Database.Session != null))
            {
                lstTransaction = new List<string>();
                string strQuery = string.Format("update {0} set _IsCurrent='0' where _IsCurrent = '1'", _strSelectedWorkspacesTable);
                lstTransaction.Add(strQuery);

                if (CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, lstTransaction))
                {
                    bRes = true;
                }
            }

            return (bRes);
        }

        /// <summary>
        /// Sets _IsCurrent to '1' or '0' on the rows whose _Id matches by LIKE, after doubling
        /// single quotes (a'b becomes a''b). Because % and _ in an id act as wildcards, several
        /// rows can match. Other rows aren't cleared, which is why the setters call CleanCurrentId
        /// first. A null or empty id runs nothing and returns false.
        /// </summary>
        public bool SetCurrentId(string strDefaultId, bool bFlag)
        {
            bool bRes = false;
            List<String> lstTransaction = null;

            if ((_Database != null) && (_Database.Session != null) && (string.IsNullOrEmpty(strDefaultId) == false))
            {
                lstTransaction = new List<string>();
                string strQuery = string.Format("update {0} set _IsCurrent='{1}' where _Id like '{2}'", _strSelectedWorkspacesTable, (bFlag ? '1' : '0'), strDefaultId.Replace("'", "''"));
                lstTransaction.Add(strQuery);

                if (CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, lstTransaction))
                {
                    bRes = true;
                }
            }

            return (bRes);
        }

        /// <summary>
        /// Read only property. Extracts the name of the Workspaces table in the current database.
        /// </summary>
        public string TableName
        {
            get
            {
                return (_strSelectedWorkspacesTable);
            } //get.
        }

        /// <summary>
        /// Read/Write property. Extracts the id of the Current Workspace
        /// </summary>
        public string CurrentId
        {
            // Returns the first row flagged current, or an empty string when there is none. The
            // loop stops after one row even if that row lacks the Id field.
            get
            {
                string strRes = "";
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedWorkspacesTable))
                {
                    strQuery = string.Format("select _Id from {0} where _IsCurrent = '1'", _strSelectedWorkspacesTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
                        if ((lstColl != null) && (lstColl.AsEnumerable() != null))
                        {
                            foreach (CNetSqLiteMapper.DapperRow drow in lstColl)
                            {
                                Int32 pos = drow.GetFields.IndexOf("Id");
                                if (pos < 0) { break; }
                                strRes = drow.GetValues[pos].ToString();
                                break;
                            }
                        }
                    }
                }
                return (strRes);
            }
            set
            {
                // Clearing before setting leaves a single current workspace. If the new value is
                // null, empty or matches no row, no workspace stays current.
                CleanCurrentId();
                SetCurrentId(value, true);
            }
        }

        /// <summary>
        /// Both flags must be set: the result is the first row that is current and also checked, so
        /// a current workspace that isn't checked gives an empty string. Nothing in this class
        /// writes _IsChecked.
        /// </summary>
        public string CheckedCurrentId
        {
            get
            {
                string strRes = "";
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedWorkspacesTable))
                {
                    strQuery = string.Format("select _Id from {0} where _IsCurrent = '1' and _IsChecked = '1'", _strSelectedWorkspacesTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
                        if ((lstColl != null) && (lstColl.AsEnumerable() != null))
                        {
                            foreach (CNetSqLiteMapper.DapperRow drow in lstColl)
                            {
                                Int32 pos = drow.GetFields.IndexOf("Id");
                                if (pos < 0) { break; }
                                strRes = drow.GetValues[pos].ToString();
                                break;
                            }
                        }
                    }
                }
                return (strRes);
            }
        }

        /// <summary>
        /// Returns the _Id of the first row of a select with no filter and no ORDER BY, so SQLite
        /// decides which row comes first. Setting it marks the given id as current, exactly like
        /// the CurrentId setter.
        /// </summary>
        public string FirstId
        {
            get
            {
                string strRes = "";
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedWorkspacesTable))
                {
                    strQuery = string.Format("select _Id from {0}", _strSelectedWorkspacesTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
                        // Taking element 0 directly replaces the loop used by CurrentId; an empty
                        // table leaves the result empty.
                        if ((lstColl != null) && (lstColl.AsEnumerable() != null) && (lstColl.Count() > 0))
                        {
                            CNetSqLiteMapper.DapperRow first = lstColl.ElementAt(0);
                            if (first != null)
                            {
                                Int32 pos = first.GetFields.IndexOf("Id");
                                if (pos >= 0)
                                {
                                    strRes = first.GetValues[pos].ToString();
                                }
                            }
                        }
                    }
                }
                return (strRes);
            }
            set
            {
                CleanCurrentId();
                SetCurrentId(value, true);
            }
        }
    }
}
