// Local (embedded) copies of the two LibWorkspace interop interfaces that INetAcquisitionAutomation
// names, as the compiler embeds interop types into each assembly that uses them: the full
// declarations are in sylaZo/src/LibWorkspace, which builds in a part that references this
// one. The runtime takes both as one type by their [Guid] and [TypeIdentifier].
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace LibWorkspace
{
    [ComImport]
    [Guid("3322A2C8-1124-4309-851C-84FA2938578B")]
    [TypeIdentifier]
    public interface IMeasurement
    {
    }

    [ComImport]
    [Guid("EDC9362A-390C-4060-9A80-A13898470BF6")]
    [TypeIdentifier]
    public interface IMeasurements
    {
    }
}
