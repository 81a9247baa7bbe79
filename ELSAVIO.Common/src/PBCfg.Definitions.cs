using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

#region PBCfg

#endregion       //PBCfg

#region LiteralsUsed in: PBCfg, IdbL, IdbC, DataAccessLayer, PCbR, PCbRS, FRbdMoC, FRbdM, FRbdS, PCbW, FWbdMoC, FWbdM, FWbdS
namespace ELSAVIO.Common
{
    using Database;
    public partial class PBCfg
    {
        #region UtilityFunctions
        // in ColumnsHaveIdenticalValues()
        static List<Table> TablesRequireShowNumberOfElements = new List<Table>() {
            Table.RootOfProjects,
            Table.Projects,
            Table.Modes,
            Table.Geometries,
            Table.Components,
            Table.Setups,
            Table._SubWorkspace,
            Table.Recorders,
            Table._Groups,
            Table.GPSTracks
        };

        /// <summary>
        /// Test whether a bit is set by UInt64
        /// </summary>
        /// switch (e.g. 1st bit -> 2^0)
	    public static Func<ulong, bool, string> RowFilterFlags = (x, y) => (x != 1) ? String.Format("Convert(({0} - ({1} % {2})) / {3}, 'System.Int64') % 2 = {4}", ColumnsCommonlyUsed._Flags, ColumnsCommonlyUsed._Flags, x, x, y ? 1 : 0) : String.Format("({0} % 2) = {1}", ColumnsCommonlyUsed._Flags, y ? 1 : 0);
        #endregion      //UtilityFunctions

        #region SystemRegistry
        #endregion   //SystemRegistry

        #region DatabaseDefinition
        /// <summary>
        /// This is a static default shared by all uses of PBCfg.
        /// </summary>
        static bool getSchemaInformation = true;
        #endregion  //DatabaseDefinition

