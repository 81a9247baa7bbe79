/*
 * Holds one network node as a business object: name, colour index, position, rotation, highlight
 * and slave state, two master-node names and flag bits. The constructors use Init for defaults;
 * the DataRow path then overwrites those defaults column by column in InitDataRow. Property
 * setters mark Modified and raise change notifications, and each constructor sets Modified again
 * at its end so the object's starting state is explicit. CommitToDatabase opens a SQLite
 * connection on the project file and passes the node to DatabaseWrapper for the Nodes table.
 * ToDataRow writes every field, plus the owning component and geometry ids read from Parent, into
 * a row.
 */
using System.Data;
using System.Data.SQLite;
using System.Runtime.InteropServices;
using zalteNia;
using ELSAVIO.Common;
using ELSAVIO.Common.Logging;
using System;
using ELSAVIO.Common.Database;
using PBCfg = ELSAVIO.Common.PBCfg;
using Enums = ELSAVIO.Common.Enums;
using System.ComponentModel;
using DBH = ELSAVIO.Common.DBH;

namespace lorbeVio
{
    [Guid("04892412-69d3-450a-93cf-7bb44de5757d")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDispatch)]
    public class CNetNode : CNetBusinessObjectBase, INetDatabaseRowBusinessObject
    {
        /// <summary>
        /// Always written as the stored version, and returned by VersionNumber whenever
        /// versionNumber is still 0; internal so other classes in the assembly can read it.
        /// </summary>
        internal const int STORAGE_NODEVERSION1 = 20140113;

        /// <summary>
        /// Backing value for Deleted; changing it through Deleted keeps the Deleted bit of Flags in
        /// step.
        /// </summary>
        private bool deleted = false;
        
        #region Public Variables
        /// <summary>
        /// version number pertaining to which version of the class was used to persist the object (for future maybe)
        /// </summary>
        public int versionNumber;
        /// <summary>
        /// node name
        /// </summary>
        public string name;
        /// <summary>
        /// color assigned to this node
        /// </summary>
        public int colorIndex;
        /// <summary>
        /// x coordinate
        /// </summary>
        public float x;
        /// <summary>
        /// y coordinate
        /// </summary>
        public float y;
        /// <summary>
        /// z coordinate
        /// </summary>
        public float z;
        /// <summary>
        /// rotation about x
        /// </summary>
        public float rotationX;
        /// <summary>
        /// rotation about y
        /// </summary>
        public float rotationY;
        /// <summary>
        /// rotation about z
        /// </summary>
        public float rotationZ;
        /// <summary>
        /// node should be highlighted
        /// </summary>
        public bool highlight;

        /// <summary>
        /// node is a slave
        /// </summary>
        public bool slaveNode;
        /// <summary>
        /// node connected to this node
        /// </summary>
        public string masterNode1;
        /// <summary>
        /// node connected to this node
        /// </summary>
        public string masterNode2;
        /// <summary>
        /// business object attributes
        /// </summary>
        public long flags;
        
        #endregion
        #region Construction
        /// <summary>
        /// Init assigns through setters that set Modified, so the flag is cleared afterwards and a
        /// blank node does not count as edited.
        /// </summary>
        public CNetNode()
        {
            Init();
            Modified = false;
        }

        /// <summary>
        /// Loads a node from a stored row; the node's Id becomes the row's Id instead of the one
        /// Init generated.
        /// </summary>
        public CNetNode(DataRow dr)
        {
            try
            {
                Init();
                InitDataRow(dr);
                // Clears the Modified flag set by the setters during loading, so a freshly read
                // node is unchanged.
                Modified = false;
            }
            catch (Exception Exception)
            {
                // Only failures outside InitDataRow reach here, because InitDataRow catches and
                // logs its own exceptions.
                Logger.Error(Exception);
            }
        }

        void InitDataRow(DataRow dr)
        {
            try
            {
                // Resets all defaults, including a new Id, before the row is applied; if a column
                // fails to convert, the fields read before it keep row values, the rest keep these
                // defaults, and IsNew stays true.
                Init();
                // Goes through the Name setter, so OldName receives the empty name Init just set;
                // after a load OldName is "" rather than the stored name.
                Name = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._Name.ToString()));
                // A stored 0 reads back through VersionNumber as STORAGE_NODEVERSION1.
                VersionNumber = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._VersionNumber.ToString()));
                Id = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._Id.ToString()));
                ColorIndex = Convert.ToInt32(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._ColorIndex.ToString()));
                X = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._X.ToString()));
                Y = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._Y.ToString()));
                Z = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._Z.ToString()));
                RotationX = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._RotX.ToString()));
                RotationY = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._RotY.ToString()));
                RotationZ = Convert.ToSingle(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._RotZ.ToString()));
                Highlight = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._Highlight.ToString()));
                SlaveNode = Convert.ToBoolean(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._Slavenode.ToString()));
                MasterNode1 = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._MasterNode1.ToString()));
                MasterNode2 = Convert.ToString(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._MasterNode2.ToString()));
                Flags = Convert.ToInt64(DatabaseWrapper.GetDataRowFieldValue(dr, NodesColumns._Flags.ToString()));

                // Reached only when every column converted, so IsNew is false only for a row that
                // loaded fully.
                IsNew = false;
            }
            catch (Exception e)
            {
                Logger.Error(e);
            }
        }

        /// <summary>
        /// Builds a node at a given position; the chained default constructor has already cleared
        /// Modified.
        /// </summary>
        public CNetNode(float x, float y, float z, string name)
            : this()
        {
            Name = name;
            X = x;
            Y = y;
            Z = z;
            // Needed because setters return early on equal values: for (0, 0, 0, "") no setter
            // changes anything, so without this line the new node would not be marked modified.
            Modified = true;
        }

        /// <summary>
        /// Coordinates and rotations are not reset here, so they keep their current values (zero on
        /// a new object).
        /// </summary>
        public void Init()
        {
            IsNew = true;
            Highlight = false;
            SlaveNode = false;
            // Each call draws a fresh Id; ToDataRow replaces it again on insert.
            Id = DBHelper.CreateNewId();
            Name = string.Empty;
            ColorIndex = 0;
            MasterNode1 = string.Empty;
            MasterNode2 = string.Empty;
            Flags = DBH.FlagsDefaultValue;
        }
        #endregion
        #region Exposed Properties
        /// <summary>
        /// get/set Name
        /// </summary>
        public string Name
        {
            set
            {
                // OldName is captured before the equality test, so even a same-value assignment
                // overwrites it: name "A" set to "B" leaves OldName "A", and setting "B" again
                // makes OldName "B".
                OldName = Name;
                if (name == value) return;
                name = value;
                Modified = true;
                NotifyPropertyChanged("Name");
            }

            get { return name; }
        }

        /// <summary>
        /// set name, but do not populate oldName.
        /// </summary>
        public string NameWithoutChangingOldName
        {
            // Unlike Name, there is no equality check: every assignment marks Modified and raises
            // "Name", and OldName keeps whatever it held.
            set
            {
                name = value;
                Modified = true;
                NotifyPropertyChanged("Name");
            }
        }

        /// <summary>
        /// get oldName
        /// </summary>
        public string OldName { get; private set; }

        /// <summary>
        /// get/set version number
        /// </summary>
        public int VersionNumber
        {
            get
            {
                // Lets objects that never had a version assigned report STORAGE_NODEVERSION1
                // instead of 0.
                return versionNumber == 0 ? STORAGE_NODEVERSION1 : versionNumber;
            }
            set
            {
                versionNumber = value;
            }
        }

        /// <summary>
        /// get/set color index
        /// </summary>
        public int ColorIndex
        {
            get
            {
                return colorIndex;
            }
            // Marks Modified on every assignment, even of the same value, and raises no
            // property-changed notification.
            set
            {
                    colorIndex = value;
                    Modified = true;
            }
        }

        /// <summary>
        /// x coordinate
        /// </summary>
        public float X
        {
            get { return x; }
            set
            {
                // Exact float comparison; assigning the same value neither marks Modified nor
                // notifies. The same pattern holds for the other coordinate, rotation, highlight,
                // slave and master setters.
                if (x == value) return;
                x = value;
                Modified = true; NotifyPropertyChanged("X");
            }
        }

        /// <summary>
        /// y coordinate
        /// </summary>
        public float Y
        {
            get { return y; }
            set
            {
                if (y == value) return;
                y = value;
                Modified = true; NotifyPropertyChanged("Y");
            }
        }

        /// <summary>
        /// z coordinate
        /// </summary>
        public float Z
        {
            get { return z; }
            set
            {
                if (z == value) return;
                z = value;
                Modified = true; NotifyPropertyChanged("Z");
            }
        }

        /// <summary>
        /// rotation about x
        /// </summary>
        public float RotationX
        {
            get { return rotationX; }
            set
            {
                if (rotationX == value) return;
                rotationX = value;
                Modified = true; NotifyPropertyChanged("RotationX");
            }
        }

        /// <summary>
        /// rotation about y
        /// </summary>
        public float RotationY
        {
            get { return rotationY; }
            set
            {
                if (rotationY == value) return;
                rotationY = value;
                Modified = true; NotifyPropertyChanged("RotationY");
            }
        }

        /// <summary>
        /// rotation about z
        /// </summary>
        public float RotationZ
        {
            get { return rotationZ; }
            set
            {
                if (rotationZ == value) return;
                rotationZ = value;
                Modified = true; NotifyPropertyChanged("RotationZ");
            }
        }

        /// <summary>
        /// should node be highlighted
        /// </summary>
        public bool Highlight
        {
            get { return highlight; }
            set
            {
                if (highlight == value) return;
                highlight = value;
                Modified = true; NotifyPropertyChanged("Highlight");
            }
        }

        /// <summary>
        /// is this a slave node
        /// </summary>
        public bool SlaveNode
        {
            get { return slaveNode; }
            set
            {
                if (slaveNode == value) return;
                slaveNode = value;
                Modified = true; NotifyPropertyChanged("SlaveNode");
            }
        }

        /// <summary>
        /// name of the first master node connected to this node
        /// </summary>
        public string MasterNode1
        {
            get { return masterNode1; }
            set
            {
                if (masterNode1 == value) return;
                masterNode1 = value;
                Modified = true; NotifyPropertyChanged("MasterNode1");
            }
        }

        /// <summary>
        /// name of the second master node connected to this node
        /// </summary>
        public string MasterNode2
		{
            get { return masterNode2; }
            set
            {
                if (masterNode2 == value) return;
                masterNode2 = value;
                Modified = true; NotifyPropertyChanged("MasterNode2");
            }
		}

		/// <summary>
		/// Node flags
		/// </summary>  
		public long Flags
		{
			// Because Deleted changes flags through this setter, deleting or restoring a node does
			// not by itself mark it Modified.
			get { return flags; }
			set
			{
				flags = value; //Do not set Modified = true when flags are updated.
			}
		}

		/// <summary>
		/// Geometry that owns this node
		/// </summary>
		public string GeometryId => ((CNetComponent) Parent).GeometryId;

        /// <summary>
        /// get/set Deleted
        /// </summary>
        public bool Deleted
        {
            get { return deleted; }
            set 
            {
                // Returning on an unchanged value avoids a repeated notification and leaves Flags
                // untouched.
                if (deleted == value) return;
                
                deleted = value;

                // Setting Deleted sets the deleted bit in Flags; setting it back to false clears it.
                if (deleted)
                    Flags = PBCfg.FlagsSet(Flags, PBCfg.Flags.Deleted);
                else
                    Flags &= ~(long)PBCfg.Flags.Deleted;
                // Only a notification is raised; Modified is left as it was.
                NotifyPropertyChanged("Deleted");
            }
        }

        /// <summary>
        /// IsDefaultNode
        /// </summary>
        public bool IsDefaultNode
        {
            get 
            {
                // ColorIndex and Flags are ignored, so a node with only a colour index of 5 still
                // counts as default.
                return (string.IsNullOrWhiteSpace(Name) &&
                    string.IsNullOrWhiteSpace(MasterNode1) &&
                    string.IsNullOrWhiteSpace(MasterNode2) &&
                    X == 0 &&
                    Y == 0 &&
                    Z == 0 &&
                    RotationX == 0 &&
                    RotationY == 0 &&
                    RotationZ == 0 &&
                    slaveNode == false &&
                    highlight == false);
            }
        }

		/// <summary>
		/// Component that owns this node
		/// </summary>  
		public string ComponentId => Parent.Id;
		#endregion
        #region Methods
        /// <summary>
        /// CommitToDatabase
        /// </summary>
        public bool CommitToDatabase(ELSAVIO.Common.Enums.eCommitType commitType, string projectFilename)
        {
            // Starts true; an exception thrown while opening or committing is logged and reported
            // as failure.
            var result = true;
            // An exception from creating or opening the connection, or from the commit, is caught
            // below and turned into a false result.
            try
            {
                //create a new unit connection & open it
                using (var conn = DBH.NewSqliteConnection(projectFilename))
                {
                    // Each commit opens its own connection to projectFilename; the using block
                    // closes and disposes it on every exit path.
                    conn.Open();
                    //commit the row
                    result = DatabaseWrapper.CommitRowToDatabase(conn, Table.Nodes, this, commitType);
                    // A false result from the wrapper is logged with the node's name, so failed
                    // nodes can be told apart.
                    if (!result)
                        Logger.Error("[" + Table.Nodes + "]: CommitToDatabase - failed to commit node[" + Name + "] item");
                }
            }
            catch (Exception Exception)
            {
                Logger.Error(Exception);
                // Overrides the initial true so that any exception is reported as a failed commit.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// copy all variables to the specified data row.
        /// </summary>
        /// <param name="dr"></param>
        /// <returns>bool</returns>
        /// <remarks>Observes commitType for Id</remarks> 
        public bool ToDataRow(DataRow dr, ELSAVIO.Common.Enums.eCommitType commitType)
        {
            try
            {
                // On insert, the object's own Id is replaced before it is written, so the object
                // and the new row share the same Id; other commit types keep the current Id.
                if (commitType == ELSAVIO.Common.Enums.eCommitType.Insert)
                    Id = DBHelper.CreateNewId();

                // Always writes STORAGE_NODEVERSION1, not VersionNumber, so a different version
                // read from a row is replaced on save.
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._VersionNumber.ToString(), STORAGE_NODEVERSION1.ToString());
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._Id.ToString(), Id);
                // Both owner ids are read from Parent; with no Parent, or a Parent that is not a
                // CNetComponent, these reads throw and the method logs the error and returns
                // false.
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._ComponentId.ToString(), ComponentId);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._GeometryId.ToString(), GeometryId);
                // Backing fields are written directly, so the values saved are exactly those held,
                // without going through the property getters.
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._Name.ToString(), name);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._ColorIndex.ToString(), colorIndex);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._Highlight.ToString(), highlight);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._Slavenode.ToString(), slaveNode);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._X.ToString(), x);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._Y.ToString(), y);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._Z.ToString(), z);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._RotX.ToString(), rotationX);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._RotY.ToString(), rotationY);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._RotZ.ToString(), rotationZ);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._MasterNode1.ToString(), masterNode1);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._MasterNode2.ToString(), masterNode2);
                DatabaseWrapper.SetDataRowFieldValue(dr, NodesColumns._Flags.ToString(), flags);

                // True only after every column has been set.
                return true;
            }
            catch (Exception e)
            {
                // A failure partway leaves the columns before it already written to the row.
                Logger.Error(e);
            }
            // Reached only after an exception; on an insert, Id may already have been replaced.
            return false;
        }
        #endregion
    }
}
