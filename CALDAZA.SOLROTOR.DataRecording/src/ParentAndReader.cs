using System.IO;
using CALDAZA.SOLROTOR.Data.Recording.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  /// <summary>Indicate the Parent (<seealso cref="SOT"/> and the BinaryReader (<seealso cref="SOT.BinaryReader"/> from the MPA file)<para>
  ///</para></summary>
  internal class ParentAndReader : IParentAndReader
  {
    /// <summary>Indicate the Parent (<seealso cref="SOT"/>.<para>
    ///</para></summary>
    public SOT Parent { get; protected set; }
    /// <summary>Indicate the BinaryReader (<seealso cref="SOT.BinaryReader"/> from the MPA file.<para>
    ///</para></summary>
    public BinaryReader BR { get; protected set; }

    #region constructors

    /// <summary>
    /// BR is taken from the parent once, here, so all readers built on the same parent share a
    /// single stream and its position.
    /// </summary>
    public ParentAndReader(SOT parent)
    {
      Parent = parent;
      // Reading SOT.BinaryReader at construction means the parent must already have its reader set
      // up before any section reader is created.
      BR = Parent.BinaryReader;
    }

    #endregion
  }
}