        #region LoadData
        /// <summary>
        /// Real column ordinals are never negative, so Int32.MinValue cannot clash with a valid
        /// ordinal.
        /// </summary>
        static readonly int InvalidColumnOrdinal = Int32.MinValue;
        /// <summary>
        /// Each key maps a parent table to its child tables. A leaf table is given an empty list
        /// rather than being left out, so a lookup by any listed table finds an entry.
        /// </summary>
        static Dictionary<Table, List<Table>> InternalDataTableRelations = new Dictionary<Table, List<Table>>
        {
            { Table.RootOfProjects,                  new List<Table>{ Table.Projects }},
            { Table.Projects,                        new List<Table>{ Table.Workspaces, Table.Geometries, Table.Setups, Table.Layouts, }},
            { Table.Workspaces,                      new List<Table>{ Table._SubWorkspace }},
            { Table._SubWorkspace,                   new List<Table>{ Table._Groups, Table.Measurements, Table.Modes, Table.Recorders, Table.GPSTracks }},
            { Table.Measurements,                    new List<Table>{ }},
            { Table.Modes,                           new List<Table>{ Table.Shapes }},
            { Table.Recorders,                       new List<Table>{ Table.RecorderChannels }},
            { Table.RecorderChannels,                new List<Table>{ }},
            { Table._Groups,                         new List<Table>{ }},
            { Table.Geometries,                      new List<Table>{ }},
            { Table.Setups,                          new List<Table>{ }},
            { Table.Layouts,                         new List<Table>{ }},
            { Table.GPSTracks,                       new List<Table>{ }},
        };
        /// <summary>
        /// The key is the child table. Each tuple holds the parent table, the parent key columns
        /// and the child key columns. The two column lists are paired by position, so they must
        /// have the same length and order. Measurements has two parents: _SubWorkspace through a
        /// two-column key, and _Groups through a three-column key.
        /// </summary>
        static readonly Dictionary<Table, List<Tuple<Table, IList<string>, IList<string>>>> InternalForeignKeys = new Dictionary<Table, List<Tuple<Table, IList<string>, IList<string>>>>
        {
            { Table.Projects,                        new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table.RootOfProjects,                  new List<string>{ RootOfProjectsColumns._Id.ToString() },                       new List<string>{ ProjectsColumns._RootOfProjectsId.ToString() }),
                }
            },
            { Table.Workspaces,                      new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table.Projects,                        new List<string>{ ProjectsColumns._Id.ToString() },                             new List<string>{ WorkspacesColumns._ProjectId.ToString() }),
                }
            },
            { Table._SubWorkspace,                   new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table.Workspaces,                      new List<string>{ WorkspacesColumns._Id.ToString() },                           new List<string>{ _SubWorkspaceColumns._WorkspaceId.ToString() }),
                }
            },
            { Table._Groups,                        new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table._SubWorkspace,                   new List<string>{ _SubWorkspaceColumns._Id.ToString()  },                       new List<string>{ _GroupsColumns._SubWorkspaceId.ToString() }),
                }
            },
            { Table.Measurements,                   new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table._SubWorkspace,                   new List<string>{ MeasurementsColumns._WorkspaceId.ToString(), MeasurementsColumns._NameId.ToString()  }, new List<string>{ MeasurementsColumns._WorkspaceId.ToString(), MeasurementsColumns._NameId.ToString() }),
                    new Tuple<Table, IList<string>, IList<string>>         (Table._Groups,                         new List<string>{ _GroupsColumns._WorkspaceId.ToString(), _GroupsColumns._Name.ToString(), _GroupsColumns._NameId.ToString() }, new List<string>{ MeasurementsColumns._WorkspaceId.ToString(), MeasurementsColumns._GroupName.ToString(), MeasurementsColumns._NameId.ToString() }),
                }
            },
            { Table.Modes,                          new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table._SubWorkspace,                   new List<string>{ MeasurementsColumns._WorkspaceId.ToString(), MeasurementsColumns._NameId.ToString()  }, new List<string>{ MeasurementsColumns._WorkspaceId.ToString(), MeasurementsColumns._NameId.ToString() })
                }
            },
            { Table.Recorders,                      new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table._SubWorkspace,                   new List<string>{ MeasurementsColumns._WorkspaceId.ToString(), MeasurementsColumns._NameId.ToString()  }, new List<string>{ MeasurementsColumns._WorkspaceId.ToString(), MeasurementsColumns._NameId.ToString() })
                }
            },
            { Table.RecorderChannels,               new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table.Recorders,                      new List<string>{ RecordersColumns._Id.ToString() },                             new List<string>{ RecorderChannelsColumns._RecorderId.ToString() })
                }
            },
            { Table.Geometries,                     new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table.Projects,                        new List<string>{ ProjectsColumns._Id.ToString() },                             new List<string>{ GeometriesColumns._ProjectId.ToString() })
                }
            },
            { Table.Setups,                         new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table.Projects,                        new List<string>{ ProjectsColumns._Id.ToString() },                             new List<string>{ SetupsColumns._ProjectId.ToString() })
                }
            },
            { Table.Layouts,                        new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table.Projects,                        new List<string>{ ProjectsColumns._Id.ToString() },                             new List<string>{ LayoutsColumns._ProjectId.ToString() })
                }
            },
            { Table.GPSTracks,                      new List<Tuple<Table, IList<string>, IList<string>>>
                {
                    new Tuple<Table, IList<string>, IList<string>>         (Table._SubWorkspace,                   new List<string>{ GPSTracksColumns._WorkspaceId.ToString(), GPSTracksColumns._NameId.ToString()  }, new List<string>{ GPSTracksColumns._WorkspaceId.ToString(), GPSTracksColumns._NameId.ToString() })
                }
            },
        };
        #endregion       //LoadData

        #region TreeListView
        // TreeListView -> CheckedChanged()
        static Dictionary<TabPagePanel, Table> InternalListViewDataSource = new Dictionary<TabPagePanel, Table>
        {
            { TabPagePanel.Measurements,             Table.Measurements },
            { TabPagePanel.Modes,                    Table.Modes },
            { TabPagePanel.Recorders,                Table.Recorders },
            { TabPagePanel.RecorderChannels,         Table.RecorderChannels },
            { TabPagePanel.Geometries,               Table.Geometries },
            { TabPagePanel.Setups,                   Table.Setups },
            { TabPagePanel.Layouts,                  Table.Layouts },
            { TabPagePanel.ProjectGpsTracks,                Table.GPSTracks },
        };

        /// <summary>
        /// This map is the inverse of InternalListViewDataSource. Both maps must list the same
        /// eight pairs, or a round trip from panel to table to panel fails.
        /// </summary>
        static Dictionary<Table, TabPagePanel> InternalDataSourceToListView = new Dictionary<Table, TabPagePanel>
        {
            { Table.Measurements,                       TabPagePanel.Measurements },
            { Table.Modes,                              TabPagePanel.Modes },
            { Table.Recorders,                          TabPagePanel.Recorders },
            { Table.RecorderChannels,                   TabPagePanel.RecorderChannels },
            { Table.Geometries,                         TabPagePanel.Geometries },
            { Table.Setups,                             TabPagePanel.Setups },
            { Table.Layouts,                            TabPagePanel.Layouts },
            { Table.GPSTracks,                          TabPagePanel.ProjectGpsTracks },
        };

        // TreeListView -> ShowUnMarkedBranches()
        static Dictionary<TabPagePanel, Dictionary<Table, string>> InternalListViewHeader = new Dictionary<TabPagePanel, Dictionary<Table, string>>
        {
            { TabPagePanel.Measurements,        new Dictionary<Table, string>{ { Table.Measurements,        Table.Measurements.ToString() } }},
            { TabPagePanel.Modes,               new Dictionary<Table, string>{ { Table.Modes,               Table.Modes.ToString() } }},
            { TabPagePanel.Recorders,           new Dictionary<Table, string>{ { Table.Recorders,           Table.Recorders.ToString() } }},
            { TabPagePanel.RecorderChannels,    new Dictionary<Table, string>{ { Table.RecorderChannels,    Table.RecorderChannels.ToString() } }},
            { TabPagePanel.Geometries,          new Dictionary<Table, string>{ { Table.Geometries,          Table.Geometries.ToString() } }},
            { TabPagePanel.Setups,              new Dictionary<Table, string>{ { Table.Setups,              TabPagePanel.Setups.ToString() } }},
            { TabPagePanel.Layouts,             new Dictionary<Table, string>{ { Table.Layouts,             TabPagePanel.Layouts.ToString() } }},
            { TabPagePanel.ProjectGpsTracks,           new Dictionary<Table, string>{ { Table.GPSTracks,           TabPagePanel.GpsTracksData.ToString() } }},
        };

        // this is a list of the Tables that may or may not exist physically in the TP_Definitions and used in PCbR
        // but exist by default in TBL_Definitions.TP_Definitions
        //  these Tables may be wither visible or invisible; this definition is used in 
        //      TreeListView->ShowUnMarkedBranches()->DISPLAY_TABLE_CHECKBOX foreach (DataTable _dataTable in _pbDataSet.Tables)
        static Dictionary<Table, Flags> TableVisibleInTreeListViewOfTabPagePanel = new Dictionary<Table, Flags>
        {
            { Table.RootOfProjects,     Flags.TabPages },
            { Table.Projects,           Flags.TabPages },
            { Table.Workspaces,         Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table._SubWorkspace,      Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.Recorders,          Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.Geometries,         Flags.TabsPageRecycleBin | Flags.TabsPageGeometries },
            { Table.Components,         Flags.TabsPageRecycleBin | Flags.TabsPageGeometries },
            { Table.Nodes,              Flags.TabsPageRecycleBin },
            { Table.Setups,             Flags.TabsPageRecycleBin | Flags.TabsPageSetups },
            { Table.Layouts,            Flags.TabsPageRecycleBin | Flags.TabsPageLayouts },
            // The following tables do not have physical existence and thereby do not have any data to show
            { Table._Groups,            Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.None,               Flags.None }
        };

        // this is a list of the Tables that may or may not exist physically in the TP_Definitions and used in PCbR
        // but exist by default in TBL_Definitions.TP_Definitions
        static Dictionary<Table, Flags> TableRelationsInTreeListViewOfTabPagePanel = new Dictionary<Table, Flags>
        {
            { Table.RootOfProjects,     Flags.TabPages },
            { Table.Projects,           Flags.TabPages },
            { Table.Workspaces,         Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table._SubWorkspace,      Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.Measurements,       Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.Modes,              Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.Recorders,          Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.RecorderChannels,   Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.Geometries,         Flags.TabsPageRecycleBin | Flags.TabsPageGeometries },
            { Table.Components,         Flags.TabsPageRecycleBin | Flags.TabsPageGeometries },
            { Table.Nodes,              Flags.TabsPageRecycleBin },
            { Table.Setups,             Flags.TabsPageRecycleBin | Flags.TabsPageSetups },
            { Table.Layouts,            Flags.TabsPageRecycleBin | Flags.TabsPageLayouts },
            { Table.GPSTracks,          Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            // The following tables do not have physical existence and thereby do not have any data to show
            { Table._Groups,            Flags.TabsPageRecycleBin | Flags.TabsPageWorkspaces },
            { Table.None,               Flags.None }
        };

        /// <summary>
        /// This map starts empty and is filled per panel at run time.
        /// </summary>
        static Dictionary<TabPagePanel, List<DataRelation>> DataRelationsPerTabPagePanel = new Dictionary<TabPagePanel, List<DataRelation>>();

        /// <summary>
        /// This map starts empty and is filled per panel at run time.
        /// </summary>
        static Dictionary<TabPagePanel, List<DataTable>> DataTablesPerTabPagePanel = new Dictionary<TabPagePanel, List<DataTable>>();
        /// <summary>
        /// Every TabPagePanel value gets a key here, each with a null row, so an indexer lookup for
        /// any panel never throws KeyNotFoundException. A null value means that panel has no
        /// current row yet.
        /// </summary>
        static Dictionary<TabPagePanel, DataRow> TabPagePanelCurrentTableDataRow = ((Enum.GetValues(typeof(TabPagePanel)) as IEnumerable<TabPagePanel>)
                .OfType<TabPagePanel>().ToList()
           ).ToDictionary(x => x, x => (DataRow)null);
        #endregion      //TreeListView

        #region EnumerationDefinition
        /// <summary>
        /// Actual bit pattern storing in the database:
        /// (bit 00 - 03):
        ///     (bit 00) MasterTable yes/no
        ///     (bit 01) MetaData is read
        ///     (bit 02) GroupBy column name defined
        ///     (bit 03) Invisible
        ///     
        /// (bit 04 - 07) Generic Persistency
        /// (bit 04) Update
        /// (bit 05) Current workspace yes/no
        /// (bit 06) Current table yes/no
        /// (bit 07) Current setup yes/no
        /// 
        /// (bit 08 - 11) Selected/Deleted Persistency
        /// (bit 08) export to reference database yes/no
        /// (bit 09) selected yes/no
        /// (bit 10) deleted yes/no
        /// (bit 11) deleted children/descendants yes/no
        /// 
        /// (bit 12 - 13) other
        /// (bit 12) node is expanded
        /// (bit 13) current layout yes/no
        /// 
        /// (bit 14) HasMeasurements yes/no
        /// (bit 48 - 53) not in use
        /// (bit 54) Display Tab Buttons CheckState Checked
        /// (bit 55) Display Tab Buttons CheckState Indeterminate
        /// (bit 56) Display Recycle Bin on Display Tab Buttons
        /// (bit 57) Display Documents on Display Tab Buttons
        /// (bit 58) Display Layouts on Display Tab Buttons
        /// (bit 59) Display Geometries on Display Tab Buttons
        /// (bit 60) Display Setups on Display Tab Buttons
        /// (bit 61) Display Workspaces on Display Tab Buttons
        /// (bit 62) CheckState Checked (old)
        /// (bit 63) CheckState Indeterminate (old)
        /// </summary>
        private enum FlagNoOfBitsToShift
        {
            #region Width Bit Description
            /// <summary>
            /// Not used                Not used            Not Used            Yes                 Not used            Not used            Yes                 Not Used
            /// MasterTable             MetaData is read    GroupBy assigned    Invisible           Not used            Not used            Persistency
            /// </summary>
            /// 
            // Width Number of Bits 0 - 3

            Master = 0,
            /// <summary>
            /// Each shift count here must equal the bit position of the Flags member with the same
            /// meaning. For example, Selected = 9 matches Flags.Selected = 1UL &lt;&lt; 9 = 0x200.
            /// </summary>
            MetaDataRead = 1,
            Grouping = 2,
            Invisible = 3,

            /// <summary>
            /// Not used                Not Used            Not Used            Yes                 Not Used            Not Used            Not Used             Not Used
            /// Not used                Not used            Not used            Update              Not used            Layout               Persistency
            /// </summary>
            /// 
            // Width Number of Bits 4 - 7

            Update = 4,             // exclusive with CurrentWorkspace, CurrentTable and CurrentSetup

            CurrentWorkspace = 5,
            CurrentTable = 6,
            CurrentSetup = 7,

            /// <summary>
            /// Not used                Not Used            Not Used            Yes/Export          Not Used            Yes/Not Used        Yes/Try to Export   Not Used
            /// Not used                Not used            Not used            Not used            Persistency         Collapsed           Children/Descendants
            /// </summary>
            /// 
            // Width Number of Bits 8 - 11
            ToReferenceDatabase = 8,    // export persistency

            Selected = 9,
            Deleted = 10,
            DeletedChildren = 11,
            
            Expanded = 12,

            CurrentLayout = 13,

            /// <summary>
            /// Not used                Not Used            Yes                 Yes                 Not Used            Yes                 Yes                 Not Used
            /// Not used                Not used            Not used            Not used            Not used            Not used            Not used              TapPage Layouts
            /// </summary>
            /// 
            // Width Number of Bits 12 - 15
            // not used                 not used            not used            not used            not used            not used            Has Measurements            not used
            HasMeasurements = 14,

            // Width Number of Bits 48 - 63 are reserved for others than visibility of TabPages
            NotInUseBit48 = 48,
            NotInUseBit49 = 49,
            NotInUseBit50 = 50,
            NotInUseBit51 = 51,
            NotInUseBit52 = 52,
            NotInUseBit53 = 53,

            /// <summary>
            /// Not used                Not Used            Not Used            Not Used            Persistency 
            /// Ind.                    Checked             Ind.                Checked             Recycle             Documents           Layouts             Geometries                      
            /// </summary>
            /// 
            CheckStateChecked = 54,         // bit 54 in column Flags in Database
            /// <summary>
            /// Shifting by 55 gives the Flags value 0x0080000000000000.
            /// </summary>
            CheckStateIndeterminate = 55,   // ist hier immer 0

            TabsPageRecycleBin = 56,        // Persistency

            TabsPageDocuments = 57,         // sollte so verwendet werden, um die Datenbank abwärtskompatibel zu halten
            TabsPageLayouts = 58,
            /// <summary>
            /// This name is spelled TabsPageGeometriess, while the Flags member is
            /// TabsPageGeometries. Matching the two enums by name therefore fails for this bit,
            /// although matching by value works.
            /// </summary>
            TabsPageGeometriess = 59,
            TabsPageSetups = 60,
            TabsPageWorkspaces = 61,

            // Width Number of Bits 62 - 63 are redundant
            // diese beiden sollten nicht in Gebrauch kommen
            CheckStateCheckedOld = 62,
            /// <summary>
            /// Shifting by 63 needs an unsigned 64-bit operand. With a 32-bit int, the shift count
            /// is masked to 5 bits.
            /// </summary>
            CheckStateIndeterminateOld = 63,

            #endregion
        }

        /// <summary>
        /// Third implementation with double implementation (meaning checkstate, meaning persistency), 
        /// which uses only the extended because there is no backward compatibility required
        /// </summary>
        [System.Flags]
        public enum Flags : UInt64
        {
            #region Text Bit Description
            /// <summary>                                                                                                                              
            /// Not used                Not Used            Not Used            Yes                 Not used            Not used            Yes                 Not Used                        
            /// MasterTable             MetaData is read    GroupBy assigned    Invisible           Not used            Not used            Persistency                        
            /// </summary>                                                                                                                             
            // Text Width Number of Bits 0 - 3                                                                                                 
                                                                                                                                               
            None                        = 0x00000000,

            /// <summary>
            /// The values from here up to 2^14 fit in 32 bits. The higher members need the UInt64
            /// base type.
            /// </summary>
            Master                      = 0x00000001, // 2^0
            MetaDataRead                = 0x00000002, // 2^1
            Grouping                    = 0x00000004, // 2^2
            Invisible                   = 0x00000008, // 2^3

            /// <summary>                                                                                                                                              
            /// Not used                Not Used            Not Used            Yes                 Not Used            Not Used            Not Used             Not Used                        
            /// Not used                Not used            Not used            Update              Not used            Layout               Persistency                        
            /// </summary>                                                                                                                             
            // Text Width Number of Bits 4 - 7                                                                                                 
                                                                                                                                               
            Update                      = 0x00000010, // 2^4             // exclusive with CurrentWorkspace, CurrentTable and CurrentSetup
                                                                                                                                               
            /// <summary>
            /// Bits 5 to 7 each mark a "current" item. Update (bit 4) is kept exclusive with these
            /// three.
            /// </summary>
            CurrentWorkspace            = 0x00000020, // 2^5                                                                               
            CurrentTable                = 0x00000040, // 2^6                                                                               
            CurrentSetup                = 0x00000080, // 2^7                                                                               
                                                                                                                                               
            /// <summary>                                                                                                                             
            /// Not used                Not Used            Not Used            Yes/Export          Not Used            Yes/Not Used        Yes/Try to Export   Not Used                        
            /// Not used                Not used            Not used            Not used            Persistency         Collapsed           Children/Descendants                        
            /// </summary>                                                                                                                             
            // Text Width Number of Bits 8 - 11                                                                                                
            ToReferenceDatabase         = 0x00000100, // 2^8             // export persistency
                                                                                                                                               
            Selected                    = 0x00000200, // 2^9                                                                               
            Deleted                     = 0x00000400, // 2^10                                                                               
            DeletedChildren             = 0x00000800, // 2^11                                                                               

            /// <summary>
            /// Bit 12 is part of both persistency patterns.
            /// </summary>
            Expanded                    = 0x00001000, // 2^12            

            CurrentLayout               = 0x00002000, // 2^13

            /// <summary>
            /// Not used                Not Used            Yes                 Yes                 Not Used            Yes                 Yes                 Not Used                        
            /// Not used                Not used            Not used            Not used            Not used            Not used            Not used            TapPage Layouts
            /// </summary>
            /// 
            // Text Width Number of Bits                                                                                                 
            // not used                 not used            not used            not used            not used            not used            Has Measurements            not used
            HasMeasurements             = 0x00004000, // 2^14

            // Text Width Number of Bits 48 - 63 are reserved for others than visibility of TabPages                                       
            NotUseBit48                 = 0x0001000000000000, // 2^48
            /// <summary>
            /// This is 2^49. The reserved bits 48 to 53 lie below the check state and tab page
            /// bits.
            /// </summary>
            NotUseBit49                 = 0x0002000000000000, // 2^49
            NotUseBit50                 = 0x0004000000000000, // 2^50
            NotInUseBit51               = 0x0008000000000000, // 2^51
            NotUseBit52                 = 0x0010000000000000, // 2^52
            NotUseBit53                 = 0x0020000000000000, // 2^53
                                                                                                    
            /// <summary>                                                                                                                              
            /// Not used                Not Used            Not Used            Not Used            Persistency 
            /// Ind.                    Checked             Ind.                Checked             Recycle             Documents           Layouts             Geometries                      
            /// </summary>                                                                                                                             
            /// 
            // Text Width Number of Bits 54

            CheckStateChecked           = 0x0040000000000000, // 2^54            // the order of the bits is important
            /// <summary>
            /// This bit sits directly above CheckStateChecked, so both fit under the CheckState
            /// mask.
            /// </summary>
            CheckStateIndeterminate     = 0x0080000000000000, // 2^55            // as well as the fact that for indetermianate state
                                                                      // the checkstate checked has to be and the radio check has to be 0
                                                                      // C# forms store the check state in that order

            // when used as a checkstate, this refers to the checkstate that is usually stored in the tvProjects rows
            TabsPageRecycleBin          = 0x0100000000000000,   // 2^56         // Persistency

            // when used as a checkstate, this refers to the checkstate that is usually stored in the tvProjects rows
            TabsPageDocuments           = 0x0200000000000000,   // 2^57         // ich mag nicht, dass hier der Name wieso anders ist, as die Bits-Description
            TabsPageLayouts             = 0x0400000000000000,   // 2^58
            TabsPageGeometries          = 0x0800000000000000,   // 2^59
            TabsPageSetups              = 0x1000000000000000,   // 2^60
            TabsPageWorkspaces          = 0x2000000000000000,   // 2^61

            // Text Width Number of Bits 62 - 63 are redundant
            // when used as a checkstate, this refers to the checkstate that is usually stored in the tvProjects rows
            // diese beiden sollten nicht in Gebrauch kommen
            CheckStateCheckedOld        = 0x4000000000000000,               // 2^62
            /// <summary>
            /// 2^63 only fits because the underlying type is UInt64. Converting this value to a
            /// signed long gives a negative number.
            /// </summary>
            CheckStateIndeterminateOld  = 0x8000000000000000,               // 2^63

            /// <summary>
            /// This mask covers bits 54 and 55 (0x00C0000000000000), so both check state bits can
            /// be read or cleared in one operation.
            /// </summary>
            CheckState                  = CheckStateChecked | CheckStateIndeterminate,
            CheckStateOld               = CheckStateCheckedOld | CheckStateIndeterminateOld,

            /// <summary>
            /// This mask is 0x0C00, bits 10 and 11 together.
            /// </summary>
            DeletedAndDeletedChildren = Deleted | DeletedChildren,
            /// <summary>
            /// This mask is 0x0500, bits 10 and 8 together.
            /// </summary>
            DeletedAndToReferenceDatabase = Deleted | ToReferenceDatabase,

            /// <summary>
            /// This mask is 0x00C0000000001C20, made of bits 54, 55, 12, 10, 11 and 5. It differs
            /// from PersistencyPatternReadOnly only by CurrentWorkspace (0x20).
            /// </summary>
            PersistencyPatternMaster = CheckStateChecked | CheckStateIndeterminate | Expanded | Deleted | DeletedChildren | CurrentWorkspace,
            /// <summary>
            /// This mask is 0x00C0000000001C00. It is the same as PersistencyPatternMaster without
            /// CurrentWorkspace.
            /// </summary>
            PersistencyPatternReadOnly = CheckStateChecked | CheckStateIndeterminate | Expanded | Deleted | DeletedChildren,

            /// <summary>
            /// This mask covers bits 56 to 61 (0x3F00000000000000), one bit per tab page. Its value
            /// in bits 54 and 55 is zero.
            /// </summary>
            TabPages = TabsPageRecycleBin | TabsPageDocuments | TabsPageLayouts | TabsPageGeometries | TabsPageSetups | TabsPageWorkspaces,
            #endregion
        }
        #endregion    // EnumerationDefinition

        #region CurrentTableDataRow
        #endregion       // CurrentTableDataRow

        #region EnumerationDefinitionForGetschemaInformation

        /// <summary>
        /// These numbers are column positions in a table schema row. They must match the column
        /// order of the schema table that is read.
        /// </summary>
        public enum LUT
        {
            TableCatalog = 0,
            TableSchema = 1,
            TableName = 2,
            TableType = 3,
            TableId = 4,
            TableRootPage = 5,
            TableDdefinition = 6
        }

        /// <summary>
        /// These numbers are column positions in an index column schema row, 0 to 11.
        /// </summary>
        public enum LUIC
        {
            ConstraintCatalog = 0,
            ConstraintSchema = 1,
            ConstraintName = 2,
            TableCatalog = 3,
            TableSchema = 4,
            TableName = 5,
            ColumnName = 6,
            OrdinalPosition = 7,
            IndexName = 8,
            CollationName = 9,
            SortMode = 10,
            ConflictOption = 11
        }

        /// <summary>
        /// These numbers are column positions in a foreign key schema row, 0 to 18. The FKey*
        /// positions identify the referencing column and the referenced table and column.
        /// </summary>
        public enum LUFK
        {
            ConstraintCatalog = 0,
            ConstraintSchema = 1,
            ConstraintName = 2,
            TableCatalog = 3,
            TableSchema = 4,
            TableName = 5,
            ConstraintType = 6,
            IsDeferable = 7,
            InitiallyDefered = 8,
            FKeyId = 9,
            FKeyFromColumn = 10,
            FKeyFromOrdinalPosition = 11,
            FKeyToCatalog = 12,
            FKeyToSchema = 13,
            FKeyToTable = 14,
            FKeyToColumn = 15,
            FKeyOnUpdate = 16,
            FKeyOnDelete = 17,
            FKeyMatch = 18
        }
        #endregion  //EnumerationDefinitionForGetschemaInformation

        #region GroupBy
        /// <summary>
        /// 0 = Bit 0: keine Gruppierungsspalte      FFFFFFFFFFFFFFFF = 18 446 744 073 709 551 615
        ///////////////////////////////////////////////////////////////////////////////////////////////////
        /// 2'147'483'648 = 2^31                 0x0000000080000000   8000000000000000 =     9 223 372 036 854 775 808
        /// 4'294'967'295 = 2^32-1               0x00000000FFFFFFFF   7FFFFFFFFFFFFFFF =     9 223 372 036 854 775 807
        /// 4'294'967'296 = 2^32                 0x0000000100000000     0000000000000000 =     9 223 372 036 854 775 808
        /// </summary>
        public enum GroupByPersistency : UInt64
        {
            /// <summary>
            /// Zero means no group by column is stored.
            /// </summary>
            None = 0x0000000000000000,
            /// <summary>
            /// The top bit alone is 2^63, or 9 223 372 036 854 775 808.
            /// </summary>
            ApplyToAllWorkspaces = 0x8000000000000000,
            /// <summary>
            /// This value is all 63 lower bits. It does not overlap ApplyToAllWorkspaces, and the
            /// two together cover all 64 bits, so ANDing a value with it strips the top bit.
            /// </summary>
            GrouByColumn = 0x7FFFFFFFFFFFFFFF,
        }

        /// <summary>
        /// GroupBy table names are created from:
        /// baseTable + "_" + workspaceId + "_" + columnName + "_" + columnValue
        /// </summary>
        public enum GroupTableNamePart
        {
            /// <summary>
            /// The name parts appear in this order. For example, base table Measurements, workspace
            /// 3, column C and value V give "Measurements_3_C_V".
            /// </summary>
            BaseTable,
            WorkspaceId,
            GroupByColumnName,
            GroupByColumnValue
        }

        #endregion     //GroupBy
    }
}
#endregion     //LiteralsUsed in: PBCfg, IdbL, IdbC, DataAccessLayer, PCbR, PCbRS, FRbdMoC, FRbdM, FRbdS, PCbW, FWbdMoC, FWbdM, FWbdS
