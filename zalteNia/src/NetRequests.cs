using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("908276F3-10AF-4655-B4FD-598EF4E97448" )]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible( true )]
    public class NetRequests : INetRequests
    {
        /// <summary>
        /// Must match the Guid attribute above.
        /// </summary>
        internal const string ClassId = "908276F3-10AF-4655-B4FD-598EF4E97448";
        
        private List<INetRequest> _Collection = null;

        public NetRequests()
        {
            _Collection = new List<INetRequest>();
        }

        /// <summary>
        /// Add a request to the collection
        /// </summary>
        /// <param name="Item"></param>
        public void Add(ref INetRequest Item)
        {
            _Collection.Add( Item );
        }

        /// <summary>
        /// Returns the number of requests in the collection
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            return _Collection.Count;
        }

        /// <summary>
        /// Returns the collections's internal enumerator
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator( )
        {
            return  ( IEnumerator ) _Collection.GetEnumerator();
        }

        /// <summary>
        /// Return the request given by its index, starting at 0
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public INetRequest Item( ref int Index )
        {
            return _Collection[Index];

        }

        /// <summary>
        /// Remove the request given by its index, starting at 0
        /// </summary>
        /// <param name="Index"></param>
        public void Remove( ref int Index )
        {
            _Collection.RemoveAt(Index);
        }
    }
}
