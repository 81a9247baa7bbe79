/*
 * COM-visible automation entry point that holds a manager reference and returns an info string.
 */
using System.Runtime.InteropServices;

namespace zalteNia
{
    [Guid( "57B3937D-7B85-49d1-88EE-63E6A78D211C" )]
    [ComVisible( true )]
    public interface IAutomation
    {
        INetManager Manager { get; set; }
        string Info();
    }
}
