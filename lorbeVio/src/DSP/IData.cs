/*
 * A COM-visible dispatch interface holding a point count and separate float arrays of real and
 * imaginary values.
 */
using System.Runtime.InteropServices;

namespace lorbeVio.DSP
{
    [ComVisible(true)]
    [Guid("BF8569B3-4961-4fb5-920E-71D4F1445845")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IData
    {
        int Points { get; set; }

        float[] YReal { get; set; }
        float[] YImag { get; set; }
    }
}
