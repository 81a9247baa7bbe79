/*
 * Keeps a mode's coefficients in a bindable list whose Add stamps each item with the owning mode.
 */
using zalteNia;
using System.ComponentModel;


namespace lorbeVio
{
    public class CNetModeCoeffs : BindingList<CNetModeCoeff>
    {
        #region constructors

        private CNetMode parent = null;

        public CNetModeCoeffs(CNetMode parent)
        {
            this.Parent = parent;
        }

        /// <summary>
        /// Copies references from items, re-parenting each to the new owner.
        /// </summary>
        public CNetModeCoeffs(CNetMode parent, CNetModeCoeffs items)
            : this(parent)
        {
            foreach (CNetModeCoeff item in items)
                Add(item);
        }

        #endregion constructors

        #region public functions

        /// <summary>
        /// Hides BindingList's Add rather than overriding it, so only calls through this type set
        /// Parent.
        /// </summary>
        public void Add(CNetModeCoeff item)
        {
            item.Parent = this.Parent;
            base.Add(item);
        }

        /// <summary>
        /// Builds a new parented list holding the same item instances.
        /// </summary>
        public ParentedBindingList<CNetModeCoeff> ToList()
        {
            ParentedBindingList<CNetModeCoeff> list = new ParentedBindingList<CNetModeCoeff>(this.Parent);
            foreach (CNetModeCoeff item in this.Items)
                list.Add(item);
            return list;
        }

        #endregion public functions

        #region properties

        /// <summary>Property Parent</summary>
        public CNetMode Parent
        {
            get { return parent; }
            private set { parent = value; }
        }

        #endregion  properties
    }
}
