// Stand-in for LibWorkspace.CBstrWrapper of the workspace type library: the by-reference string
// holder that CUnManagedSetupSqLiteWrapper hands file names in to the setup database layer.
namespace LibWorkspace
{
    public class CBstrWrapper
    {
        public string Value { get; set; }
    }
}
