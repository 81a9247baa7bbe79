/*
 * Declares a COM-visible request that names a function type with response and reference values.
 */
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid("635377DC-7B6E-431c-8844-2217D5946C2E")]
    [ComVisible(true)]
    public interface INetRequest
    {
        string FunctionType { get; set; }

        long Response { get; set; }

        long Reference { get; set; }
    }
}
