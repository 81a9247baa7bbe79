/*
 * Adapts a net line object for COM clients through ILine and CLine. Either constructor copies the
 * line's identity, color, visibility, end nodes and modified flag onto the inherited members. The
 * CNetLine constructor also copies the version, flags and new-object state. ILine.Parent converts
 * between the inherited parent and a ComponentWrapper on every access. DatabaseId and MODIFIED
 * alias Id and Modified.
 */
using LibWorkspace;
using zalteNia;
using lorbeVio;
using System;
using System.Runtime.InteropServices;

namespace sylaZo
{
    /// <summary>
    /// Line Wrapper Class
    /// </summary>
    [Guid("944fc224-bddd-4828-a144-9fc4620178ad")]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    [ComVisible(true)]
    public class LineWrapper : CNetLine,ILine, CLine
    {
        #region public Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="LineWrapper" /> class.
        /// </summary>
        /// <param name="netLine">The net line.</param>
        public LineWrapper(CNetLine netLine, string dataBaseFileName = "")
        {
            VersionNumber = netLine.VersionNumber;
            Id = netLine.Id;
            ColorIndex = netLine.ColorIndex;
            Visibility = netLine.Visibility;
            Node1 = netLine.Node1;
            Node2 = netLine.Node2;
            Flags = netLine.Flags;
           // Goes through MODIFIED, which writes the inherited Modified flag.
           MODIFIED = netLine.Modified;
            IsNew = netLine.IsNew;
        }

        public LineWrapper(CLine cLine)
        {
            // The source's DatabaseId lands in Id, which is also what DatabaseId on this wrapper
            // reads.
            Id = cLine.DatabaseId;
            ColorIndex = cLine.ColorIndex;
            Visibility = cLine.Visibility;
            Node1 = cLine.Node1;
            Node2 = cLine.Node2;
            MODIFIED = cLine.MODIFIED;
        }
        #endregion public Properties

        #region ILine Implementation

        public bool MODIFIED
        {
            get { return Modified; }
            set { Modified = value; }
        }
        #endregion ILine Implementation

        #region ILine Not Implemented Wrappers
        #region Properties
        CComponent ILine.Parent
        {
            get
            {
            // Each read wraps the current parent in a new ComponentWrapper; a non-null parent that
            // is not a CNetComponent throws InvalidCastException.
            return (CComponent)new ComponentWrapper((CNetComponent)Parent,"");
            }
            // The incoming CComponent is wrapped in a ComponentWrapper before it is stored as the
            // parent.
            set { Parent = (INetBusinessObjectBase)new ComponentWrapper(value); }
        }

        public string DatabaseId { get { return Id; } set { Id = value; } }
        string ILine.Node1
        {
            // ILine gives only a getter; the constructors set the inherited Node1 and Node2.
            get { return Node1; }
        }

        string ILine.Node2
        {
            get { return Node2; }
        }

        bool ILine.Visibility
        {
            get { return Visibility; }
            set { Visibility = value; }
        }

        int ILine.ColorIndex
        {
            get { return ColorIndex; }
            set { ColorIndex = value; }
        }
        #endregion Properties
        #endregion ILine Not Implemented Wrappers
    }
}
