/*
 * Reads and changes the Projects table of a reference database, whose rows hold an id, a master
 * flag, a checked flag and a full path name. A caller must assign Database first. Members that
 * read or write the table check that Database and its Session are set, and the readers also check
 * that the table exists; otherwise they return an empty string or false. Reads run a query through
 * CNetSqLiteMapper.QueryMultiple and take one named field from the first row returned, and writes
 * go through CNetSqLiteWrapper.ExecuteTransactionsList. Changing the master is done in two steps:
 * every master flag is cleared, and then the given id is flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.SQLite;
using System.Runtime.InteropServices;

namespace pelsaVio
{
    /// <summary>
    /// Reads and sets the master flag in the Projects table.
    /// </summary>
    [Guid("02A61F9B-4446-4fe6-8568-CE740D11449D")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetSqLiteReferenceProjects
    {
        /// <summary>
        /// The table name that the format strings in this class insert into their queries.
        /// CreateTable writes the same name directly into its SQL.
        /// </summary>
        private const string _strProjectsTable = "Projects";
        /// <summary>
        /// Supplies the SQLite connection through its Session property, and stays null until a
        /// caller assigns Database.
        /// </summary>
        private CNetSqLiteReferences _Database = null;

        public CNetSqLiteReferenceProjects()
        {
            _Database = null;
        }

        /// <summary>
        /// Read/Write property. Contains the Project reference database.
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
        /// Read only property. True if the Projects table exists in the current database. 
        /// </summary>
        public bool IsTableExist
        {
            get
            {
                bool bRes = false;

                if ((_Database != null) && (_Database.Session != null))
                {
                    bRes = CNetSqLiteWrapper.IsTableExists(_Database.Session, _strProjectsTable);
                }

                return (bRes);
            } //get.
        }

        /// <summary>
        /// Create a new Projects table if not exists in the current database.
        /// </summary>
        public bool CreateTable()
        {
            bool bRes = false;
            SQLiteCommand cCommand = null;

            string strQuery = string.Empty;
            string strColumn = string.Empty;

            // The table is only created when it is missing, so a repeated call leaves an existing
            // table and its rows as they are. Once it exists, _Id is the primary key and
            // _FullPathName may not be null; an insert that breaks either rule fails.
            if ((_Database != null) && (_Database.Session != null) && (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strProjectsTable) == false))
            {
                // The flag columns are the _IsMaster and _IsChecked the queries below read.
                strQuery = "CREATE TABLE Projects" +
                    " ( [_Id] TEXT, [_IsMaster] BOOL(1,1) DEFAULT '0', [_IsChecked] BOOL(1,1) DEFAULT '0', " +
                    "[_FullPathName] TEXT NOT NULL ON CONFLICT FAIL, CONSTRAINT [] PRIMARY KEY ([_Id]) ON CONFLICT FAIL)";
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
        /// Read only property. Extracts the name of the current database
        /// </summary>
        public string DatabaseName
        {
            get
            {
                // Database and its Session must be assigned before this is read, because this
                // getter has no null check.
                return _Database.Session.Database;
            }
        }

        /// <summary>
        /// Read only property. Extracts the name of the Projects table in the current database.
        /// </summary>
        public string TableName
        {
            get
            {
                return (_strProjectsTable);
            } //get.
        }

        /// <summary>
        /// Returns the _Id of the first row whose _IsMaster is '1'. It returns an empty string when
        /// no row is master, when the table is missing, or when the first row has no field named
        /// Id.
        /// </summary>
        public string MasterId
        {
            get
            {
                string strRes = "";
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strProjectsTable))
                {
                    strQuery = string.Format("select _Id from {0} where _IsMaster = '1'", _strProjectsTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
                        if ((lstColl != null) && (lstColl.AsEnumerable() != null))
                        {
                            // Only the first row returned counts, because the loop breaks after
                            // one pass whether or not the Id field was found.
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
                // Clearing first keeps the master unique. If the new value is null, empty or
                // matches no row, the table is left with no master at all.
                CleanMasterId();
                SetMasterId(value, true);
            }
        }

        /// <summary>
        /// Returns the _Id of the first row of a select that has no flag filter and no ORDER BY, so
        /// SQLite decides which row comes first. Setting it marks the given id as master, exactly
        /// like the MasterId setter.
        /// </summary>
        public string FirstId
        {
            get
            {
                string strRes = "";
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strProjectsTable))
                {
                    strQuery = string.Format("select _Id from {0}", _strProjectsTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
                        // Taking element 0 directly replaces the loop used by MasterId; an empty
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
                CleanMasterId();
                SetMasterId(value, true);
            }
        }

        /// <summary>
        /// Returns the _FullPathName of the first master row, looked up under the field name
        /// FullPathName. It is empty when no row is master or the table is missing.
        /// </summary>
        public string MasterFilename
        {
            get
            {
                string strRes = "";
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strProjectsTable))
                {
                    strQuery = string.Format("select _FullPathName from {0} where _IsMaster = '1'", _strProjectsTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
                        if ((lstColl != null) && (lstColl.AsEnumerable() != null))
                        {
                            foreach (CNetSqLiteMapper.DapperRow drow in lstColl)
                            {
                                Int32 pos = drow.GetFields.IndexOf("FullPathName");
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
        /// Both flags must be set: the result is the first row that is master and also checked. A
        /// master row that isn't checked gives an empty string. The setter changes only _IsMaster
        /// and leaves _IsChecked as it is.
        /// </summary>
        public string SelectedMasterId
        {
            get
            {
                string strRes = "";
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strProjectsTable))
                {
                    strQuery = string.Format("select _Id from {0} where _IsMaster = 1 and _IsChecked = 1", _strProjectsTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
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
                CleanMasterId();
                SetMasterId(value, true);
            }
        }

        /// <summary>
        /// Returns the path of the first row of an unfiltered, unordered select, whatever its flags
        /// are; an empty table gives an empty string.
        /// </summary>
        public string FirstFilename
        {
            get
            {
                string strRes = "";
                CNetSqLiteMapper.GridReader gqd = null;
                string strQuery = "";

                if ((_Database != null) && (_Database.Session != null) && CNetSqLiteWrapper.IsTableExists(_Database.Session, _strProjectsTable))
                {
                    strQuery = string.Format("select _FullPathName from {0}", _strProjectsTable);

                    gqd = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery);
                    if (gqd != null)
                    {
                        var lstColl = gqd.Read(true);
                        if ((lstColl != null) && (lstColl.AsEnumerable() != null) && (lstColl.Count() > 0))
                        {
                            CNetSqLiteMapper.DapperRow first = lstColl.ElementAt(0);
                            if (first != null)
                            {
                                Int32 pos = first.GetFields.IndexOf("FullPathName");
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
        }

        #region Private aux methods.
        /// <summary>
        /// Resets every master flag with one statement passed as a transaction list. It also
        /// succeeds when no row is master. It returns false when no session is set or when the
        /// wrapper reports failure.
        /// </summary>
        private bool CleanMasterId()
        {
            bool bRes = false;
            List<String> lstTransaction = null;

            if ((_Database != null) && (_Database.Session != null))
            {
                lstTransaction = new List<string>();
                string strQuery = string.Format("update {0} set _IsMaster='0' where _IsMaster = '1'", _strProjectsTable);
                lstTransaction.Add(strQuery);

                if (CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, lstTransaction))
                {
                    bRes = true;
                }
            }

            return (bRes);
        }

        /// <summary>
        /// Sets _IsMaster to '1' or '0' on the rows whose _Id matches, and leaves every other row
        /// alone. For this reason the property setters call CleanMasterId first. A null or empty id
        /// runs nothing and returns false.
        /// </summary>
        public bool SetMasterId(string strDefaultId, bool bFlag)
        {
            bool bRes = false;
            List<String> lstTransaction = null;

            if ((_Database != null) && (_Database.Session != null) && (string.IsNullOrEmpty(strDefaultId) == false))
            {
                lstTransaction = new List<string>();
                // Single quotes are doubled so the id stays inside the SQL literal, for example
                // a'b becomes a''b. Because the match uses LIKE, % and _ in an id act as wildcards
                // and ASCII case is ignored, so one call can flag several rows.
                string strQuery = string.Format("update {0} set _IsMaster='{1}' where _Id like '{2}'", _strProjectsTable, (bFlag ? '1' : '0'), strDefaultId.Replace("'", "''"));
                lstTransaction.Add(strQuery);

                if (CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, lstTransaction))
                {
                    bRes = true;
                }
            }

            return (bRes);
        }
        #endregion
    }
}
