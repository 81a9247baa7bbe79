/*
 * Exposes group records to COM clients. The nested Group class maps one row of the _Groups table
 * and its columns through LINQ to SQL attributes. The outer class holds the CNetSqLiteDatabase
 * whose Session provides the connection. Database must be set before CreateTables runs, because
 * that method reads its Session directly. Group.Version returns _VERSION, which copies _VERSION1;
 * static readonly fields initialise in declaration order, so _VERSION1 must stay above it or
 * Version would read 0.
 */
using System;
using System.Data.Common;
using System.Data.Linq.Mapping;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;

namespace pelsaVio
{
    /// <summary>Groups provides interaction with groups</summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("49A5AAFD-573F-4592-B621-08837D3D6D17")]
    [ComVisible(true)]
    public class Groups
    {
        #region FIELDS

        /// <summary>
        /// Null until a caller assigns Database. While it is null, DatabaseFilename returns an
        /// empty string and CreateTables throws.
        /// </summary>
        CNetSqLiteDatabase _Database;

        #endregion

        #region Table
        /// <summary>Table</summary>
        [Table(Name = "_Groups")]
        public class Group
        {
            #region Structure
            /// <summary>Structure version #</summary>
            static readonly int _VERSION1 = 20171101;
            /// <summary>Latest structure version #</summary>
            static readonly int _VERSION = _VERSION1;
            /// <summary>Structure version #</summary>
            public static int Version { get { return Group._VERSION; } }

            #endregion

            #region Properties

            /// <summary>Id</summary>
            [Column(Name = "_Id")]
            public string Id { get; set; }

            /// <summary>Group name</summary>
            [Column(Name = "_Name")]
            public string Name { get; set; }

            /// <summary>SubWorkspace Id</summary>
            [Column(Name = "_SubWorkspaceId")]
            public string SubWorkspaceId { get; set; }

            /// <summary>Workspace Id</summary>
            [Column(Name = "_WorkspaceId")]
            public string WorkspaceId { get; set; }

            /// <summary>ColumnName</summary>
            [Column(Name = "_ColumnName")]
            public string ColumnName { get; set; }

            /// <summary>Version number</summary>
            /// <remarks>Current version of the row schema/data</remarks>
            [Column(Name = "_VersionNumber")]
            public int VersionNumber { get; set; }

            /// <summary>Flags</summary>
            [Column(Name = "_Flags")]
            public long Flags { get; set; }
            /// <summary>Clear current item</summary>
            public void Clear()
            {
                // Strings are reset to empty rather than null. VersionNumber is not reset, so a
                // new Group starts with 0 there.
                Id = "";
                Name = "";

                SubWorkspaceId = "";
                WorkspaceId = "";
                ColumnName = "";

                // Flags take the shared default from ProjectBrowserHelper, not 0.
                Flags = ProjectBrowserHelper.FlagsDefaultValueInvisible;
            }
            #endregion

            #region Constructors

            /// <summary>Basic constructor</summary>
            public Group()
            {
                // A new row starts in exactly the state Clear produces.
                this.Clear();
            }
            #endregion

        }
        #endregion

        #region Properties

        /// <summary>Location of filename</summary>
        public string DatabaseFilename
        {
            get
            {
                // Both the database and its session must exist; otherwise an empty string is
                // returned instead of throwing.
                if (Database != null && Database.Session != null)
                {
                    return Database.Session.FileName;
                }

                return String.Empty;
            }
        }

        /// <summary>Main database</summary>
        public CNetSqLiteDatabase Database {
            get { return this._Database; }
            set { this._Database = value; }
        }
        #endregion

        #region Methods

        /// <summary>TableName</summary>
        /// <value>Table name in database</value>
        public static string TableName
        {
            get
            {
                return ((Table._Groups).ToString());
            }
        }

        /// <summary>CreateTables</summary>
        public bool CreateTables()
        {
            // Runs the statement text from ProjectBrowserHelper.GroupsTableCreate on the current
            // session; the using block disposes the command.
            using (SQLiteCommand sqlTableCreate = new SQLiteCommand(ProjectBrowserHelper.GroupsTableCreate, this.Database.Session))
            {
                // Returns true only when ExecuteNonQuery reports 0 affected rows; any other count
                // gives false, and SQL errors come back as exceptions.
                return (sqlTableCreate.ExecuteNonQuery() == 0);                    
            }
        }

        #endregion
    }
}
