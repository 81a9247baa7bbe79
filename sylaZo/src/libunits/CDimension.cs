// The coclass interface of the units library's dimension, which IDimension.Clone returns.
using System.Runtime.InteropServices;

namespace libunits
{
	[ComImport, Guid("E00C9C60-2773-45E6-A43A-DBFDFC819B9B")]
	public interface CDimension : IDimension
	{
	}
}
