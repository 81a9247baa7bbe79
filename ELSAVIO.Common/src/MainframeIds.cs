namespace ELSAVIO.Common
{
  /// <summary>
  ///  Command ids containing Command messages for Command setup
  /// </summary>
  public static class MainframeIds
  {
    /// <summary>
    /// The lowest base; the ranges below sit above it in ascending order.
    /// </summary>
    public const int ImageIds = 300;

    /// <summary>
    ///   Command setup tabbed toolbar.
    /// </summary>
    public const int SetupIconIds = 2000;

    /// <summary>
    ///   Command Buttons on toolbars.
    /// </summary>
    /// <remarks>Maximum 250</remarks>
    public const int ToolbarButtonsIds = 5000;

    /// <summary>
    ///   Check or uncheck if the toolbars are locked
    /// </summary>
    public const int LockToolbars = 5997;

    /// <summary>
    ///   Display the save button state.
    /// </summary>
    public const int ToolbarButtonsFileSaveId = 5998;

    /// <summary>
    ///   Split Button User Programming
    /// </summary>
    public const int SplitBtnUserProgrammingId = 5999;

    /// <summary>
    ///   Command message ids.
    /// </summary>
    public const int MICommandId = 6000;

    #region MRU

    /// <summary>
    ///   Command messages for MRU Project.
    /// </summary>
    public const int MRUProjectFilesId = 10000;

    /// <summary>
    ///   Command messages for MRU Setup.
    /// </summary>
    public const int MRUSetupFilesId = 11000;

    /// <summary>
    ///   Command messages for MRU Layout.
    /// </summary>
    public const int MRULayoutFilesId = 12000;

    #endregion

    #region User Prog/AddIns

    /// <summary>
    ///   User Prog ids offset.
    /// </summary>
    public const int UserProgIds = 14000;

    /// <summary>
    ///   UserProg Menu ids offset.
    /// </summary>
    public const int UserProgMenuIds = 15000;

    /// <summary>
    ///   User AddIns Menu ids offset.
    /// </summary>
    public const int UserAddInsMenuIds = 17000;
    #endregion

    /// <summary>
    ///   Command bar ids offset.
    /// </summary>
    public const int BarIdOffset = 20000;

    /// <summary>
    ///  Command dynamic MDI child menu IDs space.
    /// </summary>
    public const int MenuMDIIds = 20000;

    /// <summary>
    ///   Command bar setup ids.
    /// </summary>
    public const int MenuBarIds = 50000;

    /// <summary>
    /// Commmand list of toolbars setup.
    /// </summary>
    public const int ToolbarlistId = 59392;
  }
}
