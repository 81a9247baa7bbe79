using zalteNia;
using lorbeVio.Extensions;

namespace lorbeVio
{
    /// <summary>
    /// A geometry list in which each added item gets this list's Parent and a unique name before it
    /// is stored.
    /// </summary>
    public class CNetGeometries : ParentedBindingList<CNetGeometry>, INetBusinessObjectBase
    {
        #region Properties

        /// <summary>
        /// A unique, internal identifier. This is almost always associated to an associated database one.
        /// </summary>
        public string UniqueId { get; set; }

        /// <summary>
        /// prefix to use into Message Log Book
        /// </summary>
        public string Prefix { get; set; }

        /// <summary>
        /// Unic identifier
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Parent object
        /// </summary>
        public INetBusinessObjectBase Parent { get; set; }

        #endregion // Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CNetGeometries"/> class.
        /// </summary>
        public CNetGeometries(INetBusinessObjectBase parent)
            : base(parent)
        {
            this.Parent = parent;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Add the given geometry to the list.
        /// </summary>
        /// <param name="item"></param>
        public new void Add(CNetGeometry item)
        {
            // Parent is set before the duplicate check, so the check sees the item already
            // attached to this owner.
            item.Parent = this.Parent;

            // In order to not break other applications that relies on the business objects,
            // we will handle the duplicate cases upon the addition of a new object to a list:
            item.ResolveUniqueNameIssue(this);

            // Let the base class does its part ...
            base.Add(item);
        }

        #endregion
    }
}
