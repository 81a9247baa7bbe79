/*
 * COM-visible dual-interface data holder for a request: a function type string plus response and
 * reference numbers, which start as empty and zero.
 */
using System;
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("FE235D49-17E7-47d2-B428-24E4BA69257B")] 
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible( true )]
    public class NetRequest : INetRequest
    {
        /// <summary>
        /// Holds the same value as the Guid attribute, so code can use the class id as a constant.
        /// </summary>
        internal const string ClassId = "FE235D49-17E7-47d2-B428-24E4BA69257B";

        private string _FunctionType = string.Empty; 
        private long _Response = 0;
        private long _Reference = 0;

        public string FunctionType { get => this._FunctionType; set => this._FunctionType = value; }
        public long Response { get =>  this._Response; set => this._Response = value; }
        public long Reference { get => _Reference; set => this._Reference = value; }

    }
}
