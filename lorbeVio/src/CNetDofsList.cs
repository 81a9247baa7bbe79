using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// An ordered list of DOF names, each with the channel name it is measured on.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class CNetDofsList : INetDofsList
    {
        private readonly List<(string Dof, string ChannelName)> _items = new List<(string, string)>();

        public int Count
        {
            get { return _items.Count; }
        }

        public void Add(string item, string channelName = "")
        {
            _items.Add((item, channelName));
        }

        public void Clear()
        {
            _items.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            return _items.Select(x => x.Dof).GetEnumerator();
        }

        /// <summary>
        /// The DOF name at a zero-based position.
        /// </summary>
        public string this[object Index]
        {
            get { return _items[System.Convert.ToInt32(Index)].Dof; }
        }

        public (string, string) GetAt(int index)
        {
            return _items[index];
        }
    }
}
