/*
 * Loads a unit table (dimensions, each holding units) from a SQLite file and writes changed
 * entries back, through one lazily created singleton. GetUnitTable and SetUnitTable each open the
 * file with _Connect, run _Get or _Set over the shared _session connection, and then call
 * _Disconnect, so a connection lives only for the length of one public call. _Get clears the table
 * and rebuilds it by reading every dimension row and then that dimension's unit rows. _Set writes
 * only entries flagged Modified: it inserts those with a negative Id and updates the rest, using
 * one transaction per dimension.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace CALDAZA.Common.Services.UnitTableSvc
{
    public class UnitTableDatabase
    {
		/// <summary>
		/// Connection used by _Connect, _Disconnect, _Get and _Set; a successful _Disconnect sets
		/// it to null, while a failed open leaves an unopened connection here that the next
		/// _Connect replaces.
		/// </summary>
		private SQLiteConnection _session;

		/// <summary>
		/// Only the Lazy initializer below calls this; adding any other constructor makes the first
		/// read of Instance throw InvalidOperationException.
		/// </summary>
		private UnitTableDatabase()
		{
		}

		#region _Instance
		// The lambda expression below tells Lazy<UnitTableDatabase> how to construct the singleton:
		// it looks up the single private, parameterless constructor via reflection and invokes it,
		// so only this lazy initializer creates the one and only instance of UnitTableDatabase.
		private static readonly Lazy<UnitTableDatabase> _instance =
			new Lazy<UnitTableDatabase>
			(
				() =>
				{
					// Public and NonPublic are both requested, so a public constructor would also
					// be counted by the check below.
					var ctors = typeof(UnitTableDatabase).GetConstructors(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);

					if (ctors.Count() != 1)
						throw new InvalidOperationException(String.Format("Type {0} must have exactly one constructor.", typeof(UnitTableDatabase)));

					// The count is already known to be one here, so this only checks that the
					// single constructor is private and takes no parameters.
					var ctor = ctors.SingleOrDefault(c => c.GetParameters().Count() == 0 && c.IsPrivate);
					if (ctor == null)
						throw new InvalidOperationException(String.Format("The constructor for {0} must be private and take no parameters.", typeof(UnitTableDatabase)));

					return (UnitTableDatabase)ctor.Invoke(null);
				}
			);

		/// <summary>
		/// Lazy&lt;T&gt; built from a factory defaults to ExecutionAndPublication, so concurrent
		/// first reads still create only one instance, and an exception from the factory is cached
		/// and rethrown on later reads.
		/// </summary>
		public static UnitTableDatabase Instance { get { return _instance.Value; } }

		#endregion _Instance

		#region _Connect / _Disconnect

		/// <summary>
		/// Returns false if a previously open connection cannot be closed or if opening fails;
		/// because of FailIfMissing=True, a path that does not exist makes Open throw instead of
		/// creating an empty file.
		/// </summary>
		public bool _Connect(string dbName)
		{
			// Disconnect, if currently connected
			if (_session != null && !_Disconnect())
			{
				// _session still holds the old connection here, because _Disconnect sets it to
				// null only after a successful close, so its Database name can be logged.
				ELSAVIO.Common.Logging.Logger.Error(string.Format("Database [{0}] disconnect failed. See msg of method _Disconnect().", _session.Database)); 
				return false;
			}
			
			// Connect
            //  Note: Without the 'FailIfMissing' parameter, a non-existing DB will ALWAYS be created with a 0-byte file size (which is an error).
			_session = new SQLiteConnection("" +
                    "Data Source=" + dbName + ";" +
                    "Version=3; FailIfMissing=True; Page Size=4096; Cache Size=10000;",
                    true
                );
            try
			{
				// Open failures are caught below and reported as false; _session keeps the
				// unopened connection until the next _Connect.
				_session.Open();
			}
			catch (Exception e)
			{
				ELSAVIO.Common.Logging.Logger.Error(string.Format("Database [{0}] open failed; (ConnectString = '{1}')", _session.Database, _session.ConnectionString), e);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Closes, disposes and clears only an open connection; a null or unopened connection is
		/// left as it is and reported as success.
		/// </summary>
		private bool _Disconnect()
		{
			if (_session != null && _session.State == ConnectionState.Open)
			{
				try
				{
					_session.Close();
					_session.Dispose();
					// Setting the field to null is what lets _Connect see that no session is
					// active.
					_session = null;
				}
				catch (DbException e)
				{
					// _session is not yet null here, because the assignment to null comes after
					// Close and Dispose.
					ELSAVIO.Common.Logging.Logger.Error(string.Format("Database [{0}] close failed.", _session.Database), e);
					return false;
				}
			}
			else
				return true;

			return true;
		}

		#endregion _Connect / _Disconnect

		#region _Get / _Set

		/// <summary>
		/// Fills unitTable from the open _session; on any exception it logs and clears the table
		/// again, so callers never receive part of a table, and GetUnitTable then returns false
		/// because the count is 0.
		/// </summary>
		private void _Get(UnitTableLibrary.UnitTable unitTable)
		{
			try
			{
				unitTable.Clear();

				// Note: DO NOT use "select * from caldazaDimension" BUT use "select Id, Name, Formula,..." since the
				//	fields are read by their position in the select list.
				using (SQLiteCommand cmdSelectDimension = new SQLiteCommand(_selectDimension, _session))
				{
					// One unit query is built before the loop and reused for every dimension; only
					// its single parameter value changes on each pass.
					SQLiteCommand cmdSelectUnit = new SQLiteCommand(_selectUnit, _session);
					cmdSelectUnit.Parameters.Add(new SQLiteParameter(_dimensionId, SqlDbType.Int));
					using (SQLiteDataReader readerDimension = cmdSelectDimension.ExecuteReader())
					{
						while (readerDimension.Read())
						{
							// The dimension returned by Put is the one the units are attached to;
							// columns 0 to 3 are Id, Name, Formula and DimFlags, in the order of
							// _selectDimension.
							UnitTableLibrary.Dimension dimension = unitTable.Dimensions.Put
								(
									new UnitTableLibrary.Dimension
									(
										unitTable,
										readerDimension.GetInt64(0),
										readerDimension.GetString(1),
										readerDimension.GetString(2),
										(ELSAVIO.Common.Enums.DimensionFlags)readerDimension.GetInt64(3),
										false
									)
								);

							// The unit reader runs while the dimension reader is still open on the
							// same connection.
							cmdSelectUnit.Parameters[0].Value = readerDimension.GetInt64(0);	// idDimension
							using (SQLiteDataReader readerUnit = cmdSelectUnit.ExecuteReader())
							{
								while (readerUnit.Read())
								{
									// Columns 0 to 7 follow _selectUnit: Id, IdDimension, Name,
									// ScaleFactor, Offset, DbRef, Dflt, AliasOfIdUnit; a NULL
									// AliasOfIdUnit is read as 0.
									dimension.Units.Put(new UnitTableLibrary.Unit(
															dimension,
															readerUnit.GetInt64(0),
															readerUnit.GetInt64(1),
															readerUnit.GetString(2), 
															readerUnit.GetFloat(3),
															readerUnit.GetFloat(4),
															readerUnit.GetFloat(5),
															readerUnit.GetBoolean(6),
															readerUnit.IsDBNull(7) ? 0L : readerUnit.GetInt64(7),
															false
															));
								} // while (readerUnit.Read())
							} // using (SQLiteDataReader readerUnit = cmdSelectUnit.ExecuteReader())
						} // while (readerDimension.Read())
					} // using (SQLiteDataReader readerDimension = cmdSelectDimension.ExecuteReader())

					// This command is not in a using block, so it is disposed explicitly once all
					// dimensions have been read.
					cmdSelectUnit.Dispose();
				} // using (SQLiteCommand cmdSelectDimension = new SQLiteCommand() ...
				
			}
			catch (Exception e)
			{
				ELSAVIO.Common.Logging.Logger.Error(string.Format("Reading from database '{0}'.", _session.Database), e );
				unitTable.Clear();
			}
		}

		/// <summary>
		/// Returns false on any failure. The outer catch, which clears the table, handles only
		/// failures outside the inner try; the inner catch logs and returns false, and the table
		/// keeps whatever flags were already cleared.
		/// </summary>
		private bool _Set(UnitTableLibrary.UnitTable unitTable)
		{
			try
			{
				SQLiteCommand cmdInsertDimension = new SQLiteCommand(_insertDimension, _session);
				SQLiteCommand cmdUpdateDimension = new SQLiteCommand(_updateDimension, _session);

                SQLiteCommand cmdInsertUnit = new SQLiteCommand(_insertUnit, _session);
                SQLiteCommand cmdUpdateUnit = new SQLiteCommand(_updateUnit, _session);

                try
				{
					foreach (UnitTableLibrary.Dimension dimension in unitTable.Dimensions)
					{
						// Units are visited only when their dimension is flagged Modified.
						if (dimension.Modified)
						{
							// Disposing the transaction without Commit rolls back the writes for
							// this dimension, so a failure undoes only the current dimension.
							using (SQLiteTransaction transaction = _session.BeginTransaction())
							{
								// A negative Id marks a dimension that is not yet stored; after
								// the insert, LastInsertRowId becomes its Id, which the new units
								// below then reference.
								if (dimension.Id < 0)
								{
									cmdInsertDimension.Parameters.AddWithValue(_dimensionId, null);
									cmdInsertDimension.Parameters.AddWithValue(_dimensionName, dimension.Name);
									cmdInsertDimension.Parameters.AddWithValue(_dimensionFormula, dimension.Formula);
									cmdInsertDimension.Parameters.AddWithValue(_dimensionDimFlags, dimension.DimensionFlag);
									cmdInsertDimension.ExecuteNonQuery();

									dimension.Id = _session.LastInsertRowId;
								}
								else
								{
									cmdUpdateDimension.Parameters.AddWithValue(_dimensionName, dimension.Name);
									cmdUpdateDimension.Parameters.AddWithValue(_dimensionFormula, dimension.Formula);
									cmdUpdateDimension.Parameters.AddWithValue(_dimensionDimFlags, dimension.DimensionFlag);
									cmdUpdateDimension.Parameters.AddWithValue(_dimensionId, dimension.Id);
									cmdUpdateDimension.ExecuteNonQuery();
								}

								foreach (UnitTableLibrary.Unit unit in dimension.Units)
								{
									if (unit.Modified)
									{
										if (unit.Id < 0)
										{
											// For a dimension inserted just above, this is the row
											// id that was read back at that step.
											unit.IdDimension = dimension.Id;

											cmdInsertUnit.Parameters.AddWithValue(_unitId, null);
											cmdInsertUnit.Parameters.AddWithValue(_unitDimensionId, unit.IdDimension);
											cmdInsertUnit.Parameters.AddWithValue(_unitName, unit.Name);
											cmdInsertUnit.Parameters.AddWithValue(_unitScaleFactor, unit.ScaleFactor);
											cmdInsertUnit.Parameters.AddWithValue(_unitOffset, unit.Offset);
											cmdInsertUnit.Parameters.AddWithValue(_unitDbRef, unit.DbRef);
											cmdInsertUnit.Parameters.AddWithValue(_unitDflt, unit.Default);
											cmdInsertUnit.Parameters.AddWithValue(_unitAliasOfIdUnit, unit.IdUnitAlias);
											cmdInsertUnit.ExecuteNonQuery();

											unit.Id = _session.LastInsertRowId;
										}
										else
										{
											cmdUpdateUnit.Parameters.AddWithValue(_unitName, unit.Name);
											cmdUpdateUnit.Parameters.AddWithValue(_unitScaleFactor, unit.ScaleFactor);
											cmdUpdateUnit.Parameters.AddWithValue(_unitOffset, unit.Offset);
											cmdUpdateUnit.Parameters.AddWithValue(_unitDbRef, unit.DbRef);
											cmdUpdateUnit.Parameters.AddWithValue(_unitDflt, unit.Default);
											cmdUpdateUnit.Parameters.AddWithValue(_unitAliasOfIdUnit, unit.IdUnitAlias);
											// The update matches on both Id and IdDimension, so
											// the stored row must already belong to this
											// dimension.
											cmdUpdateUnit.Parameters.AddWithValue(_unitId, unit.Id);
											cmdUpdateUnit.Parameters.AddWithValue(_unitDimensionId, unit.IdDimension);
											cmdUpdateUnit.ExecuteNonQuery();
										}
										unit.Modified = false;
									}
								} // foreach (UnitTableLibrary.Unit unit in dimension.Units)
								// Each dimension commits on its own, so dimensions handled earlier
								// stay stored if a later one fails.
								transaction.Commit();
							} // using (SQLiteTransaction transaction = _session.BeginTransaction())
							// Cleared only after the commit, so a dimension whose transaction
							// failed stays flagged for the next save.
							dimension.Modified = false;
						} // if (dimension.Modified)
					} // foreach (UnitTableLibrary.Dimension dimension in unitTable.Dimensions)
					// Reached only when every dimension was written, so the table-level flag is
					// never cleared after a partial save.
					unitTable.Modified = false;
				}
				catch (Exception e)
				{
					ELSAVIO.Common.Logging.Logger.Error("Exception: ", e);
					return false;
				}
			}
			catch (Exception e)
			{
				ELSAVIO.Common.Logging.Logger.Error(string.Format("Inserting/updating database '{0}'.", _session.Database), e );
				unitTable.Clear();
				return false;
			}
			return true;
		}

		#endregion _Get / _Set

		#region _Get / _Set SQL strings

		/// <summary>
		/// These placeholder names are used both in the SQL text and in the parameter bindings.
		/// Static initializers run in textual order, so they must stay above the SQL strings that
		/// are built from them.
		/// </summary>
		private static readonly string _dimensionDimFlags = "@dimensionDimFlags";
		private static readonly string _dimensionFormula = "@dimensionFormula";
		private static readonly string _dimensionId = "@dimensionId";
		private static readonly string _dimensionName = "@dimensionName";
		/// <summary>
		/// The columns are listed explicitly because _Get reads them by position.
		/// </summary>
		private static readonly string _selectDimension = @"select Id, Name, Formula, DimFlags from caldazaDimension";

		private static readonly string _unitAliasOfIdUnit = "@unitAliasOfIdUnit";
		private static readonly string _unitDbRef = "@unitDbRef";
		private static readonly string _unitDflt = "@unitDflt";
		private static readonly string _unitDimensionId = "@unitDimensionId";
		private static readonly string _unitId = "@unitId";
		private static readonly string _unitName = "@unitName";
		private static readonly string _unitOffset = "@unitOffset";
		private static readonly string _unitScaleFactor = "@unitScalerFactor";

		/// <summary>
		/// The single placeholder is given each dimension's Id inside _Get.
		/// </summary>
		private static readonly string _selectUnit = @"select Id, IdDimension, Name, ScaleFactor, Offset, DbRef, Dflt, AliasOfIdUnit from caldazaUnit where IdDimension = " + _dimensionId;

		private static readonly string _insertDimension = @"insert into caldazaDimension (Id, Name, Formula, DimFlags) values(" + 
			_dimensionId + ", " + _dimensionName + ", " + _dimensionFormula + ", " + _dimensionDimFlags + ")";

		/// <summary>
		/// Id is written as a literal null, so the new row id is obtained through LastInsertRowId.
		/// </summary>
		private static readonly string _insertUnit = "insert into caldazaUnit (Id, IdDimension, Name, ScaleFactor, Offset, DbRef, Dflt, AliasOfIdUnit) values(null, " +
				_unitDimensionId + ", " + _unitName + ", " + _unitScaleFactor + ", " + _unitOffset + ", " + _unitDbRef + ", " + _unitDflt + ", " + _unitAliasOfIdUnit + ")";

		private static readonly string _updateDimension = @"update caldazaDimension set " +
                                                            @" Name = "     + _dimensionName +
                                                            @", Formula = " + _dimensionFormula + "" +
                                                            @", DimFlags = "+ _dimensionDimFlags + "" +
                                                            @" where Id = " + _dimensionId;

		private static readonly string _updateUnit = "update caldazaUnit set Name = " + _unitName +
			", ScaleFactor = " + _unitScaleFactor +
			", Offset = " + _unitOffset +
			", DbRef = " + _unitDbRef +
			", Dflt = " + _unitDflt +
			", AliasOfIdUnit = " + _unitAliasOfIdUnit +
			" where Id = " + _unitId + " and IdDimension = " + _unitDimensionId;

        #endregion _Get / _Set SQL strings

        #region _Get / _Set SQL classes

        //#######################################################################
        private class CALDAZADimension
		{
			public long DimFlags { get; set; }
			public string Formula { get; set; }
			public long Id { get; set; }
			public string Name { get; set; }
		}

		private class CALDAZAUnit
		{
			public long AliasOfIdUnit { get; set; }
			public float DbRef { get; set; }
			public bool Dflt { get; set; }
			public long Id { get; set; }
			public long IdDimension { get; set; }
			public string Name { get; set; }
			public float Offset { get; set; }
			public float ScaleFactor { get; set; }
		}
		//#######################################################################

		#endregion _Get / _Set SQL classes


		/// <summary>
		/// Fetch unitTable and make sure its dimensions are all verified.
		/// </summary>
		/// <param name="dbName">path of the unit table database file</param>
		/// <param name="unitTable">table to fill</param>
		/// <returns>true if at least one dimension was read</returns>
		public bool GetUnitTable(string dbName, UnitTableLibrary.UnitTable unitTable)
		{
			// If opening fails, unitTable is left untouched and false is returned.
			if (!_Connect(dbName))				// open the db
				return false;
			_Get(unitTable);					// get the required data
			// The result of _Disconnect is ignored; a close failure is only logged.
			_Disconnect();						// disconnect and cleanup the connection

			// Verify the unit table data
			foreach (UnitTableLibrary.Dimension dimension in unitTable.Dimensions)
				dimension.Verify();

			// False both for a file with no dimensions and after a read error, since _Get clears
			// the table in that case.
			return unitTable.Dimensions.Count > 0;
		}

		/// <summary>
		/// Store the modified dimensions and units of unitTable.
		/// </summary>
		/// <param name="dbName">path of the unit table database file</param>
		/// <param name="unitTable">table to store</param>
		/// <returns>false if the database could not be opened or storing failed</returns>
		public bool SetUnitTable(string dbName, UnitTableLibrary.UnitTable unitTable)
		{
			// When nothing is modified, no connection is opened and the method reports success.
			bool stored = true;
			if (unitTable.Modified)
			{
				if (!_Connect(dbName))				// verifies file existence, etc.
					return false;
				stored = _Set(unitTable);			// store the modified fields
				_Disconnect();						// disconnect and cleanup the connection
			}

			return stored;
		}
		/// <summary>
		/// The parameterless overload does nothing and always returns true.
		/// </summary>
		public bool SetUnitTable()
		{
			return true;
		}
	}
}
