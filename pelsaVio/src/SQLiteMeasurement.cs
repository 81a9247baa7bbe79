/*
 * Loads one measurement row, joined with its workspace name, through DBH and copies its columns by
 * reflection onto a new CNetMeasurement. Each column name with underscores removed is matched to a
 * property name. The result is null when no row is found.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using Database = ELSAVIO.Common.Database;
using lorbeVio;

namespace pelsaVio
{
public class SQLiteMeasurement
{
    public static CNetMeasurement GetMeasurement(string measurementId)
    {
        CNetMeasurement measurement = null;
        try
        {
            string selectClauses = string.Format("{0}.*, {1}.{2} AS _WorkspaceName",
                                                 Database.Table.Measurements,
					                             Database.Table.Workspaces,
                                                 Database.WorkspacesColumns._Name);

            // The WHERE clause joins the two tables. Quotes in the id are doubled to keep it
            // inside the SQL literal, and a null id is searched as an empty string.
            string query = string.Format("SELECT {6} FROM {0}, {1} WHERE {0}.{4} = {1}.{5} AND {0}.{2} = '{3}' ",
                                         Database.Table.Measurements,
		                                 Database.Table.Workspaces,
		                                 Database.MeasurementsColumns._Id,
                                         (measurementId ?? string.Empty).Replace("'", "''"),
		                                 Database.MeasurementsColumns.Workspace,
		                                 Database.WorkspacesColumns._Id,
                                         selectClauses);

            Logger.Info(query);
            var dtWorkspaceCurrent = DBH.GetDataTable(query, "");
            if (dtWorkspaceCurrent is null || dtWorkspaceCurrent.Rows is null || dtWorkspaceCurrent.Rows.Count == 0)
            {
                Logger.Info(string.Format("No current workspace found in reference db ({0}).", RegistryItem.ReferenceDatabaseFile));
                return measurement;
            }

            // If several rows come back, each builds a fresh object and only the last is returned.
            foreach (DataRow mRow in dtWorkspaceCurrent.Rows)
            {
                DataColumnCollection dataColumns = mRow.Table.Columns;
                measurement = new CNetMeasurement();
                PropertyInfo[] properties = typeof(CNetMeasurement).GetProperties();

                foreach (DataColumn column in dataColumns)
                {
                    // Example: the added _WorkspaceName alias becomes WorkspaceName. Columns
                    // without a property of that name are skipped.
                    string colname = column.ColumnName.Replace("_", string.Empty);

                    if (colname == "SignalRange" || colname == "Parameters" || colname == "YRealArray" ||
                        colname == "YImagArray")
                    {
                        continue;
                    }

                    PropertyInfo prop = properties.FirstOrDefault(x => x.Name == colname);
                    if (prop == null)
                    {
                        continue;
                    }

                    object val = mRow[column];
                    try
                    {
                        // SetValue throws ArgumentException when the raw value's type does not fit
                        // the property; that case retries below.
                        measurement.GetType().GetProperty(colname).SetValue(measurement, val, null);
                    }
                    catch (ArgumentException)
                    {
                        // A DBNull that does not fit leaves the property at its default.
                        if (val.GetType() == typeof(DBNull))
                        {
                            continue;
                        }

                        try
                        {
                            // If conversion also fails, the error is logged and only this column
                            // is skipped.
                            var convertedValue = Convert.ChangeType(val, prop.PropertyType);
                            measurement.GetType().GetProperty(colname).SetValue(measurement, convertedValue, null);
                        }
                        catch (Exception e)
                        {
                            Logger.Error(e);
                        }
                    }
                }

                // Set after the loop from the raw id column, overriding any value the reflection
                // step wrote.
                measurement.Id = mRow[Database.MeasurementsColumns._Id.ToString()].ToString();
            }

            return measurement;
        }
        catch (Exception e)
        {
            // Other failures return whatever was built so far: null or a partly filled object.
            Logger.Error(e);
            return measurement;
        }
    }
}
}
