using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ELSAVIO.Common 
{
    /// <summary>
    /// Static definition of the Process Builder / Viewer Config.
    /// </summary>
    public partial class PBCfg 
    {
        /// <summary>
        /// Called by TabPages on Init, removes all relations from its DataSet
        /// and sets the relations configured for that Tab. This method affects DataSet contents across
        /// the whole client application as the DataSet is a reference type variable.
        /// </summary>
        /// <param name="aDataSet">Any DataSet that has this '.Relations' property</param>
        /// <param name="aTabPagePanel">Station, Npc, Workplace</param>
        public static void SetDataRelationsForTabsPage(DataSet aDataSet, TabPagePanel aTabPagePanel)
        {
            // The relations are copied to a list before removal because removing from the
            // collection while enumerating it directly would invalidate the enumerator.
            aDataSet.Relations.OfType<DataRelation>().ToList().ForEach(x => aDataSet.Relations.Remove(x));
            try
            {
                // A tab with no entry in DataRelationsPerTabPagePanel throws here and only gets
                // logged, which leaves the DataSet with no relations at all, since the old ones
                // are already gone.
                aDataSet.Relations.AddRange(DataRelationsPerTabPagePanel[aTabPagePanel].ToArray());
            }
            catch (Exception e)
            {                
                Logger.Error(String.Format("TabPage '{0}': Failure while setting relations.", aTabPagePanel), e.Message);
            }
        }

        /// <summary>
        /// Called by TabPages on Init, removes all relations from its DataSet
        /// and sets the relations configured for that Tab, if any. This method affects DataSet contents across
        /// the whole client application as the DataSet is a reference type variable.
        /// </summary>
        /// <param name="aDataSet">Any DataSet that has this '.Relations' property</param>
        /// <param name="aTabPagePanel">Notification</param>
        public static void SetDataRelationsForTabsPageViewer(DataSet aDataSet, TabPagePanel aTabPagePanel)
        {
            aDataSet.Relations.OfType<DataRelation>().ToList().ForEach(x => aDataSet.Relations.Remove(x));
            try
            {                
                // The key is checked first, so a viewer tab with no configured relations just ends
                // up with an empty Relations collection and nothing is logged.
                if (DataRelationsPerTabPagePanel.ContainsKey(aTabPagePanel))
                {
                    aDataSet.Relations.AddRange(DataRelationsPerTabPagePanel[aTabPagePanel].ToArray());
                }
            }
            catch (Exception e)
            {                
                Logger.Error(String.Format("TabPage '{0}': Failure while setting relations.", aTabPagePanel), e.Message);
            }
        }

        /// <summary>
        /// When a TabsPage is displayed, it creates a TreeList View with its tables and subtables.
        /// This has to be re-done when the currently displayed station in TreeList View changes.
        /// </summary>
        /// <param name="aDataSet">Any DataSet that has this '.Tables' property</param>
        public static void GetDataTablesPerTabPanelPage(DataSet aDataSet)
        {
            // Only tabs present in TabPagePanelCurrentTableDataRow get their table list rebuilt,
            // and any other tab keeps whatever list it had before.
            foreach (TabPagePanel aTabsPage in TabPagePanelCurrentTableDataRow.Keys)
            {
                // Table.None is skipped so that it never becomes a table name to look up.
                List<string> aListOfDataTableNames = TableVisibleInTreeListViewOfTabPagePanel
                                                        .Where(x => x.Key != Table.None && IsVisibleInTabsPage(aTabsPage, x.Value))
                                                        .Select(x => x.Key.ToString())
                                                        .ToList();
                // Tables are matched by name, so any enum name that has no table in this DataSet
                // is left out quietly.
                DataTablesPerTabPagePanel[aTabsPage] = aDataSet.Tables.OfType<DataTable>().Where(x => aListOfDataTableNames.Contains(x.TableName)).ToList();
            }
        }    

        /// <summary>
        /// Each pair holds the key columns of the related table with the matching columns of
        /// aDataTable, in the same order.
        /// </summary>
        public static IList<KeyValuePair<IList<DataColumn>, IList<DataColumn>>> Relations(this DataTable aDataTable)
        {
            IList<KeyValuePair<IList<DataColumn>, IList<DataColumn>>> aListOfRelations = new List<KeyValuePair<IList<DataColumn>, IList<DataColumn>>>();
            RelationsInternal(aDataTable, ref aListOfRelations);
            return aListOfRelations;
        }
        
        private static void RelationsInternal(DataTable aDataTable, ref IList<KeyValuePair<IList<DataColumn>, IList<DataColumn>>> aListOfRelations)
        {            
            // Only tables that have an entry in InternalForeignKeys contribute pairs, and every
            // other table yields an empty list.
            Table currentDataTable = TableEnum(aDataTable);

            if (!InternalForeignKeys.ContainsKey(currentDataTable))
                return;

            foreach (Tuple<Table, IList<string>, IList<string>> child in InternalForeignKeys[currentDataTable])
            {
                // Columns are paired by index, so lists of unequal length are logged and skipped.
                if (child.Item2.Count == child.Item3.Count)
                {
                    KeyValuePair<IList<DataColumn>, IList<DataColumn>> aDataColumnSet = new KeyValuePair<IList<DataColumn>, IList<DataColumn>>(new List<DataColumn>(), new List<DataColumn>());
                    for (int i = 0; i < child.Item2.Count; i++)
                    {
                        // The related table is looked up by its enum name in the DataSet that owns
                        // aDataTable, so aDataTable has to belong to a DataSet.
                        aDataColumnSet.Key.Add(aDataTable.DataSet.Tables[child.Item1.ToString()].Columns[child.Item2[i]]);
                        aDataColumnSet.Value.Add(aDataTable.Columns[child.Item3[i]]);
                    }
                    aListOfRelations.Add(aDataColumnSet);                    
                }
                else
                {
                    Logger.Error(String.Format("DataTable {0}: Sizes of lists with foreign key relation are not equal (parent {1}, child {2}).",
                                    aDataTable.TableName, child.Item2.Count, child.Item3.Count));
                }
            }            
        }
    }
}
