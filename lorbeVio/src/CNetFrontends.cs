/*
 * Holds the INetFrontend objects of a CNetSetup for COM clients and forwards the collection
 * members to a CNetBusinessObjectCollection. Load replaces the contents from an XML file. Each
 * Frontend element becomes a new CNetFrontend whose child elements are applied by name through
 * CNetFrontend.Property. The object is then added and given the collection's parent as its Parent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ELSAVIO.Common;
using System.Linq;
using zalteNia;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Extensions;

namespace lorbeVio
{

    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.Runtime.InteropServices.Guid("5DC8CC0F-A96E-4d34-AC50-C83B58042E5E"), System.Runtime.InteropServices.ComVisible(true)]
    public class CNetFrontends : CNetBusinessObjectBase, INetFrontends
    {
        #region private Members

        private readonly CNetBusinessObjectCollection<INetFrontend> _Collection = null;

        #endregion

        #region Constructor

        public CNetFrontends(CNetSetup Parent)
        {
            this._Collection = new CNetBusinessObjectCollection<INetFrontend>(Parent, false);
        }

        public CNetFrontends(bool bIsReadOnly, CNetSetup Parent)
        {
	        this._Collection = new CNetBusinessObjectCollection<INetFrontend>(bIsReadOnly, Parent, false);
        }
        #endregion

        [System.Runtime.InteropServices.ComVisible(false)]
        public List<INetFrontend> ToList()
        {
            return this._Collection.ToList();
        }

        /// <summary>
        /// Only BusinessObject goes to the collection; Load passes Type.Missing for the optional
        /// arguments.
        /// </summary>
        public void Add(ref object BusinessObject, [System.Runtime.InteropServices.Optional] ref object Key, [System.Runtime.InteropServices.Optional] ref object Before, [System.Runtime.InteropServices.Optional] ref object After)
        {
            this._Collection.Add(ref BusinessObject);
        }

        public int Count()
        {
            return this._Collection.Count();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return this._Collection.GetEnumerator();
        }

        public INetFrontend Item(ref object Index)
        {
            return this._Collection.Item(ref Index);
        }

        [System.Runtime.CompilerServices.IndexerName("_Default")]
        public INetFrontend this[object Index]
        {
            get { return this._Collection[Index]; }
            set { this._Collection[Index] = value; }
        }

        public void Remove(ref object Index)
        {
            this._Collection.Remove(ref Index);
        }

        public bool IsReadOnly
        {
            get
            {
                return this._Collection.IsReadOnly;
            }
        }

        public bool Contains(INetFrontend BusinessObject)
        {
            return this._Collection.Contains(BusinessObject);
        }

        public void CopyTo(INetFrontend[] BusinessObject, int index)
        {
            this._Collection.CopyTo(BusinessObject, index);
        }

        public void Clear()
        {
            this._Collection.Clear();
        }

        /// <summary>
        /// Returns false for an empty name, a missing file or any exception, which is logged.
        /// Returns true once every Frontend element has been read.
        /// </summary>
        public Boolean Load(String strFilename)
        {
            try
            {
                var dummy = Type.Missing;

                if (string.IsNullOrEmpty(strFilename)) return false;
                if (!File.Exists(strFilename)) return false;

                // The document is parsed before Clear, so an unreadable or malformed file returns
                // false and leaves the old contents in place.
                var doc = System.Xml.Linq.XDocument.Load(strFilename);
                // After this point a failure leaves a partial list: the earlier contents are gone,
                // and frontends added before the failing element stay.
                this.Clear();

                // Descendants finds Frontend elements at any depth, not only direct children of
                // the root.
                var allFrontends = from iFrontends in doc.Descendants("Frontend") select iFrontends;
                foreach (System.Xml.Linq.XElement iFrontends in allFrontends)
                {
                    var currFrontend = new CNetFrontend();

                    foreach (System.Xml.Linq.XElement propertyNode in iFrontends.Elements())
                    {
                        var propName = propertyNode.Name.ToString();
                        // The element name must match a property name exactly; for example, an
                        // element named Slot with text 3 sets Slot. An unknown or excluded name
                        // such as VirtualDatabaseName throws and ends the load. Each value is
                        // passed as the element's text string.
                        currFrontend.Property(propName).Value = propertyNode.Value;
                    }

                    object currentFrontend = currFrontend;

                    Add(ref currentFrontend, ref dummy, ref dummy, ref dummy);
                    // Parent is assigned after the object is added, taken from the parent the
                    // inner collection holds and cast to CNetSetup.
                    currFrontend.Parent = (CNetSetup)_Collection.Parent;
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
                return false;
            }

            return true;
        }
    }
}
