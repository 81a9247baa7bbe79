/*
 * ProgID strings in the mm_office.io_ family for the file formats named by the members.
 * gstrTeactype and gstrTexttype hold the same value, so that value alone does not tell them apart.
 */
namespace ELSAVIO.Common
{
  public static class FileProgIds
  {
    public const string gstrSDFtype = "mm_office.io_sdf";
    public const string gstrSOPtype = "mm_office.io_sop";
    public const string gstrSOTtype = "mm_office.io_newsot";
    public const string gstrTeactype = "mm_office.io_gx1";
    public const string gstrUFFtype = "mm_office.io_uff";
    public const string gstrTexttype = "mm_office.io_gx1";
    public const string gstrRPCtype = "mm_office.io_rpc";
    public const string gstrVCPtype = "mm_office.io_newvcp";
  }
}
