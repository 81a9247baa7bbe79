/*
 * Stores measurement records in a SQLite table named "Measurements" and reads them back, for a
 * COM-visible host. CreateTables builds that table from the reflected properties of
 * CManagedSqLiteMeasurement and adds keys and foreign keys by text replacement. For reading,
 * BuildSqlQueries turns field lists and key/value filters into one query, or one per linked
 * project when a references database is attached. GetSqLiteResults runs those queries,
 * GetSqLiteMeasurement maps each result row onto a cleared CManagedSqLiteMeasurement, and
 * ReadSqLiteMeasurement copies that into a CNetMeasurement. For writing,
 * PrepareInsertUpdateStatement flattens a managed measurement into parallel name and value lists
 * that AddSqLiteMeasurement and UpdateSqLiteMeasurement pass to the wrapper, with the signal range
 * and parameters as XML blobs and the curves as raw float blobs. The Database property must be
 * assigned first; the methods that touch the database return false or empty results while it is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SQLite;
using System.Xml;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Globalization;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using zalteNia;
using lorbeVio;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common.Logging;

namespace pelsaVio
{
    /// <summary>
    /// AutoDual exposes the public members to COM through a generated dual class interface under
    /// this fixed GUID, so COM clients bind to that interface; members marked ComVisible(false)
    /// below are left out of it because they take or return generic lists or wrapper types.
    /// </summary>
    [
      ClassInterface(ClassInterfaceType.AutoDual),
      Guid("771EEFA1-34EC-48e8-AD89-9749820D5252"),
      ComVisible(true),
    ]
    public class CNetSqLiteMeasurements
    {
        /// <summary>
        /// Set only through the Database property and null until then; every query and write goes
        /// through its Session, or through References.Session when ReferencesDatabaseUsed is true.
        /// </summary>
        private CNetSqLiteDatabase _Database;
        /// <summary>
        /// Used as the table name in CreateTables, in the FROM clauses of BuildSqlQueries, by
        /// TableName and in the Table mapping attribute of CManagedSqLiteMeasurement, so renaming
        /// it renames the table in every generated statement at once.
        /// </summary>
        private const string _strDatabaseName = "Measurements";

        #region Helper

        /// <summary>
        /// Columns holding the packed float arrays; a header-only query strips these names so
        /// results carry metadata without the large blobs.
        /// </summary>
        static List<string> _cHeaderOnlyForbiddenFields = new List<string>()
        {
            "XArray",
            "YRealArray",
            "YImagArray"
        }; // _cHeaderOnlyForbiddenFields

        /// <summary>
        /// Returns true when the five ASCII bytes of "&lt;?xml" appear contiguously starting at the
        /// first '&lt;' in the array; null, empty or shorter-than-five input returns false. The
        /// deserializers use this to choose UTF-8 over UTF-16 decoding.
        /// </summary>
        public static Boolean IsAsciiXml(Byte[] arrBytes)
        {
            Boolean boolRetVal = false;

            Int32 lLoop = 0;
            // Compared byte for byte against the input; only single-byte encodings of the XML
            // declaration can match, because each of these five values must sit in consecutive
            // bytes.
            Byte[] arrCheck = new Byte[5] { 0x3c, 0x3f, 0x78, 0x6d, 0x6c };

            // Arrays shorter than the five-byte pattern cannot hold a declaration, so they skip
            // both scans and return false.
            if ((arrBytes != null) && (arrBytes.Length > 0) && (arrBytes.Length >= arrCheck.Length))
            {
                boolRetVal = false;
                // The scan stops at the first '<' byte found anywhere in the array, not only at
                // offset 0, so a UTF-16 "<?xml" header (bytes interleaved with zeros) fails the
                // second loop and the caller falls back to Unicode decoding.
                for (lLoop = 0; lLoop < arrBytes.Length; lLoop++)
                {
                    if (arrBytes[lLoop] == arrCheck[0])
                    {
                        boolRetVal = true;
                        break;
                    }
                }

                // Worked example: a UTF-8 blob "<?xml version=..." finds '<' at index 0, and the
                // second loop then matches indices 0 to 4 and stops at index 5 with a match. A
                // UTF-16 blob has a zero byte after '<', so the second loop breaks on its second
                // byte and the result is false.
                if (boolRetVal == true)
                {
                    // The second loop resumes at the position of the first '<', so only that one
                    // candidate is checked; a later "<?xml" after an earlier unrelated '<' is not
                    // found.
                    Int32 lLoopBackUp = lLoop;
                    boolRetVal = false;
                    Int32 lIndex = 0;
                    // lIndex counts matched pattern bytes and lLoop walks the input from the first
                    // '<'; the two advance together until a mismatch breaks out or all five bytes
                    // have matched.
                    for (lLoop = lLoopBackUp; lLoop < arrBytes.Length; lLoop++)
                    {
                        // The length check sits before the byte comparison, so a full match is
                        // only reported when at least one byte follows the fifth matching byte; an
                        // array that ends exactly after "<?xml" returns false.
                        if (lIndex == arrCheck.Length)
                        {
                            boolRetVal = true;
                            break;
                        }
                        if (arrBytes[lLoop] != arrCheck[lIndex])
                        {
                            break;
                        }
                        lIndex++;
                    }
                } // if (boolRetVal == true)
            } // if the array is valid

            return boolRetVal;
        } // IsAsciiXml

        #endregion

        #region Properties

        /// <summary>
        /// Returns an empty string rather than null when no database or session is set, so callers
        /// can show or compare it without a null check.
        /// </summary>
        public string DatabaseFilename
        {
            get
            {
                if (_Database == null)
                    return "";
                if (_Database.Session == null)
                    return "";
                else
                    return _Database.Session.FileName;
            }
        } // DatabaseFilename

        #endregion

        /// <summary>
        /// Performs no work and always returns true; the object only needs Database assigned before
        /// use.
        /// </summary>
        public bool Inititalize()
        {
            return true;
        } // Inititalize

        #region Public Properties

        /// <summary>
        /// Database
        /// </summary>
        public CNetSqLiteDatabase Database
        {
            get
            {
                return _Database;
            }
            // Assigning replaces the database used by every later call; nothing is opened, checked
            // or closed here, and setting null makes the database methods return false or empty
            // results.
            set
            {
                _Database = value;
            }
        } // Database

        /// <summary>
        /// TableName
        /// </summary>
		public string TableName
        {
            get
            {
                return _strDatabaseName;
            }
        } // TableName

        /// <summary>
        /// Hands out the shared static list itself, not a copy, so a caller that adds or removes
        /// names changes the header-only column selection for every instance in the process.
        /// </summary>
        public static List<string> HeaderOnlyForbiddenFields
        {
            get
            {
                return _cHeaderOnlyForbiddenFields;
            }
        } // HeaderOnlyForbiddenFields

        #endregion

        #region Public

        /// <summary>
        /// CreateTables
        /// </summary>
        /// 20130717
		public bool CreateTables()
        {
            // Starts false and becomes true only when the table already exists or the CREATE
            // statement has been executed.
            bool boolRetVal = false;
            string szTableName = String.Empty;
            SQLiteCommand sqLiteCommand = null;
            string szSqlStatement = String.Empty;
            string szSqlStatementFields = String.Empty;
            CNetReflection<CManagedSqLiteMeasurement> cNetReflection = null;

            // Returns true without changes when the table already exists; an existing table is
            // never altered to a new column set.
            if ((_Database != null) && (_Database.Session != null))
            {
                if (CNetSqLiteWrapper.IsTableExists(_Database.Session, _strDatabaseName) == true)
                {
                    boolRetVal = true;
                }
                else
                {
					// The reflection helper supplies the property names and types of the
					// measurement class, which GetFields turns into the column list; the table
					// layout therefore follows that class.
					var objectSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteMeasurement));
                    cNetReflection = objectSetters;

                    if (cNetReflection != null)
                    {
                        szTableName = _strDatabaseName;

                        // The table name is concatenated into the statement text, not bound as a
                        // parameter, because SQLite does not accept parameters for identifiers.
                        szSqlStatement = @"CREATE TABLE " + szTableName;
                        szSqlStatement += " (";

                        // GetFields returns the comma-separated "name TYPE" list that the Replace
                        // calls below rewrite; an empty result leaves the statement unfinished and
                        // CreateTables returns false without executing anything.
                        szSqlStatementFields = CNetSqLiteWrapper.GetFields(cNetReflection.PropertyNames, cNetReflection.PropertyTypes, szTableName/*"ObjectName"*/, false);
                        if (String.IsNullOrEmpty(szSqlStatementFields) == false)
                        {
                            // GetFields emits plain "name TYPE" pairs; constraints are spliced in
                            // afterwards by text replacement, so these patterns must match its
                            // output exactly or the constraint is silently dropped.
                            szSqlStatementFields = szSqlStatementFields.Replace("_Id TEXT", "_Id TEXT NOT NULL PRIMARY KEY");
                            // The workspace link is mandatory, and its cascade options make
                            // deleting or renaming a workspace id delete or rewrite every
                            // measurement row that points to it.
                            szSqlStatementFields = szSqlStatementFields.Replace("_WorkspaceId TEXT", "_WorkspaceId TEXT NOT NULL REFERENCES Workspaces(_Id) on delete cascade on update cascade");
                            // Default 1 matches the NameId that Clear assigns to a new
                            // measurement.
                            szSqlStatementFields = szSqlStatementFields.Replace("_NameId INT64", "_NameId INT64 NOT NULL DEFAULT " + (1).ToString());
                            // An explicit NULL default lets a measurement belong to no group; in
                            // SQLite a composite foreign key with any NULL column is not checked,
                            // so the _Groups constraint below only applies when a group name is
                            // set.
                            szSqlStatementFields = szSqlStatementFields.Replace("_GroupName TEXT", "_GroupName TEXT DEFAULT NULL");
                            szSqlStatement += szSqlStatementFields;
                            // The composite foreign keys reference _Groups and _SubWorkspace, so
                            // those tables must exist with matching columns before rows are
                            // inserted when foreign key enforcement is on.
                            szSqlStatement += ", FOREIGN KEY (_WorkspaceId, _GroupName, _NameId) REFERENCES _Groups(_WorkspaceId, _Name, _NameId) on delete no action on update no action";
                            szSqlStatement += ", FOREIGN KEY (_WorkspaceId, _NameId) REFERENCES _SubWorkspace(_WorkspaceId, _NameId) on delete cascade on update cascade)";

                            // The command is created on the project's own session, never on a
                            // references session, so the table is always created in the main
                            // database.
                            sqLiteCommand = new SQLiteCommand(szSqlStatement,
                                                              _Database.Session);
                            if (sqLiteCommand != null)
                            {
                                // Exceptions from ExecuteNonQuery, for example when the referenced
                                // tables are malformed, are not caught here and reach the caller.
                                sqLiteCommand.ExecuteNonQuery();
                                sqLiteCommand.Dispose();
                                sqLiteCommand = null;

                                boolRetVal = true;
                            }
                        } // if (String.IsNullOrEmpty(szSqlStatementFields) == false)
                    } // if (cNetReflection != null)
                } // if (CNetSqLiteWrapper.IsTableExists(_Database.Connection, _strDatabaseName) == true)
            } // if ((_Database != null) && (_Database.Session != null))

            if (sqLiteCommand != null)
            {
                sqLiteCommand.Dispose();
                sqLiteCommand = null;
            }

            // Returns false when no session is open, the reflection data is missing or GetFields
            // produced no columns; true otherwise.
            return boolRetVal;
        } // CreateTables

        /// <summary>
        /// BuildSqlQueries
        /// </summary>
        /// 20120706
        /// 20131107 - globale Abfragen => sonst werden bei der éberagenden Suche in der Ergebnisliste nur die lokalen Ergebnisse angezeigt!
        /// 20131108 - Anzeige an welchem Prjekt die Daten liegen
        /// 20140915 - auch Projektnamen übergeben, damit in der Ergebnisliste der Projektname eingeblendet werden kann
        /// 20170623 - inkrementelle Suche geht nicht => WhereClause NEU => WHERE, letztes AND entfernen!
        [ComVisible(false)]
        public CNetSqLiteQueries BuildSqlQueries(List<string> cDatabaseNames /*für multiple Suche vorgesehen*/,
                                                 List<string> cFieldNames,
                                                 List<string> cQueryKeys,
                                                 List<string> cQueryValues,
                                                 Boolean bHeaderOnly)
        {
            // Always returned, even when the inputs are rejected; callers tell failure from
            // success by an empty collection.
            CNetSqLiteQueries cQueries = new CNetSqLiteQueries();

            string szQuery = String.Empty;
            string szFrom = String.Empty;
            string szWhere = String.Empty;
            StringBuilder sbSqlQuery = null;
            // A fresh list, so the caller's cFieldNames is copied rather than shared and is not
            // changed by later steps.
            List<string> cFields = new List<string>();
            Boolean useExtendedFrom = false;

            // Hinweise zu JOIN-Operation
            // http://www.w3schools.com/sql/sql_join.asp
            Dictionary<string/*databaseName*/, CNetSqLiteProjectInfo> referenceDBs = null;

            // Chosen once here and used for the database name of the single local query.
            SQLiteConnection useSession = null;

            if (_Database != null)
            {
                useSession = _Database.Session;

                // When a references database is attached, all queries run on its session instead
                // of the project's own.
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    useSession = _Database.References.Session;
                }

                // Keys and values are matched by position, so the two lists must have the same
                // length; a mismatch or any null list returns the empty query set without a
                // message.
                if ((useSession != null) &&
                    (cFieldNames != null) &&
                    (cQueryKeys != null) &&
                    (cQueryValues != null) &&
                    (cQueryKeys.Count == cQueryValues.Count))
                {
                    // Projektnamen holen
                    if (_Database.ReferencesDatabaseUsed == true)
					{
						// Keyed by the attached database name, which is used as the schema prefix
						// in the FROM clause built below.
						referenceDBs = _Database.References.GetVirtualProjectsInfo(cDatabaseNames);

						// Extended FROM clauses are used only when at least one linked project was
						// found; otherwise a single local query is built.
						if (referenceDBs.Count > 0)
							useExtendedFrom = true;
					} // if (_Database.ReferencesDatabaseUsed == true)

					// Explicit field names take precedence; an empty list means all table columns,
					// or the header-only set when bHeaderOnly is set.
					if (cFieldNames.Count > 0)
                    {
                        // Worked example: cFieldNames ["Name", "Size"] selects just those two
                        // columns; an empty list with bHeaderOnly true selects every mapped
                        // property except XArray, YRealArray and YImagArray.
                        foreach (string szFieldName in cFieldNames)
                        {
                            cFields.Add(szFieldName);
                        }
                    }
                    else
                    {
                        // bHeaderOnly only matters on this path; explicit field names are used as
                        // given even if they include the array columns.
                        cFields = GetMeasurementTableFieldNames(bHeaderOnly);
                    } // if (cFieldNames.Count > 0)

                    // With no fields to select no query is built and HeaderOnly is not set on the
                    // returned set.
                    if (cFields.Count > 0)
                    {
                        if (useExtendedFrom == false)
                        {
                            // The local query passes the default database name as both source and
                            // target and no FROM override, so the wrapper builds the plain select
                            // on the table.
                            sbSqlQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(),
                                                                         TableName,
                                                                         cQueryKeys, cQueryValues,
                                                                         cFields/*Spalten*/,
                                                                         TableName,
                                                                         CNetSqLiteWrapper.DefaultDatabaseName(),
                                                                         null);
                            if (sbSqlQuery == null)
                                return cQueries;

                            szQuery = sbSqlQuery.ToString();
                            cQueries.Add(szQuery, 1);
                            // A single entry keyed by the session's database name is created here
                            // so both branches leave referenceDBs populated.
                            referenceDBs = new Dictionary<string, CNetSqLiteProjectInfo>(); ;
                            referenceDBs.Add(useSession.Database, new CNetSqLiteProjectInfo());
                        }
                        else
                        {
                            // One query per linked project, each selecting the same fields with
                            // the same filters, so a search over three projects yields three
                            // queries in the set.
                            foreach (KeyValuePair<string/*databaseName*/, CNetSqLiteProjectInfo> referenceDB in referenceDBs)
                            {
                                // Each linked project gets its own query joining its table to the
                                // main table on _Id, e.g. " from P1.Measurements,
                                // main.Measurements where main.Measurements._Id  =
                                // P1.Measurements._Id" for key P1.
                                szFrom = string.Format
                                    (" from {0}.{1}, main.{2} where main.{3}._Id  = {4}.{5}._Id",
                                    referenceDB.Key, TableName, TableName, TableName,
                                    referenceDB.Key, TableName);

                                sbSqlQuery = CNetSqLiteWrapper.BuildSqlQuery(CNetSqLiteWrapper.DefaultDatabaseName(),
                                                                             TableName,
                                                                             cQueryKeys, cQueryValues,
                                                                             cFields/*Spalten*/,
                                                                             TableName,
                                                                             referenceDB.Key,
                                                                             szFrom);
                                // A failed build for any project returns the queries collected so
                                // far, not an empty set.
                                if (sbSqlQuery == null)
                                    return cQueries;

                                szQuery = sbSqlQuery.ToString();
                                cQueries.Add(szQuery, 1);
                            }
                        } // if (useExtendedFrom == false)

                        // Recorded on the query set so that readers of the results know whether
                        // the array columns were left out.
                        cQueries.HeaderOnly = bHeaderOnly;
                    } // if (cFields.Count > 0)
                } // if ((_Database != null) && (_Database.Session != null) &&...
            } // if (_Database != null)

            return cQueries;
        } // BuildSqlQueries

        /// <summary>
        /// GetSqLiteResults
        /// </summary>
        public CNetSqLiteQueryResults GetSqLiteResults(CNetSqLiteQueries cQueries)
        {
            // Returned whether or not the queries ran; it stays empty when no session is available
            // or no queries were passed.
            CNetSqLiteQueryResults cQueryResults = new CNetSqLiteQueryResults();

			SQLiteConnection useSession = null;

            if (_Database != null)
            {
                useSession = _Database.Session;

                // Uses the same session choice as BuildSqlQueries, so queries built against the
                // references database also run against it.
                if (_Database.ReferencesDatabaseUsed == true)
                {
                    useSession = _Database.References.Session;
                }

                if ((useSession != null) &&
                    (cQueries != null) && (cQueries.Count > 0) &&
                    (cQueryResults != null))
                {
                    // References is dereferenced here even when ReferencesDatabaseUsed is false,
                    // so a database without a references object throws at this point.
                    cQueries.VirtualProjects = _Database.References.GetVirtualProjectsInfo();
					// Project and workspace info are attached to the query set before execution so
					// the wrapper can match each result to its virtual project.
					cQueries.VirtualWorkspaces = _Database.References.GetVirtualWorkspacesInfo();

					Stopwatch stopWatch = new Stopwatch();
                    stopWatch.Start();

					// The type argument tells the wrapper which mapped class the rows belong to;
					// the boolean result is not passed on, and cQueryResults is returned either
					// way.
					if (CNetSqLiteWrapper.GetSqLiteQueryResults<CManagedSqLiteMeasurement>(useSession,
                                                                                       cQueries,
                                                                                       cQueryResults) == true)
                    {
                        stopWatch.Stop();
                    } // if (CNetSqLiteWrapper.GetSqLiteQueryResults(_Database.Session, ...
                } // if ((_Database != null) && (_Database.Session != null) &&...
            } // if (_Database != null)

            return cQueryResults;
        } // GetSqLiteResults

		/// <summary>
        /// GetSqLiteMeasurement
        /// </summary>
        /// 20130716 Userdefinierte Klasse statt object
        /// 20141002 Us_FunctionQualifier wurde im neuen Projektbrowser nicht geschrieben
		public CManagedSqLiteMeasurement GetSqLiteMeasurement(CNetSqLiteQueryResult cQueryResult)
        {
            // A new measurement is built for every call; the method does not reuse or cache
            // objects.
            CManagedSqLiteMeasurement Measurement = null;
			object objValue = null;
	        string szValue = String.Empty;
	        byte[] arrBytesValue = null;
	        UInt32 sizeofFloat = 0;
	        Int64 lValueCount = 0;
            float[] arrFloatValue = null;

            // The constructor runs Clear, so every column missing from the result keeps its
            // default; for a header-only query XArray, YRealArray and YImagArray stay null.
            Measurement = new CManagedSqLiteMeasurement();
            if (Measurement != null)
            {
                // NEU für die inkrementelle Suche! der jeweilige Projektname, für den das Ergebnis gilt
                Measurement.VirtualDatabaseName = cQueryResult.VirtualDatabaseName;

                // Prüfung mit -1 ist wichtig! Sonst kann nur der erste Wert aus dem _QueryResult geholt werden!

                int intIndex = -1;

				intIndex = cQueryResult.Contains("VersionNumber");
				// Direct casts like this one require the stored value to be boxed as exactly that
				// type; a failed cast throws out of this method, which has no catch.
				if (intIndex != -1)
                    Measurement.VersionNumber = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("Id");
                if (intIndex != -1)
                    Measurement.Id = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("WorkspaceId");
                if (intIndex != -1)
                    Measurement.WorkspaceId = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("Name");
                if (intIndex != -1)
                    Measurement.Name = (string)cQueryResult.FieldValues(intIndex);
                
                intIndex = cQueryResult.Contains("FunctionType");
                if (intIndex != -1)
                    Measurement.FunctionType = (int)cQueryResult.FieldValues(intIndex);

                // Booleans go through CNetSqLiteDatabase.GetAsBool rather than a cast, matching
                // how the other boolean columns below are read.
                intIndex = cQueryResult.Contains("RespDofNegative");
                if (intIndex != -1)
                    Measurement.RespDofNegative = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("ResponseChannel");
                if (intIndex != -1)
                    Measurement.ResponseChannel = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("Response");
                if (intIndex != -1)
                    Measurement.Response = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("ReferenceChannel");
                if (intIndex != -1)
                    Measurement.ReferenceChannel = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("Reference");
                if (intIndex != -1)
                    Measurement.Reference = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("XAxisType");
                if (intIndex != -1)
                    Measurement.XAxisType = (int)cQueryResult.FieldValues(intIndex);

                // Convert.ToSingle accepts whatever numeric type the reader boxed and narrows a
                // double to float, so stored REAL values may lose precision on the way in.
                intIndex = cQueryResult.Contains("XStart");
                if (intIndex != -1)
                    Measurement.XStart = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("XIncrement");
                if (intIndex != -1)
                    Measurement.XIncrement = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("XDimension");
                if (intIndex != -1)
                    Measurement.XDimension = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("UnitX");
                if (intIndex != -1)
                    Measurement.UnitX = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("Size");
                if (intIndex != -1)
                    Measurement.Size = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("Complex");
                if (intIndex != -1)
                    Measurement.Complex = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("YDimension");
                if (intIndex != -1)
                    Measurement.YDimension = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("UnitY");
                if (intIndex != -1)
                    Measurement.UnitY = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("AverageType");
                if (intIndex != -1)
                    Measurement.AverageType = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("AveragingParameter");
                if (intIndex != -1)
                    Measurement.AveragingParameter = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("Averages");
                if (intIndex != -1)
                    Measurement.Averages = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("Overlap");
                if (intIndex != -1)
                    Measurement.Overlap = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("WindowType");
                if (intIndex != -1)
                    Measurement.WindowType = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("WindowParameter");
                if (intIndex != -1)
                    Measurement.WindowParameter = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                // The time stays a string here; ReadSqLiteMeasurement converts it to a DateTime
                // later.
                intIndex = cQueryResult.Contains("MeasurementTime");
                if (intIndex != -1)
                {
                    string strDateTime = (string)cQueryResult.FieldValues(intIndex);
                    Measurement.MeasurementTime = strDateTime;
                } // if (intIndex != -1)

                intIndex = cQueryResult.Contains("TestId");
                if (intIndex != -1)
                    Measurement.TestId = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("FunctionQualifier");
                if (intIndex != -1)
                    Measurement.FunctionQualifier = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("AcousticWeighting");
                if (intIndex != -1)
                    Measurement.AcousticWeighting = (string)cQueryResult.FieldValues(intIndex);
                
                intIndex = cQueryResult.Contains("WeightingType");
                // This is the only integer column guarded against null, so rows where the column
                // is NULL keep the default from Clear.
                if ((intIndex != -1) && (cQueryResult.FieldValues(intIndex) != null))
                    Measurement.WeightingType = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("Environment");
                if (intIndex != -1)
                    Measurement.Environment = (string)cQueryResult.FieldValues(intIndex);
                
                intIndex = cQueryResult.Contains("UserId");
                if (intIndex != -1)
                    Measurement.UserId = (string)cQueryResult.FieldValues(intIndex);
                
                intIndex = cQueryResult.Contains("Order");
                if (intIndex != -1)
                    Measurement.Order = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));
                
                intIndex = cQueryResult.Contains("RPM");
                if (intIndex != -1)
                    Measurement.RPM = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("Z");
                if (intIndex != -1)
                    Measurement.Z = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("ZDimension");
                if (intIndex != -1)
                    Measurement.ZDimension = (string)cQueryResult.FieldValues(intIndex);

				intIndex = cQueryResult.Contains("UnitZ");
				if (intIndex != -1)
					Measurement.UnitZ = (string)cQueryResult.FieldValues(intIndex);

				intIndex = cQueryResult.Contains("BandwidthCorrectionFactor");
                if (intIndex != -1)
                    Measurement.BandwidthCorrectionFactor = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("OctaveType");
                // Convert.ToInt32 accepts any numeric boxed type, whereas the direct (int)
                // unboxing casts elsewhere throw if the reader returns a different integer type
                // such as Int64.
                if (intIndex != -1)
                    Measurement.OctaveType = Convert.ToInt32(cQueryResult.FieldValues(intIndex));
                
                intIndex = cQueryResult.Contains("Power");
                if (intIndex != -1)
                    Measurement.Power = (int)cQueryResult.FieldValues(intIndex);
                
                intIndex = cQueryResult.Contains("Overload");
                if (intIndex != -1)
                    Measurement.Overload = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("StorageUnitX");
                if (intIndex != -1)
                    Measurement.StorageUnitX = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("StorageUnitY");
                if (intIndex != -1)
                    Measurement.StorageUnitY = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("ClsidLoader");
                if (intIndex != -1)
                    Measurement.ClsidLoader = (string)cQueryResult.FieldValues(intIndex);
                
                intIndex = cQueryResult.Contains("ChannelFileID");
                if (intIndex != -1)
                    Measurement.ChannelFileID = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("IsUncompleted");
                if (intIndex != -1)
                    Measurement.IsUncompleted = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(intIndex));
                
                intIndex = cQueryResult.Contains("IsUsefullData");
                if (intIndex != -1)
                    Measurement.IsUsefullData = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(intIndex));
                
                intIndex = cQueryResult.Contains("CompressionFactor");
                if (intIndex != -1)
                    Measurement.CompressionFactor = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));
                
                intIndex = cQueryResult.Contains("CheckOnUnicId");
                if (intIndex != -1)
                    Measurement.CheckOnUnicId = CNetSqLiteDatabase.GetAsBool(cQueryResult.FieldValues(intIndex));
                
                intIndex = cQueryResult.Contains("FileSamples");
                if (intIndex != -1)
                    Measurement.FileSamples = (int)cQueryResult.FieldValues(intIndex);
                
                intIndex = cQueryResult.Contains("Usage");
                if (intIndex != -1)
                    Measurement.Usage = (int)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("SoftwareRevision");
                if (intIndex != -1)
                    Measurement.SoftwareRevision = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("OriginWorkspace");
                if (intIndex != -1)
                    Measurement.OriginWorkspace = (string)cQueryResult.FieldValues(intIndex);

                intIndex = cQueryResult.Contains("dBRef");
                if (intIndex != -1)
                    Measurement.dBRef = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                intIndex = cQueryResult.Contains("ForceExponentialParameter");
                if (intIndex != -1)
                    Measurement.ForceExponentialParameter = (float)System.Convert.ToSingle(cQueryResult.FieldValues(intIndex));

                // Only a byte array is deserialized; a NULL or text value leaves the signal range
                // at its cleared defaults, and the Deserialize result is ignored.
                intIndex = cQueryResult.Contains("SignalRange");
                if (intIndex != -1)
                {
					objValue = cQueryResult.FieldValues(intIndex);
                    if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                    {
                        arrBytesValue = (Byte[])objValue;
                        if (arrBytesValue != null)
                        {
                           Measurement.SignalRange.Deserialize(arrBytesValue);
                        }
                    } // if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                } // if (intIndex != -1)

                // The parameters list was emptied by Clear, so Deserialize appends into an empty
                // list and every call yields only the stored parameters.
                intIndex = cQueryResult.Contains("Parameters");
                if (intIndex != -1)
                {
					objValue = cQueryResult.FieldValues(intIndex);
                    if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                    {
                        arrBytesValue = (Byte[])objValue;
                        if (arrBytesValue != null)
                        {
                            Measurement.Parameters.Deserialize(arrBytesValue);
                        }
                    } // if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                } // if (intIndex != -1)

                // Arrays

                intIndex = cQueryResult.Contains("XArray");
                // Found only when the query selected the column, which header-only queries never
                // do.
                if (intIndex != -1)
                {
                    objValue = cQueryResult.FieldValues(intIndex);
                    if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                    {
                        arrBytesValue = (Byte[])objValue;
                        if ((arrBytesValue != null) && (arrBytesValue.Length > 0))
                        {
                            sizeofFloat = sizeof(float);
                            // Four bytes per float: a 4096-byte blob yields 1024 values. A length
                            // not divisible by four drops the remainder in the count, yet
                            // BlockCopy still copies the full byte length.
                            lValueCount = (arrBytesValue.Length) / sizeofFloat;
                            if (lValueCount > 0)
                            {
                                arrFloatValue = new float[lValueCount];
                                // BlockCopy moves the raw bytes into the float array without any
                                // conversion, so the stored blob must use the same float layout
                                // and byte order as this process.
                                System.Buffer.BlockCopy(arrBytesValue, 0, arrFloatValue, 0, arrBytesValue.Length);
                                Measurement.XArray = arrFloatValue;
                            }
                        }
                    } // if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                } // if (intIndex != -1)

                // Decoded exactly like XArray: a blob of n bytes becomes n/4 floats, and an empty
                // or NULL column leaves YRealArray null.
                intIndex = cQueryResult.Contains("YRealArray");
                if (intIndex != -1)
                {
                    // Buffer.BlockCopy is avaliable since .NET 2.0
                    objValue = cQueryResult.FieldValues(intIndex);
                    if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                    {
                        arrBytesValue = (Byte[])objValue;
                        if ((arrBytesValue != null) && (arrBytesValue.Length > 0))
                        {
                            sizeofFloat = sizeof(float);
                            lValueCount = (arrBytesValue.Length) / sizeofFloat;
                            if (lValueCount > 0)
                            {
                                arrFloatValue = new float[lValueCount];
                                System.Buffer.BlockCopy(arrBytesValue, 0, arrFloatValue, 0, arrBytesValue.Length);
                                Measurement.YRealArray = arrFloatValue;
                            }
                        }
                    } // if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                } // if (intIndex != -1)

                // Read whenever the column is present, independent of the Complex flag, so a row
                // can deliver an imaginary array even when Complex is false.
                intIndex = cQueryResult.Contains("YImagArray");
                if (intIndex != -1)
                {
                    // Buffer.BlockCopy is avaliable since .NET 2.0
                    objValue = cQueryResult.FieldValues(intIndex);
                    if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                    {
                        arrBytesValue = (Byte[])objValue;
                        if ((arrBytesValue != null) && (arrBytesValue.Length > 0))
                        {
                            sizeofFloat = sizeof(float);
                            lValueCount = (arrBytesValue.Length) / sizeofFloat;
                            if (lValueCount > 0)
                            {
                                arrFloatValue = new float[lValueCount];
                                System.Buffer.BlockCopy(arrBytesValue, 0, arrFloatValue, 0, arrBytesValue.Length);
                                Measurement.YImagArray = arrFloatValue;
                            }
                        }
                    } // if ((objValue != null) && (objValue.GetType() == typeof(Byte[])))
                } // if (intIndex != -1)

				intIndex = cQueryResult.Contains("Flags");
				if (intIndex != -1)
					Measurement.Flags = (Int64)cQueryResult.FieldValues(intIndex);

				intIndex = cQueryResult.Contains("NameId");
				if (intIndex != -1)
					Measurement.NameId = (Int64)cQueryResult.FieldValues(intIndex);

				intIndex = cQueryResult.Contains("GroupName");
				// Kept as object so a NULL group name can stay DBNull, matching the nullable
				// _GroupName column.
				if (intIndex != -1)
					Measurement.GroupName = (Object)cQueryResult.FieldValues(intIndex);
            } // if (Measurement != null)

            // Never null; for an empty result row it holds only the Clear defaults plus
            // VirtualDatabaseName.
            return Measurement;
        } // GetSqLiteMeasurement

        /// <summary>
        /// PrepareInsertUpdateStatement
        /// </summary>
        /// 20130716 Userdefinierte Klasse statt object

        private Boolean PrepareInsertUpdateStatement(CManagedSqLiteMeasurement Measurement,
		                                             ref List<String> cNames,
		                                             ref List<Object> cValues)
		{
			// Any lists passed in are replaced by new ones; the two lists are index-paired, so
			// each name added must be followed by its value before the next name.
			cNames = new List<string>();
			cValues = new List<object>();

			// Names are the property names without the underscore prefix that the Column
			// attributes carry.
			cNames.Add("VersionNumber");
			cValues.Add(Measurement.VersionNumber);

			cNames.Add("Id");
			cValues.Add(Measurement.Id);

	        cNames.Add("WorkspaceId");
	        cValues.Add(Measurement.WorkspaceId);

	        cNames.Add("Name");
			cValues.Add(Measurement.Name);

			cNames.Add("FunctionType");
			cValues.Add(Measurement.FunctionType);

	        cNames.Add("RespDofNegative");
	        cValues.Add(Measurement.RespDofNegative
                            ? true
                            : false);

	        cNames.Add("ResponseChannel");
	        cValues.Add(Measurement.ResponseChannel);

	        cNames.Add("Response");
	        cValues.Add(Measurement.Response);

	        cNames.Add("ReferenceChannel");
	        cValues.Add(Measurement.ReferenceChannel);

	        cNames.Add("Reference");
	        cValues.Add(Measurement.Reference);

	        cNames.Add("XAxisType");
	        cValues.Add(Measurement.XAxisType);

	        cNames.Add("XStart");
	        cValues.Add(Measurement.XStart);

	        cNames.Add("XIncrement");
	        cValues.Add(Measurement.XIncrement);

	        cNames.Add("XDimension");
	        cValues.Add(Measurement.XDimension);

	        cNames.Add("UnitX");
	        cValues.Add(Measurement.UnitX);

	        cNames.Add("Size");
	        cValues.Add(Measurement.Size);

			cNames.Add("Complex");
			cValues.Add(Measurement.Complex
				? true
				: false);

			cNames.Add("YDimension");
	        cValues.Add(Measurement.YDimension);

	        cNames.Add("UnitY");
	        cValues.Add(Measurement.UnitY);

	        cNames.Add("AverageType");
	        cValues.Add(Measurement.AverageType);

	        cNames.Add("AveragingParameter");
	        cValues.Add(Measurement.AveragingParameter);

	        cNames.Add("Averages");
	        cValues.Add(Measurement.Averages);

	        cNames.Add("Overlap");
	        cValues.Add(Measurement.Overlap);

	        cNames.Add("WindowType");
	        cValues.Add(Measurement.WindowType);

	        cNames.Add("WindowParameter");
	        cValues.Add(Measurement.WindowParameter);

	        cNames.Add("MeasurementTime");
	        // MeasurementTime, SoftwareRevision and OriginWorkspace are expected to be set by the
	        // caller; the asserts fire only in debug builds and an empty value is still written.
	        Debug.Assert((!String.IsNullOrEmpty(Measurement.MeasurementTime)));
	        // Written unchanged as text; ReadSqLiteMeasurement later parses it as an ISO time and
	        // returns null for the whole measurement if that fails.
	        cValues.Add(Measurement.MeasurementTime);

	        cNames.Add("TestId");
	        cValues.Add(Measurement.TestId);

	        cNames.Add("FunctionQualifier");
	        cValues.Add(Measurement.FunctionQualifier);

	        cNames.Add("AcousticWeighting");
	        cValues.Add(Measurement.AcousticWeighting);

	        cNames.Add("WeightingType");
	        // Written as a plain int, which GetSqLiteMeasurement reads back with a null check and
	        // ReadSqLiteMeasurement casts to the WeightingType enum.
	        cValues.Add(Measurement.WeightingType);

	        cNames.Add("Environment");
	        cValues.Add(Measurement.Environment);

	        cNames.Add("UserId");
	        cValues.Add(Measurement.UserId);

	        cNames.Add("Order");
	        cValues.Add(Measurement.Order);

	        cNames.Add("RPM");
	        cValues.Add(Measurement.RPM);

	        cNames.Add("Z");
	        cValues.Add(Measurement.Z);

	        cNames.Add("ZDimension");
	        cValues.Add(Measurement.ZDimension);

	        cNames.Add("UnitZ");
	        cValues.Add(Measurement.UnitZ);

	        cNames.Add("BandwidthCorrectionFactor");
	        cValues.Add(Measurement.BandwidthCorrectionFactor);

	        cNames.Add("OctaveType");
	        cValues.Add(Measurement.OctaveType);

	        cNames.Add("Power");
	        cValues.Add(Measurement.Power);

	        cNames.Add("Overload");
	        cValues.Add(Measurement.Overload);

	        cNames.Add("StorageUnitX");
	        cValues.Add(Measurement.StorageUnitX);

	        cNames.Add("StorageUnitY");
	        cValues.Add(Measurement.StorageUnitY);

	        cNames.Add("ClsidLoader");
	        cValues.Add(Measurement.ClsidLoader);

	        cNames.Add("ChannelFileID");
	        cValues.Add(Measurement.ChannelFileID);

	        cNames.Add("IsUncompleted");
	        cValues.Add(Measurement.IsUncompleted
                            ? true
                            : false);

	        cNames.Add("IsUsefullData");
	        cValues.Add(Measurement.IsUsefullData
                            ? true
                            : false);

	        cNames.Add("CompressionFactor");
	        cValues.Add(Measurement.CompressionFactor);

	        cNames.Add("CheckOnUnicId");
	        cValues.Add(Measurement.CheckOnUnicId
                            ? true
                            : false);

	        cNames.Add("FileSamples");
	        cValues.Add(Measurement.FileSamples);

	        cNames.Add("Usage");
	        cValues.Add(Measurement.Usage);

	        cNames.Add("SoftwareRevision");
	        Debug.Assert((!String.IsNullOrEmpty(Measurement.SoftwareRevision)));
	        cValues.Add(Measurement.SoftwareRevision);

	        cNames.Add("OriginWorkspace");
	        Debug.Assert((!String.IsNullOrEmpty(Measurement.OriginWorkspace)));
	        cValues.Add(Measurement.OriginWorkspace);

	        cNames.Add("dBRef");
	        cValues.Add(Measurement.dBRef);

	        cNames.Add("ForceExponentialParameter");
	        cValues.Add(Measurement.ForceExponentialParameter);

	        cNames.Add("SignalRange");
	        // Statistics and parameters are stored as XML byte blobs, the signal range in UTF-8
	        // and parameters in UTF-16.
	        cValues.Add(Measurement.SignalRange.Serialize());

	        cNames.Add("Parameters");
	        cValues.Add(Measurement.Parameters.Serialize());

	        // The X array is only stored for non-numeric axis types; for AxisType.Number the axis
	        // is implied by XStart and XIncrement.
	        if (Measurement.XAxisType != (int)AxisType.AXIS_EQUIDISTANT)
	        {
		        // Reached only when XAxisType is not AXIS_EQUIDISTANT; with the Clear default no
		        // XArray entry is added, so an insert leaves that column unset and an update keeps
		        // its previous value.
		        cNames.Add("XArray");
		        cValues.Add(CNetSqLiteWrapper.ConvertFloatToByteArray(Measurement.XArray));
	        }

	        cNames.Add("YRealArray");
	        // Always written, also for a measurement without curve data; GetSqLiteMeasurement
	        // reads a blob of n bytes back as n/4 floats.
	        cValues.Add(CNetSqLiteWrapper.ConvertFloatToByteArray(Measurement.YRealArray));

	        // The imaginary part is written only for complex data; an update of a record that
	        // turns non-complex leaves the old YImagArray column unchanged because it is not in
	        // the update list.
	        if (Measurement.Complex)
	        {
		        cNames.Add("YImagArray");
		        cValues.Add(CNetSqLiteWrapper.ConvertFloatToByteArray(Measurement.YImagArray));
	        }

	        cNames.Add("Flags");
	        cValues.Add(Measurement.Flags);

	        cNames.Add("NameId");
	        // Together with WorkspaceId this value must match a row in _SubWorkspace, and with
	        // GroupName a row in _Groups, when foreign key enforcement is on.
	        cValues.Add(Measurement.NameId);

	        cNames.Add("GroupName");
	        // The DBNull default from Clear becomes a NULL column value, which leaves the group
	        // foreign key unchecked.
	        cValues.Add((Object)Measurement.GroupName);

	        // Returns true whenever it completes; callers still test the result, but no input
	        // leads to false.
	        return true;
		} // PrepareInsertUpdateStatement

		/// <summary>
		/// UpdateSqLiteMeasurement
		/// </summary>
		/// 20130716 Userdefinierte Klasse statt object
		public bool UpdateSqLiteMeasurement(CManagedSqLiteMeasurement Measurement,
                                            String strTable)
        {
            var boolRetVal = false;
            SQLiteCommand sqLiteCommand = null;
            List<String> cNames = null;
            List<Object> cValues = null;
            string szSqlRequest = String.Empty;

            if ((String.IsNullOrEmpty(strTable) == false) &&
                (_Database != null) && (_Database.Session != null))
            {
                // The command is created first so that BuildUpdateRequest can add its values to
                // this command's Parameters collection before the text is set.
                sqLiteCommand = new SQLiteCommand(_Database.Session);
                // PrepareInsertUpdateStatement runs only after the command exists; its name and
                // value lists then become the SET part of the update.
                if ( sqLiteCommand != null && PrepareInsertUpdateStatement(Measurement, ref cNames, ref cValues) )
				{
					// The row is matched by the Id column, so Measurement.Id must identify an
					// existing row; an unknown Id updates nothing and still returns true.
					StringBuilder sbSqlRequest = CNetSqLiteWrapper.BuildUpdateRequest(strTable,
					                                                                  cNames,
					                                                                  cValues,
					                                                                  ColumnsCommonlyUsed._Id.ToString(),
					                                                                  Measurement.Id,
					                                                                  sqLiteCommand.Parameters);
					if (sbSqlRequest != null)
					{
						szSqlRequest = sbSqlRequest.ToString();
						// The request text is taken from the builder only when it returned one; a
						// null builder result leaves the method returning false.
						sqLiteCommand.CommandText = szSqlRequest;
						sqLiteCommand.ExecuteNonQuery();
						sqLiteCommand.Dispose();
						sqLiteCommand = null;

						boolRetVal = true;
					}
				} // if ( sqLiteCommand != null && PrepareInsertUpdateStatement(...) )
            }; // if ((String.IsNullOrEmpty(strTable) == false) && ...

            // The command is disposed here when the update was not executed, for example when the
            // request builder returned null.
            if (sqLiteCommand != null)
            {
                sqLiteCommand.Dispose();
                sqLiteCommand = null;
            }

            // False for an empty table name, a missing session or a failed request build; true
            // after the statement ran.
            return boolRetVal;
        } // UpdateSqLiteMeasurement

        /// <summary>
        /// Inserts a new row; returns false if the table name is empty or no session is open,
        /// otherwise the result of AddSqLite.
        /// </summary>
        public Boolean AddSqLiteMeasurement(CManagedSqLiteMeasurement Measurement,
                                            string strTable)
        {
            Boolean boolRetVal = false;
            List<string> cNames = new List<string>();
            List<object> cValues = new List<object>();
            string szSqlRequest = String.Empty;

            if ((String.IsNullOrEmpty(strTable) == false) &&
                (_Database != null) && (_Database.Session != null))
            {
                // The table comes from the caller rather than TableName, so the same name and
                // value lists can be written to any table with matching columns.
                if (PrepareInsertUpdateStatement(Measurement, ref cNames, ref cValues) == true)
                {
                    boolRetVal = CNetSqLiteWrapper.AddSqLite(_Database.Session,
                                                             strTable,
                                                             cNames,
                                                             cValues,
                                                             null,
                                                             false);
                } // if (PrepareInsertUpdateStatement(Measurement, ref cNames, ref cValues) == true)
            } // if ((_Database != null) && (_Database.Session != null) && ...

            return boolRetVal;
        } // AddSqLiteMeasurement

        /// <summary>
        /// GetMeasurementTableFieldNames
        /// </summary>
        [ComVisible(false)]
        public List<string> GetMeasurementTableFieldNames(Boolean bHeaderOnly)
        {
            // An empty list is returned when no database is set or the reflection data is missing,
            // which makes BuildSqlQueries build no query.
            List<string> cRetVal = new List<string>();
            CNetReflection<CManagedSqLiteMeasurement> cNetReflection = null;

            if (_Database != null)
            {
				// The reflection data is fetched in both cases, but only the header-only branch
				// reads its property list.
				var objectSetters = _Database.GetObjectSetters(typeof(CManagedSqLiteMeasurement));
                cNetReflection = objectSetters;

                if (cNetReflection != null)
                {
                    // Header-only names come from the mapped class properties, not the table, so
                    // columns existing only in the database are not listed.
                    if (bHeaderOnly == true)
                    {
                        // Worked example: the header-only list starts with every reflected
                        // property name, including Id, Name and the three array properties, and
                        // then loses XArray, YRealArray and YImagArray below.
                        foreach (PropertyInfo cPropertyInfo in cNetReflection.PropertyInfos)
                        {
                            string szPropertyName = cPropertyInfo.Name;
                            cRetVal.Add(szPropertyName);
                        } // foreach (PropertyInfo cPropertyInfo in cNetReflection.PropertyInfos)

                        // strip away from result:
                        foreach (string szPropertyName in _cHeaderOnlyForbiddenFields)
                        {
                            // Remove deletes the first match and ignores names that are not in the
                            // list, so removing an absent name is harmless.
                            cRetVal.Remove(szPropertyName);
                        } 
                    }
                    else
                    {
                        // The full list is read from the live table schema, so it follows the
                        // database even when it has columns the class lacks.
                        cRetVal = _Database.GetTableFieldNames(TableName);
                    } // if (bHeaderOnly == true)
                } // if (cNetReflection != null)
            }

            return cRetVal;
        } // GetMeasurementTableFieldNames

        /// <summary>
        /// ReadSqLiteMeasurement
        /// </summary>
        /// 201300710
        public INetMeasurement ReadSqLiteMeasurement(CManagedSqLiteMeasurement ManagedMeasurement)
        {
            // Type.Missing fills the optional COM arguments of Parameters.Add; it is held in a
            // variable because Add takes its arguments by ref.
            Object objNothing = Type.Missing;
            INetMeasurement cMeasurement = null;

            if (ManagedMeasurement != null)
            {
                // Any exception during the copy is logged and turns the result into null, so
                // callers cannot receive a partly filled measurement.
                try
                {
                    cMeasurement = new CNetMeasurement();
                    if (cMeasurement != null)
                    {
                        // Carried over so the result still shows which linked project it was found
                        // in.
                        cMeasurement.VirtualDatabaseName = ManagedMeasurement.VirtualDatabaseName;

                        // Only the fields assigned in this block reach the result; VersionNumber,
                        // WorkspaceId, Flags, NameId and GroupName stay in the managed object.
                        cMeasurement.Id = ManagedMeasurement.Id;
                        cMeasurement.Name = ManagedMeasurement.Name;
                        // Casting an int to an enum never throws, so an unknown stored number
                        // passes through as an undefined enum value.
                        cMeasurement.FunctionType = (ELSAVIO.Common.Enums.FunctionType)ManagedMeasurement.FunctionType;
                        cMeasurement.RespDofNegative = ManagedMeasurement.RespDofNegative;
                        cMeasurement.ResponseChannel = ManagedMeasurement.ResponseChannel;
                        cMeasurement.Response = ManagedMeasurement.Response;
                        cMeasurement.ReferenceChannel = ManagedMeasurement.ReferenceChannel;
                        cMeasurement.Reference = ManagedMeasurement.Reference;
                        cMeasurement.XAxisType = (AxisType)ManagedMeasurement.XAxisType;
                        cMeasurement.XStart = ManagedMeasurement.XStart;
                        cMeasurement.XIncrement = ManagedMeasurement.XIncrement;
                        cMeasurement.XDimension = ManagedMeasurement.XDimension;
                        cMeasurement.UnitX = ManagedMeasurement.UnitX;
                        cMeasurement.Size = ManagedMeasurement.Size;
                        cMeasurement.Complex = ManagedMeasurement.Complex;
                        cMeasurement.YDimension = ManagedMeasurement.YDimension;
                        cMeasurement.UnitY = ManagedMeasurement.UnitY;
                        cMeasurement.AverageType = (AverageType)ManagedMeasurement.AverageType;
                        cMeasurement.AveragingParameter = ManagedMeasurement.AveragingParameter;
                        cMeasurement.Averages = ManagedMeasurement.Averages;
                        cMeasurement.Overlap = ManagedMeasurement.Overlap;
                        cMeasurement.WindowType = (WindowType)ManagedMeasurement.WindowType;
                        cMeasurement.WindowParameter = ManagedMeasurement.WindowParameter;

                        string strDateTime = ManagedMeasurement.MeasurementTime;
                        // The stored string must be an ISO time; a conversion failure is caught
                        // below, logged, and the whole result becomes null.
                        cMeasurement.MeasurementTime = CNetDateTime.ConvertIsoStringToDateTime(strDateTime);

                        cMeasurement.TestId = ManagedMeasurement.TestId;
                        cMeasurement.FunctionQualifier = ManagedMeasurement.FunctionQualifier;
                        cMeasurement.AcousticWeighting = ManagedMeasurement.AcousticWeighting;
                        cMeasurement.WeightingType = (WeightingType)ManagedMeasurement.WeightingType;
                        cMeasurement.Environment = ManagedMeasurement.Environment;
                        cMeasurement.UserId = ManagedMeasurement.UserId;
                        cMeasurement.Order = ManagedMeasurement.Order;
                        cMeasurement.RPM = ManagedMeasurement.RPM;
                        cMeasurement.Z = ManagedMeasurement.Z;
                        cMeasurement.ZDimension = ManagedMeasurement.ZDimension;
                        cMeasurement.UnitZ = ManagedMeasurement.UnitZ;
                        cMeasurement.BandwidthCorrectionFactor = ManagedMeasurement.BandwidthCorrectionFactor;
                        cMeasurement.OctaveType = (Octave)ManagedMeasurement.OctaveType;
                        cMeasurement.Power = ManagedMeasurement.Power;
                        cMeasurement.Overload = (RangeInfo)ManagedMeasurement.Overload;
                        cMeasurement.StorageUnitX = ManagedMeasurement.StorageUnitX;
                        cMeasurement.StorageUnitY = ManagedMeasurement.StorageUnitY;
                        cMeasurement.ClsidLoader = ManagedMeasurement.ClsidLoader;
                        cMeasurement.ChannelFileID = ManagedMeasurement.ChannelFileID;
                        cMeasurement.IsUncompleted = ManagedMeasurement.IsUncompleted;
                        cMeasurement.IsUsefullData = ManagedMeasurement.IsUsefullData;
                        cMeasurement.CompressionFactor = ManagedMeasurement.CompressionFactor;
                        cMeasurement.CheckOnUnicId = ManagedMeasurement.CheckOnUnicId;
                        cMeasurement.FileSamples = ManagedMeasurement.FileSamples;
                        cMeasurement.Usage = (InputUsage)ManagedMeasurement.Usage;
                        cMeasurement.SoftwareRevision = ManagedMeasurement.SoftwareRevision;
                        cMeasurement.OriginWorkspace = ManagedMeasurement.OriginWorkspace;
                        cMeasurement.dBRef = ManagedMeasurement.dBRef;
                        cMeasurement.ForceExponentialParameter = ManagedMeasurement.ForceExponentialParameter;

                        // The statistics are copied field by field into the signal range object
                        // that the new CNetMeasurement already holds; the managed signal range
                        // object itself is not handed over.
                        cMeasurement.SignalRange.Min = ManagedMeasurement.SignalRange.Min;
                        cMeasurement.SignalRange.Max = ManagedMeasurement.SignalRange.Max;
                        cMeasurement.SignalRange.OverallMin = ManagedMeasurement.SignalRange.OverallMin;
                        cMeasurement.SignalRange.OverallMax = ManagedMeasurement.SignalRange.OverallMax;
                        cMeasurement.SignalRange.Mean = ManagedMeasurement.SignalRange.Mean;
                        cMeasurement.SignalRange.Rms = ManagedMeasurement.SignalRange.Rms;
                        cMeasurement.SignalRange.StandardDeviation = ManagedMeasurement.SignalRange.StandardDeviation;
                        cMeasurement.SignalRange.Factor = ManagedMeasurement.SignalRange.Factor;
                        cMeasurement.SignalRange.UnitOffset = ManagedMeasurement.SignalRange.UnitOffset;
                        cMeasurement.SignalRange.Range = ManagedMeasurement.SignalRange.Range;

                        // Each parameter is turned into a CNetParameter whose Parent is set to the
                        // new measurement before it is added.
                        foreach (CManagedSqLiteParameter cItem in ManagedMeasurement.Parameters.Items)
                        {
                            INetParameter cParameter = new CNetParameter();
                            if (cParameter != null)
                            {
                                Object objAddItem;

                                cParameter.Name = cItem.Name;
                                cParameter.Value = cItem.Value;

                                objAddItem = cParameter;

                                cParameter.Parent = cMeasurement as INetBusinessObjectBase;
                                // The COM-style Add takes its arguments by ref, so the item and
                                // the missing-value placeholders must be held in variables.
                                cMeasurement.Parameters.Add(ref objAddItem, ref objNothing, ref objNothing, ref objNothing);

                            } // if (cParameter != null)
                        } // foreach (CManagedSqLiteParameter cItem in ManagedMeasurement.Parameters.Items)

                        // Arrays are assigned only when present, so a header-only measurement
                        // leaves the target's arrays as CNetMeasurement initialises them.
                        if (ManagedMeasurement.XArray != null)
                        {
                            cMeasurement.XArray = ManagedMeasurement.XArray;
                        }

                        if (ManagedMeasurement.YRealArray != null)
                        {
                            cMeasurement.YRealArray = ManagedMeasurement.YRealArray;
                        }

                        if (ManagedMeasurement.YImagArray != null)
                        {
                            cMeasurement.YImagArray = ManagedMeasurement.YImagArray;
                        }
                    } // if (cMeasurement != null)
                }
                catch (Exception arg)
                {
                    // The exception is logged with the method name, and the half-built result is
                    // discarded.
                    Logger.Error(arg, 2827, "ReadSqLiteMeasurement");
                    cMeasurement = null;
                }
            } // if (ManagedMeasurement != null)

            // Null when the input was null or the copy failed; otherwise a fully populated
            // measurement.
            return cMeasurement;
        } // ReadSqLiteMeasurement

        #endregion

        /// <summary>
        /// Holds the measurement's name/value parameters and converts them to and from a single
        /// UTF-16 XML blob stored in the _Parameters column.
        /// </summary>
        public class CManagedSqLiteParameters
        {
            /// <summary>
            /// Stamped into the Version attribute by Serialize and restored by Deserialize; nothing
            /// else reads it.
            /// </summary>
            private const int _VERSION1 = 20131224;
            private int _lVersionNumber;
            /// <summary>
            /// Created once per instance; CManagedSqLiteMeasurement.Clear empties it in place, and
            /// Deserialize only appends to it.
            /// </summary>
            private List<CManagedSqLiteParameter> _cParameters = new List<CManagedSqLiteParameter>();

            public CManagedSqLiteParameters()
            {
                _lVersionNumber = _VERSION1;
            }

            public int VersionNumber
            {
                get
                {
                    return _lVersionNumber;
                }
                set
                {
                    _lVersionNumber = value;
                }
            }

            /// <summary>
            /// Hidden from COM because a generic List cannot be exposed through a COM interface.
            /// </summary>
            [ComVisible(false)]
            public List<CManagedSqLiteParameter> Items
            {
                get
                {
                    return _cParameters;
                }
            }

            /// <summary>
            /// Worked example: two parameters produce a Parameters element with Version, Count="2"
            /// and two Parameter children, each carrying Name and Value attributes, all encoded as
            /// UTF-16.
            /// </summary>
            public Byte[] Serialize()
            {
                Byte[] arrBytes = null;

                String strXMLDocument = String.Empty;

                MemoryStream memStream = new MemoryStream();
                if (memStream != null)
                {
                    // Parameters are written as UTF-16 while the signal range below is written as
                    // UTF-8; Deserialize distinguishes the two with IsAsciiXml, so changing either
                    // encoding must keep that detection working.
                    using (XmlTextWriter writer = new XmlTextWriter(memStream, Encoding.Unicode))
                    {
                        writer.WriteStartDocument();

                        writer.WriteStartElement("Parameters");
                        writer.WriteAttributeString("Version", _lVersionNumber.ToString());
                        // Count is written for readers of the XML; Deserialize does not read it
                        // and instead counts the Parameter elements.
                        writer.WriteAttributeString("Count", _cParameters.Count.ToString());

                        foreach (CManagedSqLiteParameter cParameter in _cParameters)
                        {
                            writer.WriteStartElement("Parameter");
                            writer.WriteAttributeString("Name", cParameter.Name.ToString());
                            // Name and Value must not be null, since ToString is called on them;
                            // CManagedSqLiteParameter.Clear sets both to empty strings.
                            writer.WriteAttributeString("Value", cParameter.Value.ToString());
                            writer.WriteEndElement();
                        } // foreach (CManagedSqLiteParameter cParameter in cParameters)

                        writer.WriteEndElement(); // Parameters

                        writer.WriteEndDocument();

                        // Flush pushes the writer's buffered output into the memory stream;
                        // without it ToArray could return an empty or truncated document.
                        writer.Flush();

                        memStream.Position = 0;
                        // ToArray returns the whole buffer, taken inside the using block before
                        // the writer is disposed.
                        arrBytes = memStream.ToArray();
                    }
                }
                if (memStream != null)
                {
                    memStream.Close();
                    memStream.Dispose();
                    memStream = null;
                }
                return arrBytes;
            } // Serialize

            /// <summary>
            /// Returns false only for null or empty input; parse errors, a missing Name or Value
            /// attribute and a bad Version are logged and still return true, possibly with some
            /// items already added.
            /// </summary>
            public bool Deserialize(Byte[] arrBytes)
            {
                try
                {
                    XDocument xDocument = null;
                    if (arrBytes == null)
                        return false;
                    if (arrBytes.Length == 0)
                        return false;

                    String strXMLDocument = String.Empty;
                    // Serialize's UTF-16 output puts a zero byte after '<', so IsAsciiXml returns
                    // false and the Unicode branch decodes it; UTF-8 blobs take the first branch.
                    if (CNetSqLiteMeasurements.IsAsciiXml(arrBytes) == true)
                        strXMLDocument = Encoding.UTF8.GetString(arrBytes);
                    else
                    {
                        strXMLDocument = Encoding.Unicode.GetString(arrBytes);
                        // UTF-16 decoding of a buffer can leave trailing whitespace or padding
                        // characters, which XDocument.Parse would reject after the root element.
                        strXMLDocument = strXMLDocument.TrimEnd();
                    }

                    // A leading preamble is removed first because XDocument.Parse fails on a
                    // byte-order mark left in the string.
                    xDocument = XDocument.Parse(CNetPreamble.RemoveIfAny(strXMLDocument));
                    if (xDocument == null)
                        return false;

                    foreach (XElement eSearchFilters in xDocument.Elements("Parameters"))
                    {
                        if ((eSearchFilters.HasAttributes == true) && (eSearchFilters.Attribute("Version") != null))
                        {
                            // A non-numeric Version throws FormatException, which the catch below
                            // logs, skipping the Parameter elements.
                            VersionNumber = Int32.Parse(eSearchFilters.Attribute("Version").Value);
                        }
                        foreach (XElement eParameter in eSearchFilters.Elements("Parameter"))
                        {
                            if (eParameter.HasAttributes == true)
                            {
                                // Each element becomes a fresh parameter object, so Name and Value
                                // start as empty strings before being set.
                                CManagedSqLiteParameter cParameter = new CManagedSqLiteParameter();
                                cParameter.Name = eParameter.Attribute("Name").Value;
                                cParameter.Value = eParameter.Attribute("Value").Value;
                                // Items are appended, not replaced; deserializing twice into the
                                // same object duplicates every parameter.
                                Items.Add(cParameter);
                            }
                        }
                    }
                }
                catch (Exception arg)
                {
                    // Errors are only logged; the method still reports success to its caller.
                    Logger.Error(arg, 234, "Deserialize");
                }
                return true;
            } // Deserialize
        } // CManagedSqLiteParameters

        /// <summary>
        /// A single name/value pair, both held as strings; numbers or other types must be converted
        /// by the caller.
        /// </summary>
        public class CManagedSqLiteParameter
        {
            private const int _VERSION1 = 20131224;
            private int _lVersionNumber;
            private string _szName;
            private string _szValue;

            public CManagedSqLiteParameter()
            {
                Clear();
            } // CManagedSqLiteParameter

            public int VersionNumber
            {
                get
                {
                    return _lVersionNumber;
                }
                set
                {
                    _lVersionNumber = value;
                }
            } // VersionNumber

            public String Name
            {
                get
                {
                    return _szName;
                }
                set
                {
                    _szName = value;
                }
            } // Name

            public String Value
            {
                get
                {
                    return _szValue;
                }
                set
                {
                    _szValue = value;
                }
            } // Value

            /// <summary>
            /// Empty strings rather than null keep Serialize's ToString calls from failing on a new
            /// parameter.
            /// </summary>
            public void Clear()
            {
                _lVersionNumber = _VERSION1;
                _szName = "";
                _szValue = "";
            } // Clear
        } // CManagedSqLiteParameter

        /// <summary>
        /// Holds the signal statistics of a measurement and converts them to and from a UTF-8 XML
        /// blob stored in the _SignalRange column; all values are doubles except Range, which is a
        /// float.
        /// </summary>
        public class CManagedSqLiteSignalRange
        {
            /// <summary>
            /// Written as the Version attribute and replaced by whatever Version a deserialized
            /// document carries.
            /// </summary>
            private const int _VERSION1 = 20131217;
            private int _lVersionNumber;
            private double _fMin;
            private double _fMax;
            private double _fOverallMin;
            private double _fOverallMax;
            private double _fMean;
            private double _fRms;
            private double _fStandardDeviation;
            private double _fFactor;
            private double _fUnitOffset;
            private float _fRange;

            // CTor
            public CManagedSqLiteSignalRange()
            {
                Clear();
            } // CManagedSqLiteSignalRange

            #region Public Properties

            public int VersionNumber
            {
                get
                {
                    return _lVersionNumber;
                }
                set
                {
                    _lVersionNumber = value;
                }
            } // VersionNumber

            public double Min
            {
                get
                {
                    return _fMin;
                }
                set
                {
                    _fMin = value;
                }
            } // Min

            public double Max
            {
                get
                {
                    return _fMax;
                }
                set
                {
                    _fMax = value;
                }
            } // Max

            public double OverallMin
            {
                get
                {
                    return _fOverallMin;
                }
                set
                {
                    _fOverallMin = value;
                }
            } // OverallMin

            public double OverallMax
            {
                get
                {
                    return _fOverallMax;
                }
                set
                {
                    _fOverallMax = value;
                }
            } // OverallMax

            public double Mean
            {
                get
                {
                    return _fMean;
                }
                set
                {
                    _fMean = value;
                }
            } // Mean

            public double Rms
            {
                get
                {
                    return _fRms;
                }
                set
                {
                    _fRms = value;
                }
            } // Rms

            public double StandardDeviation
            {
                get
                {
                    return _fStandardDeviation;
                }
                set
                {
                    _fStandardDeviation = value;
                }
            } // StandardDeviation

            public double Factor
            {
                get
                {
                    return _fFactor;
                }
                set
                {
                    _fFactor = value;
                }
            } // Factor

            public double UnitOffset
            {
                get
                {
                    return _fUnitOffset;
                }
                set
                {
                    _fUnitOffset = value;
                }
            } // UnitOffset

            public float Range
            {
                get
                {
                    return _fRange;
                }
                set
                {
                    _fRange = value;
                }
            } // Range

            /// <summary>
            /// Called by the constructor and by CManagedSqLiteMeasurement.Clear; resets every
            /// statistic to zero in place so references to this object stay valid.
            /// </summary>
            public void Clear()
            {
                _lVersionNumber = _VERSION1;
                _fMin = 0.0;
                _fMax = 0.0;
                _fOverallMin = 0.0;
                _fOverallMax = 0.0;
                _fMean = 0.0;
                _fRms = 0.0;
                _fStandardDeviation = 0.0;
                _fFactor = 0.0;
                _fUnitOffset = 0.0;
                _fRange = 0.0F;
            }
            #endregion

            /// <summary>
            /// Worked example: Mean 0.5 serialized under a culture with a comma decimal separator
            /// is written as Mean="0,5", because ToString uses the current culture;
            /// ParseStoredDouble accepts that form on read.
            /// </summary>
            public Byte[] Serialize()
            {
                Byte[] arrBytes = null;

                String strXMLDocument = String.Empty;

                MemoryStream memStream = new MemoryStream();
                if (memStream != null)
                {
                    // Written as UTF-8, so IsAsciiXml recognises it on read and Deserialize
                    // decodes it with Encoding.UTF8.
                    using (XmlTextWriter writer = new XmlTextWriter(memStream, Encoding.UTF8))
                    {
                        // The document has a SignalRanges root holding exactly one SignalRange
                        // element, the shape Deserialize reads through Root.Element.
                        writer.WriteStartDocument();

                        writer.WriteStartElement("SignalRanges");
                        writer.WriteStartElement("SignalRange");
                        writer.WriteAttributeString("Version", _lVersionNumber.ToString());
                        writer.WriteAttributeString("Min", _fMin.ToString());
                        writer.WriteAttributeString("Max", _fMax.ToString());
                        writer.WriteAttributeString("OverallMin", _fOverallMin.ToString());
                        writer.WriteAttributeString("OverallMax", _fOverallMax.ToString());
                        writer.WriteAttributeString("Mean", _fMean.ToString());
                        writer.WriteAttributeString("Rms", _fRms.ToString());
                        writer.WriteAttributeString("StandardDeviation", _fStandardDeviation.ToString());
                        writer.WriteAttributeString("Factor", _fFactor.ToString());
                        writer.WriteAttributeString("UnitOffset", _fUnitOffset.ToString());
                        // Range is a float, so its text has float precision, and Deserialize
                        // parses it as a double and narrows it back.
                        writer.WriteAttributeString("Range", _fRange.ToString());
                        writer.WriteEndElement(); // SignalRange
                        writer.WriteEndElement(); // SignalRanges

                        writer.WriteEndDocument();

                        // Flush is required before ToArray for the same reason as in the parameter
                        // serializer.
                        writer.Flush();

                        memStream.Position = 0;
                        arrBytes = memStream.ToArray();
                    }
                }
                if (memStream != null)
                {
                    memStream.Close();
                    memStream.Dispose();
                    memStream = null;
                }
                return arrBytes;
            } // Serialize

            /// <summary>
            /// Returns false only for null or empty input; any parse failure, including a missing
            /// attribute, is logged and still returns true with the fields assigned so far.
            /// </summary>
            public Boolean Deserialize(Byte[] arrBytes)
            {
                try
                {
                    XDocument xDocument = null;
                    if (arrBytes == null)
                        return false;
                    if (arrBytes.Length == 0)
                        return false;

                    String strXMLDocument = String.Empty;
                    // UTF-8 documents written by Serialize pass IsAsciiXml; anything else is
                    // decoded as UTF-16.
                    if (CNetSqLiteMeasurements.IsAsciiXml(arrBytes) == true)
                        strXMLDocument = Encoding.UTF8.GetString(arrBytes);
                    else
                    {
                        strXMLDocument = Encoding.Unicode.GetString(arrBytes);
                        strXMLDocument = strXMLDocument.TrimEnd();
                    }

                    xDocument = XDocument.Parse(CNetPreamble.RemoveIfAny(strXMLDocument));
                    if (xDocument == null)
                        return false;

                    // Root is assumed to be the SignalRanges element written by Serialize; a
                    // document without a SignalRange child makes eSignalRange null and ends in the
                    // catch block.
                    XElement eSignalRange = xDocument.Root.Element("SignalRange");
                    // An element without attributes leaves every field at its previous value and
                    // still returns true.
                    if (eSignalRange.HasAttributes == true)
                    {
                        // Version is parsed with Int32.Parse under the current culture, unlike the
                        // fallbacks used for the double values.
                        VersionNumber = Int32.Parse(eSignalRange.Attribute("Version").Value);
                        // Values are parsed as double, accepting both the invariant and the
                        // current culture, and a comma decimal separator as written under a
                        // comma-decimal culture.
                        Min = ParseStoredDouble(eSignalRange.Attribute("Min").Value);
                        Max = ParseStoredDouble(eSignalRange.Attribute("Max").Value);
                        OverallMin = ParseStoredDouble(eSignalRange.Attribute("OverallMin").Value);
                        OverallMax = ParseStoredDouble(eSignalRange.Attribute("OverallMax").Value);
                        Mean = ParseStoredDouble(eSignalRange.Attribute("Mean").Value);
                        Rms = ParseStoredDouble(eSignalRange.Attribute("Rms").Value);
                        StandardDeviation = ParseStoredDouble(eSignalRange.Attribute("StandardDeviation").Value);
                        Factor = ParseStoredDouble(eSignalRange.Attribute("Factor").Value);
                        UnitOffset = ParseStoredDouble(eSignalRange.Attribute("UnitOffset").Value);
                        // Parsed through the same helper as the doubles, then narrowed to float.
                        Range = (float)ParseStoredDouble(eSignalRange.Attribute("Range").Value);
                    }
                }
                catch (Exception arg)
                {
                    Logger.Error(arg, 587, "Deserialize");
                }
                return true;
            } // Deserialize

            /// <summary>
            /// Worked example: "0.5" parses on the first, invariant attempt. "0,5" fails it because
            /// NumberStyles.Float does not allow group separators; it succeeds on the second
            /// attempt under a comma-decimal culture, and otherwise becomes "0.5" and parses on the
            /// third. Text that none of them accept throws FormatException.
            /// </summary>
            private static double ParseStoredDouble(string strValue)
            {
                double dValue;
                if (double.TryParse(strValue, NumberStyles.Float, CultureInfo.InvariantCulture, out dValue))
                    return dValue;
                if (double.TryParse(strValue, NumberStyles.Float, CultureInfo.CurrentCulture, out dValue))
                    return dValue;
                return double.Parse(strValue.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
            } // ParseStoredDouble
        } // CManagedSqLiteSignalRange

		/// <summary>
		/// The LINQ mapping attribute ties this class to the table named by _strDatabaseName; each
		/// property's Column attribute gives its underscore-prefixed column name.
		/// </summary>
		[
			System.Data.Linq.Mapping.Table(Name = _strDatabaseName)
		]
		public class CManagedSqLiteMeasurement
		{
            #region Private Variables

			/// <summary>
			/// Stamped into VersionNumber by Clear and written to the _VersionNumber column on
			/// every insert or update.
			/// </summary>
			private const int _VERSION1 = 20131217;
            private int _lVersionNumber;
            private string _szId;
			private string _szVirtualDatabaseName;
			private string _szWorkspaceId;
			private string _szName;
            private int _FunctionType;
            private bool _boolRespDofNegative;
            private int _sResponseChannel;
            private string _szResponse;
            private int _sReferenceChannel;
            private string _szReference;
            private int _XAxisType;
            private float _fXStart;
            private float _fXIncrement;
            private string _szXDimension;
            private string _szUnitX;
            private Int32 _lSize;
            private Boolean _bComplex;
            private string _szYDimension;
            private string _szUnitY;
            private int _AverageType;
            private float _fAveragingParameter;
            private int _siAverages;
            private float _fOverlap;
            private int _WindowType;
            private float _fWindowParameter;
            private string _szMeasurementTime;
            private string _szTestId;
            private string _szFunctionQualifier;
            private string _szAcousticWeighting;
            private string _szEnvironment;
            private string _szUserId;
            private float _fOrder;
            private float _fRPM;
            private float _fZ;
            private string _szZDimension;
            private string _szUnitZ;
            private float _fwinForceExponentialParameter;
            private float _fBandwidthCorrectionFactor;
            private Int32 _lOctaveType;
            private Int32 _lPower;
            private int _Overload;
            private string _szStorageUnitX;
            private string _szStorageUnitY;
            private string _szClsidLoader;
            private string _szChannelFileID;
            private Boolean _bIsUncompleted;
            private Boolean _bIsUsefullData;
            private float _fCompressionFactor;
            private Boolean _bCheckOnUnicId;
            private Int32 _lFileSamples;
            private int _Usage;
            private string _szSoftwareRevision;
            private string _szOriginWorkspace;
            private float _fdBRef;
			private int _WeightingType;
            private float _fForceExponentialParameter;
            /// <summary>
            /// The three curve arrays are null until a query returns their blobs or a caller sets
            /// them; Clear sets them back to null.
            /// </summary>
            private float[] _XArray;
            private float[] _YRealArray;
            private float[] _YImagArray;
            private long _Flags;
            private long _NameId;
            /// <summary>
            /// Typed object so it can hold either a string group name or DBNull.Value for no group.
            /// </summary>
            private object _GroupName;
            /// <summary>
            /// Both nested objects are created with the measurement and reset in place by Clear,
            /// never replaced there.
            /// </summary>
            CManagedSqLiteSignalRange _cSignalRange = new CManagedSqLiteSignalRange();
            CManagedSqLiteParameters _cParameters = new CManagedSqLiteParameters();

            #endregion

            #region CTor/DTor

            /// <summary>
            /// CManagedSqLiteMeasurement
            /// </summary>
            public CManagedSqLiteMeasurement()
            {
                Clear();
            }

            #endregion

            #region Public

            /// <summary>
            /// The underscore-prefixed column names given here are the names the constraint
            /// patterns in CreateTables and the _Id join in BuildSqlQueries refer to.
            /// </summary>
            [
				System.Data.Linq.Mapping.Column(Name = "_VersionNumber")
			]
			public int VersionNumber
			{
				get
				{
					return _lVersionNumber;
				}
				set
				{
					_lVersionNumber = value;
				}
			}

        	/// <summary>
        	/// Maps to the primary key column _Id; UpdateSqLiteMeasurement uses this value to find
        	/// the row, and Clear sets it to an empty string.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_Id")
			]
			public string Id
            {
                get
                {
                    return _szId;
                }
                set
                {
                    _szId = value;
                }
            } // Id
			/// <summary>
			/// Must name an existing row in Workspaces(_Id), since CreateTables declares the column
			/// NOT NULL with that foreign key.
			/// </summary>
			[
				System.Data.Linq.Mapping.Column(Name = "_WorkspaceId")
			]
			public string WorkspaceId
			{
				// VirtualDatabaseName has no column mapping; it only records which linked project
				// a query result came from.
				get
				{
					return _szWorkspaceId;
				}
				set
				{
					_szWorkspaceId = value;
				}
			}
			/// <summary>
			/// Filled from the query result in GetSqLiteMeasurement and copied on by
			/// ReadSqLiteMeasurement, but never written to the table, since
			/// PrepareInsertUpdateStatement leaves it out.
			/// </summary>
			public string VirtualDatabaseName
			{
				get
				{
					return _szVirtualDatabaseName;
				}
				set
				{
					_szVirtualDatabaseName = value;
				}
			}

        	[
				System.Data.Linq.Mapping.Column(Name = "_Name")
			]
			public string Name
            {
                get
                {
                    return _szName;
                }
                set
                {
                    _szName = value;
                }
            } // Name

        	/// <summary>
        	/// Stored as an int and cast to the FunctionType enum in ReadSqLiteMeasurement.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_FunctionType")
			]
			public int FunctionType
            {
                get
                {
                    return _FunctionType;
                }
                set
                {
                    _FunctionType = value;
                }
            } // FunctionType

        	[
				System.Data.Linq.Mapping.Column(Name = "_RespDofNegative")
			]
			public bool RespDofNegative
            {
                get
                {
                    return _boolRespDofNegative;
                }
                set
                {
                    _boolRespDofNegative = value;
                }
            } // RespDofNegative

        	[
				System.Data.Linq.Mapping.Column(Name = "_ResponseChannel")
			]
			public int ResponseChannel
            {
                get
                {
                    return _sResponseChannel;
                }
                set
                {
                    _sResponseChannel = value;
                }
            } // ResponseChannel

        	[
				System.Data.Linq.Mapping.Column(Name = "_Response")
			]
			public string Response
            {
                get
                {
                    return _szResponse;
                }
                set
                {
                    _szResponse = value;
                }
            } // Response

        	/// <summary>
        	/// Channel numbers default to -1 in Clear.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_ReferenceChannel")
			]
			public int ReferenceChannel
            {
                get
                {
                    return _sReferenceChannel;
                }
                set
                {
                    _sReferenceChannel = value;
                }
            } // ReferenceChannel

        	[
				System.Data.Linq.Mapping.Column(Name = "_Reference")
			]
			public string Reference
            {
                get
                {
                    return _szReference;
                }
                set
                {
                    _szReference = value;
                }
            } // Reference

        	/// <summary>
        	/// Decides whether PrepareInsertUpdateStatement writes XArray: only values other than
        	/// AXIS_EQUIDISTANT put the array into the name list.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_XAxisType")
			]
			public int XAxisType
            {
                get
                {
                    return _XAxisType;
                }
                set
                {
                    _XAxisType = value;
                }
            } // XAxisType

        	[
				System.Data.Linq.Mapping.Column(Name = "_XStart")
			]
			public float XStart
            {
                get
                {
                    return _fXStart;
                }
                set
                {
                    _fXStart = value;
                }
            } // XStart

        	[
				System.Data.Linq.Mapping.Column(Name = "_XIncrement")
			]
			public float XIncrement
            {
                get
                {
                    return _fXIncrement;
                }
                set
                {
                    _fXIncrement = value;
                }
            } // XIncrement

        	[
				System.Data.Linq.Mapping.Column(Name = "_XDimension")
			]
			public string XDimension
            {
                get
                {
                    return _szXDimension;
                }
                set
                {
                    _szXDimension = value;
                }
            } // XDimension

        	[
				System.Data.Linq.Mapping.Column(Name = "_UnitX")
			]
			public string UnitX
            {
                get
                {
                    return _szUnitX;
                }
                set
                {
                    _szUnitX = value;
                }
            } // UnitX

        	[
				System.Data.Linq.Mapping.Column(Name = "_Size")
			]
			public Int32 Size
            {
                get
                {
                    return _lSize;
                }
                set
                {
                    _lSize = value;
                }
            } // Size

        	/// <summary>
        	/// Decides whether PrepareInsertUpdateStatement writes YImagArray; reading the column
        	/// does not depend on it.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_Complex")
			]
			public bool Complex
            {
                get
                {
                    return _bComplex;
                }
                set
                {
                    _bComplex = value;
                }
            } // Complex

        	[
				System.Data.Linq.Mapping.Column(Name = "_YDimension")
			]
			public string YDimension
            {
                get
                {
                    return _szYDimension;
                }
                set
                {
                    _szYDimension = value;
                }
            } // YDimension

        	[
				System.Data.Linq.Mapping.Column(Name = "_UnitY")
			]
			public string UnitY
            {
                get
                {
                    return _szUnitY;
                }
                set
                {
                    _szUnitY = value;
                }
            } // UnitY

        	[
				System.Data.Linq.Mapping.Column(Name = "_AverageType")
			]
			public int AverageType
            {
                get
                {
                    return _AverageType;
                }
                set
                {
                    _AverageType = value;
                }
            } // AverageType

        	[
				System.Data.Linq.Mapping.Column(Name = "_AveragingParameter")
			]
			public float AveragingParameter
            {
                get
                {
                    return _fAveragingParameter;
                }
                set
                {
                    _fAveragingParameter = value;
                }
            } // AveragingParameter

        	[
				System.Data.Linq.Mapping.Column(Name = "_Averages")
			]
			public int Averages
            {
                get
                {
                    return _siAverages;
                }
                set
                {
                    _siAverages = value;
                }
            } // Averages

        	[
				System.Data.Linq.Mapping.Column(Name = "_Overlap")
			]
			public float Overlap
            {
                get
                {
                    return _fOverlap;
                }
                set
                {
                    _fOverlap = value;
                }
            } // Overlap

        	[
				System.Data.Linq.Mapping.Column(Name = "_WindowType")
			]
			public int WindowType
            {
                get
                {
                    return _WindowType;
                }
                set
                {
                    _WindowType = value;
                }
            } // WindowType

        	[
				System.Data.Linq.Mapping.Column(Name = "_WindowParameter")
			]
			public float WindowParameter
            {
                get
                {
                    return _fWindowParameter;
                }
                set
                {
                    _fWindowParameter = value;
                }
            } // WindowParameter

        	/// <summary>
        	/// Kept as a string; ReadSqLiteMeasurement parses it as an ISO time, and
        	/// PrepareInsertUpdateStatement asserts in debug builds that it is not empty.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_MeasurementTime")
			]
			public string MeasurementTime
            {
                get
                {
                    return _szMeasurementTime;
                }
                set
                {
                    _szMeasurementTime = value;
                }
            } // MeasurementTime

        	[
				System.Data.Linq.Mapping.Column(Name = "_TestId")
			]
			public string TestId
            {
                get
                {
                    return _szTestId;
                }
                set
                {
                    _szTestId = value;
                }
            } // TestId

        	[
				System.Data.Linq.Mapping.Column(Name = "_FunctionQualifier")
			]
			public string FunctionQualifier
            {
                get
                {
                    return _szFunctionQualifier;
                }
                set
                {
                    _szFunctionQualifier = value;
                }
            } // FunctionQualifier

        	[
				System.Data.Linq.Mapping.Column(Name = "_AcousticWeighting")
			]
			public string AcousticWeighting
            {
                get
                {
                    return _szAcousticWeighting;
                }
                set
                {
                    _szAcousticWeighting = value;
                }
            } // AcousticWeighting

        	[
				System.Data.Linq.Mapping.Column(Name = "_Environment")
			]
			public string Environment
            {
                get
                {
                    return _szEnvironment;
                }
                set
                {
                    _szEnvironment = value;
                }
            } // Environment

        	[
				System.Data.Linq.Mapping.Column(Name = "_UserId")
			]
			public string UserId
            {
                get
                {
                    return _szUserId;
                }
                set
                {
                    _szUserId = value;
                }
            } // UserId

        	[
				System.Data.Linq.Mapping.Column(Name = "_Order")
			]
			public float Order
            {
                get
                {
                    return _fOrder;
                }
                set
                {
                    _fOrder = value;
                }
            } // Order

        	[
				System.Data.Linq.Mapping.Column(Name = "_RPM")
			]
			public float RPM
            {
                get
                {
                    return _fRPM;
                }
                set
                {
                    _fRPM = value;
                }
            } // RPM

        	[
				System.Data.Linq.Mapping.Column(Name = "_Z")
			]
			public float Z
            {
                get
                {
                    return _fZ;
                }
                set
                {
                    _fZ = value;
                }
            } // Z

        	[
				System.Data.Linq.Mapping.Column(Name = "_ZDimension")
			]
			public string ZDimension
            {
                get
                {
                    return _szZDimension;
                }
                set
                {
                    _szZDimension = value;
                }
            } // ZDimension

        	[
				System.Data.Linq.Mapping.Column(Name = "_UnitZ")
			]
			public string UnitZ
            {
                get
                {
                    return _szUnitZ;
                }
                set
                {
                    _szUnitZ = value;
                }
            } // UnitZ

        	[
				System.Data.Linq.Mapping.Column(Name = "_winForceExponentialParameter")
			]
			public float winForceExponentialParameter
            {
                get
                {
                    return _fwinForceExponentialParameter;
                }
                set
                {
                    _fwinForceExponentialParameter = value;
                }
            } // winForceExponentialParameter

        	[
				System.Data.Linq.Mapping.Column(Name = "_BandwidthCorrectionFactor")
			]
			public float BandwidthCorrectionFactor
            {
                get
                {
                    return _fBandwidthCorrectionFactor;
                }
                set
                {
                    _fBandwidthCorrectionFactor = value;
                }
            } // BandwidthCorrectionFactor

        	/// <summary>
        	/// GetSqLiteMeasurement reads this column through Convert.ToInt32;
        	/// ReadSqLiteMeasurement casts it to the Octave enum.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_OctaveType")
			]
			public Int32 OctaveType
            {
                get
                {
                    return _lOctaveType;
                }
                set
                {
                    _lOctaveType = value;
                }
            } // OctaveType

        	[
				System.Data.Linq.Mapping.Column(Name = "_Power")
			]
			public Int32 Power
            {
                get
                {
                    return _lPower;
                }
                set
                {
                    _lPower = value;
                }
            } // Power

        	/// <summary>
        	/// Stored as an int and cast to RangeInfo in ReadSqLiteMeasurement; Clear sets
        	/// IN_RANGE.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_Overload")
			]
			public int Overload
            {
                get
                {
                    return _Overload;
                }
                set
                {
                    _Overload = value;
                }
            } // Overload

        	[
				System.Data.Linq.Mapping.Column(Name = "_StorageUnitX")
			]
			public string StorageUnitX
            {
                get
                {
                    return _szStorageUnitX;
                }
                set
                {
                    _szStorageUnitX = value;
                }
            } // StorageUnitX

        	[
				System.Data.Linq.Mapping.Column(Name = "_StorageUnitY")
			]
			public string StorageUnitY
            {
                get
                {
                    return _szStorageUnitY;
                }
                set
                {
                    _szStorageUnitY = value;
                }
            } // StorageUnitY

        	[
				System.Data.Linq.Mapping.Column(Name = "_ClsidLoader")
			]
			public string ClsidLoader
            {
                get
                {
                    return _szClsidLoader;
                }
                set
                {
                    _szClsidLoader = value;
                }
            } // ClsidLoader

        	[
				System.Data.Linq.Mapping.Column(Name = "_ChannelFileID")
			]
			public string ChannelFileID
            {
                get
                {
                    return _szChannelFileID;
                }
                set
                {
                    _szChannelFileID = value;
                }
            } // ChannelFileID

        	[
				System.Data.Linq.Mapping.Column(Name = "_IsUncompleted")
			]
			public bool IsUncompleted
            {
                get
                {
                    return _bIsUncompleted;
                }
                set
                {
                    _bIsUncompleted = value;
                }
            } // IsUncompleted

        	[
				System.Data.Linq.Mapping.Column(Name = "_IsUsefullData")
			]
			public bool IsUsefullData
            {
                get
                {
                    return _bIsUsefullData;
                }
                set
                {
                    _bIsUsefullData = value;
                }
            } // IsUsefullData

        	[
				System.Data.Linq.Mapping.Column(Name = "_CompressionFactor")
			]
			public float CompressionFactor
            {
                get
                {
                    return _fCompressionFactor;
                }
                set
                {
                    _fCompressionFactor = value;
                }
            } // CompressionFactor

        	[
				System.Data.Linq.Mapping.Column(Name = "_CheckOnUnicId")
			]
			public bool CheckOnUnicId
            {
                get
                {
                    return _bCheckOnUnicId;
                }
                set
                {
                    _bCheckOnUnicId = value;
                }
            } // CheckOnUnicId

        	[
				System.Data.Linq.Mapping.Column(Name = "_FileSamples")
			]
			public Int32 FileSamples
            {
                get
                {
                    return _lFileSamples;
                }
                set
                {
                    _lFileSamples = value;
                }
            } // FileSamples

        	/// <summary>
        	/// Cast to the InputUsage enum in ReadSqLiteMeasurement; Clear sets INPUT_INACTIVE.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_Usage")
			]
			public int Usage
            {
                get
                {
                    return _Usage;
                }
                set
                {
                    _Usage = value;
                }
            } // Usage

        	[
				System.Data.Linq.Mapping.Column(Name = "_SoftwareRevision")
			]
			public string SoftwareRevision
            {
                get
                {
                    return _szSoftwareRevision;
                }
                set
                {
                    _szSoftwareRevision = value;
                }
            } // SoftwareRevision

			[
				System.Data.Linq.Mapping.Column(Name = "_OriginWorkspace")
			]
			public string OriginWorkspace
			{
				get
				{
					return _szOriginWorkspace;
				}
				set
				{
					_szOriginWorkspace = value;
				}
			} // OriginWorkspace

        	[
				System.Data.Linq.Mapping.Column(Name = "_dBRef")
			]
			public float dBRef
            {
                get
                {
                    return _fdBRef;
                }
                set
                {
                    _fdBRef = value;
                }
            } // dBRef

        	[
				System.Data.Linq.Mapping.Column(Name = "_WeightingType")
			]
			public int WeightingType
            {
                get
                {
                    return _WeightingType;
                }
                set
                {
                    _WeightingType = value;
                }
            } // WeightingType

        	[
				System.Data.Linq.Mapping.Column(Name = "_ForceExponentialParameter")
			]
			public float ForceExponentialParameter
            {
                get
                {
                    return _fForceExponentialParameter;
                }
                set
                {
                    _fForceExponentialParameter = value;
                }
            } // ForceExponentialParameter

        	/// <summary>
        	/// Stored as the UTF-8 XML blob from CManagedSqLiteSignalRange.Serialize, not as
        	/// separate columns.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_SignalRange")
			]
			public CManagedSqLiteSignalRange SignalRange
            {
                get
                {
                    return _cSignalRange;
                }
                set
                {
                    _cSignalRange = value;
                }
            } // SignalRange

        	/// <summary>
        	/// Stored as the UTF-16 XML blob from CManagedSqLiteParameters.Serialize.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_Parameters")
			]
			public CManagedSqLiteParameters Parameters
            {
                get
                {
                    return _cParameters;
                }
                set
                {
                    _cParameters = value;
                }
            } // Parameters

        	/// <summary>
        	/// Stored as a raw float blob: a 256-point axis is a 1024-byte value.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_XArray")
			]
			public float[] XArray
            {
                get
                {
                    return _XArray;
                }
                set
                {
                    _XArray = value;
                }
            } // XArray

        	[
				System.Data.Linq.Mapping.Column(Name = "_YRealArray")
			]
			public float[] YRealArray
            {
                get
                {
                    return _YRealArray;
                }
                set
                {
                    _YRealArray = value;
                }
            } // YRealArray

        	[
				System.Data.Linq.Mapping.Column(Name = "_YImagArray")
			]
			public float[] YImagArray
            {
                get
                {
                    return _YImagArray;
                }
                set
                {
                    _YImagArray = value;
                }
            } // YImagArray

        	[
				System.Data.Linq.Mapping.Column(Name = "_Flags")
			]
			public Int64 Flags
			{
				get
				{
					return _Flags;
				}
				set
				{
					_Flags = value;
				}
			} // Flags

        	/// <summary>
        	/// Part of both composite foreign keys, to _Groups and to _SubWorkspace; Clear sets 1,
        	/// matching the column default CreateTables declares.
        	/// </summary>
        	[
				System.Data.Linq.Mapping.Column(Name = "_NameId")
			]
			public Int64 NameId
			{
				get
				{
					return _NameId;
				}
				set
				{
					_NameId = value;
				}
			} // NameId

        	[
				System.Data.Linq.Mapping.Column(Name = "_GroupName")
			]
			public Object GroupName
			{
				get
				{
					return _GroupName;
				}
				set
				{
					_GroupName = value;
				}
			} // GroupName

			/// <summary>
			/// Runs from the constructor as well, so a new measurement already carries these
			/// values; GetSqLiteMeasurement depends on them for every column a query leaves out.
			/// </summary>
			public void Clear()
            {
                _lVersionNumber = _VERSION1;
                _szId = "";
                _szWorkspaceId = "";
                _szVirtualDatabaseName = "";
                _szName = "";
                // Defaults mirror the column defaults where they exist: NameId 1, GroupName DBNull
                // for a NULL group name.
                _FunctionType = (int)ELSAVIO.Common.Enums.FunctionType.FTYPE_UNKNOWN;
                _boolRespDofNegative = false;
                // -1 marks a channel as not set, for response and reference alike.
                _sResponseChannel = -1;
                _szResponse = "";
                _sReferenceChannel = -1;
                _szReference = "";
                // With this default PrepareInsertUpdateStatement leaves XArray out unless a caller
                // changes the axis type.
                _XAxisType = (int)AxisType.AXIS_EQUIDISTANT;
                _fXStart = 0.0F;
                _fXIncrement = 1.0F;
                _szXDimension = "";
                _szUnitX = "";
                _lSize = 0;
                // With Complex false, YImagArray is not written by PrepareInsertUpdateStatement.
                _bComplex = false;
                _szYDimension = "";
                _szUnitY = "";
                _AverageType = (int)ELSAVIO.Common.Enums.AverageType.AVG_UNKNOWN;
                _fAveragingParameter = 0.0F;
                _siAverages = 0;
                _fOverlap = 0.0F;
                _WindowType = (int)ELSAVIO.Common.Enums.WindowType.WIN_UNIFORM;
                _fWindowParameter = 1.0F;
                // Left empty here; callers must set it before saving, or the debug assertion in
                // PrepareInsertUpdateStatement fires and ReadSqLiteMeasurement later fails to
                // parse it.
                _szMeasurementTime = "";
                _szTestId = "";
                _szFunctionQualifier = "";
                // Unlike the other text fields, acoustic weighting defaults to "Off" rather than
                // an empty string.
                _szAcousticWeighting = "Off";
                _szEnvironment = "";
                _szUserId = "";
                _fOrder = 0.0F;
                _fRPM = 0.0F;
                _fZ = 0.0F;
                _szZDimension = "";
                _szUnitZ = "";
                _fwinForceExponentialParameter = 0.0F;
                _fBandwidthCorrectionFactor = 1.0F;
                _lOctaveType = (int)Octave.OCTAVE_OFF;
                _lPower = 1;
                _Overload = (int)RangeInfo.IN_RANGE;
                _szStorageUnitX = "";
                _szStorageUnitY = "";
                _szClsidLoader = "";
                _szChannelFileID = "";
                _bIsUncompleted = false;
                _bIsUsefullData = false;
                _fCompressionFactor = 1.0F;
                _bCheckOnUnicId = false;
                _lFileSamples = 0;
                _Usage = (int)InputUsage.INPUT_INACTIVE;
                _szSoftwareRevision = "";
                _szOriginWorkspace = "";
                _fdBRef = 0.0F;
                _WeightingType= (int)ELSAVIO.Common.Enums.WeightingType.WEIGHTING_OFF;
                _fForceExponentialParameter = 0.0F;
                // The signal range is reset in place, so a reference taken from SignalRange before
                // Clear sees the zeroed values.
                _cSignalRange.Clear();
                // The parameter list instance is kept and emptied, so references held to
                // Parameters stay valid after Clear.
                _cParameters.Items.Clear();
                // Nulling the arrays means a reused measurement does not carry curves from a
                // previous row into the next query result.
                _XArray = null;
                _YRealArray = null;
                _YImagArray = null;
                // The default flags value comes from ProjectBrowserHelper.FlagsDefaultValue, not a
                // constant in this class.
                _Flags = ProjectBrowserHelper.FlagsDefaultValue;
                _NameId = 1;
                _GroupName = DBNull.Value;
            }

            #endregion
        } // CManagedSqLiteMeasurement
    } // CNetSqLiteMeasurements
} // pelsaVio
