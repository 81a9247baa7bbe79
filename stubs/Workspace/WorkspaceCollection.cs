// Stand-in for the collection objects of the workspace COM server (LibWorkspace): the classes
// behind the coclass interfaces CComponents, CGeometries, CLines, CMeasurements, CModeCoeffs,
// CModes, CNodes, CParameters and CTriangles (each with the CLSID the wrappers in sylaZo create it
// by), and the Fields collection of the workspace objects. They keep the items they are given, in
// order, by 1-based position or by key, like the server's collections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    public class WorkspaceCollection : ICollection
    {
        private readonly List<object> items = new List<object>();
        private readonly List<string> keys = new List<string>();

        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Adds at the end, or before or after the item that Before or After names; returns the
        /// 1-based position of the new item.
        /// </summary>
        public int Add(object Item, ref object Key, ref object Before, ref object After)
        {
            int index = items.Count;
            if (IsGiven(Before)) index = IndexOf(Before);
            else if (IsGiven(After)) index = IndexOf(After) + 1;
            items.Insert(index, Item);
            keys.Insert(index, IsGiven(Key) ? Convert.ToString(Key) : null);
            return index + 1;
        }

        public object this[object Index]
        {
            get { return items[IndexOf(Index)]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        public void Remove(object Index)
        {
            int index = IndexOf(Index);
            items.RemoveAt(index);
            keys.RemoveAt(index);
        }

        public void RemoveAll()
        {
            items.Clear();
            keys.Clear();
        }

        public ICollection Clone()
        {
            var clone = (WorkspaceCollection)Activator.CreateInstance(GetType());
            clone.items.AddRange(items);
            clone.keys.AddRange(keys);
            clone.Tag = Tag;
            clone.Fragmentation = Fragmentation;
            clone.Database = Database;
            clone.DatabaseActivity = DatabaseActivity;
            clone.DatabaseTable = DatabaseTable;
            return clone;
        }

        public string Tag { get; set; }
        public bool Fragmentation { get; set; }
        public string Database { get; set; }
        public mmDatabaseActivity DatabaseActivity { get; set; }
        public string DatabaseTable { get; set; }

        public void MassiveAdd(int lCount)
        {
            items.Capacity = Math.Max(items.Capacity, items.Count + lCount);
            keys.Capacity = items.Capacity;
        }

        private static bool IsGiven(object value)
        {
            return value != null && !(value is Missing);
        }

        /// <summary>
        /// A string is a key, anything else a 1-based position.
        /// </summary>
        private int IndexOf(object index)
        {
            int position = index is string key ? keys.IndexOf(key) : Convert.ToInt32(index) - 1;
            if (position < 0 || position >= items.Count)
            {
                throw new ArgumentException("Invalid procedure call or argument", "Index");
            }
            return position;
        }
    }

    [Guid("B6A55FBB-9F8D-49DB-8E6F-769D4D5F633A")]
    public class CComponentsClass : WorkspaceCollection, CComponents
    {
    }

    [Guid("99CB9AF0-1D7C-476B-9A4F-13D2E1304A2D")]
    public class CGeometriesClass : WorkspaceCollection, CGeometries
    {
    }

    [Guid("E670E003-2097-4469-B43D-E1B6193B6031")]
    public class CLinesClass : WorkspaceCollection, CLines
    {
    }

    [Guid("500A77D4-8BCD-458A-B057-8482C71C3C1F")]
    public class CMeasurementsClass : WorkspaceCollection, CMeasurements
    {
    }

    [Guid("A9A61D1C-A295-4052-895B-497F1F62EE74")]
    public class CModeCoeffsClass : WorkspaceCollection, CModeCoeffs
    {
    }

    [Guid("D866AA57-B095-4F83-A936-E57E777B024D")]
    public class CModesClass : WorkspaceCollection, CModes
    {
    }

    [Guid("E8852A4A-EC77-433B-8C09-9C7864A40F21")]
    public class CNodesClass : WorkspaceCollection, CNodes
    {
    }

    [Guid("31432A40-B6CE-4067-ACA3-09E52C33E344")]
    public class CParametersClass : WorkspaceCollection, CParameters
    {
    }

    [Guid("0CEA2E7D-1D3C-4A8B-BEFB-519A9A78A2FB")]
    public class CTrianglesClass : WorkspaceCollection, CTriangles
    {
    }

    public class CFieldsClass : WorkspaceCollection, CFields
    {
    }
}
