/*
 * Keeps a table of measurement selections, each row holding an id, a workspace id that references
 * a caller-named parent table, and a '1' or '0' selection flag. Database must be set before
 * anything else, since every public member returns false or null, or does nothing, while Database
 * or its Session is null. CreateTable makes the table when it is absent and then empties it. The
 * Selections setter clears every flag and then inserts or replaces the given entries as selected,
 * and the getter reads back only the rows flagged '1'.
 */
using ELSAVIO.Common.Logging;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Runtime.InteropServices;


namespace pelsaVio
{
    [Guid("A11A2697-6305-4736-B5CF-B5EECEA129F3")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class CNetSqLiteReferenceMeasurements
    {
        private const string _strSelectedMeasurementsTable = "Measurements";
        /// <summary>
        /// Holds the database whose Session every query runs on; it is null until Database is
        /// assigned.
        /// </summary>
        private CNetSqLiteReferences _Database;

        public CNetSqLiteReferenceMeasurements()
        {
            _Database = null;
        }

        public CNetSqLiteReferences Database
        {
            get
            {
                return _Database;
            }
            set
            {
                _Database = value;
            }
        }
        /// <summary>
        /// False when no database or session is attached; otherwise the result of the wrapper's
        /// existence check for the Measurements table.
        /// </summary>
        public bool IsTableExist
        {
            get
            {
                bool bRet = false;
                if ((_Database != null) && (_Database.Session != null)) {
                    bRet = CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedMeasurementsTable);
                }
                return bRet;
            }
        }

        /// <summary>
        /// Returns the result of CleanTable, which runs whether or not the table was just created,
        /// so an existing table loses all its rows too.
        /// </summary>
        public bool CreateTable(string parentTable)
        {
            bool bRet = false;
            string strQuery = string.Empty, strCommand = string.Empty;
            SQLiteCommand cCommand = null;

            if ((_Database != null) && (_Database.Session != null)) {
                if (!CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedMeasurementsTable)) {
                    // Closing brackets are doubled so the name stays one bracketed identifier; for
                    // example a]b becomes a]]b. A null name is concatenated as empty text.
                    string strParentTable = (parentTable == null) ? null : parentTable.Replace("]", "]]");
                    // _Id is the primary key and a conflicting insert fails, while deleting or
                    // changing a parent row's _Id cascades to the rows that point at it.
                    strQuery = string.Concat("CREATE TABLE ", _strSelectedMeasurementsTable, " ( [_Id] TEXT, [_WorkspaceId]  TEXT REFERENCES [",
                    strParentTable, "]([_Id]) ON DELETE CASCADE ON UPDATE CASCADE MATCH FULL, [_IsSelected] TEXT, CONSTRAINT [] PRIMARY KEY ([_Id]) ON CONFLICT FAIL)");
                    cCommand = new SQLiteCommand(strQuery, _Database.Session);
                    if (cCommand != null) {
                        cCommand.ExecuteNonQuery();
                        cCommand.Dispose();
                        cCommand = null;
                    } else {
                        bRet = false;
                    }
                }
                bRet = CleanTable();
            }
            if (cCommand != null) {
                cCommand.Dispose();
                cCommand = null;
            }
            return bRet;
        }

