/*
 * Event data reporting whether a panel is expanded; the flag is set once by the constructor and
 * read-only afterwards.
 */
using System;

namespace tallaTra.ExpandCollapsePanel
{
    public class ExpandCollapseEventArgs : EventArgs
    {
        public bool IsExpanded { get; private set; }

        public ExpandCollapseEventArgs(bool isExpanded)
        {
            IsExpanded = isExpanded;
        }
    }
}
