/*
 * Creatable COM class whose one member forwards GetValueY, under the same DispId 5 as ICursor, to
 * the native cursor object created from the class GUID.
 */
namespace MEASGRAPHLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("CAAB1B2F-3B74-46BC-BC73-8E0D11886A9D"), ClassInterface(ClassInterfaceType.None), ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class CursorClass : ICursor, Cursor
    {
        [DispId(5), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool GetValueY(ref float y, ref float Y2);
    }
}