        /// <summary>
        /// Deletes every row but keeps the table; it returns true only when the table exists and
        /// the wrapper reports that the delete succeeded.
        /// </summary>
        public bool CleanTable()
        {
            bool bRet = false;
            SQLiteDataAdapter cAdapter = null;
            string strQuery = string.Empty;
            string strCommand = string.Empty;
            List<string> Transactions = null;

            if ((_Database != null) && (_Database.Session != null)) {

                if (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedMeasurementsTable)) {
                    Transactions = new List<string>();
                    if (Transactions != null) {
                        Transactions.Add(string.Format("Delete From {0}", _strSelectedMeasurementsTable));
                        if (CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, Transactions)) {
                            bRet = true;
                        }
                    }
                }
            }

            if (cAdapter != null)
            {
                cAdapter.Dispose();
                cAdapter = null;
            }
            return bRet;
        }

        /// <summary>
        /// Sets every selected row back to '0' without deleting it. It dereferences
        /// Database.Session directly, so callers must have checked both first, as the Selections
        /// setter does.
        /// </summary>
        private bool CleanSelections() {
            bool bRet = false;
            string strCommand = string.Empty;
            List<string> Transactions = null;

            Transactions = new List<string>();
            strCommand = string.Format("update {0} set _IsSelected='0' where _IsSelected = '1'",
              _strSelectedMeasurementsTable);
            Transactions.Add(strCommand);

            if (CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, Transactions)) {
                bRet = true;
            }
            return bRet;
        }


        /// <summary>
        /// Dictionary<string, string> where Key=FilePathName and Value=WorkspaceId
        /// </summary>
        [ComVisible(false)]
        public Dictionary<string, string> Selections {
            // Returns null when there is no database, session or table, or when an exception is
            // thrown, and an empty dictionary when no row is flagged '1'.
            get {
              
                try {
                    Dictionary<string, string> olddictMeasurements = null;
                     CNetSqLiteMapper.GridReader gridMeasurements = null;
                    string strQuery = "";
                    string strName = string.Empty;
                    string strFilePath = string.Empty;

                    if ((_Database != null) && (_Database.Session != null)) {
                        if (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedMeasurementsTable)) {
                            strQuery = string.Format(
                                "select _Id, _WorkspaceId from {0} where _IsSelected = '1'",
                                _strSelectedMeasurementsTable);
                            gridMeasurements = CNetSqLiteMapper.QueryMultiple(_Database.Session, strQuery, null, null, null, null);
                            if (gridMeasurements != null) {
                                var rows = gridMeasurements.Read(true);
                                if ((rows != null) && (rows.AsEnumerable() != null))  {
                                    olddictMeasurements = new Dictionary<string, string>();
                                    foreach (var row in rows) {
                                        strFilePath = string.Empty;
                                        strName = string.Empty;
                                        // Columns are found by the names Id and WorkspaceId in the
                                        // row's field list; when either one is missing or its
                                        // value is empty, the row is left out.
                                        int nId = row.GetFields.IndexOf("Id");
                                        if (nId >= 0)  {
                                            strFilePath = row.GetValues[nId].ToString();
                                        }
                                        int nWorkspaceId = row.GetFields.IndexOf("WorkspaceId");
                                        if (nWorkspaceId >= 0) {
                                            strName = row.GetValues[nWorkspaceId].ToString();
                                        }
                                        if (!string.IsNullOrEmpty(strFilePath) && !string.IsNullOrEmpty(strName)) {
                                            // Add throws on a key that is already present, and the
                                            // catch below turns that into a logged error and a
                                            // null result.
                                            olddictMeasurements.Add(strFilePath, strName);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    return olddictMeasurements;
               }
                catch (Exception e) {
                    Logger.Error(e, 209, "Selections");
                    return null;
                }
            }
            // A null or empty dictionary changes nothing, not even the existing flags. Otherwise
            // every flag is cleared first, so only the given entries end up selected.
            set {
                Dictionary<string, string> dictMeasurements = value;
                List<string> Transactions = null;

                if ((_Database != null) && (_Database.Session != null) && (dictMeasurements != null) && (dictMeasurements.Count > 0) &&  
                    (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strSelectedMeasurementsTable))) {
                    CleanSelections();

                    Transactions = new List<string>();
                    foreach (KeyValuePair<string, string> kvp in dictMeasurements) {
                        // Apostrophes are doubled so each value stays a single SQL string literal;
                        // for example O'Hara becomes O''Hara. A null value formats as empty text
                        // and is stored as ''.
                        string strKey = (kvp.Key == null) ? null : kvp.Key.Replace("'", "''");
                        string strValue = (kvp.Value == null) ? null : kvp.Value.Replace("'", "''");
                        // Insert or replace overwrites any row with the same _Id, so a measurement
                        // that already has a row keeps that one row and takes the new workspace id
                        // with flag '1'.
                        string strCommand = string.Format(
                            "insert or replace into {0} (_Id, _WorkspaceId, _IsSelected) VALUES ('{1}', '{2}', '1')",
                            _strSelectedMeasurementsTable, strKey, strValue);
                        Transactions.Add(strCommand);
                    }
                    // All inserts go to the wrapper as one list, separate from the earlier
                    // CleanSelections call that already cleared the flags.
                    CNetSqLiteWrapper.ExecuteTransactionsList(_Database.Session, Transactions);
                }
            }
        }

        /// <summary>
        /// Always returns the constant Measurements, the same name every query in this class uses.
        /// </summary>
        public string TableName {
            get {
                return _strSelectedMeasurementsTable;
            }
        }
    }
}
