using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Data;
using System.Data.SQLite;
using System.Xml.Serialization;
using zalteNia;
using ELSAVIO.Common.Logging;
using ELSAVIO.Common.Enums;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;

namespace lorbeVio
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Guid("F582BE59-0E97-4222-BB0E-996BF56D9FFB")]
    [ComVisible(true)]
    public class CNetWorkspace : CNetBusinessObjectBase, INetDatabaseRowBusinessObject
    {
        internal const int STORAGE_WORSKAPCE_HEADER_VERSION1 = 20121128;
        internal const int _DATATABLE_WORKSPACES_VERSION1 = 20131115;

        private bool deleted;
        private DateTime creationTime;
        public int lVersionNumber;
        public long flags;
        protected string _strName = "";
        private bool _bDefault = false;
        private string _strFullPathName = "";
        private string _strOriginFile = "";
        private string _OriginTime = "";
        private string _szVirtualDatabaseName = "";
        private ParentedBindingList<CNetMeasurement> _Measurements = null;
        private ParentedBindingList<CNetMode> _Modes = null;
        private Dictionary<string, PropertyInfo> _Properties = null;
        private DataRow _dr = null;
        private string _projectFilename = string.Empty;
        /// <summary>
        /// These names are hidden from Properties and Property(). They still exist as public
        /// members, but they are not exposed as editable workspace properties.
        /// </summary>
        private List<string> _ForbiddenPublicProperties = new List<string>()
        {
            "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "UniqueId", "Properties", "Prefix"
        };

        public CNetWorkspace()
        {
            Init();
        }

        ///-------------------------------------------------------------------
        /// <summary>
        ///   Initializes a new instance of the CNetWorkspace class. 
        /// </summary>
        /// 
        /// <param name="workspaceName">
        ///   Substitue name for this workspace.
        /// </param>
        /// 
        /// <returns>
        ///   N/A
        /// </returns>
        ///-------------------------------------------------------------------
        public CNetWorkspace(string workspaceName)
        {
            Init();
            _strName = workspaceName;
        }

        ///-------------------------------------------------------------------
        /// <summary>
        ///   Initializes a new instance of the CNetWorkspace class. 
        /// </summary>
        /// 
        /// <param name="pParent">
        ///   Pointer to CNetProject object that owns this workspace.
        /// </param>
        /// 
        /// <returns>
        ///   N/A
        /// </returns>
        ///-------------------------------------------------------------------
        public CNetWorkspace(CNetProject pParent)
        {
            Init();
            Parent = pParent;
        }

        ///-------------------------------------------------------------------
        /// <summary>
        ///   Initializes a new instance of the CNetWorkspace class. 
        /// </summary>
        /// 
        /// <param name="dr">
        ///   Source DataRow containing Workspace data.
        /// </param>
        /// 
        /// <param name="projectFilename">
        ///   Parent project filename.
        /// </param>
        /// 
        /// <returns>
        ///   N/A
        /// </returns>
        ///-------------------------------------------------------------------
        public CNetWorkspace(DataRow dr, string projectFilename)
        {
            _dr = dr;
            _projectFilename = projectFilename;
            InitDataRow(dr); 
        }

        /// <summary>
        /// Loads the stored fields from the row held in _dr rather than from the dr parameter; the
        /// constructor sets both to the same row. Init runs first, so any column not read here
        /// keeps its fresh default, including a new Id until the stored Id overwrites it.
        /// </summary>
        private void InitDataRow(DataRow dr)
        {
            Init();

            //get property values - use DatabaseWrapper function 
            lVersionNumber = Convert.ToInt32(
                DatabaseWrapper.GetDataRowFieldValue(_dr, WorkspacesColumns._VersionNumber.ToString()));

            Id = Convert.ToString(
                DatabaseWrapper.GetDataRowFieldValue(_dr, WorkspacesColumns._Id.ToString()));

            _strName = Convert.ToString(
                DatabaseWrapper.GetDataRowFieldValue(_dr, WorkspacesColumns._Name.ToString()));

            _strFullPathName = Convert.ToString(
                DatabaseWrapper.GetDataRowFieldValue(_dr, WorkspacesColumns._FullPathName.ToString()));

            _strOriginFile = Convert.ToString(
                DatabaseWrapper.GetDataRowFieldValue(_dr, WorkspacesColumns._OriginFile.ToString()));

            _OriginTime = Convert.ToString(
                DatabaseWrapper.GetDataRowFieldValue(_dr, WorkspacesColumns._OriginTime.ToString()));

            _bDefault = Convert.ToBoolean(
                DatabaseWrapper.GetDataRowFieldValue(_dr, WorkspacesColumns._Default.ToString()));

            // Setting CreationTime through the property marks the object Modified right after
            // loading. Call sites that test Modified should expect a freshly loaded workspace to
            // read as changed.
            CreationTime = Convert.ToDateTime(
                DatabaseWrapper.GetDataRowFieldValue(_dr, WorkspacesColumns._CreationTimeUtc.ToString()));
        }

        // local Init method
        private bool Init()
        {
            Prefix = "Workspace";

            // create a new measurements collection
            _Measurements = new ParentedBindingList<CNetMeasurement>(this);

            // create a new modes collection
            _Modes = new ParentedBindingList<CNetMode>(this);

            // initialize local members
            _strName = "";
            Modified = false;
            IsNew = true;
            _bDefault = false;
            _strFullPathName = "";
            _strOriginFile = "";
            _OriginTime = "";
            _szVirtualDatabaseName = "";
            // Each new instance gets a fresh Id. A workspace loaded from a row replaces it with
            // the stored Id, and an Add commit replaces it again in ToDataRow.
            base.Id = DBHelper.CreateNewId();
            // A new workspace carries the current table version. VersionNumber maps a zero value
            // to the storage header version instead.
            lVersionNumber = _DATATABLE_WORKSPACES_VERSION1;
            flags = DBH.FlagsDefaultValue;
            return true;
        }

        /// <summary>
        /// Get/Set the worspace name property.
        /// </summary>
        public string Name
        {
            get
            {
                return _strName;
            }
            set
            {
                _strName = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Get the project id property.
        /// </summary>
        public string ProjectId
        {
            get
            {
                // Requires the parent to be a CNetProject. A workspace built without a parent
                // throws here, including from ToDataRow.
                CNetProject cp = (CNetProject)Parent;
                return cp.Id;
            }
        }

        /// <summary>
        /// Get/Set the project filename property.
        /// </summary>
        public string ProjectFilename
        {
            get { return _projectFilename; }
            set 
            {
                _projectFilename = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Get/Set the virtual database name property.
        /// </summary>
        public string VirtualDatabaseName
        {
            get
            {
                return _szVirtualDatabaseName;
            }
            set
            {
                _szVirtualDatabaseName = value;
                Modified = true;
            }
        }

        public long Flags
        {
            get
            {
                return flags;
            }
            set
            {
                flags = value;
            }
        }

        public bool Deleted
        {
            get
            {
                return deleted;
            }
            set
            {
                deleted = value;
            }
        }

        /// <summary>
        /// Builds the name-to-PropertyInfo map only once and caches it. Its order follows
        /// GetProperties, which is what integer indexes in Property() refer to.
        /// </summary>
        private void InitializeProperties()
        {
            if (_Properties != null)
                return;

            PropertyInfo[] pInfo = typeof(CNetWorkspace).GetProperties();
            if (pInfo == null)
                return;

            _Properties = new Dictionary<string, PropertyInfo>();
            foreach (PropertyInfo p in pInfo)
            {
                if (!_ForbiddenPublicProperties.Contains(p.Name))
                {
                    _Properties.Add(p.Name, p);
                }
            }
        }

        /// <summary>
        /// Returns an array of the current properties for this object.
        /// </summary>
        public string[] Properties
        {
            get
            {
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }

        /// <summary>
        /// Gets/sets a property at the specified index
        /// </summary>
        ///
        public INetProperty Property(object Index)
        {
            CNetProperty property = null;
            int valueIndex = 0;
            string valueProperty = "";

            Type intType = typeof(int);
            Type stringType = typeof(string);

            InitializeProperties();
            if (_Properties == null)
                return property;

            if (Index != null)
            {
                Type sourceType = Index.GetType();
                if (sourceType.Equals(intType))
                {
                    valueIndex = Convert.ToInt32(Index);
                    if (valueIndex >= 0 && valueIndex < _Properties.Count)
                    {
                        PropertyInfo pinfo = _Properties.Values.ElementAt(valueIndex);

                        property = new CNetProperty(pinfo, this);
                    }
                }
                else
                {
                    valueProperty = (String)Index;
                    PropertyInfo pinfo = _Properties[valueProperty];

                    property = new CNetProperty(pinfo, this);
                }
            }
            return property;
        }

        /// <summary>
        /// Get/Set a Measurements collection to the query items object.
        /// Stores all measureemnts associated to the current workspace 
        /// </summary>
        public ParentedBindingList<CNetMeasurement> Measurements
        {
            get
            {
                return _Measurements;
            }
            set
            {
                _Measurements = value;
            }
        }

        /// <summary>
        /// Get/Set a collection of mode instances.
        /// Stores all Modes associated to the current project/workspace that 
        /// have non-zero content or themes. 
        /// </summary>
        public ParentedBindingList<CNetMode> Modes
        {
            get
            {
                return _Modes;
            }
            set
            {
                _Modes = value;
            }
        }

        /// <summary>
        /// Get/Set the full path name property.
        ///
        /// The concept of this (being able to specify a different path
        /// for a workspace than the project) is pointless.  I thought
        /// it was a cool concept once, but can't think of any situation
        /// where this would ever be useful.  
        /// </summary>
        public string FullPathName
        {
            get
            {
                return _strFullPathName;
            }
            set
            {
                _strFullPathName = value;
                Modified = true;
            }
        }

        ///-----------------------------------------------------------------------
        /// <summary>
        ///   Gets/Sets the OriginFile property. The OriginFile is the of the file 
        ///   used to create the workspace by the database builder.
        /// </summary>
        ///-----------------------------------------------------------------------
        public string OriginFile
        {
            get
            {
                return _strOriginFile;
            }
            set
            {
                _strOriginFile = value;
                Modified = true;
            }
        }

        ///-----------------------------------------------------------------------
        /// <summary>
        ///   Gets/Sets the OriginTime property. The OriginTime is the modified 
        ///   date of the file used to create the workspace by the database builder.
        /// </summary>
        ///-----------------------------------------------------------------------
        public string OriginTime
        {
            get
            {
                return _OriginTime;
            }
            set
            {
                _OriginTime = value;
                Modified = true;
            }    
        }

        /// <summary>
        /// Get/Set the Creation Time property.
        /// Records the time that this workspace was created [created from Dataset].
        /// </summary>
        public DateTime CreationTime
        {
            // An unset creation time is set to the current time on the first read and then kept.
            // This happens without setting Modified.
            get
            {
                if (creationTime == DateTime.MinValue)
                    creationTime = DateTime.Now;

                return creationTime;
            }
            set
            {
                creationTime = value;
                Modified = true;
            }
        }

        /// <summary>
        /// Get/Set the Default property.
        /// </summary>
        public bool Default
        {
            get
            {
                return _bDefault;
            }
            set
            {
                _bDefault = value;
                Modified = true;
            }
        }


        /// <summary>
        /// Returns a copy of this CNetWorkspace object.
        /// </summary>
        /// <returns></returns>
        public CNetWorkspace Clone()
        {
            return Clone<CNetWorkspace>();
        }

        ///--------------------------------------------------------------------------------
        /// <summary>
        ///   Returns a DataTable containing the result of the passed in sql statement.
        /// </summary>
        /// 
        /// <param name="sql">
        ///   SQL string.
        /// </param>
        /// 
        /// <param name="dbConnection">
        ///   Database connection.
        /// </param>
        /// 
        /// <returns>
        ///   The Datatable containing the results of the sql statement.
        ///   This value may be null if the query was not successful.
        /// </returns>
        ///--------------------------------------------------------------------------------
        static private DataTable GetDataTable(string sql, string dbConnection)
        {
            DataTable dt = new DataTable();
            try
            {
                using (SQLiteConnection conn = new
                  SQLiteConnection(dbConnection, true))
                {
                    conn.Open();
                    SQLiteCommand cmd = new SQLiteCommand(conn);
                    cmd.CommandText = sql;
                    using (SQLiteCommand sqlcmd = cmd)
                    {
                        SQLiteDataReader reader = sqlcmd.ExecuteReader();
                        dt.Load(reader);
                        reader.Close();
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return dt;
        }

        ///-------------------------------------------------------------------
        /// <summary>
        ///   Commit the workspace to the database specified by the settings
        ///   object. 
        /// </summary>
        /// 
        /// <param name="commitType">
        ///   eCommitType of commit operation.
        /// </param>
        /// 
        /// <param name="projectFilename">
        ///   Parent project filename.
        /// </param>
        /// 
        /// <returns>
        ///   True if the commit operation succeeded, false otherwise.
        /// </returns>
        ///-------------------------------------------------------------------
        public bool CommitToDatabase(eCommitType commitType,  string projectFilename)
        {
            bool success = true;
            try
            {
                using (SQLiteConnection dbConn = DBH.NewSqliteConnection(projectFilename))
                {
                    dbConn.Open();
                    success = DatabaseWrapper.CommitRowToDatabase<CNetWorkspace>(dbConn, Table.Workspaces, this, commitType);
                    if (!success)
                    {
                        Logger.Error("[" + Table.Workspaces.ToString() + "]: CommitToDatabase - failed to commit workspace[" + Name + "] item");
                    }
                    else
                    {
                        // commit the measurements of this workspace
                        if (Measurements.Count() > 0)
                        {
                            success = DatabaseWrapper.CommitRowsToDatabase<CNetMeasurement>(dbConn, Table.Measurements, Measurements, commitType);
                            if (!success)
                                Logger.Error("[" + Table.Workspaces.ToString() + "]: CommitToDatabase - failed to commit measurement items");
                        }

                        // commit the modes of this workspace
                        if (Modes.Count() > 0)
                        {
                            // Each mode commits itself on the shared connection; a failure is
                            // logged and the loop goes on to the remaining modes.
                            foreach (CNetMode mode in Modes)
                            {
                                bool modeSuccess = mode.CommitToDatabase(dbConn, commitType);
                                if (!modeSuccess)
                                {
                                    success = false;
                                    Logger.Error("[" + Table.Workspaces.ToString() + "]: CommitToDatabase - failed to commit mode items");
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                success = false;
                Logger.Error(e);
            }

            return success;
        }

        ///------------------------------------------------------------------------------
        /// <summary>
        ///   Copies this object's property values to a specified DataRow.
        /// </summary>
        /// 
        /// <param name="dr">
        ///   Destination DataRow.
        /// </param>
        /// 
        /// <param name="commitType">
        ///   eCommitType of commit operation. 
        /// </param>
        /// 
        /// <returns>
        ///   True if the copy operation succeeded, false otherwise.
        /// </returns>
        ///------------------------------------------------------------------------------
        public bool ToDataRow(DataRow dr, eCommitType commitType)
        {
            try
            {
                // since this is a new object, then we need to get a new Id..
                if (commitType == eCommitType.Insert)
                    Id = DBHelper.CreateNewId();
                
                // Set the values in the record from the properties
                //dataset rows will always be created by the version of MTU: 20131115
                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    WorkspacesColumns._VersionNumber.ToString(), _DATATABLE_WORKSPACES_VERSION1.ToString());
               
                DatabaseWrapper.SetDataRowFieldValue(dr,
                    WorkspacesColumns._Id.ToString(), Id);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    WorkspacesColumns._ProjectId.ToString(), ProjectId);

                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    WorkspacesColumns._Name.ToString(), _strName);

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    WorkspacesColumns._FullPathName.ToString(), _strFullPathName);

                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    WorkspacesColumns._OriginFile.ToString(), _strOriginFile);

                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    WorkspacesColumns._OriginTime.ToString(), _OriginTime);

                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    WorkspacesColumns._Default.ToString(), _bDefault.ToString());

                // Flags are always written as the default value, not the Flags property.
                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    WorkspacesColumns._Flags.ToString(), DBH.FlagsDefaultValue);

                int iDes = 0;
                // GroupBy is always written as 0.
                DatabaseWrapper.SetDataRowFieldValue(dr, 
                    WorkspacesColumns._GroupBy.ToString(), iDes.ToString());

                DatabaseWrapper.SetDataRowFieldValue(dr,
                    WorkspacesColumns._CreationTimeUtc.ToString(), CreationTime);

                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }

            return false;
        }

        ///----------------------------------------------------------
        /// <summary>
        ///   Gets/Sets the VersionNumber property.
        /// </summary>
        ///----------------------------------------------------------
        public int VersionNumber
        {
            get
            {
                // A zero version, as from a row without a version value, reads as the storage
                // header version.
                if (lVersionNumber == 0)
                    return STORAGE_WORSKAPCE_HEADER_VERSION1;

                return lVersionNumber;
            }
            set
            {
                lVersionNumber = value;                
            }
        }
    }
}
