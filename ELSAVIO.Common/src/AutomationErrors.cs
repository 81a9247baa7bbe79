/*
 * Fixed English messages for analyzer automation failures, one per condition. They cover
 * connection, uninitialized interfaces, an undisposed setup, invalid metadata or filename, missing
 * default project or setup, and an invalid channel count or setup id. Being const strings, they
 * are copied into referencing assemblies at compile time. Changed text reaches those assemblies
 * only after they are rebuilt.
 */
namespace ELSAVIO.Common
{
  public static class AutomationErrors
  {
    public const string _analyzerConnectionError = "Vantora Analyzer not connected";
    public const string _analyzerInterfaceError = "Vantora Analyzer interface not initialized";
    public const string _managerInterfaceError = "Vantora Analyzer manager interface not initialized";
    public const string _setupInterfaceError = "Vantora Analyzer setup interface not initialized";
    public const string _setupNotDisposedError = "Vantora Analyzer setup not disposed";
    public const string _analyzerMetadataNameError = "Vantora Analyzer no valid metadata name";
    public const string _analyzerMetadataValueError = "Vantora Analyzer no valid metadata value not initialized";
    public const string _analyzerFilenamenError = "Vantora Analyzer no valid filename defined";
    public const string _managerDefaultProjectIdError = "Vantora Analyzer no default project defined";
    public const string _managerDefaultSetupRequiredError = "Vantora Analyzer no default setup defined";
    public const string _managerInvalidMaxChannelCountError = "Vantora Analyzer invalid max channel count";
    public const string _managerInvalidSetupIdError = "Vantora Analyzer invalid setup id";
  }
}
