using System;
using System.Data;
using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using System.Data.SQLite;
using Enums = ELSAVIO.Common.Enums;
using DBH = ELSAVIO.Common.DBH;
using PBCfg = ELSAVIO.Common.PBCfg;

namespace lorbeVio
{
	/// <summary>
	/// A COM-visible network triangle of three nodes, one row of the Triangles table.
	/// </summary>
	[Guid("1da73421-9e82-4c22-bb93-70fa17d562fa")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class CNetTriangle : CNetBusinessObjectBase, INetDatabaseRowBusinessObject
	{
		private const int STORAGE_TRIANGLEVERSION1 = 20140113;

		private bool deleted = false; //boolean flag indicating deletion so we can manage the removal of this item between collections
        #region Public Variables
        /// <summary>
        /// version number pertaining to which version of the class was used to persist the object (for future maybe)
        /// </summary>
        public int versionNumber;

		/// <summary>
		/// The "public" node.
		/// </summary>
		public string node1;
		/// <summary>
		/// A 2D network master node.
		/// </summary>
		public string node2;
		/// <summary>
		/// A 2D network master node.
		/// </summary>
		public string node3;
		/// <summary>
		/// The visibility.
		/// </summary>
		public bool visibility;
		/// <summary>
		/// The custom Color index.
		/// </summary>
		public int colorIndex;
		/// <summary>
		/// business object attributes
		/// </summary>
		public long flags;

		#endregion
		#region Construction
		public CNetTriangle()
		{
			Init();
			Modified = false;
		}

		public CNetTriangle(string node1, string node2, string node3)
			: this()
		{
			Node1 = node1;
			Node2 = node2;
			Node3 = node3;
			Modified = true;
			// Unlike the other constructors, Init here does not set IsNew, so it is set
			// explicitly.
			IsNew = true;
		}

		public CNetTriangle(DataRow dr)
		{
			try
			{
				Init();
				InitDataRow(dr);
				Modified = false;
			}
			catch (Exception Exception)
			{
				Logger.Error(Exception);
			}
		}

		void InitDataRow(DataRow dr)
		{
			try
			{
				VersionNumber = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, TrianglesColumns._VersionNumber.ToString()));
				Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, TrianglesColumns._Id.ToString()));
				ColorIndex = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, TrianglesColumns._ColorIndex.ToString()));
				Visibility = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(dr, TrianglesColumns._Visibility.ToString()));
				Node1 = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, TrianglesColumns._Node1.ToString()));
				Node2 = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, TrianglesColumns._Node2.ToString()));
				Node3 = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, TrianglesColumns._Node3.ToString()));
				Flags = Convert.ToInt64(DatabaseWrapper.GetDataRowFieldValue(dr, TrianglesColumns._Flags.ToString()));
				IsNew = false;

			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		/// <summary>
		/// IsNew is not set here, unlike CNetNode and CNetLine; a default-constructed triangle
		/// keeps whatever the base class starts with.
		/// </summary>
		public void Init()
		{
			Visibility = true;
			ColorIndex = 0;
			Id = DBHelper.CreateNewId();
			Flags = DBH.FlagsDefaultValue;
		}
		#endregion
		#region Exposed Properties
		/// <summary>
		/// get/set The "public" node.
		/// </summary>
		public string Node1
		{
			// Unlike CNetLine, these getters return null when the field is unset.
			get { return node1; }
			set
			{
				if (node1 == value) return;
				node1 = value;
				Modified = true; NotifyPropertyChanged("Node1");
			}
		}
		/// <summary>
		/// get/set A 2D network master node.
		/// </summary>
		public string Node2
		{
			get { return node2; }
			set
			{
				if (node2 == value) return;
				node2 = value;
				Modified = true; NotifyPropertyChanged("Node2");
			}
		}
		/// <summary>
		/// get/set A 2D network master node.
		/// </summary>
		public string Node3
		{
			get { return node3; }
			set
			{
				if (node3 == value) return;
				node3 = value;
				Modified = true; NotifyPropertyChanged("Node3");
			}
		}

		/// <summary>
		/// get/set version number
		/// </summary>
		public int VersionNumber
		{
			get
			{
				return versionNumber == 0 ? STORAGE_TRIANGLEVERSION1 : versionNumber;
			}
			set
			{
				versionNumber = value;
			}
		}

		/// <summary>
		/// get/set The visibility.
		/// </summary>
		public bool Visibility
		{
			get
			{
				return visibility;
			}
			set
			{
					visibility = value;
					Modified = true;
			}
		}

		/// <summary>
		/// get/set The custom Color index.
		/// </summary>
		public int ColorIndex
		{
			get
			{
				return colorIndex;
			}
			set
			{
					colorIndex = value;
					Modified = true;
			}
		}

		/// <summary>
		/// get/set the Flags property
		/// </summary>
		public long Flags
		{
			get { return flags; }
			// Flags changes, including the deleted bit, never mark the triangle modified.
			set { flags = value; }
		}

		/// <summary>
		/// get/set Deleted  
		/// </summary>
		public bool Deleted
		{
			get { return deleted; }
			set
			{
				if (deleted == value) return;

				deleted = value;

				// Setting Deleted sets the deleted bit in Flags; clearing it clears the bit.
				if (deleted)
					Flags = PBCfg.FlagsSet(Flags, PBCfg.Flags.Deleted);
				else
					Flags &= ~(long)PBCfg.Flags.Deleted;

				NotifyPropertyChanged("Deleted");
			}
		}

		public bool IsDefaultTriangle
		{
			get
			{
				// Null, empty or whitespace node names all count as unset; visibility, color and
				// flags are ignored.
				return (string.IsNullOrWhiteSpace(Node1) &&
				  string.IsNullOrWhiteSpace(Node2) &&
				  string.IsNullOrWhiteSpace(Node3));
			}
		}

		/// <summary>
		/// Needs a CNetComponent parent, or this throws.
		/// </summary>
		public string GeometryId => ((CNetComponent) Parent).GeometryId;

		public string ComponentId => Parent.Id;
		#endregion
        #region Methods
        /// <summary>
        /// copy all variables to the specified data row.
        /// </summary>
        /// <param name="dr"></param>
        /// <returns>bool</returns>
        /// <remarks>Sets Id property for added items</remarks> 
        public bool ToDataRow(DataRow dr, ELSAVIO.Common.Enums.eCommitType commitType)
        {
            try
            {
                if (commitType == ELSAVIO.Common.Enums.eCommitType.Insert)
                    Id = DBHelper.CreateNewId();

                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._VersionNumber.ToString(), STORAGE_TRIANGLEVERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._Id.ToString(), Id);
                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._ComponentId.ToString(), ComponentId);

                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._GeometryId.ToString(), GeometryId);

                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._ColorIndex.ToString(), colorIndex);
                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._Visibility.ToString(), visibility);

                // Raw fields are written, so an unset node is stored as null rather than as an
                // empty string.
                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._Node1.ToString(), node1);
                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._Node2.ToString(), node2);
                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._Node3.ToString(), node3);
                DatabaseWrapper.SetDataRowFieldValue(dr, TrianglesColumns._Flags.ToString(), flags);
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return false;
        }

        /// <summary>
        /// CommitToDatabase
        /// </summary>
        public bool CommitToDatabase(ELSAVIO.Common.Enums.eCommitType commitType, string projectFilename)
        {
            // Starts false, so an exception is logged and the commit is reported as failed.
            var result = false;
            try
            {
                //create a new unit connection & open it
                using (var conn = DBH.NewSqliteConnection(projectFilename))
                {
                    conn.Open();
                    //commit the row
                    result = DatabaseWrapper.CommitRowToDatabase(conn, Table.Triangles, this, commitType);
                    if (!result)
                        Logger.Error("[" + Table.Triangles + "]: CommitToDatabase - failed to commit triangle[" + Node1 + ", " + Node2 + ", " + Node3 + "] item");
                }
            }
            catch (Exception Exception)
            {
                Logger.Error(Exception);
            }
            return result;
        }
        #endregion
    }
}
