using System.Runtime.InteropServices;
using zalteNia;

namespace lorbeVio
{
    /// <summary>
    /// The measurement list's collection. With CheckOnUnicId off (bulk loading from the database)
    /// objects are added as they are; with it on, blank or duplicate names are corrected as in
    /// CNetBusinessObjectCollection.
    /// </summary>
    public class CNetCollection<T> : CNetBusinessObjectCollection<T> where T : INetBusinessObjectBase
    {
        internal CNetCollection(INetBusinessObjectBase Parent, bool bCheckOnObjectName = true)
            : base(Parent, bCheckOnObjectName)
        {
        }

        internal CNetCollection(bool bIsReadOnly, INetBusinessObjectBase Parent, bool bCheckOnObjectName = true)
            : base(bIsReadOnly, Parent, bCheckOnObjectName)
        {
        }

        internal bool CheckOnUnicId
        {
            get { return CheckOnObjectName; }
            set { CheckOnObjectName = value; }
        }

        /// <summary>
        /// Key, Before and After are ignored; the object is always appended.
        /// </summary>
        internal void Add(ref object BusinessObject, [Optional] ref object Key, [Optional] ref object Before, [Optional] ref object After)
        {
            Add(ref BusinessObject);
        }
    }
}
