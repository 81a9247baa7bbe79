/*
 * Wraps a SQLite database that holds the _SubWorkspace table and exposes it to COM. The table
 * links a workspace to rows of a base table and a related table. The nested SubWorkspace class is
 * the mapped row type: its Column attributes bind properties to columns, and Clear sets their
 * defaults. Database must be assigned before CreateTables is called, because the create script
 * runs on the database's Session connection.
 */
using System;
using System.Data.SQLite;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;

namespace pelsaVio
{
    /// <summary>
    /// AutoDual has COM build a class interface that exposes the public members for both early and
    /// late binding.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("088F8B65-C656-4F07-9828-6533071D24EC")]
    [ComVisible(true)]
    public class SubWorkspaces
    {
        /// <summary>
        /// Backing field for the Database property. It stays null until a caller assigns it.
        /// </summary>
        private CNetSqLiteDatabase db;
        #region _SubWorkspace
        /// <summary>
        /// Database class for relation between Workspaces and subspaces
        /// </summary>
        [Table(Name = "_SubWorkspace")]
        public class SubWorkspace
        {
            static readonly int _VERSION1 = 20171101;
            /// <summary>
            /// Version returns this value, which is currently equal to _VERSION1.
            /// </summary>
            static readonly int _VERSION = _VERSION1;  //For future extension

            public static int Version { get { return _VERSION; } }

            [Column(Name = "_Id")]
            public string Id { get; set; }

            [Column(Name = "_WorkspaceId")]
            public string WorkspaceId { get; set; }

            [Column(Name = "_NameId")]
            public long NameId { get; set; }

            [Column(Name = "_NameOfBaseTable")]
            public string NameOfBaseTable { get; set; }

            [Column(Name = "_NameOfRelatedTable")]
            public string NameOfRelatedTable { get; set; }

            [Column(Name = "_Flags")]
            public long Flags { get; set; }

            // Constructor
            public SubWorkspace()
            {
                // Every new row object starts with the defaults set in Clear.
                Clear();
            }

            public void Clear()
            {
                Id = string.Empty;
                WorkspaceId = string.Empty;
                WorkspaceId = string.Empty;
                // NameId defaults to 1 rather than 0.
                NameId = 1;
                NameOfBaseTable = string.Empty;
                NameOfRelatedTable = string.Empty;
                // Flags take the shared default from ProjectBrowserHelper, not 0.
                Flags = ProjectBrowserHelper.FlagsDefaultValue;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the name of the sub workspace table
        /// </summary>
        public static string TableName { get { return Table._SubWorkspace.ToString(); } }
        /// <summary>
        /// Returns the file name of the assigned session
        /// </summary>
        public string DatabaseFilename
        {
            get
            {
                // Returns an empty string when either Database or its Session is null, so the
                // getter does not throw before setup.
                return (Database != null && Database.Session != null ? Database.Session.FileName : string.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the SQLite database.
        /// </summary>
        /// <value>The SQLite database.</value>
        public CNetSqLiteDatabase Database { get { return db; } set { db = value; } }
        #endregion

        #region Create Tables
        /// <summary>
        /// Creates the table <=> _SubWorkspace
        /// </summary>
        /// <returns>True on success</returns>
        public bool CreateTables()
        {
            // Database.Session is dereferenced without a null check, so calling this before
            // Database is set throws a NullReferenceException.
            using (SQLiteCommand command = new SQLiteCommand(ProjectBrowserHelper.SubWorkspaceTableCreate, Database.Session))
            {
                // Returns true only when the command reports zero affected rows. A failing script
                // throws instead of returning false.
                return (command.ExecuteNonQuery() == 0);
            }
        }
        #endregion
    }
}
