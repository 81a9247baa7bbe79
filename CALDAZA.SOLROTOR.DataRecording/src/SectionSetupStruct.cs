/*
 * Setup descriptor: default and grouping flags, fixed-length text for the name, workspace prefix,
 * parameters layout and creator, the master and data source, then a 1840-byte reserved area. name
 * spans offsets 8 to 108, and the later fields start at these offsets: workspacePrefixName 116,
 * parametersLayout 176, creator 236, isGroupFunctions 296 and aMaster 308.
 */
using System.Runtime.InteropServices;
using ELSAVIO.Common.Enums;

namespace CALDAZA.SOLROTOR.Data.Recording
{
  [StructLayout(LayoutKind.Sequential, Pack = 4)]
  internal struct SectionSetupStruct
  {
    internal const int NameBytes = 100;

    internal const int WorkspacePrefixNameBytes = 60;

    internal const int ParametersLayoutBytes = 60;

    internal const int CreatorBytes = 60;

    internal const int ReservedBytes = 1840;

    public int version;

    public int isDefault;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = NameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] name;

    public int isGroupDataInSameWs;

    public int isGroupChannels;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = WorkspacePrefixNameBytes, ArraySubType = UnmanagedType.U1)]
    public char[] workspacePrefixName;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ParametersLayoutBytes, ArraySubType = UnmanagedType.U1)]
    public char[] parametersLayout;

    [MarshalAs(UnmanagedType.ByValArray, SizeConst = CreatorBytes, ArraySubType = UnmanagedType.U1)]
    public char[] creator;

    public int isGroupFunctions;

    public int isGeometry;

    public int isAutoMetadata;

    public SetupMaster aMaster;

    public DataSource aDataSource;

    /// <summary>
    /// Unlike most reserved areas here, this one is a public char[]; like the text fields, it must
    /// have exactly 1840 elements to marshal.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = ReservedBytes, ArraySubType = UnmanagedType.U1)]
    public char[] reserved;
  }
}
