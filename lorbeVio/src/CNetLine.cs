using System;
using System.Data;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using System.ComponentModel;
using zalteNia;
using ELSAVIO.Common.Database;
using ELSAVIO.Common.Logging;
using DBH = ELSAVIO.Common.DBH;
using DBHelper = ELSAVIO.Common.DBHelper;
using Enums = ELSAVIO.Common.Enums;
using ELSAVIO.Common;
using PBCfg = ELSAVIO.Common.PBCfg;

namespace lorbeVio
{
	/// <summary>
	/// A COM-visible network line joining two nodes, one row of the Lines table.
	/// </summary>
	[Guid("daa92b6e-4da3-4f91-bb4f-7382331c8560")]
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.AutoDispatch)]
	public class CNetLine : CNetBusinessObjectBase, INetDatabaseRowBusinessObject
	{
		private const int STORAGE_LINEVERSION1 = 20140113;

		/// <summary>
		/// boolean flag indicating when line is deleted so we can push the removal up and down the object hierarchy
		/// </summary>
		private bool deleted = false;

		#region Public Variables
		/// <summary>
		/// version number pertaining to which version of the class was used to persist the object (for future maybe)
		/// </summary>
		public int versionNumber;

		/// <summary>
		/// first node of the network line collection
		/// </summary>
		public string node1;
		/// <summary>
		/// second node of the network line collection
		/// </summary>
		public string node2;
		/// <summary>
		/// network line visibility
		/// </summary>
		public bool visibility;
		/// <summary>
		/// network line color index
		/// </summary>
		public int colorIndex;
		/// <summary>
		/// business object attributes
		/// </summary>
		public long flags;
		#endregion
		#region Construction
		public CNetLine()
		{
			Init();
			Modified = false;
		}

		public CNetLine(string node1, string node2)
			: this()
		{
			Node1 = node1;
			Node2 = node2;
			Modified = true;
		}

		public CNetLine(DataRow dr)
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

		/// <summary>
		/// Unlike CNetNode, this does not call Init first; it relies on the constructor having done
		/// so.
		/// </summary>
		void InitDataRow(DataRow dr)
		{
			try
			{
				VersionNumber = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, LinesColumns._VersionNumber.ToString()));
				Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, LinesColumns._Id.ToString()));
				ColorIndex = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, LinesColumns._ColorIndex.ToString()));
				Visibility = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(dr, LinesColumns._Visibility.ToString()));
				Node1 = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, LinesColumns._Node1.ToString()));
				Node2 = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, LinesColumns._Node2.ToString()));
				Flags = Convert.ToInt64(DatabaseWrapper.GetDataRowFieldValue(dr, LinesColumns._Flags.ToString()));

				// If any column fails to convert, IsNew stays true and the remaining fields keep
				// their defaults.
				IsNew = false;

			}
			catch (Exception e)
			{
				Logger.Error(e);
			}
		}

		public void Init()
		{
			IsNew = true;
			// Visibility and ColorIndex have setters with no equality check, so Init marks the
			// line modified; the constructors clear Modified afterwards.
			Visibility = true;
			ColorIndex = 0;
			Id = DBHelper.CreateNewId();
			Flags = DBH.FlagsDefaultValue;
		}
		#endregion
		#region Exposed Properties
		/// <summary>
		/// get/set first node of the network line collection
		/// </summary>
		public string Node1
		{
			get
			{
				// A null field is normalised to an empty string on read, so Node1 never returns
				// null and ToDataRow never writes null here.
				if (string.IsNullOrEmpty(node1))
					node1 = "";
				return node1;
			}
			set
			{
				if (node1 == value) return;
				node1 = value;
				Modified = true; NotifyPropertyChanged("Node1");
			}
		}
		/// <summary>
		/// get/set second node of the network line collection
		/// </summary>
		public string Node2
		{
			get
			{
				if (string.IsNullOrEmpty(node2))
					node2 = "";
				return node2;
			}
			set
			{
				if (node2 == value) return;
				node2 = value;
				Modified = true; NotifyPropertyChanged("Node2");
			}
		}
		/// <summary>
		/// get/set version number
		/// </summary>
		public int VersionNumber
		{
			get
			{
				return versionNumber == 0 ? STORAGE_LINEVERSION1 : versionNumber;
			}
			set
			{
				versionNumber = value;
			}
		}

		/// <summary>
		/// get/set visibility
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
		/// get/set custom color index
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
		/// set/get the flags property
		/// </summary>
		public long Flags
		{
			get { return flags; }
			set
			{
				// Flags stays outside change tracking, so setting the deleted bit does not mark
				// the line dirty.
				flags = value; //Do not set Modified = true when flags are updated.
			}
		}
		/// <summary>
		/// get/set deleted flag
		/// </summary>
		public bool Deleted
		{
			get { return deleted; }
			set
			{
				if (deleted == value) return;

				deleted = value;

				// Undeleting clears the deleted bit again.
				if (deleted)
					Flags = PBCfg.FlagsSet(Flags, PBCfg.Flags.Deleted);
				else
					Flags &= ~(long)PBCfg.Flags.Deleted;

				NotifyPropertyChanged("Deleted");
			}
		}

		/// <summary>
		/// IsDefaultLine
		/// </summary>
		public bool IsDefaultLine
		{
			get
			{
				// Only the node names decide this; visibility, color and flags are ignored.
				return (string.IsNullOrWhiteSpace(Node1) &&
				  string.IsNullOrWhiteSpace(Node2));
			}
		}

		/// <summary>
		/// Geometry that owns this line
		/// </summary>
		public string GeometryId => ((CNetComponent) Parent).GeometryId;

		/// <summary>
		/// Component that owns this line
		/// </summary>
		public string ComponentId => Parent.Id;
		#endregion
        #region Methods
        /// <summary>
        /// CommitToDatabase
        /// </summary>
        public bool CommitToDatabase(ELSAVIO.Common.Enums.eCommitType commitType, string projectFilename)
        {
            // Starts true; an exception during open or commit is logged and returned as
            // failure.
            var result = true;
            try
            {
                //create a new unit connection & open it
                using (var conn = DBH.NewSqliteConnection(projectFilename))
                {
                    conn.Open();
                    //commit the row
                    result = DatabaseWrapper.CommitRowToDatabase(conn, Table.Lines, this, commitType);
                    if (!result)
                        Logger.Error("[Line]: CommitToDatabase - failed to commit line[" + Node1 + ", " + Node2 + "] item");
                }
            }
            catch (Exception Exception)
            {
                Logger.Error(Exception);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// copy all variables to the specified data row.
        /// </summary>
        /// <param name="dr"></param>
        /// <returns>bool</returns>
        /// <remarks>Resets Id property for added items</remarks> 
        public bool ToDataRow(DataRow dr, ELSAVIO.Common.Enums.eCommitType commitType)
        {
            try
            {
                // Add replaces the Id with a new one before it is written.
                if (commitType == ELSAVIO.Common.Enums.eCommitType.Insert)
                    Id = DBHelper.CreateNewId();

                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._VersionNumber.ToString(), STORAGE_LINEVERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._Id.ToString(), Id);
                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._ComponentId.ToString(), ComponentId);
                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._GeometryId.ToString(), GeometryId);
                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._ColorIndex.ToString(), colorIndex);
                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._Visibility.ToString(), visibility);

                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._Node1.ToString(), Node1);
                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._Node2.ToString(), Node2);
                DatabaseWrapper.SetDataRowFieldValue(dr, LinesColumns._Flags.ToString(), flags);

				return true;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
            return false;
        }
        #endregion
    }
}
