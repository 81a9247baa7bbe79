/*
 * Keeps an ordered list of CNetStorage entries under a top element name and converts them to and
 * from XML. Setting TopElement to a plural name also derives the per-entry name by dropping its
 * last character, and Add passes that name to each new entry. Serialize writes every entry under
 * the plural element. Deserialize takes the plural from the element it is given and rebuilds the
 * list from the descendants named with the singular.
 */
#region ************************************************************
#region CNetStorages Class
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using System.Runtime.InteropServices;

using System.Xml.Linq;
using System.Xml.Serialization;

namespace syraRio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("06A6BB22-9DB6-43da-92E6-8A6F2A820364")]
    [ComVisible(true)]
    [Serializable]
    public class CNetStorages : zalteNia.INetStorages
    {
        #region ************************************************************
        private List<CNetStorage> _Items = new List<CNetStorage>();
        /// <summary>
        /// The plural element name, for example "Items".
        /// </summary>
        private string _XmlTopElementsId = string.Empty;
        /// <summary>
        /// The singular name of each entry element, derived from the plural, for example "Item".
        /// </summary>
        private string _XmlTopElementId = string.Empty;

        public CNetStorages() { }
        ~CNetStorages() { }

        /// <summary>
        /// Setting "Items" gives entries the name "Item". An empty or one-character value leaves
        /// the old singular name unchanged.
        /// </summary>
        public string TopElement
        {
            get { return _XmlTopElementsId; }
            set { _XmlTopElementsId = value;
                    if (!string.IsNullOrEmpty(_XmlTopElementsId))
                    {
                        if (_XmlTopElementsId.Length > 1)
                        {
                            _XmlTopElementId = _XmlTopElementsId.Substring(0, _XmlTopElementsId.Length - 1);
                        }
                    }
                }
        }
        /// <summary>
        /// Entries added before TopElement is set receive an empty element name.
        /// </summary>
        public zalteNia.INetStorage Add()
        {
            CNetStorage bStorage = new CNetStorage(_XmlTopElementId);
            _Items.Add(bStorage);
            return bStorage;
        }
        public int Count()
        {
            return _Items.Count();
        }
        public IEnumerator GetEnumerator()
        {
            return _Items.GetEnumerator();
        }
        /// <summary>
        /// Out-of-range indexes return null instead of throwing; Remove below ignores them the same
        /// way.
        /// </summary>
        public zalteNia.INetStorage Item(int Index)
        {
            if (Index < 0 || Index >= Count()) return null;
            return _Items[Index];
        }
        public void Remove(int Index)
        {
            if (Index < 0 || Index >= Count()) return;
            _Items.RemoveAt(Index);
        }
        public void Clear()
        {
            _Items.Clear();
        }
        #endregion ************************************************************


        #region ************************************************************
        /// <summary>
        /// Returns null when no top element name is set. Entries whose Serialize(-1) returns null
        /// are left out.
        /// </summary>
        public XElement Serialize()
        {
            XElement xStorages = null;

            if (string.IsNullOrEmpty(_XmlTopElementsId)) return xStorages;

            xStorages = new XElement(_XmlTopElementsId);

            XElement xStorage = null;
            int nCnt = _Items.Count();
            for (int bIdx = 0; bIdx < nCnt; bIdx++)
            {
                xStorage = _Items[bIdx].Serialize(-1);
                if (xStorage != null)
                {
                    xStorages.Add(xStorage);
                }
            }
            return xStorages;
        }
        /// <summary>
        /// Replaces the current list, so the entries are cleared even when nothing matches. It
        /// returns true when at least one singular-named descendant exists, even if every one of
        /// them is skipped as empty.
        /// </summary>
        public bool Deserialize(XElement Element)
        {
            if (Element != null)
            {
                TopElement = Element.Name.ToString();

                // Descendants searches at every depth, so same-named elements nested inside an
                // entry also become entries.
                IEnumerable<XElement> xStorages = (from iResults in Element.Descendants(_XmlTopElementId)
                                                   select iResults);
                if (xStorages != null)
                {
                    this.Clear();
                    if (xStorages.Count() > 0)
                    {
                        foreach (XElement xStorage in xStorages)
                        {
                            // Elements without attributes and without child elements are skipped.
                            if (xStorage.HasAttributes || xStorage.HasElements)
                            {
                                this.Add().Deserialize(xStorage);
                            }
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        #endregion ************************************************************
    }
}
#endregion CNetStorages Class
#endregion ************************************************************
