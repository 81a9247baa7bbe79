namespace ELSAVIO.Common
{
    public static partial class PBCfg
    {
        /// <summary>
        /// The panels (tab pages, tree and list views) of the project browser. A tree page has the
        /// value of its Flags.TabsPage* bit, so IsVisibleInTabsPage masks row flags with it; the
        /// other panels are numbered in bits 16 to 47, where no Flags bit lies. ReloadGeneric holds
        /// every page's bit, so it takes the tables of all tree pages. Every value is distinct
        /// (TabPagePanelCurrentTableDataRow keys a dictionary by them).
        /// </summary>
        public enum TabPagePanel : ulong
        {
            None = 0,
            RecycleBin = Flags.TabsPageRecycleBin,
            ProjectLayouts = Flags.TabsPageLayouts,
            ProjectGeometries = Flags.TabsPageGeometries,
            ProjectSetups = Flags.TabsPageSetups,
            ProjectWorkspaces = Flags.TabsPageWorkspaces,
            TabPageProjects = 9UL << 16,
            TabPageLayouts = 10UL << 16,
            ProjectBrowserPanelTreeListView = 13UL << 16,
            ReloadGeneric = Flags.TabPages,
            Measurements = 15UL << 16,
            Modes = 16UL << 16,
            Recorders = 17UL << 16,
            RecorderChannels = 18UL << 16,
            Geometries = 19UL << 16,
            Setups = 20UL << 16,
            Layouts = 21UL << 16,
            ProjectGpsTracks = 23UL << 16,
            Probes = 25UL << 16,
            ProbesOptions = 26UL << 16,
            GpsTracksData = 34UL << 16,
            mpcaPanelModesFile = 42UL << 16,
            Project_ListView = 43UL << 16,
            Cable_ListView = 44UL << 16,
            TestSystem_ListView = 45UL << 16,
            TestSystemCable_ListView = 46UL << 16,
            DataPoint_ListView = 47UL << 16,
            Wire_ListView = 48UL << 16,
            Transmitter_ListView = 49UL << 16,
            Power_ListView = 50UL << 16,
            ProjectListView_TreeListView = 51UL << 16,
            CableListView_TreeListView = 52UL << 16,
            DataPointListView_TreeListView = 53UL << 16,
            WireListView_TreeListView = 54UL << 16,
            TransmitterListView_TreeListView = 55UL << 16,
            TestSystemListView_TreeListView = 56UL << 16
        }
    }
}
