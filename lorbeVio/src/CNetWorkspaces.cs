/*
 * Keeps a bindable list of workspaces under one parent object. Each added workspace takes the
 * list's parent. While CheckForUniqueNames is on, every addition runs the unique-name resolution,
 * and switching the flag on runs it across the whole list.
 */
using System;
using System.Runtime.InteropServices;
using zalteNia;
using lorbeVio.Extensions;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("8F3C9A3A-9921-4fa3-B958-44B4783FF455")]
    [ComVisible(true)]
    public class CNetWorkspaces : ParentedBindingList<CNetWorkspace>, INetBusinessObjectBase
    {
        public bool CheckForUniqueNames
        {
            get { return _checkForUniqueNames; }
            set
            {
                _checkForUniqueNames = value;
                // Only switching the flag on triggers resolution across the list; switching it off
                // leaves existing names unchanged.
                if (value)
                    this.ResolveUniqueNameIssue();
            }
        }
        private Boolean _checkForUniqueNames = true;

        public CNetWorkspaces(INetBusinessObjectBase parent) : base (parent)
        {
            this.Parent = parent;
        }

        public new void Add(CNetWorkspace item)
        {
            base.Add(item);
            // The parent is assigned after the item joins the list and before the name resolution
            // runs.
            item.Parent = this.Parent;

            if (CheckForUniqueNames)
                item.ResolveUniqueNameIssue(this);
        }
        public string UniqueId  { get; set; }
        public string Prefix { get; set; }
        public string Id { get; set; }
        public INetBusinessObjectBase Parent { get; set; }
    }
}
