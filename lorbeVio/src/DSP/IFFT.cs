/*
 * A COM dispatch interface with forward and inverse transforms; each takes IData, returns a
 * success flag and gives IData out.
 */
using System.Runtime.InteropServices;

namespace lorbeVio.DSP
{
    [ComVisible(true)]
    [Guid("5CBF72B8-3C28-441d-84F7-9F9BBF750332")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IFFT
    {
        #region Methods

        bool Forward(IData Input, out IData Output);

        bool Inverse(IData Input, out IData Output);

        #endregion
    }
}
