// Row interfaces of the CAN device, CAN signal, input and tacho channel, transducer and trigger tables.
using System.Runtime.InteropServices;

namespace zalteNia
{
    // The row types that lorbeVio's Query methods take predicates over; ToSqlString turns a
    // predicate's property names into the table's column names.

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetSqlCanDevice
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetSqlCanSignal
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetSqlInputChannel
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetSqlTachoChannel
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetSqlTransducer
    {
    }

    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface INetSqlTrigger
    {
    }
}
