/*
 * Does nothing: Get and GetData have empty bodies, so calling them reads nothing and leaves any
 * stream position unchanged.
 */
using CALDAZA.SOLROTOR.Data.Recording.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  /// <summary>Just for empty call.<para>
  ///</para></summary>
  internal class NoOperation : IGetTableOfContentOrSection
  {
    public void Get(long aStreamPosition)
    {
    }

    public void GetData(long aStreamPosition)
    {
    }

    /// <summary>
    /// The parent is accepted but never stored or used.
    /// </summary>
    public NoOperation(SOT parent)
    {
    }
  }
}
