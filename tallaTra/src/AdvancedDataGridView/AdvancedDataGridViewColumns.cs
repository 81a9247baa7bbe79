/*
 * Name-keyed collection of column definitions backed by a Dictionary. The positional indexer and
 * IndexOf both use the dictionary's enumeration order, so an index from IndexOf selects the same
 * column through this[int]. Unknown names and out-of-range indexes return null from getters, and
 * setters silently ignore them, so columns can be added only through Add.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace tallaTra.AdvancedDataGridView
{
    public class AdvancedDataGridViewColumns : IEnumerable
    {
        private Dictionary<string, AdvancedDataGridViewColumn> _columns;

        public AdvancedDataGridViewColumns()
        {
            _columns = new Dictionary<string, AdvancedDataGridViewColumn>();
        }

        public AdvancedDataGridViewColumns(Dictionary<string, AdvancedDataGridViewColumn> columns)
        {
            // Keeps the caller's dictionary, not a copy, so changes on either side are shared.
            _columns = columns;
        }

        public void Clear()
        {
            _columns.Clear();
        }

        public void Add(AdvancedDataGridViewColumn column)
        {
            // Dictionary.Add throws ArgumentException for a duplicate name, so two columns with
            // the same Name cannot both be added.
            _columns.Add(column.Name, column);
        }

        public AdvancedDataGridViewColumn this[int index]
        {
            get
            {
                if (index >= 0 && index < _columns.Count)
                {
                    // ElementAt walks the values to the position, so each lookup costs time in
                    // proportion to the index.
                    return _columns.Values.ElementAt(index);
                }
                else
                {
                    return null;
                }
            }
            set
            {
                if (index >= 0 && index < _columns.Count)
                {
                    string key = _columns.Keys.ElementAt(index);
                    // The value is stored under the existing key even if its own Name differs.
                    _columns[key] = value;
                }
                else
                {
                    return;
                }
            }
        }

        public AdvancedDataGridViewColumn this[string name]
        {
            get
            {
                AdvancedDataGridViewColumn column = null;
                if (_columns.Keys.Contains(name))
                {
                    column = _columns[name];
                }

                return column;
            }
            set
            {
                if (_columns.Keys.Contains(name))
                {
                    _columns[name] = value;
                }
                else
                {
                    return;
                }
            }
        }

        #region IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            return _columns.Values.GetEnumerator();
        }
        #endregion

        public int Count
        {
            get
            {
                return _columns.Count;
            }
        }

        public bool Contains(string name)
        {
            return _columns.Keys.Contains(name);
        }

        public int IndexOf(string name)
        {
            int value = -1;
            try
            {
                if (_columns.Keys.Contains(name) == false)
                {
                    return value;
                }
                // Uses the same key order as this[int], e.g. the third key returns 2.
                value = Array.IndexOf(_columns.Keys.ToArray(), name);
            }
            catch (Exception)
            { 
            }
            return value;
        }
    }
}
