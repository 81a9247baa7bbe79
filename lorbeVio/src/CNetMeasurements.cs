/*
 * Loads measurement rows from a project's SQLite database into a COM-visible collection and writes
 * them back. Query turns a LINQ predicate into a WHERE clause and can keep only the ids marked as
 * selected in a separate reference database. It wraps each remaining row in a CNetMeasurement and
 * adds it through the same Add that COM callers use. CommitToDatabase opens one connection and
 * commits every item row by row, returning false if any row or the connection fails. NetdaVector
 * holds real and imaginary float arrays together with an explicit length.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;

namespace lorbeVio
{
    public class NetdaVector
    {
        public float[] pReal;
        public float[] pImag;
        public int length;

        //copy data from IMeaasurement YRealArray
        public NetdaVector( CNetMeasurement aCNetMeasurement, int count)
        {
            // length comes from count, not from the arrays, so it can differ from pReal.Length.
            length = count;
            pReal = aCNetMeasurement.YRealArray;
            pImag = aCNetMeasurement.YImagArray;
        }

        public NetdaVector(int count)
        {
            length = count;
            // Allocates zero-filled arrays of count elements; a negative count throws
            // OverflowException.
            pReal = new float[count];
            pImag = new float[count];
        }

        private NetdaVector() { }
    }

    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [GuidAttribute("B6915ECD-3557-4f9b-B0CE-732F45B8A681")]
    [ComVisibleAttribute(true)]
    public class CNetMeasurements : INetMeasurements, INetDatabaseBusinessObjects
    {
        private const int VERSION_ID = 20130422;
        /// <summary>
        /// Every collection member below delegates to this field.
        /// </summary>
        protected CNetCollection<INetMeasurement> _Collection = null;
        #region Constructors

        public CNetMeasurements(CNetBusinessObjectBase Parent)
        {
            this._Collection = new CNetCollection<INetMeasurement>(Parent, true);
        }

        public CNetMeasurements(bool bIsReadOnly, CNetBusinessObjectBase Parent)
        {
            this._Collection = new CNetCollection<INetMeasurement>(bIsReadOnly, Parent, true);
        }
        #endregion
       

        ~CNetMeasurements()
        { }


        /// <summary>
        /// Excecutes the query
        /// </summary>
        public static CNetMeasurements Query(string projectFilename, Expression<Func<CNetMeasurement, bool>> predicate, bool headerOnly = false, bool referenceDatabaseInvoked = true
            , bool ignoreCheckState = false)
        {
            // Created with no parent. Errors below are logged, and whatever was added before the
            // failure is returned.
            CNetMeasurements measurements = new CNetMeasurements(null);

            try
            {
                string sqliteConnStr = DatabaseWrapper.CreateSqliteConnectionString(projectFilename);
              
                // ToSqlString renders the predicate as SQL text, which is placed directly after
                // WHERE.
                string condition = predicate.ToSqlString();
                // 引用数据库里的measurement集合
                List<string> checkedMeasurementIds = new List<string>();
                if (referenceDatabaseInvoked)
                {
                    // The ids come back lowercased, to match the projId.ToLower() comparison
                    // below. If reading the reference database fails, the list is null, and the
                    // first row checked against it throws into the catch below.
                    checkedMeasurementIds = GetCheckedMeasurementIds();
                }

                string query = string.Format("SELECT * FROM {0} WHERE {1}", Table.Measurements, condition);
                DataTable dataTable = DatabaseWrapper.GetDataTable(query, sqliteConnStr);

                if (dataTable == null || dataTable.Rows == null || dataTable.Rows.Count == 0)
                {
                    Logger.Info($"Measurements table in working db ({projectFilename}) is empty.");
                    return measurements;
                }
                // Forwarded to the inner collection before any row is added.
                measurements.CheckOnUnicId = false;
                foreach (DataRow dr in dataTable.Rows)
                {
                   
                    //header only, from references 
                    bool ignore = true;
                    // Here ignore == true means the row is kept. It becomes false, and the row is
                    // skipped, only when reference filtering is on, ignoreCheckState is false and
                    // the row's lowercased _Id is not in the checked list. With
                    // referenceDatabaseInvoked false or ignoreCheckState true, every row is kept.
                    if (referenceDatabaseInvoked)
                    {
                        string projId = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, MeasurementsColumns._Id.ToString()));
                        if (!ignoreCheckState && (!checkedMeasurementIds.Contains(projId.ToLower())))
                            ignore = false;
                    }

                    if (!ignore) continue;
                    INetMeasurement measure;
                    measure = new CNetMeasurement(dr, headerOnly);
                    // Type.Missing fills the optional Key, Before and After arguments, as a COM
                    // caller leaving them out would.
                    object objMissing = System.Type.Missing;
                    object obj = measure;
                    measurements.Add(ref obj, ref objMissing, ref objMissing, ref objMissing);

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return measurements;
        }

        /// <summary>
        /// 获取引用数据库中打钩的测量列表
        /// </summary>
        /// <returns>打钩的measurement集合</returns>
        private static List<string> GetCheckedMeasurementIds()
        {
            try
            {
                // The path comes from RegistryItem. If no file exists there, the result is an
                // empty list, and Query then keeps no rows whenever filtering applies.
                var referenceDbFullName = RegistryItem.ReferenceDatabaseFile;
                List<string> resultList = new List<string>();
                string sql = null;
                sql = $"select {ELSAVIO.Common.Database.ReferenceMeasurementsColumns._Id} from {Table.Measurements.ToString()} where {ReferenceMeasurementsColumns._IsSelected} = '1'";
                //参照数据库
                if (System.IO.File.Exists(referenceDbFullName))
                {
                    using (var conn = new SQLiteConnection(lorbeVio.DatabaseWrapper.CreateSqliteConnectionString(referenceDbFullName), true))
                    {
                        conn.Open();
                        using (var readCommand = new SQLiteCommand(sql, conn))
                        {
                            using (var dataReader = readCommand.ExecuteReader())
                            {
                                {
                                    // HasRows is checked on each pass before Read advances; column
                                    // 0 is the _Id selected above.
                                    while (dataReader.HasRows && dataReader.Read())
                                    {
                                        resultList.Add(dataReader[0].ToString().ToLower());
                                    }
                                }
                            }
                        }
                    }
                }
                return resultList;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // Null, not an empty list, marks the failure to Query.
                return null;
            }
        }

        public bool CommitToDatabase(ELSAVIO.Common.Enums.eCommitType commitType, string projectFilename, INetBusinessObjectBase parent,bool header=false)
        {
            bool res = true;
            try
            {
                // One connection, opened before the loop, serves every item.
                using (SQLiteConnection sqliteConn= DBH.NewSqliteConnection(projectFilename))
                {
                    sqliteConn.Open();
                    foreach (INetMeasurement item in this._Collection)
                    {
                        // The item takes the given parent even if its commit then fails.
                        item.Parent = parent;
                        // Any failed item makes the returned value false; each failure is also logged.
                        bool itemRes = DatabaseWrapper.CommitRowToDatabase(sqliteConn, Table.Measurements, item, commitType);
                        if (!itemRes) { res = false; Logger.Error("[Measurements]: CommitToDatabase - failed to commit measurement items"); }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                // An exception, for example from opening the connection, stops the remaining items
                // and makes the result false.
                res = false;
            }
            return res;
        }

        /// <summary>
        /// Add a new measurement
        /// </summary>
        /// <param name="BusinessObject">Object to add</param>
        /// <param name="Key">Key name</param>
        /// <param name="Before">item before</param>
        /// <param name="After">item after</param>
        [DispIdAttribute(1)]
        public void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            // Key, Before and After are passed on unchanged to the inner collection.
            _Collection.Add(ref BusinessObject, ref Key, ref Before, ref After);
        }

        /// <summary>
        /// Returns the Items colltection Count
        /// </summary>
        /// <returns></returns>
        [DispIdAttribute(2)]
        public int Count()
        {
            return this._Collection.Count();
        }

        /// <summary>
        /// Creates an enumerator for ForEach operations
        /// </summary>
        /// <returns></returns>
        [DispIdAttribute(-4)]
        public System.Collections.IEnumerator GetEnumerator()
        {
            // DispId -4 is the COM enumerator id, which lets COM clients iterate with For Each.
            return _Collection.GetEnumerator();
        }

        /// <summary>
        /// Default get Item
        /// </summary>
        [DispIdAttribute(0)]
        public INetMeasurement this[object Index]
        {
            // DispId 0 makes this the default member for COM callers; there is no setter.
            get { return _Collection[Index]; }
        }
        /// <summary>
        /// Clear the collection
        /// </summary>
        public void Clear()
        {
            _Collection.Clear();
        }

        public bool CheckOnUnicId
        {
            get { return _Collection.CheckOnUnicId; }
            set { _Collection.CheckOnUnicId = value; }
        }

        public List<INetMeasurement> ToList()
        {
            return _Collection.ToList();
        }
    }
  
}
