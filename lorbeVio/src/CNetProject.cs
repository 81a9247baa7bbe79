/*
 * Represents a project row. It holds the project's id and file path plus workspace, setup and
 * geometry collections, and writes itself to the projects table of a SQLite project file. A
 * project built empty gets a new id. A project built from a DataRow takes its id and full path
 * from that row and also uses the path as its virtual database name. CommitToDatabase opens one
 * connection, commits this project's row through DatabaseWrapper and then commits the geometry and
 * workspace collections if they are not empty. A reflection-built list of public property names,
 * with internal names left out, lets callers read and set properties by name or position through
 * CNetProperty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Data;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using System.Data.SQLite;
using System.IO;
using ELSAVIO.Common.Logging;
using Dto = zalteNia;

namespace lorbeVio
{
    [Guid("E5E2EEEB-C30E-47ad-B243-AF6B230E926B")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CNetProject : CNetBusinessObjectBase, Dto.INetDatabaseRowBusinessObject
    {
        //Pay attention!
        //If you change the structure, change version too.
        internal const int STORAGE_PROJECT_HEADER_VERSION1 = 20130426;
        /// <summary>
        /// ToDataRow stores this value as text in the _VersionNumber column.
        /// </summary>
        internal const int _DATATABLE_PROJECTS_VERSION1 = 20131115;
        #region Private Variables
        private CNetWorkspaces _NetWorkspaces;
        private CNetSetups _NetSetups;

        /// <summary>
        /// Map from public property name to its reflection info. It stays null until Properties or
        /// Property is first used.
        /// </summary>
        private Dictionary<string, System.Reflection.PropertyInfo> _Properties;
        #region Deprecated
        private CNetGeometries geometries = null;
        #endregion
        #endregion Private Variables
        #region Field Variables
        private string _strFullPathName = "";
        private string _szVirtualDatabaseName = "";


        /// <summary>
        /// The row this project was loaded from. InitDataRow reads this field, not its own
        /// parameter, so the field must be set first.
        /// </summary>
        private DataRow _dr = null;
        #endregion Field Variables
        /// <summary>
        /// Names hidden from Properties and Property. The match is exact and case-sensitive.
        /// </summary>
        List<string> _ForbiddenPublicProperties = new List<string> { "Database", "DatabaseActivity", "VirtualDatabaseName", "Modified", "UniqueId", "Properties", "Prefix" };

        #region Constructors
        public CNetProject()
        {
            Init();
        }
        /// <summary>
        /// The row is stored before the call because InitDataRow reads _dr.
        /// </summary>
        public CNetProject(DataRow dr)
        {
            _dr = dr;
            InitDataRow(dr);
        }
        #endregion
        #region Initialize

        /// <summary>
        /// Init first creates fresh child collections and a new id. The id and full path are then
        /// overwritten from the row. Fields are assigned directly and not through the setters, so
        /// Modified stays false.
        /// </summary>
        private void InitDataRow(DataRow dr)
        {
            Init();
            Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, ProjectsColumns._Id.ToString(), null));
            _strFullPathName = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(_dr, ProjectsColumns._FullPathName.ToString(), null));
            _szVirtualDatabaseName = _strFullPathName;
        }
        private void Init()
        {
            Prefix = "Project";
            geometries = new CNetGeometries(this);
            _NetWorkspaces = new CNetWorkspaces(this);
            _NetSetups = new CNetSetups(this);
            Modified = false;
            _strFullPathName = "";
            _szVirtualDatabaseName = "";

            Id = DBHelper.CreateNewId();
        }

        /// <summary>
        /// Builds the map only once, from typeof(CNetProject) rather than the runtime type, so
        /// properties declared in subclasses are not listed. The integer positions used by Property
        /// follow the order in which this dictionary enumerates its entries.
        /// </summary>
        private void InitializeProperties()
        {
            if (_Properties != null) return;
            var propertyInfos = typeof(CNetProject).GetProperties();
            if (propertyInfos == null) return;
            _Properties = new Dictionary<string, System.Reflection.PropertyInfo>();
            foreach (var propertyInfo in propertyInfos)
            {
                if (!_ForbiddenPublicProperties.Contains(propertyInfo.Name))
                {
                    _Properties.Add(propertyInfo.Name, propertyInfo);
                }
            }
        }
        #endregion Initialize
        #region Public Properties
        public string[] Properties
        {
            get
            {
                InitializeProperties();
                return _Properties.Keys.ToArray();
            }
        }
        /// <summary>
        /// Takes an Int32 position in the filtered list or a property name. Null, out-of-range
        /// positions and other index types return null. An unknown name throws KeyNotFoundException
        /// from the dictionary lookup.
        /// </summary>
        public Dto.INetProperty Property(object Index)
        {
            CNetProperty prop = null;
            int iIndex = 0;
            string strItem = "";

            Type _intType = typeof(Int32);
            Type _strType = typeof(string);
            InitializeProperties();
            if (_Properties == null) { return prop; }
            if (Index == null) goto END;
            Type typeVal = Index.GetType();

            // The type check is exact, so a boxed long or short does not match here and the method
            // returns null.
            if (typeVal.Equals(_intType))
            {
                iIndex = Convert.ToInt32(Index);
                if (iIndex < 0) goto END;
                if (!(iIndex < _Properties.Count)) goto END;

                System.Reflection.PropertyInfo propertyInfo = _Properties.Values.ElementAt(iIndex);
                prop = new CNetProperty(propertyInfo, this);
            }
            else if (typeVal.Equals(_strType))
            {
                strItem = (string)Index;
                System.Reflection.PropertyInfo propertyInfo = _Properties[strItem];
                prop = new CNetProperty(propertyInfo, this);
            }

            END:
            return prop;
        }
        public CNetWorkspaces Workspaces { get { return _NetWorkspaces; } set { _NetWorkspaces = value; } }
        public CNetGeometries Geometries { get { return geometries; } set { geometries = value; } }
        public Dto.INetSetups Setups
        {
            get { return _NetSetups; }
        }
        /// <summary>
        /// Assigning the path through the setter marks the project as modified.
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


        #endregion Public Properties
        #region Public Functions
        public CNetProject Copy()
        {
            return null;
        }
        #endregion Public Functions
        #region Private Functions
        /// <summary>
        /// Returns the text after the last backslash. For example, C:\a\b.db gives b.db, and a
        /// string with no backslash is returned whole.
        /// </summary>
        private static string GetPathName(string strFullFilename)
        {

            string[] parts = strFullFilename.Split('\\');

            int count = parts.Length;

            return parts[count - 1];
        }
        private static string GetFileName(string strFullFilename)
        {
            return Path.GetFileName(strFullFilename);
        }

        #endregion Private Functions
        #region Public Methods

        /// <summary>
        /// All commits share one SQLite connection. The child collections are committed only after
        /// the project row succeeds, and each non-empty collection is still attempted even if the
        /// one before it failed. Any failed commit or exception produces false. Setups are not
        /// committed by this method.
        /// </summary>
        public bool CommitToDatabase(ELSAVIO.Common.Enums.eCommitType commitType, string projectFilename)
        {
            bool fResult = true;
            try
            {
                using (var connection = DBH.NewSqliteConnection(projectFilename))
                {
                    connection.Open();
                    fResult = DatabaseWrapper.CommitRowToDatabase<CNetProject>(connection, Table.Projects, this, commitType);
                    if (!fResult)
                    {
                        Logger.Error("[" + Table.Projects.ToString() + "]: CommitToDatabase - failed to commit project[" + this.FullPathName + "] item");
                    }

                    else
                    {
                        if (this.Geometries.Count() > 0)
                        {
                            fResult = DatabaseWrapper.CommitRowsToDatabase<CNetGeometry>(connection, Table.Geometries, Geometries, commitType);
                            if (!fResult)
                            {
                                Logger.Error("[" + Table.Geometries.ToString() + "]: CommitToDatabase - failed to commit geometry items");
                            }
                        }
                        if (this.Workspaces.Count() > 0)
                        {
                            if (!DatabaseWrapper.CommitRowsToDatabase<CNetWorkspace>(connection, Table.Workspaces, Workspaces, commitType))
                            {
                                fResult = false;
                                Logger.Error("[" + Table.Workspaces.ToString() + "]: CommitToDatabase - failed to commit workspace items");
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
                fResult = false;
            }


            return fResult;
        }

        /// <summary>
        /// On Insert, Id is replaced with a new one before writing, so the inserted row does not
        /// keep the id from construction. Name is the file-name part of the full path, so C:\p\x.db
        /// gives x.db. VirtualOn and RootOfProjectsId are always written as zero. Any exception is
        /// logged, and the method returns false.
        /// </summary>
        public bool ToDataRow(DataRow dr, ELSAVIO.Common.Enums.eCommitType commitType)
        {
            try
            {
                if (commitType == ELSAVIO.Common.Enums.eCommitType.Insert)
                    this.Id = DBHelper.CreateNewId();

                DatabaseWrapper.SetDataRowFieldValue(dr, ProjectsColumns._VersionNumber.ToString(), _DATATABLE_PROJECTS_VERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, ProjectsColumns._Id.ToString(), this.Id);
                DatabaseWrapper.SetDataRowFieldValue(dr, ProjectsColumns._FullPathName.ToString(), this._strFullPathName);

                DatabaseWrapper.SetDataRowFieldValue(dr, ProjectsColumns._Name.ToString(), GetFileName(this._strFullPathName));


                DatabaseWrapper.SetDataRowFieldValue(dr, ProjectsColumns._VirtualOn.ToString(), 0);
                DatabaseWrapper.SetDataRowFieldValue(dr, ProjectsColumns._Flags.ToString(), DBH.FlagsDefaultValue);
                DatabaseWrapper.SetDataRowFieldValue(dr, ProjectsColumns._RootOfProjectsId.ToString(), 0L);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return false;

        }

        #endregion
    }
}
